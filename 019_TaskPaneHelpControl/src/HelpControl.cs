/*
 * Shows context-sensitive help from a compiled HTML help file inside a task-pane browser, choosing
 * the page from the ProgId of the object the host reports as current. The constructor finds the
 * help file path from the registry, keyed by the installed language, and then opens the general
 * page. SetCurrentObjectProgId maps a ProgId to a page and points the browser at it. The
 * Navigating and Navigated handlers share the m_autoUpdate and m_bInit flags: pages set by code
 * stay in the pane, while a link the user follows opens in the separate help viewer and the pane
 * steps back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security;

namespace TaskPaneHelpControl {
    /// <summary>
    /// Exposed to COM so the report host can create the panel by this ProgId and call it through
    /// IZenraRexHelper.
    /// </summary>
    [ComVisible(true)]
    [ProgId("TaskPaneHelpControl.HelpControl")]
    [ClassInterface(ClassInterfaceType.None)]
    public class HelpControl : UserControl, IZenraRexHelper {
        /// <summary>
        /// Registry layout: the installed language is read under the root key, and the help file
        /// path under SupportedLanguages\&lt;language&gt;\ in HKEY_LOCAL_MACHINE.
        /// </summary>
        private const String RegistryRootKey = "SOFTWARE\\VALVOBEX Systems\\ThermaCAM Reporter 9\\";
        private const String RegistryKeySupportedLanguage = "SupportedLanguages";
        private const String RegistryKeyInstalledLanguage = "InstallLanguage";
        private const String RegistryKeyHelpFilePro = "HelpFilePath";

        private String m_strURIBaseHelpFile;
        private String m_strURIBaseBrowse;

        public const String ProgIdIRViewer       = "IRViewer.IRViewer.1";
        public const String ProgIdIRProfile      = "IRProfile.IRProfile.1";
        public const String ProgIdIRHistogram    = "IRHistogram.IRHistogram.1";
        public const String ProgIdIRTrending     = "IRTrending.IRTrending.1";
        public const String ProgIdIRTable        = "IRTable.IRTable.1";
        public const String ProgIdIRSummaryTable = "IRSummaryTable.IRSummaryTable.1";
        public const String ProgIdIRField        = "IRField.IRField.1";
        public const String ProgIdIRPhoto        = "IRPhoto.IRPhoto.1";
        public const String ProgIdSearch         = "TaskPaneSearchControl";

        /// <summary>
        /// Page names inside the compiled help file, appended to m_strURIBaseBrowse.
        /// </summary>
        public const String HelpGeneral      = "202811_0002.html";
        public const String HelpIRViewer     = "202811_0003.html";
        public const String HelpIRProfile    = "202811_0004.html";
        public const String HelpIRHistogram  = "202811_0005.html";
        public const String HelpIRTrending   = "202811_0006.html";
        public const String HelpIRTable      = "202811_0008.html";
        public const String HelpIRField      = "202811_0009.html";
        public const String HelpIRPhoto      = "202811_0007.html";
        public const String HelpSearch       = "202814_0005.html";
        public const String HelpIRSummaryTable = "202811_0010.html";
    
        /// <summary>
        /// True while a navigation started by this code is in progress. The Navigated handler
        /// resets it to false, so any later navigation counts as a user click.
        /// </summary>
        private bool m_autoUpdate = true;
        /// <summary>
        /// Lets the very first Navigating event after construction pass without opening the help
        /// viewer.
        /// </summary>
        private bool m_bInit = true;
        private string m_topic;

        private IContainer components;
        private WebBrowser webBrowser;
        private Label label1;

        public HelpControl() {

            InitializeComponent();

            webBrowser.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Navigating);
            webBrowser.Navigated += new WebBrowserNavigatedEventHandler(webBrowser_Navigated);

            m_topic = HelpGeneral;

            // Set dummy values
            m_strURIBaseBrowse = @"C:\Program Files\VALVOBEX Systems\VALVOBEX Reporter 9.0\Resources\en-us";
            m_strURIBaseHelpFile = @"ms-its:C:\Program Files\VALVOBEX Systems\VALVOBEX Reporter 9.0\Resources\en-us\Reporter8.en-us.chm::/";

            // Read registry values
            String InstalledLanguage="1033";
            // If the HKCU key is missing, the language stays "1033". If the key exists but has no
            // InstallLanguage value, ToString on null throws, and the catch block reads the value
            // from HKEY_LOCAL_MACHINE instead.
            RegistryKey keyVALVOBEXReporter = Registry.CurrentUser.OpenSubKey(RegistryRootKey);
            RegistryKey keyVALVOBEXReporter2;
            try {
                if (keyVALVOBEXReporter != null) {
                    // normal case
                    InstalledLanguage = keyVALVOBEXReporter.GetValue(RegistryKeyInstalledLanguage).ToString();
                }
            }
            catch {
                keyVALVOBEXReporter2 = Registry.LocalMachine.OpenSubKey(RegistryRootKey);
                if (keyVALVOBEXReporter2 != null) {
                    // failback
                    InstalledLanguage = keyVALVOBEXReporter2.GetValue(RegistryKeyInstalledLanguage).ToString();
                }
            }
            // For language "1033" this gives root + "SupportedLanguages\1033\".
            String strKey = RegistryRootKey + RegistryKeySupportedLanguage + "\\" + InstalledLanguage + "\\";
            RegistryKey keyVALVOBEXReporter3 = Registry.LocalMachine.OpenSubKey(strKey);
            if (keyVALVOBEXReporter3 != null) {
                // normal case
                m_strURIBaseHelpFile = keyVALVOBEXReporter3.GetValue(RegistryKeyHelpFilePro).ToString();
                // For example, a path "X.chm" becomes "ms-its:X.chm::/", so "202811_0002.html"
                // appended to it gives a browsable URL.
                m_strURIBaseBrowse = "ms-its:" + m_strURIBaseHelpFile + "::/";
            }

            // "DEFAULT" matches no ProgId and falls to the general page.
            SetCurrentObjectProgId("DEFAULT");
        }

        /// <summary>
        /// A navigation started by the user (flag false) is undone with GoBack. The flag is set to
        /// true first so that the back step counts as one made by code. When a navigation made by
        /// code completes, the flag drops to false.
        /// </summary>
        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e) {
            if (!m_autoUpdate) {
                m_autoUpdate = true;
                webBrowser.GoBack();
                return;
            }
            m_autoUpdate = false;
        }

        /// <summary>
        /// Called through the COM interface by the host. Setting the flag before assigning Url
        /// keeps the Navigating handler from sending this page to the help viewer.
        /// </summary>
        public void SetCurrentObjectProgId(String pid) {
            m_autoUpdate = true;

            switch(pid){
                case ProgIdIRViewer:
                    m_topic = HelpIRViewer;
		            break;
                case ProgIdIRProfile:
                    m_topic = HelpIRProfile;
		            break;
                case ProgIdIRHistogram:
                    m_topic = HelpIRHistogram;
		            break;
                case ProgIdIRTrending:
                    m_topic = HelpIRTrending;
		            break;
                case ProgIdIRTable:
                    m_topic = HelpIRTable;
		            break;
                case ProgIdIRField:
                    m_topic = HelpIRField;
		            break;
                case ProgIdIRPhoto:
                    m_topic = HelpIRPhoto;
		            break;
                case ProgIdSearch:
                    m_topic = HelpSearch;
		            break;
                case ProgIdIRSummaryTable:
		            m_topic = HelpIRSummaryTable;
                    break;
                default:
                    m_topic = HelpGeneral;
		            break;
            }
            // Show topic in browser
            webBrowser.Url = new Uri(m_strURIBaseBrowse + m_topic);
        }

        /// <summary>
        /// A link followed in the pane, after the first navigation, opens the same page in the help
        /// viewer. The Navigated handler then steps the pane back.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
            if (!m_autoUpdate && !m_bInit) {
                // extract topic #TopicId from url
                String strURL = "::/";
                // For "ms-its:X.chm::/202811_0003.html", the text after the last "::/" is
                // "202811_0003.html". If the URL has no "::/", LastIndexOf gives -1 and the text
                // is taken from index 2.
                String strHtmlFile = e.Url.ToString().Substring(e.Url.ToString().LastIndexOf(strURL)+3);
                // Show topic in CHM Viewer
                System.Windows.Forms.Help.ShowHelp(null, m_strURIBaseHelpFile, HelpNavigator.Topic, strHtmlFile);
            }
            m_bInit = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is hidden, so the browser anchored on all four sides fills the pane below its
        /// 16-pixel offset.
        /// </summary>
        private void InitializeComponent() {
            this.webBrowser = new WebBrowser();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser.Location = new Point(0, 16);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new Size(250, 66);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Url = new Uri("", UriKind.Relative);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "VALVOBEX Dynamic Help";
            this.label1.Visible = false;
            // 
            // HelpControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.label1);
            this.Name = "HelpControl";
            this.Size = new Size(253, 76);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The only call the host makes: it reports the ProgId of the currently selected object.
    /// </summary>
    public interface IZenraRexHelper {
        void SetCurrentObjectProgId(String pid);
    }

}
