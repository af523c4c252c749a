/*
 * Shows one stored field of the bid_lists row named by the id query value on first load. With
 * t=img it shows projimg; with any other t it shows projatta.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DNHelper;

namespace bid.bid
{
    public partial class atta : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                int id;
                int.TryParse(Request.QueryString["id"], out id);
                // A missing or non-numeric id becomes 0.
                string sql = " select projatta,projimg from bid_lists where id=" + id;
                var ds = DBHelper.Instance.ExeDataSet(sql);


                if (Request.QueryString["t"]=="img")
                {
                    lbl_atta.Text = ds.Tables[0].Rows[0]["projimg"].ToString();
                }
                else
                {
                    lbl_atta.Text = ds.Tables[0].Rows[0]["projatta"].ToString();
                }
   
            }
   
        }
    }
}
