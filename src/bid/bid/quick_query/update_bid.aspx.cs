/*
 * Sets the isbid flag of one bid record from the "id" and "isbid" request values, writing only
 * when both parse as integers. It then drops the cached "count_houme" entry.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid.quick_query
{
    /// <summary>
    /// update_bid 的摘要说明
    /// </summary>
    public partial class update_bid : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request["id"];
            string isbid = Request["isbid"];

            int idValue;
            int isbidValue;
            // Unparsable input skips the UPDATE, but the cache entry is removed either way.
            if (int.TryParse(id, out idValue) && int.TryParse(isbid, out isbidValue))
            {
                DBHelper.Instance.ExeNonquery("update bid_lists set isbid=" + isbidValue + " where id=" + idValue);
            }

            //让消息数缓存失效
            Cache.Remove("count_houme");


        }
    }
}
