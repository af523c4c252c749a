/*
 * Reads bid parameters from the bid_param table, which Helper.GetCache keeps under the key
 * "bid_param" until Helper.Refresh clears it. Each lookup by type filters that shared cached table
 * through a new DataView.
 */
using System.Data;
using System.Web;

public partial class BidParam
{
    /// <summary>
    /// 取得所有参数,优先级，花费
    /// </summary>
    /// <returns></returns>
    /// 
    public static DataSet GetBidParam()
    {
        string sql = @"   select * from bid_param  order by orderid asc ";
        DataSet ds = Helper.GetCache("bid_param", sql) as DataSet;
        return ds;
    }

    /// <summary>
    /// 根据类型取
    /// </summary>
    /// <param name="types"></param>
    /// <returns></returns>
    public static DataView GetBidParamByType(string types)
    {
        DataTable dt = GetBidParam().Tables[0];
        DataView dv = new System.Data.DataView(dt);
        // Single quotes are doubled for the filter literal and null becomes "", so a'b filters as
        // 'a''b'.
        dv.RowFilter = "types='" + (types + "").Replace("'", "''") + "'";
        return dv;
    }

    /// <summary>
    /// 取后以;结尾的名称
    /// </summary>
    /// <param name="types"></param>
    /// <returns></returns>
    public static string GetBidParamString(string types)
    {
        string str = "";
        DataView dv = GetBidParamByType(types);
        foreach (DataRowView dr in dv)
        {
            // Each name is followed by ";", so names A and B give "A;B;", and no matching rows
            // give "".
            str += dr["name"].ToString()+";";
        }
        return str;
    }
 
   
}
