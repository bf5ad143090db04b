/*
 * Looks up localized UI strings from file-based "Portal" .resources files in a Resources folder
 * beside the executable, and holds the key names used for those lookups. LoadLanguage reads the
 * language from RegistryHelper, sets the calling thread's UI culture and rebuilds the shared
 * ResourceManager. GetResourceString then resolves each key against that thread's UI culture and
 * falls back to a caller-supplied default.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace CreateNewTemplate
{
  internal class PortalResourceManager
  {
    /// <summary>
    /// Name of the culture LoadLanguage last applied; because it starts empty, the first
    /// LoadLanguage call always applies a culture.
    /// </summary>
    private static string currentCulture = string.Empty;
    /// <summary>
    /// Shared by all lookups; built at type initialization and replaced by LoadLanguage, which
    /// discards any resource sets it had cached.
    /// </summary>
    private static ResourceManager rm = ResourceManager.CreateFileBasedResourceManager("Portal", Application.StartupPath + "\\Resources", null);

    /// <summary>
    /// GetString without a culture argument uses the current thread's UI culture, so results follow
    /// LoadLanguage only on the thread that called it. A missing key returns null and so the
    /// default, and any exception, such as a missing resource file, also yields the default.
    /// </summary>
    public static string GetResourceString(string resourceStringConstant, string defaultString)
    {
      try
      {
        return rm.GetString(resourceStringConstant) ?? defaultString;
      }
      catch
      {
        return defaultString;
      }
    }

    public static string GetResourceString(string resourceStringConstant)
    {
      // An unresolved key shows up as "???".
      return GetResourceString(resourceStringConstant, "???");
    }

    public static void LoadLanguage()
    {
      string language = RegistryHelper.GetLanguage();
      // The comparison ignores case, so "en-us" and "en-US" count as equal and nothing is
      // reloaded. Example: the registry LCID 1031 gives "de-DE", and if currentCulture already
      // holds "de-DE" the block is skipped.
      if (String.Compare(currentCulture, language, true) != 0)
      {
        var ci = new CultureInfo(language);
        Thread.CurrentThread.CurrentUICulture = ci;
        currentCulture = language;
        rm = ResourceManager.CreateFileBasedResourceManager("Portal", Application.StartupPath + "\\Resources", null);
      }
    }

    public static string GetAppName()
    {
      return "VALVOBEX Report Center";
    }

    /// <summary>
    /// Each constant is a key passed to GetResourceString, and its value must match a name in the
    /// Portal resource files.
    /// </summary>
    public const string TabHomeTitle = "TabHomeTitle";
    public const string TabReportTitle = "TabReportTitle";
    public const string TabToolsTitle = "TabToolsTitle";
    public const string TabHelpTitle = "TabHelpTitle";

    public const string LabelStartR8Text = "LabelStartR8Text";
    public const string LabelStartSimpleWizardText = "LabelStartSimpleWizardText";
    public const string LabelStartProWizardText = "LabelStartProWizardText";

    public const string LabelCreateTemplate = "LabelCreateTemplate";
    public const string LabelCreateTemplateText = "LabelCreateTemplateText";

    public const string LabelCreateTcf = "LabelCreateTcf";
    public const string LabelCreateTcfText = "LabelCreateTcfText";

    public const string LabelAviWizard = "LabelAviWizard";
    public const string LabelAviWizardText = "LabelAviWizardText";

    public const string LabelPanoramaTool = "LabelPanoramaTool";
    public const string LabelPanoramaToolText = "LabelPanoramaToolText";

    public const string LabelRapidReport = "LabelRapidReport";
    public const string LabelRapidReportText = "LabelRapidReportText";

    public const string LabelR8Help = "LabelR8Help";
    public const string LabelR8HelpText = "LabelR8HelpText";

    public const string LabelUserManual = "LabelUserManual";
    public const string LabelUserManualText = "LabelUserManualText";

    public const string LabelITC = "LabelITC";
    public const string LabelITCText = "LabelITCText";

    public const string LabelCustomerSupport = "LabelCustomerSupport";
    public const string LabelCustomerSupportText = "LabelCustomerSupportText";

    public const string LabelCheckForUpdates = "LabelCheckForUpdates";
    public const string LabelCheckForUpdatesText = "LabelCheckForUpdatesText";

    public const string ButtonSystemInfo = "ButtonSystemInfo";

    public const string TemplateAlreadyExist = "TemplateAlreadyExist";
    public const string ErrorIllegalChars = "ErrorIllegalChars";
    public const string CannotOpen = "CannotOpen";
    public const string TemplateNameHere = "TemplateNameHere";
    public const string NewTemplate = "NewTemplate";

    public const string ButtonOK = "ButtonOK";
    public const string ButtonCancel = "ButtonCancel";

    public const string LabelReportTabHeader = "LabelReportTabHeader";

    public const string LabelRegValvobexProductLink = "LabelRegValvobexProductLink";
    public const string LabelVisitCompany = "LabelVisistCompany";
    public const string LabelShowLicenseInformation = "LabelShowLicenseInformation";

    public const string CheckboxAutomaticallyCheckForNewPage = "CheckboxAutomaticallyCheckForNewPage";

    public const string LabelVALVOBEXReporterCenter = "LabelVALVOBEXReporterCenter";
  }
}
