/*
 * Lets the user set a bid's status, non-win reason and winning company in a dialog. On first load
 * it builds clickable reason links and reads the bid's current values. The save handler writes the
 * values back under the same id and closes the parent dialog. The id query value is parsed on
 * every request, including the save postback.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace bid.bid
{
    public partial class bid_status_change : System.Web.UI.Page
    {
        /// <summary>
        /// Bid id from the query string; int.Parse throws if it is missing or not numeric.
        /// </summary>
        public int bid = 0;
        public string reason = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            bid = int.Parse(Request.QueryString["id"]);
            if (!Page.IsPostBack)
            {

                //未中标原因
                var dv_proj = BidParam.GetBidParamByType("unbidreason");
                foreach (DataRowView d in dv_proj)
                {
                    // Each reason becomes a link that calls the page script closedept, passing the
                    // link itself.
                    reason = reason + "&nbsp; &nbsp;<a href=### onclick=closedept(this);>" + d["name"]?.ToString() + "</a> ";

                }

                DataSet ds = null;

                // If the query fails or no row exists, the outer catch hides the save button, so
                // nothing can be written for this id.
                try
                {
                    ds = DBHelper.Instance.ExeDataSet(" select bidstatus, unbidreason , unbidcompany from bid_lists where id=" + bid.ToString());
                    try
                    {
                        // FindByValue returns null when the stored status is not in the dropdown;
                        // the resulting exception is swallowed, and the dropdown keeps its default
                        // selection.
                        ddl_bidstatus.Items.FindByValue(ds.Tables[0].Rows[0]["bidstatus"].ToString()).Selected = true;
                    }
                    catch
                    {

                    }
                    txt_reason.Text = ds.Tables[0].Rows[0]["unbidreason"].ToString();
                    txt_unbidcompany.Text = ds.Tables[0].Rows[0]["unbidcompany"].ToString();
                }
                catch { btn_save.Visible = false; }

            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Field values go in as parameters; only the int bid is joined into the SQL text.
            var sql = "update bid_lists set bidstatus=@bidstatus, unbidreason=@unbidreason, unbidcompany=@unbidcompany where id=" + bid.ToString();
            var ps = new SqlParameter[] {
                new SqlParameter("@bidstatus",ddl_bidstatus.SelectedItem.Value),
                new SqlParameter("@unbidreason",txt_reason.Text),
                new SqlParameter("@unbidcompany",txt_unbidcompany.Text)

            };

            DBHelper.Instance.ExeNonquery(sql, ps);


            // Closes all layer dialogs in the parent window and shows a saved message there.
            var script = "<script language=javascript>parent.layer.closeAll();parent.layer.msg('保存成功');</script>";
            Page.RegisterClientScriptBlock("close", script);


        }
    }
}
