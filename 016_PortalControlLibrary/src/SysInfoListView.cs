/*
 * User control showing a grouped two-column list of machine, Word and product details, with a
 * plain-text rendering for copying. The constructor builds the designer layout, applies dark
 * colors and a gray group header color through the native call, then fills every group
 * synchronously, so creating the control runs all the lookups at once. Each Fill method adds
 * label/value rows to one of eight groups, addressed by index, so the group order in
 * InitializeComponent and the indices in FillListView must stay in step. ToString walks the rows
 * in insertion order and starts a new text section each time the group header changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PortalControlLibrary
{
    public class SysInfoListView : UserControl
    {
        /// <summary>
        /// Designer container released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeaderLabel;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;

        /// <summary>
        /// Order matters here. InitializeComponent must run first to create listView and its
        /// groups. Reading listView.Handle forces the native window to exist so the color message
        /// has a target. FillListView comes last because it needs the groups.
        /// </summary>
        public SysInfoListView()
        {
            InitializeComponent();
            listView.ForeColor = Color.FromArgb(242, 242, 242);
            listView.BackColor = Color.FromArgb(23, 23, 23);
            // 0x666666 has equal channels, so the COLORREF byte order has no effect on this gray.
            ListViewAPI.SetGroupHeaderColor(listView.Handle, 0x666666);
            
            FillListView();
        }

        /// <summary>
        /// Rows are read in Items order, which is insertion order, and a section break is triggered
        /// by a change of header text. If rows of one group were ever added non-contiguously, their
        /// header would be printed twice. Sample output: "\r\n\r\nOperating System\r\nBoot device -
        /// C:\r\n".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sBuilder = new StringBuilder();
            string currentGroup = string.Empty;
            
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Group.Header != currentGroup)
                {
                    // Two breaks before each header leave a blank line between sections, and the
                    // text also begins with two breaks.
                    sBuilder = sBuilder.Append("\r\n");
                    sBuilder = sBuilder.Append("\r\n");
                    sBuilder = sBuilder.Append(item.Group.Header);
                    currentGroup = item.Group.Header;
                    sBuilder = sBuilder.Append("\r\n");
                }
                // Label:
                sBuilder = sBuilder.Append(item.Text);
                // Value:
                if (item.SubItems.Count > 1)
                {
                    sBuilder = sBuilder.Append(" - ");
                    sBuilder = sBuilder.Append(item.SubItems[1].Text);
                }
                // Separator rows have one subitem and empty text, so they contribute only this
                // break, which shows as a blank line.
                sBuilder = sBuilder.Append("\r\n");
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// The indices follow the group order in InitializeComponent: 0 Operating System, 1
        /// Computer System, 2 ThermaCAM Reporter, 3 Components, 4 Microsoft Word, 5 Logical Disks,
        /// 6 Video Controller, 7 Network Adapters. Calling the methods in index order also keeps
        /// ToString's sections in that order, since it follows insertion order.
        /// </summary>
        private void FillListView()
        {
            FillOperatingSystemGroup(0);
            FillComputerSystemGroup(1);
            FillReporterInfo(2);
            FillComponents(3);
            FillWordInfo(4);
            FillLogicalDiskGroup(5);
            FillVideoControllerGroup(6);
            FillNetworkAdapters(7);
            // The label column is sized to its longest text, and the value column takes what
            // remains minus 10 pixels. At construction the width is the designer size of 423, so a
            // 150-pixel label column leaves 423 - 150 - 10 = 263. Widths are set only here.
            listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            listView.Columns[1].Width = listView.Width - listView.Columns[0].Width - 10;
        }
       
        /// <summary>
        /// Adds five rows per adapter. An empty separator row goes before every adapter except the
        /// first, tracked by the first flag. Two adapters give 5 + 1 + 5 = 11 rows, and no adapters
        /// leave the group empty.
        /// </summary>
        private void FillNetworkAdapters(int groupNumber)
        {
            NetworkAdapterInfo info = new NetworkAdapterInfo();
            bool first = true;

            foreach (NetworkAdapterInfo.NetworkAdapter na in info.NetworkAdapters())
            {
                if (first == false)
                {
                    ListViewItem item = new ListViewItem("", listView.Groups[groupNumber]);
                    listView.Items.Add(item);
                }
                first = false;

                ListViewItem lviAdapter = new ListViewItem("Device ID", listView.Groups[groupNumber]);
                lviAdapter.SubItems.Add(na.deviceID);
                listView.Items.Add(lviAdapter);

                lviAdapter = new ListViewItem("Adapter type", listView.Groups[groupNumber]);
                lviAdapter.SubItems.Add(na.adapterType.ToString());
                listView.Items.Add(lviAdapter);

                lviAdapter = new ListViewItem("Description", listView.Groups[groupNumber]);
                lviAdapter.SubItems.Add(na.description);
                listView.Items.Add(lviAdapter);

                lviAdapter = new ListViewItem("Manufacturer", listView.Groups[groupNumber]);
                lviAdapter.SubItems.Add(na.manufacturer);
                listView.Items.Add(lviAdapter);

                lviAdapter = new ListViewItem("Connection status", listView.Groups[groupNumber]);
                lviAdapter.SubItems.Add(na.netConnectionStatus.ToString());
                listView.Items.Add(lviAdapter);
            }
        }

        /// <summary>
        /// Uses the same separator pattern as the network group, with fourteen rows per operating
        /// system entry.
        /// </summary>
        private void FillOperatingSystemGroup(int groupNumber)
        {
            OperatingSystemInfo info = new OperatingSystemInfo();
            bool first = true;

            foreach (OperatingSystemInfo.OperatingSystem os in info.OperatingSystems())
            {
                if (first == false)
                {
                    ListViewItem item = new ListViewItem("", listView.Groups[groupNumber]);
                    listView.Items.Add(item);
                }
                first = false;

                // OperatingSystem
                ListViewItem osDev = new ListViewItem("Boot device", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.BootDevice);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Build number", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.BuildNumber);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Caption", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.Caption);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Code Set", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.CodeSet);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Country code", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.CountryCode);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("CSD version", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.CSDVersion);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("CS name", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.CSName);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Current timezone", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.CurrentTimeZone);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Free physical memory", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.FreePhysicalMemory);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Servicepack", listView.Groups[groupNumber]);
                // Major and minor are joined with a dot, so values 3 and 0 show as "3.0".
                osDev.SubItems.Add(os.ServicePackMajorVersion + "." + os.ServicePackMinorVersion);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Version", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.Version);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Windows directory", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.WindowsDirectory);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("System directory", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.SystemDirectory);
                listView.Items.Add(osDev);

                osDev = new ListViewItem("Language", listView.Groups[groupNumber]);
                osDev.SubItems.Add(os.OSLanguage);
                listView.Items.Add(osDev);
            }
        }

        /// <summary>
        /// Uses the same separator pattern, with seven rows per computer system entry.
        /// </summary>
        private void FillComputerSystemGroup(int groupNumber)
        {
            ComputerSystemInfo info = new ComputerSystemInfo();
            bool first = true;

            foreach (ComputerSystemInfo.ComputerSystem cs in info.ComputerSystems())
            {
                if (first == false)
                {
                    ListViewItem item = new ListViewItem("", listView.Groups[groupNumber]);
                    listView.Items.Add(item);
                }
                first = false;

                ListViewItem csItem = new ListViewItem("Manufacturer", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.Manufacturer);
                listView.Items.Add(csItem);

                csItem = new ListViewItem("Model", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.Model);
                listView.Items.Add(csItem);

                csItem = new ListViewItem("System Type", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.SystemType);
                listView.Items.Add(csItem);

                csItem = new ListViewItem("Description", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.Description);
                listView.Items.Add(csItem);

                csItem = new ListViewItem("Total physical memory", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.TotalPhysicalMemory);
                listView.Items.Add(csItem);

                csItem = new ListViewItem("Number of processors", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.NumberOfProcessors);
                listView.Items.Add(csItem);

                csItem = new ListViewItem("Bootup State", listView.Groups[groupNumber]);
                csItem.SubItems.Add(cs.BootupState);
                listView.Items.Add(csItem);
            }

        }

        /// <summary>
        /// Adds a single block of seven rows with no loop or separators. Each value is fetched
        /// separately from one VideoControllerInfo instance by passing an enum selector.
        /// </summary>
        private void FillVideoControllerGroup(int groupNumber)
        {
            VideoControllerInfo info = new VideoControllerInfo();

            ListViewItem vcItem = new ListViewItem("Name", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.Name));
            listView.Items.Add(vcItem);

            vcItem = new ListViewItem("Video mode description", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.VideoModeDescription));
            listView.Items.Add(vcItem);

            vcItem = new ListViewItem("Installed display drivers", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.InstalledDisplayDrivers));
            listView.Items.Add(vcItem);

            vcItem = new ListViewItem("Video processor", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.VideoProcessor));
            listView.Items.Add(vcItem);

            vcItem = new ListViewItem("Adapter compatibility", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.AdapterCompatibility));
            listView.Items.Add(vcItem);

            vcItem = new ListViewItem("Adapter DAC type", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.AdapterDACType));
            listView.Items.Add(vcItem);

            vcItem = new ListViewItem("Adapter RAM", listView.Groups[groupNumber]);
            vcItem.SubItems.Add(info.GetVideoControllerValue(VideoControllerInfo.VideoControllerValue.AdapterRAM));
            listView.Items.Add(vcItem);
        }

        /// <summary>
        /// Uses the same separator pattern, with five rows per logical disk. Free space and size
        /// are added as returned, without any conversion here.
        /// </summary>
        private void FillLogicalDiskGroup(int groupNumber)
        {
            LogicalDiskInfo info = new LogicalDiskInfo();
            bool first = true;

            foreach (LogicalDiskInfo.LogicalDisk ld in info.LogicalDisks())
            {
                if (first == false)
                {
                    ListViewItem item = new ListViewItem("", listView.Groups[groupNumber]);
                    listView.Items.Add(item);
                }
                first = false;

                ListViewItem ldItem = new ListViewItem("Description", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ld.description);
                listView.Items.Add(ldItem);

                ldItem = new ListViewItem("Device ID", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ld.deviceID);
                listView.Items.Add(ldItem);

                ldItem = new ListViewItem("File System", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ld.fileSystem);
                listView.Items.Add(ldItem);

                ldItem = new ListViewItem("Free Space", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ld.freeSpace);
                listView.Items.Add(ldItem);

                ldItem = new ListViewItem("Size", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ld.size);
                listView.Items.Add(ldItem);
            }
        }

        /// <summary>
        /// Adds three rows, and each call opens the registry on its own. A missing Reporter key
        /// gives an empty value instead of an error.
        /// </summary>
        private void FillReporterInfo(int groupNumber)
        {
                ListViewItem ldItem = new ListViewItem("Name", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ReporterInfo.DisplayName());
                listView.Items.Add(ldItem);

                ldItem = new ListViewItem("Version", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ReporterInfo.Version());
                listView.Items.Add(ldItem);

                ldItem = new ListViewItem("Serial", listView.Groups[groupNumber]);
                ldItem.SubItems.Add(ReporterInfo.SerialNumber());
                listView.Items.Add(ldItem);
        }

        /// <summary>
        /// Adds two rows, version then build, both taken from WordInfo.
        /// </summary>
        private void FillWordInfo(int groupNumber)
        {
            ListViewItem wItem = new ListViewItem("Version", listView.Groups[groupNumber]);
            wItem.SubItems.Add(WordInfo.Version());
            listView.Items.Add(wItem);

            wItem = new ListViewItem("Build", listView.Groups[groupNumber]);
            wItem.SubItems.Add(WordInfo.BuildNumber());
            listView.Items.Add(wItem);
        }

        /// <summary>
        /// Each row resolves a file through ComponentInfo. Entries with false append a relative
        /// path to InstallDir under the Word Reporting key, and entries with true do the same under
        /// the Reporter key. Entries that pass "Path" instead read a full path from a component
        /// subkey: (true, "Portal", "Path") reads value Path under the Reporter key's Portal
        /// subkey. A missing file or key leaves an empty value.
        /// </summary>
        private void FillComponents(int groupNumber)
        {
            // IRField.dll
            ListViewItem compItem = new ListViewItem("IRField", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRField.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRFieldTableKeeper.dll
            compItem = new ListViewItem("IRFieldTableKeeper", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRFieldTableKeeper.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRHistogram.dll
            compItem = new ListViewItem("IRHistogram", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRHistogram.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRPhoto.dll
            compItem = new ListViewItem("IRPhoto", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRPhoto.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRProfile.dll
            compItem = new ListViewItem("IRProfile", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRProfile.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRSDKConnection.dll
            compItem = new ListViewItem("IRSDKConnection", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRSDKConnection.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRSummaryTable.dll
            compItem = new ListViewItem("IRSummaryTable", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRSummaryTable.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRTable.dll
            compItem = new ListViewItem("IRTable", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRTable.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRTrending.dll
            compItem = new ListViewItem("IRTrending", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRTrending.dll", string.Empty));
            listView.Items.Add(compItem);

            // IRViewer.dll
            compItem = new ListViewItem("IRViewer", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\IRViewer.dll", string.Empty));
            listView.Items.Add(compItem);

            // MtxGraphics.dll
            compItem = new ListViewItem("MtxGraphics", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\MtxGraphics.dll", string.Empty));
            listView.Items.Add(compItem);

            // Portal (exe)
            compItem = new ListViewItem("ThermaCAM Center", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, "Portal", "Path"));
            listView.Items.Add(compItem);

            // PortalControlLibrary.dll
            compItem = new ListViewItem("ThermaCAM Center Controllibrary", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, @"bin\PortalControlLibrary.dll", string.Empty));
            listView.Items.Add(compItem);

            // ReportCreator
            compItem = new ListViewItem("ReportCreator", listView.Groups[groupNumber]);
            // This path is relative to InstallDir but sits outside the bin folder, unlike the
            // other relative entries.
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"RapidReportCreator\RapidReportCreator.exe", string.Empty));
            listView.Items.Add(compItem);

            // ReporterSDK
            compItem = new ListViewItem("ReporterSDK", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\ReporterSDK.dll", string.Empty));
            listView.Items.Add(compItem);

            // WizardClassLibrary.dll
            compItem = new ListViewItem("WizardClassLibrary", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, @"bin\WizardClassLibrary.dll", string.Empty));
            listView.Items.Add(compItem);

            // WordAddin_O2k7.dll
            compItem = new ListViewItem("WordAddin", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(false, @"bin\WordAddin_O2k7.dll", string.Empty));
            listView.Items.Add(compItem);

            // AVI Wizard
            compItem = new ListViewItem("AVI Wizard", listView.Groups[groupNumber]);
            // A subkey name can contain a backslash; Tools\MtxAviWizard opens a key two levels
            // below the Reporter key.
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, @"Tools\MtxAviWizard", "Path"));
            listView.Items.Add(compItem);

            // PanoramaTool
            compItem = new ListViewItem("Panorama Tool", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, @"Tools\PanoramaTool", "Path"));
            listView.Items.Add(compItem);

            // ThermaTfe
            compItem = new ListViewItem("ThermaTfe", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, @"Tools\ThermaTfe", "Path"));
            listView.Items.Add(compItem);

            // NewReport
            compItem = new ListViewItem("NewReport", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, "NewReport", "Path"));
            listView.Items.Add(compItem);

            // ProWizard
            compItem = new ListViewItem("ProWizard", listView.Groups[groupNumber]);
            compItem.SubItems.Add(ComponentInfo.GetVersionInfo(true, "ProWizard", "Path"));
            listView.Items.Add(compItem);
        }

        #region Component methods

        /// <summary>
        /// Releases the designer container only on explicit disposal; base.Dispose then disposes
        /// the child controls, including listView.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a Details-view list with two columns and eight groups; the order of the
        /// Groups.AddRange array fixes the indices FillListView uses. HeaderStyle None hides the
        /// column headers, so the Label and Value texts are never shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderLabel = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLabel,
            this.columnHeaderValue});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("Operating System", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("Computer System", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("ThermaCAM Reporter", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup9 = new System.Windows.Forms.ListViewGroup("Components", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup10 = new System.Windows.Forms.ListViewGroup("Microsoft Word", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup11 = new System.Windows.Forms.ListViewGroup("Logical Disks", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup12 = new System.Windows.Forms.ListViewGroup("Video Controller", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup13 = new System.Windows.Forms.ListViewGroup("Network Adapters", System.Windows.Forms.HorizontalAlignment.Left);
            listViewGroup6.Header = "Operating System";
            listViewGroup6.Name = "listViewGroupOperatingSystem";
            listViewGroup7.Header = "Computer System";
            listViewGroup7.Name = "listViewGroupComputerSystem";
            listViewGroup8.Header = "ThermaCAM Reporter";
            listViewGroup8.Name = "listViewGroupReporter";
            listViewGroup9.Header = "Components";
            listViewGroup9.Name = "listViewGroupComponents";
            listViewGroup10.Header = "Microsoft Word";
            listViewGroup10.Name = "listViewGroupWord";
            listViewGroup11.Header = "Logical Disks";
            listViewGroup11.Name = "listViewGroupLogicalDisk";
            listViewGroup12.Header = "Video Controller";
            listViewGroup12.Name = "listViewGroupVideoController";
            listViewGroup13.Header = "Network Adapters";
            listViewGroup13.Name = "listViewGroupNetworkAdapters";
            this.listView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup6,
            listViewGroup7,
            listViewGroup8,
            listViewGroup9,
            listViewGroup10,
            listViewGroup11,
            listViewGroup12,
            listViewGroup13});
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(423, 232);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderLabel
            // 
            this.columnHeaderLabel.Text = "Label";
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            // 
            // SysInfoListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Name = "SysInfoListView";
            this.Size = new System.Drawing.Size(423, 232);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
