/*
 * Maps string keys to localized text from the Portal resources and sets the UI culture those
 * lookups use. LoadLanguage reads a language name through RegistryHelper and switches the current
 * thread's UI culture only when that name changes, caching the last applied name in a static
 * field. The GetResourceString overloads then resolve keys against that culture, so strings
 * fetched before LoadLanguage runs come from the thread's starting culture.
 */
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;

namespace AlriLio
{
	class PortalResourceManager
	{
		#region Constants
		/// <summary>
		/// Resource keys for lookups; where a value differs from its constant name, the value, not
		/// the name, must match the key in the resource file.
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
		#endregion

		/// <summary>
		/// Last language name applied by LoadLanguage; it starts empty, so the first call with a
		/// non-empty name always sets the culture.
		/// </summary>
		private static string currentCulture = string.Empty;

		#region GetResourceString methods
		/// <summary>
		/// Returns the correct language string
		/// </summary>
		public static string GetResourceString(string resourceStringConstant, string defaultString)
		{
			try
			{
				// The one-argument GetString resolves against the current thread's UI culture,
				// falling back through parent cultures to the neutral resources. It returns null
				// for an unknown key instead of throwing, so defaultString is used only when the
				// lookup throws, for example on a null key.
				return AlriLio.Resources.Portal.ResourceManager.GetString(resourceStringConstant);
			}
			catch
			{
				return defaultString;
			}
		}

		public static string GetResourceString(string resourceStringConstant)
		{
			// Supplies the fixed placeholder text as the fallback for callers that have no default
			// of their own.
			return PortalResourceManager.GetResourceString(resourceStringConstant, "???");
		}
		#endregion

		public static void LoadLanguage()
		{
			string language = RegistryHelper.GetLanguage();

			// dont set new culture unless it is different from the current one because it generates a lot of activity in .net and its slow.
			if (0 != string.Compare(currentCulture, language, true))
			{
				// An unrecognized name makes the constructor throw; the exception leaves this
				// method and currentCulture keeps its old value.
				CultureInfo cultureInfo = new CultureInfo(language);
				// Only this thread changes, so lookups made on other threads keep their own
				// culture.
				Thread.CurrentThread.CurrentUICulture = cultureInfo;
				currentCulture = language;
			}
		}

		public static string GetAppName()
		{
			string AppName = "VALVOBEX Report Center";
			return AppName;
		}
	}
}
