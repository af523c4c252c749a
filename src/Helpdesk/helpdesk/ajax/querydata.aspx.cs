/*
 * Lists one page of bid_lists rows for an AJAX request, filtered by values taken from the request.
 * Page_Load first copies each filter through F into the instance fields, then GetData reads those
 * fields to build a row_number-paged SELECT, and the resulting DataSet is bound to lv_lists. Text
 * filters go through Esc and numeric ranges through Num before being joined into the SQL text.
 * GetCss maps a row's audit and bid flags to a CSS class name. The WHERE logic matches
 * querydata_paging.GetTotal, so the two must change together or the page count will not match the
 * rows shown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace helpdesk.helpdesk.ajax
{
    public class querydata : System.Web.UI.Page
    {
        protected ListView lv_lists;

        /// <summary>
        /// Filter fields start as "all", but Page_Load always overwrites them with F's result,
        /// which is "" when a parameter is absent; only the literal "all" makes GetData skip a
        /// condition.
        /// </summary>
        private string types = "all";
        private string area = "all";
        private string status = "all";
        private string date = "all";
        private string money = "";
        private string bzj = "all";
        private string key = "";

        /// <summary>
        /// Zero-based page index; the request's currentpage is one-based.
        /// </summary>
        private int _page = 0;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            types = F("types");
            area = F("area");
            status = F("status");
            date = F("date");
            money = F("money");
            bzj = F("bzj");
            // Keys longer than 20 characters are cut to their first 19, so a 25-character key
            // keeps 19 and a 20-character key is kept whole; unlike the other filters, key is not
            // URL-decoded or trimmed.
            if (!string.IsNullOrEmpty(Request["key"]))
            {
                key = Request["key"];
                if (key.Length > 20)
                {
                    key = key.Substring(0, 19);
                }

            }
            if (Request["currentpage"] != null)
            {
                // currentpage=3 gives _page 2; a non-numeric value makes int.Parse throw.
                _page = int.Parse(Request["currentpage"]) - 1;
            }
            // The page size is read from the pagesize setting and must parse as an int.
            lv_lists.DataSource = GetData(_page, int.Parse(Helper.GetWebconfig("pagesize")));
            lv_lists.DataBind();
        }

        /// <summary>
        /// Returns the URL-decoded, trimmed request value for k, or "" when the value is missing or
        /// empty.
        /// </summary>
        public string F(string k)
        {
            string value = "";
            if (!string.IsNullOrEmpty(Request[k]))
            {
                value = Server.UrlDecode(Request[k]).Trim();
                if (k.Length > 30)
                {
                    k = k.Substring(0, 29);
                }
            }

            return value;
        }

        /// <summary>
        /// Parses s as an invariant-culture decimal and prints it back, so only a plain number is
        /// appended to the SQL: "1,000.50" becomes "1000.50", and non-numeric text throws
        /// FormatException before the query is built.
        /// </summary>
        private static string Num(string s)
        {
            return decimal.Parse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted SQL literal: O'Neil becomes
        /// O''Neil.
        /// </summary>
        private static string Esc(string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Each active filter adds an and-condition after where 1=1; the inner row_number, ordered
        /// by id descending, numbers the matches so the outer where can keep one page.
        /// </summary>
        public DataSet GetData(int pageIndex, int pageSize)
        {
            // Example: pageIndex 2 with pageSize 10 gives fromSize 20 and toSize 30, so rows
            // numbered 21 to 30 are returned.
            int fromSize = pageIndex * pageSize;
            int toSize = (pageIndex + 1) * pageSize;

           
            string sql = " select * from (select row_number() over(order by id desc) as Indexs,auditstatus,isbid, id,projtypes,projname,days,bidbzjmoney,maxmoney,companycer,bidarealimit,starttime,biddate,bidmethod,projmgrname,projarea  from bid_lists  where 1=1 ";

           
           
            if (types != "all")
            {
                sql = sql + " and projtypes='" + Esc(types) + "'";
            }
            if (area != "all")
            {
                sql = sql + " and projarea='" + Esc(area) + "'";
            }
            if (status != "all")
            {
                 // Each recognised status also restricts process to 1, 3 or 5; a status matching
                 // no case adds no condition at all.
                 switch (status)
                {
                    case "审批通过":
                        sql = sql + " and auditstatus=1 and process in (1,3,5)";
                        break;
                    case "审批中":
                        sql = sql + " and auditstatus=0 and process in (1,3,5)";
                        break;
                    case "审批拒绝":
                        sql = sql + " and auditstatus=-1 and process in (1,3,5)";
                        break;

                    case "草稿":
                        sql = sql + " and isdraft=1 and process in (1,3,5)";
                        break;

                    case "已中标":
                        sql = sql + " and isbid=1 and process in (1,3,5)";
                        break;

                    case "未中标":
                        sql = sql + " and isbid=-1 and process in (1,3,5) ";
                        break;

                }



              
            }
            // date is "a-b", a range of days from today to biddate: "0-7" keeps bids dated today
            // up to seven days ahead. A value without '-' fails on the second index.
            if (date != "all")
            {
               //截止日期,从当前天到...
                string start = Num(date.Split('-')[0]);
                string end = Num(date.Split('-')[1]);
                sql = sql + " and  DATEDIFF(day,GETDATE(),biddate)>=" + start + " and  DATEDIFF(day,GETDATE(),biddate)<=" + end;
            }
            // money and bzj use the same "low-high" form on maxmoney and bidbzjmoney, both ends
            // inclusive: "100-500" keeps values from 100 to 500.
            if (money != "all")
            {
                string start = Num(money.Split('-')[0]);
                string end = Num(money.Split('-')[1]);
                sql = sql + " and maxmoney>=" + start + " and  maxmoney<=" + end;
            }
            if (bzj != "all")
            {
                string start = Num(bzj.Split('-')[0]);
                string end = Num(bzj.Split('-')[1]);
                sql = sql + " and bidbzjmoney>=" + start + " and  bidbzjmoney<=" + end;
            }


            // The key is a contains search on projname.
            if (key != "")
            {
                sql = sql + " and  projname like '%" + Esc(key) + "%'";
            }
            // A strict > on fromSize and <= on toSize mean consecutive pages share no row.
            sql = sql + " ) A  where Indexs>" + fromSize + " and Indexs<=" + toSize;

            return DBHelper.Instance.ExeDataSet(sql);
        }



        /// <summary>
        /// A won bid takes precedence, so ("-1", "1") returns "bid"; "deny" is returned only when
        /// the bid is not won and audit status is -1, and otherwise the class is empty.
        /// </summary>
        public string GetCss(string auditstatus, string isbid)
        {
            if (isbid == "1")
            {
                return "bid";//已中标

            }
            else
            {
                if (auditstatus == "-1")
                {
                    return "deny";//已拒绝
                }
            }
            return "";
        }
    }
}
