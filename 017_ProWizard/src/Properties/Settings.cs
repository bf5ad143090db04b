using System.Configuration;

namespace ProWizard.Properties
{
    /// <summary>The user's settings, kept between runs.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>The folder the templates were last chosen from.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TemplateFolder
        {
            get { return (string)this["TemplateFolder"]; }
            set { this["TemplateFolder"] = value; }
        }

        /// <summary>The path of the template last chosen.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Template
        {
            get { return (string)this["Template"]; }
            set { this["Template"] = value; }
        }

        /// <summary>The folder the images were last taken from.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ImageFolder
        {
            get { return (string)this["ImageFolder"]; }
            set { this["ImageFolder"] = value; }
        }
    }
}
