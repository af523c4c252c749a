namespace bid.bid
{
    public partial class Bid_New
    {
        protected global::System.Web.UI.WebControls.Panel pnl_rotate;
        protected global::System.Web.UI.WebControls.TextBox guid;
        protected global::System.Web.UI.WebControls.TextBox opuid;
        protected global::System.Web.UI.WebControls.TextBox opname;
        protected global::System.Web.UI.WebControls.TextBox projcode;
        protected global::System.Web.UI.WebControls.TextBox projname;
        protected global::System.Web.UI.WebControls.TextBox fm;
        protected global::System.Web.UI.WebControls.TextBox budget;
        protected global::System.Web.UI.WebControls.TextBox bzjmoney;
        protected global::System.Web.UI.WebControls.TextBox days;
        protected global::System.Web.UI.WebControls.TextBox km;
        protected global::System.Web.UI.WebControls.DropDownList projtypes;
        protected global::System.Web.UI.WebControls.DropDownList bidmethod;
        protected global::System.Web.UI.WebControls.TextBox city;
        protected global::System.Web.UI.WebControls.TextBox stepname;
        protected global::System.Web.UI.WebControls.TextBox bidarealimit;
        protected global::System.Web.UI.WebControls.TextBox startdate;
        protected global::System.Web.UI.WebControls.TextBox enddate;
        protected global::System.Web.UI.WebControls.TextBox address;
        protected global::System.Web.UI.WebControls.TextBox bidstatus;
        protected global::System.Web.UI.WebControls.TextBox bidcompany;
        protected global::System.Web.UI.WebControls.TextBox pcontactname;
        protected global::System.Web.UI.WebControls.TextBox pcontacttel;
        protected global::System.Web.UI.WebControls.TextBox pcontactemail;
        protected global::System.Web.UI.WebControls.TextBox biddate;
        protected global::System.Web.UI.WebControls.TextBox bidplace;
        protected global::System.Web.UI.WebControls.TextBox companycer;
        protected global::System.Web.UI.WebControls.TextBox projmgrcer;
        protected global::System.Web.UI.WebControls.TextBox mycompany;
        protected global::System.Web.UI.WebControls.TextBox projmgr;
        protected global::System.Web.UI.WebControls.TextBox projmgrtitle;
        protected global::System.Web.UI.WebControls.TextBox area;
        protected global::System.Web.UI.WebControls.TextBox is_bzj_give;
        protected global::System.Web.UI.WebControls.TextBox givenmoney;
        protected global::System.Web.UI.WebControls.TextBox is_bzj_return;
        protected global::System.Web.UI.WebControls.TextBox returnmoney;
        protected global::System.Web.UI.WebControls.Label lbl_city;
        protected global::System.Web.UI.WebControls.Label lbl_bidcompany;
        protected global::System.Web.UI.WebControls.Label lbl_projmgrcer;
        protected global::System.Web.UI.WebControls.Label lbl_projarea;
        protected global::System.Web.UI.WebControls.Label lbl_stepname;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_add;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_edit;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_restore;
    }
}
