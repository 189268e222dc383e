/*
 * Queries the planning rows for one batch (a two-character prefix plus a six-digit serial) and
 * shows them, and exports planning data to an Excel report. SetUp takes the Oracle connection,
 * parameter set and service proxy from the shared dictionary and creates m_Data, so it must run
 * before either button is used. btnQuery_Click turns the text boxes into a one-row input table,
 * merges the query result into the SetData resource and binds the DSTPLAN_AB50 table to the
 * vwDSTPLAN view. btnPrint_Click gets an Excel agent through a second helper and hands it, with
 * freshly built data, to DSTAB50AV95Report.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ReflectionStudio.Core.Helpers;
using INTEX.DataBase;
using System.Data;
using System.Data.OracleClient;
using ReflectionStudio.Components.UserControls;
namespace WPFExcelReport
{
    /// <summary>
    /// DSTAB50AV95.xaml 的互動邏輯
    /// </summary>
    public partial class DSTAB50AV95 : DocumentBase
    {
        #region 连接数据库
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        #endregion
        #region 刷新服务（GetDataService）
        public INTEX.DataBase.SETINTEXDB SetData
        {
            get
            {
                return (INTEX.DataBase.SETINTEXDB)this.TryFindResource("SetData");
            }

        }
        private System.Windows.Data.CollectionViewSource vwDSTPLAN
        {
            get
            {
                return ((System.Windows.Data.CollectionViewSource)(this.TryFindResource("vwDSTPLAN")));
            }
        }

        private System.Data.DataRow dwDSTPLAN
        {
            get
            {
                if (vwDSTPLAN.View == null)
                    return null;
                // Returns null when there is no view or nothing is selected; otherwise the
                // selected DataRowView is unwrapped to its DataRow.
                if (vwDSTPLAN.View.CurrentItem == null)
                    return null;
                return ((System.Data.DataRowView)vwDSTPLAN.View.CurrentItem).Row;
            }
        }
        #endregion
        private DSTAB50AV95Data m_Data;
        private DSTAB50AV95Data m_DataX;
        public DataSet dsParamaters;
        private DSTAB50AV95Report m_rpt;
        /// <summary>
        /// 缸份前缀（2位）
        /// </summary>
        private string KRS
        {
            get
            {
                // Two spaces are prepended so that an entry shorter than two characters still
                // gives Right two characters to take.
                return m_Data.Right("  " + txtABPAUFKRS.Text.Trim(), 2);
            }
        }
        /// <summary>
        /// 缸份流水号（6位）
        /// </summary>
        private string LFD
        {
            get
            {
                // Zeros are prepended so a short serial fills the width; for example "123" becomes
                // "000000123" before Right takes six characters.
                return m_Data.Right("000000" + txtABPAUFLFD.Text.Trim(), 6);
            }
        }

        public System.Data.OracleClient.OracleCommand orlReadCommand = new System.Data.OracleClient.OracleCommand();
        public DSTAB50AV95()
        {
            InitializeComponent();
            this.Name = "生产进展";
        }
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            // The flag is written into the shared dictionary before base.SetUp reads it.
            dicParamater["blBuildCellMastrix"] = false;
            base.SetUp(dicParamater);
            InitializeComponent();
            this.dicParamater = dicParamater;
            OracleDB = (OracleConnection)dicParamater["OracleDB"];
            dsParamaters = (System.Data.DataSet)dicParamater["dsParamaters"];
            proxy = (IntexReptServBLClient)dicParamater["proxy"];
            // The user ID passed here is eight spaces.
            m_Data = new DSTAB50AV95Data(OracleDB, proxy, "        ");
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
        }
        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable tbInput = new DataTable();
                tbInput.Columns.Add("ABPAUFKRS", typeof(string));
                tbInput.Columns.Add("ABPAUFLFD", typeof(string));
                // The column names must match the input fields the query reads; Rows.Add returns
                // the new row, which becomes the query input.
                DataSet ds = m_Data.BuildData(tbInput.Rows.Add(KRS, LFD));
                // Clearing first keeps rows from an earlier query from staying in the bound data.
                SetData.Clear();
                SetData.Merge(ds);
                vwDSTPLAN.Source = SetData.Tables["DSTPLAN_AB50"];
                txtTotal.Text = SetData.Tables["DSTPLAN_AB50"].Rows.Count.ToString();
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            using (ReflectionStudio.Core.Helpers.LongOperation lo = new ReflectionStudio.Core.Helpers.LongOperation(this, "刷新中"))
            {
                // This instance comes from the dictionary constructor and is used only to obtain
                // an Excel agent.
                m_DataX = new DSTAB50AV95Data(dicParamater);
               
                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;
                // A new ExcelAgent is created only when the current agent has no Excel
                // application.
                if (m_DataX.exAgent._app == null)
                {
                    m_DataX.exAgent = new ExcelX.ExcelLib.ExcelAgent(dicParamater);
                }                
                m_rpt = new DSTAB50AV95Report(dicParamater);
                // The report data is built by m_Data with a null input row, not taken from the
                // rows already shown and not from the batch in the text boxes.
                m_rpt.dsSource = m_Data.BuildData(null);
                m_rpt.exAgent = m_DataX.exAgent;
                m_rpt.WriteExcelReport("EXCEL");
            }
        }
    }

    public class DSTAB50AV95Data : BaseFunction
    {
        INTEX.DataBase.Tools.INTEXDBC INTEXDBC;
        INTEX.DataBase.SETINTEXDB INTEXDB = new INTEX.DataBase.SETINTEXDB();

        public DSTAB50AV95Data() { }
        public DSTAB50AV95Data(System.Data.OracleClient.OracleConnection _OracleDB, IntexReptServBLClient _proxy, string userID = "        ")
            : base(_OracleDB, _proxy, userID)
        {
            this.INTEXDBC = new INTEX.DataBase.Tools.INTEXDBC(_OracleDB, _proxy);
        }
        /// <summary>
        /// INTEXDBC is not set by this constructor, so BuildData on such an instance fails inside
        /// its try block and returns an empty DataSet.
        /// </summary>
        public DSTAB50AV95Data(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {

        }
        public System.Data.DataSet BuildData(System.Data.DataRow dwInput)
        {
            DataSet ds = new DataSet();    //返回值
            DataSet dsTmp = new DataSet();
            try
            {
                // The first result table is renamed DSTPLAN_AB50 because both the view binding and
                // the report look it up by that name.
                ds = INTEXDBC.QueryDSTPLAN(dwInput,3);
                ds.Tables[0].TableName = "DSTPLAN_AB50";
                dsTmp.Merge(ds);
            }
            catch (Exception ex)
            {
                ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex);
            }
            // If the query or the rename throws, the error is logged and dsTmp is returned without
            // a DSTPLAN_AB50 table.
            return dsTmp;
        }
    }
}
