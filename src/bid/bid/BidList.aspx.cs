/*
 * Shows the bid_lists management grid with search filters, sorting, paging, row deletion and Excel
 * export. A request with t=del only deletes one row, when GetUserId is positive and the request is
 * a POST, and skips all binding. Otherwise the first load fills the project type and bid method
 * dropdowns from BidParam and calls Bind. Bind builds the SELECT from the search controls and the
 * sort keys in ViewState and binds the full result to lv_lists; search_Click and the DataPager's
 * page change rerun it. export_click repeats the same filters over a wider column set and hands
 * the table to ExcelHelper.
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
using System.Data.SqlClient;

namespace bid.bid
{
    public class BidList : System.Web.UI.Page
    {
        protected TextBox txt_projname;
        protected DropDownList ddl_projtypes;
        protected DropDownList ddl_bidmethod;
        protected DropDownList ddl_auditstatus;
        protected DropDownList ddl_isbid;
        protected Button search;
        protected Button btn_export;
        protected Label lbl_total;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        protected void Page_Load(object sender, EventArgs e)
        {


            if (Request["t"] == "del")
            {
                // int.Parse throws on a non-numeric id, so only a number reaches the delete
                // statement.
                if (UserHelper.GetUserId > 0 && Request.HttpMethod == "POST")
                {
                    DBHelper.Instance.ExeNonquery(" delete from bid_lists where id=" + int.Parse(Request["id"]));
                }
            }
            else
            {
               
            
                // Dropdowns and the grid bind only on first load; later postbacks keep them
                // through view state and rebind through the event handlers.
                if (!this.Page.IsPostBack)
                {
                    DataView dv = BidParam.GetBidParamByType("bidtypes");

                    ddl_projtypes.DataSource = dv;
                    // Text and value are both the name column, so the filters compare projtypes
                    // and bidmethod by name.
                    ddl_projtypes.DataTextField = "name";
                    ddl_projtypes.DataValueField = "name";

                    ddl_projtypes.DataBind();



                    dv = BidParam.GetBidParamByType("bidmethod");

                    ddl_bidmethod.DataSource = dv;
                    ddl_bidmethod.DataTextField = "name";
                    ddl_bidmethod.DataValueField = "name";

                    ddl_bidmethod.DataBind();

                    Bind();
                }
                
            }
        }


        /// <summary>
        /// Every matching row is queried without SQL paging; the DataPager pages the bound DataSet,
        /// so lbl_total shows the full match count.
        /// </summary>
        public void Bind()
        {

            string str = "    select  id,   auditstatus,  is_bzj_give,  isbid,    projtypes,  projname,        days,\r\n                     bidbzjmoney,     maxmoney,      companycer,     bidarealimit,   starttime,     biddate,\r\n                     bidmethod,  projmgrname,   projarea ,isdraft ,is_bzj_return , stepname   from    bid_lists ";


            string where = "   where 1=1  ";


            // The project name is a prefix match (text followed by %), unlike the contains search
            // in the AJAX list.
            if (txt_projname.Text != "")
                where += " and  projname  like '" + txt_projname.Text.Replace("'", "''") + "%' ";
            // An empty selected value means no filter for that dropdown; quotes are doubled to
            // stay inside the SQL literal.
            if (ddl_projtypes.SelectedItem.Value != "")
                where += " and projtypes='" + ddl_projtypes.SelectedItem.Value.Replace("'", "''") + "' ";
            if (ddl_bidmethod.SelectedItem.Value != "")
               where += " and bidmethod='" + ddl_bidmethod.SelectedItem.Value.Replace("'", "''") + "' ";
            if (ddl_auditstatus.SelectedItem.Value != "")
                where += " and auditstatus='" + ddl_auditstatus.SelectedItem.Value.Replace("'", "''") + "' ";
            if (ddl_isbid.SelectedItem.Value != "")
                where += " and isbid='" + ddl_isbid.SelectedItem.Value.Replace("'", "''") + "' ";

            string sql = str + where;
            // Sort column and direction come from ViewState and are appended as given; with no
            // sort set, the newest ids come first.
            if (this.ViewState["sort"] != null)
            {
                //特殊处理 二个字段排序 一个升序一个降序
                if (this.ViewState["sort"].ToString() == "auditstatus")
                {
                    // Only isbid takes the direction; auditstatus always sorts ascending.
                    sql += " order by  auditstatus, isbid " + this.ViewState["dir"];
                }
                else
                {
                    sql += " order by  " + this.ViewState["sort"] + " " + this.ViewState["dir"];
                }
            }
            else
            {
                sql += " order by id desc ";

            }

            // The WHERE clause, without ORDER BY, is kept in view state across postbacks.
            this.ViewState["filter"] = where;

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            lbl_total.Text = ds.Tables[0].Rows.Count.ToString();

            lv_lists.DataSource = ds;
            lv_lists.DataBind();

        }
        protected void search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// The pager's start row and page size are set first, then the data is rebound; without
        /// Bind the ListView would keep its previous rows.
        /// </summary>
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            this.Bind();


        }


        /// <summary>
        /// A draft wins over any audit status, so (0, "1") returns the draft button; otherwise 1,
        /// -1 and 0 give their labelled buttons, and any other value gives an empty string.
        /// </summary>
        public string GetStatus(object auditstatus , object isdraft)
        {
            if (isdraft.ToString() == "1")
            {
                return "<a  class='btn gotoaudit btn-sm btn-default'>存草稿</a> ";
                    
            }

            string s = auditstatus.ToString() ;
            string str = "";
            switch (s)
            {
                case "1":
                    str = " <a class='btn btn-sm red1'>√ 已同意</a> ";
                    break;

                case "-1":

                    str = "<a class='btn btn-sm black1'>× 已拒绝</a>";
                    break;

                case "0":
                    str = " <a class='btn btn-sm proc1 '>▪ 审批中</a> ";
                    break;
            }
            return str;
            
        }

        protected void export_click(object sender, EventArgs e)
        {
            //导出原则：把当前查询数据导出
            string sql0 = "   select \r\nID,\r\n\r\ncase isbid\r\nwhen '1' then '中标'\r\nelse ''\r\nend as 是否中标,\r\n\r\n\r\nprojname as 项目名称,\r\nprojtypes as 项目类型,\r\nbidbzjmoney as 投标保证金,\r\n\r\ncase is_bzj_return\r\nwhen '1' then '已退还'\r\nelse ''\r\nend as 是否退还,\r\n\r\nmaxmoney as 项目预算,\r\ndays as 项目工期,\r\nkm as 项目面积,\r\nbidmethod 评价方法,\r\nbidarealimit 投标区域限定,\r\nconvert(nvarchar(23),starttime,23) 报名开始,\r\nconvert(nvarchar(23),endtime,23) 报名结束,\r\nbidcompany 投标单位,\r\nconvert(nvarchar(23),biddate,23) 开标日期,\r\nprojarea+address 项目地址,\r\nprojmgrname 项目负责人,\r\nprojmgrcer 负责人资质,\r\ncompanycer 投标企业资质,\r\nnote 备注\r\n\r\n from bid_lists\r\n ";


            // These conditions copy Bind's and must stay in step with it; the export ignores the
            // grid's ViewState sort and always orders by id descending.
            string where = "   where 1=1  ";


            if (txt_projname.Text != "")
                where += " and  projname  like '" + txt_projname.Text.Replace("'", "''") + "%' ";
            if (ddl_projtypes.SelectedItem.Value != "")
                where += " and projtypes='" + ddl_projtypes.SelectedItem.Value.Replace("'", "''") + "' ";
            if (ddl_bidmethod.SelectedItem.Value != "")
                where += " and bidmethod='" + ddl_bidmethod.SelectedItem.Value.Replace("'", "''") + "' ";
            if (ddl_auditstatus.SelectedItem.Value != "")
                where += " and auditstatus='" + ddl_auditstatus.SelectedItem.Value.Replace("'", "''") + "' ";
            if (ddl_isbid.SelectedItem.Value != "")
                where += " and isbid='" + ddl_isbid.SelectedItem.Value.Replace("'", "''") + "' ";


            string sql = sql0 + where + " order by id desc";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // A new GUID per export keeps concurrent exports from overwriting each other; the same
            // relative path is written and then redirected to, sending the browser to the file
            // just created.
            string file = "../temp/" + Guid.NewGuid() + ".xlsx";

            ExcelHelper.TableToExcel(ds.Tables[0], file);

            Response.Redirect(file);


        }
    }
}
