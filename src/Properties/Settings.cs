namespace BelneLia.Ethylene.Config.Properties
{
    /// <summary>
    /// The program's user settings: the folders last used by its file dialogs
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// The settings of the running program
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FeedstockTypeFilesOpenFiles
        {
            get
            {
                return ((string)(this["FeedstockTypeFilesOpenFiles"]));
            }
            set
            {
                this["FeedstockTypeFilesOpenFiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FurnaceTypeFilesOpenFiles
        {
            get
            {
                return ((string)(this["FurnaceTypeFilesOpenFiles"]));
            }
            set
            {
                this["FurnaceTypeFilesOpenFiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProcessFilesOpenFiles
        {
            get
            {
                return ((string)(this["ProcessFilesOpenFiles"]));
            }
            set
            {
                this["ProcessFilesOpenFiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SimulationFilesOpenFiles
        {
            get
            {
                return ((string)(this["SimulationFilesOpenFiles"]));
            }
            set
            {
                this["SimulationFilesOpenFiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string regressionExportDirectory
        {
            get
            {
                return ((string)(this["regressionExportDirectory"]));
            }
            set
            {
                this["regressionExportDirectory"] = value;
            }
        }
    }
}
