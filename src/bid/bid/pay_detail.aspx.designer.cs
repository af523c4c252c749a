namespace bid.bid
{
    public partial class pay_detail
    {
        protected global::System.Web.UI.WebControls.Panel pnl_rotate;
        protected global::System.Web.UI.WebControls.Label guid;
        protected global::System.Web.UI.WebControls.Label projname;
        protected global::System.Web.UI.WebControls.Label pid;
        protected global::System.Web.UI.WebControls.Label paypurpose;
        protected global::System.Web.UI.WebControls.Label accountinfo;
        protected global::System.Web.UI.WebControls.Label invoicemoney;
        protected global::System.Web.UI.WebControls.Label realmoney;
        protected global::System.Web.UI.WebControls.Label dt_paydate;
        protected global::System.Web.UI.WebControls.Label area;
        protected global::System.Web.UI.WebControls.Label per3;
        protected global::System.Web.UI.WebControls.Label opname;
        protected global::System.Web.UI.WebControls.Label note;
    }
}
