namespace Helpdesk.Admin {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class Config_Email : AdmBase {
        public string xmlpath = "~/app_data/email.xml";
        /*文档格式
         * 
   <appsetting>
   <add name="username" value="" />//用户名
   <add name="password" value="" />//密码
   <add name="smtp" value="" />//SMTP
   <add name="mail" value="" />//邮件
   <add name="friendlyname" value="" />//发件人显示姓名
   <add name="port" value="25" />//SMTP端口
   <add name="isssl" value="0" />//是否支持ssl
   <add name="issendmail" value="0" />//系统注册时是否发送邮件
   <add name="organizer" value="HelpDesk" />//发件人显示抬头
</appsetting>
         */
        protected void Update() {
            DataSet ds = Helper.Readxml(xmlpath);

            ds.Tables[0].Rows[0][1] = txt_username.Text;
            ds.Tables[0].Rows[1][1] = txt_pwd.Text;
            ds.Tables[0].Rows[2][1] = txt_smtp.Text;
            ds.Tables[0].Rows[3][1] = txt_mail.Text;
            ds.Tables[0].Rows[4][1] = txt_friendlyname.Text;
            ds.Tables[0].Rows[5][1] = txt_port.Text;
            ds.Tables[0].Rows[6][1] = cb_isssl.Checked ? "1" : "0";
            ds.Tables[0].Rows[7][1] = txt_organizer.Text;
          
            ds.WriteXml(Server.MapPath(xmlpath));
        } 
      
        protected void save_Click(object sender, EventArgs e) {
            Update();
            Helper.UpdateWebconfig("issendmail", cb_issendmail.Checked ? "1" : "0");
            Helper.UpdateWebconfig("isusenetsendmail", "1");
            Helper.Result(this, "操作成功");
        }

        protected void test_Click(object sender, EventArgs e) {
            Update();
            Helper.SendmailViaNet(txt_testemail.Text, "预定测试邮件", "您收到此邮件说明邮件配置正确");
            Helper.Result(this, "系统已经发送邮件，请检测收件箱");
        }

    }
}
