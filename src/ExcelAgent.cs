/*
 * Fills an .xls template in memory. Open loads it, and CreateNewSheet picks and renames the sheet
 * that every later write goes to and sets the default save path. The writers put text into cells,
 * BatchConvert2Number turns numeric text into numbers, then Save and Close finish. Writing before
 * CreateNewSheet finds no sheet. The dictionary constructor stores nothing.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
namespace ExcelX.ExcelLib
{
    /// <summary>
    /// Excel 操作（以 NPOI 写 .xls）；行、列自 1 起，与 Excel 相同
    /// </summary>
    public class ExcelAgent
    {
        public IWorkbook _app;
        public string Company;
        public string strExcelFile;
        public string FileName;
        private ISheet m_Sheet;
        public ExcelAgent(Dictionary<string, object> dicParamater) { }
        /// <summary>
        /// 仍打开着同名的工作簿时先关闭
        /// </summary>
        public void CheckWorkBook(string name)
        {
            if (_app != null && Path.GetFileNameWithoutExtension(FileName) == name)
                Close();
        }
        public void Open(string templatePath)
        {
            // HSSFWorkbook reads the whole stream, so the file is closed once loading ends.
            using (FileStream fs = File.OpenRead(templatePath))
            {
                _app = new HSSFWorkbook(fs);
            }
        }
        /// <summary>
        /// 模板页改名为 sheetName 作为写入页；FileName 为临时目录下的 fileName
        /// </summary>
        public void CreateNewSheet(string fileName, string templateSheet, string sheetName, string KONAP, string remark)
        {
            m_Sheet = _app.GetSheet(templateSheet);
            _app.SetSheetName(_app.GetSheetIndex(m_Sheet), sheetName);
            // Path.Combine returns fileName unchanged when it is already rooted.
            FileName = Path.Combine(Path.GetTempPath(), fileName);
        }
        private ICell Cell(int row, int column)
        {
            // Shifts to NPOI's zero-based indexes and creates missing rows and cells: Excel row 5,
            // column 1 is row index 4, cell 0.
            IRow r = m_Sheet.GetRow(row - 1) ?? m_Sheet.CreateRow(row - 1);
            return r.GetCell(column - 1) ?? r.CreateCell(column - 1);
        }
        public void DataTableToExcel(DataTable dt, int row, int column)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
                for (int j = 0; j < dt.Columns.Count; j++)
                    Cell(row + i, column + j).SetCellValue(dt.Rows[i][j].ToString());
        }
        /// <summary>
        /// 区域内内容为数字的单元格转为数值
        /// </summary>
        public void BatchConvert2Number(int row1, int col1, int row2, int col2)
        {
            double d;
            for (int i = row1; i <= row2; i++)
                for (int j = col1; j <= col2; j++)
                {
                    ICell c = Cell(i, j);
                    // Only string cells are tried, with current-culture parsing: "12.5" becomes
                    // 12.5, while empty or non-numeric text stays as it is.
                    if (c.CellType == CellType.String && double.TryParse(c.StringCellValue, out d))
                        c.SetCellValue(d);
                }
        }
        public void SetCellValue(int row, int column, string value, bool flag)
        {
            Cell(row, column).SetCellValue(value);
        }
        public void Save(string path)
        {
            // An empty path falls back to FileName; File.Create overwrites an existing file.
            using (FileStream fs = File.Create(path == "" ? FileName : path))
            {
                _app.Write(fs);
            }
        }
        public void Close()
        {
            _app.Close();
            _app = null;
        }
    }
}
