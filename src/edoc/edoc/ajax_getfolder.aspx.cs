/*
 * Returns the child folders of folder id, defaulting to 0, as JSON nodes with id, pid, name,
 * isParent, path, url and target. After the main query, a second query runs for each folder on one
 * shared open connection. It builds a slash-separated name path from the ids in that folder's path
 * column, which becomes the node's url after a #. Both loops walk the same DataTable rows in the
 * same order, which keeps fullname[i] aligned with the i-th folder.
 */
using System;
using System.Linq;
using System.Collections;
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


namespace edoc.edoc
{
    public class ajax_getfolder : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            string pid = Request["id"];
            if (String.IsNullOrEmpty(pid))
            {
                pid = "0";
            }


            int uid = UserHelper.GetUserId;
            string username = UserHelper.GetLoginName;


            // Single quotes in the login name are doubled before it is placed inside the quoted
            // literal. parentid is filtered by the parsed integer id.
            string sql = @"

declare @uid int
declare @username nvarchar(100)
set @uid=" + uid + @"
set @username='" + (username ?? "").Replace("'", "''") + @"'

select  id, foldername as name,  path, dbo.GetChildCount(id) as isParent,   parentid as pid    FROM  [edoc_folder] where isdelete=0 and parentid=" + int.Parse(pid);


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            ArrayList fullname = new ArrayList();

            var connection = new SqlConnection(Helper.GetCon());
            var cmd = new SqlCommand();
            cmd.Connection = connection;
            connection.Open();
            string thepath = "";

            try
            {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Dots in path become commas and the list is wrapped with -1 and -2. A path such
                // as .3.7. becomes id in (-1,3,7,-2), and each matching foldername is appended to
                // @result followed by /.
                sql = " \r\n             declare @result nvarchar(500)\r\n             set @result='/'\r\n             select @result=@result+foldername+'/' from edoc_folder where  id in (-1"
                    + dr["path"].ToString().Replace(".", ",") +
                @"-2)  select @result";


                cmd.CommandText = sql;
                thepath = cmd.ExecuteScalar() + "";
                // Drops the trailing slash, so /A/B/ becomes /A/B. When nothing matches, the lone
                // / becomes an empty string.
                if (thepath.EndsWith("/"))
                {
                    thepath = thepath.Substring(0, thepath.Length - 1);
                }
                fullname.Add(thepath);
            }
            }
            finally
            {
                // Runs even when a query throws, so the connection is closed either way.
                cmd.Dispose();
                connection.Close();
            }



            ArrayList folders =new ArrayList();
            int i = 0;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                
              var folder = new
              {
                  id = dr["id"],
                  pid = dr["pid"],
                  name = dr["name"],
                  isParent = (dr["isParent"].ToString() == "0" ? false : true),
                  path = dr["path"],
                  url = "#" + fullname[i],
                  target = "_self"
              };
                i++;
                folders.Add(folder);
                }


          
            string content = JsonConvert.SerializeObject(folders);


            
            Response.Write(content);
        }

    }
}
