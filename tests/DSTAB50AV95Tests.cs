/*
 * Tests DSTAB50AV95Data and DSTAB50AV95Report against a fresh SQLite file made through the proxy.
 * SetUpParamater fills DSTPLAN and builds the same dictionary App does, and SetUpData wraps its
 * connection and proxy. The first test checks lot filtering; the second writes the report and
 * reads the dated .xls back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WPFExcelReport;
using Xunit;

public class DSTAB50AV95Tests
{
    /// <summary>
    /// 参数如 App 所建；替身数据库为临时 SQLite 文件，存两个缸号的行
    /// </summary>
    private static Dictionary<string, object> SetUpParamater(params string[][] rows)
    {
        // GetTempFileName makes an empty file, which SQLite opens as a new database. The proxy
        // constructor then creates DSTPLAN, so each call starts empty.
        string connectionString = "Data Source=" + Path.GetTempFileName();
        IntexReptServBLClient proxy = new IntexReptServBLClient(connectionString);
        using (SqliteConnection conn = new SqliteConnection(connectionString))
        {
            conn.Open();
            foreach (string[] row in rows)
            {
                SqliteCommand cmd = conn.CreateCommand();
                // Each row array gives these six columns in order. QTY is stored as text, and
                // unlisted columns stay null.
                cmd.CommandText = "INSERT INTO DSTPLAN (ABPAUFKRS, ABPAUFLFD, ARTICLE, YARN, QTY, NAME) VALUES ($0, $1, $2, $3, $4, $5)";
                for (int i = 0; i < row.Length; i++)
                    cmd.Parameters.AddWithValue("$" + i, row[i]);
                cmd.ExecuteNonQuery();
            }
        }
        return new Dictionary<string, object>
        {
            { "OracleDB", new OracleConnection("Data Source=INTEX") }, { "proxy", proxy }, { "dsParamaters", new DataSet() },
            { "DocType", "DSTAB50AV95" }, { "Company", "SH10" }, { "ExcelFile", @"DST\DSTStandard.xls" },
        };
    }

    private static DSTAB50AV95Data SetUpData(Dictionary<string, object> dicParamater)
    {
        return new DSTAB50AV95Data((OracleConnection)dicParamater["OracleDB"], (IntexReptServBLClient)dicParamater["proxy"], "        ");
    }

    [Fact]
    public void BuildData_ReturnsTheLotsRows_OrTheWholePlanWithoutRow()
    {
        DSTAB50AV95Data m_Data = SetUpData(SetUpParamater(
            new[] { "AB", "000001", "A1", "Y1", "10", "N1" },
            new[] { "AB", "000001", "A2", "Y2", "20", "N2" },
            new[] { "AB", "000002", "A3", "Y3", "30", "N3" }));
        DataTable tbInput = new DataTable();
        tbInput.Columns.Add("ABPAUFKRS", typeof(string));
        tbInput.Columns.Add("ABPAUFLFD", typeof(string));

        // Rows.Add returns the new DataRow, so it is passed straight in. Lot AB/000001 owns two of
        // the three rows.
        DataTable lot = m_Data.BuildData(tbInput.Rows.Add("AB", "000001")).Tables["DSTPLAN_AB50"];
        Assert.Equal(2, lot.Rows.Count);
        Assert.Equal(new[] { "A1", "A2" }, new[] { lot.Rows[0]["ARTICLE"], lot.Rows[1]["ARTICLE"] });
        // An unknown lot yields an empty table rather than no table.
        Assert.Empty(m_Data.BuildData(tbInput.Rows.Add("AB", "000009")).Tables["DSTPLAN_AB50"].Rows);
        Assert.Equal(3, m_Data.BuildData(null).Tables["DSTPLAN_AB50"].Rows.Count);
    }

    [Fact]
    public void WriteExcelReport_WritesThePlanFromRow5()
    {
        Encoding latin1 = Encoding.GetEncoding("ISO-8859-1"), gb2312 = Encoding.GetEncoding("GB2312");
        // Yarn and name are stored as GB2312 bytes held in Latin-1 chars, as the database returns
        // them; the asserts expect decoded Chinese.
        Dictionary<string, object> dicParamater = SetUpParamater(
            new[] { "AB", "000001", "A1", latin1.GetString(gb2312.GetBytes("涤纶纱")), "12.5", latin1.GetString(gb2312.GetBytes("张三")) });
        string app = ReflectionStudio.Core.PathHelper.ApplicationPath;
        File.Copy(Path.Combine(app, "Report", "DST", "DSTStandard.xls"), Path.Combine(app, @"Report\DST\DSTStandard.xls"), true);

        //如 btnPrint_Click
        DSTAB50AV95Data m_DataX = new DSTAB50AV95Data(dicParamater);
        if (m_DataX.exAgent._app == null)
            m_DataX.exAgent = new ExcelX.ExcelLib.ExcelAgent(dicParamater);
        DSTAB50AV95Report m_rpt = new DSTAB50AV95Report(dicParamater);
        m_rpt.dsSource = SetUpData(dicParamater).BuildData(null);
        m_rpt.exAgent = m_DataX.exAgent;
        m_rpt.WriteExcelReport("EXCEL");

        DateTime now = DateTime.Now;
        // Month and day are not zero-padded, so the expected name must be built the same way.
        string report = @"C:\IntexReport\Planning\染色查询_" + now.Year + now.Month + now.Day + ".xls";
        ISheet sheet;
        using (FileStream fs = File.OpenRead(report))
            sheet = new HSSFWorkbook(fs).GetSheetAt(0);
        // Deleting before the asserts leaves no file behind when one fails.
        File.Delete(report);
        // Index 4 is Excel row 5. Cells 0, 1, 3 and 12 are ARTICLE, YARN, QTY and NAME in
        // QueryDSTPLAN's column order, and QTY must come back numeric.
        IRow row = sheet.GetRow(4);
        Assert.Equal("A1", row.GetCell(0).StringCellValue);
        Assert.Equal("涤纶纱", row.GetCell(1).StringCellValue);
        Assert.Equal(12.5, row.GetCell(3).NumericCellValue);
        Assert.Equal("张三", row.GetCell(12).StringCellValue);
        Assert.Equal("QTY", sheet.GetRow(3).GetCell(3).StringCellValue);
        // With one plan row, nothing is written below row 5.
        Assert.Null(sheet.GetRow(5));
    }
}
