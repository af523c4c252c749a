/*
 * Turns a bid status value into a coloured layui badge for display.
 */
using System.Web;
using System.Data.SqlClient;
using DNGCore;

public class BidStatus
{
    /// <summary>
    /// Compares the text of status with four fixed values; each match gives a span whose class sets
    /// the colour and whose content is the status itself, while null or any other value gives an
    /// empty string, so nothing is shown.
    /// </summary>
    public static string GetStatus(object status)
    {
        string statusString = "";

        switch (status?.ToString() ?? "")
        {
            case "已中标":
                {
                    statusString = "<span class='layui-btn layui-btn-xs  sred'>" + status + "</span>";
                    break;
                }
            case "未中标":
                {
                    statusString = "<span class='layui-btn layui-btn-xs sgreen'>" + status + "</span>";
                    break;
                }
            case "开标中":
                {
                    statusString = "<span class='layui-btn layui-btn-xs sblue'>" + status + "</span>";
                    break;
                }
            case "项目取消":
                {
                    statusString = "<span class='layui-btn layui-btn-xs sblack'>" + status + "</span>";
                    break;
                }
            default:
                {
                    break;
                }

        }

        return statusString;
    }
}
