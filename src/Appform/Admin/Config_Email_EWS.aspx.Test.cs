/*
 * The test button runs update() first, then sends a fixed test message through Exchange Web
 * Services to the address in txt_text. If sending throws, no alert is shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Appform.Admin
{
    public partial class Config_Email_EWS : AdmBase
    {
        public string xmlpath = "~/app_data/email.xml";

        protected void btn_test_Click(object sender, EventArgs e)
        {
            update();
          
            Helper.SendmailViaEWS(txt_text.Text, "test email", "你能收到此封邮件说明邮件配置正确。");
            Helper.Result(this, "请检查邮箱");
        }
}
}
