/*
 * Removes one file from a project's semicolon-separated list of images (t=img, column projimg) or
 * attachments (any other t, column projatta). The stored list is read, entries containing the
 * requested file name are dropped, and the rest are rejoined and written back through parameters.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace bid.bid.ajax_bid
{
    public class atta_remove : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request["id"];
            string t = Request["t"];
            

            string filename = Server.UrlDecode(Request["filename"]);

            // Keeps the part from the last '/' onward, slash included: "/upload/x/b.png" becomes
            // "/b.png"; a name without '/' makes Substring(-1) throw.
            filename = filename.Substring(filename.LastIndexOf("/"));
            string newURL = "";
            if (t == "img")
            {
                string filenames = Convert.ToString(DBHelper.Instance.ExeScalar("select projimg from bid_lists where id=" + int.Parse(id)));
                string[] files = filenames.Split(';');
                for (int i = 0; i < files.Length; i++)
                {
                    string f = files[i];
                    // Empty entries are dropped and matching is by substring, so every entry
                    // containing the fragment is removed: "u/a.png;u/b.png" minus "/b.png" gives
                    // "u/a.png;".
                    if (f != "")
                    {
                        if (!f.Contains(filename))
                        {
                            newURL += files[i] + ";";
                        }
                    }
                }
                // Strips the single trailing separator left by the loop, giving "u/a.png".
                if (newURL.EndsWith(";"))
                {
                    newURL = newURL.Substring(0, newURL.Length - 1);
                }
                // A list reduced to the "&nbsp;" placeholder is stored as empty.
                if (newURL == "&nbsp;") newURL = "";
                SqlParameter[] paras = { new SqlParameter("@projimg", newURL),
                                         new SqlParameter("@id", int.Parse(id))
                                       };
                DBHelper.Instance.ExeNonquery("update bid_lists set projimg=@projimg where id=@id", paras);
            }
            else
            {

                // Same steps as the image branch, applied to projatta.
                string filenames = Convert.ToString(DBHelper.Instance.ExeScalar("select projatta from bid_lists where id=" + int.Parse(id)));
                string[] files = filenames.Split(';');
                for (int i = 0; i < files.Length; i++)
                {
                    string f = files[i];
                    if (f != "")
                    {
                        if (!f.Contains(filename))
                        {
                            newURL += files[i] + ";";
                        }
                    }
                }
                if (newURL.EndsWith(";"))
                {
                    newURL = newURL.Substring(0, newURL.Length - 1);
                }
                if (newURL == "&nbsp;") newURL = "";
                SqlParameter[] paras = { new SqlParameter("@projatta", newURL),
                                         new SqlParameter("@id", int.Parse(id))
                                       };
                DBHelper.Instance.ExeNonquery("update bid_lists set projatta=@projatta where id=@id", paras);
            }
        }
    }
}
