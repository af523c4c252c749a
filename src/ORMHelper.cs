/*
 * Builds SQL insert, update and select statements from the controls in an ASP.NET Panel. Each
 * control's ClientID becomes a column name once its dt_, ddl_ or rbl_ prefix is removed. Add and
 * Edit read TextBox, DropDownList and RadioButtonList values into parameters named by AddParam;
 * Restore loads one row back into the same kinds of control, and Detail loads Labels. Every public
 * method first turns excludeID into a ;-bounded list and skips any control whose ClientID is in
 * it. Line breaks are stored as <br>, and a blank date is stored as 1900-1-1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DNGCore;

 

public class ORMHelper
{
    private static string AddParam(List<SqlParameter> parameters, object value)
    {
        string paramName = "@p" + parameters.Count.ToString();
        parameters.Add(new SqlParameter(paramName, value ?? DBNull.Value));
        return paramName;
    }

    //添加记录
    public static object Add(Panel pnl, string dbName, string excludeID)
    {
        // The current user's id and name are read first; they are written to opuid and opname.
        int uid = UserHelper.GetUserId;
        string opname = UserHelper.GetUserName;

        // Normalises, for example, "a,b" to ";a;b;" so that Contains(";" + id + ";") can find the
        // first and last ids as whole entries.
        excludeID = excludeID.Replace(",", ";");

        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }

        if (!excludeID.EndsWith(";"))
        {
            excludeID = excludeID + ";";
        }

        // The column list opens with createdate and opdate, which the values part fills with
        // getdate(), and closes with opname and opuid.
        string sqlWhat = " insert into  " + dbName + " (createdate,opdate, ";

        List<SqlParameter> parameters = new List<SqlParameter>();

        string id = "";

        foreach (Control c in pnl.Controls)
        {
            id = c.ClientID;

            if (c is TextBox)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    if (id.StartsWith("dt_"))
                    {
                        // For example, dt_startdate becomes the column startdate.
                        sqlWhat += id.Substring(3) + ", ";
                    }
                    else
                    {
                        sqlWhat += id + ", ";
                    }
                }
            }

            if (c is DropDownList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    if (id.StartsWith("ddl_"))
                    {
                        sqlWhat += id.Substring(4) + ", ";
                    }
                    else
                    {
                        sqlWhat += id + ", ";
                    }
                }
            }

            if (c is RadioButtonList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    if (id.StartsWith("rbl_"))
                    {
                        sqlWhat += id.Substring(4) + ", ";
                    }
                    else
                    {
                        sqlWhat += id + ", ";
                    }
                }
            }

        } 

        sqlWhat += " opname,opuid)  values( getdate(), getdate(), ";

        // The second pass walks pnl.Controls in the same order and with the same filters as the
        // first, so the nth column gets the nth value; if the two loops ever differed, every later
        // value would shift to the wrong column.
        foreach (Control c in pnl.Controls)
        {
            id = c.ClientID;

            if (c is TextBox)
            {
                var txt = ((TextBox)c);

                if (!excludeID.Contains(";" + id + ";"))
                {
                    if (id.StartsWith("dt_"))
                    {
                        // A blank date box writes the literal 1900-1-1 instead of a parameter;
                        // Restore clears that date again, and DtHelper shows it as "--" or empty.
                        if (txt.Text == "")
                        {
                            sqlWhat += "'1900-1-1', ";
                        }
                        else
                        {
                            sqlWhat += AddParam(parameters, txt.Text) + " ,";
                        }
                    }
                    else
                    {
                        // Windows line breaks become <br> in the stored text, and Restore turns
                        // them back.
                        sqlWhat += AddParam(parameters, txt.Text.Replace("\r\n", "<br>")) + " ,";
                    }
                }
            }

            if (c is DropDownList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    sqlWhat += AddParam(parameters, ((DropDownList)c).SelectedItem.Value) + " ,";
                }
            }

            if (c is RadioButtonList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    // SelectedItem is null when no radio button is chosen, and this line then
                    // throws.
                    sqlWhat += AddParam(parameters, ((RadioButtonList)c).SelectedItem.Value) + " ,";
                }
            }

        }

        // opname goes in as a parameter and uid as a literal integer; the batch ends with select
        // scope_identity(), so ExeScalar returns the new row's id.
        sqlWhat += " " + AddParam(parameters, opname) + "," + uid.ToString() + " ) ;   select scope_identity();";  


        var o = DBHelper.Instance.ExeScalar(sqlWhat, parameters.ToArray());


        //清空textbox数据
        foreach (Control c in pnl.Controls)
        {
            if (c is TextBox)
            {
                ((TextBox)c).Text = "";
            }
        }

        // Returns whatever ExeScalar gives back, here the value of scope_identity().
        return o;
    }

    //恢复
    public static void Restore(Panel pnl, int id, string dbname, string excludeID)
    {
        // Loads the row with this id into the panel's TextBox, DropDownList and RadioButtonList
        // controls; when no row matches, the controls are left as they are.
        excludeID = excludeID.Replace(",", ";");
        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }
        if (!excludeID.EndsWith(";"))
        {
            excludeID = excludeID + ";";
        }

        string name = "";

        string sql = " select * from " + dbname + " where id=" + id.ToString();

        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        if (ds.Tables[0].Rows.Count > 0)
        {
            string controlId = "";

            var dr = ds.Tables[0].Rows[0];

            foreach (Control c in pnl.Controls)
            {
                // name starts as the ClientID and loses its prefix below, while controlId keeps
                // the full id for the exclude test.
                controlId = name = c.ClientID;

                if (c is TextBox)
                {
                    if (!excludeID.Contains(";" + controlId + ";"))
                    {
                        var txt = ((TextBox)c);
                        if (name.StartsWith("dt_"))
                        {
                            name = name.Substring(3);
                            try
                            {
                                // A value that does not parse leaves the box as it was because the
                                // catch is empty; a stored 1900-01-01 is then cleared, undoing the
                                // blank-date rule used by Add and Edit.
                                txt.Text = DateTime.Parse(dr[name].ToString()).ToString("yyyy-MM-dd");
                            }
                            catch { }

                            if (txt.Text == "1900-01-01")
                            {
                                txt.Text = "";
                            }
                        }
                        else
                        {
                            // The <br> tags stored by Add and Edit become line breaks again; if no
                            // column matches the name, dr[name] throws and nothing here catches
                            // it.
                            txt.Text = dr[name].ToString().Replace("<br>", "\r\n");
                        }
                    }
                }

                if (c is DropDownList)
                {
                    if (!excludeID.Contains(";" + controlId + ";"))
                    {
                        if (name.StartsWith("ddl_"))
                        {
                            // Without a ddl_ prefix, the full ClientID is used as the column name.
                            name = name.Substring(4);
                        }

                        var ddl = (DropDownList)c;

                        try
                        {
                            // If the stored value is not among the items, FindByValue returns null
                            // and the empty catch keeps the current selection.
                            ddl.Items.FindByValue(dr[name].ToString()).Selected = true;
                        }
                        catch { }

                    }
                }

                if (c is RadioButtonList)
                {
                    if (!excludeID.Contains(";" + controlId + ";"))
                    {
                        if (name.StartsWith("rbl_"))
                        {
                            name = name.Substring(4);
                        }

                        var rbl = (RadioButtonList)c;

                        try
                        {
                            rbl.Items.FindByValue(dr[name].ToString()).Selected = true;
                        }
                        catch { }

                    }
                }

            } 
        }


    }

    //读取详情
    public static void Detail(Panel pnl, int id, string dbname, string excludeID)
    {
        // A read-only counterpart of Restore that fills only Labels, using the same exclude and
        // dt_ date rules.
        excludeID = excludeID.Replace(",", ";");
        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }
        if (!excludeID.EndsWith(";"))
        {
            excludeID = excludeID + ";";
        }

        string name = "";

        string sql = " select * from " + dbname + " where id=" + id.ToString();

        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        if (ds.Tables[0].Rows.Count > 0)
        {
            string controlId = "";

            var dr = ds.Tables[0].Rows[0];

            foreach (Control c in pnl.Controls)
            {
                controlId = name = c.ClientID;

                if (c is Label)
                {
                    if (!excludeID.Contains(";" + controlId + ";"))
                    {
                        var txt = ((Label)c);
                        if (name.StartsWith("dt_"))
                        {
                            name = name.Substring(3);
                            try
                            {
                                txt.Text = DateTime.Parse(dr[name].ToString()).ToString("yyyy-MM-dd");
                            }
                            catch { }

                            if (txt.Text == "1900-01-01")
                            {
                                txt.Text = "";
                            }
                        }
                        else
                        {
                            // Values that are not dates are HTML-encoded, so any markup stored in
                            // the column, including <br>, is shown as text.
                            txt.Text = HttpUtility.HtmlEncode(dr[name].ToString());
                        }
                    }
                }
            }
        }


    }

    //编辑
    public static int Edit(Panel pnl, int id, string dbName, string excludeID)
    {
        // Builds one UPDATE that sets opuid, opname and opdate plus one assignment for each
        // included control, runs it on the row with this id, and returns that id unchanged.
        int uid = UserHelper.GetUserId;
        string opname = UserHelper.GetUserName;

        excludeID = excludeID.Replace(",", ";");
        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }
        if (!excludeID.EndsWith(";"))
        {
            excludeID = excludeID + ";";
        }

        List<SqlParameter> parameters = new List<SqlParameter>();

        // opname is added first, so it becomes @p0 and the control values start at @p1.
        string sqlWhat = " update  " + dbName + "  set opuid=" + uid.ToString() + ", opname=" + AddParam(parameters, opname) + ", ";

        string name = "";

        foreach (Control c in pnl.Controls)
        {
            name = c.ClientID;

            if (c is TextBox)
            {
                var txt = ((TextBox)c);

                if (!excludeID.Contains(";" + name + ";"))
                {
                    if (name.StartsWith("dt_"))
                    {
                        name = name.Substring(3);

                        if (string.IsNullOrEmpty(txt.Text))
                        {
                            // As in Add, a blank date is stored as 1900-1-1, here tested with
                            // IsNullOrEmpty.
                            sqlWhat += "   " + name + "= '1900-1-1', ";
                        }
                        else
                        {
                            sqlWhat += "   " + name + "= " + AddParam(parameters, txt.Text) + ", ";
                        }
                    }
                    else
                    {
                        // Besides the <br> conversion, single quotes are removed from plain text
                        // here, which Add does not do; for example, O'Neil is saved as ONeil.
                        sqlWhat += "   " + name + "= " + AddParam(parameters, txt.Text.Replace("\r\n", "<br>").Replace("'", "")) + " ,";
                    }
                }
            }

            if (c is DropDownList)
            {
                if (!excludeID.Contains(";" + name + ";"))
                {
                    if (name.StartsWith("ddl_"))
                    {
                        name = name.Substring(4);
                    }

                    sqlWhat += "   " + name + "= " + AddParam(parameters, ((DropDownList)c).SelectedItem.Value) + " ,";

                }
            }

            if (c is RadioButtonList)
            {
                if (!excludeID.Contains(";" + name + ";"))
                {
                    if (name.StartsWith("rbl_"))
                    {
                        name = name.Substring(4);
                    }

                    sqlWhat += "   " + name + "= " + AddParam(parameters, ((RadioButtonList)c).SelectedItem.Value) + " ,";

                }
            }
        }

        // The closing opdate assignment follows the comma left after the last control clause, so
        // the SET list stays well formed even when no control is included.
        sqlWhat += "  opdate=getdate() where id=" + id.ToString();

        DBHelper.Instance.ExeNonquery(sqlWhat, parameters.ToArray());

        return id;
    }
}
