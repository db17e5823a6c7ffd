using System;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Converts a quantity between its internal unit and one display (external) unit by a linear
    /// relation: external = internal * Factor + Offset.
    /// </summary>
    public class UnitConverter
    {
        private readonly string _externalUnit;
        private readonly double _factor;
        private readonly double _offset;

        /// <summary>
        /// Creates a converter.
        /// </summary>
        /// <param name="externalUnit">Name of the display unit.</param>
        /// <param name="factor">Display units per internal unit.</param>
        /// <param name="offset">Added after scaling (temperatures).</param>
        public UnitConverter(string externalUnit, double factor, double offset)
        {
            _externalUnit = externalUnit;
            _factor = factor;
            _offset = offset;
        }

        /// <summary>
        /// Name of the display unit, e.g. "°C".
        /// </summary>
        public string ExternalUnit
        {
            get { return _externalUnit; }
        }

        /// <summary>
        /// Converts an internal value to the display unit.
        /// </summary>
        public double External(double value)
        {
            return value * _factor + _offset;
        }

        /// <summary>
        /// Converts a display value to the internal unit.
        /// </summary>
        public double Internal(double value)
        {
            return (value - _offset) / _factor;
        }
    }
}
