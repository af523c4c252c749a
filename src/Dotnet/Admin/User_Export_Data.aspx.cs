using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public class User_Export_Data : AdmBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hf_sql;
        protected System.Web.UI.WebControls.Label lbl_title;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;

        string sql = "";
        string title = "";
        string types = "";

        protected void Page_Load(object sender, EventArgs e)
        {
             types = Request.QueryString["types"];

             switch (types)
             {
                 case "users":
                     title = "导出系统用户列表";
                     sql = @" select UID, UserName 用户名, displayName as 显示名, StaffCode as 员工号, Tel as 电话, fax 传真, email 邮件, Mobile as 私人手机, Title as 职务, Department 部门, sex as 性别, Company as 公司组织, intro as 自我简介  from  users_users  order by uid asc ";
                     break;
                     
             }


            lbl_title.Text = title;
            hf_sql.Value = sql;          
            



        }




      

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!System.IO.Directory.Exists(Server.MapPath("~/temp")))
            {

                System.IO.Directory.CreateDirectory(Server.MapPath("~/temp"));

            }


            string s = "../temp/" + Guid.NewGuid().ToString() + ".xlsx";    

            DataSet ds = DBHelper.Instance.ExeDataSet(hf_sql.Value);
            ExcelHelper.TableToExcel(ds.Tables[0], s);
             Response.Redirect(s);
        }


    }
}
