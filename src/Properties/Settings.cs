using System.Configuration;

namespace DJVUMigrator.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>The folder last dropped on the source box.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string last_used_directory
        {
            get { return (string)this["last_used_directory"]; }
            set { this["last_used_directory"] = value; }
        }

        /// <summary>The size optimiser that "Optimise file size" runs, found on PATH by name.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("converter")]
        public string converter_path
        {
            get { return (string)this["converter_path"]; }
        }
    }
}
