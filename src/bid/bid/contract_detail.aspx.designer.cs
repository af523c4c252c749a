namespace bid.bid
{
    public partial class contract_detail
    {
        protected global::System.Web.UI.WebControls.Panel pnl_rotate;
        protected global::System.Web.UI.WebControls.Label guid;
        protected global::System.Web.UI.WebControls.Label projname;
        protected global::System.Web.UI.WebControls.Label pid;
        protected global::System.Web.UI.WebControls.Label contract_types;
        protected global::System.Web.UI.WebControls.Label sign_company;
        protected global::System.Web.UI.WebControls.Label contract_name;
        protected global::System.Web.UI.WebControls.Label contract_code;
        protected global::System.Web.UI.WebControls.Label contract_prop;
        protected global::System.Web.UI.WebControls.Label opname;
        protected global::System.Web.UI.WebControls.Label contract_money;
        protected global::System.Web.UI.WebControls.Label paystatus;
        protected global::System.Web.UI.WebControls.Label sign_date;
        protected global::System.Web.UI.WebControls.Label contract_expire;
        protected global::System.Web.UI.WebControls.Label note;
    }
}
