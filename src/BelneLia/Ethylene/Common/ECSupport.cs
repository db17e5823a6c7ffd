using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The program's shared state: the loaded feedstock types, furnace types and furnace banks,
    /// lookups in them, the furnace simulator's settings and its input/output parameters.
    /// </summary>
    public static partial class ECSupport
    {
        #region Lists

        private static readonly BindingList<FeedstockType> _feedstockTypeList = new ECBindingList<FeedstockType>();
        private static readonly BindingList<FurnaceType> _furnaceTypeList = new ECBindingList<FurnaceType>();
        private static readonly BindingList<FurnaceBank> _furnaceBankList = new ECBindingList<FurnaceBank>();
        private static readonly BindingSource _furnaceTypes = new BindingSource(_furnaceTypeList, null);

        static ECSupport()
        {
            _feedstockTypeList.ListChanged += TypeListChanged;
            _furnaceTypeList.ListChanged += TypeListChanged;
        }

        /// <summary>
        /// A type that leaves its list, however it goes, leaves the other side's allocations: the
        /// listed types drop their links to types no longer listed.
        /// </summary>
        private static void TypeListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemDeleted && e.ListChangedType != ListChangedType.Reset)
                return;
            foreach (FeedstockType feedstockType in _feedstockTypeList)
            {
                foreach (FurnaceType furnaceType in new List<FurnaceType>(feedstockType.FurnaceTypes))
                {
                    if (!_furnaceTypeList.Contains(furnaceType))
                        feedstockType.RemoveFurnaceType(furnaceType);
                }
            }
            foreach (FurnaceType furnaceType in _furnaceTypeList)
            {
                foreach (FeedstockType feedstockType in new List<FeedstockType>(furnaceType.FeedstockTypes))
                {
                    if (!_feedstockTypeList.Contains(feedstockType))
                        feedstockType.RemoveFurnaceType(furnaceType);
                }
            }
        }

        /// <summary>The feedstock types.</summary>
        public static BindingList<FeedstockType> FeedstockTypeList
        {
            get { return _feedstockTypeList; }
        }

        /// <summary>The furnace types.</summary>
        public static BindingList<FurnaceType> FurnaceTypeList
        {
            get { return _furnaceTypeList; }
        }

        /// <summary>The furnace banks.</summary>
        public static BindingList<FurnaceBank> FurnaceBankList
        {
            get { return _furnaceBankList; }
        }

        /// <summary>
        /// One binding source over <see cref="FurnaceTypeList"/>, shared by the screens so they
        /// agree on the current furnace type.
        /// </summary>
        public static BindingSource FurnaceTypes
        {
            get { return _furnaceTypes; }
        }

        /// <summary>
        /// The furnace types that have simulation cases (a new list, in FurnaceTypeList order).
        /// </summary>
        public static BindingList<FurnaceType> SimFurnaceTypeList
        {
            get
            {
                BindingList<FurnaceType> list = new BindingList<FurnaceType>();
                foreach (FurnaceType furnaceType in _furnaceTypeList)
                {
                    if (furnaceType.SimulationCases.Count > 0)
                        list.Add(furnaceType);
                }
                return list;
            }
        }

        /// <summary>
        /// The furnace types that have regressed regression sets (a new list, in FurnaceTypeList
        /// order).
        /// </summary>
        public static BindingList<FurnaceType> RegressedFurnaceTypeList
        {
            get
            {
                BindingList<FurnaceType> list = new BindingList<FurnaceType>();
                foreach (FurnaceType furnaceType in _furnaceTypeList)
                {
                    if (furnaceType.RegressedRegressionSets.Count > 0)
                        list.Add(furnaceType);
                }
                return list;
            }
        }

        /// <summary>
        /// Removes the feedstock types left without feedstocks (e.g. after feedstocks were moved
        /// into new types); leaving the list unlinks them from their furnace types.
        /// </summary>
        public static void CleanUpFeedstockTypeLists()
        {
            for (int i = _feedstockTypeList.Count - 1; i >= 0; i--)
            {
                if (_feedstockTypeList[i].Feedstocks.Count == 0)
                    _feedstockTypeList.RemoveAt(i);
            }
        }

        /// <summary>
        /// The furnace type with that database id, or null.
        /// </summary>
        public static FurnaceType GetFurnaceTypeByDBSeq(int seq)
        {
            foreach (FurnaceType furnaceType in _furnaceTypeList)
            {
                if (furnaceType.DBSeq == seq)
                    return furnaceType;
            }
            return null;
        }

        /// <summary>
        /// The furnace type of that name, or null.
        /// </summary>
        public static FurnaceType GetFurnaceTypeByName(string name)
        {
            foreach (FurnaceType furnaceType in _furnaceTypeList)
            {
                if (furnaceType.Name == name)
                    return furnaceType;
            }
            return null;
        }

        /// <summary>
        /// The feedstock type of that name (case-insensitive, as names are unique that way), or
        /// null.
        /// </summary>
        public static FeedstockType GetFeedstockTypeByName(string name)
        {
            foreach (FeedstockType feedstockType in _feedstockTypeList)
            {
                if (string.Equals(feedstockType.Name, name, StringComparison.OrdinalIgnoreCase))
                    return feedstockType;
            }
            return null;
        }

        /// <summary>
        /// The feedstock of that name in any feedstock type, or null.
        /// </summary>
        public static SRFeedstock GetFeedstockByName(string name)
        {
            foreach (FeedstockType feedstockType in _feedstockTypeList)
            {
                foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                {
                    if (string.Equals(feedstock.Name, name, StringComparison.OrdinalIgnoreCase))
                        return feedstock;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads one FeedstockType element (at or after the reader's position) into
        /// <see cref="FeedstockTypeList"/>, leaving the reader on the element's end tag.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="merge">True: a listed type of the same name takes the description and
        /// feedstocks read. False (file import): the type read is appended at the end of the list,
        /// renamed "Name (2)", "Name (3)", ... when its name is taken, and so is each of its
        /// feedstocks whose name another feedstock has.</param>
        /// <param name="furnaceType">When not null, the type read is linked to it.</param>
        public static void ReadFeedstocks(XmlReader reader, bool merge, FurnaceType furnaceType)
        {
            reader.MoveToContent();
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "FeedstockType")
            {
                if (!reader.ReadToFollowing("FeedstockType"))
                    throw new XmlException("No FeedstockType element found.");
            }
            string name = reader.GetAttribute("name");
            FeedstockType feedstockType = merge ? GetFeedstockTypeByName(name) : null;
            bool isNew = feedstockType == null;
            if (isNew)
            {
                feedstockType = new FeedstockType(name);
                int copy = 2;
                while (!feedstockType.HasValidName() && !string.IsNullOrEmpty(name))
                {
                    feedstockType.Name = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", name, copy++);
                }
            }
            feedstockType.ReadContentFromXml(reader);
            if (isNew)
            {
                foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                {
                    string feedstockName = feedstock.Name;
                    int feedstockCopy = 2;
                    while (!feedstock.IsValidName(feedstock.Name) && !string.IsNullOrEmpty(feedstockName))
                    {
                        feedstock.Name = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", feedstockName, feedstockCopy++);
                    }
                }
                _feedstockTypeList.Add(feedstockType);
            }
            if (furnaceType != null)
                feedstockType.AddFurnaceType(furnaceType);
        }

        #endregion

        #region Simulator settings

        private const string SPSL = "SPSL";
        private const string SPYSCH = "SPYSCH";
        private const int FixedGeometryCount = 10;

        private static string _spyroType = Setting("SpyroType", SPYSCH);
        private static string _spyroVersion = Setting("SpyroVersion", "7.1");
        private static string _spyroSourceDllName = PathSetting("SpyroSourceDllName", "FurnaceSimulator.dll");
        private static string _spyroLicenceName = PathSetting("SpyroLicenceName", string.Empty);
        private static string _spyroSPSLGeomPath = PathSetting("SpyroSPSLGeomPath", string.Empty);
        private static string _spyroKtiGeomName = PathSetting("SpyroKtiGeomName", string.Empty);
        private static readonly Dictionary<string, string> _spyroEntryNames = new Dictionary<string, string>();
        private static readonly Dictionary<string, bool> _spyroIsDouble = new Dictionary<string, bool>();

        /// <summary>
        /// A simulator setting from the appSettings of the program's configuration file, or the
        /// default when it has none.
        /// </summary>
        private static string Setting(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// A file or folder setting from the appSettings (or the default); a relative path is
        /// taken from the program's folder.
        /// </summary>
        private static string PathSetting(string key, string defaultValue)
        {
            string value = Setting(key, defaultValue);
            if (value.Length == 0 || Path.IsPathRooted(value))
                return value;
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value));
        }

        /// <summary>
        /// Reads back the simulator settings kept in the program's user settings over those of the
        /// configuration file; the start calls this. A setting never kept stays as it is.
        /// </summary>
        public static void ReadKeptSettings()
        {
            _spyroType = Kept("SpyroType", _spyroType);
            _spyroVersion = Kept("SpyroVersion", _spyroVersion);
            _spyroSourceDllName = Kept("SpyroSourceDllName", _spyroSourceDllName);
            _spyroLicenceName = Kept("SpyroLicenceName", _spyroLicenceName);
            _spyroSPSLGeomPath = Kept("SpyroSPSLGeomPath", _spyroSPSLGeomPath);
            _spyroKtiGeomName = Kept("SpyroKtiGeomName", _spyroKtiGeomName);
            foreach (string type in new[] { SPSL, SPYSCH })
            {
                string entryName = Kept("SpyroEntryName" + type, null);
                if (entryName != null)
                    _spyroEntryNames[type] = entryName;
                string isDouble = Kept("SpyroIsDouble" + type, null);
                if (isDouble != null)
                    _spyroIsDouble[type] = bool.Parse(isDouble);
            }
        }

        /// <summary>
        /// The simulator setting kept in the user settings, or the value given when none is kept.
        /// </summary>
        private static string Kept(string name, string value)
        {
            string kept = (string)Config.Properties.Settings.Default[name];
            return string.IsNullOrEmpty(kept) ? value : kept;
        }

        /// <summary>
        /// Keeps a simulator setting in the user settings, for the next start.
        /// </summary>
        private static void Keep(string name, string value)
        {
            Config.Properties.Settings.Default[name] = value ?? string.Empty;
            Config.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The simulator type: "SPSL" (geometries from the SPSL geometry folder) or "SPYSCH" (one
        /// detail geometry file, geometry ids 1 to 10). Each type keeps its own entry name and
        /// precision.
        /// </summary>
        public static string SpyroType
        {
            get { return _spyroType; }
            set { _spyroType = value; Keep("SpyroType", value); }
        }

        /// <summary>The simulator version, e.g. "7.1"; it decides which components are valid.</summary>
        public static string SpyroVersion
        {
            get { return _spyroVersion; }
            set { _spyroVersion = value; Keep("SpyroVersion", value); }
        }

        /// <summary>The simulator DLL (full path).</summary>
        public static string SpyroSourceDllName
        {
            get { return _spyroSourceDllName; }
            set { _spyroSourceDllName = value; Keep("SpyroSourceDllName", value); }
        }

        /// <summary>The licence file handed to the simulator.</summary>
        public static string SpyroLicenceName
        {
            get { return _spyroLicenceName; }
            set { _spyroLicenceName = value; Keep("SpyroLicenceName", value); }
        }

        /// <summary>The entry point of the simulator DLL for the current simulator type.</summary>
        public static string SpyroEntryName
        {
            get
            {
                string name;
                if (!_spyroEntryNames.TryGetValue(_spyroType ?? string.Empty, out name))
                    name = Setting("SpyroEntryName", "RunFurnace");
                return name;
            }
            set { _spyroEntryNames[_spyroType ?? string.Empty] = value; Keep("SpyroEntryName" + _spyroType, value); }
        }

        /// <summary>
        /// Whether the simulator of the current type takes double precision values (SPSL does by
        /// default).
        /// </summary>
        public static bool SpyroIsDouble
        {
            get
            {
                bool isDouble;
                if (!_spyroIsDouble.TryGetValue(_spyroType ?? string.Empty, out isDouble))
                {
                    string setting = Setting("SpyroIsDouble", string.Empty);
                    isDouble = setting.Length > 0 ? bool.Parse(setting) : _spyroType == SPSL;
                }
                return isDouble;
            }
            set { _spyroIsDouble[_spyroType ?? string.Empty] = value; Keep("SpyroIsDouble" + _spyroType, value.ToString()); }
        }

        /// <summary>The folder of the SPSL geometry files.</summary>
        public static string SpyroSPSLGeomPath
        {
            get { return _spyroSPSLGeomPath; }
            set { _spyroSPSLGeomPath = value; Keep("SpyroSPSLGeomPath", value); }
        }

        /// <summary>The detail geometry file of the non-SPSL simulator.</summary>
        public static string SpyroKtiGeomName
        {
            get { return _spyroKtiGeomName; }
            set { _spyroKtiGeomName = value; Keep("SpyroKtiGeomName", value); }
        }

        /// <summary>
        /// Whether a furnace type with that geometry id can be simulated with the current
        /// settings: the DLL exists, an entry name is set and the geometry id is valid.
        /// </summary>
        public static bool GetSpyroConfigurationIsValid(int spyroId)
        {
            return !string.IsNullOrEmpty(_spyroSourceDllName) && File.Exists(_spyroSourceDllName)
                && !string.IsNullOrEmpty(SpyroEntryName)
                && SpyroGeometryIdValid(spyroId);
        }

        /// <summary>
        /// Whether the geometry id (1-based) names a geometry: for SPSL an entry of
        /// <see cref="SPSLGeometries"/> whose file is on disk, otherwise 1 to 10.
        /// </summary>
        public static bool SpyroGeometryIdValid(int spyroId)
        {
            if (_spyroType == SPSL)
                return spyroId >= 1 && spyroId <= _spslGeometries.Count && _spslGeometries[spyroId - 1].OnDisk;
            return spyroId >= 1 && spyroId <= FixedGeometryCount;
        }

        #endregion

        #region SPSL geometries

        private static readonly BindingList<SPSLGeometry> _spslGeometries = new BindingList<SPSLGeometry>();
        private static readonly List<string> _databaseGeometryNames = new List<string>();

        /// <summary>
        /// The geometry files in the SPSL geometry folder, by name.
        /// </summary>
        public static IEnumerable<string> SpyroSPSLGeometryFiles
        {
            get
            {
                List<string> files = new List<string>();
                if (!string.IsNullOrEmpty(_spyroSPSLGeomPath) && Directory.Exists(_spyroSPSLGeomPath))
                {
                    foreach (string file in Directory.GetFiles(_spyroSPSLGeomPath))
                        files.Add(Path.GetFileName(file));
                    files.Sort(StringComparer.OrdinalIgnoreCase);
                }
                return files;
            }
        }

        /// <summary>
        /// The SPSL geometries: first those the database lists (in its order), then the other
        /// files of the geometry folder. A furnace type's geometry id is the position + 1.
        /// </summary>
        public static BindingList<SPSLGeometry> SPSLGeometries
        {
            get { return _spslGeometries; }
        }

        /// <summary>
        /// The geometry file names as XML (SPSLFilenames element with one File element each), to
        /// be stored in the database. The names written are taken as the database's from now on.
        /// </summary>
        public static string SPSLGeometriesXmlText
        {
            get
            {
                List<string> names = new List<string>();
                foreach (SPSLGeometry geometry in _spslGeometries)
                    names.Add(geometry.Filename);
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                using (XmlWriter writer = XmlWriter.Create(sb, settings))
                {
                    writer.WriteStartElement("SPSLFilenames");
                    foreach (string name in names)
                    {
                        writer.WriteStartElement("File");
                        writer.WriteAttributeString("name", name);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                _databaseGeometryNames.Clear();
                _databaseGeometryNames.AddRange(names);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Rebuilds <see cref="SPSLGeometries"/> from the database's list (as last read) and the
        /// files now in the geometry folder.
        /// </summary>
        public static void InitSPSLGeometries()
        {
            _spslGeometries.RaiseListChangedEvents = false;
            _spslGeometries.Clear();
            foreach (string name in _databaseGeometryNames)
                _spslGeometries.Add(new SPSLGeometry(name, _spyroSPSLGeomPath, true));
            foreach (string name in SpyroSPSLGeometryFiles)
            {
                if (!_databaseGeometryNames.Contains(name))
                    _spslGeometries.Add(new SPSLGeometry(name, _spyroSPSLGeomPath, false));
            }
            _spslGeometries.RaiseListChangedEvents = true;
            _spslGeometries.ResetBindings();
        }

        /// <summary>
        /// Takes the database's list of geometry files from the stored XML (null: the database
        /// has none) and rebuilds <see cref="SPSLGeometries"/>.
        /// </summary>
        public static void InitSPSLGeometries(XPathNavigator navigator)
        {
            _databaseGeometryNames.Clear();
            if (navigator != null)
            {
                XPathNodeIterator files = navigator.Select("//File/@name");
                while (files.MoveNext())
                {
                    if (!_databaseGeometryNames.Contains(files.Current.Value))
                        _databaseGeometryNames.Add(files.Current.Value);
                }
            }
            InitSPSLGeometries();
        }

        #endregion

        #region Simulator inputs and outputs

        private static readonly SpyroIOParamList _spyroInputs = CreateInputs();
        private static readonly SpyroIOParamList _spyroOutputs = CreateOutputs();

        private static SpyroIOParamList CreateInputs()
        {
            SpyroIOParamList list = new SpyroIOParamList();
            list.Add(new SpyroIOParam("FLOWR", "hydrocarbon flowrate", Units.MassFlowrate, 0.0, 1.0e6, 1000.0, 100000.0));
            list.Add(new SpyroIOParam("STEAM", "steam to hydrocarbon ratio", Units.Unity, 0.0, 5.0, 0.2, 1.5));
            list.Add(new SpyroIOParam("POUT", "coil outlet pressure", Units.Pressure, 0.5, 10.0, 1.2, 3.0));
            list.Add(new SpyroIOParam("TEMPI", "coil inlet temperature", Units.Temperature, 300.0, 1000.0, 750.0, 950.0));
            list.Add(new SpyroIOParam("RadWTemp", "radiant wall temperature", Units.Temperature, 800.0, 1700.0, 1100.0, 1450.0));
            list.Add(new SpyroIOParam("COTemp", "coil outlet temperature", Units.Temperature, 900.0, 1300.0, 1050.0, 1200.0));
            list.Add(new SpyroIOParam("TotalFlow", "total flow", Units.MassFlowrate, 0.0, 2.0e6, 1000.0, 200000.0));
            list.Add(new SpyroIOParam("HCRatio", "feed hydrogen to carbon ratio", Units.Unity, 0.0, 4.0, 1.0, 3.0));
            list.Add(new SpyroIOParam("ResTime", "residence time", Units.Unity, 0.0, 1.0, 0.0, 1.0));
            list.Add(new SpyroIOParam("Control", "control function", Units.Unity, double.MinValue, double.MaxValue, -1.0e6, 1.0e6));
            return list;
        }

        private static SpyroIOParamList CreateOutputs()
        {
            SpyroIOParamList list = new SpyroIOParamList();
            list.Add(new SpyroIOParam("COTemp", "coil outlet temperature", Units.Temperature, 900.0, 1300.0, 1050.0, 1200.0));
            list.Add(new SpyroIOParam("MaxTT", "maximum tube metal temperature", Units.Temperature, 800.0, 1600.0, 900.0, 1380.0));
            list.Add(new SpyroIOParam("TAD", "absorbed duty", Units.Duty, 0.0, 500.0, 1.0, 100.0));
            list.Add(new SpyroIOParam("Conversion", "conversion", Units.Unity, 0.0, 100.0, 0.0, 100.0));
            foreach (string name in FurnaceSupport.CompositionNames)
            {
                ComponentEntry component = ComponentList.SpyroList.GetComponentByName(name);
                list.Add(new SpyroIOParam(name, component.Description + " yield", Units.Unity, 0.0, 100.0, 0.0, 100.0));
            }
            return list;
        }

        /// <summary>The simulator's inputs with their limits (internal units).</summary>
        public static SpyroIOParamList SpyroInputs
        {
            get { return _spyroInputs; }
        }

        /// <summary>The simulator's outputs with their limits (internal units).</summary>
        public static SpyroIOParamList SpyroOutputs
        {
            get { return _spyroOutputs; }
        }

        /// <summary>
        /// The entry of the list with that key (case-insensitive), or null.
        /// </summary>
        public static SpyroIOParam GetSpyroIOEntryByKey(SpyroIOParamList list, string key)
        {
            foreach (SpyroIOParam param in list)
            {
                if (string.Equals(param.Key, key, StringComparison.OrdinalIgnoreCase))
                    return param;
            }
            return null;
        }

        /// <summary>
        /// An internal value in display units with the unit name, e.g. "1100 °C".
        /// </summary>
        public static string FormattedDisplayValue(double value, UnitConverter converter)
        {
            if (converter == null)
                return value.ToString("G5", CultureInfo.CurrentCulture);
            string unit = converter.ExternalUnit == "-" ? string.Empty : " " + converter.ExternalUnit;
            return converter.External(value).ToString("G5", CultureInfo.CurrentCulture) + unit;
        }

        #endregion
    }
}
