using System;
using System.IO;
using System.Linq;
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

                    // The type read takes the place of the listed type of its name (see FurnaceType.ReadFromXml).
                    string name = reader.GetAttribute("name");
                    FurnaceType replaced = ECSupport.FurnaceTypeList.FirstOrDefault(
                        t => string.Equals(t.Name, name, StringComparison.CurrentCultureIgnoreCase));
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

                        // The replaced type's regression sets that the file lacks stay, on the type read and
                        // its simulation case of the same name, with their database ids and regressions.
                        foreach (RegressionDataSet set in replaced == null ? Enumerable.Empty<RegressionDataSet>() : replaced.RegressionSets)
                        {
                            if (furnaceType.GetRegressionSetByName(set.Name) == null)
                            {
                                XmlDocument document = new XmlDocument();
                                using (XmlWriter writer = document.CreateNavigator().AppendChild())
                                {
                                    set.WriteToXml(writer);
                                }
                                RegressionDataSet carried = new RegressionDataSet(furnaceType, null);
                                carried.ReadFromXml(document.DocumentElement);
                                carried.DBSeq = set.DBSeq;
                                carried.Changed = set.Changed;
                                furnaceType.RegressionSets.Add(carried);
                            }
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
