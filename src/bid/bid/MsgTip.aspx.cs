/*
 * Shows three counts read from TipHelper.GetTip, one per result table, and styles each nonzero
 * count with the css class "r". All of this runs only on the first request, not on postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace bid.bid
{
    public partial class MsgTip : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                if (Request.QueryString["refresh"] != null)
                {
                    // A refresh query value drops the cache entry named count_houme before the
                    // counts are read.
                    Cache.Remove("count_houme");
                }

                DataSet _ds = TipHelper.GetTip();
                // Each count is the first cell of the first row of its table, so an empty table
                // throws.
                lbl_baoming.Text = _ds.Tables[0].Rows[0][0].ToString();
                lbl_bid.Text = _ds.Tables[1].Rows[0][0].ToString();
                lbl_passed.Text = _ds.Tables[2].Rows[0][0].ToString();

                if (lbl_baoming.Text != "0")
                {
                    lbl_baoming.CssClass = "r";
                }
                if (lbl_bid.Text != "0")
                {
                    lbl_bid.CssClass = "r";
                }

                if (lbl_passed.Text != "0")
                {
                    lbl_passed.CssClass = "r";
                }

            }
        }
    }
}
