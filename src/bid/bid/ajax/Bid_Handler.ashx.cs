/*
 * AJAX endpoint for bid_lists records, dispatched on the t request value. For add and edit, it
 * deserializes the JSON in obj1 into a bid_list, saves it through a LINQ to SQL
 * DataClasses1DataContext, stamps opdate with the database clock through DBHelper, and logs the
 * action with LogHelper.InsertBidLog. It then writes the record id as the response body, or the
 * exception message when anything fails. updatenote URL-decodes note and stores it on the row
 * given by sid. Any other t value gets an empty response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using bid.Code.Linq;

namespace bid.bid.ajax
{
    public class Bid_Handler : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string t = Request["t"];
            //modify
            if (t == "edit")
            {
                _Edit();
            }
            //add
            else if (t == "add")
            {
                _Add();
            }

            else if (t == "updatenote")
            {
                string sid = Request["sid"];

                // ASP.NET has already decoded the request value once, and this decodes it again.
                // So a posted "%2520" arrives as "%20" and ends up as a space, and "+" also
                // becomes a space.
                string note = System.Web.HttpContext.Current.Server.UrlDecode(Request["note"]);

                SqlParameter[] parames = {
                        
                    new SqlParameter("@note",note),
                    new SqlParameter("@sid",sid)
                    };

                DBHelper.Instance.ExeNonquery("update bid_lists set note=@note where id=@sid", parames);


            }


        }



        /// <summary>

        /// Add

        /// </summary>

        public void _Add()
        {
            try
            {
                // Removes the "ctl00$body$" prefix that ASP.NET adds to control names inside a
                // master page's body placeholder, so "ctl00$body$title" becomes "title". The
                // replace covers the whole JSON text, values included.
                string p1 = Request.Form["obj1"] != null ? Request.Form["obj1"].Replace("ctl00$body$", "") : ""; // 获取表单数据

                string hsql = "";


                //序列化成对象模式
                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                // The as-cast gives null rather than throwing if the result is not a bid_list.
                global::bid.Code.Linq.bid_list kbase = js.Deserialize(p1, typeof(global::bid.Code.Linq.bid_list)) as global::bid.Code.Linq.bid_list;


                //定义数据上下文变量
                global::bid.Code.Linq.DataClasses1DataContext db = new global::bid.Code.Linq.DataClasses1DataContext(Helper.GetCon());

                db.bid_lists.InsertOnSubmit(kbase);


                // SubmitChanges sends the insert and fills kbase.id with the key the database
                // generated, which the next step needs.
                db.SubmitChanges();

                int vid = kbase.id;


                // opdate is set by a separate statement using the database's getdate(), after the
                // insert has produced the id.
                hsql = " update bid_lists set opdate=getdate()   where id=" + vid.ToString();

                DBHelper.Instance.ExeNonquery(hsql);

                //记录日志
                DateTime currentTime = System.DateTime.Now;
                string userName = UserHelper.GetUserName;
                string userId = UserHelper.GetUserId.ToString();

                // The current user's name fills both name fields, and the current time fills both
                // time fields.
                LogHelper.InsertBidLog(vid, currentTime, "新建", "新建项目", "", userName, userName, userId, currentTime, "0");
                // The new id is the whole response body. On failure the body is the error text
                // instead, with the normal status code.
                Response.Write(vid);
            }
            catch (Exception exp)
            {
                Response.Write(exp.Message);
            }
        }


        /// <summary>

        /// Edit

        /// </summary>

        public void _Edit()
        {
            try
            {
                string p1 = Request.Form["obj1"] != null ? Request.Form["obj1"].Replace("ctl00$body$", "") : ""; // 获取表单数据

                // A missing or non-numeric id throws here, and the message is written back by the
                // catch block.
                int ID = Int32.Parse(Request.Form["id"]);
                string hsql = "";

                //序列化成对象模式
                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                global::bid.Code.Linq.bid_list kbase = js.Deserialize(p1, typeof(global::bid.Code.Linq.bid_list)) as global::bid.Code.Linq.bid_list;


                //定义数据上下文变量
                global::bid.Code.Linq.DataClasses1DataContext db = new global::bid.Code.Linq.DataClasses1DataContext(Helper.GetCon());
                //取出要修改的记录
                global::bid.Code.Linq.bid_list item = db.bid_lists.First(c => c.id == ID);

                // ModelTools.CopyModel copies values between the tracked row and the posted
                // object. SubmitChanges then writes whatever changed on the tracked row.
                ModelTools.CopyModel<global::bid.Code.Linq.bid_list>(item, kbase);

                db.SubmitChanges();


                // Besides opdate, the row's guid is overwritten with the guid from the posted
                // object.
                hsql = " update bid_lists set opdate=getdate(), guid=@guid  where id=" + ID.ToString();

                SqlParameter[] parames = {
                    new SqlParameter("@guid", kbase.guid.ToString())
                    };

                DBHelper.Instance.ExeNonquery(hsql, parames);

                //记录日志
                DateTime currentTime = System.DateTime.Now;
                string userName = UserHelper.GetUserName;
                string userId = UserHelper.GetUserId.ToString();

                //更新
                LogHelper.InsertBidLog(ID, currentTime, "更新", "更新项目", "", userName, userName, userId, currentTime, "0");
                // The edited id is echoed back on success.
                Response.Write(ID);
            }
            catch (Exception exp)
            {
                Response.Write(exp.Message);
            }
        }
    }
}
