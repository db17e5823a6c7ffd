using System;
using System.Collections.Generic;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A full (detailed) feedstock analysis: the wt% of each simulator component. A new analysis
    /// holds every simulator component at 0 wt%.
    /// </summary>
    public class FullCharacterisation
    {
        private readonly List<ComponentEntry> _composition = new List<ComponentEntry>();

        /// <summary>
        /// Creates an analysis with every simulator component at 0 wt%.
        /// </summary>
        public FullCharacterisation()
        {
            foreach (ComponentEntry entry in ComponentList.SpyroList.Components)
                _composition.Add(new ComponentEntry(entry.Component, 0.0));
        }

        /// <summary>The components and their wt%.</summary>
        public List<ComponentEntry> Composition
        {
            get { return _composition; }
        }

        /// <summary>Sum of the fractions, wt%.</summary>
        public double Total
        {
            get
            {
                double total = 0.0;
                foreach (ComponentEntry entry in _composition)
                    total += entry.ComponentFraction;
                return total;
            }
        }

        /// <summary>
        /// wt% (of the total) of the components the simulator version in use does not know; the
        /// simulation skips a feedstock when this exceeds its threshold.
        /// </summary>
        public decimal PercentIgnored
        {
            get
            {
                double total = Total;
                if (total <= 0.0)
                    return 0m;
                double ignored = 0.0;
                foreach (ComponentEntry entry in _composition)
                {
                    if (!entry.IsValid())
                        ignored += entry.ComponentFraction;
                }
                return (decimal)(100.0 * ignored / total);
            }
        }

        /// <summary>
        /// Atomic hydrogen-to-carbon ratio of the composition (0 when it holds no carbon).
        /// </summary>
        public double HydrogenCarbonRatio
        {
            get
            {
                double carbon = 0.0;
                double hydrogen = 0.0;
                foreach (ComponentEntry entry in _composition)
                {
                    double weight = entry.MolecularWeight;
                    if (weight <= 0.0 || entry.ComponentFraction <= 0.0)
                        continue;
                    double moles = entry.ComponentFraction / weight;
                    carbon += moles * entry.CarbonAtoms;
                    hydrogen += moles * entry.HydrogenAtoms;
                }
                return carbon > 0.0 ? hydrogen / carbon : 0.0;
            }
        }

        /// <summary>
        /// True when no fraction is negative and the fractions add up to 100 wt% (within 0.5).
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (ComponentEntry entry in _composition)
                {
                    if (entry.ComponentFraction < 0.0 || double.IsNaN(entry.ComponentFraction))
                        return false;
                }
                return Math.Abs(Total - 100.0) <= 0.5;
            }
        }

        /// <summary>
        /// The entry of the named component (case-insensitive), or null.
        /// </summary>
        public ComponentEntry GetComponentByName(string name)
        {
            foreach (ComponentEntry entry in _composition)
            {
                if (string.Equals(entry.Component, name, StringComparison.OrdinalIgnoreCase))
                    return entry;
            }
            return null;
        }

        /// <summary>
        /// Sets the wt% of a component, adding the component when the analysis lacks it.
        /// </summary>
        public void SetFraction(string component, double fraction)
        {
            ComponentEntry entry = GetComponentByName(component);
            if (entry == null)
                _composition.Add(new ComponentEntry(component, fraction));
            else
                entry.ComponentFraction = fraction;
        }

        /// <summary>Sets every fraction to 0.</summary>
        public void Clear()
        {
            foreach (ComponentEntry entry in _composition)
                entry.ComponentFraction = 0.0;
        }

        /// <summary>
        /// Makes this analysis a copy of another.
        /// </summary>
        public void CopyFrom(FullCharacterisation other)
        {
            _composition.Clear();
            foreach (ComponentEntry entry in other._composition)
                _composition.Add(entry.Clone());
        }

        /// <summary>
        /// Scales the fractions so they add up to 100 wt%. An empty analysis is left as it is.
        /// </summary>
        /// <param name="excludeIgnored">When true, components the simulator version in use does
        /// not know are set to 0 first.</param>
        public void Normalise(bool excludeIgnored)
        {
            if (excludeIgnored)
            {
                foreach (ComponentEntry entry in _composition)
                {
                    if (!entry.IsValid())
                        entry.ComponentFraction = 0.0;
                }
            }
            double total = Total;
            if (total <= 0.0 || double.IsNaN(total))
                return;
            foreach (ComponentEntry entry in _composition)
                entry.ComponentFraction = entry.ComponentFraction * 100.0 / total;
        }
    }
}
