/*
 * Exports a query result as an .xlsx file. The `types` query value picks a title and SQL, Button1
 * writes the rows to the temp folder, and the browser is redirected to that file.
 */
namespace Dotnet.Admin {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class User_Export_Data : AdmBase {

        string sql = "";
        string title="";
        string types = "";
        /// <summary>
        /// Runs on every request, including the button's postback, so `sql` and `types` are set
        /// again before Button1_Click reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {

            types = Request.QueryString["types"];
            switch (types) {
                case "users":
                    //------------------1.需要用户管理-------------------
                    title = "导出系统用户列表";
                    sql =" select UID, UserName 用户名, displayName as 显示名, StaffCode as 员工号, Tel as 电话, fax 传真, email 邮件, Mobile as 私人手机, Title as 职务, Department 部门, sex as 性别, Company as 公司组织, intro as 自我简介, '' as 密码 from  users_users  order by uid asc ";
                    break;
                // Unknown or missing types leave both title and SQL empty.
                default:

                    break;

            }
            lbl_title.Text = title;
            hf_sql.Value = sql;
            
        }

        protected void Button1_Click(object sender, EventArgs e) {
            //导出EXCEL格式文件到temp文件夹
            string filepath = "../temp/" + types + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // Only the first table of the DataSet is written.
            ExcelHelper.TableToExcel(ds.Tables[0], filepath);
            Response.Redirect(filepath);
        }

    }
}
