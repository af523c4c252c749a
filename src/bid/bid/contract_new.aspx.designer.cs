namespace bid.bid
{
    public partial class contract_new
    {
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.TextBox guid;
        protected global::System.Web.UI.WebControls.TextBox pid;
        protected global::System.Web.UI.WebControls.TextBox projname;
        protected global::System.Web.UI.WebControls.TextBox contract_name;
        protected global::System.Web.UI.WebControls.TextBox contract_code;
        protected global::System.Web.UI.WebControls.TextBox sign_dept;
        protected global::System.Web.UI.WebControls.TextBox sign_date;
        protected global::System.Web.UI.WebControls.TextBox contract_expire;
        protected global::System.Web.UI.WebControls.Literal lt_paystatus2;
        protected global::System.Web.UI.WebControls.TextBox sign_company;
        protected global::System.Web.UI.WebControls.Literal lt_contract_prop2;
        protected global::System.Web.UI.WebControls.TextBox opname;
        protected global::System.Web.UI.WebControls.TextBox opuid;
        protected global::System.Web.UI.WebControls.TextBox area;
        protected global::System.Web.UI.WebControls.Literal lt_contract_types2;
        protected global::System.Web.UI.WebControls.TextBox contract_money;
        protected global::System.Web.UI.WebControls.TextBox note;
        protected global::System.Web.UI.WebControls.TextBox contract_prop;
        protected global::System.Web.UI.WebControls.TextBox contract_types;
        protected global::System.Web.UI.WebControls.TextBox paystatus;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_add;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_edit;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_restore;
    }
}
