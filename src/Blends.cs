using System.Collections.Generic;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// A named group of blends, shown together (when active) in the blend set chart
    /// </summary>
    public class Blends : List<Blend>
    {
        /// <summary>
        /// Name of the group, normally the blend set it was generated for
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether the group is drawn in the chart
        /// </summary>
        public bool IsActive { get; set; }
    }
}
