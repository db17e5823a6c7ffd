namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Screening limits of one simulator output: runs whose value lies outside a checked limit
    /// are left out of the regression.
    /// </summary>
    public class ScreeningParameter
    {
        private readonly string _parameterName;

        /// <summary>
        /// Creates the screening of an output.
        /// </summary>
        /// <param name="parameterName">Key of the simulator output.</param>
        public ScreeningParameter(string parameterName)
        {
            _parameterName = parameterName;
            SimMinValue = double.MaxValue;
            SimMaxValue = double.MinValue;
        }

        /// <summary>
        /// Key of the simulator output.
        /// </summary>
        public string ParameterName
        {
            get { return _parameterName; }
        }

        /// <summary>
        /// True when runs below <see cref="MinValue"/> are excluded.
        /// </summary>
        public bool MinChecked { get; set; }

        /// <summary>
        /// True when runs above <see cref="MaxValue"/> are excluded.
        /// </summary>
        public bool MaxChecked { get; set; }

        /// <summary>
        /// Lower screening limit, internal units.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// Upper screening limit, internal units.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Smallest simulated value; starts above every value so that the first run sets it.
        /// </summary>
        public double SimMinValue { get; set; }

        /// <summary>
        /// Largest simulated value; starts below every value so that the first run sets it.
        /// </summary>
        public double SimMaxValue { get; set; }

        /// <summary>
        /// The parameter's name, as the screening list shows it.
        /// </summary>
        public override string ToString()
        {
            return ParameterName;
        }
    }
}
