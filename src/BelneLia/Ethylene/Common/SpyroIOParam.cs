namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// One input or output of the furnace simulator: its key, description, unit, the hard limits
    /// the simulator accepts and the warning limits the dialogs check user values against (all in
    /// internal units).
    /// </summary>
    public class SpyroIOParam
    {
        private readonly string _key;
        private readonly string _description;
        private readonly UnitSet _unitSet;
        private readonly double _minimum;
        private readonly double _maximum;
        private double _lowWarning;
        private double _highWarning;

        /// <summary>
        /// Creates a parameter; the warning limits must lie within the hard limits.
        /// </summary>
        public SpyroIOParam(string key, string description, UnitSet unitSet, double minimum, double maximum, double lowWarning, double highWarning)
        {
            _key = key;
            _description = description;
            _unitSet = unitSet;
            _minimum = minimum;
            _maximum = maximum;
            _lowWarning = lowWarning;
            _highWarning = highWarning;
        }

        /// <summary>The simulator's key, e.g. "FLOWR".</summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>Text shown to the user, e.g. "hydrocarbon flowrate".</summary>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>The quantity, for display conversion.</summary>
        public UnitSet UnitSet
        {
            get { return _unitSet; }
        }

        /// <summary>Lowest value the simulator accepts.</summary>
        public double Minimum
        {
            get { return _minimum; }
        }

        /// <summary>Highest value the simulator accepts.</summary>
        public double Maximum
        {
            get { return _maximum; }
        }

        /// <summary>
        /// Values below this are questioned by the dialogs. The dialogs lower it when the user
        /// accepts a smaller value; it is kept within the hard limits.
        /// </summary>
        public double LowWarning
        {
            get { return _lowWarning; }
            set { _lowWarning = value < _minimum ? _minimum : value; }
        }

        /// <summary>
        /// Values above this are questioned by the dialogs. The dialogs raise it when the user
        /// accepts a larger value; it is kept within the hard limits.
        /// </summary>
        public double HighWarning
        {
            get { return _highWarning; }
            set { _highWarning = value > _maximum ? _maximum : value; }
        }
    }
}
