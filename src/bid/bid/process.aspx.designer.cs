namespace bid.bid
{
    public partial class process
    {
        protected global::System.Web.UI.WebControls.TextBox txt_note;
        protected global::System.Web.UI.WebControls.TextBox txt_date;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.DropDownList ddl_procstep;
        protected global::System.Web.UI.WebControls.DropDownList dd_result;
        protected global::System.Web.UI.WebControls.RadioButtonList ddl_per;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator fr;
        protected global::System.Web.UI.WebControls.Button btn_save;
    }
}
