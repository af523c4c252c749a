/*
 * Reads pid and id from the query string on every request and, on first load, picks the form's
 * mode. When id is present it calls Restore and shows edit and delete; otherwise it shows only
 * add.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Add_milestone : System.Web.UI.Page
    {
        public string pid = "0";
        public string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query value replaces the "0" default on each request, so pid is null when the
            // query string has no pid.
            pid = Request.QueryString["pid"];
            id = Request.QueryString["id"];

            if (!this.Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(id))
                {
                    Restore();
                    btn_add.Visible = false;
                    btn_del.Visible = true;
                    btn_edit.Visible = true;
                }
                else
                {
                    btn_add.Visible = true;
                    btn_del.Visible = false;
                    btn_edit.Visible = false;
                }
            }
        }
    }
}
