// 替身（stand-in）：Intex 报表服务的客户端。此处无法连到该服务，
// 故在一个代替 Intex Oracle 数据库的 SQLite 文件上执行 INTEXDBC 交来的命令。
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
namespace WPFExcelReport
{
    public class IntexReptServBLClient
    {
        private string m_ConnectionString;
        public IntexReptServBLClient(string connectionString)
        {
            m_ConnectionString = connectionString;
            //文件中没有 DSTPLAN 表时建表
            using (StreamReader sr = new StreamReader(typeof(IntexReptServBLClient).Assembly.GetManifestResourceStream("DSTPLAN.sql")))
            using (SqliteConnection conn = new SqliteConnection(m_ConnectionString))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = sr.ReadToEnd();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 执行命令（文本及参数），返回结果
        /// </summary>
        public DataSet GetData(IDbCommand command)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = new SqliteConnection(m_ConnectionString))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = command.CommandText;
                foreach (IDataParameter p in command.Parameters)
                {
                    cmd.Parameters.AddWithValue(p.ParameterName, p.Value);
                }
                DataTable dt = new DataTable();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    dt.Load(reader);
                }
                ds.Tables.Add(dt);
            }
            return ds;
        }
    }
}
