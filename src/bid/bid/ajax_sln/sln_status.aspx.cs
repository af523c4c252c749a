/*
 * Updates one project's status data, with the kind of update picked by the t request value: a
 * flag, a percentage, a status name or progress text. A pid that does not parse as an integer
 * stops the request with no write. Except for is_bzj_return, each branch sends one SQL batch that
 * first inserts an sln_lists row for pid when none exists and then updates it, so the update
 * always finds a row. Nothing is written to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DNHelper;
using System.Data.SqlClient;
using System.Text.RegularExpressions;


namespace bid.bid.ajax_sln
{
    public partial class sln_status : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            int pidValue;
            if (!int.TryParse(Request["pid"], out pidValue))
            {
                return;
            }
            // The pid is rebuilt from the parsed integer, so only its digits and sign are put into
            // the concatenated SQL.
            string pid = pidValue.ToString();
 
            if (Request["t"] == "status")
            {
                string value = Request["value"];
                string fieldname = Request["field"];
                // Only "true" or "1" stores 1; any other value, including a missing one, stores 0.
                string num = (value == "true" || value == "1") ? "1" : "0";
                string sql = "";
                // is_bzj_return is stored on bid_lists and keyed by id, so in this branch pid is
                // used as a bid_lists id.
                if (fieldname== "is_bzj_return")
                {
                     sql = "update bid_lists set is_bzj_return=" + num + " where id=" + pid;
                }
                else if (fieldname != null && Regex.IsMatch(fieldname, "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    sql = " if(not exists(select * from sln_lists where pid=" + pid + ")) begin insert into sln_lists(pid)values (" + pid + ") end;  update sln_lists set " + fieldname + "=" + num + " where pid=" + pid;
                }
                if (sql != "")
                {
                    DBHelper.Instance.ExeNonquery(sql);
                }
            }
            if (Request["t"] == "per")//当前进度
            {
                string value = Request["value"];
                // "45%" becomes "45". The check accepts an optional minus sign and decimals, such
                // as "-3.5". A missing per value makes Replace throw.
                string num = Request["per"].Replace("%","");
                if (Regex.IsMatch(num, @"^-?\d+(\.\d+)?$"))
                {
                    string sql = " if(not exists(select * from sln_lists where pid=" + pid + ")) begin insert into sln_lists(pid)values (" + pid + ") end;  update sln_lists set per=" + num + " where pid=" + pid;
                    DBHelper.Instance.ExeNonquery(sql);
                }
            }
            if (Request["t"] == "slnstatus")
            {
        
                // The name is URL-decoded, null becomes empty, and single quotes are doubled for
                // the SQL string literal.
                string name = Server.UrlDecode(Request["status_name"]) ?? "";
                string sql = " if(not exists(select * from sln_lists where pid=" + pid + ")) begin insert into sln_lists(pid)values (" + pid + ") end;  update sln_lists set status='" + name.Replace("'", "''") + "' where pid=" + pid;
                DBHelper.Instance.ExeNonquery(sql);
            }
            if (Request["t"] == "progress")
            {
                string value = Server.UrlDecode(Request["value"]);
                // Here pid goes in as an integer parameter and the decoded text as a parameter.
                string sql = " if(not exists(select * from sln_lists where pid=@pid)) begin insert into sln_lists(pid)values (@pid) end;  update sln_lists set progress=@value where pid=@pid";
                DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@pid", pidValue), new SqlParameter("@value", value) });
            }
        }
    }
}
