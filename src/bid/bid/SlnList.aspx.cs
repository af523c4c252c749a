/*
 * Lists awarded projects (isbid=1) from bid_lists with their sln_lists record, filtered by the
 * search controls, and can export the same rows to Excel. Bind and rpt_export_Click each append
 * GetFilter to their own select, so the grid and the export share one set of conditions and one
 * ordering. Filter controls are filled once on first load. Filter changes, search and paging all
 * call Bind, which re-runs the query.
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
    public partial class SlnList : System.Web.UI.Page
    {
        /// <summary>
        /// The controls are built only on first load, and on postback they keep their state. Each
        /// checkbox value is a status column name that GetFilter writes into the query. Project
        /// types use the name as both text and value.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.rbl_price.SelectedIndex = 0;
               DataView dv= BidParam.GetBidParamByType("bidtypes");
               ddl_projtypes.DataSource = dv;
               ddl_projtypes.DataTextField = "name";
               ddl_projtypes.DataValueField = "name";
               ddl_projtypes.DataBind();

               cbl_types.Items.Add(new ListItem("通知书", "is_bid_doc_get"));
               cbl_types.Items.Add(new ListItem("保证金", "is_bzj_return"));

               cbl_types.Items.Add(new ListItem("保证金", "is_agree_money_return"));
               cbl_types.Items.Add(new ListItem("电子版", "is_bid_edoc_get"));

               cbl_types.Items.Add(new ListItem("施工合同", "is_contract_get"));
               cbl_types.Items.Add(new ListItem("竣工图", "is_jgpic_get"));

               cbl_types.Items.Add(new ListItem("竣工资料", "is_jgdoc_get"));
               cbl_types.Items.Add(new ListItem("竣工结算", "is_jgmoney_finished"));
               cbl_types.Items.Add(new ListItem("审计报告", "is_audit_doc_get"));

                Bind();
            
            }
        }

        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {


        }

        /// <summary>
        /// Sets the new page window without binding. Bind then reloads all rows, and the pager
        /// shows its slice of them.
        /// </summary>
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        public void Bind()
        {
            string sql = @"
select id,projname, projmgrname,builder,bidcompany,bidprice,remainprice,auditprice,
is_bid_doc_get,
is_bzj_return,
is_agree_money_return,
is_bid_edoc_get,
is_contract_get,
is_jgpic_get,
is_jgdoc_get,
is_jgmoney_finished,
is_audit_doc_get 


 from bid_lists  left join sln_lists on bid_lists.id=sln_lists.pid where isbid=1

";
          
            sql += GetFilter();
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataSource = ds;
            lv_lists.DataBind();

        }

        /// <summary>
        /// Only the text '1' gives the image. A 0 or a DBNull, whose ToString is empty, gives empty
        /// text.
        /// </summary>
        public string GetStatus(object i)
        {
            string st = i.ToString();
            if (st == "1")
            {
                return "<img src=images/1.gif>";
            }
            else
                return "";
        }
        


       


       
        protected void postback_Click(object sender, EventArgs e)
        {
            Bind();
        }
      

        protected void ddl_projtypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
        protected void ddl_price_SelectedIndexChanged(object sender, EventArgs e)
        {

            Bind();
        }

        /// <summary>
        /// Each non-empty control adds one ' and ...' condition. Text boxes match by substring,
        /// with single quotes doubled. The result always ends with ' order by id desc ', so it must
        /// be appended after the WHERE clause, with nothing after it.
        /// </summary>
        public string GetFilter()
        {

            string select = "";
            if (ddl_projtypes.SelectedItem.Value != "")
            {
                select += " and projtypes='" + ddl_projtypes.SelectedItem.Value.Replace("'", "''") + "'";
            }

            if (txt_projname.Text != "")
            {
                select += " and projname like '%" + txt_projname.Text.Replace("'", "''") + "%' ";

            }

            if (txt_projmgrname.Text != "")
            {
                select += " and projmgrname like '%" + txt_projmgrname.Text.Replace("'", "''") + "%' ";
            }
            if (txt_builder.Text != "")
            {
                select += " and builder like '%" + txt_builder.Text.Replace("'", "''") + "%' ";
            }
            if (txt_bicompany.Text != "")
            {
                select += " and bidcompany like '%" + txt_bicompany.Text.Replace("'", "''") + "%' ";
            }

            // The value is expected as 'min-max', so '100-500' adds ' and remainprice>=100  and
            // remainprice<=500'. Both sides are parsed and printed in the invariant culture. If
            // either side fails to parse, no price condition is added.
            if (rbl_price.SelectedItem.Value != "")
            {

                string priceRange = rbl_price.SelectedItem.Value;


                string price1 = priceRange.Split('-')[0];
                string price2 = priceRange.Split('-')[1];
                decimal minPrice;
                decimal maxPrice;
                if (decimal.TryParse(price1.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out minPrice)
                    && decimal.TryParse(price2.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out maxPrice))
                {
                    select += " and remainprice>=" + minPrice.ToString(System.Globalization.CultureInfo.InvariantCulture) + "  and remainprice<=" + maxPrice.ToString(System.Globalization.CultureInfo.InvariantCulture) + "";
                }

            }

            int cnt = 0;
            foreach (ListItem item in cbl_types.Items)
            {
                if (item.Selected)
                {
                    cnt++;
                }
            }

            // Ticked statuses combine with AND, so a row needs every one of them equal to 1.
            // Ticking two gives ' and (1=1   and is_bzj_return=1   and is_contract_get=1  ) ',
            // where 1=1 lets each column start with ' and '.
            if (cnt > 0)
            {
                select += " and (1=1 ";
                foreach (ListItem item in cbl_types.Items)
                {
                    if (item.Selected)
                    {
                        string v = item.Value;
                        select += "  and " + v + "=1 ";
                    }
                }
                select += " ) ";
            }




            select += " order by id desc ";
            return select;
        }
    


        /// <summary>
        /// Uses the same join and GetFilter as Bind, but gives the columns display aliases and
        /// turns each flag into a check mark or empty text. The first table is saved as an .xlsx
        /// under ../temp, named by a new GUID so each export gets its own file. The browser is then
        /// redirected to that file.
        /// </summary>
        protected void rpt_export_Click(object sender, EventArgs e)
        {
            string sql = @"
select id,projname 项目名称, projmgrname 项目负责人,builder 建造师,bidcompany 中标工程,bidprice 中标金额,
remainprice 余款,auditprice 审计,

case is_bid_doc_get when 1  then '√' else '' end as 中标通知书 ,
case is_bzj_return when 1  then '√' else '' end as 投标保证金 ,


case is_agree_money_return when 1  then '√' else '' end as 履约保证金 ,
case is_bid_edoc_get when 1  then '√' else '' end as 投标电子版 ,

case is_contract_get when 1  then '√' else '' end as 施工合同 ,
case is_jgpic_get when 1  then '√' else '' end as 竣工图 ,

 case is_jgdoc_get when 1  then '√' else '' end as 竣工资料 ,
case is_jgmoney_finished when 1  then '√' else '' end as 竣工结算 ,
case is_audit_doc_get when 1  then '√' else '' end as 审计价 


 from bid_lists  left join sln_lists on bid_lists.id=sln_lists.pid where isbid=1

";

            sql += GetFilter();
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            string filename = "../temp/" + Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], filename);
            Response.Redirect(filename);

        }
    }
}
