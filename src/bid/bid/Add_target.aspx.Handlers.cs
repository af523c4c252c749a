/*
 * Maintains one plan_info row belonging to the pid and mid in the query string. When a tid is
 * given, the first load fills the form from the row with that id and shows the edit and delete
 * buttons. Without a tid, only the add button shows and the color is preset to blue. Add inserts a
 * row with ismilestone fixed at 0, edit overwrites the row with id tid and appends a stamped line
 * to its reason history, and delete removes that row. After each action the parent frame is
 * pointed at sln_details_plan.aspx for the same pid.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace bid.bid
{
    public partial class Add_target : System.Web.UI.Page
    {

        /// <summary>
        /// All three are re-read from the query string on every request, so the postback handlers
        /// rely on the page URL still carrying pid, mid and tid.
        /// </summary>
        public string pid = "0";
        public string mid = "0";
        public string tid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
            mid = Request.QueryString["mid"];
            tid = Request.QueryString["tid"];


            if (!Page.IsPostBack)
            {
                if (tid != null)
                {
                    // int.Parse throws on a non-numeric tid, and Rows[0] throws when no plan_info
                    // row has that id.
                    string sql = " select * from plan_info where id=" + int.Parse(tid);

                    DataRow row = DBHelper.Instance.ExeDataSet(sql).Tables[0].Rows[0];

                    txt_target.Text = row["milestone"] + "";

                    string dd = "";

                    // When FormatDt returns "--", the box stays empty. Saving the form untouched
                    // then writes 1900-1-1 for that date.
                    dd = DtHelper.FormatDt(row["planstartdate"]);
                    if (dd != "--")
                        txt_planstartdate.Text = dd;


                    dd = DtHelper.FormatDt(row["planenddate"]);
                    if (dd != "--")
                        txt_planenddate.Text = dd;


                    dd = DtHelper.FormatDt(row["actualstartdate"]);
                    if (dd != "--")
                        txt_actualstartdate.Text = dd;


                    dd = DtHelper.FormatDt(row["actualenddate"]);
                    if (dd != "--")
                        txt_actualenddate.Text = dd;

                    txt_remarks.Text = row["remarks"] + "";
                    txt_per.Text = row["per"] + "";
                    txt_mgrname.Text = row["mgrname"] + "";
                    // The stored reason history goes into a label rather than an editable box.
                    // btn_edit_Click reads it back on postback and appends to it, so the user can
                    // only add to the history.
                    lbl_reason.Text = row["reason"] + "";
                    txt_color.Text = row["color"] + "";


                }
                // Chooses edit mode when tid has a value and add mode otherwise. Only edit mode
                // makes the tr_reason row visible.
                if (!String.IsNullOrEmpty(tid))
                {
                    btn_add.Visible = false;
                    btn_del.Visible = true;
                    btn_edit.Visible = true;
                    tr_reason.Visible = true;
                }
                else
                {
                    txt_color.Text = "blue";
                    btn_add.Visible = true;
                    btn_del.Visible = false;
                    btn_edit.Visible = false;
                }
            }

        }

        protected void btn_add_Click(object sender, EventArgs e)
        {

            // A blank date box is sent as the string 1900-1-1 rather than as an empty string. The
            // same four lines are repeated in btn_edit_Click.
            string starttime = (txt_planstartdate.Text == "") ? "1900-1-1" : txt_planstartdate.Text;
            string endtime = (txt_planenddate.Text == "") ? "1900-1-1" : txt_planenddate.Text;
            string actualstarttime = (txt_actualstartdate.Text == "") ? "1900-1-1" : txt_actualstartdate.Text;
            string actualendtime = (txt_actualenddate.Text == "") ? "1900-1-1" : txt_actualenddate.Text;
            // ismilestone is the literal 0, so rows added here are never flagged as milestones.
            // The reason is stored as typed, without the user and date stamp that the edit path
            // adds.
            string sql = ""
                + "insert into plan_info(pid,milestone, ismilestone,remarks,reason,per,mid,planstartdate,planenddate,actualstartdate,actualenddate,mgrname,color) values ("
                + "@pid,@milestone,0,@remarks,@reason,@per,@mid,@planstartdate,@planenddate,@actualstartdate,@actualenddate,@mgrname,@color); ";

            SqlParameter[] p = {
                new SqlParameter("@pid",pid),
                new SqlParameter("@milestone",txt_target.Text),
                new SqlParameter("@remarks",txt_remarks.Text),
                new SqlParameter("@reason",txt_reason.Text),
                new SqlParameter("@per",txt_per.Text),
                new SqlParameter("@mid",mid),
                new SqlParameter("@planstartdate",starttime),
                new SqlParameter("@planenddate",endtime),
                new SqlParameter("@actualstartdate",actualstarttime),
                new SqlParameter("@actualenddate",actualendtime),
                new SqlParameter("@mgrname",txt_mgrname.Text),
                new SqlParameter("@color",txt_color.Text)
                };
            DBHelper.Instance.ExeNonquery(sql, p);
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");
        }

        protected void btn_edit_Click(object sender, EventArgs e)
        {

            string starttime = (txt_planstartdate.Text == "") ? "1900-1-1" : txt_planstartdate.Text;
            string endtime = (txt_planenddate.Text == "") ? "1900-1-1" : txt_planenddate.Text;
            string actualstarttime = (txt_actualstartdate.Text == "") ? "1900-1-1" : txt_actualstartdate.Text;
            string actualendtime = (txt_actualenddate.Text == "") ? "1900-1-1" : txt_actualenddate.Text;
            // Builds the reason history: the new text is followed by the user name and today's
            // date, and is joined to any earlier text with <br>. For example, a stored "late" plus
            // a new "moved" gives "late<br>moved", the user name and the date.
            string oriReason = lbl_reason.Text;
            string newReason = "";
            if (oriReason == "")
                newReason = txt_reason.Text + " " + UserHelper.GetUserName + " " + DateTime.Now.ToString("yyy-MM-dd");
            else
                newReason = oriReason + "<br>" + txt_reason.Text + " " + UserHelper.GetUserName + " " + DateTime.Now.ToString("yyy-MM-dd");



            // pid and mid are not part of the update, so an entry keeps its parent. Rows are
            // matched only by tid.
            string sql = "update plan_info "
            + " set  milestone=@milestone,"
            + " remarks=@remarks,"
            + "reason=@reason,"
            + "per=@per,"
            + "planstartdate=@planstartdate, "
            + "planenddate=@planenddate, "
            + "actualstartdate=@actualstartdate,"
            + "actualenddate=@actualenddate,"
            + "mgrname=@mgrname, "
            + "color=@color "
            + "where id=@id";

            SqlParameter[] p = {
                new SqlParameter("@milestone",txt_target.Text),
                new SqlParameter("@remarks",txt_remarks.Text),
                new SqlParameter("@reason",newReason),
                new SqlParameter("@per",txt_per.Text),
                new SqlParameter("@planstartdate",starttime),
                new SqlParameter("@planenddate",endtime),
                new SqlParameter("@actualstartdate",actualstarttime),
                new SqlParameter("@actualenddate",actualendtime),
                new SqlParameter("@mgrname",txt_mgrname.Text),
                new SqlParameter("@color",txt_color.Text),
                new SqlParameter("@id",tid)
                };

            DBHelper.Instance.ExeNonquery(sql, p);


            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");

        }
        protected void btn_del_Click(object sender, EventArgs e)
        {

            // Deletion is by tid alone; pid is used only to build the redirect.
            string sql = "delete from plan_info where id=@id";
            SqlParameter[] p = {
                new SqlParameter("@id",tid)
                };
            DBHelper.Instance.ExeNonquery(sql, p);

            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");
        }
    }
}
