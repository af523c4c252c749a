/*
 * Supplies the Gantt page with pid and the year to show, which is the year request value or else
 * the current year. It also supplies the previous and next year for navigating between years.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public partial class sln_details_gantt : System.Web.UI.Page
    {
        protected Literal cyear;

        protected void Page_Load(object sender, EventArgs e)
        {
            int id;
            // A missing or non-numeric pid becomes null.
            pid = int.TryParse(Request.QueryString["pid"], out id) ? id.ToString() : null;

            if (Request["year"]!=null)
            {
                year = Request["year"];
            }
            else
            {
                year = DateTime.Now.Year.ToString();
            }

            cyear.Text = year;

            // int.Parse throws if year is not an integer; for example, 2024 gives 2023 and 2025.
            pre_year=int.Parse(year)-1;
            next_year = int.Parse(year) + 1;
        }

        public string pid = "0";
        public string year = "";
        public int pre_year = 2000;
        public int next_year = 2000;
    }
}
