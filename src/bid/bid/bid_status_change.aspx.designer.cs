namespace bid.bid
{
    public partial class bid_status_change
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_bidstatus;
        protected global::System.Web.UI.WebControls.TextBox txt_reason;
        protected global::System.Web.UI.WebControls.TextBox txt_unbidcompany;
        protected global::System.Web.UI.WebControls.Button btn_save;
    }
}
