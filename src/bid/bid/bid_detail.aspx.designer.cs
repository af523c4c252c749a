namespace bid.bid
{
    public partial class bid_detail
    {
        protected global::System.Web.UI.WebControls.Panel pnl_rotate;

        protected global::System.Web.UI.WebControls.Label guid;

        protected global::System.Web.UI.WebControls.Label projcode;

        protected global::System.Web.UI.WebControls.Label projname;

        protected global::System.Web.UI.WebControls.Label fm;

        protected global::System.Web.UI.WebControls.Label budget;

        protected global::System.Web.UI.WebControls.Label bzjmoney;

        protected global::System.Web.UI.WebControls.Label days;

        protected global::System.Web.UI.WebControls.Label km;

        protected global::System.Web.UI.WebControls.Label projtypes;

        protected global::System.Web.UI.WebControls.Label bidmethod;

        protected global::System.Web.UI.WebControls.Label city;

        protected global::System.Web.UI.WebControls.Label stepname;

        protected global::System.Web.UI.WebControls.Label bidarealimit;

        protected global::System.Web.UI.WebControls.Label dt_startdate;

        protected global::System.Web.UI.WebControls.Label dt_enddate;

        protected global::System.Web.UI.WebControls.Label address;

        protected global::System.Web.UI.WebControls.Label bidstatus;

        protected global::System.Web.UI.WebControls.Label unbidreason;

        protected global::System.Web.UI.WebControls.Label bidcompany;

        protected global::System.Web.UI.WebControls.Label pcontactname;

        protected global::System.Web.UI.WebControls.Label pcontacttel;

        protected global::System.Web.UI.WebControls.Label pcontactemail;

        protected global::System.Web.UI.WebControls.Label dt_biddate;

        protected global::System.Web.UI.WebControls.Label bidplace;

        protected global::System.Web.UI.WebControls.Label companycer;

        protected global::System.Web.UI.WebControls.Label projmgrcer;

        protected global::System.Web.UI.WebControls.Label mycompany;

        protected global::System.Web.UI.WebControls.Label projmgr;

        protected global::System.Web.UI.WebControls.Label projmgrtitle;

        protected global::System.Web.UI.WebControls.Label area;

        protected global::System.Web.UI.WebControls.Label is_bzj_give;

        protected global::System.Web.UI.WebControls.Label givenmoney;

        protected global::System.Web.UI.WebControls.Label is_bzj_return;

        protected global::System.Web.UI.WebControls.Label returnmoney;

        protected global::System.Web.UI.WebControls.Repeater rpt_log;
    }
}
