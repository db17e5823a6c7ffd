/*
 * Holds per-user string settings, read and written by name through ApplicationSettingsBase, with
 * one shared instance reached through Default. Each property maps its own name to a stored value
 * that is an empty string until it is set and saved. ProcessFiles reads and saves
 * ProcessFilesOpenFiles this way, so a folder accepted there comes back on the next run. Nothing
 * here converts, checks or saves values; callers assign values and call Save themselves.
 */
namespace BelneLia.Ethylene.Config.Properties
{
    /// <summary>
    /// The program's user settings: the folders last used by its file dialogs and the simulator
    /// link settings of the Global Settings tab (empty when not kept)
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that reads and writes through Default are
        /// serialized across threads; the static initializer creates it once.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// The settings of the running program
        /// </summary>
        public static Settings Default
        {
            get
            {
                // Every caller gets this same instance, so a value set in one window is seen in
                // all others without a reload.
                return defaultInstance;
            }
        }

        /// <summary>
        /// UserScopedSetting keeps the value per user and lets it change at run time;
        /// DefaultSettingValue gives the empty string returned when nothing has been saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FeedstockTypeFilesOpenFiles
        {
            get
            {
                // The indexer returns an object, and the cast holds because the property is a
                // string. The key must match a defined property name exactly, since an unknown key
                // throws SettingsPropertyNotFoundException.
                return ((string)(this["FeedstockTypeFilesOpenFiles"]));
            }
            set
            {
                // Assigning changes only the in-memory value; the value reaches disk when Save is
                // called, as ProcessFiles does after creating its destination.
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

        /// <summary>
        /// The folder last accepted in the Regress Files dialog, which that dialog also uses as its
        /// default destination and as the starting folder of its Add button.
        /// </summary>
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

        /// <summary>
        /// The lower-case name stands as written; stored user values are found by this exact
        /// string, so renaming the property would stop earlier saved values from loading.
        /// </summary>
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

        /// <summary>
        /// An empty result here is also what a value never saved returns, so the two cannot be told
        /// apart from this property alone.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroType
        {
            get
            {
                return ((string)(this["SpyroType"]));
            }
            set
            {
                this["SpyroType"] = value;
            }
        }

        /// <summary>
        /// Kept as free text; no format is imposed here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroVersion
        {
            get
            {
                return ((string)(this["SpyroVersion"]));
            }
            set
            {
                this["SpyroVersion"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroSourceDllName
        {
            get
            {
                return ((string)(this["SpyroSourceDllName"]));
            }
            set
            {
                this["SpyroSourceDllName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroLicenceName
        {
            get
            {
                return ((string)(this["SpyroLicenceName"]));
            }
            set
            {
                this["SpyroLicenceName"] = value;
            }
        }

        /// <summary>
        /// Paths and names are stored as given, with no check that any file or folder exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroSPSLGeomPath
        {
            get
            {
                return ((string)(this["SpyroSPSLGeomPath"]));
            }
            set
            {
                this["SpyroSPSLGeomPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroKtiGeomName
        {
            get
            {
                return ((string)(this["SpyroKtiGeomName"]));
            }
            set
            {
                this["SpyroKtiGeomName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroEntryNameSPSL
        {
            get
            {
                return ((string)(this["SpyroEntryNameSPSL"]));
            }
            set
            {
                this["SpyroEntryNameSPSL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroEntryNameSPYSCH
        {
            get
            {
                return ((string)(this["SpyroEntryNameSPYSCH"]));
            }
            set
            {
                this["SpyroEntryNameSPYSCH"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroIsDoubleSPSL
        {
            // The value is a string, not a bool; any conversion is left to the code that reads it.
            get
            {
                return ((string)(this["SpyroIsDoubleSPSL"]));
            }
            set
            {
                this["SpyroIsDoubleSPSL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpyroIsDoubleSPYSCH
        {
            get
            {
                // Stored as a string in the same way as SpyroIsDoubleSPSL.
                return ((string)(this["SpyroIsDoubleSPYSCH"]));
            }
            set
            {
                this["SpyroIsDoubleSPYSCH"] = value;
            }
        }
    }
}
