/*
 * Inserts one row into attachments and returns the new id as text.
 */
using System.Web;
using DNGCore;

public class AttachHelper
{
    public static string AddAttach(int uid, string username, string dt, string filename, string filepath, string types = "", string guid = "")
    {
        // The insert and select SCOPE_IDENTITY() run as one batch, so ExeScalar returns the id
        // just created; dt is passed as a string, and types and guid default to empty strings.
        string sql = "insert into attachments (opuid,opname,opdate,filename,filepath,types,guid) values (@opuid,@opname,@opdate,@filename,@filepath,@types,@guid)  select SCOPE_IDENTITY() ";

        System.Data.SqlClient.SqlParameter[] parameters = {
             new System.Data.SqlClient.SqlParameter("@opuid",uid),
             new System.Data.SqlClient.SqlParameter("@opname",username),
             new System.Data.SqlClient.SqlParameter("@opdate",dt),
             new System.Data.SqlClient.SqlParameter("@filename",filename),
             new System.Data.SqlClient.SqlParameter("@filepath",filepath),
            new System.Data.SqlClient.SqlParameter("@types",types),
            new System.Data.SqlClient.SqlParameter("@guid",guid)
         };

        object o = DBHelper.Instance.ExeScalar(sql, parameters);

        return o.ToString();
    }
}
