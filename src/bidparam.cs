using System.Data;
using System.Linq;
using System.Web;

public class BidParam
{
    public static DataSet GetBidParam()
    {
        string sql = "   select * from bid_param  order by orderid asc ";

        var ds = Helper.GetCache("bid_param", sql) as DataSet;

        return ds;
    }

    public static DataView GetBidParamByType(string types)
    {
        DataTable dt = BidParam.GetBidParam().Tables[0];

        var dataView = new DataView(dt);
        dataView.RowFilter = "types='" + types +"'";
        return dataView;
    }

    public static string GetBidParamString(string types)
    {
        string s = "" ;

        DataView dataView = BidParam.GetBidParamByType(types);

        foreach (DataRowView dr in dataView)
        {
            s += dr["name"] + ";";
        }

        return  s;
    }
}
