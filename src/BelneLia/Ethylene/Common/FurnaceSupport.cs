using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The standard names of a furnace's correlation inputs and outputs.
    /// </summary>
    public static class FurnaceSupport
    {
        private static readonly List<string> _compositionNames = new List<string>
        {
            "H2", "CH4", "C2H2", "C2H4", "C2H6", "C3H4", "C3H6", "C3H8", "C4H6", "1C4H8", "IC4H8", "2C4H8",
            "NC4H10", "IC4H10", "C6H6", "C7H8", "C8H10", "C8H8", "C10H8", "PFO"
        };

        private static readonly List<string> _standardFurnaceInputs = CreateInputs();

        private static readonly List<string> _standardFurnaceOutputs = CreateOutputs();

        private static List<string> CreateInputs()
        {
            List<string> inputs = new List<string> { "FLOWR", "STEAM", "POUT", "TEMPI", "RadWTemp", "COTemp", "TotalFlow", "HCRatio", "ResTime", "Control" };
            foreach (ComponentEntry entry in ComponentList.SpyroList.Components)
                inputs.Add(entry.Component);
            return inputs;
        }

        private static List<string> CreateOutputs()
        {
            List<string> outputs = new List<string> { "COTemp", "MaxTT", "TAD", "Conversion" };
            outputs.AddRange(_compositionNames);
            return outputs;
        }

        /// <summary>
        /// The correlation inputs: the simulator's inputs (<see cref="ECSupport.SpyroInputs"/>: the operating
        /// conditions, the derived inputs TotalFlow, HCRatio and ResTime, the control function value), then
        /// the feed composition (wt% of each simulator component) from index 10.
        /// </summary>
        public static List<string> StandardFurnaceInputs
        {
            get { return _standardFurnaceInputs; }
        }

        /// <summary>
        /// The correlation outputs: coil outlet temperature, maximum tube metal temperature,
        /// absorbed duty, conversion, then the product composition (<see cref="CompositionNames"/>).
        /// </summary>
        public static List<string> StandardFurnaceOutputs
        {
            get { return _standardFurnaceOutputs; }
        }

        /// <summary>
        /// The product components (wt%) the furnace outputs; each is a simulator component.
        /// </summary>
        public static List<string> CompositionNames
        {
            get { return _compositionNames; }
        }
    }
}
