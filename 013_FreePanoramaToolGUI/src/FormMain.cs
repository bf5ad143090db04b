/*
 * Main window logic: one shared file view is moved between the library, tools and report tabs, and
 * its selection, double-click and view-style events go to whichever tab is active. The constructor
 * wires the toolbar and file-view events and starts on the library tab. Load reads the MRU list,
 * and Shown restores the saved image source and folder, then selects the first plugin. Every
 * handler checks _activeTab, so each tab's Select method sets it first. Closing goes through
 * CancelExit, which saves MRU entries and settings and lets the tools plugin refuse the close.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using System.Resources;
using FreePanoramaTool.GUI.Properties;
using System.Reflection;
using System.Drawing;
using System.IO;
using FreePanoramaTool.GUI.Dialogs;
using FreePanoramaTool.GUI.Objects;
using System.Globalization;
using FreePanoramaTool.GUI.UserControls;
using log4net;
using System.Diagnostics;
using ValvobexBSWObjects;
using Mosaik;

namespace FreePanoramaTool.GUI
{
	public partial class FormMain : DevComponents.DotNetBar.Office2007Form
	{
		#region Dll

		/// <summary>
		/// Paired with RegisterWindowMessage below: the constructor broadcasts a message registered
		/// under a fixed name when the form starts.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int SendNotifyMessage(IntPtr hwnd, IntPtr wMsg, IntPtr wParam, IntPtr lParam);

		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
		public static extern uint RegisterWindowMessage(string strMessage);
		#endregion

		/// <summary>
		/// Value held in _activeTab; handlers compare against it to decide which control receives
		/// file-view events.
		/// </summary>
		enum Tabs { Library, Tools, Report }
		/// <summary>
		/// Used for the film-strip view and always for the tools and report tabs;
		/// LargeThumbnailSize is passed for every other library view style.
		/// </summary>
		readonly Size SmallThumbnailSize = new Size(50, 50);
		readonly Size LargeThumbnailSize = new Size(-1, -1);

		private const string REGKEY_THERMACAM_BSW = @"SOFTWARE\VALVOBEX Systems\PanoramaTool\";

		/// <summary>
		/// Name of the last plugin chosen in the toolbar; it is compared with "Image Editor" when
		/// the tools tab is reopened.
		/// </summary>
		string selectedTool = string.Empty;
		static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private Tabs _activeTab;

		public FormMain(string args)
		{
			String languagePath = args;

			// A null or empty argument skips the language scan; otherwise installed languages are
			// read before any control is created.
			if (!string.IsNullOrEmpty(languagePath))
			{
				Languages.Localization.GetInstalledLanguages(languagePath);

			}

			InitializeComponent();

			this.Load += new EventHandler(FormMain_Load);
			// Set ribbon and form color
			RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black);
			Languages.Localization.LanguageChanged += Localization_LanguageChanged;
			// The library and file views fill the main panel; the tools control stays hidden here
			// and is only docked to fill in FormMain_Shown.
			_libraryControl.Dock = DockStyle.Fill;
			_fileViewControl.Dock = DockStyle.Fill;
			_toolsControl.Visible = false;
			// Runs after InitializeComponent so the designer's title is replaced by the localized
			// name; Localization_LanguageChanged repeats it later.
			LoadResourceStrings();
			_fileViewControl.BeforeSelectionChanged += new EventHandler<SelectionChangedEventArgs>(_fileViewControl_BeforeSelectionChanged);
			_fileViewControl.SelectionChanged += new EventHandler<SelectionChangedEventArgs>(_fileViewControl_SelectionChanged);
			_fileViewControl.QuickCollectionCountChanged += new EventHandler<EventArgs>(_fileViewControl_QuickCollectionCountChanged);
			_fileViewControl.FileDoubleClicked += new EventHandler<EventArgs>(_fileViewControl_FileDoubleClicked);
			_mainToolbar.ToolsTabSelected += new EventHandler<EventArgs>(_mainToolbar_ToolsTabSelected);
			_mainToolbar.LibraryTabSelected += new EventHandler<EventArgs>(_mainToolbar_LibraryTabSelected);
			_mainToolbar.ReportTabSelected += new EventHandler<EventArgs>(_mainToolbar_ReportTabSelected);
			_mainToolbar.PluginSelected += new EventHandler<MainToolbar.PluginSelectedEventArgs>(_mainToolbar_PluginSelected);
			_mainToolbar.OptionsSelected += new EventHandler<EventArgs>(_mainToolbar_OptionsSelected);
			_mainToolbar.FileSavedInPlugin += new EventHandler<FileSavedEventArgs>(_mainToolbar_FileSavedInPlugin);
			_mainToolbar.ExitSelected += new EventHandler<EventArgs>(_mainToolbar_ExitSelected);
			_libraryControl.ViewStyleToolbar.ViewstyleChanged += new EventHandler<ViewStyleChangedEventArgs>(ViewStyleToolbar_ViewstyleChanged);
			_libraryControl.ImageSourceChanged += _libraryControl_ImageSourceChanged;
			// 0xffff is HWND_BROADCAST, so the registered message goes to all top-level windows.
			SendNotifyMessage((IntPtr)0xffff, (IntPtr)RegisterWindowMessage("FLIRBSWStartedMsg"), IntPtr.Zero, IntPtr.Zero);
			// Sets _activeTab to Library and hands the shared file view to the library control
			// before the form is shown.
			SelectLibraryTab();
		}



		private void _fileViewControl_FolderDoubleClicked(object sender, EventArgs e)
		{
		
		}

		public void EnableMultiSelect()
		{
			_fileViewControl.EnableMultiSelect();
			
		}

		public void DisableMultiSelect()
		{
			_fileViewControl.DisableMultiSelect();
		}

		void _libraryControl_ImageSourceChanged(object sender, ImageSourceChangedEventArgs e)
		{
		
		}


		void FormMain_Load(object sender, EventArgs e)
		{
			MruProjects.ReadProjectsFromRegistry();
		}

		void FormMain_Shown(object sender, EventArgs e)
		{
			// Restores the saved image source and, for folder sources, the folder. This runs on
			// Shown, after FormMain_Load has read the MRU list.
			LoadSettings();
			_toolsControl.Dock = DockStyle.Fill;
			_mainToolbar.SelectFirstPlugin();
		}

		void _mainToolbar_FileSavedInPlugin(object sender, FileSavedEventArgs e)
		{
			// An empty name refreshes the whole view. A real name is added to the quick collection
			// only when that is the current image source; otherwise nothing happens.
			if (e.FileName.Length == 0)
				_libraryControl.FileViewControl.RefreshContent();
			else
			{
				if (_libraryControl.FileViewControl.IsImageSourceQC())
					QuickCollection.AddFile(e.FileName);
			}
		}

		void _mainToolbar_PluginSelected(object sender, MainToolbar.PluginSelectedEventArgs e)
		{
			_toolsControl.ShowPlugin(e.Plugin);
			selectedTool  = e.Plugin.Instance.Name;

			// The image editor gets a fixed-size window with no minimize box or grip, and single
			// selection, but only while the tools tab is active. Any other plugin or tab restores
			// a sizable window.
			if (e.Plugin.Instance.Name == "Image Editor" && _activeTab == Tabs.Tools)
			{
				MinimizeBox = false;
				FormBorderStyle = FormBorderStyle.Fixed3D;
				this.SizeGripStyle = SizeGripStyle.Hide;
				_mainStatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.None;
				DisableMultiSelect();
			}
			else
			{
				MinimizeBox = true;
				FormBorderStyle = FormBorderStyle.Sizable;
				this.SizeGripStyle = SizeGripStyle.Show;
				_mainStatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
			}

		}

		void _mainToolbar_ReportTabSelected(object sender, EventArgs e)
		{
			EnableMinizeFunction();
			SelectReportTab();
		}

		void _mainToolbar_LibraryTabSelected(object sender, EventArgs e)
		{
			EnableMinizeFunction();
			SelectLibraryTab();
		}

		void _mainToolbar_ToolsTabSelected(object sender, EventArgs e)
		{
			// Reapplies the fixed-size window when the image editor was the last plugin chosen,
			// because switching to library or report called EnableMinizeFunction.
			if (selectedTool == "Image Editor")
			{

				MinimizeBox = false;
				FormBorderStyle = FormBorderStyle.Fixed3D;
				this.SizeGripStyle = SizeGripStyle.Hide;
				_mainStatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.None;
			}
			SelectToolsTab();
		}

		void _mainToolbar_ExitSelected(object sender, EventArgs e)
		{
			if (!CancelExit())
				Application.Exit();
		}

		private void EnableMinizeFunction()
		{
			MinimizeBox = true;
			FormBorderStyle = FormBorderStyle.Sizable;
			this.SizeGripStyle = SizeGripStyle.Show;
			_mainStatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
		}

		/// <summary>
		/// Returns true to cancel. The MRU list and settings are saved first, so they are written
		/// even when the tools plugin then refuses to close.
		/// </summary>
		bool CancelExit()
		{
			bool bCancel = false;
			MruProjects.SaveProjectsToRegistry();
			SaveSettings();
			if ((_activeTab == Tabs.Tools) && (!_mainToolbar.AskPluginIfItIsOkToClose()))
				bCancel = true;
			return bCancel;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = CancelExit();
			
			base.OnClosing(e);
			if (!e.Cancel)
			{
				Process Proc = Process.GetCurrentProcess();
				Proc.Kill();
			}
		}

		void SaveSettings()
		{
			// Stored as the enum's int value; LoadSettings casts it back.
			Settings.Default.ImageSource = (int)_libraryControl.ImageSourceControl.ImageSource;
			try
			{
				// A failure here is logged and does not stop Settings.Default.Save below.
				Pidl.SavePIDL(SelectedFolder);
			}
			catch (Exception ex)
			{
				_log.Error("Save Settings", ex);
			}
            
			Settings.Default.Save();

		}

		void LoadSettings()
		{
			_libraryControl.ImageSourceControl.ImageSource = (ImageSourceControl.Source)Settings.Default.ImageSource;

			// The folder is only restored for the Folder source; other sources keep whatever
			// folder the control already has.
			if(_libraryControl.ImageSourceControl.ImageSource == ImageSourceControl.Source.Folder)
			{
				try
				{
					SelectedFolder = (LogicNP.FolderViewControl.PIDL)Pidl.ReadPIDL();
				}
				catch (Exception ex)
				{
					_log.Error("Load Settings", ex);
				}
			}
		}

		void Localization_LanguageChanged(object sender, EventArgs e)
		{
			LoadResourceStrings();
		}
		
		void _fileViewControl_FileDoubleClicked(object sender, EventArgs e)
		{
			string selectedFile = _fileViewControl.GetSelectedFile();
			// Lowercased so ".JPG" and ".jpg" match. Example: "scan.LNK" gives ".lnk", the
			// shortcut is resolved to its target, say "a.PNG", and the target's ".png" is checked
			// instead.
			string extension = Path.GetExtension(selectedFile).ToLower();

			if (extension == ".lnk")
			{
				selectedFile = QuickCollection.GetShortcutTarget(selectedFile);
				extension = Path.GetExtension(selectedFile).ToLower();
			}


			// Image files are only acted on in the library tab; in the tools or report tab a
			// double-clicked image does nothing. Any other extension is passed to Process.Start,
			// and failures are logged.
			if (extension == ".jpg" || extension == ".jpeg" || extension == ".bmp" || extension == ".img" || extension == ".png")
			{
				if (_activeTab == Tabs.Library)
				{
					_libraryControl.FileDoubleClicked();
					return;
				}
			}
			else
			{
				try
				{
					Process.Start(selectedFile);
				}
				catch (Exception ex)
				{
					_log.Error("Start process " + selectedFile, ex);
				}
			}
		}

		void _fileViewControl_QuickCollectionCountChanged(object sender, EventArgs e)
		{
			_libraryControl.QuickCollectionCountChanged();
		}

		void ViewStyleToolbar_ViewstyleChanged(object sender, ViewStyleChangedEventArgs e)
		{
			if (_activeTab == Tabs.Library)
				_libraryControl.ViewstyleChanged(e.NewViewStyle);

			// Film strip uses the 50x50 SmallThumbnailSize and every other style uses
			// LargeThumbnailSize. This runs in every tab, not only the library.
			if (e.NewViewStyle == ViewStyleToolbar.ImageViewStyle.FilmStrip)
				_fileViewControl.SetThumbnailSize(SmallThumbnailSize);
			else
				_fileViewControl.SetThumbnailSize(LargeThumbnailSize);
		}

		void _fileViewControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			e.CancelChange = true;
			
			if (_activeTab == Tabs.Library)
			{
				// With exactly one file selected, its linked images are shown; with zero or
				// several, an empty name is passed instead.
				_libraryControl.SelectionChanged(e.FileName, e.NumberOfFilesSelected);
				if (e.NumberOfFilesSelected == 1)
					_fileViewControl.ShowLinkedImages(e.FileName);
				else
					_fileViewControl.ShowLinkedImages(string.Empty);

			}
			else if (_activeTab == Tabs.Tools)
			{
				// In the tools tab only the toolbar is told of the selection; linked images are
				// not updated.
				_mainToolbar.SelectionChanged(e.FileName, e.NumberOfFilesSelected);
			}

			else if (_activeTab == Tabs.Report)
			{
				if (e.NumberOfFilesSelected == 1)
					_fileViewControl.ShowLinkedImages(e.FileName);
				else
					_fileViewControl.ShowLinkedImages(string.Empty);
			}
		}

		void _fileViewControl_BeforeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only the tools tab can veto: a false answer from the toolbar cancels the change.
			// Other tabs leave CancelChange as it arrived.
			if (_activeTab == Tabs.Tools)
				e.CancelChange = !_mainToolbar.BeforeSelectionChange();
		}

		void _mainToolbar_OptionsSelected(object sender, EventArgs e)
		{
			ShowOptionsDialog();
		}

		void LoadResourceStrings()
		{
			this.Text = Languages.Localization.ApplicationName;
			// Message-box strings follow the culture named in Settings.Default.Language, not the
			// thread's current culture.
			ValvobexBSWObjects.MessageBoxEx.LoadResourceStrings(Languages.ValvobexBSW_Resources.ResourceManager, new CultureInfo(Settings.Default.Language));


		}

		void ShowOptionsDialog()
		{
			using (FormOptions dialog = new FormOptions())
			{
				dialog.ShowDialog(this);
				// The flag is set whatever button closed the dialog.
				_mainToolbar.bLanguageModified = true;
			}
		}

		void SelectLibraryTab()
		{
			_activeTab = Tabs.Library;
			_fileViewControl.MultiSelect = true;
			// The single file view moves between hosts; each tab's Select method hands it to its
			// own control.
			_libraryControl.SetFileViewControl(_fileViewControl);
			_libraryControl.Visible = true;
			_toolsControl.Visible = false;
			_fileViewControl.SuspendLayout();
			// Thumbnail size follows the library's view style, the same rule as in
			// ViewStyleToolbar_ViewstyleChanged.
			if (_libraryControl.ViewStyleToolbar.ViewStyle == ViewStyleToolbar.ImageViewStyle.FilmStrip)
				_fileViewControl.SetThumbnailSize(SmallThumbnailSize);
			else
				_fileViewControl.SetThumbnailSize(LargeThumbnailSize);

			string selectedFile = _fileViewControl.GetSelectedFile();

			// A shortcut is resolved to its target. An empty selection gives an empty extension
			// and length 0, so the update below is skipped.
			if (Path.GetExtension(selectedFile).ToLower() == ".lnk")
				selectedFile = QuickCollection.GetShortcutTarget(selectedFile);

			if (selectedFile.Length > 0)
				_libraryControl.SelectionChanged(selectedFile, 1);

			_fileViewControl.ResumeLayout();
		}

		void SelectToolsTab()
		{
			_activeTab = Tabs.Tools;
			// Both multi-select switches are turned off, so the tools tab works on a single file.
			_fileViewControl.MultiSelect = false;
			_fileViewControl.FileView.AllowMultipleSelection = false;
			_toolsControl.SetFileViewControl(_fileViewControl);
			_libraryControl.Visible = false;
			_toolsControl.Visible = true;
			_fileViewControl.SuspendLayout();
			_fileViewControl.SetThumbnailSize(SmallThumbnailSize);

			string selectedFile = _fileViewControl.GetSelectedFile();

			if (Path.GetExtension(selectedFile).ToLower() == ".lnk")
				selectedFile = QuickCollection.GetShortcutTarget(selectedFile);

			if (selectedFile.Length > 0)
				_mainToolbar.SelectionChanged(selectedFile, 1);

			_mainToolbar.Height = 67;
			_fileViewControl.ResumeLayout();
		}

		void SelectReportTab()
		{
			_activeTab = Tabs.Report;
			_fileViewControl.MultiSelect = true;

			_libraryControl.Visible = false;
			_toolsControl.Visible = false;
			_fileViewControl.SuspendLayout();
			_fileViewControl.SetThumbnailSize(SmallThumbnailSize);

			// Unlike the library and tools tabs, this passes the selection on without resolving
			// shortcuts.
			string selectedFile = _fileViewControl.GetSelectedFile();

			if (selectedFile.Length > 0)
				_fileViewControl.ShowLinkedImages(selectedFile);

			DisableMultiSelect();
			_fileViewControl.ResumeLayout();
		}

		public int SelectedTab
		{
			// Derived from visibility: 1 for library, 2 for tools, and 0 when both are hidden,
			// which is the report tab.
			get
			{
				if (_libraryControl.Visible)
					return 1;
				else if (_toolsControl.Visible)
					return 2;
				else
					return 0;
			}
			set
			{
				// 1 selects library, 2 tools and 3 report; any other value falls back to the
				// library tab.
				if (value == 1)
					SelectLibraryTab();
				else if (value == 2)
					SelectToolsTab();
				else if (value == 3)
					SelectReportTab();
				else
					SelectLibraryTab();
			}
		}

		public ViewStyleToolbar.ImageViewStyle ViewStyle
		{
			get { return _fileViewControl.GetImageViewStyle(); }
			set { _fileViewControl.SetImageViewStyle(value); }
		}

		/// <summary>
		/// Reads and writes the folder held by the library's image-source control; SaveSettings and
		/// LoadSettings persist it through this property.
		/// </summary>
		public LogicNP.FolderViewControl.PIDL SelectedFolder
		{
			get { return _libraryControl.ImageSourceControl.SelectedFolder; }
			set { _libraryControl.ImageSourceControl.SelectedFolder = value; }
		}
	}
}
