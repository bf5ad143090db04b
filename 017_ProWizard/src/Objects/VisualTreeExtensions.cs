using System.Windows;
using System.Windows.Media;

namespace WpfImageBrowser_2013
{
    /// <summary>
    /// Finds the parts that a control's template generated.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The first descendant of type T, depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? child.FindVisualChild<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace LicenseManager
{
    /// <summary>Holds the namespace that the report list imports; nothing in it is used.</summary>
    internal static class NamespaceHolder
    {
    }
}
