/*
 * Runs a furnace simulator found by reflection and turns its results into XML. FindEntry resolves
 * the simulator class and static method from the configured DLL and entry names into a
 * SimulatorEntry delegate. DoSimulation and RunPinaToFullConversion both start with FindEntry, and
 * both log an error and stop when it returns null. DoSimulation builds the case's feeds and
 * expands the simulation parameters into operating points. It calls the entry once per feed and
 * point, or twice when feedstocks are perturbed, and streams each run into the writer; a PINA feed
 * without a full analysis is first converted through the same entry. Both paths leave their
 * outcome in the static last-result code and message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

using BelneLia.Common.Library;
using BelneLia.ProcessTools.Rules;

namespace BelneLia.Ethylene.Common
{
    public static partial class ECSupport
    {
        /// <summary>
        /// Calls the furnace simulator named by <see cref="SpyroSourceDllName"/> and
        /// <see cref="SpyroEntryName"/>: simulation cases and PINA to full analysis conversion
        /// </summary>
        public static class SpyroWrapper
        {
            /// <summary>Namespace of the simulator classes the DLL names map to</summary>
            private const string SimulatorNamespace = "BelneLia.Ethylene.Simulator";

            /// <summary>Simulator task: simulate one operating point</summary>
            private const string SimulateTask = "SIMULATE";

            /// <summary>Simulator task: PINA to full analysis</summary>
            private const string PinaTask = "PINA";

            /// <summary>Result code when the user cancels</summary>
            private const int CancelledCode = -1;

            /// <summary>Result code when the simulator cannot be found or called</summary>
            private const int NoSimulatorCode = -2;

            /// <summary>Result code of a run that took longer than the case's timeout</summary>
            private const int TimedOutCode = -3;

            /// <summary>Result code of a run whose control function cannot be evaluated</summary>
            private const int ControlFunctionCode = -4;

            /// <summary>Key of the control function value among the run inputs</summary>
            private const string ControlKey = "Control";

            /// <summary>
            /// Shared by every call on the class; FindEntry, DoSimulation and
            /// RunPinaToFullConversion each overwrite it, so it only describes the most recent of
            /// them.
            /// </summary>
            private static string _lastResultMsg = string.Empty;
            /// <summary>
            /// Starts at 0 before any call; FindEntry sets NoSimulatorCode first so every early
            /// failure leaves -2, and DoSimulation ends with the code of its last failed run, -1
            /// when cancelled, or 0 when no run failed.
            /// </summary>
            private static int _lastResultCode;

            /// <summary>
            /// Signature of the simulator entry point
            /// </summary>
            private delegate int SimulatorEntry(string task, string licenceFile, string version, bool doublePrecision,
                IDictionary<string, double> inputs, IDictionary<string, double[]> composition,
                IDictionary<string, double> outputs, StringBuilder message);

            /// <summary>
            /// Message of the last simulator call or simulation
            /// </summary>
            public static string LastResultMsg
            {
                get
                {
                    return _lastResultMsg;
                }
            }

            /// <summary>
            /// Code of the last simulator call or simulation: 0 success, -1 cancelled, -2 no simulator, other
            /// values the simulator's error code
            /// </summary>
            public static int LastResultCode
            {
                get
                {
                    // After DoSimulation this can also be TimedOutCode (-3) or ControlFunctionCode
                    // (-4) when the last failed run failed that way.
                    return _lastResultCode;
                }
            }

            #region Simulation

            /// <summary>
            /// One feed of a simulation case
            /// </summary>
            private class Feed
            {
                /// <summary>
                /// The feedstock handed to the simulator; for blends this is the blended feedstock
                /// CaseFeeds created, not one listed in a feedstock type.
                /// </summary>
                public SRFeedstock Feedstock;
                /// <summary>
                /// Written as the feedstockType attribute: the feedstock type's name, "Blend" for
                /// every blend, empty for a sensitivity feedstock without a type.
                /// </summary>
                public string TypeName;
                /// <summary>
                /// Written as feedstockProcessedDescription unless the feed is skipped, when that
                /// attribute carries the skip text instead.
                /// </summary>
                public string Description;
            }

            /// <summary>
            /// Simulate every run of a case and write the results as a simulationResults element: each feed
            /// (primary feedstocks and blends) at each operating point (full factorial parameters over their
            /// steps, the others stepped along, the control function derived), twice when feedstocks are
            /// perturbed
            /// </summary>
            /// <param name="log">message log</param>
            /// <param name="simulationCase">case to simulate</param>
            /// <param name="writer">receives the results</param>
            /// <param name="progress">called after each run and skipped feed; true from it cancels (may be null)</param>
            /// <returns>false when cancelled or the simulator cannot be called, true otherwise (runs may have failed)</returns>
            public static bool DoSimulation(IMessage log, SimulationCase simulationCase, XmlWriter writer, SpyroProgressCallback progress)
            {
                // Resolved once per case and reused for every run; when null, FindEntry has
                // already put the reason in LastResultMsg and nothing is written.
                SimulatorEntry entry = FindEntry();
                if (entry == null)
                {
                    log.Log(MessageType.Error, _lastResultMsg);
                    return false;
                }
                FurnaceType furnaceType = simulationCase.FurnaceType;
                List<Feed> feeds = CaseFeeds(simulationCase);
                // A copy in the case's order; that order decides which parameter is the fastest
                // digit in OperatingPoint, so the same list is passed for every run.
                List<SimulationParam> parameters = new List<SimulationParam>(simulationCase.SimulationParameters);
                int points = 1;
                foreach (SimulationParam parameter in parameters)
                {
                    if (parameter.FullFactorial)
                    {
                        // Each full factorial parameter multiplies the count by its number of
                        // values, and a negative step count counts as one value. Example: 2 steps
                        // and 1 step give 3 × 2 = 6 points; with no full factorial parameter there
                        // is one point.
                        points *= Math.Max(0, parameter.NumberSteps) + 1;
                    }
                }
                // With perturbation each point runs twice, so 6 points give 12 runs.
                int runsPerFeed = simulationCase.PerturbFeedstocks ? 2 * points : points;
                // The output keys are preset to NaN in every run, so values the simulator leaves
                // unset are dropped by WriteValue.
                List<string> outputKeys = new List<string>();
                foreach (SpyroIOParam output in SpyroOutputs)
                {
                    outputKeys.Add(output.Key);
                }

                int failCount = 0;
                int skippedCount = 0;
                int okCount = 0;
                string lastError = null;
                int lastErrorCode = 0;
                log.Log(MessageType.Information, String.Format(CultureInfo.CurrentCulture,
                    "Simulating case {0} of furnace type {1}: {2} feeds, {3} runs each", simulationCase.Name, furnaceType.Name, feeds.Count, runsPerFeed));

                writer.WriteStartElement("simulationResults");
                writer.WriteAttributeString("furnaceType", furnaceType.Name);
                writer.WriteAttributeString("simulationCase", simulationCase.Name);
                for (int f = 0; f < feeds.Count; f++)
                {
                    Feed feed = feeds[f];
                    writer.WriteStartElement("feedstock");
                    writer.WriteAttributeString("feedstockName", feed.Feedstock.Name);
                    writer.WriteAttributeString("feedstockType", feed.TypeName);
                    // The simulator takes a PINA feed through its full analysis, filled here when it is not yet.
                    if (feed.Feedstock.CharacterisationType == CharacterisationType.Pina && !feed.Feedstock.FullAnalysis.IsValid)
                    {
                        // Its return value is not checked here; the ignored share and composition
                        // below come from the full analysis as it then stands.
                        RunPinaToFullConversion(log, feed.Feedstock, false);
                    }
                    decimal ignored = feed.Feedstock.FullAnalysis.PercentIgnored;
                    // Skipping needs both flags. Example: with threshold 5 and 7.2% ignored, the
                    // feed is skipped and still gets a feedstock element, holding only the skip
                    // text.
                    if (simulationCase.RemoveIgnoredComponents && simulationCase.SkipFeedstocks && ignored > simulationCase.SkipThreshold)
                    {
                        skippedCount++;
                        writer.WriteAttributeString("feedstockProcessedDescription", String.Format(CultureInfo.InvariantCulture,
                            "Skipped: {0:0.##}% of the analysis ignored", ignored));
                        writer.WriteEndElement();
                        log.Log(MessageType.Information, String.Format(CultureInfo.CurrentCulture, "Feedstock {0} skipped: {1:0.##}% ignored", feed.Feedstock.Name, ignored));
                        // The callback sees the feed as complete (runsPerFeed of runsPerFeed) with
                        // result "Skipped"; the feedstock element is already closed, so Cancel
                        // only has simulationResults left to close.
                        if (progress != null && progress(runsPerFeed, runsPerFeed, feed.Feedstock.Name, feeds.Count, f + 1, failCount, skippedCount, "Skipped"))
                        {
                            return Cancel(log, writer);
                        }
                        continue;
                    }
                    writer.WriteAttributeString("feedstockProcessedDescription", feed.Description);

                    // Built once per feed and shared by all its runs; the perturbed copy is also
                    // made once, so every perturbed run of a feed uses the same analysis.
                    Dictionary<string, double[]> composition = FeedComposition(feed.Feedstock, simulationCase.RemoveIgnoredComponents);
                    Dictionary<string, double[]> perturbed = simulationCase.PerturbFeedstocks ? Perturb(composition) : null;
                    // Taken from the feedstock's own full analysis rather than the normalised
                    // copy, and put into every run's inputs as HCRatio.
                    double hcRatio = feed.Feedstock.FullAnalysis.HydrogenCarbonRatio;
                    for (int run = 0; run < runsPerFeed; run++)
                    {
                        // Runs pair up per point: run 0 is point 0 plain, run 1 is point 0
                        // perturbed, run 2 is point 1 plain, and so on.
                        int point = simulationCase.PerturbFeedstocks ? run / 2 : run;
                        bool isPerturbed = simulationCase.PerturbFeedstocks && run % 2 == 1;
                        Dictionary<string, double[]> runComposition = isPerturbed ? perturbed : composition;
                        // Fresh dictionaries per run keep one run's inputs, outputs and message
                        // from reaching the next.
                        Dictionary<string, double> inputs = new Dictionary<string, double>();
                        Dictionary<string, double> outputs = new Dictionary<string, double>();
                        StringBuilder message = new StringBuilder();
                        int code;
                        try
                        {
                            OperatingPoint(simulationCase, parameters, point, hcRatio, inputs);
                            // These settings are added after OperatingPoint, so they replace
                            // parameters of the same key; IsOperatingKey keeps them out of the
                            // written inputs.
                            inputs["COILS"] = furnaceType.NumberOfCoils;
                            inputs["GEOMETRY"] = furnaceType.SpyroId;
                            inputs["TOLERANCE"] = simulationCase.Tolerance;
                            inputs["INTEGRATIONSTEPS"] = simulationCase.IntegrationSteps;
                            inputs["MAXCONVERSIONERROR"] = simulationCase.MaximumConversionError;
                            foreach (string key in outputKeys)
                            {
                                outputs[key] = Double.NaN;
                            }
                            Stopwatch watch = Stopwatch.StartNew();
                            code = entry(SimulateTask, SpyroLicenceName, SpyroVersion, SpyroIsDouble, inputs, runComposition, outputs, message);
                            // The correlations take FLOWR per coil, TotalFlow from it and ResTime as TotalFlow's reciprocal.
                            inputs["FLOWR"] /= furnaceType.NumberOfCoils;
                            // The simulator has already received whole-furnace flows; only the
                            // written record gets per-coil values. Example: FLOWR 30000 and STEAM
                            // 0.5 on 4 coils give FLOWR 7500 and TotalFlow 45000 / 4 = 11250, with
                            // ResTime 1/11250.
                            if (inputs.ContainsKey("TotalFlow"))
                            {
                                inputs["TotalFlow"] /= furnaceType.NumberOfCoils;
                                inputs["ResTime"] = 1.0 / inputs["TotalFlow"];
                            }
                            // A zero timeout disables the check, and only a run the simulator
                            // reported as solved can become timed out; the time is measured from
                            // just before the entry call.
                            if (code == 0 && simulationCase.Timeout > TimeSpan.Zero && watch.Elapsed > simulationCase.Timeout)
                            {
                                code = TimedOutCode;
                                // Clears the simulator's own text so the record shows only the
                                // timeout.
                                message.Length = 0;
                                message.Append("Timed out");
                            }
                        }
                        catch (ArithmeticException e)
                        {
                            // When OperatingPoint raises this while evaluating a control function,
                            // the simulator is not called for that run.
                            code = ControlFunctionCode;
                            message.Length = 0;
                            message.Append("Control function: " + e.Message);
                        }

                        string result = code == 0 ? "OK" : "Error";
                        if (code == 0)
                        {
                            okCount++;
                        }
                        else
                        {
                            failCount++;
                            // lastError and lastErrorCode keep only the latest failure; they feed
                            // the final summary message and LastResultCode.
                            lastError = message.ToString();
                            lastErrorCode = code;
                            log.Log(MessageType.Error, String.Format(CultureInfo.CurrentCulture, "{0} run {1}: {2} ({3})", feed.Feedstock.Name, run + 1, lastError, code));
                        }
                        // Outputs are passed only for a solved run, so a failed run has no outputs
                        // element while its inputs and composition are still written.
                        WriteRun(writer, run + 1, isPerturbed, result, message.ToString(), inputs, runComposition, code == 0 ? outputs : null);
                        if (progress != null && progress(run + 1, runsPerFeed, feed.Feedstock.Name, feeds.Count, f + 1, failCount, skippedCount, result))
                        {
                            // Closes the feedstock element first; Cancel then closes
                            // simulationResults.
                            writer.WriteEndElement();
                            return Cancel(log, writer);
                        }
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                // A finished case returns true even with failed runs. Example message: "10 runs
                // solved, 2 failed, 1 feeds skipped; last error: Timed out".
                _lastResultCode = lastErrorCode;
                _lastResultMsg = String.Format(CultureInfo.CurrentCulture, "{0} runs solved, {1} failed, {2} feeds skipped", okCount, failCount, skippedCount);
                if (lastError != null)
                {
                    _lastResultMsg += "; last error: " + lastError;
                }
                log.Log(MessageType.Information, _lastResultMsg);
                return true;
            }

            /// <summary>
            /// Close the open results and record the cancel
            /// </summary>
            private static bool Cancel(IMessage log, XmlWriter writer)
            {
                // Callers reach here with only simulationResults still open, so this one end tag
                // balances the written elements.
                writer.WriteEndElement();
                _lastResultCode = CancelledCode;
                _lastResultMsg = "Cancelled";
                log.Log(MessageType.Information, "Simulation cancelled");
                return false;
            }

            /// <summary>
            /// The feeds of a case: its current feedstock for a sensitivity case; otherwise the primary feedstocks
            /// (of its feedstock type when set) unless ignored, then the blends
            /// </summary>
            private static List<Feed> CaseFeeds(SimulationCase simulationCase)
            {
                // Primary feedstocks come before blends, and DoSimulation writes and numbers the
                // feeds in this order.
                List<Feed> feeds = new List<Feed>();
                FurnaceType furnaceType = simulationCase.FurnaceType;
                // A sensitivity case without a current feedstock falls through to the normal feed
                // list.
                if (simulationCase.CaseType == CaseType.SensitivityCase && simulationCase.CurrentFeedstock != null)
                {
                    SRFeedstock current = simulationCase.CurrentFeedstock;
                    feeds.Add(new Feed { Feedstock = current, TypeName = current.Type == null ? string.Empty : current.Type.Name, Description = "Sensitivity feedstock" });
                    return feeds;
                }
                if (!simulationCase.IgnorePrimaryFeedstocks)
                {
                    foreach (FeedstockType feedstockType in furnaceType.FeedstockTypes)
                    {
                        // A null case feedstock type takes the primary feedstocks of every
                        // feedstock type of the furnace.
                        if (simulationCase.FeedstockType == null || simulationCase.FeedstockType == feedstockType)
                        {
                            foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                            {
                                feeds.Add(new Feed { Feedstock = feedstock, TypeName = feedstockType.Name, Description = "Primary feedstock" });
                            }
                        }
                    }
                }
                FeedstockBlends blends = simulationCase.FeedstockBlends;
                // Global blends apply to every feedstock of every feedstock type of the furnace,
                // whatever the case's feedstock type or IgnorePrimaryFeedstocks: 2 types of 3
                // feedstocks and 2 blends give 12 blend feeds.
                if (blends.BlendModel == BlendModel.GlobalBlends)
                {
                    foreach (FeedstockType feedstockType in furnaceType.FeedstockTypes)
                    {
                        foreach (SRFeedstock feedstock in feedstockType.Feedstocks)
                        {
                            foreach (List<double> blend in blends.Blends)
                            {
                                SRFeedstock blended = SRSpyroWrapper.CreateBlendedFeedstock(feedstock, blends.FeedstockNames, blend, furnaceType);
                                // A blend that comes back null is left out without a message.
                                if (blended != null)
                                {
                                    feeds.Add(new Feed { Feedstock = blended, TypeName = "Blend", Description = "Blend of " + feedstock.Name });
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise each blend yields one feed made from the named feedstocks alone.
                    foreach (List<double> blend in blends.Blends)
                    {
                        SRFeedstock blended = SRSpyroWrapper.CreateBlendedFeedstock(blends.FeedstockNames, blend, furnaceType);
                        if (blended != null)
                        {
                            feeds.Add(new Feed { Feedstock = blended, TypeName = "Blend", Description = "Blend" });
                        }
                    }
                }
                return feeds;
            }

            /// <summary>
            /// Inputs of one operating point: full factorial parameters by mixed-radix digits of the point
            /// (the last parameter fastest), other parameters stepped along with the point, then the parameter
            /// with a control function evaluated from the others, the adjustment parameters and the radiant
            /// wall temperature
            /// </summary>
            private static void OperatingPoint(SimulationCase simulationCase, List<SimulationParam> parameters, int point, double hcRatio, Dictionary<string, double> inputs)
            {
                // rest holds the remaining mixed-radix value; walking from the last parameter to
                // the first makes the last full factorial parameter change fastest.
                int rest = point;
                for (int i = parameters.Count - 1; i >= 0; i--)
                {
                    SimulationParam parameter = parameters[i];
                    int steps = Math.Max(0, parameter.NumberSteps);
                    int step;
                    if (parameter.FullFactorial)
                    {
                        // Example: A full factorial with 2 steps, then B with 1 step, point 5: B
                        // gets 5 % 2 = 1 and rest becomes 2, then A gets 2 % 3 = 2.
                        step = rest % (steps + 1);
                        rest /= steps + 1;
                    }
                    else
                    {
                        // A parameter outside the factorial cycles with the raw point number: with
                        // 2 steps, points 0 to 5 give steps 0, 1, 2, 0, 1, 2.
                        step = point % (steps + 1);
                    }
                    // Values spread linearly from MinValue to MaxValue, and zero steps keeps
                    // MinValue. Example: 800 to 900 in 2 steps gives 850 at step 1.
                    inputs[parameter.Key] = steps == 0
                        ? parameter.MinValue
                        : parameter.MinValue + (parameter.MaxValue - parameter.MinValue) * step / steps;
                }
                // Adjustment parameters stay at their minimum and replace a stepped parameter of
                // the same key.
                foreach (SimulationParam parameter in simulationCase.AdjustmentParameters)
                {
                    inputs[parameter.Key] = parameter.MinValue;
                }
                // Set after the stepped parameters, so a stepped RadWTemp or HCRatio is replaced.
                inputs["RadWTemp"] = simulationCase.InitialRadiantWallTemperature;
                inputs["HCRatio"] = hcRatio;
                // Example: FLOWR 30000 and STEAM 0.5 give TotalFlow 45000, before DoSimulation
                // divides it per coil.
                if (inputs.ContainsKey("FLOWR") && inputs.ContainsKey("STEAM"))
                {
                    // Hydrocarbon plus dilution steam
                    inputs["TotalFlow"] = inputs["FLOWR"] * (1.0 + inputs["STEAM"]);
                }
                // Functions run after every other input is set, so they can use all of them; a
                // later function also sees an earlier function's result.
                foreach (SimulationParam parameter in parameters)
                {
                    if (!String.IsNullOrEmpty(parameter.UserFunction))
                    {
                        Arithmetic function = new Arithmetic();
                        // Only zero-argument names already in inputs resolve, never the
                        // parameter's own key; the matched name is passed on as checkData for
                        // OnValue to look up.
                        function.OnCheck = delegate (object data, string name, int noParam, out object checkData)
                        {
                            checkData = name;
                            return noParam == 0 && inputs.ContainsKey(name) && name != parameter.Key;
                        };
                        function.OnValue = delegate (object data, object checkData, object[] values, out object result)
                        {
                            result = inputs[(string)checkData];
                            return true;
                        };
                        function.Equation = parameter.UserFunction;
                        inputs[parameter.Key] = function.Value;
                        // Control holds the value of the last parameter with a function; as a
                        // SpyroInputs key it is written with the run.
                        inputs[ControlKey] = inputs[parameter.Key];
                    }
                }
            }

            /// <summary>
            /// The feed's analysis as the simulator takes it: component -> {wt%, carbon atoms, hydrogen atoms},
            /// non-zero components only, normalised to 100 wt% (without ignored components when they are removed)
            /// </summary>
            private static Dictionary<string, double[]> FeedComposition(SRFeedstock feedstock, bool removeIgnored)
            {
                // Works on a copy so normalising leaves the feedstock's stored analysis unchanged.
                FullCharacterisation analysis = new FullCharacterisation();
                analysis.CopyFrom(feedstock.FullAnalysis);
                analysis.Normalise(removeIgnored);
                Dictionary<string, double[]> composition = new Dictionary<string, double[]>();
                foreach (ComponentEntry entry in analysis.Composition)
                {
                    // Only positive fractions pass, so the simulator and the written composition
                    // list only the components present.
                    if (entry.ComponentFraction > 0.0)
                    {
                        composition[entry.Component] = new double[] { entry.ComponentFraction, entry.CarbonAtoms, entry.HydrogenAtoms };
                    }
                }
                return composition;
            }

            /// <summary>
            /// A perturbed copy of a composition: components alternately 5% up and down, normalised again
            /// </summary>
            private static Dictionary<string, double[]> Perturb(Dictionary<string, double[]> composition)
            {
                // Which components go up depends on the dictionary's enumeration order: the 1st,
                // 3rd, and so on go up 5%, the 2nd, 4th, and so on go down 5%.
                Dictionary<string, double[]> perturbed = new Dictionary<string, double[]>();
                double total = 0.0;
                int k = 0;
                foreach (KeyValuePair<string, double[]> entry in composition)
                {
                    // Cloned so the unperturbed composition keeps its values; the carbon and
                    // hydrogen counts are carried over unchanged.
                    double[] values = (double[])entry.Value.Clone();
                    values[0] *= k++ % 2 == 0 ? 1.05 : 0.95;
                    total += values[0];
                    perturbed[entry.Key] = values;
                }
                foreach (double[] values in perturbed.Values)
                {
                    // Example: 40, 30, 30 become 42, 28.5, 31.5 (total 102), then each is scaled
                    // by 100/102 so the total is 100 again.
                    values[0] *= 100.0 / total;
                }
                return perturbed;
            }

            /// <summary>
            /// Writes one spyroRun element: its attributes, an inputs element with operating values
            /// and composition weight percents, and an outputs/yields element when outputs is not
            /// null.
            /// </summary>
            private static void WriteRun(XmlWriter writer, int index, bool perturbed, string result, string resultText,
                Dictionary<string, double> inputs, Dictionary<string, double[]> composition, Dictionary<string, double> outputs)
            {
                writer.WriteStartElement("spyroRun");
                writer.WriteAttributeString("index", XmlConvert.ToString(index));
                writer.WriteAttributeString("perturbed", XmlConvert.ToString(perturbed));
                writer.WriteAttributeString("result", result);
                writer.WriteAttributeString("resultTxt", resultText);
                writer.WriteStartElement("inputs");
                writer.WriteStartElement("operating");
                foreach (KeyValuePair<string, double> input in inputs)
                {
                    // Only keys found in SpyroInputs (case-insensitive) are written, so COILS,
                    // GEOMETRY, TOLERANCE, INTEGRATIONSTEPS and MAXCONVERSIONERROR stay out.
                    if (IsOperatingKey(input.Key))
                    {
                        WriteValue(writer, input.Key, input.Value);
                    }
                }
                writer.WriteEndElement();
                writer.WriteStartElement("composition");
                foreach (KeyValuePair<string, double[]> component in composition)
                {
                    // Only the weight percent is written; the carbon and hydrogen counts stay out
                    // of the XML.
                    WriteValue(writer, component.Key, component.Value[0]);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                if (outputs != null)
                {
                    writer.WriteStartElement("outputs");
                    writer.WriteStartElement("yields");
                    foreach (KeyValuePair<string, double> output in outputs)
                    {
                        WriteValue(writer, output.Key, output.Value);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// Whether a key is a simulator input (ECSupport.SpyroInputs) rather than a setting (COILS, TOLERANCE, ...)
            /// </summary>
            private static bool IsOperatingKey(string key)
            {
                // The lookup ignores case.
                return GetSpyroIOEntryByKey(SpyroInputs, key) != null;
            }

            /// <summary>
            /// Writes one value as an attribute named by the key, encoded to a valid XML name, in
            /// XmlConvert's invariant format; NaN is not written at all.
            /// </summary>
            private static void WriteValue(XmlWriter writer, string key, double value)
            {
                if (!Double.IsNaN(value))
                {
                    writer.WriteAttributeString(XmlConvert.EncodeLocalName(key), XmlConvert.ToString(value));
                }
            }

            #endregion

            #region PINA conversion

            /// <summary>
            /// Fill a feedstock's full analysis from its PINA analysis through the simulator
            /// </summary>
            /// <param name="log">message log</param>
            /// <param name="feedstock">feedstock with a PINA analysis</param>
            /// <param name="convert">true: the feedstock becomes a full-analysis feedstock; false: it stays a PINA
            /// feedstock whose full analysis is filled</param>
            /// <returns>true when the simulator characterised the feedstock</returns>
            public static bool RunPinaToFullConversion(IMessage log, SRFeedstock feedstock, bool convert = true)
            {
                // Same lookup as DoSimulation; when it fails the feedstock is left as it was.
                SimulatorEntry entry = FindEntry();
                if (entry == null)
                {
                    log.Log(MessageType.Error, _lastResultMsg);
                    return false;
                }
                PinaCharacterisation pina = feedstock.PinaAnalysis;
                Dictionary<string, double> inputs = new Dictionary<string, double>();
                // Normal paraffins make up the rest to 100: 30 iso-paraffins, 25 naphthenes and 10
                // aromatics give 35.
                inputs["NPARAFFINS"] = 100.0 - pina.PinaIsoParaffins - pina.PinaNaphthenics - pina.PinaAromatics;
                inputs["ISOPARAFFINS"] = pina.PinaIsoParaffins;
                inputs["NAPHTHENES"] = pina.PinaNaphthenics;
                inputs["AROMATICS"] = pina.PinaAromatics;
                inputs["DENSITY"] = pina.Density;
                inputs["IBP"] = pina.AstmInitBP;
                inputs["BP50"] = pina.Astm50BP;
                inputs["FBP"] = pina.AstmFinalBP;
                Dictionary<string, double[]> composition = new Dictionary<string, double[]>();
                // Each valid component of the simulator's list gets a zeroed slot; after the call
                // the fractions are read back from these same arrays.
                foreach (ComponentEntry component in ComponentList.SpyroList.Components)
                {
                    if (component.IsValid())
                    {
                        composition[component.Component] = new double[] { 0.0, component.CarbonAtoms, component.HydrogenAtoms };
                    }
                }
                StringBuilder message = new StringBuilder();
                // The outputs dictionary is discarded; the code and message become LastResultCode
                // and LastResultMsg whether or not the call succeeds.
                _lastResultCode = entry(PinaTask, SpyroLicenceName, SpyroVersion, SpyroIsDouble, inputs, composition, new Dictionary<string, double>(), message);
                _lastResultMsg = message.ToString();
                // On failure the full analysis is not touched.
                if (_lastResultCode != 0)
                {
                    log.Log(MessageType.Error, String.Format(CultureInfo.CurrentCulture, "PINA conversion of {0} failed: {1} ({2})", feedstock.Name, _lastResultMsg, _lastResultCode));
                    return false;
                }
                FullCharacterisation analysis = feedstock.FullAnalysis;
                // Cleared first so components missing from the returned list keep no old
                // fractions, then normalised to 100 without removing ignored components.
                analysis.Clear();
                foreach (KeyValuePair<string, double[]> component in composition)
                {
                    analysis.SetFraction(component.Key, component.Value[0]);
                }
                analysis.Normalise(false);
                // With convert false, as DoSimulation calls it, the feedstock stays a PINA
                // feedstock and only its full analysis changes.
                if (convert)
                {
                    feedstock.CharacterisationType = CharacterisationType.Full;
                }
                log.Log(MessageType.Information, String.Format(CultureInfo.CurrentCulture, "PINA conversion of {0}: {1}", feedstock.Name, _lastResultMsg));
                return true;
            }

            #endregion

            #region Simulator

            /// <summary>
            /// The simulator entry point: the class named by the DLL's file name in the simulator namespace, from
            /// the loaded assemblies or else from the DLL itself, and its method named by the entry name
            /// </summary>
            /// <returns>the entry, or null with LastResultMsg and LastResultCode set</returns>
            private static SimulatorEntry FindEntry()
            {
                // Set first so every null return below carries NoSimulatorCode.
                _lastResultCode = NoSimulatorCode;
                string dllName = SpyroSourceDllName;
                string entryName = SpyroEntryName;
                if (String.IsNullOrEmpty(dllName) || String.IsNullOrEmpty(entryName))
                {
                    _lastResultMsg = "The simulator DLL or its entry name is not set";
                    return null;
                }
                // The class is named by the DLL's file name: "FurnaceSimulator.dll" gives
                // BelneLia.Ethylene.Simulator.FurnaceSimulator, matched ignoring case.
                string typeName = SimulatorNamespace + "." + Path.GetFileNameWithoutExtension(dllName);
                Type type = null;
                // An assembly that is already loaded wins over the file, and the first one holding
                // the type is used.
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName, false, true);
                    if (type != null)
                    {
                        break;
                    }
                }
                // The DLL is loaded only when no loaded assembly has the type and the file exists;
                // only a BadImageFormatException is turned into a message here.
                if (type == null && File.Exists(dllName))
                {
                    try
                    {
                        type = Assembly.LoadFrom(dllName).GetType(typeName, false, true);
                    }
                    catch (BadImageFormatException e)
                    {
                        _lastResultMsg = String.Format(CultureInfo.CurrentCulture, "Cannot load simulator {0}: {1}", dllName, e.Message);
                        return null;
                    }
                }
                if (type == null)
                {
                    _lastResultMsg = String.Format(CultureInfo.CurrentCulture, "No simulator {0} found", dllName);
                    return null;
                }
                // The method must be public and static; its name is matched ignoring case.
                MethodInfo method = type.GetMethod(entryName, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                // With throwOnBindFailure false, a method whose signature does not fit
                // SimulatorEntry gives null instead of an exception.
                SimulatorEntry entry = method == null ? null : Delegate.CreateDelegate(typeof(SimulatorEntry), method, false) as SimulatorEntry;
                if (entry == null)
                {
                    _lastResultMsg = String.Format(CultureInfo.CurrentCulture, "Simulator {0} has no entry {1} of the expected form", dllName, entryName);
                    return null;
                }
                // Success clears the code and message, which the callers later overwrite with
                // their own results.
                _lastResultCode = 0;
                _lastResultMsg = string.Empty;
                return entry;
            }

            #endregion
        }
    }
}
