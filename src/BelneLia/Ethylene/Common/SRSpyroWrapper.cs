using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Feedstock operations around the simulator: blending feedstocks by weight fractions
    /// </summary>
    public static class SRSpyroWrapper
    {
        /// <summary>
        /// A feedstock mixed from feedstocks of a furnace type in the given ratios, named
        /// "Blend(A 50%, B 50%)". Its full analysis is the ratio-weighted mean of their analyses.
        /// </summary>
        /// <param name="feedstockNames">names of the feedstocks</param>
        /// <param name="fractions">ratio of each named feedstock (relative, summing to more than zero)</param>
        /// <param name="furnaceType">furnace type whose feedstocks are named</param>
        /// <returns>the blend (no feedstock type), or null when a ratio is negative, the ratios sum to zero, or a
        /// feedstock with a non-zero ratio is not found</returns>
        public static SRFeedstock CreateBlendedFeedstock(List<string> feedstockNames, List<double> fractions, FurnaceType furnaceType)
        {
            return Blend(null, feedstockNames, fractions, furnaceType);
        }

        /// <summary>
        /// A feedstock mixed from a base feedstock and feedstocks of a furnace type given as weight percent
        /// of the mix; the base feedstock makes up the rest. Named "Base + Blend(A 10%, B 5%)".
        /// </summary>
        /// <param name="feedstock">base feedstock</param>
        /// <param name="feedstockNames">names of the blended-in feedstocks</param>
        /// <param name="fractions">weight percent of each named feedstock in the mix</param>
        /// <param name="furnaceType">furnace type whose feedstocks are named</param>
        /// <returns>the blend (no feedstock type), or null when the base is one of the named feedstocks, a
        /// fraction is negative, the fractions sum to zero or to 100 or more, or a feedstock with a non-zero
        /// fraction is not found</returns>
        public static SRFeedstock CreateBlendedFeedstock(SRFeedstock feedstock, List<string> feedstockNames, List<double> fractions, FurnaceType furnaceType)
        {
            if (feedstockNames.Contains(feedstock.Name))
            {
                return null;
            }
            return Blend(feedstock, feedstockNames, fractions, furnaceType);
        }

        private static SRFeedstock Blend(SRFeedstock baseFeedstock, List<string> feedstockNames, List<double> fractions, FurnaceType furnaceType)
        {
            List<SRFeedstock> parts = new List<SRFeedstock>();
            List<double> weights = new List<double>();
            StringBuilder name = new StringBuilder("Blend(");
            double sum = 0.0;
            for (int i = 0; i < feedstockNames.Count && i < fractions.Count; i++)
            {
                if (fractions[i] < 0.0 || Double.IsNaN(fractions[i]))
                {
                    return null;
                }
                if (fractions[i] == 0.0)
                {
                    continue;
                }
                SRFeedstock part = furnaceType.GetFeedstockByName(feedstockNames[i]);
                if (part == null)
                {
                    return null;
                }
                parts.Add(part);
                weights.Add(fractions[i]);
                sum += fractions[i];
            }
            if (sum <= 0.0 || (baseFeedstock != null && sum >= 100.0))
            {
                return null;
            }
            for (int i = 0; i < parts.Count; i++)
            {
                if (i > 0)
                {
                    name.Append(", ");
                }
                double percent = baseFeedstock == null ? 100.0 * weights[i] / sum : weights[i];
                name.Append(parts[i].Name).Append(' ').Append(percent.ToString("G4", CultureInfo.InvariantCulture)).Append('%');
            }
            name.Append(')');
            if (baseFeedstock != null)
            {
                parts.Add(baseFeedstock);
                weights.Add(100.0 - sum);
                sum = 100.0;
                name.Insert(0, baseFeedstock.Name + " + ");
            }

            SRFeedstock blend = new SRFeedstock();
            blend.Name = name.ToString();
            blend.CharacterisationType = CharacterisationType.Full;
            FullCharacterisation analysis = blend.FullAnalysis;
            analysis.Clear();
            for (int i = 0; i < parts.Count; i++)
            {
                FullCharacterisation partAnalysis = parts[i].FullAnalysis;
                double total = partAnalysis.Total;
                if (total <= 0.0)
                {
                    return null;
                }
                foreach (ComponentEntry entry in partAnalysis.Composition)
                {
                    ComponentEntry blended = analysis.GetComponentByName(entry.Component);
                    double value = (blended == null ? 0.0 : blended.ComponentFraction)
                        + weights[i] / sum * entry.ComponentFraction * 100.0 / total;
                    analysis.SetFraction(entry.Component, value);
                }
            }
            return blend;
        }
    }
}
