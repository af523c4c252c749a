namespace bid.bid
{
    public partial class Add_milestone
    {
        protected global::System.Web.UI.WebControls.TextBox txt_milestone;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf;

        protected global::System.Web.UI.WebControls.DropDownList ddl_priority;

        protected global::System.Web.UI.WebControls.TextBox txt_orderid;

        protected global::System.Web.UI.WebControls.TextBox txt_mgrname;

        protected global::System.Web.UI.WebControls.Button btn_add;

        protected global::System.Web.UI.WebControls.Button btn_edit;

        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
