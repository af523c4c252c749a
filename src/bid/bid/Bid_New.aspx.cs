/*
 * Prepares the bid entry form on first load. It fills the bid-type and bid-method dropdowns and
 * five hint labels from BidParam, then either seeds a new record or reloads an existing one. A
 * missing or empty id query value means a new bid with fresh defaults and the add placeholder. Any
 * other id goes through Restore and shows the edit and restore placeholders. Postbacks only
 * re-read id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Bid_New : System.Web.UI.Page
    {
        /// <summary>
        /// Raw id query value; it is null when the key is absent, and the new-record branch treats
        /// null the same as empty.
        /// </summary>
        public string id = "";
        /// <summary>
        /// Note text of the restored bid; it is set only by Restore and stays empty for new bids.
        /// </summary>
        public string _note = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
         
            

            if (!Page.IsPostBack)
            {
                // Both deposit flags start at "0"; in the restore branch Restore runs afterwards
                // and may replace them.
                is_bzj_give.Text = "0";
                is_bzj_return.Text = "0";

                //投标类型
                var dv_proj = BidParam.GetBidParamByType("bidtypes");
                projtypes.DataSource = dv_proj;
                projtypes.DataTextField = "name";
                projtypes.DataValueField = "name";
                projtypes.DataBind();

                //投标方式
                var dv_bid = BidParam.GetBidParamByType("bidmethod");
                bidmethod.DataSource = dv_bid;
                bidmethod.DataTextField = "name";
                bidmethod.DataValueField = "name";
                bidmethod.DataBind();


                lbl_city.Text = BidParam.GetBidParamString("city") ;
                lbl_projmgrcer.Text = BidParam.GetBidParamString("projmgrcer");
                lbl_stepname.Text = BidParam.GetBidParamString("stepname");
                lbl_projarea.Text = BidParam.GetBidParamString("projarea");
                lbl_bidcompany.Text = BidParam.GetBidParamString("bidcompany");

                //新建
                if (string.IsNullOrEmpty(id))
                {
                    opname.Text = UserHelper.GetDeptname;
                    opuid.Text = UserHelper.GetUserId.ToString();
                    guid.Text = Guid.NewGuid().ToString();
                    area.Text = Area.MyAreaText; 


                    // Default dates in yyyy-MM-dd: start is today, end is ten days later, and the
                    // bid date is one month later.
                    startdate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    enddate.Text = DateTime.Now.AddDays(10).ToString("yyyy-MM-dd");
                    biddate.Text= DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd");

                    ph_add.Visible = true;
                }
                else //恢复
                {
                    Restore(id); 
                    ph_edit.Visible = true;
                    ph_restore.Visible = true;
                }
            }
        }

        #region 从记录恢复到表单

        public void Restore(string id)
        {
            ORMHelper.Restore(pnl_rotate, int.Parse(id), "bid_lists", "id");
            // The note is read with its own query, apart from the panel restore; a null result
            // becomes an empty string.
            _note = (DBHelper.Instance.ExeScalar(" select note from bid_lists where id=" + id)?.ToString()) ?? "";

            // Each date box goes through FormatDt, and any "--" in the result is removed.
            biddate.Text = DtHelper.FormatDt(biddate.Text).Replace("--", "");
            startdate.Text = DtHelper.FormatDt(startdate.Text).Replace("--", "");
            enddate.Text = DtHelper.FormatDt(enddate.Text).Replace("--", "");
        }
        #endregion
    }
}
