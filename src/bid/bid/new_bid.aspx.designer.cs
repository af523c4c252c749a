namespace bid.bid
{
    public partial class New_Bid
    {
        protected global::System.Web.UI.WebControls.HiddenField hf_randid;
        protected global::System.Web.UI.WebControls.HiddenField hf_myemail;
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.TextBox txt_projname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf_projname;
        protected global::System.Web.UI.WebControls.CheckBox cb_is_bzj_give;
        protected global::System.Web.UI.WebControls.TextBox txt_bidbzjmoney;
        protected global::System.Web.UI.WebControls.TextBox txt_maxmoney;
        protected global::System.Web.UI.WebControls.TextBox txt_days;
        protected global::System.Web.UI.WebControls.TextBox txt_km;
        protected global::System.Web.UI.WebControls.DropDownList ddl_projtypes;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bidmethod;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf2;
        protected global::System.Web.UI.WebControls.TextBox txt_bidarealimit;
        protected global::System.Web.UI.WebControls.TextBox txt_stepname;
        protected global::System.Web.UI.WebControls.TextBox txt_startdate;
        protected global::System.Web.UI.WebControls.DropDownList ddl_starttime;
        protected global::System.Web.UI.WebControls.TextBox txt_enddate;
        protected global::System.Web.UI.WebControls.DropDownList ddl_endtime;
        protected global::System.Web.UI.WebControls.TextBox txt_bidcompany;
        protected global::System.Web.UI.WebControls.TextBox txt_pcontactname;
        protected global::System.Web.UI.WebControls.TextBox txt_pcontacttel;
        protected global::System.Web.UI.WebControls.TextBox txt_pcontactemail;
        protected global::System.Web.UI.WebControls.TextBox txt_biddate;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bidtime;
        protected global::System.Web.UI.WebControls.TextBox txt_bidplace;
        protected global::System.Web.UI.WebControls.TextBox txt_projarea;
        protected global::System.Web.UI.WebControls.TextBox txt_address;
        protected global::System.Web.UI.WebControls.TextBox txt_companycer;
        protected global::System.Web.UI.WebControls.TextBox txt_projmgrcer;
        protected global::System.Web.UI.WebControls.TextBox txt_projmgrname;
        protected global::System.Web.UI.WebControls.TextBox txt_companyotherrequire;
        protected global::System.Web.UI.WebControls.TextBox txt_link;
        protected global::System.Web.UI.WebControls.TextBox txt_note;
        protected global::System.Web.UI.WebControls.Button submits;
        protected global::System.Web.UI.WebControls.Button save;
        protected global::System.Web.UI.WebControls.Label lbl_bidarealimit;
        protected global::System.Web.UI.WebControls.Label lbl_bidcompany;
        protected global::System.Web.UI.WebControls.Label lbl_projmgrcer;
        protected global::System.Web.UI.WebControls.Label lbl_projarea;
        protected global::System.Web.UI.WebControls.Label lbl_stepname;
    }
}
