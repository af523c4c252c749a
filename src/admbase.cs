using System.Web.UI;

//权限验证
public class AdmBase : Page
{
    public void Page_Init()
    {
       if (!R.IsAdmin)
        {
            Response.Redirect("../deny.aspx");
        }
    }
} 
