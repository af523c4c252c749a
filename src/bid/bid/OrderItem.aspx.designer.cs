namespace bid.bid
{
    public partial class OrderItem
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_item;
    }
}
