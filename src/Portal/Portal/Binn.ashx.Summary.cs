using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DNHelper;
namespace Portal.Portal
{
    /// <summary>
    /// 查看外部文档
    /// </summary>
    public partial class Binn : IHttpHandler, IRequiresSessionState
    {
    }
}
