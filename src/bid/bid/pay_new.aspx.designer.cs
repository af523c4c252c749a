namespace bid.bid
{
    public partial class pay_new
    {
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.TextBox guid;
        protected global::System.Web.UI.WebControls.TextBox pid;
        protected global::System.Web.UI.WebControls.TextBox projname;
        protected global::System.Web.UI.WebControls.TextBox accountinfo;
        protected global::System.Web.UI.WebControls.TextBox invoicemoney;
        protected global::System.Web.UI.WebControls.TextBox realmoney;
        protected global::System.Web.UI.WebControls.TextBox paydate;
        protected global::System.Web.UI.WebControls.TextBox area;
        protected global::System.Web.UI.WebControls.TextBox opname;
        protected global::System.Web.UI.WebControls.TextBox opuid;
        protected global::System.Web.UI.WebControls.Literal lt_paypurpose2;
        protected global::System.Web.UI.WebControls.TextBox note;
        protected global::System.Web.UI.WebControls.TextBox per3;
        protected global::System.Web.UI.WebControls.TextBox paypurpose;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_add;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_edit;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_restore;
    }
}
