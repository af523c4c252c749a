/*
 * Lets a user send a bid record, identified by the numeric "id" query value, into an approval
 * chain of six stages, each stage having a dropdown of users who hold one role. The first load
 * fills all six dropdowns from one batch of six queries, with one result table per stage in a
 * fixed order. On submit, the record leaves draft state, and GetNextUserInfo walks the dropdowns
 * in that same order to find the first chosen approver. A single UPDATE then stores every stage's
 * choice plus the current waiting approver. When no stage has an approver, the record is approved
 * at once; otherwise an optional mail goes to the waiting approver.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    /// <summary>
    /// NextStep 的摘要说明
    /// </summary>
    public partial class NextStep : System.Web.UI.Page
    {
        protected DropDownList ddl_sc;
        protected DropDownList ddl_gc;
        protected DropDownList ddl_js;
        protected DropDownList ddl_cw;
        protected DropDownList ddl_zjl;
        protected DropDownList ddl_dsz;
        protected TextBox txt_msg;
        protected Button btn_submit;
        protected HiddenField hf_uid;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, so uid and id are set on postbacks too. id becomes "0" when
            // the query value is missing or not an integer, because that text is later
            // concatenated into SQL.
            uid = UserHelper.GetUserId;
            id = Request.QueryString["id"];
            int idValue;
            if (!int.TryParse(id, out idValue))
            {
                id = "0";
            }
           
            if (!Page.IsPostBack)
            {
                string sql = "";

                // Each query returns the users of one role, showing "department-displayname" as
                // text with uid as the value. Grouping collapses a user who matches the role more
                // than once.
                sql += @"           
select department+'-'+displayname as displayname ,users_users.uid from users_users inner join users_usersinroles
on users_users.uid=users_usersinroles.uid
where (rolename='市场调研'  ) group by displayname ,department  ,users_users.uid           
            ";



                sql += @"           
select department+'-'+displayname as displayname ,users_users.uid from users_users inner join users_usersinroles
on users_users.uid=users_usersinroles.uid
where (rolename='工程'  ) group by displayname ,department  ,users_users.uid           
            ";



                sql += @"           
select department+'-'+displayname as displayname ,users_users.uid from users_users inner join users_usersinroles
on users_users.uid=users_usersinroles.uid
where (rolename='技术风险'  ) group by displayname ,department  ,users_users.uid           
            ";



                sql += @"           
select department+'-'+displayname as displayname ,users_users.uid from users_users inner join users_usersinroles
on users_users.uid=users_usersinroles.uid
where (rolename='财务成本部'  ) group by displayname ,department  ,users_users.uid           
            ";



                sql += @"           
select department+'-'+displayname as displayname ,users_users.uid from users_users inner join users_usersinroles
on users_users.uid=users_usersinroles.uid
where (rolename='总经理'  ) group by displayname ,department  ,users_users.uid           
            ";



                sql += @"           
select department+'-'+displayname as displayname ,users_users.uid from users_users inner join users_usersinroles
on users_users.uid=users_usersinroles.uid
where (rolename='董事长'  ) group by displayname ,department  ,users_users.uid           
            ";



                // Tables[0] to Tables[5] follow the order in which the queries were appended: sc,
                // gc, js, cw, zjl, dsz. Reordering a query without reordering these bindings would
                // attach users to the wrong stage.
                DataSet ds = DBHelper.Instance.ExeDataSet(sql);


                ddl_sc.DataSource = ds.Tables[0];
                ddl_sc.DataTextField = "displayname";
                ddl_sc.DataValueField = "uid";
                ddl_sc.DataBind();


                ddl_gc.DataSource = ds.Tables[1];
                ddl_gc.DataTextField = "displayname";
                ddl_gc.DataValueField = "uid";
                ddl_gc.DataBind();


                ddl_js.DataSource = ds.Tables[2];
                ddl_js.DataTextField = "displayname";
                ddl_js.DataValueField = "uid";
                ddl_js.DataBind();


                ddl_cw.DataSource = ds.Tables[3];
                ddl_cw.DataTextField = "displayname";
                ddl_cw.DataValueField = "uid";
                ddl_cw.DataBind();


                ddl_zjl.DataSource = ds.Tables[4];
                ddl_zjl.DataTextField = "displayname";
                ddl_zjl.DataValueField = "uid";
                ddl_zjl.DataBind();


                ddl_dsz.DataSource = ds.Tables[5];
                ddl_dsz.DataTextField = "displayname";
                ddl_dsz.DataValueField = "uid";
                ddl_dsz.DataBind();




            }

        }

        protected void btn_submit_Click(object sender, EventArgs e)
        {
            Session["c"] = null;
        
            string uid = "0";
            string username = "";
           // The draft flag is cleared first and on its own, so the immediate-approval path below
           // also takes the record out of draft.
           DBHelper.Instance.ExeNonquery(" update bid_lists set isdraft=0 where id="+id);

            // The result is "uid$name" for the first stage with a real approver, or empty. An
            // empty result is mapped to the "0$ " sentinel so that one comparison handles the
            // no-approver case.
            string nextuser = GetNextUserInfo();

            if (nextuser == "")
            {
                nextuser = "0$ ";
            }

            if (nextuser == "0$ ")
            {
                // When no stage has an approver, the record is approved immediately with nobody
                // waiting. Response.Redirect ends the response here, so the UPDATE below does not
                // run.
                DBHelper.Instance.ExeNonquery("update bid_lists set auditstatus=1,waituid=0,waitname='' where id="+id);
                Response.Redirect("BidList.aspx");
            }else{



                // The uid is round-tripped through int.Parse so that only integer text reaches the
                // waituid assignment; for "12$Name" this gives uid "12" and username "Name".
                uid = int.Parse(nextuser.Split('$')[0]).ToString();
                username = nextuser.Split('$')[1];
            
            // Each stage adds one fragment ending in a comma. Value "0" or no selection sets that
            // stage's status column to 1; any other value stores the uid and the name part of the
            // text. The waituid clause appended last closes the final comma, so it must stay the
            // last assignment.
            string sql=" update bid_lists set ";
            if(ddl_sc.SelectedItem!=null)
            {

                if(ddl_sc.SelectedItem.Value=="0")
                {
                    sql+=" scstatus=1, ";
                }else{
                    // Split('-')[1] keeps only the second dash-separated segment, so "Dept-Name"
                    // stores "Name" and "A-B-C" stores "B". Text with no dash throws
                    // IndexOutOfRangeException.
                    sql += " scuid=" + int.Parse(ddl_sc.SelectedItem.Value)
                    + ", scname='" + ddl_sc.SelectedItem.Text.Split('-')[1].Replace("'", "''") + "', ";
                }

            }else{
                sql +=" scstatus=1, ";
            }


            if(ddl_gc.SelectedItem!=null)
            {

                if(ddl_gc.SelectedItem.Value=="0")
                {
                    sql+=" gcstatus=1, ";
                }else{
                    sql += " gcuid=" + int.Parse(ddl_gc.SelectedItem.Value)
                    + ", gcname='" + ddl_gc.SelectedItem.Text.Split('-')[1].Replace("'", "''") + "', ";
                }

            }else{
                 sql +=" gcstatus=1, ";
            }



            if(ddl_js.SelectedItem!=null)
            {

                if(ddl_js.SelectedItem.Value=="0")
                {
                    sql+=" jsstatus=1, ";
                }else{
                    sql += " jsuid=" + int.Parse(ddl_js.SelectedItem.Value)
                    + ", jsname='" + ddl_js.SelectedItem.Text.Split('-')[1].Replace("'", "''") + "', ";
                }
            }else{
                 sql +=" jsstatus=1, ";
            }


            if(ddl_cw.SelectedItem!=null)
            {

                if(ddl_cw.SelectedItem.Value=="0")
                {
                    sql+=" cwstatus=1, ";
                }else{
                    sql += " cwuid=" + int.Parse(ddl_cw.SelectedItem.Value)
                    + ", cwname='" + ddl_cw.SelectedItem.Text.Split('-')[1].Replace("'", "''") + "', ";
                }
            }else{
                 sql +=" cwstatus=1, ";
            }
     
            if(ddl_zjl.SelectedItem!=null)
            {

                if(ddl_zjl.SelectedItem.Value=="0")
                {
                    sql+=" zjlstatus=1, ";
                }else{
                    sql += " zjluid=" + int.Parse(ddl_zjl.SelectedItem.Value)
                    + ", zjlname='" + ddl_zjl.SelectedItem.Text.Split('-')[1].Replace("'", "''") + "', ";
                }
            }else{
                 sql +=" zjlstatus=1, ";
            }

            if(ddl_dsz.SelectedItem!=null)
            {

                if(ddl_dsz.SelectedItem.Value=="0")
                {
                    sql+=" dszstatus=1, ";
                }
                else{
                    sql += " dszuid=" + int.Parse(ddl_dsz.SelectedItem.Value)
                    + ", dszname='" + ddl_dsz.SelectedItem.Text.Split('-')[1].Replace("'", "''") + "', ";
                }
            }else{
                 sql +=" dszstatus=1, ";
            }
     

            // The waiting approver is the first stage found by GetNextUserInfo, so the record
            // waits on the earliest selected approver in stage order.
            sql += " waituid=" + uid
                + ", waitname='" + username.Replace("'", "''") + "' where id=" + id;
            DBHelper.Instance.ExeNonquery(sql);



            if (Helper.IsSendmail)
            {
                // The batch reads the waituid just written and returns that user's email.
                // Appending "" turns a null result into an empty string, so the "@" check covers
                // both a missing user and a blank address.
                sql = @"declare @waituid int
select @waituid= waituid from bid_lists where id="+id+" ;  \r\nselect email from users_users where uid=@waituid";
             string toemail= DBHelper.Instance.ExeScalar(sql)+"";
             if (toemail.Contains("@"))
             {
                 string sub = "请求审批通知:您有一个ID为" + id + "的项目等待审批";
                 string body = BidHelper.GetMailContent(int.Parse(id));
                 Helper.Sendmail(toemail, sub, body);

                 
             }

            }
        


            Response.Redirect("BidList.aspx");


            }
    }

    private string id = "0";


        /// <summary>
        /// 获取下一级审批人
        /// </summary>
        /// <returns>下一级审批人 </returns>
        public string GetNextUserInfo()
        {
            string nextUser = GetDdl(ddl_sc);
            if (nextUser == "")
            {
                nextUser = GetDdl(ddl_gc);
            }

            if (nextUser == "")
            {
                nextUser = GetDdl(ddl_js);
            }

            if (nextUser == "")
            {
                nextUser = GetDdl(ddl_cw);
            }

            if (nextUser == "")
            {
                nextUser = GetDdl(ddl_zjl);
            }

            if (nextUser == "")
            {
                nextUser = GetDdl(ddl_dsz);
            }
          

            return nextUser;
        
        }


        /// <summary>
        /// Returns "value$name" for a selected item whose value is not "0", where name is the text
        /// between the first dash and the next one. No selection, or the value "0", gives an empty
        /// string.
        /// </summary>
        public string GetDdl(DropDownList ddl)
        {

            if (ddl.SelectedItem != null)
            {
                if (ddl.SelectedItem.Value != "0")
                {
                    return ddl.SelectedItem.Value + "$" + ddl.SelectedItem.Text.Split('-')[1];
                }

               
            }
            return "";

        
        }

    public string username = "";
    /// <summary>
    /// Holds the current user's id, set from UserHelper in Page_Load. btn_submit_Click declares its
    /// own local uid, so this field is not touched there.
    /// </summary>
    public int uid = 0;
    }
}
