/*
 * Prepares the contract form. On first load it renders radio buttons for contract type, contract
 * nature and payment status from BidParam. A missing or empty id means a new contract: it gets a
 * fresh guid, the user's area value, id and name, today as the sign date, and the add placeholder.
 * Otherwise Restore fills the panel, and the restore and edit placeholders are shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace bid.bid
{
    public partial class contract_new : System.Web.UI.Page
    {
        public string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];

            if (!Page.IsPostBack)
            {
                //合同类型
                var dv_proj = BidParam.GetBidParamByType("contract_types");
                foreach (DataRowView d in dv_proj)
                {
                    var a = d["name"].ToString();
                    // Each parameter name becomes both the title and the value of a radio input in
                    // group contract_types2; the text is appended, so the literal holds one input
                    // per row.
                    lt_contract_types2.Text += "<input type=radio lay-skin=primary name=contract_types2  title=\"" + a + "\"  value=\"" + a + "\"/> ";
                }

                //合同性质

                var dv_prop = BidParam.GetBidParamByType("contract_prop");
                foreach (DataRowView d in dv_prop)
                {
                    var a = d["name"].ToString();
                    lt_contract_prop2.Text += "<input type=radio lay-skin=primary name=contract_prop2  title=\"" + a + "\"  value=\"" + a + "\"/> ";
                }

                //付款状态
                var dv_paystatus = BidParam.GetBidParamByType("paystatus");
                foreach (DataRowView d in dv_paystatus)
                {
                    var a = d["name"].ToString();
                    lt_paystatus2.Text += "<input type=radio lay-skin=primary name=paystatus2  title=\"" + a + "\"  value=\"" + a + "\"/> ";
                }




                //新建
                if (string.IsNullOrEmpty(id))
                {
                    guid.Text = Guid.NewGuid().ToString();
                    // Stores the area value here, while the bid form stores the area text.
                    area.Text = Area.MyAreaValue;
                    ph_add.Visible = true;
                    opuid.Text = UserHelper.GetUserId.ToString();
                    opname.Text = UserHelper.GetUserName; 
                    sign_date.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                }
                else //恢复
                {
                    Restore(id);
                    ph_restore.Visible = true;
                    ph_edit.Visible = true;
                }
            }
        }

        #region 从记录恢复到表单

        public void Restore(string id)
        {
            ORMHelper.Restore(pnl, int.Parse(id), "sln_contract", "id");
            // sign_date is reformatted with any "--" removed; the other fields stay as Restore set
            // them.
            sign_date.Text = DtHelper.FormatDt(sign_date.Text).Replace("--", "");
        }
        #endregion
    }
}
