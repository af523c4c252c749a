/*
 * Shows a filterable, sortable, paged list of bid records and exports the same filtered set to an
 * Excel file. Page_Load fills the project-type and bid-method dropdowns and binds the list once.
 * Search, paging and header sorting all call Bind again, which rebuilds the SQL from the current
 * inputs. Sort column and direction are kept in ViewState so they survive postbacks, and a column
 * name reaches ORDER BY only if it appears in SortColumns. export_click repeats the same filter
 * rules without sorting.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    /// <summary>
    /// Projlist 的摘要说明
    /// </summary>
    public partial class Projlist : System.Web.UI.Page
    {
        protected TextBox txt_projname;
        protected DropDownList ddl_projtypes;
        protected DropDownList ddl_bidmethod;
        protected DropDownList ddl_auditstatus;
        protected DropDownList ddl_isbid;
        protected Button search;
        protected Button btn_export;
        protected TextBox txt_starttime1;
        protected TextBox txt_starttime2;
        protected TextBox txt_biddate1;
        protected TextBox txt_biddate2;
        protected TextBox txt_projmgrname;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                // The type and method dropdowns use the parameter name as both text and value, and
                // Bind compares that value directly with the projtypes and bidmethod columns.
                DataView dv = BidParam.GetBidParamByType("bidtypes");
                ddl_projtypes.DataSource = dv;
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


        public void ListView_Sorting(Object sender, ListViewSortEventArgs e)
        {

            // 设置排序方式  
            string SelectSort;
            // The chosen column is remembered for Bind, which checks it against SortColumns. Every
            // header icon is then reset to neutral so that only the clicked column shows a
            // direction.
            ViewState["sort"] = SelectSort = e.SortExpression;

            //初始状态

            ((LinkButton)lv_lists.FindControl("lb_id")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_auditstatus")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_projname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_days")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_maxmoney")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_bidbzjmoney")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_is_bzj_return")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_bidarealimit")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_starttime")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_biddate")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_bidmethod")).CssClass = "glyphicon glyphicon-sort";

            ((LinkButton)lv_lists.FindControl("lb_projmgrname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_isbid")).CssClass = "glyphicon glyphicon-sort";

            // "lb_" plus the sort expression must name an existing header LinkButton; otherwise
            // lbsort is null and setting CssClass throws.
            LinkButton lbsort = lv_lists.FindControl("lb_" + SelectSort) as LinkButton;
            // One direction flag is shared by all columns. A stored "asc" flips to "desc", and
            // anything else, including no value yet, flips to "asc", so switching to a new column
            // continues from the previous column's state.
            if (ViewState["dir"] + "" == "asc")
            {
                lbsort.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                ViewState["dir"] = "desc";
            }
            else
            {
                lbsort.CssClass = "glyphicon glyphicon-sort-by-attributes";
                ViewState["dir"] = "asc";
            }
            Bind();
        }



       public void Bind()
        {

            string sql = @"    select  id,   auditstatus,  is_bzj_give,  isbid,    projtypes,  projname,        days,
                     bidbzjmoney,     maxmoney,      companycer,     bidarealimit,   starttime,     biddate,
                     bidmethod,  projmgrname,   projarea ,isdraft ,is_bzj_return    from    bid_lists ";


            // Starting with "where 1=1" lets each optional condition be appended as " and ..."
            // without tracking which one comes first.
            string filter = "   where 1=1  ";


            if (txt_projname.Text != "")
            {
                // Project name is a prefix match (text%), while the manager name further down is a
                // substring match (%text%).
                filter += " and  projname  like '" + txt_projname.Text.Replace("'", "''") + "%' ";
            }



            // Each dropdown adds a condition only when its selected value is non-empty; an empty
            // value means no filter on that column.
            if (ddl_projtypes.SelectedItem.Value != "")
            {
                filter += " and projtypes='" + ddl_projtypes.SelectedItem.Value.Replace("'", "''") + "' ";
            }



            if (ddl_bidmethod.SelectedItem.Value != "")
            {
                filter += " and bidmethod='" + ddl_bidmethod.SelectedItem.Value.Replace("'", "''") + "' ";
            }



            if (ddl_auditstatus.SelectedItem.Value != "")
            {
                filter += " and auditstatus='" + ddl_auditstatus.SelectedItem.Value.Replace("'", "''") + "' ";
            }




            if (ddl_isbid.SelectedItem.Value != "")
            {
                filter += " and isbid='" + ddl_isbid.SelectedItem.Value.Replace("'", "''") + "' ";
            }


            if (txt_starttime1.Text != "")
            {
                filter += " and starttime>='" + txt_starttime1.Text.Replace("'", "''") + "' ";

            }

            if (txt_starttime2.Text != "")
            {
                // The upper date bound excludes the next day: day D becomes starttime < D+1 at
                // midnight, so records at any time on D are kept. DateTime.Parse throws on text it
                // cannot read, and the resulting date is written in the current culture's format.
                filter += " and starttime<'" + DateTime.Parse(txt_starttime2.Text).AddDays(1) + "' ";

            }




            if (txt_biddate1.Text != "")
            {
                filter += " and biddate>='" + txt_biddate1.Text.Replace("'", "''") + "' ";

            }

            if (txt_biddate2.Text != "")
            {
                filter += " and biddate<'" + DateTime.Parse(txt_biddate2.Text).AddDays(1) + "' ";

            }


            if (txt_projmgrname.Text != "")
            {
                filter += " and projmgrname like '%" + txt_projmgrname.Text.Replace("'", "''") + "%'";

            }



            sql += filter;



            // Only whitelisted names reach ORDER BY. Without a valid sort, the newest id comes
            // first.
            if (ViewState["sort"] != null && Array.IndexOf(SortColumns, ViewState["sort"].ToString()) >= 0)
            {
                if (ViewState["sort"].ToString() == "auditstatus")
                {
                    // Sorting by auditstatus orders by auditstatus ascending and then by isbid,
                    // and the stored direction applies only to isbid.
                    sql += " order by  auditstatus, isbid " + ViewState["dir"];

                }
                else
                {

                    sql += " order by  " + ViewState["sort"] + " " + ViewState["dir"];

                }
            }
            else
            {
                sql += " order by id desc ";
            }

            ViewState["filter"] = filter;

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            lv_lists.DataSource = ds;
            lv_lists.DataBind();
 
        }

        /// <summary>
        /// These are the same thirteen names whose lb_ header icons ListView_Sorting resets. A new
        /// sortable column needs an entry here and a reset line there.
        /// </summary>
        private static readonly string[] SortColumns =
        {
            "id", "auditstatus", "projname", "days", "maxmoney", "bidbzjmoney", "is_bzj_return",
            "bidarealimit", "starttime", "biddate", "bidmethod", "projmgrname", "isbid"
        };

        protected void search_Click(object sender, EventArgs e)
        {
            Bind();
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();


        }

        /// <summary>
        /// Draft status takes precedence: isdraft "1" shows the draft label whatever auditstatus
        /// holds. Otherwise 1 means agreed, -1 rejected and 0 in approval, and any other value,
        /// including a database null, gives an empty string.
        /// </summary>
        public string GetStatus(object auditstatus, object isdraft)
        {
            if (isdraft.ToString() == "1")
            {
                return "<span class='label label-default'>存草稿</span> ";
            }

            string status = auditstatus.ToString();
            string showhtml = "";

            switch (status)
            { 
                case "1":
                   showhtml =" <span class='label label-success'>已同意</span> ";
                    break;
                case "-1":
                   showhtml="<span class='label label-danger'>已拒绝</span>";
                    break;
                case "0":
                    showhtml = " <span class='label label-info'>审批中</span> ";
                    break;
            
            
            
            
            }
        
           return showhtml;
        
        }







        #region 导出
        protected void export_click(object sender, EventArgs e)
        {


            // The column aliases become the spreadsheet headers. isbid '1' and is_bzj_return '1'
            // become text labels and other values become blanks, and date columns use style 23
            // (yyyy-mm-dd).
            string sql = @"   select 
ID,

case isbid
when '1' then '中标'
else ''
end as 是否中标,


projname as 项目名称,
projtypes as 项目类型,
bidbzjmoney as 投标保证金,

case is_bzj_return
when '1' then '已退还'
else ''
end as 是否退还,

maxmoney as 项目预算,
days as 项目工期,
km as 项目面积,
bidmethod 评价方法,
bidarealimit 投标区域限定,
convert(nvarchar(23),starttime,23) 报名开始,
convert(nvarchar(23),endtime,23) 报名结束,
bidcompany 投标单位,
convert(nvarchar(23),biddate,23) 开标日期,
projarea+address 项目地址,
projmgrname 项目负责人,
projmgrcer 负责人资质,
companycer 投标企业资质,
note 备注

 from bid_lists
 ";

            // These are the same filter rules as in Bind, but without sort state. A change to one
            // must be made in both for the export to match the list.
            string filter = "   where 1=1  ";


            if (txt_projname.Text != "")
            {
                filter += " and  projname  like '" + txt_projname.Text.Replace("'", "''") + "%' ";
            }



            if (ddl_projtypes.SelectedItem.Value != "")
            {
                filter += " and projtypes='" + ddl_projtypes.SelectedItem.Value.Replace("'", "''") + "' ";
            }



            if (ddl_bidmethod.SelectedItem.Value != "")
            {
                filter += " and bidmethod='" + ddl_bidmethod.SelectedItem.Value.Replace("'", "''") + "' ";
            }



            if (ddl_auditstatus.SelectedItem.Value != "")
            {
                filter += " and auditstatus='" + ddl_auditstatus.SelectedItem.Value.Replace("'", "''") + "' ";
            }




            if (ddl_isbid.SelectedItem.Value != "")
            {
                filter += " and isbid='" + ddl_isbid.SelectedItem.Value.Replace("'", "''") + "' ";
            }


            if (txt_starttime1.Text != "")
            {
                filter += " and starttime>='" + txt_starttime1.Text.Replace("'", "''") + "' ";

            }

            if (txt_starttime2.Text != "")
            {
                filter += " and starttime<'" + DateTime.Parse(txt_starttime2.Text).AddDays(1) + "' ";

            }




            if (txt_biddate1.Text != "")
            {
                filter += " and biddate>='" + txt_biddate1.Text.Replace("'", "''") + "' ";

            }

            if (txt_biddate2.Text != "")
            {
                filter += " and biddate<'" + DateTime.Parse(txt_biddate2.Text).AddDays(1) + "' ";

            }


            if (txt_projmgrname.Text != "")
            {
                filter += " and projmgrname like '%" + txt_projmgrname.Text.Replace("'", "''") + "%'";

            }



            sql += filter + " order by id desc";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // A GUID file name keeps concurrent exports from overwriting each other, and the
            // browser is then redirected to the written file in the temp folder.
            string fileName = "../temp/" + Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], fileName);
            Response.Redirect(fileName);



        }

        #endregion




    }
}
