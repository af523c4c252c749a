/*
 * Shows one bid, read-only, for the id query value. A single batch returns three result sets: the
 * bid_lists row, its bid_process_log entries, and its attachments not marked deleted. The last two
 * feed the repeaters. Labels inside pnl1 are filled from the row by name, each approver slot's
 * note is shown or replaced by "--", and a final overall status hides the action placeholders.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace bid.bid2
{
    public partial class details : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load overwrites this from the query string, so it becomes null when no id is given.
        /// </summary>
        public string id = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
            // Without an id nothing is loaded, and the controls keep their markup values.
            if (id != null)
            {
                int bidid = int.Parse(id);

                string sql = " select * from bid_lists where id=" + bidid + @";  select * from bid_process_log where bid=" + bidid + @" ; select id,guid,filename from edoc_docs where isdelete=0 and projid=" + bidid + @"";

                DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                DataRow item = ds.Tables[0].Rows[0];

                rpt_log.DataSource = ds.Tables[1];
                rpt_log.DataBind();

                rpt_attach.DataSource = ds.Tables[2];
                rpt_attach.DataBind();

                // Only direct children of pnl1 are visited. Each Label's ClientID serves as a
                // column name, e.g. label projname shows column projname. A dt_ prefix is stripped
                // and the value is formatted as a date, so dt_opdate shows opdate as yyyy-MM-dd
                // HH:mm. A label with no matching column throws.
                foreach (Control c in pnl1.Controls)
                {
                    if (c is Label)
                    {
                        if (c.ClientID.StartsWith("dt_"))
                        {
                            ((Label)c).Text = DateTime.Parse(item[c.ClientID.Replace("dt_", "")].ToString()).ToString("yyyy-MM-dd HH:mm");
                        }
                        else
                        {
                            ((Label)c).Text = HttpUtility.HtmlEncode(item[c.ClientID].ToString());
                        }
                    }

                }

                time.Text = DtHelper.FormatDtAndTime(item["starttime"]) + " 至 " + DtHelper.FormatDtAndTime(item["endtime"]);


                // The submitter's name is encoded, and a <br> inside the date format puts the time
                // on a second line.
                lbl_noteapp.Text = HttpUtility.HtmlEncode(item["opusername"]) + "<br>" + DateTime.Parse(item["opdate"].ToString()).ToString("yyyy-MM-dd <br>HH:mm");


                // Slot notes are assigned without encoding because Auditing already encoded the
                // user text inside them and added <br> tags. A uid of "0" marks an unassigned
                // slot.
                if (item["scuid"].ToString() == "0")
                {
                    lbl_notesc.Text = "--";
                }
                else
                {
                    lbl_notesc.Text = item["scnote"].ToString();

                }


                if (item["gcuid"].ToString() == "0")
                {
                    lbl_notegc.Text = "--";
                }
                else
                {
                    lbl_notegc.Text = item["gcnote"].ToString();

                }

                if (item["jsuid"].ToString() == "0")
                {
                    lbl_notejs.Text = "--";
                }
                else
                {
                    lbl_notejs.Text = item["jsnote"].ToString();

                }

                if (item["cwuid"].ToString() == "0")
                {
                    lbl_notecw.Text = "--";
                }
                else
                {
                    lbl_notecw.Text = item["cwnote"].ToString();

                }

                if (item["zjluid"].ToString() == "0")
                {
                    lbl_notezjl.Text = "--";
                }
                else
                {
                    lbl_notezjl.Text = item["zjlnote"].ToString();

                }


                if (item["dszuid"].ToString() == "0")
                {
                    lbl_notedsz.Text = "--";
                }
                else
                {
                    lbl_notedsz.Text = item["dsznote"].ToString();

                }


                // An approved (1) or refused (-1) row hides ph_audit and ph_cancel. Any other
                // status leaves them as the markup sets them.
                if (item["auditstatus"].ToString() == "1")
                {
                    lbl_process.Text = "<font color=green>审批通过</font>";
                    ph_audit.Visible = false;
                    ph_cancel.Visible = false;
                }
                if (item["auditstatus"].ToString() == "-1")
                {
                    lbl_process.Text = "<font color=red>审批拒绝</font>";
                    ph_audit.Visible = false;
                    ph_cancel.Visible = false;
                }

                // A draft row (isdraft 1) shows ph_sumitaudit.
                if (item["isdraft"].ToString() == "1")
                {
                    ph_sumitaudit.Visible = true;
                }
            }
        }


      
   

    }
}
