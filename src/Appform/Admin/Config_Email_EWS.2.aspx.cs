using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Appform.Admin
{
    public partial class Config_Email_EWS : AdmBase
    {
        public string xmlpath = "~/app_data/email.xml";

        protected void Button1_Click(object sender, EventArgs e)
        {
            Helper.UpdateWebconfig("issendmail", cb_issendmail.Checked ? "1" : "0");
            Helper.UpdateWebconfig("isusenetsendmail", "0");
            update();
            Helper.Result(this, "保存成功");
        }

        protected void btn_test_Click(object sender, EventArgs e)
        {
            update();
          
            Helper.SendmailViaEWS(txt_text.Text, "test email", "你能收到此封邮件说明邮件配置正确。");
            Helper.Result(this, "请检查邮箱");
        }
}
}
