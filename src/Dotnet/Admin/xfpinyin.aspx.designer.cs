namespace Dotnet.Admin
{
    public partial class Users_Xfpinyin
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button btn_fix_pin;
    }
}
