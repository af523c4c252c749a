/*
 * Fills report controls: a year list, a month button highlight, and a monthly calendar grid of
 * counts per name. CountWeekAndDay writes a header row of day numbers, then one row per dtSum row.
 * In each such row, the day cells count the dtDetail rows with the same name created that day, and
 * the last cell shows the dtSum count. dtSum must supply name and count columns, and dtDetail must
 * supply name and createdate.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
/// <summary>
/// Summary description for reportingHelper
/// </summary>
public class ReportingHelper
{
    /// <summary>
    /// 初始化年份
    /// </summary>
    /// <param name="ddl_year"></param>
    public static void InitYear(ListControl ddl_year)
    {
        int year = DateTime.Now.Year;
        // Adds eight years in ascending order, from five before the current year to two after it.
        for (int i = year - 5; i <= year + 2; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }


    /// <summary>
    /// Only direct children of ph_month are checked. The LinkButton whose CommandArgument equals
    /// the month number, compared as text such as "3", gets the green class, and every other one is
    /// reset.
    /// </summary>
    public static void setCurrentMonth(int month, PlaceHolder ph_month)
    {
        foreach (Control c in ph_month.Controls)
        {
            if (c is LinkButton)
            {
                LinkButton linkButton = (LinkButton)c;

                if (linkButton.CommandArgument == month.ToString())
                {
                    linkButton.CssClass = "btn btn-flat btn-xs bg-green";
                }
                else
                {
                    linkButton.CssClass = "btn btn-flat btn-xs";
                }
            }
        }
    }

    
    public static void CountWeekAndDay(DateTime dt, DataTable dtSum, DataTable dtDetail, HtmlTable tbl_cal)
    {
        string curmonth = "";
        int cMonth = dt.Month;
        if (cMonth <= 9)
        {

            // Pads single-digit months for the header, so month 3 shows as "03".
            curmonth = "0" + cMonth;
        }
        else
        {
            curmonth = cMonth.ToString();
        }

        string bname = "";
        string bwhere = "";
        string content = "";

        int ecount = dtSum.Rows.Count;
        // One label column, one column per day and one total column: a 30-day month gives 32
        // columns, with day d at j = d and the total at j = 31.
        int monthDayCount = DateTime.DaysInMonth(dt.Year, dt.Month) + 2;
        // The first day of the month; column j shows the date last.AddDays(j - 1).
        DateTime last = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");
        // Runs ecount + 1 times: i = 0 is the header row, and i = k shows dtSum row k - 1.
        for (int i = 0; i <= ecount; i++)
        {
            HtmlTableRow htr = new HtmlTableRow();
            if (i == 0)
            {
                for (int j = 0; j < monthDayCount; j++)
                {
                    if (j == 0)
                    {
                        HtmlTableCell htd = new HtmlTableCell();
                        htd.Attributes.Add("class", "tbheader");
                        htd.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年" + curmonth + "月<br>问题数</div>"));
                        htr.Cells.Add(htd);
                    }
                    else if (j == monthDayCount - 1)
                    {
                        HtmlTableCell htd = new HtmlTableCell();
                        htd.Attributes.Add("class", "tbheader");
                        htd.Controls.Add(new LiteralControl("<div class=tbtotal>合计</div>"));
                        htr.Cells.Add(htd);
                    }
                    else if (last.AddDays(j - 1).DayOfWeek.ToString() == "Saturday" || last.AddDays(j - 1).DayOfWeek.ToString() == "Sunday")
                    {
                        HtmlTableCell htd = new HtmlTableCell();
                        htd.Attributes.Add("class", "tbheader");
                        if (j <= 9)
                        {
                            htd.Controls.Add(new LiteralControl("0" + j.ToString()));
                        }
                        else
                        {
                            htd.Controls.Add(new LiteralControl(j.ToString()));
                        }
                        htr.Cells.Add(htd);
                    }
                    else
                    {
                        HtmlTableCell htd = new HtmlTableCell();
                        htd.Attributes.Add("class", "tbheader weekday");
                        if (j <= 9)
                        {
                            htd.Controls.Add(new LiteralControl("0" + j.ToString()));
                        }
                        else
                        {
                            htd.Controls.Add(new LiteralControl(j.ToString()));
                        }
                        htr.Cells.Add(htd);
                    }

                }
            }
            else
            {
                for (int j = 0; j < monthDayCount; j++)
                {
                    if (j == 0)
                    {
                        HtmlTableCell htd = new HtmlTableCell();
                        htd.Attributes.Add("class", "tbheader hd");
                        htd.Controls.Add(new LiteralControl(dtSum.Rows[i - 1]["name"].ToString()));
                        htr.Cells.Add(htd);
                    }
                    else if (j == monthDayCount - 1)
                    {
                        HtmlTableCell htd = new HtmlTableCell();
                        htd.Attributes.Add("class", "tbcell");
                        // The total comes from dtSum itself, not from adding up the day cells.
                        htd.Controls.Add(new LiteralControl(dtSum.Rows[i - 1]["count"].ToString()));
                        htr.Cells.Add(htd);
                    }
                    else
                    {
                        bname = dtSum.Rows[i - 1]["name"].ToString();
                        // A half-open one-day window, from midnight of day j up to midnight of the
                        // next day, written with # delimiters as DataView date literals.
                        bwhere = " ( createdate >= #" + last.AddDays(j - 1) + "#  and  createdate < #" + last.AddDays(j) + @"# ) ";
                        DataView dv = new DataView(dtDetail);
                        // Doubling single quotes keeps a name that contains a quote a valid string
                        // literal in the filter.
                        dv.RowFilter = "   name='" + bname.Replace("'", "''") + "' and " + bwhere;
                        // A nonzero count is shown inside a cellred div; an empty day gets a
                        // non-breaking space so the cell keeps its place.
                        if (dv.Count > 0)
                        {
                            HtmlTableCell htd = new HtmlTableCell();
                            htd.Attributes.Add("class", "tbcell");
                            content = "<div class=cellred>" + dv.Count + "</div>";
                            htd.Controls.Add(new LiteralControl(content));
                            htr.Cells.Add(htd);
                        }
                        else
                        {
                            HtmlTableCell htd = new HtmlTableCell();
                            htd.Attributes.Add("class", "tbcell");
                            htd.Controls.Add(new LiteralControl("&nbsp;"));
                            htr.Cells.Add(htd);
                        }
                    }

                }

            }
            tbl_cal.Rows.Add(htr);
        }
    }

    
}
