using System.ComponentModel;

namespace NewReport.Internals
{
    /// <summary>
    /// Base of the objects the views bind to: tells the bindings when a property changes.
    /// </summary>
    public class BaseView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace NewReport.Compare
{
    /// <summary>Holds the namespace that the configurator imports; nothing in it is used.</summary>
    internal static class NamespaceHolder
    {
    }
}
