/*
 * Hosts a tabbed task pane whose search tab runs an image search and lists each found file as a
 * thumbnail row that can be dragged out as a file copy. The constructor builds the designer
 * layout, finds the install folder in the registry, loads localized texts from it, sets up the
 * list columns and subscribes to the search control's events. When a search starts, the list and
 * the stored paths are cleared; each found file then adds a thumbnail, a list row and a path in
 * the same order. The drag handler relies on that shared order to map selected rows back to file
 * paths.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VALVOBEX.ImageSearcher;
using TaskPaneHelpControl;

namespace ZenraRex
{
	public class ZenraRex : System.Windows.Forms.UserControl
	{
        private string m_listcolumn_MedaiItem = "Media item";

        private string m_listcolumn_Name = "Name";

        private string m_listcolumn_Date = "Date";				

		private string m_noresults;

		private System.ComponentModel.IContainer components;

		private TaskPaneHelpControl.HelpControl helpControl1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageHelp;
		private System.Windows.Forms.TabPage tabPageSearch;
		private VALVOBEX.ImageSearcher.SearchControl searchControl1;
		private VALVOBEX.ImageSearcher.AnimationControl animationControl1;
		private System.Windows.Forms.ListView listViewMedia;
		private System.Windows.Forms.ImageList imageList;

        public enum TaskPaneContext
        {
        TpContextDefault, 
		TpContextHelp,		
		TpContextSearch
        }

		/// <summary>
		/// Runs parallel to listViewMedia.Items, so the path at index i belongs to row i; both are
		/// cleared together and appended together.
		/// </summary>
		private IList itemPaths = new ArrayList();
	    /// <summary>
	    /// Stays empty when the registry key is missing, so resource lookups then use the relative
	    /// folder "Resources\".
	    /// </summary>
	    private string m_strPath = string.Empty;
		public ZenraRex()
		{
			// The order matters: LoadResourceStrings builds its folder from m_strPath, and the
			// columns must be added after the strings load so their headers are localized. Any
			// exception silently skips the rest of the setup.
			try  
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
				// get taskpane location
				GetTaskpaneLocation();
				// Load strings
				LoadResourceStrings();
				// Search list
				listViewMedia.Items.Clear();
				listViewMedia.View = View.Details;
				listViewMedia.FullRowSelect = true;
				listViewMedia.GridLines = true;
				listViewMedia.Columns.Clear();
				// Widths are 100, 100 and 120 pixels.
				listViewMedia.Columns.Add(m_listcolumn_MedaiItem, 100, HorizontalAlignment.Left);
				listViewMedia.Columns.Add(m_listcolumn_Name, 100, HorizontalAlignment.Left);
				listViewMedia.Columns.Add(m_listcolumn_Date, 120, HorizontalAlignment.Left);
				listViewMedia.ResumeLayout(true);
				listViewMedia.SmallImageList = imageList;

				// Search Control				
				searchControl1.SearchFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				searchControl1.FileFound += new VALVOBEX.ImageSearcher.SearchControl.FileFoundEventHandler(searchControl1_FileFound);
				searchControl1.SearchStarted += new VALVOBEX.ImageSearcher.SearchControl.SearchStartedEventHandler(searchControl1_SearchStarted);
				listViewMedia.AllowDrop = false;
			}
			catch (Exception)
			{
			}
		}

		private void GetTaskpaneLocation()
		{			
			Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey (@"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter");
			if ( reg != null )
			{
				// No separator is inserted, so an InstallDir of "C:\App\" gives
				// "C:\App\Taskpane\".
				m_strPath = reg.GetValue("InstallDir") + @"Taskpane\";												
			}				
		}


		public TaskPaneHelpControl.HelpControl GetHelpControl()
		{
			return helpControl1;
		}

		/// <summary>
		/// Default and Search both select the search tab, while Help selects nothing and leaves the
		/// current tab showing.
		/// </summary>
		public void SetContext(TaskPaneContext ctx)
		{
            switch(ctx)
            {
                case TaskPaneContext.TpContextDefault:
                    tabControl1.SelectTab(tabPageSearch);
                    break;
                case TaskPaneContext.TpContextSearch:
                    tabControl1.SelectTab(tabPageSearch);
                    break;
                case TaskPaneContext.TpContextHelp:
                default:
				break;
			}
		}
		
		public void SetHelpProgId(string pid)
		{
			helpControl1.SetCurrentObjectProgId(pid);
		}

		private void LoadResourceStrings()
		{
			try
			{
				// Load current language
				String strLanguage = ResourceManager.GetLanguage();
				ResourceManager.LoadLanguage(strLanguage, m_strPath + @"Resources\");

				// Each localized string replaces its built-in default only when it is non-empty;
				// m_noresults has no default and stays null otherwise.
				String strTemp = ResourceManager.GetResourceString("TASKPANE_LISTCOL_MEDIAITEM");					
				if ( strTemp != String.Empty )
				{								
					m_listcolumn_MedaiItem = strTemp;
				}

				strTemp = ResourceManager.GetResourceString("TASKPANE_LISTCOL_NAME");					
				if ( strTemp != String.Empty ) 
				{								
					m_listcolumn_Name = strTemp;
				}
				strTemp = ResourceManager.GetResourceString("TASKPANE_LISTCOL_DATE");					
				if ( strTemp != String.Empty ) 
				{								
					m_listcolumn_Date = strTemp;
				}

				strTemp = ResourceManager.GetResourceString("TASKPANE_NORESULTS");					
				if ( strTemp != String.Empty ) 
				{								
					m_noresults = strTemp;
				}												
				// The search control loads the same language from the same folder.
				searchControl1.LoadLanguage(strLanguage, m_strPath + @"Resources\");
			}
			catch(Exception)
			{

			}
		}

		public void searchControl1_FileFound(object sender, VALVOBEX.ImageSearcher.FileFoundEventArgs args)
		{
			try
			{
                VALVOBEX.Therma.Image.ThermaImage image = new VALVOBEX.Therma.Image.ThermaImage();
                image = VALVOBEX.Therma.Image.ImageFactory.GetImage(args.FileName);
				// The thumbnail is scaled to the image list size, 80 by 60 pixels as set in
				// InitializeComponent.
				imageList.Images.Add(image.GetThumbnail(imageList.ImageSize.Width,imageList.ImageSize.Height,false));

				// The text is the new image count and the image index is the last added image; for
				// the third file, the text is "3" and the index is 2.
				ListViewItem lvItem = new ListViewItem(imageList.Images.Count.ToString(),imageList.Images.Count-1);
				lvItem.SubItems.Add(args.FileName); 
				lvItem.SubItems.Add("timestamp"); 
				listViewMedia.Items.Add(lvItem);

				// Added last so that this path's index matches the row just added.
				itemPaths.Add(args.FileName);
			}
			catch
			{
			}
		}

		public void searchControl1_SearchStarted(object sender)
		{
			try
			{
				listViewMedia.Items.Clear();
				itemPaths.Clear();
			}
			catch
			{
			}			
		}

		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			try
			{		
				// One slot per selected row; each path is looked up through the row's index into
				// itemPaths.
				String[] filenames = new String[listViewMedia.SelectedItems.Count];
				int i = 0;

				foreach(ListViewItem item in listViewMedia.SelectedItems) 
				{
					// A single selected row without an image cancels the whole drag.
					if ( item.ImageIndex == -1 ) 
					{
						// No result item, no drag allowed
						return;
					}
					filenames[i] = itemPaths[item.Index].ToString();
					i++;
				}
			
				// Create a new DataObject

				DataObject dataObj = new DataObject();
				// Files
				dataObj.SetData(DataFormats.FileDrop, filenames);
				// Drag&Drop
				DoDragDrop(dataObj, DragDropEffects.Copy);					

			}
			catch(Exception)
			{

			}		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns imageList, so disposing it releases the thumbnails.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.helpControl1 = new TaskPaneHelpControl.HelpControl();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageHelp = new System.Windows.Forms.TabPage();
			this.tabPageSearch = new System.Windows.Forms.TabPage();
			this.listViewMedia = new System.Windows.Forms.ListView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.animationControl1 = new VALVOBEX.ImageSearcher.AnimationControl();
			this.searchControl1 = new VALVOBEX.ImageSearcher.SearchControl();
			this.tabControl1.SuspendLayout();
			this.tabPageHelp.SuspendLayout();
			this.tabPageSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// helpControl1
			// 
			this.helpControl1.BackColor = System.Drawing.SystemColors.Window;
			this.helpControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpControl1.Location = new System.Drawing.Point(3, 3);
			this.helpControl1.Name = "helpControl1";
			this.helpControl1.Size = new System.Drawing.Size(256, 788);
			this.helpControl1.TabIndex = 0;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageSearch);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(270, 820);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPageHelp
			// 
			this.tabPageHelp.Controls.Add(this.helpControl1);
			this.tabPageHelp.Location = new System.Drawing.Point(4, 22);
			this.tabPageHelp.Name = "tabPageHelp";
			this.tabPageHelp.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageHelp.Size = new System.Drawing.Size(262, 794);
			this.tabPageHelp.TabIndex = 0;
			this.tabPageHelp.Text = "Help";
			this.tabPageHelp.UseVisualStyleBackColor = true;
			// 
			// tabPageSearch
			// 
			this.tabPageSearch.Controls.Add(this.listViewMedia);
			this.tabPageSearch.Controls.Add(this.animationControl1);
			this.tabPageSearch.Controls.Add(this.searchControl1);
			this.tabPageSearch.Location = new System.Drawing.Point(4, 22);
			this.tabPageSearch.Name = "tabPageSearch";
			this.tabPageSearch.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSearch.Size = new System.Drawing.Size(262, 794);
			this.tabPageSearch.TabIndex = 1;
			this.tabPageSearch.Text = "Search";
			this.tabPageSearch.UseVisualStyleBackColor = true;
			// 
			// listViewMedia
			// 
			this.listViewMedia.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewMedia.Location = new System.Drawing.Point(3, 389);
			this.listViewMedia.Name = "listViewMedia";
			this.listViewMedia.Size = new System.Drawing.Size(256, 402);
			this.listViewMedia.SmallImageList = this.imageList;
			this.listViewMedia.TabIndex = 7;
			this.listViewMedia.UseCompatibleStateImageBehavior = false;
			this.listViewMedia.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(80, 60);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// animationControl1
			// 
			this.animationControl1.AVIFileType = VALVOBEX.ImageSearcher.AnimationControl.AVIFileTypes.FirstType;
			this.animationControl1.Location = new System.Drawing.Point(161, 303);
			this.animationControl1.Name = "animationControl1";
			this.animationControl1.Size = new System.Drawing.Size(34, 29);
			this.animationControl1.TabIndex = 6;
			this.animationControl1.TabStop = false;
			this.animationControl1.Text = "animationControl1";
			this.animationControl1.Visible = false;
			// 
			// searchControl1
			// 
			this.searchControl1.ButtonChangeFolderText = "Change folder...";
			this.searchControl1.ButtonSearchText = "Search";
			this.searchControl1.ButtonStopSearchingText = "Stop searching";
			this.searchControl1.CheckboxCaseSensitiveText = "Case sensitive";
			this.searchControl1.CheckboxSearchSubfoldersText = "Search subfolders";
			this.searchControl1.CheckboxUsedate = "Use date";
			this.searchControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchControl1.GroupboxCreatedDateText = "Created date";
			this.searchControl1.GroupboxSearchForText = "Search for";
			this.searchControl1.GroupboxSearchOptionsText = "Search options";
			this.searchControl1.LabelFromText = "From:";
			this.searchControl1.LabelToText = "To:";
			this.searchControl1.Location = new System.Drawing.Point(3, 3);
			this.searchControl1.Margin = new System.Windows.Forms.Padding(2);
			this.searchControl1.Name = "searchControl1";
			this.searchControl1.OptionANDText = "AND";
			this.searchControl1.OptionORText = "OR";
			this.searchControl1.SearchFolder = null;
			this.searchControl1.Size = new System.Drawing.Size(256, 386);
			this.searchControl1.TabIndex = 0;
			// 
			// ZenraRex
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.tabControl1);
			this.Name = "ZenraRex";
			this.Size = new System.Drawing.Size(270, 820);
			this.tabControl1.ResumeLayout(false);
			this.tabPageHelp.ResumeLayout(false);
			this.tabPageSearch.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
