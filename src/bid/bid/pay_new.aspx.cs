/*
 * Prepares the payment form. It renders payment-stage radio buttons from the paytype parameters.
 * Without an id it seeds a new payment with a guid, the user's area, id and name, and today's pay
 * date. With an id it restores the existing sln_pay row. The placeholders shown follow the same
 * branch.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace bid.bid
{
    public partial class pay_new : System.Web.UI.Page
    {
        public string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];

            if (!Page.IsPostBack)
            {
                //付款阶段
                var payTypes = BidParam.GetBidParamByType("paytype");
                foreach (DataRowView d in payTypes)
                {
                    var name = d["name"].ToString();
                    // Each stage name becomes both the title and the value of a radio in group
                    // paypurpose2.
                    lt_paypurpose2.Text += "<input type=radio lay-skin=primary name=paypurpose2  title=\"" + name + "\"  value=\"" + name + "\"/> ";
                }

                //新建
                if (string.IsNullOrEmpty(id))
                {
                    guid.Text = Guid.NewGuid().ToString();
                    area.Text = Area.MyAreaValue;
                    ph_add.Visible = true;
                    opuid.Text = UserHelper.GetUserId.ToString();
                    opname.Text = UserHelper.GetUserName;
                    paydate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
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
            ORMHelper.Restore(pnl, int.Parse(id), "sln_pay", "id");
            // Unlike the contract form, the FormatDt result is used as it is, without removing
            // "--".
            paydate.Text = DtHelper.FormatDt(paydate.Text); 
        }
        #endregion
    }
}
