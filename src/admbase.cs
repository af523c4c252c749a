using System.Web.UI;

//权限验证（Page_Init 在 AdmBase.PageInit.cs：管理员检查 + 试用检查）
public partial class AdmBase : Page
{
} 
