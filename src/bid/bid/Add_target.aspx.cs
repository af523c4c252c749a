using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Add_target : System.Web.UI.Page
    {
        public string pid = "0";
        public string mid = "0";//milestoneid
        public string tid = "0";//target id
        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
            mid = Request.QueryString["mid"];
            tid = Request.QueryString["tid"];

            if (!this.Page.IsPostBack)
            {
                if (tid != null)
                {
                    string sql = " select * from plan_info where id=" + tid;
                    DataRow dr = DBHelper.Instance.ExeDataSet(sql).Tables[0].Rows[0];
                    txt_target.Text = dr["milestone"].ToString();
                    string _dt = "";
                    _dt = DtHelper.FormatDt(dr["planstartdate"]);
                    if (_dt != "--")
                    {
                        txt_planstartdate.Text = _dt;
                    }
                    _dt = DtHelper.FormatDt(dr["planenddate"]);
                    if (_dt != "--")
                    {
                        txt_planenddate.Text = _dt;
                    }
                    _dt = DtHelper.FormatDt(dr["actualstartdate"]);
                    if (_dt != "--")
                    {
                        txt_actualstartdate.Text = _dt;
                    }
                    _dt = DtHelper.FormatDt(dr["actualenddate"]);
                    if (_dt != "--")
                    {
                        txt_actualenddate.Text = _dt;
                    }
                    txt_remarks.Text = dr["remarks"].ToString();
                    txt_per.Text = dr["per"].ToString();
                    txt_mgrname.Text = dr["mgrname"].ToString();
                    lbl_reason.Text = dr["reason"].ToString();
                    txt_color.Text = dr["color"].ToString();


                }

                if (!String.IsNullOrEmpty(tid))
                {
                    btn_add.Visible = false;
                    btn_del.Visible = true;
                    btn_edit.Visible = true;
                    tr_reason.Visible = true;
                }
                else
                {
                    txt_color.Text = "#009688";
                    btn_add.Visible = true;
                    btn_del.Visible = false;
                    btn_edit.Visible = false;

                }
            }
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            string _planstartdate = txt_planstartdate.Text == "" ? "1900-1-1" : txt_planstartdate.Text;
            string _planenddate = txt_planenddate.Text == "" ? "1900-1-1" : txt_planenddate.Text;
            string _actualstartdate = txt_actualstartdate.Text == "" ? "1900-1-1" : txt_actualstartdate.Text;
            string _actualenddate = txt_actualenddate.Text == "" ? "1900-1-1" : txt_actualenddate.Text;

            string sql = "insert into plan_info(pid,milestone, ismilestone,remarks,reason,per,mid,planstartdate,planenddate,actualstartdate,actualenddate,mgrname,color) values (@pid,@milestone,0,@remarks,@reason,@per,@mid,@planstartdate,@planenddate,@actualstartdate,@actualenddate,@mgrname,@color); ";
            SqlParameter[] spm = {
                                     new SqlParameter("@pid", pid),
                                     new SqlParameter("@milestone", txt_target.Text),
                                     new SqlParameter("@remarks", txt_remarks.Text),
                                     new SqlParameter("@reason", txt_reason.Text),
                                     new SqlParameter("@per", txt_per.Text),
                                     new SqlParameter("@mid", mid),
                                     new SqlParameter("@planstartdate", _planstartdate),
                                     new SqlParameter("@planenddate", _planenddate),
                                     new SqlParameter("@actualstartdate", _actualstartdate),
                                     new SqlParameter("@actualenddate", _actualenddate),
                                     new SqlParameter("@mgrname", txt_mgrname.Text),
                                     new SqlParameter("@color", txt_color.Text)
                                 };
            DBHelper.Instance.ExeNonquery(sql, spm);

            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + this.pid + "';</script>");

        }



        protected void btn_edit_Click(object sender, EventArgs e)
        {
            string _planstartdate = txt_planstartdate.Text == "" ? "1900-1-1" : txt_planstartdate.Text;
            string _planenddate = txt_planenddate.Text == "" ? "1900-1-1" : txt_planenddate.Text;
            string _actualstartdate = txt_actualstartdate.Text == "" ? "1900-1-1" : txt_actualstartdate.Text;
            string _actualenddate = txt_actualenddate.Text == "" ? "1900-1-1" : txt_actualenddate.Text;
            //保存原因
            string _reason = this.lbl_reason.Text;
            string _newreason = "";
            if (_reason == "")
            {
                _newreason = txt_reason.Text + " " + UserHelper.GetUserName + " " + System.DateTime.Now.ToString("yyy-MM-dd");
            }
            else
                _newreason = _reason + "<br>" + txt_reason.Text + " " + UserHelper.GetUserName + " " + System.DateTime.Now.ToString("yyy-MM-dd");

            string sql = "update plan_info set  milestone=@milestone, remarks=@remarks,reason=@reason,per=@per,planstartdate=@planstartdate, planenddate=@planenddate, actualstartdate=@actualstartdate,actualenddate=@actualenddate,mgrname=@mgrname, color=@color where id=@id";
            SqlParameter[] spm = {
                                     new SqlParameter("@milestone", txt_target.Text),
                                     new SqlParameter("@remarks", txt_remarks.Text),
                                     new SqlParameter("@reason", _newreason),
                                     new SqlParameter("@per", txt_per.Text),
                                     new SqlParameter("@planstartdate", _planstartdate),
                                     new SqlParameter("@planenddate", _planenddate),
                                     new SqlParameter("@actualstartdate", _actualstartdate),
                                     new SqlParameter("@actualenddate", _actualenddate),
                                     new SqlParameter("@mgrname", txt_mgrname.Text),
                                     new SqlParameter("@color", txt_color.Text),
                                     new SqlParameter("@id", tid)
                                 };

            DBHelper.Instance.ExeNonquery(sql, spm);
            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + this.pid + "';</script>");
        }

        protected void btn_del_Click(object sender, EventArgs e)
        {

            string sql = "delete from plan_info where id=@id";
            SqlParameter[] spm = { new SqlParameter("@id", tid) };
            DBHelper.Instance.ExeNonquery(sql, spm);
            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + this.pid + "';</script>");
        }
    }
}
