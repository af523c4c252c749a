/*
 * Declares the count label, tip placeholder and popup-window control for the default page.
 */
namespace bid.bid
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.Label lbl_count;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_tip;
        protected global::EeekSoft.Web.PopupWin popupWin;
    }
}
