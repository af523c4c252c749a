namespace bid.bid
{
    public partial class MsgTip
    {
        protected global::System.Web.UI.WebControls.Label lbl_baoming;
        protected global::System.Web.UI.WebControls.Label lbl_bid;
        protected global::System.Web.UI.WebControls.Label lbl_passed;
    }
}
