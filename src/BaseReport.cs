/*
 * Subclasses implement WriteExcelReport and read dsSource and exAgent, which callers assign after
 * construction. The dictionary constructor keeps nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
namespace WPFExcelReport
{
    /// <summary>
    /// Excel 报表的基类
    /// </summary>
    public abstract class BaseReport
    {
        public ExcelX.ExcelLib.ExcelAgent exAgent;
        public DataSet dsSource;
        public string filename;
        public BaseReport() { }
        public BaseReport(Dictionary<string, object> dicParamater) { }
        /// <summary>
        /// 取右边 n 个字符
        /// </summary>
        public string Right(string value, int n)
        {
            return value.Substring(Math.Max(0, value.Length - n));
        }
        public abstract void WriteExcelReport(string fileType);
        /// <summary>
        /// 数据库以单字节字符集存放 GB2312 字节，读回的字符串一字节一字符（ISO-8859-1），转回中文
        /// </summary>
        public string GetGB2312Value(string value)
        {
            // Latin-1 turns each char U+0000–U+00FF back into its byte, so the stored bytes return
            // exactly. GB2312 then reads each two-byte pair as one Chinese character.
            return Encoding.GetEncoding("GB2312").GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(value));
        }
    }
}
