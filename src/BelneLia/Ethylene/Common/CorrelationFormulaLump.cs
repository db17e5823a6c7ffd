using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A lump of composition inputs of a correlation set, varied together in a sensitivity sweep.
    /// </summary>
    public class CorrelationFormulaLump
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="CorrelationFormulaLump"/> class.
        /// </summary>
        /// <param name="name">The lump name.</param>
        /// <param name="indices">The indices of the member inputs in the set's inputs.</param>
        /// <param name="minimum">The smallest sum of the members among the regressed runs.</param>
        /// <param name="maximum">The largest sum of the members among the regressed runs.</param>
        public CorrelationFormulaLump(string name, List<int> indices, double minimum, double maximum)
        {
            this.Name = name;
            this.Indices = indices;
            this.LumpMinimum = minimum;
            this.LumpMaximum = maximum;
        }

        /// <summary>
        /// Gets the lump name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the indices of the member inputs in <see cref="CorrelationFormulaSet.Inputs"/>.
        /// </summary>
        public List<int> Indices { get; }

        /// <summary>
        /// Gets the smallest sum of the members among the regressed runs.
        /// </summary>
        public double LumpMinimum { get; }

        /// <summary>
        /// Gets the largest sum of the members among the regressed runs.
        /// </summary>
        public double LumpMaximum { get; }
    }
}
