using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

using WizardClassLibrary;

using ProWizard.Enums;
using ProWizard.Objects;


namespace ProWizard.Controls
{
   public partial class ReportPropertiesTab
   {
		#region Constructors

		/// <summary>
		/// Hosts the editable list of report property label/value pairs for the current template,
		/// with merge, save and revert commands.
		/// </summary>
		public ReportPropertiesTab()
		{
			InitializeComponent();

			// Create the list for the report propertys
			reportPropertyList = new ObservableCollection<ExReportProperty>();

			// Create an object for template files number in ProWizard.ini file
			m_templateFiles = new TemplateFiles();

			// Create an object for message popup
			displayMessage = new MessagePopup();

			// Create an object for editing
			editingControl = new TextBox();

			// Add the report property list to list box.
			lbReportProperties.ItemsSource = reportPropertyList;

			// Must run after InitializeComponent, since it sets tooltips on the buttons created
			// there.
			LoadResourceStrings();
		}

		#endregion Constructors

		#region public properties

		public TemplateFile m_templateFile{get; set;}

		public String TemplatePath
		{
			get { return templatePath; }
			set { templatePath = value; }
		}
		/// <summary>
		/// Gets and sets which template file is the actual template file
		/// <returns></returns>
		public TemplateFile m_TemplateFile
		{
			get { return m_templateFile; }
			set { m_templateFile = value; }
		}
		/// <summary>
		/// Gets and sets the number of templates files in the template controller
		/// </summary>
		/// <returns></returns>
		public TemplateFiles m_TemplateFiles
		{
			get { return m_templateFiles; }
			set { m_templateFiles = value; }
		}
		/// <summary>
		/// Gets and sets the report property list
		/// </summary>
		/// <returns></returns>
		public ObservableCollection<ExReportProperty> ReportPropertyList
		{
			get { return reportPropertyList; }
			set { reportPropertyList = value; }
		}

		/// <summary>
		/// Gets the default directory
		/// </summary>
		/// <returns></returns>
		string DefaultDir
		{
			// Creates the folder on first read so the file dialogs always open in an existing
			// directory.
			get
			{
				if (!Directory.Exists(defaultDir))
					Directory.CreateDirectory(defaultDir);

				return defaultDir;
			}
		}
		/// <summary>
		/// Get the Property Settings file name open dialog's
		/// </summary>
		/// <returns></returns>
		public String PropertySettingsFile
		{
			// Every read of this property opens a modal dialog; it returns an empty string when
			// the user cancels.
			get
			{
				OpenFileDialog dlgWindow = new OpenFileDialog();
				dlgWindow.InitialDirectory = DefaultDir;
				dlgWindow.CheckFileExists = true;

				string s = ReportResourceManager.GetResourceString("STRING_FILTER_PROPERTYSETTINGSFILE");

				// The resource manager returns "???" for a missing key, so a built-in filter is
				// used instead.
				if (s == "???")
				{
					s = "Wizard Property Settings File (*.txt)|*.txt";
				}

				dlgWindow.Filter = s;
				Nullable<bool> result = dlgWindow.ShowDialog();

				return dlgWindow.FileName;
			}
		}
		/// <summary>
		/// Gets and sets the message popup
		/// </summary>
		/// <returns></returns>
		MessagePopup DisplayMessage
		{
			get { return displayMessage; }
			set { displayMessage = value; }
		}
		#endregion public properties

		#region Methods

		/// <summary>
		/// Fills the report property list box with properties from the template file
		/// </summary>
		public void FillPropertyList()
		{
			// Clearing first makes this a full reload, so any unsaved edits in the list are
			// discarded.
			reportPropertyList.Clear();

			if (m_templateFile != null)
			{
				foreach (ReportProperty rp in m_templateFile.ReportProperties)
				{
					ExReportProperty eRp = new ExReportProperty();
					eRp.PropertyLabel = rp.PropertyLabel;
					eRp.PropertyValue = rp.PropertyValue;
					
					// A null or empty template value is normalised to an empty string on both the
					// template and the list item, so the text box never binds to null.
					if (eRp.PropertyValue == null || rp.PropertyValue.Length <= 0)
					{
						rp.PropertyValue = string.Empty;
						eRp.PropertyValue = string.Empty;
					}
					reportPropertyList.Add(eRp);
				}
			}
		}

