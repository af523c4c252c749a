/*
 * Recomputes the pinyin column of every user from the display name with Pinyin.GetFirst. One
 * update per user is appended to a single SQL batch that runs in one call.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
namespace Dotnet.Admin
{
    public partial class Users_Xfpinyin : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_fix_pin_Click(object sender, EventArgs e)
        {
            string sql = " select uid, displayname, pinyin from users_users   ";


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            sql = "";
            // For example, uid 12 appends "update users_users set pinyin='…' where uid=12 ;" with
            // the computed value in the quotes.
            foreach(DataRow dr in ds.Tables[0].Rows)
            {
                
                    sql += " update users_users set pinyin='" + Pinyin.GetFirst(dr["displayname"].ToString()) + "' where uid=" + dr["uid"] + " ; ";
            
            }
         
            // The whole batch goes to the database in one call after the loop.
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功");
        }
    }
}
