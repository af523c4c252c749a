namespace bid.bid
{
    public partial class SlnList
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_projtypes;
        protected global::System.Web.UI.WebControls.TextBox txt_projname;
        protected global::System.Web.UI.WebControls.TextBox txt_projmgrname;
        protected global::System.Web.UI.WebControls.TextBox txt_builder;
        protected global::System.Web.UI.WebControls.CheckBoxList cbl_types;
        protected global::System.Web.UI.WebControls.TextBox txt_bicompany;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_price;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button rpt_export;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
