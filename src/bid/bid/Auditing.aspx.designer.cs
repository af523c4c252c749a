namespace bid.bid
{
    public partial class Auditing
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.RadioButtonList ddl_auditstatus;
        protected global::System.Web.UI.WebControls.TextBox txt_note;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
