/*
 * Lists one project's contracts in rpt_contracts. For each contract, GetExcel is called from the
 * markup and renders the attachments linked to it. Page_Load loads all of the project's
 * sln_contract attachments into dsFiles before binding the repeater, so GetExcel relies on that
 * load having run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;



namespace bid.bid
{
    public class sln_details_contract : System.Web.UI.Page
    {
        protected Repeater rpt_contracts;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a pid query value, pid keeps "0".
            if (Request.QueryString["pid"] != null)
            {
                pid = Request.QueryString["pid"];
            }

            // The inner join yields one row per attachment of type 'sln_contract' whose guid
            // matches a contract of this project.
            dsFiles = DBHelper.Instance.ExeDataSet(" select * from\r\n  (SELECT  guid from sln_contract  where pid = @pid  )A\r\n  inner join(select guid, filename, filepath from attachments where types = 'sln_contract') B\r\non  A.guid = B.guid", new SqlParameter[] { new SqlParameter("@pid", pid) });



            string sql = " select id,pid,projname,contract_name, contract_types,contract_code,contract_prop,sign_date,sign_dept,contract_money,paystatus, guid from " +
                "  sln_contract    where pid=@pid   order by id desc ";
            var ds = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });
            rpt_contracts.DataSource = ds.Tables[0];
            rpt_contracts.DataBind();
        }

        /// <summary>
        /// Filters the shared attachment view by the contract's guid and builds one div per file
        /// with a download link. Files ending in .xlsx, in any case, also get a link to excel.aspx
        /// with the URL-encoded path. Returns an empty string when no file matches.
        /// </summary>
        public string GetExcel(object guid)
        {
            string html = "";
            System.Data.DataView dv = dsFiles.Tables[0].DefaultView;
            // RowFilter is set on the shared DefaultView, so each call replaces the previous
            // call's filter; the guid is quoted as a string literal in the filter expression.
            dv.RowFilter = "guid='" + guid?.ToString() + "'";
            foreach (System.Data.DataRowView dr in dv)
            {
                string filename = dr["filename"].ToString();


                html += "<div class=item>";
                    if (filename.ToLower().EndsWith(".xlsx"))
                {
                    html += "<a target=_blank href=\"excel.aspx?url=" + HttpUtility.UrlEncode(dr["filepath"]?.ToString()) + "\" class='layui-btn layui-btn-warm layui-btn-sm' >在线编辑</a>";
                }


                html += " <a href=\"" + HttpUtility.HtmlAttributeEncode(dr["filepath"]?.ToString()) + "\"  class='layui-btn layui-btn-sm' >原始上传：" + HttpUtility.HtmlEncode(dr["filename"]?.ToString()) + "</a>";
                html += "</div>";
            }

            return html;
        }

        public string pid = "0";

        /// <summary>
        /// This stays an empty DataSet until Page_Load fills it, and Tables[0] exists only after
        /// that.
        /// </summary>
        public System.Data.DataSet dsFiles = new System.Data.DataSet();
        
    }
}
