/*
 * Shows a stored note as the label text: a bid's note when id is given, otherwise a solution's
 * slnnote found by pid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public partial class intro : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["id"] != null)
            {
                // id wins when both keys are present. A non-numeric value makes int.Parse throw,
                // and a missing row gives empty text.
                lbl_cnt.Text = (DBHelper.Instance.ExeScalar(" select note from bid_lists where id=" + int.Parse(Request["id"]).ToString())?.ToString())??"";
            }else if (Request.QueryString["pid"] != null)
            {
                lbl_cnt.Text = (DBHelper.Instance.ExeScalar(" select slnnote from sln_lists where pid=" + int.Parse(Request["pid"]).ToString())?.ToString()) ?? "";
            }
           
        }
    }
}
