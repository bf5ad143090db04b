// Description:
//  This class is handles the resources in custom created windows.
//  The concept is optimized to it is easy to make Multi language usable application.
//  It is used to get language specific strings and the settings of custom windows.

using System;
using System.Resources;
using ProWizard.Resources;
using Microsoft.Win32;
using System.Globalization;
using System.Threading;

namespace ProWizard
{
    /// <summary>
    /// Static lookup of localized strings. Callers pass one of the key constants below to
    /// GetResourceString, which reads through the ResourceManager exposed by
    /// ProWizard.Resources.ProWizard. LoadLanguage switches the UI culture that these lookups
    /// follow.
    /// </summary>
    internal class ReportResourceManager
    {
        #region Constants

        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE that GetResourcePath opens to read the InstallDir
        /// value.
        /// </summary>
        private const string ReporterBaseKey = "SOFTWARE\\VALVOBEX Systems\\VALVOBEX Reporter";

        /// <summary>
        /// Each constant's value is the resource name passed to GetResourceString, not the text
        /// shown to the user.
        /// </summary>
        public const string ButtonCancel = "BUTTON_CANCEL";

        public const string ButtonNext = "BUTTON_NEXT";

        public const string ButtonBack = "BUTTON_BACK";

        public const string ButtonFinish = "BUTTON_FINISH";

        public const string ButtonBrowse = "BUTTON_BROWSE";

        public const string ButtonOK = "BUTTON_OK";

        public const string ButtonAddTextComment = "BUTTON_ADD_TEXTCOMMENT";

        public const string ButtonDeleteTextComment = "BUTTON_DELETE_TEXTCOMMENT";

        public const string ButtonEditTextComment = "BUTTON_EDIT_TEXTCOMMENT";

        public const string ButtonOpenWizardState = "BUTTON_OPEN_WIZARD_STATE";

        public const string ButtonSaveWizardState = "BUTTON_SAVE_WIZARD_STATE";

        public const string ButtonViewDetails = "BUTTON_VIEW_DETAILS";

        public const string ButtonViewThumbnails = "BUTTON_VIEW_THUMBNAILS";

        public const string ButtonAddTextCommentFromTemplate = "BUTTON_ADD_TEXTCOMMENT_FROM_TEMPLATE";
        
        public const string StringPage = "STRING_PAGE";

        public const string StringFolders = "STRING_FOLDERS";

        public const string StringSearchFolders = "STRING_SEARCHFOLDERS";

        public const string StringSearch = "STRING_SEARCH";

        public const string StringIRImages = "STRING_IRIMAGES";

        public const string StringOtherImages = "STRING_OTHERIMAGES";

        public const string StringValue = "STRING_VALUE";

        /// <summary>
        /// GetTextComments in ReportListViewItem compares comment labels against this entry's
        /// localized text to find slots that hold nothing but that label.
        /// </summary>
        public const string StringLabel = "STRING_LABEL";

        public const string StringExitQuestion = "STRING_EXIT_QUESTION";

        public const string StringDropInstruction = "STRING_DROP_INSTRUCTION";

        public const string StringAddAllImages = "STRING_ADD_ALL_IMAGES";

        public const string StringAddSelectedImages = "STRING_ADD_SELECTED_IMAGES";

        public const string StringChangeTemplate = "STRING_CHANGE_TEMPLATE";

        public const string StringDB99Queries = "STRING_DB99_QUERIES";

        public const string StringDeleteAllPages = "STRING_DELETE_ALL_PAGES";

        public const string StringDeletePage = "STRING_DELETE_PAGE";
        
        public const string StringEndDate = "STRING_ENDDATE";
        
        public const string StringIR = "STRING_IR";
        
        public const string StringMovePageDown = "STRING_MOVE_PAGE_DOWN";
        
        public const string StringMovePageUp = "STRING_MOVE_PAGE_UP";
        
        public const string StringNoImagesFound = "STRING_NO_IMAGES_FOUND";

        public const string StringNoImages = "STRING_NOIMAGES";
        
        public const string StringOneImageFound = "STRING_ONE_IMAGE_FOUND";

        public const string StringPAGExOfy = "STRING_PAGE_X_OF_Y";
        
        public const string StringRunQuery = "STRING_RUNQUERY";
        
