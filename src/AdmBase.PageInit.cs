/*
 * Redirects users outside the administrators role to the deny page before the trial check runs.
 */
using System.Web;

public partial class AdmBase : System.Web.UI.Page
{
    public void Page_Init()
    {
        if (!UserHelper.IsInRole("administrators"))
        {
            Response.Redirect("../deny.aspx");
        }
        CopyRight.Check(this.Page);
    }
}
