namespace bid.bid
{
    public partial class Bid_Para
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_1;
        protected global::System.Web.UI.WebControls.Panel pnl_add;
        protected global::System.Web.UI.WebControls.TextBox txt_cat;
        protected global::System.Web.UI.WebControls.Button txt_add;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
