/*
 * Page that maps the columns of an Excel template's database table to Excel header names. On first
 * load it lists every column of the table named in excelTemplate, together with any saved mapping.
 * Saving replaces all mapping rows for the template, then writes an .xlsx file whose first row
 * holds the mapped header names, and reloads the page. Button1 only deletes the mappings.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System.IO;


namespace quote.Admin
{
    public class ExcelTemplate_Detail : System.Web.UI.Page
    {
        protected Repeater rpt_cols;
        protected Button btn_save;
        protected Button Button1;

        public string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            int excelId;
            // A missing or non-integer id becomes "0", so only digits are ever put into the SQL
            // below; id 0 matches no template.
            id = int.TryParse(Request.QueryString["id"], out excelId) ? excelId.ToString() : "0";
            if (!Page.IsPostBack)
            {

                // An unknown template gives "", Object_Id returns NULL, and the list comes out
                // empty.
                string tbl = DBHelper.Instance.ExeScalar("select tblname from excelTemplate where id=" + id) + "";
                // The left join keeps every column of the table, with null mapping fields when no
                // saved row matches by column name.
                string strSql = @"

select name,coldbname,colexcelname,isuse,excelId,req from (select name from SysColumns Where SysColumns.id=Object_Id('" + tbl.Replace("'", "''") + @"')) A
left join  (select * from excelTemplate_Detail where  excelId=" + id + @" ) B
on A.name=b.coldbname 
  ";

                DataSet ds = DBHelper.Instance.ExeDataSet(strSql);

                rpt_cols.DataSource = ds;
                rpt_cols.DataBind();

            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            DBHelper.Instance.ExeNonquery(" delete from excelTemplate_Detail where excelid=" + id);
            Helper.Result(this, "删除成功");

        }
        protected void btn_save_Click(object sender, EventArgs e)
        {

            string updatestring = "";
            // Save is delete-then-insert: every mapping row for the template is removed first, and
            // only rows with a non-empty Excel name are written back, all in one batch.
            DBHelper.Instance.ExeNonquery(" delete from excelTemplate_Detail where excelid=" + id);
            foreach (RepeaterItem item in rpt_cols.Items)
            {
                Label name = item.FindControl("name") as Label;
                TextBox colexcelname = item.FindControl("colexcelname") as TextBox;
                TextBox txt_isuse = item.FindControl("txt_isuse") as TextBox;
                TextBox txt_req = item.FindControl("txt_req") as TextBox;

                if (colexcelname.Text != "")
                {
                    updatestring += " insert into excelTemplate_Detail ( coldbname,colexcelname,isuse,req,excelid ) values ('" + name.Text.Replace("'", "''") + "','" + colexcelname.Text.Replace("'", "''") + "','" + txt_isuse.Text.Replace("'", "''") + "','" + txt_req.Text.Replace("'", "''") + "'," + id + "); ";
                }
            }



            if (updatestring != "")
            {
                DBHelper.Instance.ExeNonquery(updatestring);
            }

            #region 导出模板
            string strSql = "select excelname from excelTemplate where id=" + id;
            // A missing template name yields a file called just ".xlsx".
            string templatename = DBHelper.Instance.ExeScalar(strSql) + ".xlsx";

            // Without an ORDER BY, the header column order is whatever order the database returns
            // the mapping rows in.
            DataSet ds = DBHelper.Instance.ExeDataSet("select colExcelName from excelTemplate_Detail where excelId=" + id + "  ");

            string path = "../template/" + templatename;



            #region NPOI

            // XSSFWorkbook produces the .xlsx format that matches the file extension used above.
            XSSFWorkbook workbook = new XSSFWorkbook();
                ISheet sheet1;


                sheet1 = workbook.CreateSheet("导入模板");


                IFont fontN = workbook.CreateFont();
                fontN.FontName = "微软雅黑";
                fontN.FontHeightInPoints = 9;
                IFont fontB = workbook.CreateFont();
                fontB.FontName = "微软雅黑";
                fontB.FontHeightInPoints = 9;
                fontB.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;


                ICellStyle styleN = workbook.CreateCellStyle();
                styleN.SetFont(fontN);
                ICellStyle styleB = workbook.CreateCellStyle();
                styleB.SetFont(fontB);




                IRow row = sheet1.CreateRow(0);

                // Header cells are placed left to right starting at column 0, one per mapping row,
                // in bold.
                int idx = 0;
                foreach (DataRow item in ds.Tables[0].Rows)
                {

                    ICell headerCell = row.CreateCell(idx);
                    headerCell.CellStyle = styleB;
                    headerCell.SetCellValue(item["colExcelName"].ToString());

                    idx++;
                }

                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(HttpContext.Current.Server.MapPath("../template"));
                //打开文件流
                FileStream fileStream = System.IO.File.Create(HttpContext.Current.Server.MapPath(path));
                workbook.Write(fileStream);
                //释放资源
                fileStream.Close();
             
            
            
            

            #endregion
            // The redirect reloads the page with a GET, so the first-load branch lists the saved
            // mappings again.
            Response.Redirect("exceltemplate_detail.aspx?id=" + id);

            #endregion



        }
    }
}
