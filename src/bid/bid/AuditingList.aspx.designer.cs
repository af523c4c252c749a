namespace bid.bid
{
    public partial class AuditingList
    {
        protected global::System.Web.UI.WebControls.ListView lv_list;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
