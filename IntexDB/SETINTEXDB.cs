using System.Data;
namespace INTEX.DataBase
{
    /// <summary>
    /// Intex 数据集
    /// </summary>
    public class SETINTEXDB : DataSet
    {
    }
}
