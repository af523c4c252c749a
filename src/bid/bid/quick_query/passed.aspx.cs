/*
 * On every request, lists bid records whose opening date fell within the last seven days, that are
 * not marked as won (isbid=0) and that are not rejected.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace bid.bid.quick_query
{
    public partial class passed : System.Web.UI.Page
    {
        protected HtmlGenericControl div_baoming;
        protected ListView lv_lists;

        protected void Page_Load(object sender, EventArgs e)
        {
             // The query has no ORDER BY, so rows come in whatever order the database returns
             // them.
             string sql = @"  select id,projtypes,projname,bidbzjmoney,days,maxmoney,projmgrname from bid_lists  where biddate<GETDATE()  and biddate>= GETDATE()-7 and isbid=0 and auditstatus!=-1 ";

                  DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                  lv_lists.DataSource = ds;
                  lv_lists.DataBind();

        }
    }
}
