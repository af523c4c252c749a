/*
 * Lists audited bid projects in a paged ListView, filtered by the search controls, and shows
 * counts and money totals for the filtered set. On the first request Page_Load fills the
 * dropdowns, then Page_PreRender runs Bind, which builds the query, reads all matching rows once
 * and derives every summary label from that one DataSet. The status buttons read comma-separated
 * ids from the posted hf_ids field, pass them through SafeIds, run an UPDATE or DELETE and then
 * rebind. Each postback handler also registers a startup call to the client function InitClick so
 * that it runs again after the panel refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DNHelper;
using System.Data.SqlClient;
using System.Globalization;



namespace bid.bid
{
    public partial class BidMgr : System.Web.UI.Page
    {
        public string _username = "";
        public string _uid = "0";
        /// <summary>
        /// Holds the statement built by Bind or by the status handlers, which each assign it just
        /// before executing it.
        /// </summary>
        public string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Counts bids dated from one day back to fifteen days ahead, leaving out those
                // with auditstatus -1.
                tip3.Text = DBHelper.Instance.ExeScalar(" select  count(*) from bid_lists where biddate>=GETDATE()-1 and biddate<= GETDATE()+15 and auditstatus!=-1  ").ToString();
                DataView tb = BidParam.GetBidParamByType("bidtypes");
                ddl_projtypes.DataSource = tb;
                ddl_projtypes.DataTextField = "name";
                ddl_projtypes.DataValueField = "name";
                ddl_projtypes.DataBind();

                ReportingHelper.InitYear(ddl_year);
            }
        }
       

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Runs after Page_Load, so the dropdowns that Bind reads already have items; on
            // postbacks the handlers call Bind themselves.
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }
        public void Bind()
        {
            // Only rows with auditstatus 1 are listed; each filter below appends one AND clause to
            // this base query.
            sql = " select  id,projname,bidbzjmoney,is_bzj_give,is_bzj_return,maxmoney,days,km,projtypes,biddate, isbid, stepname from dbo.bid_lists  where auditstatus=1  ";
            if (txt_id.Text!="")
            {
                int qid;
                // A non-numeric id leaves qid at 0, so the filter becomes id=0.
                int.TryParse(txt_id.Text, out qid);
                sql += " and  id=" + qid + " ";
            }
            if (txt_projname.Text != "")
            {
                // Names longer than 20 characters are cut to their first 19, and the textbox keeps
                // the cut text for later postbacks.
                if (txt_projname.Text.Length>20)
            	{
                 txt_projname.Text=txt_projname.Text.Substring(0,19);
            	}
                // Prefix match with quotes doubled, so the input abc yields like 'abc%'.
                sql += " and  projname  like '" + txt_projname.Text.Replace("'", "''") + "%' ";
            }
            int year;
            // The year filter is added only when the selected value parses as an integer; an empty
            // value means all years.
            if (ddl_year.SelectedItem.Value != "" && int.TryParse(ddl_year.SelectedItem.Value, out year))
            {
                sql += " and year(biddate)=" + year;
            }
            if (ddl_projtypes.SelectedItem.Value != "")
            {
                sql += " and projtypes='" + ddl_projtypes.SelectedItem.Value.Replace("'", "''") + "' ";
            }
            if (ddl_bzj.SelectedItem.Value != "")
            {
                sql += " and is_bzj_give='" + ddl_bzj.SelectedItem.Value.Replace("'", "''") + "' ";
            }
            if (ddl_isth.SelectedItem.Value != "")
            {
                sql += " and is_bzj_return='" + ddl_isth.SelectedItem.Value.Replace("'", "''") + "' ";
            }
            int isbid;
            if (ddl_isbid.SelectedItem.Value != "" && int.TryParse(ddl_isbid.SelectedItem.Value, out isbid))
            {
                sql += " and isbid=" + isbid;
            }
            // Newest ids come first.
            sql +=" order by id desc ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            NumberFormatInfo nfi = new CultureInfo("zh-CN", false).NumberFormat;
            // The filter TRUE sums every row; on an empty table Compute returns DBNull, whose
            // ToString is empty, so formatMoney shows 0.
            object projectmoney  =  ds.Tables[0].Compute("sum(maxmoney)", "TRUE");
            lbl_totalmoney.Text = formatMoney(nfi, projectmoney);

            projectmoney = ds.Tables[0].Compute("sum(maxmoney)", " isbid=1 ");
            lbl_bidmoney.Text = formatMoney(nfi, projectmoney);

            lbl_totalcount.Text = ds.Tables[0].Rows.Count.ToString();
            // Rows with isbid -1 count toward the total above but toward neither the bid nor the
            // waiting count.
            lbl_bidcount.Text = ds.Tables[0].Select("isbid=1").Length.ToString();
            lbl_waitbidcount.Text = ds.Tables[0].Select("isbid=0").Length.ToString();

            projectmoney = ds.Tables[0].Compute("sum(bidbzjmoney)", "");//所有保证金金额
            lbl_totalbidbzjmoney.Text = formatMoney(nfi, projectmoney);

            projectmoney = ds.Tables[0].Compute("sum(bidbzjmoney)", "is_bzj_return=1");//已退款保证金
            lbl_returnbzjmoney.Text = formatMoney(nfi, projectmoney);

            // Rows with is_bzj_return -1 fall into neither the returned nor the unreturned total.
            projectmoney = ds.Tables[0].Compute("sum(bidbzjmoney)", " is_bzj_return='0' ");//未退款保证金
            lbl_unreturnbzjmoney.Text = formatMoney(nfi, projectmoney);

            lv_lists.DataSource = ds;
            lv_lists.DataBind();
        }
        /// <summary>
        /// Scales the stored amount by 10000 and formats it as currency with no decimals, so 1.5
        /// becomes 15,000 with the zh-CN currency sign; null or empty input counts as 0.
        /// </summary>
        public string formatMoney(NumberFormatInfo nfi,object money)
        {
            if (money==null||money.ToString()=="")
            {
                money = "0";
            }
             return (double.Parse(money.ToString())*10000).ToString("c0", nfi);
        }
        /// <summary>
        /// Keeps only the parts of a comma list that parse as integers, in normalized form: " 3,
        /// x,07" becomes "3,7". When none parse it returns "0", so the IN clause still parses and
        /// matches only id 0.
        /// </summary>
        private static string SafeIds(string ids)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string part in ids.Split(','))
                {
                    int n;
                    if (int.TryParse(part.Trim(), out n))
                    {
                        list.Add(n.ToString());
                    }
                }
            }
            return list.Count == 0 ? "0" : string.Join(",", list);
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            //bind or rebind your ListView here,if neccesary
            this.DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            // The pager is set before Bind so that the ListView binds the requested page.
            Bind();
            ScriptManager.RegisterStartupScript((ListView)sender, typeof(ListView), "init", "InitClick();", true);
        }
        protected void btndelete_Click(object sender, EventArgs e)
        {
            // hf_ids comes straight from the posted form and holds the ids picked on the client.
            string id = SafeIds(Request["hf_ids"]);
            string sql = " delete from bid_lists   where id in(" + id + ")";
            DBHelper.Instance.ExeNonquery(sql);
            ScriptManager.RegisterStartupScript((LinkButton)sender, typeof(LinkButton), "init", "InitClick();", true);
            Bind();

        }
        protected void btnopenclose_Click(object sender, EventArgs e)
        {
        }
        protected void lb_solved_close_Click(object sender, EventArgs e)
        {
        }
        protected void lb_process_click(object sender, EventArgs e)
        {
          
        }
        protected void btn_bzjreturn_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)(sender);
            string id = SafeIds(Request["hf_ids"]);
            string Command = btn.CommandArgument;
            // The argument "return" sets is_bzj_return to 1; any other argument sets it to -1.
            if (Command == "return")
            {
                sql = " update bid_lists set  is_bzj_return=1    where id in(" + id + ")";
            }
            else
            {
                sql = " update bid_lists set  is_bzj_return=-1    where id in(" + id + ")";
            }
            DBHelper.Instance.ExeNonquery(sql);
            Bind();
            ScriptManager.RegisterStartupScript(btn, typeof(LinkButton), "init", "InitClick();", true);

        }
        protected void btn_bid_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)(sender);
            string id = SafeIds(Request["hf_ids"]);
            string Command = btn.CommandArgument;
            // The commands bid, unbid and unknow set isbid to 1, -1 and 0.
            if (Command == "bid")
            {
                sql = " update bid_lists set  isbid=1    where id in(" + id + ")";
            }
            if (Command == "unbid")
            {
                sql = " update bid_lists set  isbid=-1    where id in(" + id + ")";
            }
            if (Command == "unknow")
            {
                sql = " update bid_lists set  isbid=0    where id in(" + id + ")";
            }
            DBHelper.Instance.ExeNonquery(sql);
            Bind();
            ScriptManager.RegisterStartupScript(btn, typeof(LinkButton), "init", "InitClick();", true);

        }
        protected void btn_bzj_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)(sender);
            string id = SafeIds(Request["hf_ids"]);
            string Command = btn.CommandArgument;
            // The argument "given" sets is_bzj_give to 1; any other argument sets it to -1.
            if (Command == "given")
            {
                sql = " update bid_lists set  is_bzj_give=1    where id in(" + id + ")";
            }
            else
            {
                sql = " update bid_lists set  is_bzj_give=-1    where id in(" + id + ")";
            }
            DBHelper.Instance.ExeNonquery(sql);
            Bind();
            ScriptManager.RegisterStartupScript(btn, typeof(LinkButton), "init", "InitClick();", true);
        }
        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
            ScriptManager.RegisterStartupScript((Button)sender, typeof(Button), "init", "InitClick();", true);
        }
        /// <summary>
        /// Shared by the filter dropdowns; the sender is cast to DropDownList, so this handler
        /// works only when wired to one of them.
        /// </summary>
        protected void search(object sender, EventArgs e)
        {
            Bind();
            ScriptManager.RegisterStartupScript((DropDownList)sender, typeof(DropDownList), "init", "InitClick();", true);
        }
    }
}
