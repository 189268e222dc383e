/*
 * Writes an error to the System.Diagnostics trace listeners: the exception message first, then the
 * caller's message on the next line.
 */
using System;
using System.Diagnostics;
namespace ReflectionStudio.Core.Events
{
    public static class Tracer
    {
        /// <summary>
        /// 记录错误
        /// </summary>
        public static void Error(string message, Exception ex)
        {
            Trace.TraceError(ex.Message + Environment.NewLine + message);
        }
    }
}
