namespace bid.bid
{
    public partial class docs
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead head1;
    }
}
