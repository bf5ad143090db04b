using System.ComponentModel;

namespace JobCollection
{
	/// <summary>
	/// Base of the objects the lists bind to: tells the bindings when a property changes.
	/// </summary>
	public class Model : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
