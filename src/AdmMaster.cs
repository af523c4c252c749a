using System.Web.UI;

public class AdmMaster : MasterPage
{
    public void Page_Init()
    {
        CopyRight.Check(this.Page);
        if (!R.IsAdmin)
        {
            this.Response.Redirect("../deny.aspx");
        }
    }
}
