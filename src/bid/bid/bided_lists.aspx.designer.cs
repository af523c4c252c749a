namespace bid.bid
{
    public partial class bided_lists
    {
        protected global::System.Web.UI.WebControls.Label lbl_total;

        protected global::System.Web.UI.WebControls.Label lbl_thisyeartotal;

        protected global::System.Web.UI.WebControls.Label lbl_thisyearbid;

        protected global::System.Web.UI.WebControls.TextBox txt_projname;

        protected global::System.Web.UI.WebControls.TextBox txt_bidcompany;

        protected global::System.Web.UI.WebControls.TextBox txt_projmgr;

        protected global::System.Web.UI.WebControls.Button lb_search;

        protected global::System.Web.UI.WebControls.ListView lv_lists;

        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
