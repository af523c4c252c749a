/*
 * Lists bid rows through SqlDataSource1 and fills its @uid select parameter with the current
 * user's id each time the data source selects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace bid.bid
{
    public partial class AuditingList : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {


        }



        protected void SqlDataSource1_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {
            e.Command.Parameters["@uid"].Value = UserHelper.GetUserId;
        }

    }
}
