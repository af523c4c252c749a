namespace profile.profile
{
    public partial class add_image
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload2;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload3;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload4;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload5;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
