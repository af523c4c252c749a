/*
 * Sets a new password for the uid and code taken from the query string, passing them with the
 * typed password to UsersHelper.GetPwd. A per-uid counter in application state, shared by all
 * sessions, limits how many submits reach that call.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Worklog
{
    public partial class chagepwd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btn_submit_Click(object sender, EventArgs e)
        {
            string uid = Request.QueryString["uid"];
            string mycode = Request.QueryString["code"];
            string mypwd = pwd.Text;

            // The counter rises on every submit, successful or not: the first stores 0, the
            // seventh raises it to 6, and from the eighth on the request is refused.
            if (Application["c" + uid] != null)
            {
                var failures = int.Parse(Application["c" + uid].ToString());
                if (failures > 5)
                {
                    Helper.Result(this, "你多次修改失败，系统暂停修改密码");
                    return; 
                }
                failures++;
                Application["c" + uid] = failures;
            }
            else
            {
                Application["c" + uid] = 0; 
            }


            int id;
            if (int.TryParse(uid, out id) && UsersHelper.GetPwd(id, mycode, mypwd))
            {
                Helper.Result(this, "修改成功");
            }
            else
            {
                Helper.Result(this, "修改失败");
            }
        }
    }
}
