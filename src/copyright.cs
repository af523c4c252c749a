using System;
using System.Linq;
using System.Web;
using System.Web.UI;

//试用检查 Check 在 CopyRight.Check.cs
public partial class CopyRight
{
 
}