        public const string StringSearchFor = "STRING_SEARCH_FOR";
        
        public const string StringStartDate = "STRING_STARTDATE";
        
        public const string StringVoiceComment = "STRING_VOICECOMMENT";

        public const string StringxImageFound = "STRING_X_IMAGE_FOUND";

        public const string StringTabImages = "TAB_IMAGES";

        public const string StringTabReportProps = "TAB_REPORTPROPS";

        public const string StringTabTemplates = "TAB_TEMPLATES";

        public const string StringTabTextComments = "TAB_TEXTCOMMENTS";

        public const string StringCreatingPreview = "STRING_CREATING_PREVIEW";

        public const string StringCreatingThumbnails = "STRING_CREATING_THUMBNAILS";
        
        public const string StringNoTemplateSelected = "STRING_NOTEMPLATE_SELECTED";
        
        public const string StringAddAssociatedImages = "STRING_ADD_ASSOCIATED_IMAGES";
        
        public const string StringVALVOBEXDefaultTemplates = "STRING_VALVOBEX_DEFAULT_TEMPLATES";

        public const string StringOpen = "STRING_OPEN";

        public const string StringSave = "STRING_SAVE";

        public const string StringPreview = "STRING_PREVIEW";

        public const string StringCannotStartWord = "STRING_CANNOT_START_WORD";

        public const string StringReportAddinNotFound = "STRING_REPORTADDIN_NOT_FOUND";
        
        public const string StringReportCreationHalted = "STRING_REPORT_CREATION_HALTED";

        public const string StringCriticalError = "STRING_CRITICAL_ERROR";

        public const string StringCouldNotCreatePreview = "STRING_COULD_NOT_CREATE_PREVIEW";

        public const string StringWizardSessionSaved = "STRING_WIZARD_SESSION_SAVED";

        public const string StringCouldNotSaveWizardSession = "STRING_COULD_NOT_SAVE_WIZARD_SESSION";
        
        public const string StringCouldNotSaveWizardSessionDotError = "STRING_CANNOT_OPEN_WIZARD_SESSION";
        
        public const string StringCannotOpenWizardSession = "STRING_WIZARD_SESSION_ERROR";
        
        public const string StringOpenWizardSession = "STRING_OPEN_WIZARD_SESSION_QUESTION";
        
        public const string StringPreviewError = "STRING_PREVIEW_ERROR";

        public const string StringLabelAlreadyExist = "STRING_LABEL_ALREADY_EXISTS";

        public const string StringFileNotFound = "STRING_FILE_NOT_FOUND";

        public const string StringRegistryKeyNotFound = "STRING_REGISTRY_KEY_NOT_FOUND";
            
        public const string StringWordAddinNotFound = "STRING_WORDADDINNOTFOUND";

        public const string StringCannotCreateReport = "STRING_CANNOT_CREATE_REPORT";

        public const string StringCannotAnalyzeTemplate = "STRING_CANNOT_ANALYZE_TEMPLATE";

        public const string StringCannotCreateTemplatePreview = "STRING_CANNOT_CREATE_PREVIEW";

        public const string StringCheckIfTemplateOpen = "STRING_CHECK_IF_TEMPLATE_OPEN";

        public const string StringTemplateDir = "STRING_TEMPLATEDIR";
        
        public const string StringQuerySaveSession = "STRING_QUERY_SAVE_SESSION";

        public const string StringDefault = "STRING_DEFAULT";
        
        public const string StringLowDiskSpace = "STRING_LOW_DISK_SPACE";

        public const string StringFormatMerge = "STRING_FORMAT_MERGE";

        public const string StringFilterWizardSessionFile = "STRING_FILTER_WIZARDSESSIONFILE";
        public const string StringFilterPropertySettingsFile = "STRING_FILTER_PROPERTYSETTINGSFILE";
        
        public const string ButtonTooltipMergeFromPropertySettings = "STRING_BUTTONTOOLTIP_MERGEFROMPROPERTYSETTINGS";

        public const string ButtonTooltipSavePropertySettings = "STRING_BUTTONTOOLTIP_SAVEPROPERTYSETTINGS";        
        
        public const string ButtonTooltipUseTemplateSettings = "STRING_BUTTONTOOLTIP_USETEMPLATESETTINGS";        
        
        public const string ButtonYes = "STRING_BUTTONYES";

