using System.Configuration;

namespace NewReport.Properties
{
    /// <summary>The user's settings, kept between runs.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>The path of the template last chosen.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Template
        {
            get { return (string)this["Template"]; }
            set { this["Template"] = value; }
        }
    }
}
