/*
 * Reads installation settings from the Windows registry, such as tool paths, portal links, help
 * and manual paths, template locations and the install language, and writes or removes a per-user
 * demo countdown value. The getters open one key, read one value and close it, swallowing every
 * exception, so a missing key leaves the initial empty string while a missing value can give null.
 * GetLCID drives language selection: GetLanguage uses its result, and the help, manual and source
 * template getters use it to pick a numbered subkey under SupportedLanguages.
 */
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using Valvobex.Cronos.Diagnostics.Log;

namespace CreateNewTemplate
{
  internal class RegistryHelper
  {
    #region registry keys

    /// <summary>
    /// This base key is read in both hives: GetLCID tries InstallLanguage under HKEY_CURRENT_USER
    /// first, and the demo countdown methods write beneath it under HKEY_CURRENT_USER only.
    /// </summary>
    private const string R9BaseKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting";
    private const string ProWizardStartKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\ProWizardStart";
    private const string R9Key = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Reporter 9";
    private const string NewReportStartKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\NewReportStart";
    private const string UpdateKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Update";
    private const string PortalKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Portal";
    private const string ToolsKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Tools";
    private const string SupportedLanguagesKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\SupportedLanguages";
    private const string TfeRegKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Tools\ThermaTfe";
    private const string AviWizRegKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Tools\MtxAviWizard";
    private const string PanoramaRegKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Tools\PanoramaTool";
    private const string RapidReportKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\RapidReportCreator";

    #endregion registry keys

    /// <summary>
    /// destination names a value under the Portal key. A missing key throws a null reference that
    /// is caught, returning the empty string. A missing value casts to null and is returned as
    /// null, while a non-string value throws InvalidCastException and leaves the empty string.
    /// </summary>
    public static string GetLink(string destination)
    {
      string value = string.Empty;

      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(PortalKey);
        value = (string)rk.GetValue(destination);
        rk.Close();
      }
      catch
      {
      }

      return value;
    }

    public static string GetHelpFilePath()
    {
      string value = string.Empty;
      int lcid = GetLCID();

      try
      {
        // The subkey is the decimal LCID, e.g. SupportedLanguages\1031 when the install language
        // is German.
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(SupportedLanguagesKey + "\\" + lcid.ToString());
        value = (string)rk.GetValue("HelpFilePath");
        rk.Close();
      }
      catch
      {
      }

      return value;
    }

    public static string GetManualFilePath()
    {
      string value = string.Empty;
      int lcid = GetLCID();

      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(SupportedLanguagesKey + "\\" + lcid.ToString());
        value = (string)rk.GetValue("ManualFilePath");
        rk.Close();
      }
      catch
      {
      }

