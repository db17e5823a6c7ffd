namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// Groups of components that summarise a feedstock (the reduced composition used to correlate
    /// feedstocks). The member names are the column names of the reduced composition, in the order
    /// of <see cref="SRFeedstock.ComponentGroups"/>.
    /// </summary>
    public enum ComponentType
    {
        /// <summary>Hydrogen and C1-C2 components.</summary>
        Light,
        /// <summary>C3 components.</summary>
        C3,
        /// <summary>C4 components.</summary>
        C4,
        /// <summary>Normal paraffins C5 and heavier.</summary>
        NormalParaffins,
        /// <summary>Iso-paraffins C5 and heavier.</summary>
        IsoParaffins,
        /// <summary>Olefins C5 and heavier.</summary>
        Olefins,
        /// <summary>Naphthenes.</summary>
        Naphthenes,
        /// <summary>Aromatics.</summary>
        Aromatics,
        /// <summary>Heavy ends (C11+).</summary>
        Heavies
    }
}
