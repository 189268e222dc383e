/*
 * Sets the app-wide wait cursor when built and clears the override on Dispose, so a using block
 * restores the cursor even after an exception.
 */
using System;
using System.Windows;
using System.Windows.Input;
namespace ReflectionStudio.Core.Helpers
{
    /// <summary>
    /// 耗时操作：显示等待光标，直到 Dispose
    /// </summary>
    public class LongOperation : IDisposable
    {
        public LongOperation(FrameworkElement element, string message)
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }
        public void Dispose()
        {
            Mouse.OverrideCursor = null;
        }
    }
}
