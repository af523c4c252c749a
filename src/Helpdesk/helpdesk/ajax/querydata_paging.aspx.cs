/*
 * Builds the HTML pager for the same bid_lists search that querydata serves. Page_Load fills the
 * filter fields through F, counts matching rows with GetTotal, and when there is more than one
 * page writes Pagination's list-item markup into lbl_page. Each link calls the client function
 * GetPagingListData with a querydata.aspx URL carrying the encoded filters and a one-based
 * currentpage. GetTotal's conditions copy GetData in querydata, so a filter change there must be
 * repeated here.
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
    public class querydata_paging : System.Web.UI.Page
    {
        protected Label lbl_page;

        private string types = "all";
        private string area = "all";
        private string status = "all";
        private string date = "all";
        private string money = "";
        private string bzj = "all";
        private string key = "";

        private int _page = 0;

   
        protected void Page_Load(object sender, EventArgs e)
        {
               // int.Parse throws if the pagesize setting is missing or not a number.
               int PageSize = int.Parse(Helper.GetWebconfig("pagesize"));

            types = F("types");
            area = F("area");
            status = F("status");
            date = F("date");
            money = F("money");
            bzj = F("bzj");
            if (!string.IsNullOrEmpty(Request["key"]))
            {
                key = Request["key"];
                if (key.Length > 20)
                {
                    key = key.Substring(0, 19);
                }

            }


            // Only the query string is read here, while querydata accepts currentpage from any
            // request collection.
            if (Request.QueryString["currentpage"] != null)
            {
                _page = int.Parse(Request.QueryString["currentpage"]) - 1;
            }






             int TotalCount = GetTotal();

            // The trailing '&' lets Pagination append "currentpage=N" directly; the filters are
            // re-encoded because F decoded them.
            string url = "querydata.aspx?types={0}&area={1}&status={2}&date={3}&money={4}&bzj={5}&key={6}&";
             url = string.Format(url, Server.UrlEncode(types) , Server.UrlEncode(area), Server.UrlEncode(status), Server.UrlEncode( date), Server.UrlEncode( money), Server.UrlEncode(bzj), Server.UrlEncode(key) );
            
           

            // With 25 rows and pagesize 10 the pager is shown; with exactly 10 rows it is cleared,
            // since a single page needs no links.
            if (TotalCount > PageSize)
            {
                this.lbl_page.Text = Pagination(TotalCount, PageSize, _page + 1 , url);
           
            }
            else
            {
                this.lbl_page.Text = "";
            }




            
        }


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

        private static string Num(string s)
        {
            return decimal.Parse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string Esc(string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Runs COUNT(*) with the same conditions as querydata.GetData but without row_number
        /// paging.
        /// </summary>
        public int GetTotal()
        {
            string sql = " select COUNT(*) from bid_lists where 1=1 ";

            
            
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
            // Range filters expect "low-high"; Num rejects non-numeric ends before they reach the
            // SQL text.
            if (date != "all")
            {
               //截止日期
                string start = Num(date.Split('-')[0]);
                string end = Num(date.Split('-')[1]);
                sql = sql + " and  DATEDIFF(day,GETDATE(),biddate)>=" + start + " and  DATEDIFF(day,GETDATE(),biddate)<=" + end;
            }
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

            if (key != "")
            {
                sql = sql + " and  projname like '%" + Esc(key) + "%'";
            }
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // COUNT(*) returns one row, so its first cell is the total.
            return int.Parse(ds.Tables[0].Rows[0][0].ToString());
        }

      
        /// <summary>
        /// Returns list items: first and previous, up to ten numbered page links around
        /// currentpage, then next and last; the current page is a span rather than a link.
        /// </summary>
        public static string Pagination(int recordcount, int pagesize, int currentpage, string url)
        {
            int pages = 0, next = 0, prev = 0, start = 0, finish = 0, page = 0;
            string PaginationStr = "";
            // A currentpage below 1 is clamped to 1.
            if (currentpage < 1)
            {
                currentpage = 1;
            }
            if (pagesize != 0)
            {
                // Ceiling division with a minimum of 1: 95 records at 10 per page gives 9
                // remainder 5, so 10 pages; 0 records gives 1. With pagesize 0 this block is
                // skipped and pages stays 0.
                pages = recordcount / pagesize;
                pages = (((recordcount % pagesize) != 0) ? pages + 1 : pages);
                pages = (pages == 0) ? 1 : pages;
            }

            next = currentpage + 1;
            prev = currentpage - 1;
            // Window of up to ten pages: with 20 pages and currentpage 12, start is 8 and finish
            // 17; at currentpage 18, 23 exceeds 20 so start is 11 and finish is clipped to 20; at
            // currentpage 3, start -1 becomes 1 and finish is 10.
            start = (((currentpage + 5) > pages) ? (pages - 9) : (currentpage - 4));
            finish = ((currentpage < 5) ? 10 : (currentpage + 5));
            if (start < 1)
            {
                start = 1;
            }
            if (pages < finish)
            {
                finish = pages;
            }

            // First and previous are plain spans on page 1 and links otherwise; previous points to
            // currentpage - 1.
            PaginationStr = PaginationStr + ((currentpage <= 1) ? "<li class=pgfirst><span >首页</span></li> <li class=pgprev><span >上一页</span></li>" : ("<li class=pgfirst><a href=### onclick=GetPagingListData(\"" + url + "currentpage=1\") >首页</a></li><li class=pgprev><a href=### onclick=GetPagingListData(\"" + url + "currentpage=" + prev + "\")>上一页</a></li>"));
            for (page = start; page <= finish; page++)
            {
                PaginationStr = PaginationStr + ((currentpage != page) ? "<li class=pgitem><a href=###  onclick=GetPagingListData(\"" + url + "currentpage=" + page + "\")>" + page + "</a></li>" : ("<li class='pgactive'><span class=pgnum>" + page + "</span></li>"));
            }
            // Next and last are plain spans only when currentpage equals pages exactly; last links
            // to the page count.
            PaginationStr = PaginationStr + ((currentpage == pages) ? "<li class=pgnext><span >下一页</span></li> <li  class=pglast><span>末页</span></li>" : ("<li class=pgnext><a href=### onclick=GetPagingListData(\"" + url + "currentpage=" + next + "\") >下一页</a></li> <li class=pglast><a href=### onclick=GetPagingListData(\"" + url + "currentpage=" + pages + "\") >末页</a></li>"));
            return PaginationStr;
        }



    }
}
