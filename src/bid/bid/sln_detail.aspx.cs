/*
 * Read-only detail view of one project. On first load it reads the v_sln row whose bid equals the
 * pid query value. Each Label directly inside pnl1 gets the column named like its ClientID, and
 * dt_-prefixed labels get the unprefixed column shown as a date. Eight public flags are set from
 * the same row for the markup. If no row matches, the labels stay empty and the flags stay false.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq.Expressions;
using System.Data.SqlClient;


namespace bid.bid
{
    public class sln_detail : System.Web.UI.Page
    {
        protected Panel pnl1;
        protected Label projname;
        protected Label projtypes;
        protected Label bidcompany;
        protected Label pcontactname;
        protected Label pcontacttel;
        protected Label budget;
        protected Label days;
        protected Label km;
        protected Label city;
        protected Label address;
        protected Label mycompany;
        protected Label projmgr;
        protected Label realmgr;
        protected Label realprice;
        protected Label receivemoney;
        protected Label remainmoney;
        protected Label dt_sstart;
        protected Label dt_send;
        protected Label sdays;
        protected Label dt_checkdate;
        protected Label maintain;
        protected Label auditprice;

        protected void Page_Load(object sender, EventArgs e)
        {
            // pid is read on every request, including postbacks, and goes into the query as a
            // parameter.
            pid = Request.QueryString["pid"];
            if (!this.Page.IsPostBack)
            {
                string sql = " select  * from v_sln where bid=@pid";

                System.Data.DataSet ds =DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });

                if (ds.Tables[0].Rows.Count > 0)
                {
                    var r = ds.Tables[0].Rows[0];


                    // Only direct children of pnl1 are visited. A Label whose ClientID has no
                    // matching column makes the DataRow indexer throw.
                    foreach (Control ctl in pnl1.Controls)
                    {
                        if (ctl is Label)
                        {
                            // For example, the label dt_sstart reads column sstart.
                            if (ctl.ClientID.StartsWith("dt_"))
                            {
                                string value = r[ctl.ClientID.Replace("dt_","")].ToString();
                                if (value != "")
                                {
                                    DateTime date = DateTime.Parse(value);

                                    // Dates in year 1900 are left blank; sln_detail_edit stores
                                    // 1900-1-1 when a date is left empty, so that value shows as
                                    // nothing here.
                                    if (date.Year!=1900)
                                        ((Label)ctl).Text =date.ToString("yyyy-MM-dd");
                                }
                                
                            }
                            else
                            {
                                ((Label)ctl).Text = r[ctl.ClientID].ToString();
                            }
                        }
                    }

                    // Each flag is true only when the column's text is exactly "1"; "0" or DBNull
                    // gives false.
                    is_bid_doc_get = r["is_bid_doc_get"].ToString() == "1" ? true : false;
                    is_agree_money_return = r["is_agree_money_return"].ToString() == "1" ? true : false;
                    is_bid_edoc_get = r["is_bid_edoc_get"].ToString() == "1" ? true : false;

                    is_contract_get = r["is_contract_get"].ToString() == "1" ? true : false;
                    is_jgpic_get = r["is_jgpic_get"].ToString() == "1" ? true : false;
                    is_jgdoc_get = r["is_jgdoc_get"].ToString() == "1" ? true : false;
                    is_jgmoney_finished = r["is_jgmoney_finished"].ToString() == "1" ? true : false;
                    is_audit_doc_get = r["is_audit_doc_get"].ToString() == "1" ? true : false;
                }
            }
        }



        /// <summary>
        /// These are public so the .aspx markup can read them; they stay false when no row was
        /// found or on postback.
        /// </summary>
        public bool is_bid_doc_get = false;
        public bool is_agree_money_return = false;
        public bool is_bid_edoc_get=false;

        public bool is_contract_get = false;
        public bool is_jgpic_get = false;
        public bool is_jgdoc_get = false;
        public bool is_jgmoney_finished = false;
        public bool is_audit_doc_get = false;

        public string pid = "0";
    }
}
