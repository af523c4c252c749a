/*
 * Declares the master page's user-link literal, admin-menu placeholder and audit-count label.
 */
namespace bid.bid
{
    public partial class bid
    {
        protected global::System.Web.UI.WebControls.Literal lbluser;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_admin;
        protected global::System.Web.UI.WebControls.Label lbl_auditcount;
    }
}
