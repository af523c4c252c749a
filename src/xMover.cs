/*
 * A two-list picker: the server renders both lists and a hidden field, client script moves
 * selected options between them, and on postback the right list is rebuilt from that field.
 * DataBind stores both starting lists in ViewState. On postback, OnLoad treats the union of those
 * stored lists as the full set, takes the right side from the submitted value and puts the rest on
 * the left. RightItems gives the page the current right side; values are joined with ';', so an
 * item containing ';' comes back split into several.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnetcms.Controls
{
    //左右两个列表框，在客户端移动选项；右侧选项以 ; 分隔存入隐藏域随表单提交
    public class xMover : WebControl
    {
        public IEnumerable LeftListDataSource { get; set; }

        public IEnumerable RightListDataSource { get; set; }

        /// <summary>
        /// These lists hold the state for the current request only; ViewState carries the bound
        /// lists across postbacks.
        /// </summary>
        private List<string> left = new List<string>();
        private List<string> right = new List<string>();

        public override void DataBind()
        {
            left = ToList(LeftListDataSource);
            right = ToList(RightListDataSource);
            // Stored as string arrays, which OnLoad casts back.
            ViewState["left"] = left.ToArray();
            ViewState["right"] = right.ToArray();
        }

        /// <summary>
        /// Converts each item with o + "", dropping empty strings and repeats while keeping
        /// first-seen order; for example {"a", "", null, "a", "b"} gives {"a","b"}, and a null
        /// source gives an empty list.
        /// </summary>
        private static List<string> ToList(IEnumerable source)
        {
            List<string> list = new List<string>();
            if (source != null)
            {
                foreach (object o in source)
                {
                    string s = o + "";
                    if (s != "" && !list.Contains(s))
                    {
                        list.Add(s);
                    }
                }
            }
            return list;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (Page.IsPostBack)
            {
                // If ViewState has no arrays, the casts yield null and ToList returns empty lists.
                List<string> all = ToList((string[])ViewState["left"]);
                all.AddRange(ToList((string[])ViewState["right"]));
                // The hidden input is named with UniqueID, so its value arrives under that form
                // key. For example, stored left {a,b}, right {c} and submitted "b;c" give right
                // {b,c} and left {a}; right is not checked against the stored set.
                right = ToList((Page.Request.Form[UniqueID] ?? "").Split(';'));
                left = all.FindAll(s => !right.Contains(s));
            }
        }

        public ListItemCollection RightItems
        {
            get
            {
                ListItemCollection items = new ListItemCollection();
                foreach (string s in right)
                {
                    items.Add(new ListItem(s, s));
                }
                return items;
            }
        }

        protected override void Render(HtmlTextWriter w)
        {
            string id = ClientID;
            w.Write("<table id=\"" + id + "\"><tr><td>");
            RenderList(w, id + "_leftlstbox", left);
            w.Write("</td><td><input type=\"button\" value=\"&gt;&gt;\" onclick=\"xMoverMove('" + id + "',true)\" /><br />");
            w.Write("<input type=\"button\" value=\"&lt;&lt;\" onclick=\"xMoverMove('" + id + "',false)\" /></td><td>");
            RenderList(w, id + "_rightlstbox", right);
            // The hidden field starts with the current right list, so a postback without any moves
            // keeps it unchanged.
            w.Write("<input type=\"hidden\" id=\"" + id + "_value\" name=\"" + UniqueID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(string.Join(";", right)) + "\" />");
            w.Write("</td></tr></table>");
            // Each instance writes the same function definitions. xMoverMove walks the options
            // backwards because appendChild takes each option out of the source list and would
            // shift later indexes; each move and each AddListItem call rewrites the hidden field.
            // AddListItem ignores a value that is already present.
            w.Write(@"<script>
function xMoverSave(id) {
    var r = document.getElementById(id + '_rightlstbox'), v = [];
    for (var i = 0; i < r.options.length; i++) v.push(r.options[i].value);
    document.getElementById(id + '_value').value = v.join(';');
}
function xMoverMove(id, toRight) {
    var from = document.getElementById(id + (toRight ? '_leftlstbox' : '_rightlstbox'));
    var to = document.getElementById(id + (toRight ? '_rightlstbox' : '_leftlstbox'));
    for (var i = from.options.length - 1; i >= 0; i--) {
        if (from.options[i].selected) { to.appendChild(from.options[i]); }
    }
    xMoverSave(id);
}
function AddListItem(box, text, value) {
    for (var i = 0; i < box.options.length; i++) { if (box.options[i].value == value) return; }
    box.options.add(new Option(text, value));
    xMoverSave(box.id.replace(/_rightlstbox$/, ''));
}
</script>");
        }

        private static void RenderList(HtmlTextWriter w, string id, List<string> items)
        {
            // Option values use attribute encoding and option text uses HTML encoding, so quotes
            // and markup in an item are escaped in the output.
            w.Write("<select id=\"" + id + "\" multiple=\"multiple\" size=\"10\" style=\"width:160px\">");
            foreach (string s in items)
            {
                string v = HttpUtility.HtmlAttributeEncode(s);
                w.Write("<option value=\"" + v + "\">" + HttpUtility.HtmlEncode(s) + "</option>");
            }
            w.Write("</select>");
        }
    }
}
