/*
 * Declares the server-side field for the div_1 container on the parameter page.
 */
namespace bid.bid
{
    public partial class Bid_Para
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_1;
    }
}
