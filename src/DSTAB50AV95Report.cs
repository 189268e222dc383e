/*
 * Produces an Excel workbook of planning rows and opens it in Excel. WriteExcelReport names the
 * file after the current date and calls LocalFile. LocalFile calls CreateFile, which opens the
 * template, creates a sheet, fills it through FillInExcelData and saves it; LocalFile then moves
 * the saved file into a fixed report folder and starts Excel on it. The caller must set dsSource
 * and exAgent before calling WriteExcelReport. The constructor reads DocType, Company and
 * ExcelFile from the dictionary, and a missing key throws there.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections;
using System.IO;
using System.Data;
using System.Data.OracleClient;
using System.Diagnostics;
namespace WPFExcelReport
{
    class DSTAB50AV95Report : BaseReport
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        private string ABPAUFKRS;   //缸号前缀
        private string ABPAUFLFD;   //流水号
        private string ABPAUFPOS;    //卷号
        private string WBBTP;        //WBBTP
        private string DocType;     //单据类型
        private string strCompany;  //工厂
        private string strExcelFile; //给EXCEL抬头赋值

        private string Today
        {
            get
            {
                DateTime s = System.DateTime.Now;
                // Month and day are zero-padded, so month 3 and day 5 give "03" and "05" after the
                // year.
                return s.Year.ToString() + Right("00" + s.Month.ToString(), 2)+ Right("00" + s.Day.ToString(), 2);
            }
        }
        public System.Data.OracleClient.OracleCommand orlReadCommand = new System.Data.OracleClient.OracleCommand();
        public DataSet setUI = new DataSet();
        private string CellName = "";
        private string CellValue = "";
        public DSTAB50AV95Report() : base() { }
        public DSTAB50AV95Report(Dictionary<string, object> dicParamater) : base(dicParamater)
        {
            DocType = dicParamater["DocType"].ToString().Trim();
            strCompany = dicParamater["Company"].ToString().Trim();  //此处可得知登陆为什么工厂（SH10\SH30）
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
        }
        /// <summary>
        /// 填充报表数据
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="setSource"></param>
        /// <param name="xStart"></param>
        /// <param name="yStart"></param>
        public void FillInExcelData(ArrayList columns, DataSet setSource,int xStart =4,int yStart=1)
        {
            DataTable dt;
            try
            {
                //获得数据
                dt = new DataTable();
                dt.Columns.Add("ARTICLE", typeof(string));
                dt.Columns.Add("YARN", typeof(string));
                dt.Columns.Add("FDDIS", typeof(string));
                dt.Columns.Add("QTY", typeof(string));
                dt.Columns.Add("UNIT", typeof(string));
                dt.Columns.Add("REQDATE", typeof(string));//注：DATE类型要转化为STRING类型，EXCEL导出时才不会出错；
                dt.Columns.Add("JW", typeof(string));
                dt.Columns.Add("ABPORDER", typeof(string));
                dt.Columns.Add("CYARN", typeof(string));
                dt.Columns.Add("ABPLIEFDAT", typeof(string));
                dt.Columns.Add("ABPERLKZ", typeof(string));
                dt.Columns.Add("ABPERLDAT", typeof(string));
                dt.Columns.Add("NAME", typeof(string));
                // MissingSchemaAction.Ignore drops any source column not listed above, and listed
                // columns absent from the source stay DBNull; the column order above is the column
                // order written to the sheet.
                dt.Merge(setSource.Tables["DSTPLAN_AB50"], false, MissingSchemaAction.Ignore);
               foreach (DataRow dr in dt.Rows)
                {
                    // A DBNull value becomes an empty string through ToString before conversion.
                    dr["YARN"] = GetGB2312Value(dr["YARN"].ToString()).Trim();
                    dr["NAME"] = GetGB2312Value(dr["NAME"].ToString()).Trim();
                }
                 
                   
              
                this.exAgent.DataTableToExcel(dt, xStart, yStart);
                int RowTotal = dt.Rows.Count;
                // The range uses fixed coordinates rather than xStart, and its end row grows with
                // the data: 10 rows give an end row of 14.
                this.exAgent.BatchConvert2Number(4, 4, RowTotal + 4, 4);//EXCEL表转化为数值
                this.exAgent.SetCellValue(3, 1, "", false);
               
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }

        }
        /// <summary>
        /// Excel报表――报表类型
        /// </summary>
        public override void WriteExcelReport(string fileType)
        {
            try
            {
                // This replaces the ExcelFile value taken from the dictionary in the constructor.
                strExcelFile = @"DST\DSTStandard.xls";
              
                // Unlike Today, month and day are not padded here, so month 3 and day 5 give the
                // year followed by "35".
                string szToDay = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString();
                filename = "染色查询_" + szToDay;
                exAgent.CheckWorkBook(filename);
                LocalFile(filename);
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
        }
        private string CreateFile(string orderno)
        {
            string tempFileName = "";
            string SheetName = "AB50AV95DOC";
            // The template path is fixed under the application folder, whatever ExcelFile holds.
            string templatePath = System.IO.Path.Combine(ReflectionStudio.Core.PathHelper.ApplicationPath, @"Report\DST\DSTStandard.xls");
            try
            {
                string szKONAP = "";
                exAgent.Open(templatePath);
                exAgent.Company = this.strCompany;
                exAgent.strExcelFile = strExcelFile;
                // The sheet title is the file name with ".xls" removed.
                exAgent.CreateNewSheet(orderno, SheetName, orderno.Replace(".xls", ""), szKONAP,"");
                // The agent's file name is read here, before saving; it is the path that LocalFile
                // later moves.
                tempFileName = exAgent.FileName;
                //填充数据
                FillInExcelData(null, dsSource, 5, 1);
                exAgent.Save("");
                exAgent.Close();
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
            // If an error occurs before the file name is read, an empty string is returned.
            return tempFileName;
        }
        private void LocalFile(string orderno)
        {
            string tempFileName = orderno + ".xls";
            string FileName = @"C:\Windows\Temp\" + tempFileName;
            string tempFilePath = "";
            try
            {
                tempFilePath = this.CreateFile(tempFileName);
                FileName = @"C:\IntexReport\Planning\" + tempFileName;
                // File.Move throws when the destination already exists, so an earlier report with
                // the same name is deleted first.
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                File.Move(tempFilePath, FileName);
                // Excel is started on the moved file; any failure in creating, moving or starting
                // is logged, not thrown.
                Process.Start("EXCEL.EXE", FileName);
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
            finally
            {
                // After a successful move nothing remains at tempFilePath; this cleanup only
                // removes a saved file left behind when the move failed, and an empty path makes
                // File.Exists return false.
                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
            }
        }
    }
}
