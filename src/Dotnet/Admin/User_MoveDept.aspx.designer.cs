namespace Dotnet.Admin
{
    public partial class User_MoveDept
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
