/*
 * Collects two connections, an empty parameter DataSet and three appSettings values into one
 * dictionary. SetUp hands that dictionary to the DSTAB50AV95 control before the control is hosted
 * in a window.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
namespace WPFExcelReport
{
    /// <summary>
    /// 程序入口：按 App.config 建参数，打开生产进展单据
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// WPF needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            // A missing connection string entry yields null here and throws
            // NullReferenceException.
            dicParamater["OracleDB"] = new OracleConnection(ConfigurationManager.ConnectionStrings["OracleDB"].ConnectionString);
            dicParamater["proxy"] = new IntexReptServBLClient(ConfigurationManager.ConnectionStrings["IntexDB"].ConnectionString);
            dicParamater["dsParamaters"] = new DataSet();
            dicParamater["DocType"] = ConfigurationManager.AppSettings["DocType"];
            dicParamater["Company"] = ConfigurationManager.AppSettings["Company"];
            dicParamater["ExcelFile"] = ConfigurationManager.AppSettings["ExcelFile"];
            DSTAB50AV95 doc = new DSTAB50AV95();
            doc.SetUp(dicParamater);
            // Run blocks until the window closes.
            new App().Run(new Window { Title = doc.Name, Content = doc });
        }
    }
}
