namespace Dotnet.Admin {

    public partial class Upload2 {

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm cropForm;

        protected global::System.Web.UI.WebControls.Label imgsmall;

        protected global::System.Web.UI.WebControls.Label imgbig;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
