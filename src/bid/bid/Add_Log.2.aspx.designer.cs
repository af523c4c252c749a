namespace bid.bid
{
    public partial class Add_Log
    {
        protected global::System.Web.UI.WebControls.TextBox txt_note;

        protected global::System.Web.UI.WebControls.TextBox txt_date;

        protected global::System.Web.UI.WebControls.TextBox txt_name;

        protected global::System.Web.UI.WebControls.DropDownList dd_result;

        protected global::System.Web.UI.WebControls.Button btn_save;
    }
}
