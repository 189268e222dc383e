/*
 * Base for document data classes. One constructor keeps the Oracle connection and proxy for
 * queries, and another builds only an Excel agent, so each instance has just the fields its
 * constructor set.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
namespace WPFExcelReport
{
    /// <summary>
    /// 单据数据类的基类
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public ExcelX.ExcelLib.ExcelAgent exAgent;
        public BaseFunction() { }
        public BaseFunction(OracleConnection _OracleDB, IntexReptServBLClient _proxy, string userID = "        ")
        {
            OracleDB = _OracleDB;
            proxy = _proxy;
        }
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelX.ExcelLib.ExcelAgent(DicGlobalPara);
        }
        /// <summary>
        /// 取右边 n 个字符
        /// </summary>
        public string Right(string value, int n)
        {
            // Math.Max clamps the start: Right("AB50", 2) gives "50", and Right("AB", 5) gives the
            // whole "AB".
            return value.Substring(Math.Max(0, value.Length - n));
        }
    }
}
