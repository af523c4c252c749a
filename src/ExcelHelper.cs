/*
 * Converts between Excel files and DataTables with NPOI, mapping the given virtual path to disk.
 * Reading keeps only the first sheet and turns every cell into its displayed text. Writing always
 * creates a single-sheet .xlsx.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

//Excel 导入导出（NPOI）
public class ExcelHelper
{
    //第一个工作表转 DataTable，首行为列名；path 为虚拟路径
    public static DataTable ExcelToTable(string path)
    {
        IWorkbook wb;
        using (FileStream fs = File.OpenRead(HttpContext.Current.Server.MapPath(path)))
        {
            // WorkbookFactory picks the workbook format from the stream content. The whole
            // workbook is loaded before the file is closed.
            wb = WorkbookFactory.Create(fs);
        }
        DataTable dt = new DataTable();
        ISheet sheet = wb.GetSheetAt(0);
        IRow header = sheet.GetRow(sheet.FirstRowNum);
        if (header == null)
        {
            return dt;
        }
        DataFormatter formatter = new DataFormatter();
        // LastCellNum is one past the last cell index, so it equals the column count. Cells in
        // later rows beyond this width are ignored.
        int cols = header.LastCellNum;
        for (int i = 0; i < cols; i++)
        {
            string name = formatter.FormatCellValue(header.GetCell(i)).Trim();
            // Blank or repeated headers are renamed by their 1-based position, so headers Name,
            // "", Name become Name, Column2, Column3.
            if (name == "" || dt.Columns.Contains(name))
            {
                name = "Column" + (i + 1);
            }
            dt.Columns.Add(name);
        }
        for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
        {
            IRow row = sheet.GetRow(r);
            if (row == null)
            {
                continue;
            }
            DataRow dr = dt.NewRow();
            bool empty = true;
            for (int i = 0; i < cols; i++)
            {
                // A missing cell formats as "". Values come out as the sheet displays them, so
                // numbers and dates arrive as text.
                string v = formatter.FormatCellValue(row.GetCell(i));
                dr[i] = v;
                if (v.Trim() != "")
                {
                    empty = false;
                }
            }
            // Rows whose every cell is blank or whitespace are dropped, like rows that are missing
            // from the sheet.
            if (!empty)
            {
                dt.Rows.Add(dr);
            }
        }
        return dt;
    }

    //DataTable 写成 .xlsx，首行为列名；path 为虚拟路径
    public static void TableToExcel(DataTable dt, string path)
    {
        IWorkbook wb = new XSSFWorkbook();
        ISheet sheet = wb.CreateSheet("Sheet1");
        IRow header = sheet.CreateRow(0);
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            header.CreateCell(i).SetCellValue(dt.Columns[i].ColumnName);
        }
        for (int r = 0; r < dt.Rows.Count; r++)
        {
            IRow row = sheet.CreateRow(r + 1);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                object v = dt.Rows[r][i];
                ICell cell = row.CreateCell(i);
                if (v is DateTime)
                {
                    // Dates are written as text, not as Excel date cells.
                    cell.SetCellValue(((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else if (v is int || v is long || v is short || v is decimal || v is double || v is float || v is byte)
                {
                    // Only these numeric types become numeric cells. Others, such as unsigned
                    // integers or bool, fall through to ToString.
                    cell.SetCellValue(Convert.ToDouble(v));
                }
                else
                {
                    cell.SetCellValue(v == DBNull.Value ? "" : v.ToString());
                }
            }
        }
        string file = HttpContext.Current.Server.MapPath(path);
        // Missing folders are created, and an existing file is overwritten.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
        {
            wb.Write(fs);
        }
    }
}
