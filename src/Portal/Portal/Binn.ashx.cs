/*
 * HTTP handler that sends a stored file to the browser, selected by id and guid from the query
 * string, from edoc_docs or from another table named in the query. ProcessRequest trims the inputs
 * and chooses inline display or download, and ProcessDoc runs the query. It then either transfers
 * the request to a large file's path or writes the stored bytes with a Content-Disposition header.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Data.SqlClient;

namespace Portal.Portal
{
    public partial class Binn : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ClearContent();
            // int.Parse throws when id is missing or not a number, so such requests fail here.
            int id = int.Parse(context.Request.QueryString["id"]);
            string table = context.Request.QueryString["table"]??"";
            // A table name longer than 30 characters is cut to its first 29, and a guid longer
            // than 100 characters is cut to its first 80.
            if (table.Length > 30) table = table.Substring(0, 29);
            string guid = context.Request.QueryString["guid"]??"";
            if (guid.Length > 100) guid = guid.Substring(0, 80);
            context.Response.ClearContent();
            if (string.IsNullOrEmpty(table))
            {
                
                string treeid = DBHelper.Instance.ExeScalar(" select treeid from edoc_docs where id=" + id.ToString()) + "";
               
            }

            // Only down=1 selects attachment (download) mode; any other value opens the file
            // inline.
            if (context.Request.QueryString["down"] == "1")
            {
                ProcessDoc(context, id, guid, false,table);
            }
            else
            {
                ProcessDoc(context, id, guid,table);
            }
        }

        /// <summary>
        /// Overload that defaults to inline display.
        /// </summary>
        public void ProcessDoc(HttpContext context, int id, string guid, string table)
        {
            ProcessDoc(context, id, guid, true,table);
        }



        public void ProcessDoc(HttpContext context, int id, string guid, bool isOpenInBrowser,string table)
        {
            if (guid == null) return;
            // A non-empty table name must consist of letters, digits, underscores and dots;
            // anything else ends the request with an empty response.
            if (table != "" && !System.Text.RegularExpressions.Regex.IsMatch(table, "^[A-Za-z0-9_.]+$")) return;
            // The default query also increments the click count in the same batch; the reader sees
            // the select's result set first. A custom table gets no counter update.
            string strSql = " select * from edoc_docs where id=" + id.ToString() + " and guid='" + guid.Replace("'", "''") + "'; update edoc_docs set click=click+1 where id=" + id.ToString();
            if (table != "")
            {
                strSql = " select * from " + table + " where id=" + id.ToString() + " and guid='" + guid.Replace("'", "''") + "'";
            }
            SqlDataReader dr = DBHelper.Instance.ExeDataReader(strSql);

            // No matching id and guid pair gives an empty response.
            if (!dr.Read())
            {
                dr.Close();
                return;
            }

            // For big files the reader is closed before TransferRequest hands the request to the
            // stored path, keeping form data (true), which needs the IIS integrated pipeline.
            if (dr["isbigfile"].ToString() == "1")
            {
                string bigfile = dr["bigfilepath"].ToString();
                dr.Close();
                context.Server.TransferRequest(bigfile, true);
                context.Response.End();

            }
            else
            {

                string contenttype = dr["contenttype"].ToString();
                int length = int.Parse(dr["length"].ToString());
                byte[] content = (Byte[])dr["docs"];
                context.Response.Charset = "utf-8";
                context.Response.ContentType = contenttype;
                if (isOpenInBrowser)
                {
                    // The file name is UTF-8 encoded and then URL-encoded so non-ASCII names
                    // survive in the header; a space becomes "+".
                    context.Response.AddHeader("Content-Disposition", "inline;filename=" + HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(dr["filename"].ToString())));
                }
                else
                {
                    context.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(dr["filename"].ToString())));
                }
                // All columns needed were read above, so the reader can be closed before the bytes
                // are written.
                dr.Close();
                context.Response.BinaryWrite(content);
                context.Response.End();
            }

        }
        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
