namespace bid.bid
{
    public partial class sln_details_pay
    {
        protected global::System.Web.UI.WebControls.GridView gv_pay;
        protected global::System.Web.UI.WebControls.SqlDataSource sds;
    }
}
