/*
 * Writes the formatted paymoney of every sln_pay row for the given pid as plain text, each value
 * followed by a semicolon, so two rows give "a;b;" and no rows give an empty body.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DNHelper;
using System.Globalization;
using System.Data.SqlClient;


namespace bid.bid.ajax_sln
{
    public partial class sln_pay : System.Web.UI.Page
    {
        NumberFormatInfo nfi = new CultureInfo("zh-CN", false).NumberFormat;

        protected void Page_Load(object sender, EventArgs e)
        {
          

            int pid;
            int.TryParse(Request["pid"], out pid);
            string sql = " select   paymoney from sln_pay where pid=" + pid;
             string ret = "";
             DataSet ds = DBHelper.Instance.ExeDataSet(sql);
             foreach (DataRow row in ds.Tables[0].Rows)
             {
                 ret += PayHelper.FormatMoney(row["paymoney"].ToString(),false) + ";";
             }
            Response.Write(ret);
        }
    }
}
