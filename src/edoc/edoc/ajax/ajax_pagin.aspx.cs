/*
 * Writes the HTML list items of a pager for one folder's contents. Page_Load counts the undeleted
 * subfolders and documents under the folder id from the request, adds the two counts, and passes
 * the total and the configured page size to Pagination. currentpage is fixed at 1 here, so the
 * output always marks page 1 as active.
 */
using System;
using System.Linq;

using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using EeekSoft.Web;


namespace edoc.edoc.ajax
{
    public class ajax_pagin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int currentpage = 1;
            int records = 0;
            int pagesize = int.Parse(Helper.GetWebconfig("pagesize"));


            // The int.Parse calls below throw if id is missing or not numeric.
            string treeid = Request["id"];


            // The batch holds two SELECT statements, which come back as Tables[0] and Tables[1].
            string countsql = "  \r\nselect count(*) c1  from edoc_folder where isdelete=0 and parentid=" + int.Parse(treeid) + " \r\nselect   count(*) c2  from edoc_docs where isdelete=0 and treeid=" + int.Parse(treeid) + "  ";

            DataSet ds = DBHelper.Instance.ExeDataSet(countsql);
               

            records = int.Parse(ds.Tables[0].Rows[0][0].ToString()) + int.Parse(ds.Tables[1].Rows[0][0].ToString());


            Response.Write(Pagination(records, pagesize, currentpage));

        }
        public static string Pagination(int recordcount, int pagesize, int currentpage)
        {

            // When everything fits on one page, the result is an empty string and no pager is
            // shown.
            if (recordcount <= pagesize)
            {
                return "";
            }
            int pagecount = 0; //总页数
            int from = 0;//起始页
            int to = 0;//停止页
            string js = "";

            if (currentpage < 1)
            {
                currentpage = 1;
            }

            if (pagesize != 0)
            {
                // Rounds up: 25 records at 10 per page gives 2 with a remainder, so 3 pages.
                pagecount = recordcount / pagesize;
                pagecount = recordcount % pagesize != 0 ? pagecount + 1 : pagecount;
                pagecount = pagecount == 0 ? 1 : pagecount;
            }
            // Picks a window of up to ten page numbers. With 20 pages: page 1 gives from -3,
            // clamped to 1, and to 10. Page 12 gives 8 to 17. Page 18 gives from 11 and to 23,
            // clamped to 20.
            from = (currentpage + 5) > pagecount ? pagecount - 9 : currentpage - 4;
            to = currentpage < 5 ? 10 : currentpage + 5;

            if (from < 1)
            {
                from = 1;
            }
            if (pagecount < to)
            {
                to = pagecount;
            }


            js = "";
            // Both branches emit a first-page item carrying data-currentpage=1.
            js = js + (currentpage > 1 ? "<li class=pgfirst><span class=pgcolor data-currentpage=1\" >首页</span></li>" :
                "<li class=pgfirst><span class=pgcolor data-currentpage=1 >首页</span></li>  ");


            for (int i = from; i <= to; i++)
            {
                // Pages other than the current one carry data-currentpage for the client to
                // request. The current page is rendered as plain pgactive text.
                js = js + (currentpage != i ? "<li class=pgitem><span data-currentpage=" + i + ">" + i + "</a></li>" : "<li class=pgactive><span class=pgnum>" + i + "</span></li>");

            }
            js = js + (currentpage != pagecount ? "  <li class=pglast><span data-currentpage=" + pagecount + "  >末页</span></li>" : "  <li class=pglast><span data-currentpage=" + (pagecount) + "  >末页</span></li> ");

            return js;

        }





    }
}
