/*
 * Admin start page. On first load it shows the executing assembly's version, the physical path of
 * the site root and the companyname value from Helper.GetWebconfig. A button saves the edited
 * company name back through Helper.UpdateWebconfig.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace ServiceDesk.Admin
{
    public class _Default : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lb_path;
        protected System.Web.UI.WebControls.Label lt_copyright;
        protected System.Web.UI.WebControls.TextBox txt_companyname;
        protected System.Web.UI.WebControls.Button btn_companyname;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filled only on first load, so a company name the user has typed is not replaced on
            // the save postback.
            if (!this.Page.IsPostBack)
            {
                // Version of the assembly running this code, in four-part
                // major.minor.build.revision form.
                lt_copyright.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                lb_path.Text = Request.MapPath("~/");


                txt_companyname.Text = Helper.GetWebconfig("companyname");          
             
            }

           

        }

        protected void btn_companyname_Click(object sender, EventArgs e)
        {
            // Uses the same companyname key that Page_Load reads.
            Helper.UpdateWebconfig("companyname", txt_companyname.Text);


            Helper.Result(this, "操作成功");
        }
    }
}
