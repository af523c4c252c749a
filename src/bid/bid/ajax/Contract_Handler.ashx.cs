/*
 * AJAX endpoint that adds or edits sln_contract rows, chosen by t=add or t=edit. The JSON in obj1,
 * with the master page control-name prefix removed, is deserialized into an sln_contract and saved
 * through a LINQ to SQL DataClasses1DataContext. A follow-up SQL update then stamps opdate with
 * the database time. The response body is the record id, or the exception message if any step
 * throws. No other t value is handled.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;

namespace bid.bid.ajax
{
    public class Contract_Handler : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string t = Request["t"];
            //add
            if (t == "add")
            {
                _Add();
            }
            //modify
            else if (t == "edit")
            {
                _Edit();
            }



        }



        /// <summary>

        /// Add

        /// </summary>

        public void _Add()
        {
            try
            {
                // Without obj1 the text is empty. Any "ctl00$body$" prefix is stripped so JSON
                // keys match property names.
                string p1 = Request.Form["obj1"] != null ? Request.Form["obj1"].Replace("ctl00$body$", "") : ""; // 获取表单数据
                string hsql = "";


                //序列化成对象模式
                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                // The as-cast gives null instead of throwing on a type mismatch.
                global::bid.Code.Linq.sln_contract kbase = js.Deserialize(p1, typeof(global::bid.Code.Linq.sln_contract)) as global::bid.Code.Linq.sln_contract;


                //定义数据上下文变量
                global::bid.Code.Linq.DataClasses1DataContext db = new global::bid.Code.Linq.DataClasses1DataContext(Helper.GetCon());

                db.sln_contract.InsertOnSubmit(kbase);


                // After SubmitChanges, kbase.id holds the generated key used below.
                db.SubmitChanges();

                int vid = kbase.id;


                // Add also writes the posted guid through this statement, while edit below only
                // touches opdate.
                hsql = " update sln_contract set opdate=getdate(), guid=@guid  where id=" + vid.ToString();

                SqlParameter[] parames = {
                    new SqlParameter("@guid", kbase.guid.ToString())
                    };

                DBHelper.Instance.ExeNonquery(hsql, parames);

                // Responds with the new id. Errors produce the message text instead.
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

                // A missing or non-numeric id throws, and the catch block writes the message.
                int ID = Int32.Parse(Request.Form["id"]);

                //序列化成对象模式

                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                global::bid.Code.Linq.sln_contract kbase = js.Deserialize(p1, typeof(global::bid.Code.Linq.sln_contract)) as global::bid.Code.Linq.sln_contract;


                //定义数据上下文变量
                global::bid.Code.Linq.DataClasses1DataContext db = new global::bid.Code.Linq.DataClasses1DataContext(Helper.GetCon());
                //取出要修改的记录
                global::bid.Code.Linq.sln_contract item = db.sln_contract.First(c => c.id == ID);

                // ModelTools.CopyModel moves values between the loaded row and the posted object
                // before SubmitChanges saves the loaded row.
                ModelTools.CopyModel<global::bid.Code.Linq.sln_contract>(item, kbase);

                db.SubmitChanges();

                // Unlike add, this update binds the id as a parameter and leaves guid as it is.
                DBHelper.Instance.ExeNonquery(" update sln_contract set opdate=getdate() where id=@id", new SqlParameter[] { new SqlParameter("@id", ID) });

                // On success the edited id is written back.
                Response.Write(ID);
            }
            catch (Exception exp)
            {
                Response.Write(exp.Message);
            }
        }
    }
}
