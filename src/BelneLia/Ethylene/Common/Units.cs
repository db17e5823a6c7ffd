using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The units of measure: the quantities the program shows, the unit systems and the system in
    /// use. Internal values are K, bar (abs), kg/h, MW and dimensionless.
    /// </summary>
    public static class Units
    {
        private const string SI = "SI";
        private const string Metric = "Metric";
        private const string English = "English";

        private static readonly Dictionary<string, string> _systems = new Dictionary<string, string>();
        private static readonly Dictionary<string, UnitSet> _unitSets = new Dictionary<string, UnitSet>();
        private static string _system = SI;

        static Units()
        {
            _systems.Add(SI, "SI units: K, kPa, kg/s, MW");
            _systems.Add(Metric, "Metric units: °C, bar, kg/h, Gcal/h");
            _systems.Add(English, "English units: °F, psia, lb/h, MMBtu/h");

            const double kelvin = 273.15;
            Add("Temperature",
                new UnitConverter("K", 1.0, 0.0),
                new UnitConverter("°C", 1.0, -kelvin),
                new UnitConverter("°F", 1.8, 32.0 - 1.8 * kelvin));
            Add("Pressure",
                new UnitConverter("kPa", 100.0, 0.0),
                new UnitConverter("bar", 1.0, 0.0),
                new UnitConverter("psia", 14.503773773, 0.0));
            Add("MassFlowrate",
                new UnitConverter("kg/s", 1.0 / 3600.0, 0.0),
                new UnitConverter("kg/h", 1.0, 0.0),
                new UnitConverter("lb/h", 2.20462262185, 0.0));
            Add("Duty",
                new UnitConverter("MW", 1.0, 0.0),
                new UnitConverter("Gcal/h", 0.859845227859, 0.0),
                new UnitConverter("MMBtu/h", 3.41214163313, 0.0));
            Add("Unity",
                new UnitConverter("-", 1.0, 0.0),
                new UnitConverter("-", 1.0, 0.0),
                new UnitConverter("-", 1.0, 0.0));
        }

        private static void Add(string id, UnitConverter si, UnitConverter metric, UnitConverter english)
        {
            UnitSet set = new UnitSet(id);
            set.AddConverter(SI, si);
            set.AddConverter(Metric, metric);
            set.AddConverter(English, english);
            _unitSets.Add(id, set);
        }

        /// <summary>Temperature (internal K).</summary>
        public static UnitSet Temperature
        {
            get { return _unitSets["Temperature"]; }
        }

        /// <summary>Heat duty (internal MW).</summary>
        public static UnitSet Duty
        {
            get { return _unitSets["Duty"]; }
        }

        /// <summary>Mass flow rate (internal kg/h).</summary>
        public static UnitSet MassFlowrate
        {
            get { return _unitSets["MassFlowrate"]; }
        }

        /// <summary>Pressure (internal bar absolute).</summary>
        public static UnitSet Pressure
        {
            get { return _unitSets["Pressure"]; }
        }

        /// <summary>Dimensionless values: no conversion.</summary>
        public static UnitSet Unity
        {
            get { return _unitSets["Unity"]; }
        }

        /// <summary>
        /// The unit systems: name to description.
        /// </summary>
        public static Dictionary<string, string> Systems
        {
            get { return _systems; }
        }

        /// <summary>
        /// The name of the unit system in use.
        /// </summary>
        public static string System
        {
            get { return _system; }
        }

        /// <summary>
        /// Makes the named unit system the one in use. An unknown name (e.g. a stale database
        /// entry) leaves the system unchanged.
        /// </summary>
        public static void SelectSystem(string system)
        {
            if (system != null && _systems.ContainsKey(system))
                _system = system;
        }
    }
}
