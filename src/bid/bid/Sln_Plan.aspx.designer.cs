namespace bid.bid
{
    public partial class Sln_Plan
    {
        protected global::System.Web.UI.WebControls.TextBox txt_projname;
        protected global::System.Web.UI.WebControls.TextBox txt_projmgrname;
        protected global::System.Web.UI.WebControls.Button btn_search;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
