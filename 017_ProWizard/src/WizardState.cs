using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using WizardClassLibrary;

using System.Xml.Serialization;

using LogicNP.FolderViewControl;

using Microsoft.Win32;

namespace ProWizard
{
    /// <summary>
    /// This class holds the info needed to restore a wizard session: the last visited tab,
    /// the template folder and template, the image folder and the report.
    /// </summary>
    [Serializable]
    public class WizardState
    {
        /// <summary>
        /// All five fields start null. A state saved before a tab, template, image folder or report
        /// was chosen keeps those nulls, so readers check each one.
        /// </summary>
        private LoadControl m_tabPage;
        private string m_templateFolder;
        private string m_template;
        private LogicNP.FolderViewControl.PIDL m_imageFolder;
        private ProReport m_report;

        public LoadControl TabPage
        {
            get { return m_tabPage; }
            set { m_tabPage = value; }
        }
        public string TemplateFolder
        {
            get { return m_templateFolder; }
            set { m_templateFolder = value; }
        }
        public string Template
        {
            get { return m_template; }
            set { m_template = value; }
        }
        /// <summary>
        /// The image folder is held as a FolderView PIDL, not as a path string like the template
        /// folder.
        /// </summary>
        public LogicNP.FolderViewControl.PIDL ImageFolder 
        {
            get { return m_imageFolder; }
            set { m_imageFolder = value; }
        }
        public ProReport Report
        {
            get { return m_report; }
            set { m_report = value; }
        }
    }
}
