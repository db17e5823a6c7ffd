using System;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A furnace of a furnace bank: its type and its operating limits.
    /// </summary>
    public class SRFurnace
    {
        private const double DefaultMaxTmt = 1373.15;
        private string _typeName;
        private FurnaceType _type;
        private FurnaceBank _furnaceBank;

        /// <summary>
        /// Creates a furnace of a type, in no bank, with one coil, a fired duty range of zero, a
        /// firing efficiency of 0.9 and, as maximum tube metal temperature, the simulator's high
        /// warning limit of it.
        /// </summary>
        /// <param name="name">The furnace's name.</param>
        /// <param name="typeName">The name of its furnace type.</param>
        public SRFurnace(string name, string typeName)
        {
            Name = name;
            Description = string.Empty;
            _typeName = typeName;
            NumberOfCoils = 1;
            SpyroIOParam maxTmt = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroOutputs, "MaxTT");
            MaxTmt = maxTmt == null ? DefaultMaxTmt : maxTmt.HighWarning;
            FiringEfficiency = 0.9;
            LastAbsorbedDuty = double.NaN;
            LastTmt = double.NaN;
        }

        /// <summary>
        /// The furnace's name, unique over the banks.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Free text.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The name of the furnace's type.
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
            set
            {
                _typeName = value;
                _type = null;
            }
        }

        /// <summary>
        /// The furnace's type, found by <see cref="TypeName"/> among the furnace types when not
        /// set; setting null drops the link (it is found again by name when asked for).
        /// </summary>
        public FurnaceType Type
        {
            get
            {
                if (_type == null && _typeName != null)
                {
                    _type = ECSupport.GetFurnaceTypeByName(_typeName);
                }
                return _type;
            }
            set
            {
                _type = value;
                if (value != null)
                {
                    _typeName = value.Name;
                }
            }
        }

        /// <summary>
        /// The bank holding the furnace; setting another bank (or null) takes the furnace out of
        /// its bank's furnaces, connections and line-ups.
        /// </summary>
        public FurnaceBank FurnaceBank
        {
            get { return _furnaceBank; }
            set
            {
                if (ReferenceEquals(value, _furnaceBank))
                {
                    return;
                }
                if (_furnaceBank != null)
                {
                    FurnaceBank old = _furnaceBank;
                    _furnaceBank = null;
                    old.RemoveFurnace(this);
                }
                if (value != null)
                {
                    value.AddFurnace(this);
                }
            }
        }

        /// <summary>
        /// Number of coils.
        /// </summary>
        public int NumberOfCoils { get; set; }

        /// <summary>
        /// Maximum tube metal temperature (K).
        /// </summary>
        public double MaxTmt { get; set; }

        /// <summary>
        /// Minimum fired duty (MW).
        /// </summary>
        public double MinFiredDuty { get; set; }

        /// <summary>
        /// Maximum fired duty (MW).
        /// </summary>
        public double MaxFiredDuty { get; set; }

        /// <summary>
        /// Absorbed over fired duty (0 to 1).
        /// </summary>
        public double FiringEfficiency { get; set; }

        /// <summary>
        /// True when the furnace cracks the plant's recycle streams.
        /// </summary>
        public bool IsRecycleFurnace { get; set; }

        /// <summary>
        /// Absorbed duty in the bank's last calculation (MW), NaN when not calculated.
        /// </summary>
        internal double LastAbsorbedDuty { get; set; }

        /// <summary>
        /// Tube metal temperature in the bank's last calculation (K), NaN when not calculated.
        /// </summary>
        internal double LastTmt { get; set; }

        /// <summary>
        /// Sets the bank without moving the furnace between lists (used by the bank).
        /// </summary>
        internal void SetBank(FurnaceBank bank)
        {
            _furnaceBank = bank;
        }

        /// <summary>
        /// Tells whether the furnace could be called so: not empty and not the name of another
        /// furnace of any bank (ignoring case).
        /// </summary>
        /// <param name="name">Wanted name.</param>
        /// <returns>True when it can be used.</returns>
        public bool IsValidName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            foreach (FurnaceBank bank in ECSupport.FurnaceBankList)
            {
                if (!bank.IsFurnaceNameFree(name, this))
                {
                    return false;
                }
            }
            return _furnaceBank == null || _furnaceBank.IsFurnaceNameFree(name, this);
        }
    }
}
