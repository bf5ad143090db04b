/*
 * Refresh synchronously invokes an empty delegate at Render priority, so dispatcher work queued at
 * higher priority runs before the call returns.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace NewReport.Objects
{
    public static class ExtensionMethods
    {
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(
            DispatcherPriority.Render, EmptyDelegate
            );
        }

        static Action EmptyDelegate = delegate() { };
    }

}
