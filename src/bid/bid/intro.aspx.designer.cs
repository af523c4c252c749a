namespace bid.bid
{
    public partial class intro
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbl_cnt;
    }
}
