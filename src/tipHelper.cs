/*
 * Supplies reminder counts and bid-result labels. GetTip runs three COUNT queries on bid_lists,
 * skipping auditstatus -1, and caches the DataSet under one key shared by all users for ten
 * minutes. GetCount counts rows with process 1, 3 or 5 waiting on a uid, and GetBid turns isbid
 * into an HTML label.
 */
using System.Linq;
using System.Data;

/// <summary>
/// Summary description for TipHelper
/// </summary>
public class TipHelper
{
    /// <summary>
    /// 获取提醒
    /// </summary>
    /// <returns></returns>
    public static DataSet GetTip()
    {
        string key = "count_houme";
        DataSet dscount=System.Web.HttpContext.Current.Cache[key] as DataSet;
        if (dscount == null)
        {
            string sql = "";
            // Result tables come back in statement order. Table 0 counts start times from one day
            // ago to 15 days ahead, table 1 covers the same window on biddate, and table 2 counts
            // bid dates in the last seven days with isbid 0.
            sql += "  select COUNT(*) from bid_lists where starttime>=GETDATE()-1 and starttime<= GETDATE()+15 and auditstatus!=-1  ";
            sql += "  select COUNT(*) from bid_lists where biddate>=GETDATE()-1 and biddate<= GETDATE()+15 and auditstatus!=-1 ";
            sql += " select COUNT(*) from bid_lists where biddate<GETDATE()  and biddate>= GETDATE()-7 and isbid=0 and auditstatus!=-1 ";
            dscount = DBHelper.Instance.ExeDataSet(sql);
            System.Web.HttpContext.Current.Cache.Insert(key, dscount, null, System.DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }




        return dscount;
    }

    /// <summary>
    /// 我的任务
    /// </summary>
    public static DataSet GetCount(int uid)
    {
        //存在等待的
       
        string sql=" select COUNT(*) count  from bid_lists where  process in(1,3,5) and waituid="+ uid;
        return DBHelper.Instance.ExeDataSet(sql);
    }

    /// <summary>
    /// 取中标信息
    /// </summary>
    /// <param name="isbid"></param>
    /// <returns></returns>
    public static string GetBid(object isbid)
    {
        string bid = isbid.ToString();
        string result = "";
        // Only "1" and "-1" produce a label; any other value returns an empty string, and a null
        // isbid throws on ToString.
        switch (bid)
        {
            case "1":
                {
                    result = "<a class='btn btn-sm zb'>√ 中标</a>";
                    break;
                }
            case "-1":
                {
                    result = "<a class='btn btn-sm wzb'>× 未中</a>";
                    break;
                }


        }
        return result;
    }
}
