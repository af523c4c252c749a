/*
 * Adds a parameter name under the current type to bid_param and removes the cached "bid_param"
 * entry whenever the table changes, so readers of that cache load it again.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace bid.bid
{
    public partial class Bid_Para : System.Web.UI.Page
    {
        protected void txt_add_Click(object sender, EventArgs e)
        {
            // An empty name shows a message and nothing is written.
            if (txt_cat.Text == "")
            {
                Helper.Result(this, "名称不能够为空");
                return;
            }

            Cache.Remove("bid_param");

            SqlParameter[] sp = { new SqlParameter("@name", txt_cat.Text),
                                new SqlParameter("@types", currenttype) };
            DBHelper.Instance.ExeNonquery(" insert into bid_param(name,types) values (@name,@types)", sp);
            txt_cat.Text = "";
            // Rebinding the grid shows the row just inserted.
            GridView1.DataBind();
        }

        /// <summary>
        /// Clears the same cache after a data source operation, so changes made through the grid
        /// also reach readers of the cache.
        /// </summary>
        protected void SqlDataSource1_Changed(object sender, SqlDataSourceStatusEventArgs e)
        {
            Cache.Remove("bid_param");
        }
    }
}
