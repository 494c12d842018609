/*
 * Reads the first sheet of an .xls or .xlsx file into a DataTable of strings, and builds a
 * one-sheet .xls workbook for export. ExcelToTable loads the workbook into inbook and turns each
 * cell into text through GetCellText. SetValue and SetColumnWidth fill the sheet made by the
 * constructor, and ExportToExcel writes that workbook out. The export workbook is held in a static
 * field, so each constructor call replaces it. Dispose closes only the imported workbook.
 */
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ExcelHelper
{
    /// <summary>
    /// Excel 导入(.xls/.xlsx)和导出(.xls)
    /// </summary>
    public class ExcelHelp : IDisposable
    {
        /// <summary>
        /// 导出用的工作簿，每次构造时新建，含一个工作表
        /// </summary>
        public static HSSFWorkbook obook;
        private ISheet osheet;
        private IWorkbook inbook;

        public ExcelHelp()
        {
            obook = new HSSFWorkbook();
            osheet = obook.CreateSheet("Sheet1");
        }

        /// <summary>
        /// 第一个工作表导入到表：第一行为列名，其后非空行的各单元格为文本；没有数据行时返回 null
        /// </summary>
        public DataTable ExcelToTable(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // Any extension other than .xlsx, such as .xls or no extension at all, is read as
                // the binary .xls format.
                if (Path.GetExtension(fileName).ToLower() == ".xlsx")
                {
                    inbook = new XSSFWorkbook(fs);
                }
                else
                {
                    inbook = new HSSFWorkbook(fs);
                }
            }
            ISheet sheet = inbook.GetSheetAt(0);
            IRow headRow = sheet.GetRow(0);
            if (headRow == null) return null;
            DataTable dt = new DataTable();
            // LastCellNum is one past the last cell index, so header cells A to C give 3 columns;
            // duplicate header names make Columns.Add throw.
            int colCount = headRow.LastCellNum;
            for (int col = 0; col < colCount; col++)
            {
                dt.Columns.Add(GetCellText(headRow.GetCell(col)).Trim());
            }
            // LastRowNum is inclusive, hence the <= test; missing rows are skipped, and rows whose
            // cells are all blank after trimming are not added.
            for (int rowNum = 1; rowNum <= sheet.LastRowNum; rowNum++)
            {
                IRow row = sheet.GetRow(rowNum);
                if (row == null) continue;
                DataRow dr = dt.NewRow();
                bool fEmpty = true;
                for (int col = 0; col < colCount; col++)
                {
                    string text = GetCellText(row.GetCell(col));
                    dr[col] = text;
                    if (text.Trim().Length > 0) fEmpty = false;
                }
                if (!fEmpty) dt.Rows.Add(dr);
            }
            return dt.Rows.Count > 0 ? dt : null;
        }

        private static string GetCellText(ICell cell)
        {
            if (cell == null) return string.Empty;
            // A formula cell is read by its cached result type, so the last calculated value is
            // returned rather than the formula; error and blank cells give an empty string.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue.ToString();
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                default:
                    return string.Empty;
            }
        }

        public void SetValue(int row, int col, string text, ICellStyle style)
        {
            // Existing rows and cells are reused, so writing the same position twice overwrites
            // its text and style.
            IRow orow = osheet.GetRow(row) ?? osheet.CreateRow(row);
            ICell ocell = orow.GetCell(col) ?? orow.CreateCell(col);
            ocell.SetCellValue(text);
            ocell.CellStyle = style;
        }

        /// <summary>
        /// 设置列宽（字符数）
        /// </summary>
        public void SetColumnWidth(int col, int width)
        {
            // The sheet measures width in 1/256 of a character, so a width of 10 becomes 2560.
            osheet.SetColumnWidth(col, width * 256);
        }

        public bool ExportToExcel(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                obook.Write(fs);
            }
            return true;
        }

        public void Dispose()
        {
            if (inbook != null)
            {
                inbook.Close();
                inbook = null;
            }
        }
    }
}
