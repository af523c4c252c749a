namespace bid.bid
{
    public partial class Add_target
    {
        protected global::System.Web.UI.WebControls.TextBox txt_target;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox txt_color;

        protected global::System.Web.UI.WebControls.TextBox txt_planstartdate;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.TextBox txt_planenddate;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected global::System.Web.UI.WebControls.TextBox txt_actualstartdate;

        protected global::System.Web.UI.WebControls.TextBox txt_actualenddate;

        protected global::System.Web.UI.WebControls.TextBox txt_remarks;

        protected global::System.Web.UI.WebControls.TextBox txt_per;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;

        protected global::System.Web.UI.WebControls.TextBox txt_mgrname;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_reason;

        protected global::System.Web.UI.WebControls.TextBox txt_reason;

        protected global::System.Web.UI.WebControls.Label lbl_reason;

        protected global::System.Web.UI.WebControls.Button btn_add;

        protected global::System.Web.UI.WebControls.Button btn_edit;

        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
