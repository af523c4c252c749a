namespace bid.bid
{
    public partial class bid_bzj
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_bzj;

        protected global::System.Web.UI.WebControls.DropDownList ddl_isth;

        protected global::System.Web.UI.WebControls.DropDownList ddl_bidstatus;

        protected global::System.Web.UI.WebControls.ListView lv_lists;

        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
