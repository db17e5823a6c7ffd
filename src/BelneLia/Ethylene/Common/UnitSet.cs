using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// One physical quantity (temperature, pressure, ...) with a converter for each unit system.
    /// <see cref="Display"/> is the converter of the system selected in <see cref="Units"/>.
    /// </summary>
    public class UnitSet
    {
        private readonly string _id;
        private readonly Dictionary<string, UnitConverter> _converters = new Dictionary<string, UnitConverter>();

        /// <summary>
        /// Creates a unit set with the given id and no converters.
        /// </summary>
        public UnitSet(string id)
        {
            _id = id;
        }

        /// <summary>
        /// The quantity's identifier, e.g. "Temperature".
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Adds the converter used in one unit system.
        /// </summary>
        public void AddConverter(string system, UnitConverter converter)
        {
            _converters[system] = converter;
        }

        /// <summary>
        /// The converter of the unit system in use (<see cref="Units.System"/>).
        /// </summary>
        public UnitConverter Display
        {
            get { return _converters[Units.System]; }
        }
    }
}
