/*
 * SMTP counterpart of the EWS mail settings page, loading user name, password, server, port,
 * sender address and SSL choice from the XML config at xmlpath. It uses the same isusenetsendmail
 * web.config flag as the EWS page: this page stays only while the flag is "1", and lb_switch_Click
 * sets it to "0" and moves to the EWS page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Helpdesk.Admin
{
    public partial class Config_Email : AdmBase
    {
        protected LinkButton lb_switch;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any value other than "1", including a missing setting, redirects to the EWS page.
            if (Helper.GetWebconfig("isusenetsendmail") == "1")
            {
            }
            else
            {
                Response.Redirect("Config_Email_EWS.aspx");
            }

            if (!Page.IsPostBack)
            {
                
                cb_issendmail.Checked = Helper.GetWebconfig("issendmail") + "" == "1";
                Read();
            }


        }

        /// <summary>
        /// Each lookup has "" appended so missing keys display as empty fields.
        /// </summary>
        public void Read()
        {
            DataTable dt = Helper.ReadConfigXml(xmlpath);


            txt_username.Text = Helper.ReadConfigValue(dt, "username") + "";
            txt_pwd.Text = Helper.ReadConfigValue(dt, "password") + "";
            txt_smtp.Text = Helper.ReadConfigValue(dt, "smtp") + "";
            txt_mail.Text = Helper.ReadConfigValue(dt, "mail") + "";
            txt_friendlyname.Text = Helper.ReadConfigValue(dt, "friendlyname") + "";
            txt_port.Text = Helper.ReadConfigValue(dt, "port") + "";
            // SSL is ticked only for the exact stored value "1".
            cb_isssl.Checked = Helper.ReadConfigValue(dt, "isssl") + "" == "1";


            txt_organizer.Text = Helper.ReadConfigValue(dt, "organizer") + "";


        }

        /// <summary>
        /// The flag must be changed before the redirect, otherwise the EWS page's own check would
        /// bounce the user straight back here.
        /// </summary>
        protected void lb_switch_Click(object sender, EventArgs e)
        {


            Helper.UpdateWebconfig("isusenetsendmail", "0");
            Response.Redirect("Config_Email_EWS.aspx");
        }
    }
}
