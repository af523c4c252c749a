/*
 * Edits one project's award and construction fields. On first load it copies the joined
 * bid_lists/sln_lists row into the panel's TextBoxes by control ID. The update button writes the
 * values back to both tables and sends the parent window to the read-only sln_details page for the
 * same pid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace bid.bid
{
    public partial class sln_details_edit : System.Web.UI.Page
    {
        public string pid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, including the update postback, so btn_update_Click has it.
            pid = Request.QueryString["pid"];


            if (!this.Page.IsPostBack)
            {
                int projId;
                int.TryParse(pid, out projId);
                string strSql = @" select 
bidcompany,
projmgrname,
builder,
bidprice,
remainprice,
auditprice,
sstart,
send,
maintain,
checkdate,
slnnote
 from bid_lists left join sln_lists on bid_lists.id=sln_lists.pid where bid_lists.id=" + projId;

                DataSet ds = DBHelper.Instance.ExeDataSet(strSql);
                if (ds.Tables[0].Rows.Count == 0) return;
                DataRow dr = ds.Tables[0].Rows[0];
                // Each TextBox ID must name a selected column. IDs starting with 'dt_' hold dates,
                // shown as yyyy-MM-dd and left empty for the placeholder year 1900.
                foreach (Control ctl in pnl.Controls)
                {

                    if (ctl is TextBox)
                    {
                        TextBox txt = (TextBox)ctl;
                        if (txt.ID.StartsWith("dt_"))
                        {
                            string value = dr[(txt.ID.Replace("dt_", ""))].ToString();
                            if (value != "")
                            {
                                DateTime dtValue = DateTime.Parse(value);
                                if (dtValue.Year != 1900)
                                {
                                    txt.Text = dtValue.ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        else
                        {
                            txt.Text = dr[(txt.ID)].ToString();
                        }
                    }
                }

               
            }
        }


        /// <summary>
        /// Blank numbers are sent as '0' and blank dates as '1900-1-1', the placeholder that the
        /// loading code turns back into an empty box. All values go to the query as parameters.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {
            SqlParameter[] paras ={
                                      new SqlParameter("@pid",pid),
                                      new SqlParameter("@bidcompany",this.bidcompany.Text),
                                      new SqlParameter("@projmgrname",this.projmgrname.Text),
                                      new SqlParameter("@builder",this.builder.Text),
                                      new SqlParameter("@bidprice",this.bidprice.Text==""?"0":this.bidprice.Text),
                                           new SqlParameter("@remainprice",this.remainprice.Text==""?"0":this.remainprice.Text),
                                                new SqlParameter("@auditprice",this.auditprice.Text==""?"0":this.auditprice.Text),
                                                     new SqlParameter("@sstart",this.dt_sstart.Text==""?"1900-1-1":this.dt_sstart.Text),
                                                          new SqlParameter("@send",this.dt_send.Text==""?"1900-1-1":this.dt_send.Text),
                                                            new SqlParameter("@checkdate",this.dt_checkdate.Text==""?"1900-1-1":this.dt_checkdate.Text),
                                                                 new SqlParameter("@maintain",this.maintain.Text==""?"0":this.maintain.Text),     new SqlParameter("@slnnote",this.slnnote.Text)         
                                  
                                  };

            // The insert runs first so that a project without an sln_lists row gets one; otherwise
            // the sln_lists update would match no row. Company and manager are written to
            // bid_lists, and the rest to sln_lists.
            string strSql = @"
if(not exists(select * from sln_lists where pid=@pid ))
begin
insert into  sln_lists(pid) values (@pid)
end

update bid_lists set bidcompany=@bidcompany, projmgrname=@projmgrname where id=@pid;
update sln_lists set builder=@builder, bidprice=@bidprice, remainprice=@remainprice,
auditprice=@auditprice,sstart=@sstart,send=@send,checkdate=@checkdate,maintain=@maintain,slnnote=@slnnote where pid=@pid


";

            DBHelper.Instance.ExeNonquery(strSql, paras);
            // Navigates the containing window, not this page, to the details view so that it shows
            // the saved values.
            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details.aspx?pid=" + pid + "';</script>");
        }


       


    }
}
