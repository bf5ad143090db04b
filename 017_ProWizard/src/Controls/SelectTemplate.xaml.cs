using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Effects;

using WizardClassLibrary;

using ProWizard.Enums;
using ProWizard.Objects;
using ImageTemplateItem = NewReport.Objects.ImageTemplateItem;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ProWizard.Controls
{
   public partial class SelectTemplate
   {
		#region Constructor

      public SelectTemplate()
		{
			InitializeComponent();
			displayMessage = new MessagePopup();
			imageListTemplate = new ObservableCollection<ImageTemplateItem>();
			listBoxTemplates.DataContext = ImageListTemplate;
			listBoxTemplates.SelectionChanged += new SelectionChangedEventHandler(listBoxTemplates_SelectionChanged);
		}
		#endregion Constructor

		#region Event handling * Logic

		#region Public Ovverride Functions

		/// <summary>
		/// Template page is displayed
		/// </summary>
		/// <param name="templatePath">Document template name</param>
		/// <param name="warnIfOK"></param>
		public void SetTemplate(string templatePath, int templatePageNo, bool warnIfOK, Log log)
		{
			m_warnIfOK = warnIfOK;
			m_currrentTemplatePageNo = templatePageNo;
         m_log = log;

			m_templatePath = templatePath;

			m_templateFolder = GetThermaCAMTemplateFolder();
		}

		#endregion Public Ovveride Functions

		/// <summary>
		/// Remembers the chosen template in the user settings and raises WordTemplateChanged only
		/// when the file still exists.
		/// </summary>
		private void listBoxTemplates_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (listBoxTemplates.SelectedItems.Count > 0)
			{
				int idx = listBoxTemplates.SelectedIndex;

				m_templatePath = imageListTemplate[idx].TemplateFilePath;
				m_templateFolder = GetThermaCAMTemplateFolder();

				// The setting is saved before the file check, so a path that has since gone
				// missing is still stored as the last template.
				ProWizard.Properties.Settings.Default.Template = m_templatePath;
				ProWizard.Properties.Settings.Default.Save();

				if (File.Exists(m_templatePath) == false)
				{
					string msg = ReportResourceManager.GetResourceString("STRING_TEMPLATENOTFOUND");
					string caption = ReportResourceManager.GetResourceString("TAB_TEMPLATES");
					displayMessage.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

					// When the file is missing, the list is rebuilt from the folder so the stale
					// entry disappears.
					FillTemplatesListView();
				}
				else
				{
					if (WordTemplateChanged != null)
						WordTemplateChanged(m_templatePath);
				}
			}
			else
			{
				m_templatePath = string.Empty;
			}
		}

		/// <summary>
		/// Lists the Word templates in the template folder, skipping names that start with '~'.
		/// </summary>
		public void FillTemplatesListView()
		{
			imageListTemplate.Clear();

			Assembly assembly = Assembly.GetExecutingAssembly();

			// Add the images to the imageList (Small and Large)
			try
			{
				// When the folder is missing or empty, the list is simply left empty.
				if (Directory.Exists(m_templateFolder))
				{
					const string filterExtensions = "dotx|dotm";

					// The "*.dot" search pattern also returns longer extensions; the regex then
					// keeps only names ending in .dotx or .dotm.
					var fileNames = from item in Directory.GetFiles(m_templateFolder, templateExtension)
										 where Regex.IsMatch(item, @"^.+\.(" + filterExtensions + ")$")
										 select item;

					foreach (String fname in fileNames)
					{
						string templateFileName = Path.GetFileNameWithoutExtension(fname);
						// Files whose names start with '~' are skipped.
						if (!templateFileName.StartsWith(tildeCharacter))
						{
							ImageTemplateItem item = new ImageTemplateItem();
							item.FileName = templateFileName;
							Stream s = assembly.GetManifestResourceStream("ProWizard.Images.word-icon50x50-1.png");
							item.ImageTemplate = ConvertDrawingImageToWPFImage(System.Drawing.Bitmap.FromStream(s));
							item.TemplateFilePath = fname;
							imageListTemplate.Add(item);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// In Client is the TemplateSelected event that sets the last template selected
		/// This function is always called when user changes page to document page from page Media
		/// </summary>
		public void SelectLastTemplate()
		{
			// The path comparison ignores case. When no entry matches, the selection is left
			// unchanged.
			for (int idx = 0; idx < imageListTemplate.Count; idx++)
			{
				if (string.Compare(m_templatePath, imageListTemplate[idx].TemplateFilePath, true) == 0)
				{
					listBoxTemplates.SelectedIndex = idx;
					break;
				}
			}
		}

		/// <summary>
		/// Looks for the folder in this order: the configured setting, then the registry entry,
		/// then the Word user templates folder with an "IR" subfolder. Returns an empty string when
		/// none of these exists.
		/// </summary>
		private string GetThermaCAMTemplateFolder()
		{
			string path = ProWizard.Properties.Settings.Default.TemplateFolder;
			if (path.Length > 0 && Directory.Exists(path))
				return path;

			// Get the path to application templates from the registry
			try
			{
				Microsoft.Win32.RegistryKey key;
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting");
				// When the key is absent, key is null and the exception is caught, so path falls
				// through to the checks below.
				path = key.GetValue("TemplateDir") as string;
				path = Valvobex.Cronos.Diagnostics.Log.Extensions.ExpandEnvironmentVariables(path);
			}
			catch
			{
			}

			// The null check is needed because the registry value may be missing or not a string.
			if (path != null && path.Length > 0 && Directory.Exists(path))
				return path;

			// Get the path to user templates
			if (WordApp.StartApp())
			{
				path = WordApp.GetUserTemplatesPath();

				if (path.Length > 0)
				{
					// Add IR subdir if it exists
					if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
						path += Path.DirectorySeparatorChar;
					// An "IR" subfolder is appended to the Word user templates path, and it is
					// used only if it exists.
					path += "IR";

					// If the IR subdir exists, we'll use that as the template folder
					if (Directory.Exists(path))
					{
						return path;
					}
				}
			}

			return string.Empty;
		}

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		public Image ConvertDrawingImageToWPFImage(System.Drawing.Image gdiImg)
		{
			Image imgControl = new Image();
			using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(gdiImg))
			{
				IntPtr hBitmap = bmp.GetHbitmap();
				try
				{
					ImageSource WpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
					imgControl.Source = WpfBitmap;
				}
				finally
				{
					DeleteObject(hBitmap);
				}
			}

			return imgControl;
		}
		#endregion Event handling * Logic

		#region Public Properties

		/// <summary>
		/// Gets and sets the tamplate folder
		/// </summary>
		/// <returns></returns>
		public string TemplateFolder
		{
			get { return m_templateFolder; }
			// Setting this property also saves it to the user settings, so
			// GetThermaCAMTemplateFolder picks it first next time.
			set { m_templateFolder = value;
			      ProWizard.Properties.Settings.Default.TemplateFolder = value;
			      ProWizard.Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// Gets and sets the image list for templates
		/// </summary>
		/// <returns></returns>
		public System.Collections.ObjectModel.ObservableCollection<ImageTemplateItem> ImageListTemplate
		{
			get { return imageListTemplate; }
			set { imageListTemplate = value; }
		}

		/// <summary>
		/// Gets and sets the template path
		/// </summary>
		/// <returns></returns>
		public string TemplatePath
		{
			get { return m_templatePath; }
			set { m_templatePath = value; }
		}
		/// <summary>
		/// Returns the saved template settings
		/// </summary>
		/// <returns></returns>
		public TemplateFile TemplateFile
		{
			get { return m_templateFile; }
		}
		#endregion Public Properties

		#region Delegates

      public delegate void WordTemplateChangedEventHandler(string temp);
      public event WordTemplateChangedEventHandler WordTemplateChanged;

		#endregion Delegates

		#region Data

		// Same datas for every class that has the method
		private const string templateExtension = "*.dot";
		private const string tildeCharacter = @"~";
		private String m_templateFolder;

		// The template configuration file is the actual template selected in ProWizard wizard
		// Not necessarily the template controller actual template file
		private string m_templatePath;
		private TemplateFile m_templateFile;

		// It's selected in the template controller window
		// Not necessarily the template configuration actual template file

		private TemplateFiles m_templateFiles = new TemplateFiles();
		private bool m_warnIfOK;
		private string m_oldTemplatePath;
		private int m_currrentTemplatePageNo;
		// Logg class
		private Log m_log;

		public MessagePopup displayMessage;
		public ObservableCollection<ImageTemplateItem> imageListTemplate;

		#endregion Data
	}
}
