namespace bid.bid
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.Literal lt_name;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_admin;
    }
}
