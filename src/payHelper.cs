/*
 * Recomputes sln_lists.remainprice for a pid as bidprice minus the sum of its sln_pay.paymoney
 * rows, and formats amounts in zh-CN currency style.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
/// <summary>
/// Summary description for PayHelper
/// </summary>
public class PayHelper
{
    /// <summary>
    /// 修正剩余的钱
    /// </summary>
    /// <param name="pid"></param>
    public static void FixPay(string pid)
    {
        SqlParameter[] prams =
       {
           new SqlParameter("@pid",pid)
       };

        // With no payments SUM yields NULL, which is set to 0 so that remainprice equals bidprice.
        string sql = @"declare @total decimal(18,2)
select @total=SUM(paymoney) from sln_pay where pid=@pid
if(@total is null)
set @total=0
update sln_lists set remainprice=bidprice-@total where pid=@pid";
        DBHelper.Instance.ExeNonquery(sql, prams);
        
    }
    /// <summary>
    /// 格式化为人民币
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    public static string FormatMoney(string money,bool showSymbol=true)
    {
        System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo("zh-CN", false).NumberFormat;
        if (money==null || money == "") money = "0";
        // "c0" drops decimals, so "1234.4" becomes "1,234" with the culture's currency symbol in
        // front. Null or empty input is formatted as 0, and text that is not a number makes
        // double.Parse throw.
        string strMoney = double.Parse(money).ToString("c0", numberFormat);

        if (showSymbol)
        {
            return strMoney;
        }
        else
        {
            return strMoney.Replace(numberFormat.CurrencySymbol, "");
        }

    }
    
    

}
