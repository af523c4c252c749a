// Stands in for EeekSoft.Web.PopupWin (an outside popup-window control): the pages only declare it, so it is bare.
namespace EeekSoft.Web
{
    public class PopupWin : System.Web.UI.WebControls.WebControl
    {
    }
}
