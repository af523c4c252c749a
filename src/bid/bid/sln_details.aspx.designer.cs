namespace bid.bid
{
    public partial class sln_details
    {
        protected global::System.Web.UI.WebControls.Panel pnl1;
        protected global::System.Web.UI.WebControls.Label projname;
        protected global::System.Web.UI.WebControls.Label projtypes;
        protected global::System.Web.UI.WebControls.Label maxmoney;
        protected global::System.Web.UI.WebControls.Label days;
        protected global::System.Web.UI.WebControls.Label km;
        protected global::System.Web.UI.WebControls.Label projarea;
        protected global::System.Web.UI.WebControls.Label address;
        protected global::System.Web.UI.WebControls.Label note;
        protected global::System.Web.UI.WebControls.Panel pnl_bid;
        protected global::System.Web.UI.WebControls.Label bidcompany;
        protected global::System.Web.UI.WebControls.Label projmgrname;
        protected global::System.Web.UI.WebControls.Label builder;
        protected global::System.Web.UI.WebControls.Label bidprice;
        protected global::System.Web.UI.WebControls.Label remainprice;
        protected global::System.Web.UI.WebControls.Label dt_sstart;
        protected global::System.Web.UI.WebControls.Label dt_send;
        protected global::System.Web.UI.WebControls.Label dt_checkdate;
        protected global::System.Web.UI.WebControls.Label maintain;
        protected global::System.Web.UI.WebControls.Label auditprice;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.Panel pnl4;
        protected global::System.Web.UI.WebControls.TextBox txt_slnnote;
    }
}
