/*
 * Writes one row to bid_process_log recording a step in a bid's processing, with every value
 * passed as a SQL parameter.
 */
using System;
using System.Data.SqlClient;
using System.Web; 
using System.Web.UI.WebControls;
using DNGCore;

public class LogHelper
{
    /// <summary>
    /// Each argument fills the column of the same name, except dt, which goes into date; opuid is
    /// taken as a string and per is stored as given.
    /// </summary>
    public static void InsertBidLog(int bid, DateTime dt, string procstep, string result, string note, string procusername, string opname, string opuid, DateTime opdate, string per)
    {

        SqlParameter[] parameters = { new SqlParameter("@bid", bid), 
                                           new SqlParameter("@date", dt),
                                        new SqlParameter("@procstep", procstep),
                                        new SqlParameter("@result", result),
                                        new SqlParameter("@note", note),
                                        new SqlParameter("@procusername", procusername),
                                        new SqlParameter("@opname", opname),
                                        new SqlParameter("@opuid", opuid),
                                        new SqlParameter("@opdate", opdate),
                                        new SqlParameter("@per", per)};

        string sql = " insert into bid_process_log(bid,date,procstep,result,note,procusername,opname,opuid,opdate,per)\r\nvalues (@bid,@date,@procstep,@result,@note,@procusername,@opname,@opuid,@opdate,@per) ";

        // Runs through the shared DBHelper instance and returns nothing, so the count of affected
        // rows is dropped.
        DBHelper.Instance.ExeNonquery(sql, parameters);
    }
    
}
