using System.Configuration;

namespace EvveLia.Properties
{
    /// <summary>
    /// The application's settings. Code and UseSystemBrowser are the user's and are kept by Save;
    /// the others come with the installation.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The build whose categories the catalog shows.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("Default")]
        public string Build
        {
            get { return (string)this["Build"]; }
        }

        /// <summary>
        /// The registration code, checked by Registration.IsValid.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        /// <summary>
        /// The file beside the program that lists the installed parts and their versions.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("UpdateList.xml")]
        public string UpdateListCache
        {
            get { return (string)this["UpdateListCache"]; }
        }

        /// <summary>
        /// Buy pages open in the system's browser instead of the popup.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseSystemBrowser
        {
            get { return (bool)this["UseSystemBrowser"]; }
            set { this["UseSystemBrowser"] = value; }
        }

        /// <summary>
        /// Sent with every buy page as templateId.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("0")]
        public int TemplateCode
        {
            get { return (int)this["TemplateCode"]; }
        }
    }
}
