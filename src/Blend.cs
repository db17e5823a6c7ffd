using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Storage for blend values, stored as weight fractions of feedstocks (string -> double)
    /// </summary>
    public class Blend : Dictionary<string, double>
    {
        string _name;
        BlendSource _source;
        Color _colour;
        Pen _pen;

        /// <summary>
        /// Name value
        /// </summary>
        public string Name
        {
            get
            {
                // With no name set the blend is named by its contents, so the name follows changes
                // to its fractions.
                if (String.IsNullOrEmpty(_name))
                {
                    return this.ToString();
                }

                return _name;
            }

            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Source property
        /// </summary>
        public BlendSource Source
        {
            get
            {
                return _source;
            }

            set
            {
                _source = value;
            }
        }

        /// <summary>
        /// The colour for the blend curve in charts
        /// </summary>
        public Color Colour
        {
            get
            {
                return _colour;
            }

            set
            {
                _colour = value;

                // A new Pen is made on every colour change, and the previous one is disposed.
                _pen?.Dispose();
                _pen = new Pen(_colour);
            }
        }

        /// <summary>
        /// The Pen object for the curve in charts
        /// </summary>
        public Pen Pen
        {
            get
            {
                return _pen;
            }
        }

        /// <summary>
        /// Determine whether this blend is about the same as another
        /// </summary>
        /// <param name="another">blend to compare to</param>
        /// <returns></returns>
        public bool AboutTheSameAs(Blend another)
        {
            // Blends differing in count are never alike; zero fractions are left out when blends
            // are built, so count reflects the feedstocks used.
            if (another.Count != this.Count)
            {
                return false;
            }

            foreach (string key in this.Keys)
            {
                double value1, value2;
                if (another.TryGetValue(key, out value2))
                {
                    value1 = this[key];
                    // A zero against a non-zero differs even if tiny, and this check also keeps
                    // the division below from dividing zero by zero.
                    if ((value1 == 0.0 && value2 != 0.0) || (value2 == 0.0 && value1 != 0.0))
                    {
                        return false;
                    }

                    // Relative difference over the summed sizes; 0.5 against 0.5008 gives
                    // 0.0008/1.0008, under 0.001, so they count as the same.
                    if (Math.Abs(value1 - value2) / (Math.Abs(value1) + Math.Abs(value2)) > 0.001)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (String.IsNullOrEmpty(_name))
            {
                // Order follows dictionary enumeration, so two equal blends may print their
                // feedstocks in different orders.
                foreach (string key in this.Keys)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(key);
                    sb.Append("=");
                    sb.Append(this[key].ToString("G4",CultureInfo.CurrentCulture));
                }
                return sb.ToString();
            }
            
            return _name;
        }
    }
}
