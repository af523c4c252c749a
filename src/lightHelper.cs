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
    /// <param name="actureStartDate"></param>
    /// <param name="actureEndDate"></param>
    /// <returns></returns>
    public static string GetCurrentPlanStatus(object IsClosed, object planStartDate, object planEndDate, object actureStartDate, object actureEndDate)
    {
        DateTime PlanStartDate = DateTime.Parse(planStartDate.ToString());
        DateTime PlanEndDate = DateTime.Parse(planEndDate.ToString());
        DateTime ActureStartDate = DateTime.Parse(actureStartDate.ToString());
        DateTime ActureEndDate = DateTime.Parse(actureEndDate.ToString());
        string IsClose = IsClosed.ToString();

        if (IsClose == "1")
        {
            return "<img src='images/gray.jpg' alt='Task has been closed!' />";
        }
        if (PlanStartDate.Year != 1900)
        {
            if ((PlanStartDate - DateTime.Now).Days <= 30 && PlanStartDate > DateTime.Now)
            {
                return "<img src='images/yellow.jpg' alt='工期将在30天后开始' />";
            }
        }

        

        if (PlanEndDate.Year != 1900 && ActureEndDate.Year != 1900)
        {
            if (PlanEndDate < ActureEndDate)
            {
                return "<img src='images/red.jpg' alt='该工程延期' />";
            }
        }
        return "<img src='images/green.jpg' alt='Normal status' />";
    }  
}
