/*
 * Loads or saves the slnnote text of one project's sln_lists row. With t=updatecontent it stores
 * the URL-decoded note and ends the response. Otherwise it loads the note into _note for the
 * markup, inserting an empty row for pid when none exists.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public class sln_detail_intro_edit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws on a missing or non-numeric pid; the save branch reuses the raw
            // string, which has already passed this parse.
            pid = int.Parse(Request["pid"]);


            if (Request["t"] == "updatecontent")
            {
                string pid = Request["pid"];
                string note = Server.UrlDecode(Request["note"]);


                SqlParameter[] param = { new SqlParameter("@note", note) };


                DBHelper.Instance.ExeNonquery("update sln_lists set slnnote=@note where pid=" + pid, param);


                // Ending the response stops the page here, so no markup is rendered for a save.
                Response.End();
            }
            else
            {
                System.Data.DataSet ds = DBHelper.Instance.ExeDataSet("select slnnote from sln_lists where pid=" + pid.ToString());

                if (ds.Tables[0].Rows.Count > 0)
                {
                    System.Data.DataRow dr = ds.Tables[0].Rows[0];

                    _note = dr["slnnote"].ToString();
                }
                else
                {
                    // A failed insert is ignored, and _note stays empty either way.
                    try
                    {
                        DBHelper.Instance.ExeNonquery(" insert into sln_lists(pid) values (" + pid.ToString() + ") ");
                    }
                    catch
                    { }
                }
            }



        }

        public int pid = 0;
        public string _note = "";

    }
}
