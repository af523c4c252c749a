/*
 * Handles two jobs for plan_info items. t=updateslnorder saves a new order: it rewrites each
 * item's orderid from parallel id and index lists, then ends the response with no markup. Any
 * other request lists items in their stored order in a repeater: t=milestone lists the milestones
 * of project pid, and any other value lists the non-milestone items under mid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class OrderItem : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string sql = "";

                if (Request["t"] == "updateslnorder")
                {

                    // ids and indexs are matched by position, so the i-th index becomes the
                    // orderid of the i-th id.
                    string ids = Request["ids"];

                    string indexs = Request["indexs"];
                    string[] _ids = ids.Split(';');
                    string[] _indexs = indexs.Split(';');
                    // The loop covers every piece but the last. For example, ids "5;7;" and indexs
                    // "2;1;" each split into three pieces and give updates for id 5 to orderid 2
                    // and id 7 to orderid 1. A non-numeric piece makes int.Parse throw before any
                    // update runs.
                    for (int i = 0, j = _ids.Length - 1; i < j; i++)
                    {
                        sql += " update plan_info set orderid=" + int.Parse(_indexs[i]) + " where id=" + int.Parse(_ids[i]) + " ; ";

                    }

                    if (sql != "")
                    {
                        // All updates are sent as one batched command text over a single
                        // connection.
                        SqlCommand myCommand = new SqlCommand();
                        SqlConnection myConnection = new SqlConnection(Helper.GetCon());
                        myCommand.Connection = myConnection;
                        myConnection.Open();
                        myCommand.CommandText = sql;
                        myCommand.ExecuteNonQuery();
                        myConnection.Close();
                    }
                    Response.End();
                }

                else
                {
                    if (Request.QueryString["t"] == "milestone")
                    {
                        // pid and mid are parsed as int before going into the SQL; items with the
                        // same orderid fall back to id order.
                        sql = " select id,milestone as name from plan_info where ismilestone=1 and pid=" + int.Parse(Request.QueryString["pid"]).ToString() + "  order  by orderid asc, id asc ";
                    }else
                    {
                        sql = " select id,milestone as name from plan_info where ismilestone=0 and mid=" + int.Parse(Request.QueryString["mid"]).ToString() + "  order  by orderid asc, id asc ";
                    }
                   
                    rpt_item.DataSource = DBHelper.Instance.ExeDataSet(sql);
                    rpt_item.DataBind();
                }


            }
        }
    }
}
