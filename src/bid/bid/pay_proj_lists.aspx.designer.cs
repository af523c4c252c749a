namespace bid.bid
{
    public partial class pay_proj_lists
    {
        protected global::System.Web.UI.WebControls.TextBox txt_projname;
        protected global::System.Web.UI.WebControls.Button btn_Search;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
