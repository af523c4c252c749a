/*
 * Master page for the admin area. On each load it copies the content page's title into a label.
 */
namespace Helpdesk.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class Admin : System.Web.UI.MasterPage {

        protected void Page_Load(object sender, EventArgs e) {
            lbl_current_page_name.Text = this.Page.Title;
        }
    }
}
