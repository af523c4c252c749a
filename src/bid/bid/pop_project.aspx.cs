/*
 * Answers t=get with one page of v_bid_sln_all as JSON: a total count plus the rows for the
 * requested page. The rows can be filtered by project name and sorted by a requested column. Other
 * requests render the page normally.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient; 
using Newtonsoft.Json;
using System.Data;

namespace bid.bid
{
    public partial class pop_project : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["t"] == "get")
            {
                try
                {



                    // Response.End ends the request by raising ThreadAbortException, so control
                    // lands in the catch, and Bind writes the JSON there.
                    Response.End();
                }
                catch
                {
                    Bind();
                    Response.End();


                }


            }
        }


        public void Bind()
        {
            int page = int.Parse(Request["page"]); //当前页码
            int limit = int.Parse(Request["limit"]); //每页显示数量
            // Rows are numbered from 1, so page 2 with limit 10 gives firstRow 10 and lastRow 20,
            // which returns rows 11 to 20.
            int firstRow = (page - 1) * limit;
            int lastRow = (page) * limit;


            string order = Request["order"];
            order = string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";

            string field = Request["field"];
            // The column name goes straight into the SQL text, so only letters, digits and
            // underscores are accepted; anything else sorts by id.
            if (string.IsNullOrEmpty(field) || !field.All(c => char.IsLetterOrDigit(c) || c == '_'))
            {
                field = "id";
            }

            string key = Request["key"] ?? "";
            string path1 = Request["path1"] ?? ""; //父节点路径

            string sql = " select count(*) from v_bid_sln_all  where 1=1  ";
            if (key != "")
            {
                sql = sql + " and  projname like '%" + key.Replace("'", "''") + "%' ";
            }

            // Total number of matching rows, filtered the same way as the page query.
            string count = DBHelper.Instance.ExeScalar(sql).ToString();

            sql = " select * from (select row_number() over(order by " + field + " " + order + " ) as Indexs,  *  from v_bid_sln_all   where 1=1  ";
            if (key != "")
            {
                sql = sql + " and  projname like '%" + key.Replace("'", "''") + "%' ";
            }
            sql = sql + " ) A  where Indexs>" + firstRow + " and Indexs<=" + lastRow;

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // The response has code 0, an empty msg, the count, and data holding the serialized
            // row table.
            var jsonData = "{\"code\":0,\"msg\":\"\",\"count\":" + count + ",\"data\":" + JsonConvert.SerializeObject(ds.Tables[0]) + "}";

            Response.Write(jsonData);
        }
    }
}
