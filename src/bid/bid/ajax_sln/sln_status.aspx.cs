using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid.ajax_sln
{
    public class sln_status : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string pid = Request["pid"];

            if (Request["t"] == "status")
            {
                string value = Request["value"];
                string field = Request["field"];

                string value2 = (value == "1") ? "1" : "0";

                string sql = "";

                sql = " if(not exists(select * from sln_lists where pid=@pid))  begin insert into sln_lists(pid)values (@pid) end;  update sln_lists set [" + (field ?? "").Replace("]", "]]") + "]=" + value2 + " where pid=@pid";


                DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });
            }

            if (Request["t"] == "per")
            {
                string value = Request["value"];
                string per =Request["per"].Replace("%","");

    

                string sql = " if(not exists(select * from sln_lists where pid=@pid)) begin insert into sln_lists(pid)values (@pid) end;  update sln_lists set per=@per where pid=@pid";


                DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@pid", pid), new SqlParameter("@per", per) });
            }


            if (Request["t"] == "slnstatus")
            {
             
                string value = Server.UrlDecode(Request["status_name"]);


          


                string sql = " if(not exists(select * from sln_lists where pid=@pid)) begin insert into sln_lists(pid)values (@pid) end;  update sln_lists set status=@value where pid=@pid";


                DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@pid", pid), new SqlParameter("@value", value) });
            }


            if (Request["t"] == "progress")
            {
                string value = Server.UrlDecode(Request["value"]);




                string sql = " if(not exists(select * from sln_lists where pid=@pid)) begin insert into sln_lists(pid)values (@pid) end;  update sln_lists set progress=@value where pid=@pid";


                DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@pid", pid), new SqlParameter("@value", value) });
            }


        }
    }
}
