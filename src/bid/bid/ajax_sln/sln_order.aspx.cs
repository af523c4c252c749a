/*
 * Saves a new display order for plan_info rows: ids and indexs are parallel semicolon-separated
 * lists, and the row with id sids[i] gets orderid sindexs[i]. All updates are joined into one
 * batch and run on a connection opened just for it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid.ajax_sln
{
    public class sln_order : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Request["ids"];
            string indexs = Request["indexs"];
            string sql="";
            string[] sids =ids.Split(';');
            string[] sindexs = indexs.Split(';');


            // The last split segment is skipped, so both lists are expected to end with ';':
            // "5;9;" splits into three parts and updates two rows. indexs needs at least as many
            // entries, or indexing throws.
            int n = sids.Length - 1;
            for (int i = 0; i < n; i++)
            {
                 sql = sql + " update plan_info set orderid=" + int.Parse(sindexs[i]) + " where id=" + int.Parse(sids[i]) + " ; ";
            }
            // When there are no rows to update, no connection is opened.
            if (sql != "")
            {
                System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand();
                System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
                sqlComm.Connection = Conn;
                Conn.Open();
                sqlComm.CommandText = sql;
                sqlComm.ExecuteNonQuery();
                Conn.Close();
            }  


        }
    }
}
