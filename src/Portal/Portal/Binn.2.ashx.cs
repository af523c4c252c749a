using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DNHelper;
namespace Portal.Portal
{
    /// <summary>
    /// 查看外部文档
    /// </summary>
    public class Binn : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ClearContent();
            int id = int.Parse(context.Request.QueryString["id"]);
            string table = context.Request.QueryString["table"] ?? "";
            if (table.Length > 30)
            {
                table = table.Substring(0, 29);
            }
            string guid = context.Request.QueryString["guid"] ?? "";
            if (guid.Length > 100)
            {
                guid = guid.Substring(0, 80);
            }
            context.Response.ClearContent();
            if (string.IsNullOrEmpty(table))
            {
                var treeid = DBHelper.Instance.ExeScalar(" select treeid from edoc_docs where id=" + id).ToString();
              
            }

            if (context.Request.QueryString["down"] == "1")
            {
                ProcessDoc(context, id, guid, false, table);
                return;
            }
            ProcessDoc(context, id, guid, table);
        }

        public void ProcessDoc(HttpContext context, int id, string guid, string table)
        {
            ProcessDoc(context, id, guid, true, table);
        }
        public void ProcessDoc(HttpContext context, int id, string guid, bool isOpenInBroswer, string table)
        {
            string sql;

            if (guid == null)
            {
                return;
            }
          sql= " select * from edoc_docs where id=" + id
                    + " and guid='" + guid.Replace("'", "''") + "';"
                    + " update edoc_docs set click=click+1 where id=" + id;
          if (table!="")
          {
              if (table == null || !Regex.IsMatch(table, @"^[A-Za-z0-9_\.]+$"))
              {
                  return;
              }
              sql = " select * from " + table +" where id=" + id;
          }
            SqlDataReader dataReader = DBHelper.Instance.ExeDataReader(sql);
            dataReader.Read();
            #region 如果此文件为大文件，直接到大文件目录提取
            if (dataReader["isbigfile"].ToString() == "1")
            {
                string strPath = dataReader["bigfilepath"].ToString();
                dataReader.Close();
                context.Server.TransferRequest(strPath, true);
                context.Response.End();
            }
            #endregion
            string fileType = dataReader["contenttype"].ToString();
            int fileSize = int.Parse(dataReader["length"].ToString());
            byte[] fileData = (byte[])dataReader["docs"];
            context.Response.Charset = "utf-8";
            context.Response.ContentType = fileType;
            if (isOpenInBroswer)
            {
                context.Response.AddHeader("Content-Disposition", "inline;filename=" + HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(dataReader["filename"].ToString())));
            }
            else
            {
                context.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(dataReader["filename"].ToString())));
            }

            dataReader.Close();
            context.Response.BinaryWrite(fileData);
            context.Response.End();
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
