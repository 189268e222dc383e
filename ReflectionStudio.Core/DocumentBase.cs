/*
 * Base for document controls: SetUp is an empty virtual hook that receives the caller's parameter
 * dictionary.
 */
using System.Collections.Generic;
using System.Windows.Controls;
namespace ReflectionStudio.Components.UserControls
{
    /// <summary>
    /// 单据的基类：程序建好单据后以参数调用 SetUp
    /// </summary>
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
