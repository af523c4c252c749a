/*
 * When UserHelper.GetUserId is positive, deletes every edoc_docs row whose guid equals the guid
 * request value. It writes no response body in either case.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.SqlClient;

namespace bid.bid.ajax
{
    public class delete_hard_ashx : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            //判断用户域账户是否存在
            int userid = UserHelper.GetUserId;
            if (userid > 0)
            {
                string guid = Request["guid"];



                string sql = " delete from edoc_docs   where guid=@guid";

                SqlParameter[] parames = {
                    new SqlParameter("@guid", guid ?? "")
                    };

                DBHelper.Instance.ExeNonquery(sql, parames);

            }

        }


    }
}
