/*
 * Four independent button handlers: one empties the temp folder by deleting and recreating it, one
 * truncates user tables missing from a keep file, one has SQL Server back up the current database
 * to a timestamped file, and one replays a .sql script batch by batch on its own connection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
namespace Helpdesk.Admin
{
    public partial class DB_Tool : AdmBase
    {
        protected void btn_clear_ext_Click(object sender, EventArgs e)
        {
            // Deleting recursively and then recreating leaves the temp folder present and empty,
            // whether or not it existed before.
            string _path = Server.MapPath(AppHelper.GetAppPath() +"temp");
            if (System.IO.Directory.Exists(_path))
            {
                System.IO.Directory.Delete(_path, true);
            }
            
            if (!System.IO.Directory.Exists(_path))
            {
                System.IO.Directory.CreateDirectory(_path);
            }
            Helper.Result(this, "操作成功");
        }

        protected void btn_del_ext_Click(object sender, EventArgs e)
        {
            DBHelper.Instance.ExeNonquery(GetTruncateSql());
            Helper.Refresh();
        }

        public string GetTruncateSql()
        {
            // A table is kept when its lowercased name occurs anywhere in this file's text, so the
            // file needs no particular layout.
            string keeptablestr = System.IO.File.ReadAllText(Server.MapPath("~/app_data/keep_db.txt"));
            string sql = "";
            // Type U selects user tables only, so system objects are never truncated.
            var sdr = DBHelper.Instance.ExeDataReader(" select name from sysobjects where type='U' ");
            string table = "";
            while (sdr.Read())
            {
                // Closing brackets are doubled so the name stays one bracketed identifier; the
                // result is one semicolon-separated batch, empty when every table is kept.
                table = sdr["name"].ToString().ToLower();
                if (keeptablestr.Contains(table)) continue;
                else sql = sql + " truncate table [" + table.Replace("]", "]]") + "] ; ";

            }
            sdr.Close();
            return sql;
        }

        protected void btn_back_ext_Click(object sender, EventArgs e)
        {
            if (!System.IO.Directory.Exists(Server.MapPath("../dbback")))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath("../dbback"));
            }
            // The yyyyMMddHHmmss stamp gives each backup its own file name, so two backups share a
            // name only when started in the same second.
            var dbpath = "../dbback/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            // The connection is never opened; it only parses the database name out of the
            // connection string.
            System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
            var dbname = "[" + con.Database.Replace("]", "]]") + "]";
            // SQL Server itself writes the file, so the mapped path must be writable by the
            // database server; single quotes are doubled to keep the path inside the literal.
            var sql = " use "+dbname+ "; backup database " + dbname + " to disk='"+ Server.MapPath(dbpath).Replace("'", "''") + "'";
        
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功,请保存数据库,请到服务器dbback文件夹下查看bak文件");
        }

        protected void btn_install_ext_Click(object sender, EventArgs e)
        {
            var con = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
            // The script must sit in app_data, named after the database in the connection string.
            var dbname = con.Database + ".sql";
            try
            {
                using (StreamReader sr = new StreamReader(Server.MapPath("~/app_data/"+ dbname)))
                {

                    con.Open();

                    // Keep iterating for each script in the .sql file
                    while (!sr.EndOfStream)
                    {
                        // Build the Sql statement by iterating until "GO" is found
                        // Begin building the SqlCommand object
                        StringBuilder sb = new StringBuilder();
                        SqlCommand cmd = con.CreateCommand();

                        // Lines gather until one equal to GO, ignoring case and surrounding
                        // spaces; GO is a client separator, not T-SQL, so it is dropped and each
                        // batch is sent alone.
                        while (!sr.EndOfStream)
                        {
                            string strLine = sr.ReadLine();

                            if (strLine != null && strLine.ToUpper().Trim().Equals("GO"))
                                break;

                            sb.AppendLine(strLine);

                        }

                        cmd.CommandText = sb.ToString();
                        cmd.CommandTimeout = 3000;
                        // Batches run without a transaction, so a failure leaves every earlier
                        // batch applied.
                        cmd.ExecuteNonQuery();
                    }                                
                }
                Helper.Result(this, "操作成功");
            }
            catch (Exception ex)
            {

                Response.Write(string.Format("An error occured: {0}", ex.ToString()));
            }
            finally
            {
                // Cleanup
                if (con != null)
                {
                    try
                    {                        
                        con.Close();
                        con.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Response.Write(string.Format("Could not close the connection.  Error was {0}", ex.ToString()));
                    }
                }
            }

        }
    }
}
