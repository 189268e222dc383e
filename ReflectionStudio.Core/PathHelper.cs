/*
 * Gives the current application domain's base directory; the test finds the report template under
 * it.
 */
using System;
namespace ReflectionStudio.Core
{
    public static class PathHelper
    {
        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string ApplicationPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
