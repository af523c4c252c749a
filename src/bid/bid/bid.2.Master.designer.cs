namespace bid.bid
{
    public partial class bid
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal lbluser;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_admin;
        protected global::System.Web.UI.WebControls.Label lbl_auditcount;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
