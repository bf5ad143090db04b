using System;
using System.Globalization;

namespace ZenraRex
{
	/// <summary>
	/// The task pane's texts: the file resources "ZenraRex" of a folder, in the language of the
	/// Word reporting installation.
	/// </summary>
	public static class ResourceManager
	{
		private static System.Resources.ResourceManager m_resources;
		private static CultureInfo m_culture = CultureInfo.InvariantCulture;

		public static string GetLanguage()
		{
			return WizardClassLibrary.Language.GetLanguage();
		}

		public static void LoadLanguage(string language, string resourcePath)
		{
			m_culture = new CultureInfo(language);
			m_resources = System.Resources.ResourceManager.CreateFileBasedResourceManager("ZenraRex", resourcePath, null);
		}

		/// <summary>The text of the key, or an empty string where there is none.</summary>
		public static string GetResourceString(string key)
		{
			try
			{
				return m_resources?.GetString(key, m_culture) ?? String.Empty;
			}
			catch (Exception)
			{
				return String.Empty;
			}
		}
	}
}
