namespace bid.bid
{
    public partial class atta
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbl_atta;
    }
}
