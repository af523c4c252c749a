namespace bid.bid
{
    public partial class BidMgr
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.TextBox txt_id;
        protected global::System.Web.UI.WebControls.TextBox txt_projname;
        protected global::System.Web.UI.WebControls.DropDownList ddl_year;
        protected global::System.Web.UI.WebControls.DropDownList ddl_projtypes;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bzj;
        protected global::System.Web.UI.WebControls.DropDownList ddl_isth;
        protected global::System.Web.UI.WebControls.DropDownList ddl_isbid;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label tip3;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label lbl_totalmoney;
        protected global::System.Web.UI.WebControls.Label lbl_bidmoney;
        protected global::System.Web.UI.WebControls.Label lbl_bidcount;
        protected global::System.Web.UI.WebControls.Label lbl_waitbidcount;
        protected global::System.Web.UI.WebControls.Label lbl_totalcount;
        protected global::System.Web.UI.WebControls.Label lbl_totalbidbzjmoney;
        protected global::System.Web.UI.WebControls.Label lbl_returnbzjmoney;
        protected global::System.Web.UI.WebControls.Label lbl_unreturnbzjmoney;
        protected global::System.Web.UI.WebControls.LinkButton lb_del;
        protected global::System.Web.UI.WebControls.LinkButton lb_bzj;
        protected global::System.Web.UI.WebControls.LinkButton lbl_unbzj;
        protected global::System.Web.UI.WebControls.LinkButton lbl_bzj_return;
        protected global::System.Web.UI.WebControls.LinkButton lbl_bzj_unreturn;
        protected global::System.Web.UI.WebControls.LinkButton lb_bid_bid;
        protected global::System.Web.UI.WebControls.LinkButton lb_bid_unbid;
        protected global::System.Web.UI.WebControls.LinkButton lb_bid_unknow;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
