using System;
using System.Collections.Generic;
using System.Globalization;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A component with a weight fraction: in a feedstock analysis the fraction is wt%, in the
    /// lumping list it is the component's share of its lump. An entry can also be a lump, whose
    /// children are the components it lumps together.
    /// </summary>
    public class ComponentEntry
    {
        private string _component;
        private double _componentFraction;
        private string _description;
        private string _formula;
        private ComponentType _group;
        private bool _allowLumping = true;
        private double _minimumVersion;
        private bool _isALump;
        private bool _isLumped;
        private readonly List<ComponentEntry> _childComponents = new List<ComponentEntry>();

        /// <summary>
        /// Creates an empty entry (a lump is made this way and then named).
        /// </summary>
        public ComponentEntry()
        {
        }

        /// <summary>
        /// Creates an entry of the named component with a fraction. A simulator component gets
        /// its description, formula and group from <see cref="ComponentList.SpyroList"/>.
        /// </summary>
        public ComponentEntry(string component, double fraction)
        {
            ComponentEntry definition = ComponentList.SpyroList.GetComponentByName(component);
            if (definition != null)
                CopyDefinition(definition);
            else
            {
                _description = component;
                // An unknown component is never valid for the simulator.
                _minimumVersion = double.MaxValue;
            }
            _component = component;
            _componentFraction = fraction;
        }

        /// <summary>
        /// Creates the definition of a simulator component.
        /// </summary>
        internal ComponentEntry(string component, string description, string formula, ComponentType group, bool allowLumping, double minimumVersion)
        {
            _component = component;
            _description = description;
            _formula = formula;
            _group = group;
            _allowLumping = allowLumping;
            _minimumVersion = minimumVersion;
        }

        /// <summary>
        /// Copies what the simulator list says about a component (not the fraction or lumping).
        /// </summary>
        private void CopyDefinition(ComponentEntry definition)
        {
            _description = definition._description;
            _formula = definition._formula;
            _group = definition._group;
            _allowLumping = definition._allowLumping;
            _minimumVersion = definition._minimumVersion;
        }

        /// <summary>
        /// A copy of this entry (children are copied too).
        /// </summary>
        public ComponentEntry Clone()
        {
            ComponentEntry copy = new ComponentEntry();
            copy._component = _component;
            copy._componentFraction = _componentFraction;
            copy._isALump = _isALump;
            copy._isLumped = _isLumped;
            copy.CopyDefinition(this);
            foreach (ComponentEntry child in _childComponents)
                copy._childComponents.Add(child.Clone());
            return copy;
        }

        /// <summary>The component's (or lump's) name, e.g. "C2H6".</summary>
        public string Component
        {
            get { return _component; }
            set { _component = value; }
        }

        /// <summary>wt% in an analysis; share of the lump in the lumping list.</summary>
        public double ComponentFraction
        {
            get { return _componentFraction; }
            set { _componentFraction = value; }
        }

        /// <summary>The component's (or lump's) description.</summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>Chemical formula, e.g. "C2H6" (empty for a lump).</summary>
        public string Formula
        {
            get { return _formula ?? string.Empty; }
        }

        /// <summary>The reduced-composition group the component belongs to.</summary>
        public ComponentType Group
        {
            get { return _group; }
        }

        /// <summary>Whether the component may be put into a lump.</summary>
        public bool AllowLumping
        {
            get { return _allowLumping; }
        }

        /// <summary>Whether this entry is a lump of other components.</summary>
        public bool IsALump
        {
            get { return _isALump; }
            set { _isALump = value; }
        }

        /// <summary>Whether this component sits inside a lump.</summary>
        public bool IsLumped
        {
            get { return _isLumped; }
            set { _isLumped = value; }
        }

        /// <summary>The components of a lump.</summary>
        public List<ComponentEntry> ChildComponents
        {
            get { return _childComponents; }
        }

        /// <summary>Adds a component to this lump.</summary>
        public void AddChild(ComponentEntry child)
        {
            if (!_childComponents.Contains(child))
                _childComponents.Add(child);
        }

        /// <summary>Removes a component from this lump.</summary>
        public void RemoveChild(ComponentEntry child)
        {
            _childComponents.Remove(child);
        }

        /// <summary>Number of carbon atoms in the formula.</summary>
        public int CarbonAtoms
        {
            get { return AtomCount('C'); }
        }

        /// <summary>Number of hydrogen atoms in the formula.</summary>
        public int HydrogenAtoms
        {
            get { return AtomCount('H'); }
        }

        /// <summary>Molecular weight from the formula (C and H only), 0 without a formula.</summary>
        public double MolecularWeight
        {
            get { return 12.011 * CarbonAtoms + 1.008 * HydrogenAtoms; }
        }

        /// <summary>
        /// Counts the atoms of one element in a formula such as "C2H6" (no digit means one).
        /// </summary>
        private int AtomCount(char element)
        {
            string formula = Formula;
            int count = 0;
            for (int i = 0; i < formula.Length; i++)
            {
                if (formula[i] != element)
                    continue;
                int j = i + 1;
                while (j < formula.Length && char.IsDigit(formula[j]))
                    j++;
                count += j == i + 1 ? 1 : int.Parse(formula.Substring(i + 1, j - i - 1), CultureInfo.InvariantCulture);
            }
            return count;
        }

        /// <summary>
        /// Whether the simulator version in use (<see cref="ECSupport.SpyroVersion"/>) knows the
        /// component (a lump: at least one of its components).
        /// </summary>
        public bool IsValid()
        {
            return IsValid(ECSupport.SpyroVersion);
        }

        /// <summary>
        /// Whether the given simulator version knows the component (a lump: at least one of its
        /// components). A version that is not a number accepts every simulator component.
        /// </summary>
        public bool IsValid(string spyroVersion)
        {
            if (_isALump)
            {
                foreach (ComponentEntry child in _childComponents)
                {
                    if (child.IsValid(spyroVersion))
                        return true;
                }
                return false;
            }
            if (_minimumVersion == double.MaxValue)
                return false;
            double version;
            if (!double.TryParse(spyroVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                return true;
            return version >= _minimumVersion;
        }
    }
}
