/*
 * Lists schedules from v_sln, each joined to its most recent sln_logs entry. The list can be
 * filtered by name, manager, and a per2 range taken from two text boxes. Bind builds the query
 * from the current controls on every call, and search, paging and the status list all just call it
 * again.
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
    public partial class Timeline : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
               Bind();
            
              
            }
        }


        public void  Bind()
        {
            // The inner join on MAX(id) grouped by slnid keeps only the newest log row per
            // schedule. The left join keeps schedules that have no log, and their per2 and note
            // are null.
            string sql = "  "+
" \r\n"+
"SELECT v_sln.id\r\n"+
"      ,[projname]\r\n"+
"      ,[projmgrname]\r\n"+
"      ,[sstart]\r\n"+
"      ,[send]\r\n"+
"      ,[sdays]\r\n"+
"      ,[days]\r\n"+
"      ,[bidprice]\r\n"+
"      ,[remainprice]\r\n"+
"      ,[status]\r\n"+
"      ,[per2],\r\n"+
"      note\r\n"+
"  FROM  v_sln   \r\n"+
"\r\n"+
"\r\nleft join ( \r\n"+
"select  *  from sln_logs\r\n"+
" inner join (  select MAX(id) as mid from sln_logs group by slnid )  A\r\n"+
" on sln_logs.id=A.mid ) B\r\n"+
" \r\n"+
"  ON v_sln.id=B.slnid\r\n"+
"\r\n"+
"where 1=1\r\n\r\n";
            if (txt_projname.Text!="")
            {
                sql += " and projname like '%"+txt_projname.Text.Replace("'", "''")+"%'";
            }
            if (txt_projmgrname.Text != "")
            {
                sql += " and projmgrname like '%" + txt_projmgrname.Text.Replace("'", "''") + "%'";
            }
            // Each bound applies only if its text parses as a decimal, and both bounds are
            // inclusive, so entering 30 and 80 adds ' and per2>=30 and per2<=80'. A null per2
            // matches neither comparison, so setting either bound hides schedules that have no
            // log.
            decimal per1;
            if (txt_per1.Text != "" && decimal.TryParse(txt_per1.Text, out per1))
            {
                sql += " and per2>=" + per1.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            decimal per2;
            if (txt_per2.Text != "" && decimal.TryParse(txt_per2.Text, out per2))
            {
                sql += " and per2<=" + per2.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            sql += "    order by v_sln.id desc " ;


           DataSet ds=DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataSource = ds;
            lv_lists.DataBind();
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }
      
        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }
        protected void ddl_status_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
