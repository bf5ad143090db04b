/*
 * Maps UI text keys to localized strings and finds the resource folder through the registry. The
 * string constants name resource entries and are passed to GetResourceString, which reads them
 * through the generated Resources.NewReport manager under the thread's UI culture. LoadLanguage
 * sets that culture and rebuilds the separate file-based manager rm. Both rm's static initializer
 * and LoadLanguage get its folder from GetResourcePath.
 */
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace NewReport
{
    class ReportResourceManager
    {
        /// <summary>
        /// Key under HKEY_LOCAL_MACHINE whose InstallDir value GetResourcePath reads.
        /// </summary>
        private const string ReporterBaseKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";

        /// <summary>
        /// Each value must match an entry name in the resource file, or GetString finds nothing.
        /// </summary>
        public const string ButtonSelectTemplate = "BUTTON_SELECT_TEMPLATE";
        public const string ButtonCreateReport = "BUTTON_CREATE_REPORT";
        public const string ButtonAddAllImages = "BUTTON_ADD_ALL_IMAGES";
        public const string ButtonAddSelectedImages = "BUTTON_ADD_SELECTED_IMAGES";
        public const string ButtonMovePageUp = "BUTTON_MOVE_PAGE_UP";
        public const string ButtonMovePageDown = "BUTTON_MOVE_PAGE_DOWN";
        public const string ButtonOK = "BUTTON_OK";
        public const string ButtonCancel = "BUTTON_CANCEL";
        public const string ButtonBrowse = "BUTTON_BROWSE";
        public const string ButtonDeletePage = "BUTTON_DELETE_PAGE";
        public const string ButtonDeleteAllPages = "BUTTON_DELETE_ALL_PAGES";
        public const string ButtonExit = "BUTTON_EXIT";

        public const string ButtonSelectTemplateTooltip = "BUTTON_SELECT_TEMPLATE_TOOLTIP";
        public const string ButtonCreateReportTooltip = "BUTTON_CREATE_REPORT_TOOLTIP";
        public const string ButtonAddAllImagesTooltip = "BUTTON_ADD_ALL_IMAGES_TOOLTIP";
        public const string ButtonAddSelectedImagesTooltip = "BUTTON_ADD_SELECTED_IMAGES_TOOLTIP";
        public const string ButtonMovePageUpTooltip = "BUTTON_MOVE_PAGE_UP_TOOLTIP";
        public const string ButtonMovePageDownTooltip = "BUTTON_MOVE_PAGE_DOWN_TOOLTIP";
        public const string ButtonDeletePageTooltip = "BUTTON_DELETE_PAGE_TOOLTIP";
        public const string ButtonDeleteAllPagesTooltip = "BUTTON_DELETE_ALL_PAGES_TOOLTIP";
        public const string ButtonExitTooltip = "BUTTON_EXIT_TOOLTIP";

        public const string LabelNoTemplateSelected = "LABEL_NO_TEMPLATE_SELECTED";
        public const string LabelCreatingPreview = "LABEL_CREATING_PREVIEW";
        public const string LabelMoreThanOneIrImage = "LABEL_MORE_THAN_ONE_IRIMAGE";

        public const string GroupboxImageSource = "GROUPBOX_IMAGE_SOURCE";
        public const string GroupboxReportPreview = "GROUPBOX_REPORT_PREVIEW";
        public const string GroupboxTemplatePreview = "GROUPBOX_TEMPLATE_PREVIEW";

        public const string DialogTitleSelectTemplate = "DIALOGTITLE_SELECT_TEMPLATE";
        public const string DialogTitleSelectTemplateFolder = "DIALOGTITLE_SELECT_TEMPLATE_FOLDER";

        public const string StringPage = "STRING_PAGE";
        public const string StringChangeTemplate = "STRING_CHANGE_TEMPLATE";
        public const string StringChangeTemplateQuestion = "STRING_CHANGE_TEMPLATE_QUESTION";
        public const string StringCannotStartWord = "STRING_CANNOT_START_WORD";
        public const string StringIRImages = "STRING_IR_IMAGES";
        public const string StringOtherImages = "STRING_OTHER_IMAGES";
        public const string StringVALVOBEXDefaultTemplates = "STRING_VALVOBEX_DEFAULT_TEMPLATES";
        public const string StringPreparingInfraredReport = "STRING_PREPARING_INFRARED_REPORT";
        public const string StringPreparingReportTitle = "STRING_PREPARING_REPORT_TITLE";
        public const string StringReportAddinNotFound = "STRING_REPORTADDIN_NOT_FOUND";
        public const string StringCriticalError = "STRING_CRITICAL_ERROR";
        public const string StringWordAddinNotFound = "STRING_WORDADDINNOTFOUND";
        public const string StringCannotCreateReport = "STRING_CANNOT_CREATE_REPORT";
        public const string StringCannotAnalyzeTemplate = "STRING_CANNOT_ANALYZE_TEMPLATE";
        public const string StringCannotCreateTemplatePreview = "STRING_CANNOT_CREATE_PREVIEW";
        public const string StringDefaultTemplates = "STRING_DEFAULTTEMPLATES";
        public const string StringDropImages = "STRING_DROP_INSTRUCTION";
        public const string StringTemplateNotFound = "STRING_TEMPLATENOTFOUND";
        public const string StringSketch = "STRING_SKETCH";


        /// <summary>
        /// Built when the type initializes, so the registry is read once before first use. If
        /// GetResourcePath returns an empty string, the folder becomes "NewReport" relative to the
        /// current directory.
        /// </summary>
        static ResourceManager rm = ResourceManager.CreateFileBasedResourceManager("NewReport",
                                                                       ReportResourceManager.GetResourcePath() + "NewReport",
                                                                       null);
        /// <summary>
        /// Null until the first LoadLanguage call, so any non-null culture passed then counts as a
        /// change.
        /// </summary>
        private static string currentCulture = null;

        // Get path to selected resources
        public static string GetResourcePath()
        {
            // Stays empty if the key is absent, because key is then null and the following call
            // throws into the empty catch.
            string path = string.Empty;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(ReporterBaseKey);
                // InstallDir must end with a backslash, since the folder is appended directly:
                // "D:\Reporter\" gives "D:\Reporter\Resources\". If the value is missing, path is
                // null and the append yields just "Resources\".
                path = key.GetValue("InstallDir") as string;
                path += "Resources\\";
                key.Close();
            }
            catch
            {
            }
            return path;
        }
        public static string GetResourceString(string resourceStringConstant)
        {
            try 
            {
                // GetString returns null, not "???", for a name that is absent. "???" appears only
                // when the lookup throws, such as when no resources are found for the culture.
                return Resources.NewReport.ResourceManager.GetString(resourceStringConstant); 
            }
            catch
            { 
                return "???"; 
            }
        }
        public static void LoadLanguage(string culture)
        {
            // Case-insensitive, so "de-DE" after "de-de" does nothing. A null culture while
            // currentCulture is still null compares equal and is skipped.
            if (string.Compare(currentCulture, culture, true) != 0)
            {
                // Unknown culture names throw here, before any state changes, and the exception
                // reaches the caller.
                CultureInfo c = new CultureInfo(culture);
                Thread.CurrentThread.CurrentUICulture = c;
                currentCulture = culture;
                // Rebuilt after the culture switch, reading the registry path again.
                rm = ResourceManager.CreateFileBasedResourceManager("NewReport", GetResourcePath() + "NewReport", null);
            }
        }
        /// <summary>
        /// Fixed text that is not taken from the resources.
        /// </summary>
        public static string GetAppName() { return "New Report"; }
    }
}
