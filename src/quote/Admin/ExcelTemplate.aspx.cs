/*
 * Admin page for defining Excel import templates, each with a name and a database table chosen
 * from the list of user tables. Adding a template inserts a row into excelTemplate and rebinds the
 * grid, which gets its data through SqlDataSource1.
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

namespace quote.Admin
{
    public class ExcelTemplate : System.Web.UI.Page
    {
        protected UpdatePanel up1;
        protected TextBox txt_excelname;
        protected RequiredFieldValidator rf1;
        protected DropDownList ddl_tblname;
        protected Button txt_add;
        protected GridView GridView1;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // sysobjects rows of type 'U' are user tables; they fill the dropdown only on
                // first load, so a postback keeps the chosen item.
                DataSet ds = DBHelper.Instance.ExeDataSet("select name from sysobjects where type='U' order by name asc");

                ddl_tblname.DataSource = ds;
                ddl_tblname.DataTextField = "name";
                ddl_tblname.DataValueField = "name";
                ddl_tblname.DataBind();
            }
        }
        protected void txt_add_Click(object sender, EventArgs e)
        {
            // Single quotes are doubled before being placed in the SQL literals; SCOPE_IDENTITY
            // returns the new row's id.
            object id = DBHelper.Instance.ExeScalar(" insert into excelTemplate(excelname,tblname) values ('" + txt_excelname.Text.Trim().Replace("'", "''") + "','" + ddl_tblname.SelectedItem.Value.Replace("'", "''") + "');  select SCOPE_IDENTITY() ");
               
            txt_excelname.Text="";
            // Rebinding makes the grid query its data source again, so the new template appears at
            // once.
            GridView1.DataBind();
        }
    }
}
