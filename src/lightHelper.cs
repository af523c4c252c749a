/*
 * Picks a status-light image tag for a project, checking in order. A closed flag of "1" gives
 * gray, a planned start within the next 30 days gives yellow, an actual end later than the planned
 * end gives red, and anything else gives green.
 */
using System;
/// <summary>
/// Summary description for LightHelper
/// </summary>
public class LightHelper
{

    /// <summary>
    /// 取当前项目进度图表
    /// </summary>
    /// <param name="IsClosed"></param>
    /// <param name="planStartDate"></param>
    /// <param name="planEndDate"></param>
    /// <param name="actualStartDate"></param>
    /// <param name="actualEndDate"></param>
    /// <returns></returns>
    public static string GetCurrentPlanStatus(object IsClosed, object planStartDate, object planEndDate, object actualStartDate, object actualEndDate)
    {
        // Each date argument must parse with DateTime.Parse or the call throws; a date in year
        // 1900 switches off the check that uses it.
        DateTime PlanStartDate = DateTime.Parse(planStartDate.ToString());
        DateTime PlanEndDate = DateTime.Parse(planEndDate.ToString());
        DateTime ActualStartDate = DateTime.Parse(actualStartDate.ToString());
        DateTime ActualEndDate = DateTime.Parse(actualEndDate.ToString());
        string IsClose = IsClosed.ToString();

        if (IsClose == "1")
        {
            return "<img src='images/gray.jpg' alt='Task has been closed!' />";
        }
        if (PlanStartDate.Year != 1900)
        {
            // TimeSpan.Days truncates, so a start 30 days and 20 hours away still counts as within
            // 30.
            if ((PlanStartDate - DateTime.Now).Days <= 30 && PlanStartDate > DateTime.Now)
            {
                return "<img src='images/yellow.jpg' alt='工期将在30天后开始' />";
            }
        }

        

        if (PlanEndDate.Year != 1900 && ActualEndDate.Year != 1900)
        {
            if (PlanEndDate < ActualEndDate)
            {
                return "<img src='images/red.jpg' alt='该工程延期' />";
            }
        }
        return "<img src='images/green.jpg' alt='Normal status' />";
    }  
}
