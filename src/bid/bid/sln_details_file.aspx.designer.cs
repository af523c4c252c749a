namespace bid.bid
{
    public partial class sln_details_file
    {
        protected global::System.Web.UI.WebControls.Label lbl_name;
        protected global::System.Web.UI.WebControls.Repeater rpt_files;
    }
}
