using System.Configuration;

namespace FreePanoramaTool.GUI.Properties
{
    /// <summary>The user's settings, kept between runs.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Culture name of the user interface.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }

        /// <summary>The Library's image source (ImageSourceControl.Source) as a number.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ImageSource
        {
            get { return (int)this["ImageSource"]; }
            set { this["ImageSource"] = value; }
        }
    }
}