		/// <summary>
		/// Update the properties from report property list
		/// </summary>
		public void UpdateProperties()
		{
			foreach (ExReportProperty prop in reportPropertyList)
			{
				// FindReportProperty never returns null; when no label matches it returns an item
				// whose label and value are both null.
				ExReportProperty eProp = FindReportProperty(m_templateFile.ReportProperties, prop.PropertyLabel);

				if (eProp.PropertyLabel != null)
				{
					ReportProperty existing = m_templateFile.ReportProperties.Find(p => p.PropertyLabel == prop.PropertyLabel);
					existing.PropertyValue = prop.PropertyValue;
				}
				else
				{
					// New
					ReportProperty newProp = new ReportProperty();
					newProp.PropertyValue = prop.PropertyValue;
					newProp.PropertyLabel = prop.PropertyLabel;
					m_templateFile.ReportProperties.Add(newProp);
				}
			}
		}

		/// <summary>
		/// Gets the report property as a extended property
		/// The label has no underscore
		/// Used for the Properties tab
		/// </summary>
		/// <param name="props">List of report properties</param>
		/// <param name="text">The underscored label</param>
		/// <returns></returns>
		private ExReportProperty FindReportProperty(List<ReportProperty> props, string text)
		{
			// Only the first matching label is copied; later duplicates are ignored.
			ExReportProperty rp = new ExReportProperty();

			foreach (ReportProperty prop in props)
			{
				if (prop.PropertyLabel == text)
				{
					rp.PropertyLabel = prop.PropertyLabel;
					rp.PropertyValue = prop.PropertyValue;
					break;
				}
			}

			return rp;
		}

		/// <summary>
		/// Gets the item index if the text is in the list view
		/// </summary>
		/// <param name="itemKey">What item that has to be searhed for</param>
		/// <returns>The index if found. -1 if not found</returns>
		private int FindTextInListView(string itemKey)
		{
			// Starts at -1 so that the first increment gives index 0; the result is the position
			// in reportPropertyList.
			int idx = -1;

			foreach (ExReportProperty prop in reportPropertyList)
			{
				idx = idx + 1;
				if (itemKey == prop.PropertyLabel)
				{
					return idx;
				}
			}

			return -1;

		}

		/// <summary>
		/// Update the property settings
		/// </summary>
		private void UpdatePropertySettings(string path)
		{
			// An empty path comes from a cancelled open dialog; returning here leaves the previous
			// mySettings in place.
			if (string.IsNullOrEmpty(path) ||
				 path == string.Empty)
			{
				return;
			}

			// Settings are rebuilt from scratch on each read so that keys from an earlier file do
			// not carry over.
			mySettings.Clear();

			using (StreamReader sr = new StreamReader(path))
			{
				String line = sr.ReadLine();
				//Continue to read until you reach end of file
				while (line != null)
				{
					if (!string.IsNullOrEmpty(line))
					{
						// Only lines with exactly one '=' are used. "Site = A=B" splits into three
						// parts and is skipped, and so is the header line written by
						// SavePropertySettings.
						string[] temp = line.Split('=');

						if (temp.Length == 2)
						{
							// When a key repeats, the first occurrence wins.
							if (!mySettings.ContainsKey(temp[0].Trim()))
								mySettings.Add(temp[0].Trim(), temp[1].Trim());
						}
					}

					//Read the next line
					line = sr.ReadLine();
				}
			}
		}

