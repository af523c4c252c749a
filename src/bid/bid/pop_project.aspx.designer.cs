namespace bid.bid
{
    public partial class pop_project
    {
        protected global::System.Web.UI.WebControls.TextBox txt_key;
    }
}
