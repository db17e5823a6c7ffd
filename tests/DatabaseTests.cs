/*
 * Runs the configuration's database layer against the PostgreSQL server from the program's
 * configuration: types built in memory are uploaded, then downloaded again through a fresh
 * connection or into an emptied list, and compared by their XML, names and DBSeq ids. Tests that
 * upload or delete every type run in a schema of their own, made and dropped by InOwnSchema, so
 * they see an empty database and remove no other test's rows. The rest share the configured schema
 * and keep apart by random suffixes on their names. All of them work through the static ECSupport
 * type lists, which uploads read and downloads refill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Database;
using BelneLia.Ethylene.Furnace;
using Npgsql;
using Xunit;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// The database layer against the PostgreSQL server named in the program's App.config ("OrionDB").
    /// </summary>
    public class DatabaseTests : SharedStateTest
    {
        /// <summary>
        /// Eight hex digits of a new Guid: format "N" gives 32 digits with no hyphens, and the
        /// first 8 are kept. Suffixed to names, they keep rows from earlier runs on the shared
        /// database from clashing.
        /// </summary>
        private static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Fails the test with a clear message when Connect returns false, instead of letting a
        /// later call fail on an unconnected database.
        /// </summary>
        private static OrionDatabase Connected()
        {
            OrionDatabase db = new OrionDatabase();
            Assert.True(db.Connect(), "the test database is not reachable");
            return db;
        }

        /// <summary>
        /// Reads the connection string from the configuration file of the assembly that holds
        /// OrionDatabase, not the test runner's, under the name OrionDatabase itself uses. The
        /// tests that open their own NpgsqlConnection reach the same server this way.
        /// </summary>
        private static string ConfiguredConnectionString()
        {
            return System.Configuration.ConfigurationManager
                .OpenExeConfiguration(typeof(OrionDatabase).Assembly.Location)
                .ConnectionStrings.ConnectionStrings[OrionDatabase.ConnectionStringName].ConnectionString;
        }

        /// <summary>
        /// Connected to a schema of its own, so that an upload of all types removes no other test's rows.
        /// </summary>
        private static OrionDatabase ConnectedToOwnSchema(string schema)
        {
            // The schema is made on a connection of its own, which is disposed before
            // OrionDatabase connects, so the schema already exists when the search path points at
            // it.
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfiguredConnectionString()))
            using (NpgsqlCommand create = new NpgsqlCommand("CREATE SCHEMA " + schema, connection))
            {
                connection.Open();
                create.ExecuteNonQuery();
            }
            OrionDatabase db = new OrionDatabase();
            // With SearchPath set to the new schema, unqualified table names resolve there, so
            // this OrionDatabase reads and writes only that schema.
            Assert.True(db.Connect(new NpgsqlConnectionStringBuilder(ConfiguredConnectionString()) { SearchPath = schema }.ConnectionString));
            return db;
        }

        /// <summary>
        /// Each OrionUIDatabase here is bound to the OrionDatabase passed in, so uploads and
        /// downloads in one test go through that connection and schema.
        /// </summary>
        private static OrionUIDatabase UI(OrionDatabase db)
        {
            OrionUIDatabase ui = new OrionUIDatabase();
            ui.Connect(db);
            return ui;
        }

        /// <summary>
        /// Collects whatever the given writer method emits into a string, so objects can be
        /// compared by their XML. The writer is disposed before ToString, which flushes everything
        /// it buffered into the builder.
        /// </summary>
        private static string Xml(Action<XmlWriter> write)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                write(writer);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A feedstock type with one feedstock and a furnace type processing it, with a case and a
        /// weighted regression set, in the ECSupport lists.
        /// </summary>
        private static FurnaceType MakeTypes(out FeedstockType feedstockType)
        {
            // One suffix serves both type names, the feedstock and the case, so a test's objects
            // are told apart from other runs' rows.
            string id = NewId();
            feedstockType = new FeedstockType("DbNaphtha " + id);
            feedstockType.Description = "light naphtha";
            SRFeedstock feedstock = new SRFeedstock();
            feedstock.Name = "N1 " + id;
            feedstock.PinaAnalysis.SetComposition(30, 30, 25, 15);
            feedstock.PinaAnalysis.Density = 0.72;
            feedstockType.AddFeedstock(feedstock);
            // The feedstock type goes into ECSupport.FeedstockTypeList here, and the furnace type
            // into FurnaceTypeList a few lines on, because the upload-all calls and the lookups
            // after a download work on those lists.
            ECSupport.FeedstockTypeList.Add(feedstockType);

            FurnaceType furnaceType = new FurnaceType();
            furnaceType.Name = "DbF1 " + id;
            furnaceType.Description = "cracker";
            furnaceType.NumberOfCoils = 4;
            furnaceType.AddFeedstockType(feedstockType);
            ECSupport.FurnaceTypeList.Add(furnaceType);
            SimulationCase simulationCase = furnaceType.NewSimulationCase();
            simulationCase.Name = "Case " + id;
            // The set is named "Base", and later tests find it by that name in the database and in
            // ECSupport.
            RegressionDataSet set = furnaceType.NewRegressionSet("Base");
            set.SimulationCase = simulationCase;
            // The numbers 1 and 2 are the weights RegressionStatusFollowsWeightsAndSimulations
            // changes to 1 and 5 to make the stored regression out of date.
            set.SetWeights(feedstockType.Name, feedstock.Name, 1, 2);
            return furnaceType;
        }

        [Fact]
        public void UploadedTypesComeBackAfterRestart()
        {
            FeedstockType feedstockType;
            FurnaceType furnaceType = MakeTypes(out feedstockType);
            OrionUIDatabase ui = UI(Connected());
            ui.UploadFeedstockType(feedstockType);
            ui.UploadFurnaceType(furnaceType);
            // The upload must give the furnace type a positive DBSeq. The bank name and the later
            // lookup by id both depend on it.
            Assert.True(furnaceType.DBSeq > 0);
            // Both XML texts are taken before the reload, so they show the objects as uploaded.
            // They are compared with the downloaded objects below.
            string feedstockXml = Xml(feedstockType.WriteToXml);
            string furnaceXml = Xml(furnaceType.WriteToXml);
            // Banks come from another part of the larger program: they are put in the table directly.
            string bankName = "DbBank " + furnaceType.DBSeq;
            // Uses a plain connection to the configured schema, the same one Connected uses, so
            // DownloadFurnaceBanks below finds the row.
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfiguredConnectionString()))
            using (NpgsqlCommand insert = new NpgsqlCommand("INSERT INTO furnace_bank (name, description, xml) VALUES (@name, 'd', @xml)", connection))
            {
                connection.Open();
                insert.Parameters.AddWithValue("name", bankName);
                // The bank's XML holds one feed header named "H1", the name the last assertion
                // looks for.
                insert.Parameters.AddWithValue("xml", "<furnaceBank name=\"" + bankName + "\" description=\"d\"><feedHeaders><feedHeader name=\"H1\" description=\"\"/></feedHeaders></furnaceBank>");
                insert.ExecuteNonQuery();
            }

            // A fresh connection and load, as the program's start and its tabs do.
            OrionUIDatabase loader = UI(Connected());
            // Refills the ECSupport lists from the database. The lookups below then return the
            // downloaded objects, not the ones MakeTypes built.
            loader.DownloadConfiguration();
            loader.DownloadFurnaceBanks();

            FeedstockType loadedFeedstockType = ECSupport.GetFeedstockTypeByName(feedstockType.Name);
            FurnaceType loadedFurnaceType = ECSupport.GetFurnaceTypeByDBSeq(furnaceType.DBSeq);
            // A different instance with the same XML shows the feedstock type was rebuilt from its
            // row, not left over in the list.
            Assert.NotSame(feedstockType, loadedFeedstockType);
            Assert.Equal(feedstockXml, Xml(loadedFeedstockType.WriteToXml));
            Assert.Equal(furnaceXml, Xml(loadedFurnaceType.WriteToXml));
            // The downloaded furnace type must point at the very feedstock type instance in the
            // list, so its link was resolved against the downloaded objects.
            Assert.Same(loadedFeedstockType, loadedFurnaceType.FeedstockTypes.Single());
            Assert.Equal("H1", ECSupport.FurnaceBankList.Single(b => b.Name == bankName).FeedHeaders.Single().Name);
        }

        /// <summary>
        /// Runs the test on an empty schema of its own, as on a database of its own, with empty type lists.
        /// </summary>
        private static void InOwnSchema(Action<OrionDatabase> test)
        {
            // A schema name made of "own_" and eight hex digits, such as "own_1a2b3c4d", is new
            // for each call, so parallel or repeated runs never share one.
            string schema = "own_" + NewId();
            OrionDatabase db = ConnectedToOwnSchema(schema);
            try
            {
                // Empty lists make the upload-all calls inside the test see only what the test
                // itself adds, just as the new schema has no rows.
                ECSupport.FeedstockTypeList.Clear();
                ECSupport.FurnaceTypeList.Clear();
                test(db);
            }
            finally
            {
                // Closing first releases this schema's connection before the drop. CASCADE then
                // removes the schema with every table in it, and the finally block does this even
                // when the test fails.
                db.Close();
                using (NpgsqlConnection connection = new NpgsqlConnection(ConfiguredConnectionString()))
                using (NpgsqlCommand drop = new NpgsqlCommand("DROP SCHEMA " + schema + " CASCADE", connection))
                {
                    connection.Open();
                    drop.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The furnace type as the Furnace Types tab exports it to a file and imports it again.
        /// </summary>
        private static FurnaceType ExportAndImport(FurnaceType furnaceType)
        {
            // Goes through a real file, as the tab does, rather than a string, so reading back
            // uses the same XmlReader path over a file.
            string file = Path.Combine(Path.GetTempPath(), NewId() + ".FurnaceType.Xml");
            using (XmlWriter writer = XmlWriter.Create(file))
            {
                furnaceType.WriteToXml(writer);
            }
            using (XmlReader reader = XmlReader.Create(file))
            {
                // The reader is disposed once ReadFromXml returns, so the temporary file is not
                // left open.
                return FurnaceType.ReadFromXml(reader);
            }
        }

        [Fact]
        public void UploadAllAfterADeleteAndARenameOntoTheDeletedNameLeavesTheProgramsTypes()
        {
            // The furnace type list holds MakeTypes' type at index 0 and "Spare-300" at index 1.
            // RemoveAt(1) below therefore drops the spare.
            InOwnSchema(db =>
            {
                FeedstockType feedstockType;
                FurnaceType furnaceType = MakeTypes(out feedstockType);
                FeedstockType deleted = new FeedstockType("Deleted");
                ECSupport.FeedstockTypeList.Add(deleted);
                ECSupport.FurnaceTypeList.Add(new FurnaceType() { Name = "Spare-300" });
                OrionUIDatabase ui = UI(db);
                ui.UploadFeedstockTypes();
                ui.UploadFurnaceTypes();
                // The ids are taken before the renames. The assertions below check that the
                // renamed objects kept the rows of the first upload.
                int[] ids = { feedstockType.DBSeq, furnaceType.DBSeq };

                ECSupport.FeedstockTypeList.Remove(deleted);
                ECSupport.FurnaceTypeList.RemoveAt(1);
                // Each kept type now takes the name of a type just removed from the list. The
                // second upload must both delete the old rows and rename the kept ones onto their
                // names.
                feedstockType.Name = "Deleted";
                furnaceType.Name = "Spare-300";
                ui.UploadFeedstockTypes();
                ui.UploadFurnaceTypes();

                ui.DownloadConfiguration();
                // The renamed types keep their rows, and so the furnace type its cases, results and sets.
                Assert.Equal(new[] { "Deleted" }, ECSupport.FeedstockTypeList.Select(t => t.Name).ToArray());
                FurnaceType loaded = ECSupport.FurnaceTypeList.Single();
                Assert.Equal("Spare-300", loaded.Name);
                // If the renamed types had been stored as new rows, their DBSeq values would
                // differ from the ones captured before the renames.
                Assert.Equal(ids, new[] { ECSupport.FeedstockTypeList[0].DBSeq, loaded.DBSeq });
                Assert.Equal("Base", loaded.RegressionSets.Single().Name);
            });
        }

        [Fact]
        public void ImportedFurnaceTypeTakesNoIdFromItsFileAndKeepsItsRegression()
        {
            // Captured in the first schema and used in the second, so the furnace type carries an
            // id from another database.
            FurnaceType exported = null;
            InOwnSchema(first =>
            {
                FeedstockType feedstockType;
                FurnaceType furnaceType = MakeTypes(out feedstockType);
                UI(first).UploadFurnaceTypes();
                string file = Path.Combine(Path.GetTempPath(), NewId() + ".regression.xml");
                // A regression file for the "Base" set, holding one run with output C2H4 = 28.1.
                // The second schema checks that this value reached the imported type's
                // correlations.
                File.WriteAllText(file, "<regression furnaceType=\"" + furnaceType.Name + "\" regressionSet=\"Base\"><correlations/>" +
                    "<simulations><run feedstockType=\"T\" feedstock=\"N1\" index=\"1\"><out name=\"C2H4\" value=\"28.1\"/></run></simulations></regression>");
                Assert.True(first.ImportRegression(new List<string> { file }));
                exported = furnaceType;
            });
            InOwnSchema(second =>
            {
                // Both schemas start with empty sequences, so the first furnace type uploaded here
                // gets the same DBSeq as the type exported from the first schema. The assertion
                // below checks this.
                FurnaceType stored = new FurnaceType() { Name = "F-X1" };
                ECSupport.FurnaceTypeList.Add(stored);
                ECSupport.FurnaceTypeList.Add(new FurnaceType() { Name = "F-X2" });
                OrionUIDatabase ui = UI(second);
                ui.UploadFurnaceTypes();
                // The file carries the first database's id, which is the second's F-X1.
                Assert.Equal(stored.DBSeq, exported.DBSeq);
                // The round trip through a file keeps the regression set's status, so the import
                // still counts as regressed before any upload.
                FurnaceType imported = ExportAndImport(exported);
                Assert.Equal(RegressionSetStatus.Regressed, imported.RegressionSets[0].Status);

                // The expected list holds three names. The import has to become a row of its own
                // rather than overwrite F-X1, whose DBSeq it carried.
                ui.UploadFurnaceTypes();
                ui.DownloadConfiguration();
                Assert.Equal(new[] { exported.Name, "F-X1", "F-X2" }, ECSupport.FurnaceTypeList.Select(t => t.Name).OrderBy(n => n).ToArray());
                Assert.Equal(stored.DBSeq, ECSupport.GetFurnaceTypeByName("F-X1").DBSeq);
                RegressionDataSet set = ECSupport.GetFurnaceTypeByName(exported.Name).RegressionSets.Single();
                Assert.Equal(RegressionSetStatus.Regressed, set.Status);
                Assert.Contains("28.1", set.CorrelationsXml);
                // The regression rows uploaded with the imported type must be stored under its new
                // set id in this schema.
                Assert.True(second.RegressionSetHasRegressions(set.DBSeq));
            });
        }

        [Fact]
        public void AllocationsStoredByEitherTabComeBack()
        {
            // Alpha is processed by naphtha, as MakeTypes set up. Beta and gas start with no
            // links.
            InOwnSchema(db =>
            {
                FeedstockType naphtha;
                FurnaceType alpha = MakeTypes(out naphtha);
                FurnaceType beta = new FurnaceType() { Name = "F-Beta" };
                ECSupport.FurnaceTypeList.Add(beta);
                FeedstockType gas = new FeedstockType("Gas");
                ECSupport.FeedstockTypeList.Add(gas);
                OrionUIDatabase ui = UI(db);
                ui.UploadFeedstockTypes();
                ui.UploadFurnaceTypes();

                // The Feedstock Types tab renames a type, moves its allocation and allocates another; only it uploads.
                naphtha.Name = "Naphtha Heavy";
                naphtha.RemoveFurnaceType(alpha);
                naphtha.AddFurnaceType(beta);
                gas.AddFurnaceType(alpha);
                ui.UploadFeedstockTypes();
                ui.DownloadConfiguration();
                // After the download, the links read from the feedstock side show up on the
                // furnace side too. Alpha now lists only gas.
                Assert.Equal(new[] { "F-Beta" }, ECSupport.GetFeedstockTypeByName("Naphtha Heavy").FurnaceTypes.Select(t => t.Name));
                Assert.Equal(new[] { "Gas" }, ECSupport.GetFurnaceTypeByName(alpha.Name).FeedstockTypes.Select(t => t.Name));

                // Then the Furnace Types tab clears one and uploads that type alone.
                FurnaceType loadedBeta = ECSupport.GetFurnaceTypeByName("F-Beta");
                // Beta's only feedstock type is Naphtha Heavy. Removing it from the furnace side
                // is what the next upload stores.
                loadedBeta.RemoveFeedstockType(loadedBeta.FeedstockTypes.Single());
                ui.UploadFurnaceType(loadedBeta);
                ui.DownloadConfiguration();
                // Uploading beta alone must clear the link seen from Naphtha Heavy, and leave
                // alpha's link to gas as it was.
                Assert.Empty(ECSupport.GetFeedstockTypeByName("Naphtha Heavy").FurnaceTypes);
                Assert.Equal(new[] { "Gas" }, ECSupport.GetFurnaceTypeByName(alpha.Name).FeedstockTypes.Select(t => t.Name));
            });
        }

        [Fact]
        public void RegressionStatusFollowsWeightsAndSimulations()
        {
            FeedstockType feedstockType;
            FurnaceType furnaceType = MakeTypes(out feedstockType);
            // Runs on the shared configured schema. The ids and the suffixed names keep its rows
            // apart from other tests.
            OrionDatabase db = Connected();
            OrionUIDatabase ui = UI(db);
            ui.UploadFurnaceType(furnaceType);
            RegressionDataSet set = furnaceType.RegressionSets[0];
            Assert.Equal(RegressionSetStatus.NoRegressions, db.GetRegressionSetStatus(set.DBSeq));
            // An id no set can have, such as -1, gives IndexError instead of a status.
            Assert.Equal(RegressionSetStatus.IndexError, db.GetRegressionSetStatus(-1));

            // The file name holds the furnace type's DBSeq, so runs sharing the temp folder do not
            // overwrite each other's files.
            string file = Path.Combine(Path.GetTempPath(), "db-" + furnaceType.DBSeq + ".regression.xml");
            File.WriteAllText(file, "<regression furnaceType=\"" + furnaceType.Name + "\" regressionSet=\"Base\"><correlations/>" +
                "<simulations><run feedstockType=\"T\" feedstock=\"N1\" index=\"1\"><in name=\"FLOWR\" value=\"3.5\"/>" +
                "<out name=\"C2H4\" value=\"28.1\"/></run></simulations></regression>");
            Assert.True(db.ImportRegression(new List<string> { file }));
            // A path that does not exist makes ImportRegression return false.
            Assert.False(db.ImportRegression(new List<string> { file + ".missing" }));
            Assert.Equal(RegressionSetStatus.Regressed, db.GetRegressionSetStatus(set.DBSeq));
            Assert.Contains("28.1", set.CorrelationsXml);

            // Plot data: inputs then outputs, one column per run; what a run lacks is NaN.
            List<FurnaceSimulationInfo> runs = new List<FurnaceSimulationInfo>();
            // Rows are the requested inputs, then the outputs, and each run is one column. Here
            // FLOWR = 3.5 is row 0, STEAM is row 1 and is NaN because the run lacks it, and C2H4 =
            // 28.1 is row 2. The run's details are added to runs.
            double[,] data = db.ReadSimulationData(set.DBSeq, new List<string> { "FLOWR", "STEAM" }, new List<string> { "C2H4" }, runs);
            Assert.Equal(new[] { 3.5, double.NaN, 28.1 }, new[] { data[0, 0], data[1, 0], data[2, 0] });
            // The first item of a run's info is its furnace type's name.
            Assert.Equal(furnaceType.Name, runs.Single().Item(0));

            // Uploading unchanged weights keeps the regression current; changed weights outdate it.
            ui.UploadRegressionSets(furnaceType);
            Assert.Equal(RegressionSetStatus.Regressed, db.GetRegressionSetStatus(set.DBSeq));
            // Changing the second weight from 2 to 5 is what outdates the regression stored for
            // this set.
            set.SetWeights(feedstockType.Name, feedstockType.Feedstocks[0].Name, 1, 5);
            ui.UploadRegressionSets(furnaceType);
            Assert.Equal(RegressionSetStatus.RegressionOutOfDate, db.GetRegressionSetStatus(set.DBSeq));

            // Committed simulation results (RunSimulationDlg) outdate the regression and download again.
            SimulationCase simulationCase = set.SimulationCase;
            string results = "<simulationResults furnaceType=\"" + furnaceType.Name + "\" simulationCase=\"" + simulationCase.Name +
                "\"><feedstock feedstockName=\"N1\" feedstockType=\"T\"><spyroRun result=\"OK\" resultTxt=\"Converged\">" +
                "<inputs><operating FLOWR=\"3.5\"/></inputs><outputs><yields C2H4=\"28.1\"/></outputs></spyroRun></feedstock></simulationResults>";
            // Loads the results as they were committed from the run dialog, before they are stored
            // with ImportSimulation.
            simulationCase.ReadSimulationSetFromStream(new MemoryStream(Encoding.UTF8.GetBytes(results)));
            db.ImportSimulation(simulationCase);
            Assert.Equal(RegressionSetStatus.SimulationsOutOfDate, db.GetRegressionSetStatus(set.DBSeq));
            // A new case with the same name, so DownloadSimulationResults finds the stored results
            // by furnace type and case name.
            SimulationCase downloaded = new SimulationCase(furnaceType);
            downloaded.Name = simulationCase.Name;
            ui.DownloadSimulationResults(downloaded);
            // The stored results must write the same XML as the case they came from.
            Assert.Equal(Xml(simulationCase.WriteSimulationResultsToXml), Xml(downloaded.WriteSimulationResultsToXml));

            // A set marked for delete leaves the database and the furnace type on commit.
            set.MarkedForDelete = true;
            // This upload removes the marked set from the furnace type's list and from the
            // database, where its name no longer gives an id.
            ui.UploadRegressionSets(furnaceType);
            Assert.Empty(furnaceType.RegressionSets);
            Assert.Null(db.GetRegressionSetIdFromName(furnaceType.DBSeq, "Base"));
        }

        [Fact]
        public void ImportedSimulationKeepsTheRegressionSetsTheFileLacks()
        {
            FeedstockType feedstockType;
            FurnaceType furnaceType = MakeTypes(out feedstockType);
            SimulationCase simulationCase = furnaceType.SimulationCases[0];
            // Gives the case a single converged run, using the type's real feedstock and type
            // names, so the exported file has simulation results to bring back.
            simulationCase.ReadSimulationSetFromStream(new MemoryStream(Encoding.UTF8.GetBytes(
                "<simulationResults furnaceType=\"" + furnaceType.Name + "\" simulationCase=\"" + simulationCase.Name +
                "\"><feedstock feedstockName=\"" + feedstockType.Feedstocks[0].Name + "\" feedstockType=\"" + feedstockType.Name +
                "\"><spyroRun result=\"OK\" resultTxt=\"Converged\"><inputs><operating FLOWR=\"3.5\"/></inputs>" +
                "<outputs><yields C2H4=\"28.1\"/></outputs></spyroRun></feedstock></simulationResults>")));
            // The results file as RunSimulationDlg exports it, before the type has its set "Later".
            string file = Path.Combine(Path.GetTempPath(), "db-" + NewId() + ".SimulationResults.xml");
            using (XmlWriter writer = XmlWriter.Create(file))
            {
                // The file wraps the furnace type and the case's results in one element. At this
                // point the type has only its "Base" set.
                writer.WriteStartElement("simulatedFurnaceType");
                writer.WriteAttributeString("validSimulation", "true");
                furnaceType.WriteToXml(writer);
                simulationCase.WriteSimulationResultsToXml(writer);
                writer.WriteEndElement();
            }
            // Added after the file is written, so "Later" exists only in memory and the database.
            // The file knows nothing of it.
            RegressionDataSet later = furnaceType.NewRegressionSet("Later");
            later.SetWeights(feedstockType.Name, feedstockType.Feedstocks[0].Name, 1, 3);
            OrionDatabase db = Connected();
            OrionUIDatabase ui = UI(db);
            ui.UploadFurnaceType(furnaceType);
            string regression = Path.Combine(Path.GetTempPath(), "db-" + furnaceType.DBSeq + ".later.regression.xml");
            // A regression with empty correlations is enough to give "Later" a stored regression.
            File.WriteAllText(regression, "<regression furnaceType=\"" + furnaceType.Name + "\" regressionSet=\"Later\"><correlations/></regression>");
            Assert.True(db.ImportRegression(new List<string> { regression }));

            // Import Simulations… on Regression Inputs, with the upload: the type, then the simulation.
            SimulationCase loaded = SimulatedFurnaceType.ReadSimulationSetFromFile(file);
            ui.UploadFurnaceType(loaded.FurnaceType);
            db.ImportSimulation(loaded);

            RegressionDataSet kept = loaded.FurnaceType.GetRegressionSetByName("Later");
            Assert.NotNull(kept);
            // The set's furnace type is the instance in ECSupport, so the loaded type was merged
            // into the listed one rather than kept apart.
            Assert.Same(kept.FurnaceType, ECSupport.GetFurnaceTypeByName(furnaceType.Name));
            Assert.Same(loaded, kept.SimulationCase);
            Assert.Equal(RegressionSetStatus.Regressed, kept.Status);
            Assert.Contains("Later", kept.CorrelationsXml);
            Assert.Contains("FLOWR", Xml(kept.WriteRegressionInputsToXml));
            // Along with its regression, "Later" must keep its row and id.
            Assert.Equal(later.DBSeq, db.GetRegressionSetIdFromName(furnaceType.DBSeq, "Later"));
            Assert.True(db.RegressionSetHasRegressions(later.DBSeq));
            // On the set object the regression still shows as done. The database now reports it as
            // SimulationsOutOfDate, because new simulations were imported after it.
            Assert.Equal(RegressionSetStatus.SimulationsOutOfDate, db.GetRegressionSetStatus(later.DBSeq));
        }

        [Fact]
        public void GlobalInformationAndLumpingRoundTrip()
        {
            string key = "DbTest " + NewId();
            OrionDatabase db = Connected();
            // A key no test has set reads back as null.
            Assert.Null(db.GetGlobalInfo(key));
            db.SetGlobalInfo(key, "first");
            db.SetGlobalInfo(key, "second");
            // The second set overwrites the first, and a separate connection sees the new value,
            // so it was written to the database.
            Assert.Equal("second", Connected().GetGlobalInfo(key));

            // The lumping as ComponentLumpingCtrl uploads it comes back through DownloadComponentLumping.
            string lumpName = "L" + NewId().Substring(0, 3);
            // Stored under the global key that DownloadComponentLumping reads. The short lump name
            // carries a random part so it stands apart from existing lumps.
            db.SetGlobalInfo("Component lumping",
                "<ComponentLumping><Lump name=\"" + lumpName + "\" description=\"d\"><Component name=\"C2H6\" fraction=\"1\"/></Lump></ComponentLumping>");
            UI(Connected()).DownloadComponentLumping();
            Assert.NotNull(ComponentList.LumpingList.GetComponentByName(lumpName));
        }

        [Fact]
        public void OneProgressDialogAtATime()
        {
            // While a dialog is open, another show returns the same instance, and its new text
            // goes to that dialog.
            DBProgressDialog first = DBProgressDialog.ShowDBProgressDialog((System.Windows.Forms.IWin32Window)null, "loading");
            Assert.Same(first, DBProgressDialog.ShowDBProgressDialog(null, "still loading"));
            first.CanCancel = true;
            Assert.False(first.Canceled);
            DBProgressDialog.CloseProgressDialog();
            // With no dialog open, incrementing does nothing and does not throw.
            DBProgressDialog.IncrementProgressDialog("after close: nothing shown");
            // After the close, a show creates a new dialog. Disposing it on leaving the using
            // block and the close after it leave no dialog open for other tests.
            using (DBProgressDialog second = DBProgressDialog.ShowDBProgressDialog(null))
            {
                Assert.NotSame(first, second);
            }
            DBProgressDialog.CloseProgressDialog();
        }

        [Fact]
        public void StartWithoutServerStaysUnconnected()
        {
            // Only the port changes from the configured string, to 1, so the connection fails on
            // the port while the rest of the settings stay as configured.
            NpgsqlConnectionStringBuilder closedPort = new NpgsqlConnectionStringBuilder(ConfiguredConnectionString());
            closedPort.Port = 1;
            OrionDatabase db = new OrionDatabase();
            // A failed connect must return false and leave the database reporting it is not
            // connected.
            Assert.False(db.Connect(closedPort.ConnectionString));
            Assert.False(db.IsConnected);
        }
    }
}