        public const string ButtonNo = "STRING_BUTTONNO";
        
        public const string ButtonYesToAll = "STRING_BUTTONYESTOALL";
                
        /// <summary>
        /// These keys are looked up the same way as the constants above; their values are plain
        /// resource names.
        /// </summary>
        public const string FROM = "FROM";

        public const string TO = "TO";
        
        public const string EXACTSTRING = "EXACTSTRING";
        
        public const string CASESENSITIVE = "CASESENSITIVE";
        
        public const string CREATEDDATE = "CREATEDDATE";
        
        public const string And = "AND";
        
        public const string OR = "OR";
        
        public const string SEARCHFOR = "SEARCHFOR";
        
        public const string STOPSEARCHING = "STOPSEARCHING";
        
        public const string SEARCHSUBFOLDERS = "SEARCHSUBFOLDERS";
        
        public const string SEARCHOPTIONS = "SEARCHOPTIONS";
        
        public const string SEARCH = "SEARCH";
        
        public const string USEDATE = "USEDATE";

        public const string TemplateNotFound = "STRING_TEMPLATENOTFOUND";

        public const string StringSketch = "STRING_SKETCH";

        #endregion

        //The sting resource file
        static private ResourceManager rm = ResourceManager.CreateFileBasedResourceManager("ProWizard",
                                                                                           GetResourcePath() + "ProWizard",
                                                                                           null);

        /// <summary>
        /// Culture name last applied by LoadLanguage. It is null until then, so the first call with
        /// any non-null culture counts as a change. A null argument compares equal to null, so it
        /// changes nothing.
        /// </summary>
        static string currentCulture = null;


        /// <summary>
        /// Builds the folder for the file-based resources from the registry InstallDir value with
        /// Resources\\ appended, so InstallDir is expected to end in a separator. If the key is
        /// absent, OpenSubKey returns null, the GetValue call throws, the empty catch swallows it,
        /// and an empty string is returned. If the key exists but has no InstallDir, null plus the
        /// suffix gives just Resources\\.
        /// </summary>
        static public string GetResourcePath()
        {
            string resPath = string.Empty;
            try
            {
                RegistryKey reporter = Registry.LocalMachine.OpenSubKey(ReporterBaseKey);
                resPath = reporter.GetValue("InstallDir") as string;
                resPath += "Resources\\";
                reporter.Close();
            }
            catch
            {
            }
            return resPath;
        }

        /// <summary>
        /// Gets a string from the resource file.
        /// If the string you want contains a ";" ignore the part behind the ";" when you call this function.
        /// to se all strings add a watch in VS on RM.GetResourceSet(CultureInfo.InstalledUICulture, false, false)
        /// </summary>
        /// <param name="resourceStringConstant">The constant holding the resourcestring </param>
        /// <returns></returns>
        static public string GetResourceString(string resourceStringConstant)
        {           
            // Any exception from the lookup, such as no resources found for the culture, yields
            // the marker ??? instead of propagating. A key absent from existing resources makes
            // GetString return null rather than throw, so callers can also receive null.
            try
            {
                return ProWizard.Resources.ProWizard.ResourceManager.GetString(resourceStringConstant);
            }
            catch
            {
                return "???";
            }
        }

        /// <summary>
        /// Culture names are compared ignoring case, so en-US and EN-us count as the same and cause
        /// no change. Otherwise the new culture becomes the UI culture of the calling thread only;
        /// other threads keep their own. An unknown culture name makes the CultureInfo constructor
        /// throw before any state is changed.
        /// </summary>
        public static void LoadLanguage(string culture)
        {
            //If we need to use another language
            if (String.Compare(currentCulture, culture, true) != 0)
            {
                CultureInfo cnfo = new CultureInfo(culture);
                Thread.CurrentThread.CurrentUICulture = cnfo;
                currentCulture = culture;
                // rm is rebuilt from the same base name and folder. No culture is passed, because
                // a ResourceManager picks the culture at each lookup.
                rm = ResourceManager.CreateFileBasedResourceManager("ProWizard", GetResourcePath() + "ProWizard", null);
            }
        }

        /// <summary>
        /// Returns a fixed name rather than a resource string, so it is the same in every language.
        /// </summary>
        static public string GetAppName()
        {
            return "Pro Wizard";
        }


    }
}
