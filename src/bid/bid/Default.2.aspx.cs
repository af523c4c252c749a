using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using EeekSoft.Web;
using System.Data.SqlClient;
namespace bid.bid
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                DataSet _ds = TipHelper.GetTip();

                int _b1 = int.Parse(_ds.Tables[0].Rows[0][0].ToString());
                int _b2 = int.Parse(_ds.Tables[1].Rows[0][0].ToString());
                int _b3 = int.Parse(_ds.Tables[2].Rows[0][0].ToString());
                int c = _b1 + _b2 + _b3;
                if (c > 0)
                {
                    lbl_count.Text = "(" + c.ToString() + ")";
                    lbl_count.ForeColor = Color.Red;
                }
                else
                {
                    lbl_count.Text = "(0)";
                }

            }

        }




    }
}
