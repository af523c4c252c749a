/*
 * Serves the project list page and its data. With t=getdata it returns one page of v_sln rows plus
 * the total row count as layui table JSON. Otherwise, on first load, it fills the projtypes
 * dropdown with the bid parameters of type bidtypes. The count query and the page query apply the
 * same filters, so the count matches the set being paged.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace bid.bid
{
    public class sln_lists : System.Web.UI.Page
    {
        protected DropDownList projtypes;

        protected void Page_Load(object sender, EventArgs e)
        {


            if (Request["t"] == "getdata")
            {
                // Response.End normally raises ThreadAbortException, so the data work runs inside
                // the catch block.
                try { Response.End(); }
                catch
                {


                    int page = int.Parse(Request["page"]);
                    int limit = int.Parse(Request["limit"]);
                    // For example, page 2 with limit 10 gives firstRow 10 and lastRow 20, which
                    // selects row numbers 11 to 20.
                    int firstRow = ((page - 1) * limit);
                    int lastRow = page * limit;
                    // Only "desc", in any case, sorts descending; any other value sorts ascending.
                    string order = (Request["order"] ?? "").ToLower() == "desc" ? "desc" : "asc";
                    // The sort column is bracketed with any ] doubled; a missing or empty field
                    // sorts by [id].
                    string orderfield = "[" + (string.IsNullOrEmpty(Request["field"]) ? "id" : Request["field"]).Replace("]", "]]") + "]";
                    string projtypes = (Request["projtypes"] ?? "").Replace("'", "''");
                    string area = (Request["area"] ?? "").Replace("'", "''");
                    string bidcompany = Request["bidcompany"] ?? "";
                    string projname = (Request["projname"] ?? "").Replace("'", "''");


                    string sqlc = " select count(*) from v_sln where 1=1 ";

                    if (projtypes != "") sqlc = sqlc + " and projtypes='" + projtypes + "' ";
                    if (projname != "") sqlc = sqlc + " and projname like '%" + projname + "%' ";
                    if (area != "") sqlc = sqlc + " and area='" + area + "' ";

                    // Each of these flags sent as "1" adds a condition that the column equals 1;
                    // any other value adds no filter.
                    string[] status = { "is_bid_doc_get", "is_agree_money_return", "is_bid_edoc_get", "is_contract_get", "is_jgpic_get", "is_jgdoc_get", "is_jgmoney_finished", "is_audit_doc_get" };

                    int s = status.Length;

                    for (int i = 0; i < s; i++)
                    {
                        if ((Request[status[i]] ?? "") == "1")
                        {
                            sqlc = sqlc + " and  " + status[i] + " =1 ";
                        }
                    }

         



                    string totalcounts = DBHelper.Instance.ExeScalar(sqlc).ToString();//总记录数



                    // row_number numbers the filtered rows in the requested order, and the outer
                    // query keeps only the current page window.
                    string sql = " select * from (select row_number() over(order by " + orderfield + " " + order + " ) as Indexs,    *  from v_sln    where 1=1 ";

                    if (projtypes != "") sql = sql + " and projtypes='" + projtypes + "' ";
                    if (projname != "") sql = sql + " and projname like '%" + projname + "%' ";
                    if (area != "") sql = sql + " and area='" + area + "' ";

                



                    for (int i = 0; i < s; i++)
                    {
                        if ((Request[status[i]] ?? "") == "1")
                        {
                            sql = sql + " and  " + status[i] + " =1 ";
                        }
                    }

                    sql = sql + " ) A  where Indexs>" + firstRow + " and Indexs<=" + lastRow;


                    DataSet dsdata = DBHelper.Instance.ExeDataSet(sql);


                    // layui expects code 0, a msg, count as the total and data as the current
                    // page's rows.
                    string jsonData = ("{\"code\":0,\"msg\":\"\",\"count\":" + totalcounts + ",\"data\":" + Newtonsoft.Json.JsonConvert.SerializeObject(dsdata.Tables[0]) + "}");
                    Response.Write(jsonData);
                    Response.End();
                }


            }
            else
            {

                if (!this.Page.IsPostBack)
                {
                    // Text and value both use the name column, so the filter sends the type name
                    // itself.
                    DataView dv = BidParam.GetBidParamByType("bidtypes");
                    projtypes.DataSource = dv;
                    projtypes.DataTextField = "name";
                    projtypes.DataValueField = "name";
                    projtypes.DataBind();
                }
            }
        }
    }
}
