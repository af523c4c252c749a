namespace bid.bid
{
    public partial class sln_details_edit
    {
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.TextBox bidcompany;
        protected global::System.Web.UI.WebControls.TextBox projmgrname;
        protected global::System.Web.UI.WebControls.TextBox builder;
        protected global::System.Web.UI.WebControls.TextBox bidprice;
        protected global::System.Web.UI.WebControls.TextBox remainprice;
        protected global::System.Web.UI.WebControls.TextBox auditprice;
        protected global::System.Web.UI.WebControls.TextBox dt_sstart;
        protected global::System.Web.UI.WebControls.TextBox dt_send;
        protected global::System.Web.UI.WebControls.TextBox dt_checkdate;
        protected global::System.Web.UI.WebControls.TextBox maintain;
        protected global::System.Web.UI.WebControls.TextBox slnnote;
        protected global::System.Web.UI.WebControls.Button btn_update;
    }
}