		/// <summary>
		/// Gets the property settings
		/// </summary>
		public void GetPropertySettings()
		{
			Result userResult = Result.Undefined;

			// Opens the file dialog through PropertySettingsFile and fills mySettings from the
			// chosen file.
			UpdatePropertySettings(PropertySettingsFile);

			foreach (var item in mySettings)
			{
				int idx = FindTextInListView(item.Key);

				// Only labels already in the list are merged, and only when the value differs, so
				// no new properties are ever added.
				if (idx > -1 && item.Value != reportPropertyList[idx].PropertyValue)
				{
					// Once the user picks Yes to all or No to all, the prompt is not shown again
					// for the remaining items.
					if (userResult != Result.YesToAll && userResult != Result.NoToAll)
					{
						string format = ReportResourceManager.GetResourceString("STRING_FORMAT_MERGE");

						if (format == "???")
							format = "The value of {0} is now '{1}'. Do you want to change the value to '{2}'. The change will only apply to this report session.";

						string command = String.Format(format, reportPropertyList[idx].PropertyLabel, reportPropertyList[idx].PropertyValue, item.Value);

						DisplayMessage.Show(command, ReportResourceManager.GetAppName(), MessageBoxButtons.Overwrite, MessageBoxIcon.Question);

						userResult = DisplayMessage.UserResult;
					}

					// A plain Yes or No applies to the current item only; the next differing item
					// prompts again.
					if (userResult == Result.Yes || userResult == Result.YesToAll)
						reportPropertyList[idx].PropertyValue = item.Value;
				}
			}
		}

		/// <summary>
		/// Save the property settings to user defined file
		/// </summary>
		public void SavePropertySettings()
		{
			SaveFileDialog dlgWindow = new SaveFileDialog();
			dlgWindow.AddExtension = true;
			dlgWindow.InitialDirectory = DefaultDir;

			string s = ReportResourceManager.GetResourceString("STRING_FILTER_PROPERTYSETTINGSFILE");

			if (s == "???")
			{
				s = "Wizard Property Settings File (*.txt)|*.txt";
			}

			dlgWindow.Filter = s;
			Nullable<bool> result = dlgWindow.ShowDialog();

			// ShowDialog returns false on cancel, so nothing is written.
			if (result.Value)
			{
				using (StreamWriter writer = new StreamWriter(dlgWindow.FileName))
				{
					// This header line has no '=', so UpdatePropertySettings skips it when the
					// file is merged back.
					writer.WriteLine("VALVOBEX Professional Reporter Wizard, Property settings");

					foreach (ExReportProperty prop in reportPropertyList)
					{
						// Written as "label = value". The reader trims both sides, so the spaces
						// around '=' do not end up in the label or the value.
						writer.WriteLine(string.Format("{0} = {1}", prop.PropertyLabel, prop.PropertyValue));
					}
					writer.Flush();
					writer.Close();
				}
			}
		}
		/// <summary>
		/// Brings back the saved setting for template file from disk
		/// and updates the list box according the template file
		/// </summary>
		public void RevertPropertySettings()
		{
			string msg = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_USETEMPLATESETTINGS");
			DisplayMessage.Show(msg + "?", msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (Result.Yes == displayMessage.UserResult)
			{
				// The list is reloaded from the template only when TemplateFiles accepts its file
				// name; otherwise the current values stay.
				if (m_TemplateFile != null && m_templateFiles.IsTemplateInfoOK(m_TemplateFile.FileName))
					FillPropertyList();
			}
		}

		#endregion Methods

		#region Event handling & Logic

		private void btnGetSettings_Click(object sender, RoutedEventArgs e)
		{
			GetPropertySettings();
		}
		private void btnSaveSettings_Click(object sender, RoutedEventArgs e)
		{
			SavePropertySettings();
		}
		private void btnRevertSettings_Click(object sender, RoutedEventArgs e)
		{
			RevertPropertySettings();
		}
		private void LoadResourceStrings()
		{
			btnGetSettings.ToolTip = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_MERGEFROMPROPERTYSETTINGS");
			btnRevertSettings.ToolTip = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_USETEMPLATESETTINGS");
			btnSaveSettings.ToolTip = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_SAVEPROPERTYSETTINGS");
		}
		#endregion Event handling & Logic

		#region Data

		private TextBox editingControl;
		private System.Collections.ObjectModel.ObservableCollection<Objects.ExReportProperty> reportPropertyList;
		private String templatePath;
		private TemplateFiles m_templateFiles;
		public Log log;

		private Dictionary<string, string> mySettings = new Dictionary<string, string>();
		private string defaultDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\VALVOBEX Systems";

		private MessagePopup displayMessage;

		#endregion Data

	}
}
