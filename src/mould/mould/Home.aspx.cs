/*
 * Dashboard page for the signed-in user. It shows name, department, area and an avatar taken from
 * a cookie, four counts from bid_lists with a percentage computed from two of them, and a list of
 * bids whose date falls within the next 15 days. Everything, including the queries, runs only when
 * UserHelper reports a user id above zero, so anonymous requests leave all labels and the list
 * empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace mould.mould
{
    public class Home : System.Web.UI.Page
    {
        protected Label lbl_total;
        protected Label lbl_total_bid;
        protected Label lbl_thisyeartotal;
        protected Label lbl_thisyearbid;
        protected ListView lv_lists;
        protected Image img_avtor;
        protected Label lbl_userinfo;
        protected Label lbl_dept;
        protected Label lbl_area;

        public string username = "";
        public int uid = 0;
        /// <summary>
        /// Stays "0" when no user is signed in, because the calculation below runs only inside the
        /// uid check.
        /// </summary>
        public string _rate = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;

            if (uid > 0)
            {
                lbl_userinfo.Text = UserHelper.GetUserName + "("+UserHelper.GetLoginName+")" ;
                
                lbl_area.Text = Area.MyAreaText;
                lbl_dept.Text = UserHelper.GetDeptname;

                // The avatar URL is stored URL-encoded in the "avtor" subkey of the userinfo
                // cookie; any failure while reading it keeps the image's default URL.
                if (System.Web.HttpContext.Current.Request.Cookies["userinfo"] != null)
                {
                    try
                    {
                        string avatar = System.Web.HttpContext.Current.Request.Cookies["userinfo"]["avtor"];
                        img_avtor.ImageUrl =Server.UrlDecode(avatar);
                    }
                    catch { }
                }
                string area = Area.MyAreaValue;

            string strSql = "";
            // One batch of four COUNT queries; each select becomes its own table in the DataSet,
            // in this order.
            strSql = "select COUNT(*) from bid_lists ; select COUNT(*) from bid_lists  where bidstatus='已中标'; ";
            // The year comes from the web server's clock and is compared with the database's
            // year(biddate).
            strSql += " select COUNT(*) from bid_lists where year(biddate)=" + System.DateTime.Now.Year.ToString() + " ; ";
            strSql += " select COUNT(*) from bid_lists where  bidstatus='已中标' and year(biddate)=" + System.DateTime.Now.Year.ToString() + " ; ";

            System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(strSql);

            lbl_total.Text = ds.Tables[0].Rows[0][0].ToString();
            lbl_total_bid.Text =  ds.Tables[1].Rows[0][0].ToString();

            lbl_thisyeartotal.Text = ds.Tables[2].Rows[0][0].ToString();
            lbl_thisyearbid.Text =  ds.Tables[3].Rows[0][0].ToString();
            string all =lbl_total.Text;
            string bids = lbl_total_bid.Text;
            // With no rows at all the rate is set to "100" to avoid dividing by zero.
            if (all == "0")
            {
                _rate = "100";
            }
            else
            {
                // Percentage of the status-filtered count over the total count, with at most one
                // decimal: 10 of 40 gives "25", and 3 of 7 gives 42.857 shown as "42.9".
                _rate = (100f * float.Parse(bids) / float.Parse(all)).ToString("0.#");
            }




            #region 取系统提供的1

            // DATEDIFF(DAY) counts calendar-day boundaries, so this keeps bids dated from tomorrow
            // through 15 days ahead whatever the time of day, and excludes today's bids.
            strSql =
                        @"
 
SELECT [id]
      ,[projcode]
      ,[projname]
      ,[budget]
      ,[bzjmoney]
      ,[days]
      ,[city]
      ,[projtypes]
      ,[bidmethod]
      ,[bidarealimit]
      ,[stepname] 
      ,[biddate]
      ,[bidplace] 
      ,[projmgrcer]
     ,[area]
     
  FROM  bid_lists 
  where  DATEDIFF( DAY ,getdate() , biddate)>0
  and DATEDIFF( DAY ,getdate() , biddate  )<=15
";

            ds = DBHelper.Instance.ExeDataSet(strSql);

            // Binding a DataSet to the ListView uses its first table, the single result of this
            // query.
            lv_lists.DataSource = ds;
            lv_lists.DataBind();



            #endregion
        }
       }
            }
    }
