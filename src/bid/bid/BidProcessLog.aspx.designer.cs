namespace bid.bid
{
    public partial class BidProcessLog
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_per;
        protected global::System.Web.UI.WebControls.Button search;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