      return value;
    }

    public static string GetAviWizardPath()
    {
      var path = string.Empty;
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(AviWizRegKey);
        // as string gives null for a missing or non-string value, so these path getters return
        // null in that case, unlike the empty string returned when the key itself is missing.
        path = key.GetValue("Path") as string;
        key.Close();
      }
      catch
      {
      }
      return path;
    }

    public static string GetTextCommentEditorPath()
    {
      var filePath = string.Empty;
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(TfeRegKey);
        filePath = key.GetValue("Path") as string;
        key.Close();
      }
      catch
      {
      }
      return filePath;
    }

    public static string GetPanoramaToolPath()
    {
      var path = string.Empty;
      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(PanoramaRegKey);
        path = rk.GetValue("Path") as string;
        rk.Close();
      }
      catch
      {
      }
      return path;
    }

    public static string GetRapidReportToolPath()
    {
      var path = string.Empty;
      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(RapidReportKey);
        path = rk.GetValue("Path") as string;
        rk.Close();
      }
      catch
      {
      }
      return path;
    }

    public static string GetProWizardPath()
    {
      var prowizardPath = string.Empty;
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(ProWizardStartKey);
        prowizardPath = key.GetValue("Path") as string;
        key.Close();
      }
      catch
      {
      }
      return prowizardPath;
    }

    public static string GetNewReportPath()
    {
      var filepath = string.Empty;
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(NewReportStartKey);
        filepath = key.GetValue("Path") as string;
        key.Close();
      }
      catch
      {
      }
      return filepath;
    }

    public static string GetR9Path()
    {
      var value = string.Empty;
      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(R9Key);
        value = rk.GetValue("Path") as string;
        rk.Close();
      }
      catch
      {
      }
      return value;
    }

    public static string GetStartPage()
    {
      var value = string.Empty;
      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(PortalKey);
        value = rk.GetValue("StartPage") as string;
        rk.Close();
      }
      catch
      {
      }
      return value;
    }

    public static string GetStartpageUpdater()
    {
      var value = string.Empty;
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(UpdateKey);
        value = key.GetValue("Path") as string;
        key.Close();
      }
      catch
      {
      }
      return value;
    }

    public static string GetSoftwareUpdater()
    {
      var value = string.Empty;
      try
      {
        RegistryKey key = Registry.LocalMachine.OpenSubKey(UpdateKey);
        // Reads the same Update key as GetStartpageUpdater, but a different value name.
        value = key.GetValue("WizardPath") as string;
        key.Close();
      }
      catch
      {
      }
      return value;
    }

    public static string GetLanguage()
    {
      int LCID = GetLCID();
      string retval = "en-US";
      try
      {
        // Example: LCID 1031 gives "de-DE". An LCID the system does not recognize throws, and
        // "en-US" is kept.
        var ci = new CultureInfo(LCID);
        retval = ci.Name;
      }
      catch
      {
      }
      return retval;
    }

    public static int GetLCID()
    {
      // Zero also means "not found", so a stored InstallLanguage of 0 is treated as absent.
      int lcid = 0;

      // First test in current user
      RegistryKey rk;
      try
      {
        rk = Registry.CurrentUser.OpenSubKey(R9BaseKey);
        // This is an unboxing cast, so a missing value (null) or a non-DWORD value throws, is
        // swallowed and leaves lcid at 0.
        lcid = (int)rk.GetValue("InstallLanguage");
        rk.Close();
      }
      catch
      {
      }

      // If not found, test under Local Machine
      if (lcid == 0)
      {
        // Reached only when the current user has no usable value, making the machine-wide value
        // the fallback. Example: if neither hive has it, the result is 1033 (en-US).
        try
        {
          rk = Registry.LocalMachine.OpenSubKey(R9BaseKey);
          lcid = (int)rk.GetValue("InstallLanguage");
          rk.Close();
        }
        catch { }

        // If still not found choose EN_US
        if (lcid == 0)
          lcid = 1033;
      }

      return lcid;
    }

    public static string GetSourceTemplate()
    {
      string path = string.Empty;
      int lcid = GetLCID();

      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(SupportedLanguagesKey + "\\" + lcid.ToString());
        path = (string)rk.GetValue("TemplateTemplatePath");
        rk.Close();
      }
      catch
      {
      }

      return path;
    }

    public static string GetTemplateFolder()
    {
      var value = string.Empty;
      try
      {
        RegistryKey rk = Registry.LocalMachine.OpenSubKey(R9BaseKey);
        value = rk.GetValue("TemplateDir") as string;
        value = value.ExpandEnvironmentVariables();
        rk.Close();
      }
      catch
      {
      }
      return value;
    }

    /// <summary>
    /// Opens the current user's base key writable, then creates the DemoCountdown subkey or opens
    /// it if it already exists, and stores daysLeft as a DWORD named "daysleft". Any failure,
    /// including a missing base key, is ignored.
    /// </summary>
    public static void CreateDemoIsRunningOutKey(int daysLeft)
    {
      try
      {
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(R9BaseKey, true);
        RegistryKey key = rk.CreateSubKey(@"DemoCountdown");
        key.SetValue("daysleft", daysLeft);
        rk.Close();
      }
      catch
      {
      }
    }

    public static void DeleteDemoIsRunningOutKey()
    {
      try
      {
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(R9BaseKey, true);
        // DeleteSubKey throws if DemoCountdown does not exist. That exception and a missing base
        // key are both swallowed, so repeated calls have no further effect.
        rk.DeleteSubKey(@"DemoCountdown");
        rk.Close();
      }
      catch
      {
      }
    }
  }
}
