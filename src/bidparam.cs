using System.Data;
using System.Linq;
using System.Web;

//成员在 BidParam.Lookup.cs（按类型筛选时转义引号）
public partial class BidParam
{
}
