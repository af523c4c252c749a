/*
 * Marks the edoc_docs row with the requested guid as deleted by setting isdelete to 1; the row
 * itself stays in the table. A request without a positive user id returns before touching the
 * database.
 */
using System;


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



namespace bid.bid.ajax
{
    public class delete_hard : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (UserHelper.GetUserId <= 0)
            {
                return;
            }

            string docguid = Request["guid"];

            SqlParameter[] p = {
                new SqlParameter("@guid",docguid ?? "")
                };

            DBHelper.Instance.ExeNonquery(" update edoc_docs set isdelete=1 where guid=@guid", p);
        }
    }
}
