// Stand-in for the outside native furnace simulator DLL (named by ECSupport.SpyroSourceDllName, entry point
// ECSupport.SpyroEntryName). ECSupport.SpyroWrapper finds this class by reflection: the DLL file name (without
// folder and extension) names the class in this namespace, the entry name names the method. It computes each
// run's outputs from its inputs and feed with simple formulas; the licence file name is received and not checked.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BelneLia.Ethylene.Simulator
{
    /// <summary>
    /// Simple furnace model: feed conversion rises with coil outlet temperature and falls with flow per coil;
    /// the cracked feed gives products by the carbon number of what cracked, with selectivity moved by steam,
    /// pressure and temperature. Also turns a PINA analysis into a component analysis.
    /// </summary>
    public static class FurnaceSimulator
    {
        /// <summary>Task: simulate one operating point of a feed</summary>
        public const string SimulateTask = "SIMULATE";

        /// <summary>Task: turn a PINA analysis into a component analysis</summary>
        public const string PinaTask = "PINA";

        /// <summary>Return code of a solved task</summary>
        public const int Ok = 0;

        /// <summary>Return code for input the model cannot take</summary>
        public const int InvalidInput = 10;

        /// <summary>Return code for an unknown task</summary>
        public const int UnknownTask = 11;

        /// <summary>
        /// Entry point
        /// </summary>
        /// <param name="task">SimulateTask or PinaTask</param>
        /// <param name="licenceFile">licence file name (passed on by the caller, not used)</param>
        /// <param name="version">simulator version the caller asks for</param>
        /// <param name="doublePrecision">false: results are rounded to single precision</param>
        /// <param name="inputs">SIMULATE: operating values by key (FLOWR kg/h, STEAM kg/kg, POUT bar, TEMPI K,
        /// COTemp K, COILS, ...); PINA: NPARAFFINS, ISOPARAFFINS, NAPHTHENES, AROMATICS (wt%), DENSITY, IBP,
        /// BP50, FBP (K)</param>
        /// <param name="composition">component -> {wt%, carbon atoms, hydrogen atoms}; SIMULATE reads the wt%,
        /// PINA writes it</param>
        /// <param name="outputs">SIMULATE: the requested output keys, each set to its value (a yield of 0 for a
        /// product the feed does not form)</param>
        /// <param name="message">receives the result text</param>
        /// <returns>Ok or an error code</returns>
        public static int RunFurnace(string task, string licenceFile, string version, bool doublePrecision,
            IDictionary<string, double> inputs, IDictionary<string, double[]> composition,
            IDictionary<string, double> outputs, StringBuilder message)
        {
            int code;
            if (task == SimulateTask)
            {
                code = Simulate(inputs, composition, outputs, message);
                if (code == Ok && !doublePrecision)
                {
                    foreach (string key in new List<string>(outputs.Keys))
                    {
                        outputs[key] = (float)outputs[key];
                    }
                }
            }
            else if (task == PinaTask)
            {
                code = PinaToFull(inputs, composition, message);
            }
            else
            {
                message.Append("Unknown task " + task);
                code = UnknownTask;
            }
            return code;
        }

        private static double Input(IDictionary<string, double> inputs, string key, double defaultValue)
        {
            double value;
            return inputs.TryGetValue(key, out value) && !Double.IsNaN(value) ? value : defaultValue;
        }

        private static int Simulate(IDictionary<string, double> inputs, IDictionary<string, double[]> composition,
            IDictionary<string, double> outputs, StringBuilder message)
        {
            double flow = Input(inputs, "FLOWR", Double.NaN);
            double steam = Input(inputs, "STEAM", 0.5);
            double pressure = Input(inputs, "POUT", 2.0);
            double inletTemperature = Input(inputs, "TEMPI", 873.0);
            double outletTemperature = Input(inputs, "COTemp", Double.NaN);
            double coils = Math.Max(1.0, Input(inputs, "COILS", 1.0));
            double total = 0.0;
            foreach (double[] entry in composition.Values)
            {
                total += Math.Max(0.0, entry[0]);
            }
            if (Double.IsNaN(flow) || flow <= 0.0 || steam < 0.0 || pressure <= 0.0 || Double.IsNaN(outletTemperature)
                || outletTemperature <= inletTemperature || total <= 0.0)
            {
                message.Append(String.Format(CultureInfo.InvariantCulture,
                    "Invalid input: FLOWR={0}, STEAM={1}, POUT={2}, TEMPI={3}, COTemp={4}, feed total={5}",
                    flow, steam, pressure, inletTemperature, outletTemperature, total));
                return InvalidInput;
            }

            double flowPerCoil = flow / coils;
            Dictionary<string, double> products = new Dictionary<string, double>();
            double converted = 0.0;
            foreach (KeyValuePair<string, double[]> entry in composition)
            {
                double w = Math.Max(0.0, entry.Value[0]) / total;
                if (w == 0.0)
                {
                    continue;
                }
                double carbon = Math.Max(1.0, entry.Value[1]);
                double hydrogen = entry.Value[2];
                bool aromatic = hydrogen <= 2.0 * carbon - 6.0;
                // Heavier molecules crack at lower temperature; more flow per coil (less residence) needs more.
                double midTemperature = 1140.0 - 12.0 * Math.Min(carbon - 2.0, 10.0) + 15.0 * Math.Log(flowPerCoil / 3000.0);
                double conversion = aromatic ? 0.05 : 1.0 / (1.0 + Math.Exp(-(outletTemperature - midTemperature) / 20.0));
                if (carbon < 2.0 || (carbon == 2.0 && hydrogen < 6.0) || (hydrogen == 2.0 * carbon && carbon <= 4.0))
                {
                    // Hydrogen, methane and light olefins pass through unchanged.
                    conversion = 0.0;
                }
                Add(products, entry.Key, w * (1.0 - conversion));
                converted += w * conversion;
                foreach (KeyValuePair<string, double> share in Shares(carbon, steam, pressure, outletTemperature))
                {
                    Add(products, share.Key, w * conversion * share.Value);
                }
            }

            // The duty (TAD) is that of one coil, as the program reads it.
            double massFlow = flowPerCoil / 3600.0;
            double duty = massFlow * (2.8 * (outletTemperature - inletTemperature) * (1.0 + 0.7 * steam) + 1500.0 * converted) / 1000.0;
            double maxTubeTemperature = outletTemperature + 40.0 + 0.01 * flowPerCoil + 60.0 * converted;
            foreach (string key in new List<string>(outputs.Keys))
            {
                double value;
                if (products.TryGetValue(key, out value))
                {
                    outputs[key] = 100.0 * value;
                }
                else if (composition.ContainsKey(key))
                {
                    outputs[key] = 0.0;
                }
                else if (key == "COTemp")
                {
                    outputs[key] = outletTemperature;
                }
                else if (key == "Conversion")
                {
                    outputs[key] = 100.0 * converted;
                }
                else if (key == "TAD")
                {
                    outputs[key] = duty;
                }
                else if (key == "MaxTT")
                {
                    outputs[key] = maxTubeTemperature;
                }
                else if (key == "RunLength")
                {
                    outputs[key] = 90.0 * Math.Exp(-(maxTubeTemperature - 1250.0) / 60.0) * (1.0 + 0.4 * (steam - 0.5));
                }
                else
                {
                    // Every other output asked for is the yield of a product this feed does not form.
                    outputs[key] = 0.0;
                }
            }
            // What the outputs do not name leaves the furnace in the heavy fuel oil, so the yields add up to 100 wt%.
            if (outputs.ContainsKey("PFO"))
            {
                foreach (KeyValuePair<string, double> product in products)
                {
                    if (!outputs.ContainsKey(product.Key))
                    {
                        outputs["PFO"] += 100.0 * product.Value;
                    }
                }
            }
            message.Append(String.Format(CultureInfo.InvariantCulture, "Converged, conversion {0:F1}%", 100.0 * converted));
            return Ok;
        }

        private static void Add(Dictionary<string, double> products, string key, double value)
        {
            double old;
            products.TryGetValue(key, out old);
            products[key] = old + value;
        }

        /// <summary>
        /// Mass shares of the products of cracked feed of a carbon number; ethylene gains with steam and
        /// temperature and loses with pressure, the rest make up the difference
        /// </summary>
        private static Dictionary<string, double> Shares(double carbon, double steam, double pressure, double temperature)
        {
            // H2, CH4, C2H2, C2H4, C3H6, C4H6, 1C4H8, C6H6, C7H8, PFO
            double[] light = { 0.06, 0.06, 0.01, 0.80, 0.02, 0.02, 0.00, 0.01, 0.00, 0.02 };
            double[] propane = { 0.02, 0.25, 0.01, 0.42, 0.18, 0.03, 0.02, 0.03, 0.01, 0.03 };
            double[] heavy = { 0.01, 0.16, 0.01, 0.30, 0.16, 0.05, 0.04, 0.08, 0.05, 0.14 };
            string[] names = { "H2", "CH4", "C2H2", "C2H4", "C3H6", "C4H6", "1C4H8", "C6H6", "C7H8", "PFO" };
            double[] basis = carbon <= 2.0 ? light : carbon <= 3.0 ? propane : heavy;
            double ethyleneFactor = Math.Max(0.5, (1.0 + 0.15 * (steam - 0.5)) * (1.0 - 0.05 * (pressure - 2.0)) * (1.0 + 0.002 * (temperature - 1110.0)));
            double ethylene = Math.Min(0.95, basis[3] * ethyleneFactor);
            double others = 1.0 - basis[3];
            Dictionary<string, double> shares = new Dictionary<string, double>();
            for (int i = 0; i < names.Length; i++)
            {
                shares[names[i]] = i == 3 ? ethylene : basis[i] * (1.0 - ethylene) / others;
            }
            return shares;
        }

        private static int PinaToFull(IDictionary<string, double> inputs, IDictionary<string, double[]> composition, StringBuilder message)
        {
            double[] classes =
            {
                Input(inputs, "NPARAFFINS", 0.0), Input(inputs, "ISOPARAFFINS", 0.0),
                Input(inputs, "NAPHTHENES", 0.0), Input(inputs, "AROMATICS", 0.0)
            };
            double initial = Input(inputs, "IBP", Double.NaN);
            double middle = Input(inputs, "BP50", Double.NaN);
            double final = Input(inputs, "FBP", Double.NaN);
            double density = Input(inputs, "DENSITY", 0.7);
            double sum = classes[0] + classes[1] + classes[2] + classes[3];
            if (sum <= 0.0 || classes[0] < 0.0 || classes[1] < 0.0 || classes[2] < 0.0 || classes[3] < 0.0
                || !(initial < middle && middle < final) || density <= 0.0)
            {
                message.Append("Invalid PINA analysis: the classes must be non-negative with a positive sum and the boiling points must rise");
                return InvalidInput;
            }

            // Carbon number whose n-paraffin boils at the 50% point (C5 309 K, C10 447 K), moved up by density.
            double centre = 5.0 + (middle - 309.0) / 28.0 + 4.0 * (density - 0.7);
            double spread = Math.Max(0.7, (final - initial) / 60.0);
            double[] classWeights = new double[4];
            Dictionary<string, int> classOf = new Dictionary<string, int>();
            Dictionary<string, double> weightOf = new Dictionary<string, double>();
            foreach (KeyValuePair<string, double[]> entry in composition)
            {
                int pinaClass = PinaClass(entry.Key, entry.Value[1], entry.Value[2]);
                if (pinaClass >= 0)
                {
                    double d = (entry.Value[1] - centre) / spread;
                    double weight = Math.Exp(-0.5 * d * d) + 1e-6;
                    classOf[entry.Key] = pinaClass;
                    weightOf[entry.Key] = weight;
                    classWeights[pinaClass] += weight;
                }
            }
            for (int c = 0; c < 4; c++)
            {
                if (classes[c] > 0.0 && classWeights[c] == 0.0)
                {
                    message.Append("No component of PINA class " + c.ToString(CultureInfo.InvariantCulture));
                    return InvalidInput;
                }
            }
            foreach (KeyValuePair<string, double[]> entry in composition)
            {
                int pinaClass;
                entry.Value[0] = classOf.TryGetValue(entry.Key, out pinaClass)
                    ? 100.0 * classes[pinaClass] / sum * weightOf[entry.Key] / classWeights[pinaClass]
                    : 0.0;
            }
            message.Append(String.Format(CultureInfo.InvariantCulture, "Characterised, centre C{0:F1}", centre));
            return Ok;
        }

        /// <summary>
        /// PINA class of a component from its formula: 0 n-paraffin, 1 iso-paraffin, 2 naphthene, 3 aromatic,
        /// -1 none (gases, olefins)
        /// </summary>
        private static int PinaClass(string name, double carbon, double hydrogen)
        {
            if (carbon < 5.0)
            {
                return -1;
            }
            if (hydrogen == 2.0 * carbon + 2.0)
            {
                return name.StartsWith("I", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
            }
            if (hydrogen == 2.0 * carbon && name.IndexOf("CC", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return 2;
            }
            if (hydrogen <= 2.0 * carbon - 6.0 && hydrogen > carbon / 2.0 && !name.StartsWith("PFO", StringComparison.OrdinalIgnoreCase))
            {
                return 3;
            }
            return -1;
        }
    }
}
