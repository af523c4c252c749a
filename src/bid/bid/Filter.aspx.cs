/*
 * On the first, non-postback request, fills two repeaters with parameter lists fetched by type:
 * "bidtypes" for project types and "projarea" for project areas. Postbacks rebind nothing and rely
 * on view state to keep the rendered items.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    /// <summary>
    /// Filter 的摘要说明
    /// </summary>
    public partial class Filter : System.Web.UI.Page
    {
        protected Repeater rpt_projtypes;
        protected Repeater rpt_projarea;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                
                


                DataView dv = BidParam.GetBidParamByType("bidtypes");

                rpt_projtypes.DataSource = dv;
                rpt_projtypes.DataBind();

                dv = BidParam.GetBidParamByType("projarea");
                rpt_projarea.DataSource = dv;
                rpt_projarea.DataBind();



            }

        }
    }
}
