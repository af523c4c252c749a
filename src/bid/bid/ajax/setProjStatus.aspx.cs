/*
 * Sets the win flag for one project from an AJAX request: id and isbid are parsed as integers,
 * then t=sln stores isbid as per2 in sln_lists for that pid, inserting the row if none exists and
 * updating it otherwise, while any other t writes it to bid_lists.isbid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid.ajax
{
    public class setProjStatus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws on a missing or non-numeric value, so only numbers are concatenated
            // into the bid_lists update.
            int id = int.Parse(Request["id"]);
            int isbid =int.Parse(Request["isbid"]);
            
            string t=Request["t"];


            if (t == "sln")
            {
                string sql = @"
if(not exists( select * from sln_lists where pid=@pid))
begin
insert into sln_lists(pid,per2) values (@pid,@per2)
end
else
begin
update sln_lists set per2=@per2 where pid=@pid
end
";
                
                
                SqlParameter[] paras ={   new SqlParameter("@pid",id ),
                                       new SqlParameter("@per2",isbid )
                                     };

                 DBHelper.Instance.ExeNonquery(sql,paras);
            }
            else
            {
                DBHelper.Instance.ExeNonquery(" update bid_lists set isbid=" + isbid + " where id=" + id);
            }
            
           
        }
    }
}
