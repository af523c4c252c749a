/*
 * Edit form for one project's execution details. On first load ORMHelper.Restore fills the
 * TextBoxes in pnl from v_sln, then realmgr defaults to projmgr and sdays is derived from the two
 * dates. The save button makes sure an sln_lists row exists for pid and recomputes sdays if it is
 * blank. It then updates that row with parameters and tells the parent page to close its layer
 * dialogs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public class sln_detail_edit : System.Web.UI.Page
    {
        protected Panel pnl;
        protected TextBox mycompany;
        protected TextBox projmgr;
        protected TextBox realmgr;
        protected TextBox builder;
        protected TextBox dt_sstart;
        protected TextBox dt_send;
        protected TextBox realprice;
        protected TextBox auditprice;
        protected TextBox sdays;
        protected TextBox dt_checkdate;
        protected TextBox maintain;
        protected Button btn_update;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request so that btn_update_Click, which runs on postback, has the
            // query pid.
            pid = Request.QueryString["pid"];

            if (!this.Page.IsPostBack)
            {
                // int.Parse throws when pid is missing or not numeric.
                ORMHelper.Restore(pnl, int.Parse(pid), "v_sln", "");



                if (realmgr.Text == "")
                {
                    realmgr.Text = projmgr.Text;
                }

                if (sdays.Text == "")
                {
                    if (dt_sstart.Text != "" && dt_send.Text != "")
                    {
                        // For example, a start of 2024-03-01 and an end of 2024-03-31 give 30: the
                        // difference in days without counting the end day.
                        sdays.Text = (DateTime.Parse(dt_send.Text) - DateTime.Parse(dt_sstart.Text)).TotalDays.ToString();
                    }
                }
            }

            

        }

        protected void btn_update_Click(object sender, EventArgs e)
        {

            // The row is inserted only when absent, so the update below always has a row to change
            // instead of changing zero rows.
            string sql = " if(not exists(select * from sln_lists where pid=@pid))\r\n            begin " +
                        "        insert into  sln_lists(pid) values (@pid)         end ";
            DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });



            // The same derivation as on first load, because the user may have cleared sdays before
            // saving.
            if (sdays.Text == "")
            {
                if (dt_sstart.Text != "" && dt_send.Text != "")
                {
                    sdays.Text = (DateTime.Parse(dt_send.Text) - DateTime.Parse(dt_sstart.Text)).TotalDays.ToString();
                }
            }

            // Empty numbers become "0" and empty dates "1900-1-1", which sln_detail hides on
            // display. sdays is sent as it is and may be empty. mycompany and projmgr are not
            // written.
            SqlParameter[] param = {
                new SqlParameter("@pid",pid), 
                new SqlParameter("@realmgr",realmgr.Text),
                new SqlParameter("@builder",builder.Text),
                 
                new SqlParameter("@realprice",realprice.Text==""?"0":realprice.Text),
                new SqlParameter("@auditprice",auditprice.Text==""?"0":auditprice.Text),
                 new SqlParameter("@sstart",dt_sstart.Text==""?"1900-1-1":dt_sstart.Text),
                  new SqlParameter("@send",dt_send.Text==""?"1900-1-1":dt_send.Text),
                   new SqlParameter("@checkdate",dt_checkdate.Text==""?"1900-1-1":dt_checkdate.Text),
                   new SqlParameter("@maintain",maintain.Text==""?"0":maintain.Text),
                    new SqlParameter("@sdays",sdays.Text)
                                        
                                        
            };


            sql = @"
  
update sln_lists set realmgr=@realmgr, builder=@builder, realprice=@realprice, 
auditprice=@auditprice,sstart=@sstart,send=@send,checkdate=@checkdate,maintain=@maintain,sdays=@sdays
where pid=@pid 
";

            DBHelper.Instance.ExeNonquery(sql, param);


            // The script runs in the browser after the postback: it closes every layer dialog in
            // the parent page and shows a message there.
            this.Page.RegisterStartupScript("pop", "<script>parent.layer.closeAll();parent.layer.msg('保存成功');</script>");
        }

        public string pid = "0";
    }
}
