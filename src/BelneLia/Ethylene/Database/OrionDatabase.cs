using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using Npgsql;

namespace BelneLia.Ethylene.Database
{
    /// <summary>
    /// The PostgreSQL database of the configuration: global information, feedstock types, furnace
    /// types with their simulation cases and regression sets, simulation results, regressions and
    /// furnace banks. Each object is kept as the XML of its own write method (see Schema.sql).
    /// </summary>
    public class OrionDatabase
    {
        #region Constants

        /// <summary>
        /// Name of the connection string in the program's configuration file.
        /// </summary>
        public const string ConnectionStringName = "OrionDB";

        /// <summary>
        /// File of the table definitions, shipped beside the program.
        /// </summary>
        private const string SchemaFileName = "Schema.sql";

        #endregion

        #region Fields

        private NpgsqlConnection _connection;

        #endregion

        #region Properties

        /// <summary>
        /// True while the connection to the server is open.
        /// </summary>
        public bool IsConnected
        {
            get { return _connection != null && _connection.State == ConnectionState.Open; }
        }

        /// <summary>
        /// The log that database work reports to (the program's log).
        /// </summary>
        public IMessage Log
        {
            get { return DBSupport.Log; }
        }

        #endregion

        #region Connection

        /// <summary>
        /// Connects with the "OrionDB" connection string of the program's configuration file.
        /// </summary>
        /// <returns>True when connected.</returns>
        public bool Connect()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(OrionDatabase).Assembly.Location);
            ConnectionStringSettings setting = config.ConnectionStrings.ConnectionStrings[ConnectionStringName];
            if (setting == null)
            {
                DBSupport.AddErrorMsg(string.Format(CultureInfo.CurrentCulture,
                    "No connection string \"{0}\" in {1}.", ConnectionStringName, config.FilePath));
                return false;
            }
            return Connect(setting.ConnectionString);
        }

        /// <summary>
        /// Connects with the connection string and creates the tables that are absent. Without a
        /// server the database stays unconnected and the failure is logged.
        /// </summary>
        /// <returns>True when connected.</returns>
        public bool Connect(string connectionString)
        {
            Close();
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            try
            {
                connection.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(ReadSchema(), connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex) when (ex is DbException || ex is SocketException || ex is TimeoutException || ex is IOException)
            {
                connection.Dispose();
                DBSupport.AddErrorMsg(string.Format(CultureInfo.CurrentCulture,
                    "Could not connect to the database ({0}): {1}", connection.Host, ex.Message));
                return false;
            }
            _connection = connection;
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture,
                "Connected to database {0} on {1}.", connection.Database, connection.Host));
            return true;
        }

        /// <summary>
        /// Closes the connection, if open.
        /// </summary>
        public void Close()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        private static string ReadSchema()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFileName));
        }

        #endregion

        #region Global information

        /// <summary>
        /// The value stored under the key, or null when there is none.
        /// </summary>
        public string GetGlobalInfo(string key)
        {
            return Scalar<string>("SELECT value FROM global_info WHERE key = @key", "key", key);
        }

        /// <summary>
        /// Stores the value under the key, replacing any earlier value.
        /// </summary>
        public void SetGlobalInfo(string key, string value)
        {
            Execute("INSERT INTO global_info (key, value) VALUES (@key, @value) " +
                    "ON CONFLICT (key) DO UPDATE SET value = EXCLUDED.value",
                "key", key, "value", value);
        }

        #endregion

        #region Furnace types and regression sets

        /// <summary>
        /// Names of the stored furnace types, in name order.
        /// </summary>
        public List<string> GetFurnaceTypeNames()
        {
            return Column<string>("SELECT name FROM furnace_type ORDER BY name");
        }

        /// <summary>
        /// Id of the stored furnace type of that name, or null.
        /// </summary>
        public int? GetFurnaceTypeIdFromName(string name)
        {
            return Scalar<int?>("SELECT id FROM furnace_type WHERE name = @name", "name", name);
        }

        /// <summary>
        /// Names of the stored regression sets of the furnace type, in name order.
        /// </summary>
        public List<string> GetRegressionSetNames(int furnaceTypeId)
        {
            return Column<string>("SELECT name FROM regression_set WHERE furnace_type_id = @ft ORDER BY name",
                "ft", furnaceTypeId);
        }

        /// <summary>
        /// Id of the furnace type's regression set of that name, or null.
        /// </summary>
        public int? GetRegressionSetIdFromName(int furnaceTypeId, string name)
        {
            return Scalar<int?>("SELECT id FROM regression_set WHERE furnace_type_id = @ft AND name = @name",
                "ft", furnaceTypeId, "name", name);
        }

        /// <summary>
        /// True when a regression has been imported for the set.
        /// </summary>
        public bool RegressionSetHasRegressions(int? regressionSetId)
        {
            return regressionSetId.HasValue &&
                Scalar<int?>("SELECT 1 FROM regression WHERE regression_set_id = @id", "id", regressionSetId.Value).HasValue;
        }

        /// <summary>
        /// State of the set's regression: none yet, older than the set's weights, older than its
        /// simulation results, or current. An unknown id gives IndexError.
        /// </summary>
        public RegressionSetStatus GetRegressionSetStatus(int regressionSetId)
        {
            const string sql =
                "SELECT rs.updated, r.regressed, sr.imported FROM regression_set rs " +
                "LEFT JOIN regression r ON r.regression_set_id = rs.id " +
                "LEFT JOIN simulation_case sc ON sc.furnace_type_id = rs.furnace_type_id AND sc.name = rs.simulation_case " +
                "LEFT JOIN simulation_result sr ON sr.simulation_case_id = sc.id " +
                "WHERE rs.id = @id";
            using (NpgsqlCommand cmd = Command(sql, "id", regressionSetId))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                if (!reader.Read())
                {
                    return RegressionSetStatus.IndexError;
                }
                if (reader.IsDBNull(1))
                {
                    return RegressionSetStatus.NoRegressions;
                }
                DateTime regressed = reader.GetDateTime(1);
                if (!reader.IsDBNull(2) && reader.GetDateTime(2) > regressed)
                {
                    return RegressionSetStatus.SimulationsOutOfDate;
                }
                if (reader.GetDateTime(0) > regressed)
                {
                    return RegressionSetStatus.RegressionOutOfDate;
                }
                return RegressionSetStatus.Regressed;
            }
        }

        #endregion

        #region Regressions

        /// <summary>
        /// The set's regression read into a correlation set over the standard furnace inputs and
        /// outputs, or null when the set has no regression.
        /// </summary>
        public CorrelationFormulaSet GetCorrelationSet(int regressionSetId)
        {
            string xml = GetRegressionXml(regressionSetId);
            if (xml == null)
            {
                return null;
            }
            CorrelationFormulaSet set = new CorrelationFormulaSet(FurnaceSupport.StandardFurnaceInputs, FurnaceSupport.StandardFurnaceOutputs);
            set.ReadRegressionSet(xml, false);
            return set;
        }

        /// <summary>
        /// The set's regression document, or null when the set has no regression.
        /// </summary>
        public XmlDocument GetCorrelationXmlDocument(int regressionSetId)
        {
            string xml = GetRegressionXml(regressionSetId);
            if (xml == null)
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// The set's regression document as a UTF-8 stream (empty when the set has no regression).
        /// </summary>
        public Stream ExportRegression(int regressionSetId)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(GetRegressionXml(regressionSetId) ?? String.Empty));
        }

        /// <summary>
        /// Writes the set's regression document to the file, naming in it the furnace type, the
        /// regression set and, when given, the unit of the control function.
        /// </summary>
        public void ExportRegression(int regressionSetId, string furnaceTypeName, string regressionSetName, string unitName, string fileName)
        {
            XDocument doc = XDocument.Parse(GetRegressionXml(regressionSetId));
            doc.Root.SetAttributeValue("furnaceType", furnaceTypeName);
            doc.Root.SetAttributeValue("regressionSet", regressionSetName);
            if (unitName != null)
            {
                doc.Root.SetAttributeValue("unit", unitName);
            }
            doc.Save(fileName);
        }

        /// <summary>
        /// Imports each regression file into the set it names.
        /// </summary>
        /// <returns>False when a file could not be read or names no stored regression set.</returns>
        public bool ImportRegression(List<string> fileNames)
        {
            bool ok = true;
            foreach (string fileName in fileNames)
            {
                DBProgressDialog.IncrementProgressDialog(Path.GetFileName(fileName));
                if (!File.Exists(fileName))
                {
                    DBSupport.AddErrorMsg(string.Format(CultureInfo.CurrentCulture, "Regression file {0} not found.", fileName));
                    ok = false;
                    continue;
                }
                XPathNavigator navigator;
                try
                {
                    navigator = new XPathDocument(fileName).CreateNavigator();
                }
                catch (XmlException ex)
                {
                    DBSupport.AddErrorMsg(string.Format(CultureInfo.CurrentCulture, "Regression file {0}: {1}", fileName, ex.Message));
                    ok = false;
                    continue;
                }
                ok &= StoreRegression(navigator);
            }
            return ok;
        }

        /// <summary>
        /// Imports the regression document into the set it names, replacing the set's earlier one.
        /// </summary>
        public void ImportRegression(XPathNavigator navigator)
        {
            StoreRegression(navigator);
        }

        /// <summary>
        /// The simulated runs the set's regression used: rows are the inputs then the outputs, one
        /// column per run. <paramref name="simulations"/> receives each run's furnace type, feedstock
        /// type, feedstock and run index. A feed component the run lacks is 0 wt%, any other value
        /// it lacks NaN.
        /// </summary>
        public double[,] ReadSimulationData(int regressionSetId, List<string> inputs, List<string> outputs, List<FurnaceSimulationInfo> simulations)
        {
            XPathNavigator root = ReadSimulationXml(regressionSetId);
            if (root == null)
            {
                return new double[inputs.Count + outputs.Count, 0];
            }
            string furnaceType = root.SelectSingleNode("/regression/@furnaceType")?.Value ?? String.Empty;
            XPathNodeIterator runs = root.Select("/regression/simulations/run");
            List<XPathNavigator> runList = new List<XPathNavigator>();
            while (runs.MoveNext())
            {
                runList.Add(runs.Current.Clone());
            }
            double[,] data = new double[inputs.Count + outputs.Count, runList.Count];
            for (int i = 0; i < runList.Count; i++)
            {
                XPathNavigator run = runList[i];
                simulations.Add(new FurnaceSimulationInfo(furnaceType, run.GetAttribute("feedstockType", String.Empty),
                    run.GetAttribute("feedstock", String.Empty), run.GetAttribute("index", String.Empty)));
                for (int j = 0; j < inputs.Count; j++)
                {
                    data[j, i] = RunValue(run, "in", inputs[j]);
                }
                for (int j = 0; j < outputs.Count; j++)
                {
                    data[inputs.Count + j, i] = RunValue(run, "out", outputs[j]);
                }
            }
            return data;
        }

        /// <summary>
        /// The set's regression document, whose simulations element holds the runs it used; null
        /// when the set has no regression.
        /// </summary>
        public XPathNavigator ReadSimulationXml(int regressionSetId)
        {
            string xml = GetRegressionXml(regressionSetId);
            if (xml == null)
            {
                return null;
            }
            using (StringReader reader = new StringReader(xml))
            {
                return new XPathDocument(reader).CreateNavigator();
            }
        }

        private static double RunValue(XPathNavigator run, string element, string name)
        {
            foreach (XPathNavigator value in run.SelectChildren(element, String.Empty))
            {
                if (value.GetAttribute("name", String.Empty) == name)
                {
                    return double.Parse(value.GetAttribute("value", String.Empty), CultureInfo.InvariantCulture);
                }
            }
            return element == "in" && ComponentList.SpyroList.GetComponentByName(name) != null ? 0.0 : double.NaN;
        }

        private string GetRegressionXml(int regressionSetId)
        {
            return Scalar<string>("SELECT xml FROM regression WHERE regression_set_id = @id", "id", regressionSetId);
        }

        /// <summary>
        /// Stores a regression document under the set named by its furnaceType and regressionSet
        /// attributes, and gives it to that set in memory.
        /// </summary>
        private bool StoreRegression(XPathNavigator navigator)
        {
            XPathNavigator root = navigator.Clone();
            root.MoveToRoot();
            XPathNavigator regression = root.SelectSingleNode("/regression");
            if (regression == null)
            {
                DBSupport.AddErrorMsg("The document is not a regression.");
                return false;
            }
            string furnaceTypeName = regression.GetAttribute("furnaceType", String.Empty);
            string regressionSetName = regression.GetAttribute("regressionSet", String.Empty);
            int? furnaceTypeId = GetFurnaceTypeIdFromName(furnaceTypeName);
            int? regressionSetId = furnaceTypeId.HasValue ? GetRegressionSetIdFromName(furnaceTypeId.Value, regressionSetName) : null;
            if (!regressionSetId.HasValue)
            {
                DBSupport.AddErrorMsg(string.Format(CultureInfo.CurrentCulture,
                    "Regression set {0} of furnace type {1} is not in the database.", regressionSetName, furnaceTypeName));
                return false;
            }
            string xml = regression.OuterXml;
            XPathNavigator normalisation = regression.SelectSingleNode("normalisation");
            using (NpgsqlTransaction transaction = _connection.BeginTransaction())
            {
                Execute("INSERT INTO regression (regression_set_id, xml, normalisation_xml, regressed) VALUES (@id, @xml, @norm, now()) " +
                        "ON CONFLICT (regression_set_id) DO UPDATE SET xml = EXCLUDED.xml, " +
                        "normalisation_xml = EXCLUDED.normalisation_xml, regressed = EXCLUDED.regressed",
                    "id", regressionSetId.Value, "xml", xml, "norm", normalisation == null ? null : normalisation.OuterXml);
                Execute("UPDATE regression_set SET status = @status WHERE id = @id",
                    "status", RegressionSetStatus.Regressed.ToString(), "id", regressionSetId.Value);
                transaction.Commit();
            }
            FurnaceType furnaceType = ECSupport.GetFurnaceTypeByName(furnaceTypeName);
            RegressionDataSet regressionSet = furnaceType == null ? null : furnaceType.GetRegressionSetByName(regressionSetName);
            if (regressionSet != null)
            {
                regressionSet.CorrelationsXml = xml;
                regressionSet.Status = RegressionSetStatus.Regressed;
            }
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture,
                "Imported the regression of {0} / {1}.", furnaceTypeName, regressionSetName));
            return true;
        }

        #endregion

        #region Simulation results

        /// <summary>
        /// Stores the simulation results the case holds under the case of its furnace type (which the
        /// caller has uploaded), replacing earlier results of that case.
        /// </summary>
        public void ImportSimulation(SimulationCase simulationCase)
        {
            int? furnaceTypeId = GetFurnaceTypeIdFromName(simulationCase.FurnaceType.Name);
            int? caseId = furnaceTypeId.HasValue ? GetSimulationCaseId(furnaceTypeId.Value, simulationCase.Name) : null;
            if (!caseId.HasValue)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                    "Simulation case {0} of furnace type {1} is not in the database.", simulationCase.Name, simulationCase.FurnaceType.Name));
            }
            StringBuilder sb = new StringBuilder();
            // No declaration: the text is later read back as UTF-8 bytes.
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                simulationCase.WriteSimulationResultsToXml(writer);
            }
            Execute("INSERT INTO simulation_result (simulation_case_id, xml, imported) VALUES (@id, @xml, now()) " +
                    "ON CONFLICT (simulation_case_id) DO UPDATE SET xml = EXCLUDED.xml, imported = EXCLUDED.imported",
                "id", caseId.Value, "xml", sb.ToString());
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture,
                "Stored the simulation results of {0} / {1}.", simulationCase.FurnaceType.Name, simulationCase.Name));
        }

        /// <summary>
        /// The stored simulation results of the furnace type's case, or null.
        /// </summary>
        internal string GetSimulationResultsXml(string furnaceTypeName, string simulationCaseName)
        {
            return Scalar<string>(
                "SELECT sr.xml FROM simulation_result sr JOIN simulation_case sc ON sc.id = sr.simulation_case_id " +
                "JOIN furnace_type ft ON ft.id = sc.furnace_type_id WHERE ft.name = @ft AND sc.name = @case",
                "ft", furnaceTypeName, "case", simulationCaseName);
        }

        private int? GetSimulationCaseId(int furnaceTypeId, string name)
        {
            return Scalar<int?>("SELECT id FROM simulation_case WHERE furnace_type_id = @ft AND name = @name",
                "ft", furnaceTypeId, "name", name);
        }

        #endregion

        #region Rows for OrionUIDatabase

        /// <summary>
        /// Stores a feedstock type's XML in the row of the id (renaming it), or under its name when
        /// no row has the id, and returns its id.
        /// </summary>
        internal int SaveFeedstockType(int id, string name, string description, string xml)
        {
            return Scalar<int?>("UPDATE feedstock_type SET name = @name, description = @description, xml = @xml, updated = now() " +
                    "WHERE id = @id RETURNING id", "id", id, "name", name, "description", description, "xml", xml) ??
                Scalar<int?>("INSERT INTO feedstock_type (name, description, xml, updated) VALUES (@name, @description, @xml, now()) " +
                    "ON CONFLICT (name) DO UPDATE SET description = EXCLUDED.description, xml = EXCLUDED.xml, updated = EXCLUDED.updated RETURNING id",
                "name", name, "description", description, "xml", xml).Value;
        }

        /// <summary>
        /// Removes the stored feedstock types whose ids are not in the list.
        /// </summary>
        internal void DeleteOtherFeedstockTypes(List<int> keep)
        {
            Execute("DELETE FROM feedstock_type WHERE NOT (id = ANY(@ids))", "ids", keep.ToArray());
        }

        /// <summary>
        /// Makes the stored furnace types of the ids those that process the feedstock type.
        /// </summary>
        internal void SaveFeedstockTypeAllocations(int feedstockTypeId, int[] furnaceTypeIds)
        {
            Execute("DELETE FROM allocation WHERE feedstock_type_id = @fs", "fs", feedstockTypeId);
            Execute("INSERT INTO allocation (feedstock_type_id, furnace_type_id) SELECT @fs, id FROM furnace_type WHERE id = ANY(@ids)",
                "fs", feedstockTypeId, "ids", furnaceTypeIds);
        }

        /// <summary>
        /// Makes the stored feedstock types of the ids those that the furnace type processes.
        /// </summary>
        internal void SaveFurnaceTypeAllocations(int furnaceTypeId, int[] feedstockTypeIds)
        {
            Execute("DELETE FROM allocation WHERE furnace_type_id = @ft", "ft", furnaceTypeId);
            Execute("INSERT INTO allocation (feedstock_type_id, furnace_type_id) SELECT id, @ft FROM feedstock_type WHERE id = ANY(@ids)",
                "ft", furnaceTypeId, "ids", feedstockTypeIds);
        }

        /// <summary>
        /// Every stored allocation: feedstock type id, furnace type id.
        /// </summary>
        internal List<KeyValuePair<int, int>> GetAllocations()
        {
            return Pairs<int>("SELECT feedstock_type_id, furnace_type_id FROM allocation ORDER BY feedstock_type_id, furnace_type_id");
        }

        /// <summary>
        /// Every stored feedstock type: id, XML, in name order.
        /// </summary>
        internal List<KeyValuePair<int, string>> GetFeedstockTypes()
        {
            return Pairs<string>("SELECT id, xml FROM feedstock_type ORDER BY name");
        }

        /// <summary>
        /// The XML of every stored furnace bank, in name order.
        /// </summary>
        internal List<string> GetFurnaceBankXml()
        {
            return Column<string>("SELECT xml FROM furnace_bank ORDER BY name");
        }

        /// <summary>
        /// Stores a furnace bank's XML with its lookup columns, replacing a stored bank of that name.
        /// </summary>
        internal void SaveFurnaceBank(string name, string description, string xml)
        {
            Execute("INSERT INTO furnace_bank (name, description, xml, updated) VALUES (@name, @description, @xml, now()) " +
                    "ON CONFLICT (name) DO UPDATE SET description = EXCLUDED.description, xml = EXCLUDED.xml, updated = EXCLUDED.updated",
                "name", name, "description", description, "xml", xml);
        }

        /// <summary>
        /// Removes the stored furnace banks whose names are not in the list.
        /// </summary>
        internal void DeleteOtherFurnaceBanks(List<string> keep)
        {
            Execute("DELETE FROM furnace_bank WHERE NOT (name = ANY(@names))", "names", keep.ToArray());
        }

        /// <summary>
        /// Stores a furnace type (its XML without cases and sets) in the row of the id (renaming
        /// it), or under its name when no row has the id, and returns its id.
        /// </summary>
        internal int SaveFurnaceType(int id, string name, string description, int spyroId, string xml)
        {
            return Scalar<int?>("UPDATE furnace_type SET name = @name, description = @description, spyro_id = @spyro, xml = @xml, " +
                    "updated = now() WHERE id = @id RETURNING id",
                    "id", id, "name", name, "description", description, "spyro", spyroId, "xml", xml) ?? Scalar<int?>(
                "INSERT INTO furnace_type (name, description, spyro_id, xml, updated) VALUES (@name, @description, @spyro, @xml, now()) " +
                "ON CONFLICT (name) DO UPDATE SET description = EXCLUDED.description, spyro_id = EXCLUDED.spyro_id, " +
                "xml = EXCLUDED.xml, updated = EXCLUDED.updated RETURNING id",
                "name", name, "description", description, "spyro", spyroId, "xml", xml).Value;
        }

        /// <summary>
        /// Makes the furnace type's stored simulation cases those given (name, XML): cases of the
        /// same name keep their id and results, others are added or removed.
        /// </summary>
        internal void SaveSimulationCases(int furnaceTypeId, IList<KeyValuePair<string, string>> cases)
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, string> simulationCase in cases)
            {
                names.Add(simulationCase.Key);
                Execute("INSERT INTO simulation_case (furnace_type_id, name, xml) VALUES (@ft, @name, @xml) " +
                        "ON CONFLICT (furnace_type_id, name) DO UPDATE SET xml = EXCLUDED.xml",
                    "ft", furnaceTypeId, "name", simulationCase.Key, "xml", simulationCase.Value);
            }
            Execute("DELETE FROM simulation_case WHERE furnace_type_id = @ft AND NOT (name = ANY(@names))",
                "ft", furnaceTypeId, "names", names.ToArray());
        }

        /// <summary>
        /// Stores a regression set's XML (weights and screening) with its lookup columns and returns
        /// its id. Its update time moves only when the XML changed.
        /// </summary>
        internal int SaveRegressionSet(int furnaceTypeId, string name, string description, string simulationCase, string status, string xml)
        {
            return Scalar<int?>(
                "INSERT INTO regression_set (furnace_type_id, name, description, simulation_case, status, weights_xml, updated) " +
                "VALUES (@ft, @name, @description, @case, @status, @xml, now()) " +
                "ON CONFLICT (furnace_type_id, name) DO UPDATE SET description = EXCLUDED.description, " +
                "simulation_case = EXCLUDED.simulation_case, status = EXCLUDED.status, weights_xml = EXCLUDED.weights_xml, " +
                "updated = CASE WHEN regression_set.weights_xml IS DISTINCT FROM EXCLUDED.weights_xml " +
                "OR regression_set.simulation_case IS DISTINCT FROM EXCLUDED.simulation_case THEN now() ELSE regression_set.updated END " +
                "RETURNING id",
                "ft", furnaceTypeId, "name", name, "description", description, "case", simulationCase,
                "status", status, "xml", xml).Value;
        }

        /// <summary>
        /// Removes the furnace type's stored regression sets whose names are not in the list, with
        /// their regressions.
        /// </summary>
        internal void DeleteOtherRegressionSets(int furnaceTypeId, List<string> keep)
        {
            Execute("DELETE FROM regression_set WHERE furnace_type_id = @ft AND NOT (name = ANY(@names))",
                "ft", furnaceTypeId, "names", keep.ToArray());
        }

        /// <summary>
        /// Removes the stored furnace types whose ids are not in the list, with their cases, results
        /// and regression sets.
        /// </summary>
        internal void DeleteOtherFurnaceTypes(List<int> keep)
        {
            Execute("DELETE FROM furnace_type WHERE NOT (id = ANY(@ids))", "ids", keep.ToArray());
        }

        /// <summary>
        /// Every stored furnace type: id, XML (without cases and sets), in name order.
        /// </summary>
        internal List<KeyValuePair<int, string>> GetFurnaceTypes()
        {
            return Pairs<string>("SELECT id, xml FROM furnace_type ORDER BY name");
        }

        /// <summary>
        /// The furnace type's stored simulation cases: id, XML, in id order.
        /// </summary>
        internal List<KeyValuePair<int, string>> GetSimulationCases(int furnaceTypeId)
        {
            return Pairs<string>("SELECT id, xml FROM simulation_case WHERE furnace_type_id = @ft ORDER BY id", "ft", furnaceTypeId);
        }

        /// <summary>
        /// The furnace type's stored regression sets: id, XML, in id order.
        /// </summary>
        internal List<KeyValuePair<int, string>> GetRegressionSets(int furnaceTypeId)
        {
            return Pairs<string>("SELECT id, weights_xml FROM regression_set WHERE furnace_type_id = @ft ORDER BY id", "ft", furnaceTypeId);
        }

        /// <summary>
        /// Runs the work in one transaction: all of it is stored, or none.
        /// </summary>
        internal void InTransaction(Action work)
        {
            using (NpgsqlTransaction transaction = _connection.BeginTransaction())
            {
                work();
                transaction.Commit();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// A command on the connection with its parameters given as name, value pairs.
        /// </summary>
        private NpgsqlCommand Command(string sql, params object[] parameters)
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("The database is not connected.");
            }
            NpgsqlCommand cmd = new NpgsqlCommand(sql, _connection);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }
            return cmd;
        }

        private void Execute(string sql, params object[] parameters)
        {
            using (NpgsqlCommand cmd = Command(sql, parameters))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private T Scalar<T>(string sql, params object[] parameters)
        {
            using (NpgsqlCommand cmd = Command(sql, parameters))
            {
                object value = cmd.ExecuteScalar();
                return value == null || value is DBNull ? default(T) : (T)value;
            }
        }

        private List<T> Column<T>(string sql, params object[] parameters)
        {
            List<T> values = new List<T>();
            using (NpgsqlCommand cmd = Command(sql, parameters))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    values.Add((T)reader.GetValue(0));
                }
            }
            return values;
        }

        private List<KeyValuePair<int, T>> Pairs<T>(string sql, params object[] parameters)
        {
            List<KeyValuePair<int, T>> values = new List<KeyValuePair<int, T>>();
            using (NpgsqlCommand cmd = Command(sql, parameters))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    values.Add(new KeyValuePair<int, T>(reader.GetInt32(0), reader.GetFieldValue<T>(1)));
                }
            }
            return values;
        }

        #endregion
    }
}
