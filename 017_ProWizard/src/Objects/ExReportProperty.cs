using System;

using WizardClassLibrary;

namespace ProWizard.Objects
{
   #region BaseView

	/// <summary>
	/// Determines if something is changed in the object and likes add/remove
	/// </summary>
	public class BaseView : JobCollection.Model
   {
   }
	#endregion BaseView

   /// <summary>
	/// This class is used for report property list view
	/// </summary>
   public class ExReportProperty : BaseView
   {
		#region Public Properties

		/// <summary>
		/// Gets and sets the report property label (header)
		/// </summary>
		public String PropertyLabel
		{
			// Each setter raises OnPropertyChanged, so the two-way bound text box in the
			// properties list picks up changes from code, for example from merge.
			get { return propertyLabel; }
			set
			{
				propertyLabel = value;
				OnPropertyChanged("PropertyLabel");
			}
		}

		/// <summary>
		/// Gets and sets the report property value
		/// </summary>
		public String PropertyValue
		{
			get { return propertyValue; }
			set
			{
				propertyValue = value;
				OnPropertyChanged("PropertyValue");
			}
		}

		#endregion Public Properties

		#region Data

		private string propertyLabel;
		private string propertyValue;

		#endregion Data
	}
}
