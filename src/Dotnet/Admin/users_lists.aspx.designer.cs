namespace Dotnet.Admin
{
    public partial class Users_Lists
    {
        protected global::System.Web.UI.WebControls.LinkButton btn_del;
        protected global::System.Web.UI.WebControls.TextBox txt_username;
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
        protected global::System.Web.UI.WebControls.Button btnsearch;
        protected global::System.Web.UI.WebControls.ListView ListView1;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
