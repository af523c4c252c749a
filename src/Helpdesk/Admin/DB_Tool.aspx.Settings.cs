/*
 * Admin page that stores the alwaysentto address in web.config, where Helper.Sendmail adds it to
 * every recipient list. It also deletes old bookings.
 */
namespace Helpdesk.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;

    public partial class DB_Tool : AdmBase {
        protected void Page_Load(object sender, EventArgs e) {
            if(!IsPostBack){
                txt_alwayto.Text = Helper.GetWebconfig("alwaysentto");
                
            }
        }
     
        
        protected void btn_alwayto_Click(object sender, EventArgs e) {
            Helper.UpdateWebconfig("alwaysentto", txt_alwayto.Text);
            
            Helper.Result(this, "操作成功");
        }
    
        protected void btn_clear2_Click(object sender, EventArgs e) {
            //清除某个日子前的所有预定
            string sql = " delete from book_booklist where begintime<'" + DateTime.Now.AddYears(-int.Parse(txt_year.Text)) + "'    ";
            // Deletes rows whose begintime is earlier than now minus the entered number of years,
            // so entering 2 removes bookings that began more than two years ago. A non-numeric
            // entry makes int.Parse throw before anything is deleted.
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }
      
    }
}
