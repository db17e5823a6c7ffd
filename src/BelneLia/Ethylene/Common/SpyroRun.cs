using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A row of the screening dialog: a named run with its operating conditions and output values.
    /// </summary>
    public class SpyroRun
    {
        private readonly string _name;
        private readonly string _opParams;
        private readonly Dictionary<string, double> _paramValues;

        /// <summary>
        /// Creates a row for a feed that has no runs (a skipped feed).
        /// </summary>
        /// <param name="name">Row name.</param>
        public SpyroRun(string name)
        {
            _name = name;
            _opParams = string.Empty;
            _paramValues = new Dictionary<string, double>();
        }

        /// <summary>
        /// Creates a row for a run.
        /// </summary>
        /// <param name="name">Row name.</param>
        /// <param name="run">The run; its outputs become <see cref="ParamValues"/>.</param>
        public SpyroRun(string name, SimulationRun run)
        {
            _name = name;
            _paramValues = new Dictionary<string, double>(run.Outputs);
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, double> input in run.Inputs)
            {
                if (FurnaceSupport.CompositionNames.Contains(input.Key))
                {
                    continue;
                }
                if (text.Length > 0)
                {
                    text.Append(", ");
                }
                text.Append(input.Key).Append('=').Append(input.Value.ToString("G5", CultureInfo.CurrentCulture));
            }
            _opParams = text.ToString();
        }

        /// <summary>
        /// Row name: the feed, and for a run its operating point number.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The operating conditions of the run as "KEY=value" pairs.
        /// </summary>
        public string OpParams
        {
            get { return _opParams; }
        }

        /// <summary>
        /// Output values of the run by key; empty for a skipped feed.
        /// </summary>
        public Dictionary<string, double> ParamValues
        {
            get { return _paramValues; }
        }
    }
}
