/*
 * Shows one sln_pay record read-only, loading it through ORMHelper.Detail by the id query value on
 * every request, postbacks included.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class pay_detail : System.Web.UI.Page
    {
        public string id = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];

            Detail(id);
        }


        #region 从记录恢复到表单

        public void Detail(string id)
        {
            // int.Parse throws if id is missing or not numeric.
            ORMHelper.Detail(pnl_rotate, int.Parse(id), "sln_pay", "id");
        }
        #endregion
    }
}
