/*
 * Reads rows of the DSTPLAN dyeing plan. The Oracle connection only creates the command, and the
 * proxy runs it and returns the result as a DataSet. Passing a row narrows the query to one lot,
 * and passing null returns the whole plan.
 */
using System.Data;
using System.Data.OracleClient;
using WPFExcelReport;
namespace INTEX.DataBase.Tools
{
    public class INTEXDBC
    {
        private OracleConnection OracleDB;
        private IntexReptServBLClient proxy;
        public INTEXDBC(OracleConnection _OracleDB, IntexReptServBLClient _proxy)
        {
            OracleDB = _OracleDB;
            proxy = _proxy;
        }
        /// <summary>
        /// 染色计划：dwInput 的缸号（ABPAUFKRS、ABPAUFLFD）的行；dwInput 为 null 时取全部
        /// </summary>
        public DataSet QueryDSTPLAN(DataRow dwInput, int option)
        {
            OracleCommand or1 = OracleDB.CreateCommand();
            or1.CommandText = "SELECT ARTICLE, YARN, FDDIS, QTY, UNIT, REQDATE, JW, ABPORDER, CYARN,"
                + " ABPLIEFDAT, ABPERLKZ, ABPERLDAT, NAME FROM DSTPLAN";
            if (dwInput != null)
            {
                or1.CommandText += " WHERE ABPAUFKRS = :ABPAUFKRS AND ABPAUFLFD = :ABPAUFLFD";
                // The names match the :ABPAUFKRS and :ABPAUFLFD placeholders. dwInput must have
                // both columns, or the DataRow indexer throws.
                or1.Parameters.Add("ABPAUFKRS", OracleType.VarChar).Value = dwInput["ABPAUFKRS"];
                or1.Parameters.Add("ABPAUFLFD", OracleType.VarChar).Value = dwInput["ABPAUFLFD"];
            }
            return proxy.GetData(or1);
        }
    }
}
