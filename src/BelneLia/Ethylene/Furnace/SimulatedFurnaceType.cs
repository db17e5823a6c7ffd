using System.IO;
using System.Xml;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Furnace
{
    /// <summary>
    /// Reads exported simulation results (<c>*.SimulationResults.xml</c>: a <c>simulatedFurnaceType</c> element
    /// holding the furnace type and its <c>simulationResults</c>).
    /// </summary>
    public class SimulatedFurnaceType
    {
        /// <summary>
        /// Reads a simulation results file: the furnace type joins the program's furnace types and the simulation
        /// case named by the results takes them.
        /// </summary>
        /// <param name="fileName">The file.</param>
        /// <returns>The simulation case holding the results, or null when the file is not a simulation results file.</returns>
        public static SimulationCase ReadSimulationSetFromFile(string fileName)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != "simulatedFurnaceType")
                    {
                        return null;
                    }

                    bool valid = reader.GetAttribute("validSimulation") != "false";
                    if (!reader.ReadToDescendant("furnaceType"))
                    {
                        return null;
                    }

                    FurnaceType furnaceType = FurnaceType.ReadFromXml(reader);
                    if (furnaceType == null || !(reader.LocalName == "simulationResults" || reader.ReadToFollowing("simulationResults")))
                    {
                        return null;
                    }

                    string caseName = reader.GetAttribute("simulationCase");
                    using (MemoryStream results = new MemoryStream())
                    {
                        using (XmlWriter writer = XmlWriter.Create(results))
                        {
                            writer.WriteNode(reader, false);
                        }

                        SimulationCase simulationCase = null;
                        foreach (SimulationCase candidate in furnaceType.SimulationCases)
                        {
                            if (candidate.Name == caseName)
                            {
                                simulationCase = candidate;
                            }
                        }

                        if (simulationCase == null)
                        {
                            simulationCase = furnaceType.NewSimulationCase();
                            simulationCase.Name = caseName;
                        }

                        results.Position = 0;
                        simulationCase.ReadSimulationSetFromStream(results);
                        simulationCase.IsSimulated = true;
                        simulationCase.IsValidSimulation = valid;
                        return simulationCase;
                    }
                }
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
