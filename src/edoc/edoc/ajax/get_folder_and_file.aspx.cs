/*
 * Returns one page of a folder listing as JSON. Subfolders of folder id and documents whose treeid
 * is id are merged with union all, numbered with row_number, and cut to the requested page.
 * Folders sort before documents. orderid is the negated id for folders and the id for documents,
 * so folders come in ascending id order and documents highest id first. get_folder_sec only writes
 * 4.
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
    public class get_folder_and_file : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            #region params
            // A missing id means the root, 0. The value is passed through int.Parse, so only an
            // integer is concatenated into the SQL; a non-numeric id throws.
            string pid = Request["id"];
            if (String.IsNullOrEmpty(pid))
            {
                pid = "0";
            }
            pid = int.Parse(pid).ToString();

            int currentpage = 1;
            int pagesize = int.Parse(Helper.GetWebconfig("pagesize"));

            // Folder rows get this constant in the guid column, so both halves of the union expose
            // the same columns.
            string docguid = "00000000-0000-0000-0000-000000000000";
            #endregion

            #region currentpage
            if (Request["currentpage"] != null)
            {
                currentpage = int.Parse(Request["currentpage"]);
            }
            #endregion

            #region sql

            string sql = "";

            string sql1 = @"
select * from (
select   row_number() over (order by IsFolder desc, orderid desc  ) as rowindex, * from (
select id, 0-id as orderid, path, '' as Size, createdate as ModifyDate,'' as Ext, 1  as IsFolder,
FolderName, '" + docguid + @"' as guid, id as treeid,0 as click,'' as username,'' as tag from edoc_folder where  isdelete=0 and parentid=" + pid;


            string sql2 = @"
  ";
            string sql3 = @" union all ";

            string sql4 = @" select   id, id as orderid,
'' as path,
[length]/1024 as Size,
createdate as ModifyDate,
ext as Ext,
0 as IsFolder, 
filename as FolderName ,
guid,treeid,click,username, tag
from edoc_docs where isdelete=0 and treeid=" + pid + @" ";


            sql4 += "   ) A   ) B";


            // Keeps one page of row numbers; for example, page 3 with pagesize 10 keeps rowindex
            // 21 through 30.
            sql = sql1 + sql2 + sql3 + sql4 + " WHERE  rowindex > " + ((currentpage - 1) * pagesize) + " and rowindex<= " + (currentpage * pagesize);


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            #endregion

            // Serializes the filtered rows as a JSON array of objects keyed by column name.
            string content = JsonConvert.SerializeObject(ds.Tables[0]);
            Response.Write(content);
        }
    }



    public class get_folder_sec : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            Response.Write(4);
        }
    }
}
