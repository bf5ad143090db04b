/*
 * Init sets both the formatting culture and the UI culture of the calling thread to French
 * (France), so number and date formatting and resource lookups on that thread use it.
 */
using NewReport.Enums;
using NewReport.Compare;
using System.Threading;
using System.Globalization;

namespace NewReport.Objects
{
    /// <summary>
    /// A class to help with configurations of Report Wizard/PageAssembler 
    /// </summary>
    public class Configurator
    {

        public void Init()
        {
            InitLanguageResources();
        }

        private static void InitLanguageResources()
        {
            CultureInfo ci
             = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

     
    }
}
