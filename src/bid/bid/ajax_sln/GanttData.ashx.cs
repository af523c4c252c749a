/*
 * Builds the JSON rows for a Gantt chart of one project's plan within one calendar year. Page_Load
 * reads the project's milestones and places each milestone's detail rows directly after it. It
 * then fills empty dates with placeholder dates. Finally it keeps the rows that hasInter accepts,
 * clips their dates to the year and writes the table out through JsonHelper. The request must
 * carry an integer pid and a year that parses as a date prefix.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using DNHelper;



namespace bid.bid.ajax_sln
{
    public class GanttData_ashx : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // int.Parse throws when pid is missing or not numeric, so the request fails before any
            // query runs.
            int pid = int.Parse(Request["pid"]);

            DataSet ds = DBHelper.Instance.ExeDataSet(
@"select 
id,
milestone as value,
ismilestone,
color,
CONVERT(nvarchar(23),planstartdate,23) as start ,
CONVERT(nvarchar(23),planenddate,23) as [end]  
 
 from plan_info  where ismilestone=1  and pid=" + pid.ToString() + " order by  orderid asc");




            // Clone copies only the schema, so dt starts empty and is filled in
            // milestone-then-children order by the loop below.
            DataTable dt = ds.Tables[0].Clone();//这里放大纲和详情

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                dt.ImportRow(dr);
                // One query per milestone: its detail rows are those whose mid equals the
                // milestone id, ordered by orderid.
                var ds2 = DBHelper.Instance.ExeDataSet(@"
                select 
                id,
                milestone as value,
                ismilestone,
                color,
                CONVERT(nvarchar(23),planstartdate,23) as start ,
                CONVERT(nvarchar(23),planenddate,23) as [end]  
                 from plan_info  where  ismilestone=0 and  mid=" + dr["id"]?.ToString() + " order by  orderid asc");
                foreach (DataRow dr2 in ds2.Tables[0].Rows)
                {
                    dt.ImportRow(dr2);
                }
            }

            // An empty start or end would make Convert.ToDateTime fail further down, so
            // placeholder dates keep every row parseable.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["start"].ToString() == "")
                {
                    dr["start"] = "2000-1-1";
                }

                if (dr["end"].ToString() == "")
                {
                    dr["end"] = "2000-4-1";
                }
            }







            //先根据年度范围过滤 
            DataTable yearRows = new DataTable();

            foreach (DataColumn dc in dt.Columns)
            {
                yearRows.Columns.Add(dc.ColumnName, dc.DataType);
            }


            // For example, year=2023 gives a window from 2023-01-01 to 2023-12-31 inclusive.
            DateTime yearStart = DateTime.Parse(Request["year"] + "-1-1");
            DateTime yearEnd = DateTime.Parse(Request["year"] + "-12-31");




            foreach (DataRow dr in dt.Rows)
            {
                string value = dr["value"].ToString();
                string ismilestone = dr["ismilestone"].ToString();
                string color = dr["color"].ToString();
                DateTime t_start = Convert.ToDateTime(dr["start"]);
                DateTime t_end = Convert.ToDateTime(dr["end"]);

                if (hasInter(t_start, t_end, yearStart, yearEnd, ismilestone))
                {
                    DataRow dr2 = yearRows.NewRow();
                    dr2["value"] = value;
                    dr2["ismilestone"] = ismilestone;
                    dr2["color"] = color;
                    // Clipping keeps bars inside the window: a task from 2022-11-01 to 2023-02-15
                    // is written as 2023-01-01 to 2023-02-15.
                    if (t_start < yearStart)
                        t_start = yearStart;
                    if (t_end > yearEnd)
                        t_end = yearEnd;
                    dr2["start"] = t_start.ToString("yyyy-MM-dd");
                    dr2["end"] = t_end.ToString("yyyy-MM-dd");

                    yearRows.Rows.Add(dr2);
                }
            }

            Response.Write(JsonHelper.DataTableToJson(yearRows));


        }

        /// <summary>
        /// Milestone rows (ismilestone "1") always pass. Other rows pass unless they lie wholly
        /// after the window or wholly before it, so a task that ends exactly on the window start
        /// still counts as overlapping.
        /// </summary>
        public bool hasInter(DateTime taskStart, DateTime taskEnd, DateTime start, DateTime end, string ismilestone)
        {
            if (ismilestone == "1")
            {
                return true;
            }
            else
            {
                if (taskStart > end || taskEnd < start) return false; else return true;
            }



        }
    }
}
