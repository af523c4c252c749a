/*
 * Shows one project's bid and construction record read-only, selected by the pid query parameter.
 * On first load it reads the bid_lists row joined to sln_lists and copies columns into the Labels
 * of two panels by control name. It then fills the note box, sets the public status flags, and
 * reformats the three money labels. Nothing is loaded on postback.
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
namespace bid.bid
{
    public partial class sln_details : System.Web.UI.Page
    {

        /// <summary>
        /// Replaced by the raw query-string value on every request, so it is null when the
        /// parameter is absent.
        /// </summary>
        public string pid = "0";

       /// <summary>
       /// The status flags are taken from the matching columns. They are set only on first load, so
       /// they stay false on postback or when no row is found.
       /// </summary>
       public bool is_bid_doc_get = false;
     
      public  bool is_bzj_return = false;

       public bool is_agree_money_return = false;
      public  bool is_bid_edoc_get = false;

       public bool is_contract_get = false;
       public bool is_jgpic_get = false;

     public   bool is_jgdoc_get = false;
     public bool  is_jgmoney_finished = false;
     public bool  is_audit_doc_get = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
          
            if (!this.Page.IsPostBack)
            {
                int projId;
                // A missing or non-numeric pid leaves projId at 0.
                int.TryParse(pid, out projId);
                string strSql = " select  * from bid_lists left join sln_lists on bid_lists.id=sln_lists.pid where bid_lists.id=" + projId;

                DataSet ds = DBHelper.Instance.ExeDataSet(strSql);
                if (ds.Tables[0].Rows.Count == 0) return;
                DataRow dr = ds.Tables[0].Rows[0];
                // Each Label's ClientID must equal a column of the joined row, or the indexer
                // throws. A 'dt_' prefix names a date column, which is shown as yyyy-MM-dd and
                // left empty when its year is 1900, the value sln_details_edit stores for a blank
                // date.
                foreach (Control ctl in pnl1.Controls)
                {
                     
                    if (ctl is Label)
                    {
                        if (ctl.ClientID.StartsWith("dt_"))
                        {
                            string value = dr[(ctl.ClientID.Replace("dt_",""))].ToString();
                            if (value != "")
                            {
                                DateTime dtValue = DateTime.Parse(value);
                                if (dtValue.Year != 1900)
                                {
                                    ((Label)ctl).Text = dtValue.ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        else
                        {
                            ((Label)ctl).Text = dr[(ctl.ClientID)].ToString();
                        }
                    }
                }

                // Applies the same mapping as for pnl1, this time to the bid panel's labels.
                foreach (Control ctl in pnl_bid.Controls)
                {
                    
                    if (ctl is Label)
                    {
                        if (ctl.ClientID.StartsWith("dt_"))
                        {
                            string value =dr[(ctl.ClientID.Replace("dt_", ""))].ToString();
                            if (value != "")
                            {
                                DateTime dtValue = DateTime.Parse(value);
                                if (dtValue.Year != 1900)
                                {
                                    ((Label)ctl).Text = dtValue.ToString("yyyy-MM-dd");
                                }
                            }
                           

                        }
                        else
                        {
                            ((Label)ctl).Text = dr[(ctl.ClientID)].ToString();
                        }
                    }
                }

                this.txt_slnnote.Text = dr["slnnote"].ToString();



              // Only a stored 1 gives true. A DBNull from a missing sln_lists row reads as an
              // empty string and gives false.
              this.  is_bid_doc_get = dr["is_bid_doc_get"].ToString() == "1" ? true : false;

               this. is_bzj_return = dr["is_bzj_return"].ToString() == "1" ? true : false;

                this.is_agree_money_return = dr["is_agree_money_return"].ToString() == "1" ? true : false;
               this. is_bid_edoc_get = dr["is_bid_edoc_get"].ToString() == "1" ? true : false;

              this. is_contract_get = dr["is_contract_get"].ToString() == "1" ? true : false;
               this. is_jgpic_get = dr["is_jgpic_get"].ToString() == "1" ? true : false;

              this.  is_jgdoc_get = dr["is_jgdoc_get"].ToString() == "1" ? true : false;
              this. is_jgmoney_finished = dr["is_jgmoney_finished"].ToString() == "1" ? true : false;
              this. is_audit_doc_get = dr["is_audit_doc_get"].ToString() == "1" ? true : false;


              // These labels already hold the raw values copied in the pnl_bid loop, so this
              // formatting must run after it.
              this.bidprice.Text = PayHelper.FormatMoney(this.bidprice.Text, true);
              this.remainprice.Text = PayHelper.FormatMoney(this.remainprice.Text, true);
              this.auditprice.Text = PayHelper.FormatMoney(this.auditprice.Text, true);
            }
        }
    }
}
