using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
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

    /// <summary>
    /// Lets a wizard session file bring back only what a WizardState is made of: the types of the
    /// wizard, of its class library and of the folder view, and lists and arrays of them.
    /// </summary>
    public class WizardStateBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsSessionType(type))
            {
                throw new SerializationException("A wizard session file cannot hold " + typeName);
            }
            return type;
        }

        private static bool IsSessionType(Type type)
        {
            if (type.IsArray)
            {
                return IsSessionType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsSessionType(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(WizardState).Assembly
                || type.Assembly == typeof(ProReport).Assembly || type.Assembly == typeof(LogicNP.FolderViewControl.PIDL).Assembly;
        }
    }
}
