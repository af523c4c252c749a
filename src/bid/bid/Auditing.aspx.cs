/*
 * Records the current user's approval decision on one bid_lists row and passes the row to the next
 * approver. Page_Load fills the uid and username fields that btnSubmit_Click and AuditParams read,
 * and ASP.NET runs it before the click handler on a postback. The click handler checks that the
 * user holds one of six approver slots and writes the decision into each slot the user holds. It
 * then points waituid/waitname at the next assigned approver in the order sc, gc, js, cw, zjl,
 * dsz, logs the decision, settles the overall status and may email the new approver. Finally it
 * emits script that closes the dialog frame hosting the page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace bid.bid
{
    public partial class Auditing : System.Web.UI.Page
    {
        /// <summary>
        /// Current user's id. It is compared as text against the six approver uid columns and
        /// spliced into the update and log statements.
        /// </summary>
        public int uid = 0;
        public string username = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;

        }

        private SqlParameter[] AuditParams(string auditstatus, string audittxt)
        {
            SqlParameter[] sp = { new SqlParameter("@username", username),
                                new SqlParameter("@auditstatus", auditstatus),
                                new SqlParameter("@note", audittxt) };
            return sp;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Session["c"] = null;
            // int.Parse throws when the id query value is missing or not a whole number, so the
            // handler stops before touching the database.
            int id = int.Parse(this.Request.QueryString["id"]);

            string sql = " select * from bid_lists where id=" + id;
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // Rows[0] throws if no bid_lists row has this id. The row is a snapshot taken before
            // the updates below, and the successor search reads approver ids and names from it.
            DataRow item = ds.Tables[0].Rows[0];
            var scuid = item["scuid"].ToString();
            var gcuid = item["gcuid"].ToString();
            var jsuid = item["jsuid"].ToString();
            var cwuid = item["cwuid"].ToString();
            var zjluid = item["zjluid"].ToString();
            var dszuid = item["dszuid"].ToString();
            // A slot matches when its column text equals the uid text, e.g. uid 12 matches a gcuid
            // of "12". A user in none of the six slots gets a message saying they are not an
            // approver of this project, and nothing is written.
            if (Array.IndexOf(new[] { scuid, gcuid, jsuid, cwuid, zjluid, dszuid }, uid.ToString()) < 0)
            {
                Helper.Result(this, "您不是该项目的审批人");
                return;
            }
            // Both values are encoded because the stored note carries <br> markup and the details
            // page shows it without encoding, so only these tags act as markup.
            string audittxt = HttpUtility.HtmlEncode(this.txt_note.Text);
            string auditname = HttpUtility.HtmlEncode(username);
            // "1" is labelled as agreement below and every other value as refusal. Only "-1" also
            // ends the whole flow further down.
            string auditstatus = ddl_auditstatus.SelectedItem.Value;

            if (auditstatus == "1")
            {
                // The note becomes the verdict tag, the user's text, the name, then the date and
                // the time. The <br> inside the format string is copied literally, which puts the
                // time on its own line.
                audittxt = "【同意】 " + audittxt + "<br>" + auditname + "<br>" + DateTime.Now.ToString("yyyy-MM-dd<br>HH:mm");
            }
            else
            {
                audittxt = "【拒绝】 " + audittxt + "<br>" + auditname + "<br>" + DateTime.Now.ToString("yyyy-MM-dd<br>HH:mm");
            }

            //==1 生产部
            if (scuid == uid.ToString())
            {
                // The slot blocks are separate ifs, so a user holding several slots has each block
                // run in order, and the last block's waituid update wins. For example, a user in
                // both sc and js ends with waituid at cw when cw is assigned. Inside a block, the
                // next approver is the first later slot whose uid is not "0".
                sql = " update bid_lists  set  scuid=" + uid + ", scname=@username, scstatus=@auditstatus,  scdate=getdate(), scnote=@note where id=" + id;
                DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));

                //更新下一个相关人
                if (item["gcuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["gcuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["gcname"]) });
                }
                else if (item["jsuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["jsuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["jsname"]) });
                }
                else if (item["cwuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["cwuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["cwname"]) });
                }
                else if (item["zjluid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["zjluid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["zjlname"]) });
                }
                else if (item["dszuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["dszuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["dszname"]) });
                }
                else
                {
                    // No later slot is assigned, so waituid 0 means nobody is waiting, and the
                    // status step below turns that into overall approval.
                    DBHelper.Instance.ExeNonquery(" update bid_lists set waituid=0,waitname='' where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });
                }
            }
            //==2 工程部
            if (gcuid == uid.ToString())
            {
                // Works like the sc block, but the search for a successor starts at js.
                sql = " update bid_lists  set  gcuid=" + uid + ", gcname=@username, gcstatus=@auditstatus,  gcdate=getdate(),  gcnote=@note where id=" + id;
                DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));

                //更新下一个相关人
                if (item["jsuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["jsuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["jsname"]) });
                }
                else if (item["cwuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["cwuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["cwname"]) });
                }
                else if (item["zjluid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["zjluid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["zjlname"]) });
                }
                else if (item["dszuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["dszuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["dszname"]) });
                }
                else
                {
                    DBHelper.Instance.ExeNonquery(" update bid_lists set waituid=0,waitname='' where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });
                }
            }
            //==3 技术部
            if (jsuid == uid.ToString())
            {
                sql = " update bid_lists  set  jsuid=" + uid + ",  jsname=@username, jsstatus=@auditstatus,  jsdate=getdate(),  jsnote=@note where id=" + id;
                DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));

                //更新下一个相关人
                if (item["cwuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["cwuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["cwname"]) });
                }
                else if (item["zjluid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["zjluid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["zjlname"]) });
                }

                else if (item["dszuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["dszuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["dszname"]) });
                }
                else
                {
                    DBHelper.Instance.ExeNonquery(" update bid_lists set waituid=0,waitname='' where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });
                }
            }

            //==4 财务部
            if (cwuid == uid.ToString())
            {
                sql = " update bid_lists  set  cwuid=" + uid + ",  cwname=@username, cwstatus=@auditstatus,  cwdate=getdate(),  cwnote=@note where id=" + id;
                DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));
                //更新下一个相关人
                if (item["zjluid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["zjluid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["zjlname"]) });
                }

                else if (item["dszuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["dszuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["dszname"]) });
                }
                else
                {
                    DBHelper.Instance.ExeNonquery(" update bid_lists set waituid=0,waitname='' where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });
                }
            }

            //==5 总经理
            if (zjluid == uid.ToString())
            {
                sql = " update bid_lists  set  zjluid=" + uid + ",  zjlname=@username, zjlstatus=@auditstatus,  zjldate=getdate(),  zjlnote=@note where id=" + id;
                DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));
                //更新下一个相关人
                if (item["dszuid"].ToString() != "0")
                {
                    sql = "  update bid_lists  set waituid=" + item["dszuid"] + ",waitname=@waitname where id=" + id;
                    DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@waitname", item["dszname"]) });
                }
                else
                {
                    DBHelper.Instance.ExeNonquery(" update bid_lists set waituid=0,waitname='' where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });
                }
            }

            //==6 董事长
            if (dszuid == uid.ToString())
            {
                // dsz is the last slot, so this update clears waituid and waitname in the same
                // statement instead of searching for a successor.
                sql = " update bid_lists  set  dszuid=" + uid + ",  dszname=@username, dszstatus=@auditstatus,  dszdate=getdate(),  dsznote=@note,waituid=0,waitname=''  where id=" + id;
                DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));

            }

            // Each accepted submission adds one sh_logs row, with the bid id as shid and the same
            // status and note written to the slot.
            sql = @"insert into sh_logs (shid,uid,myauditstatus,myauditnote) values (" + id + "," + uid + ",@auditstatus,@note)";

            DBHelper.Instance.ExeNonquery(sql, AuditParams(auditstatus, audittxt));
            // A refusal ends the flow for the whole row: the overall status becomes -1 and nobody
            // is waiting, even if later slots are still assigned.
            if (auditstatus == "-1")
            {
                sql = " update bid_lists set auditstatus=-1 ,  waituid=0,waitname='' where id=" + id;
                DBHelper.Instance.ExeNonquery(sql);
            }
            else
            {
                // Re-reads waituid from the table rather than the snapshot, because the updates
                // above changed it. When it is 0, no approver remains and the row becomes approved
                // (1); otherwise the overall status is left unchanged.
                sql = @"  declare @waituid int
select @waituid=waituid FROM  bid_lists where id=" + id + @"

if(@waituid=0)
begin
update bid_lists set auditstatus=1 where  id=" + id + @"
end ";
                DBHelper.Instance.ExeNonquery(sql);
            }


            //发送下一个通知给接收者的邮箱
            if (Helper.IsSendmail)
            {
                // Looks up the email of whoever waituid now names. If the query yields no value,
                // "" + null gives an empty string, the @ check fails and no mail is sent.
                sql = @"declare @waituid int
select @waituid= waituid from bid_lists where id=" + id + @"
select email from users_users where uid=@waituid";
                string email = "" + DBHelper.Instance.ExeScalar(sql);
                if (email.Contains("@"))
                {
                    string mailsubject = "请求审批通知:您有一个ID为" + id + "的项目等待审批";
                    string mailbody = BidHelper.GetMailContent(id);

                    Helper.Sendmail(email, mailsubject, mailbody);
                }
            }


            // Hides the parent page's element _a_{id} (e.g. _a_42 for bid 42), then asks the
            // parent's layer object to close the frame that holds this window.
            string js = "<script>  parent.document.getElementById('_a_" + id + @"').style.display = 'none';     var index = parent.layer.getFrameIndex(window.name); parent.layer.close(index); </script>";
            this.Page.RegisterClientScriptBlock("exess", js);

        }

        /// <summary>
        /// Turns an empty text value into "0" and passes every other value through. A DBNull column
        /// prints as empty, so it also becomes "0".
        /// </summary>
        public string F(object o)
        {

            if (o.ToString() == "")
                return "0";
            else
                return o.ToString();
        }

    }

}
