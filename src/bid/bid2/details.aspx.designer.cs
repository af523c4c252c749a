namespace bid.bid2
{
    public partial class details
    {
        protected global::System.Web.UI.WebControls.Label lbl_process;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_audit;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_cancel;
        protected global::System.Web.UI.WebControls.PlaceHolder pl_fh;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_sumitaudit;
        protected global::System.Web.UI.WebControls.Panel pnl1;
        protected global::System.Web.UI.WebControls.Label projname;
        protected global::System.Web.UI.WebControls.Label projtypes;
        protected global::System.Web.UI.WebControls.Label bidbzjmoney;
        protected global::System.Web.UI.WebControls.Label maxmoney;
        protected global::System.Web.UI.WebControls.Label days;
        protected global::System.Web.UI.WebControls.Label km;
        protected global::System.Web.UI.WebControls.Label bidarealimit;
        protected global::System.Web.UI.WebControls.Label bidcompany;
        protected global::System.Web.UI.WebControls.Label bidmethod;
        protected global::System.Web.UI.WebControls.Label opusername;
        protected global::System.Web.UI.WebControls.Label dt_opdate;
        protected global::System.Web.UI.WebControls.Label note;
        protected global::System.Web.UI.WebControls.Literal time;
        protected global::System.Web.UI.WebControls.Label dt_biddate;
        protected global::System.Web.UI.WebControls.Label bidplace;
        protected global::System.Web.UI.WebControls.Label pcontactname;
        protected global::System.Web.UI.WebControls.Label pcontacttel;
        protected global::System.Web.UI.WebControls.Label pcontactemail;
        protected global::System.Web.UI.WebControls.Label projarea;
        protected global::System.Web.UI.WebControls.Label address;
        protected global::System.Web.UI.WebControls.Label companycer;
        protected global::System.Web.UI.WebControls.Label projmgrname;
        protected global::System.Web.UI.WebControls.Label projmgrcer;
        protected global::System.Web.UI.WebControls.Label companyotherrequire;
        protected global::System.Web.UI.WebControls.Label link;
        protected global::System.Web.UI.WebControls.Repeater rpt_attach;
        protected global::System.Web.UI.WebControls.Repeater rpt_log;
        protected global::System.Web.UI.WebControls.Label lbl_noteapp;
        protected global::System.Web.UI.WebControls.Label lbl_notesc;
        protected global::System.Web.UI.WebControls.Label lbl_notegc;
        protected global::System.Web.UI.WebControls.Label lbl_notejs;
        protected global::System.Web.UI.WebControls.Label lbl_notecw;
        protected global::System.Web.UI.WebControls.Label lbl_notezjl;
        protected global::System.Web.UI.WebControls.Label lbl_notedsz;
        protected global::System.Web.UI.WebControls.Label lbl_flow;
    }
}
