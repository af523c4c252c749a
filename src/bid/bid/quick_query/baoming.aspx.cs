/*
 * Shows bid records whose date falls between one day ago and fifteen days ahead. The "t" query
 * value picks the date: registration start for "baoming" and bid opening for "bid". Rejected
 * records (auditstatus -1) are excluded, and any other t value shows neither section and binds
 * nothing.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace bid.bid.quick_query
{
    public partial class baoming : System.Web.UI.Page
    {
        protected HtmlGenericControl div_baoming;
        protected HtmlGenericControl div_bid;
        protected ListView lv_lists;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["t"] == "baoming")
            {
                div_baoming.Visible = true;
           

                  // Both queries alias their date as dt so that one ListView template serves
                  // either mode. GETDATE()-1 subtracts one day from the current time.
                  string sql = @" select id,starttime as dt,projname,bidbzjmoney,days,maxmoney,projmgrname from bid_lists where starttime>=GETDATE()-1 and starttime<= GETDATE()+15 and auditstatus!=-1  order by starttime asc";


                  DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                  lv_lists.DataSource = ds;
                  lv_lists.DataBind();

            }


            if (Request.QueryString["t"] == "bid")
            {
                div_bid.Visible = true;

                 string   sql = @" select id,biddate as dt,projname,bidbzjmoney,days,maxmoney,projmgrname from bid_lists where biddate>=GETDATE()-1 and biddate<= GETDATE()+15 and auditstatus!=-1  order by biddate asc ";
          

                  DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                  lv_lists.DataSource = ds;
                  lv_lists.DataBind();

            }


       
          




        }
    }
}
