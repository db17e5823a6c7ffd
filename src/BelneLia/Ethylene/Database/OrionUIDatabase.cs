using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Database
{
    /// <summary>
    /// Moves the objects the screens edit between the database and the ECSupport lists: uploads
    /// store them, downloads put them into the lists.
    /// </summary>
    public class OrionUIDatabase
    {
        #region Fields

        private OrionDatabase _db;

        #endregion

        #region Connection

        /// <summary>
        /// Uses the database for the uploads and downloads that follow.
        /// </summary>
        public void Connect(OrionDatabase db)
        {
            _db = db;
        }

        private OrionDatabase Db
        {
            get
            {
                if (_db == null || !_db.IsConnected)
                {
                    throw new InvalidOperationException("The database is not connected.");
                }
                return _db;
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// Loads the configuration kept in the database into the ECSupport lists, replacing what they
        /// held: the feedstock types and the furnace types (with their simulation cases and regression
        /// sets) and the allocations that link them. The start calls this after connecting; the
        /// furnace banks are loaded by EthyleneConfigTabsCtrl.InitDatabase.
        /// </summary>
        public void DownloadConfiguration()
        {
            // Both type lists are emptied first, so no type read links to one of the old lists.
            ECSupport.FurnaceTypeList.Clear();
            ECSupport.FeedstockTypeList.Clear();
            DownloadFeedstockTypes();
            DownloadFurnaceTypes();
            // The links are kept apart from both types, and made once both lists are loaded.
            foreach (KeyValuePair<int, int> allocation in Db.GetAllocations())
            {
                ECSupport.FeedstockTypeList.First(t => t.DBSeq == allocation.Key).AddFurnaceType(ECSupport.GetFurnaceTypeByDBSeq(allocation.Value));
            }
        }

        /// <summary>
        /// Reads the stored feedstock types into ECSupport, each replacing the feedstocks of a listed
        /// type of its name, and gives them their database ids.
        /// </summary>
        private void DownloadFeedstockTypes()
        {
            List<KeyValuePair<int, string>> types = Db.GetFeedstockTypes();
            foreach (KeyValuePair<int, string> type in types)
            {
                XElement feedstockType = XElement.Parse(type.Value);
                using (XmlReader reader = feedstockType.CreateReader())
                {
                    ECSupport.ReadFeedstocks(reader, true, null);
                }
                ECSupport.GetFeedstockTypeByName((string)feedstockType.Attribute("name")).DBSeq = type.Key;
            }
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Loaded {0} feedstock types from the database.", types.Count));
        }

        /// <summary>
        /// Reads the stored furnace types into ECSupport (each replacing a listed type of its name),
        /// each with its simulation cases and regression sets, their database ids, regressions and
        /// regression status.
        /// </summary>
        private void DownloadFurnaceTypes()
        {
            List<KeyValuePair<int, string>> types = Db.GetFurnaceTypes();
            foreach (KeyValuePair<int, string> type in types)
            {
                XElement furnaceType = XElement.Parse(type.Value);
                XElement cases = new XElement("simulationCases");
                foreach (KeyValuePair<int, string> simulationCase in Db.GetSimulationCases(type.Key))
                {
                    cases.Add(XElement.Parse(simulationCase.Value));
                }
                XElement sets = new XElement("regressionSets");
                foreach (KeyValuePair<int, string> set in Db.GetRegressionSets(type.Key))
                {
                    XElement regressionSet = XElement.Parse(set.Value);
                    regressionSet.SetAttributeValue("dbSeq", set.Key);
                    regressionSet.SetAttributeValue("status", Db.GetRegressionSetStatus(set.Key).ToString());
                    sets.Add(regressionSet);
                }
                furnaceType.Add(cases, sets);

                FurnaceType loaded;
                using (XmlReader reader = furnaceType.CreateReader())
                {
                    loaded = FurnaceType.ReadFromXml(reader);
                }
                loaded.DBSeq = type.Key;
                foreach (XElement regressionSet in sets.Elements())
                {
                    RegressionDataSet set = loaded.GetRegressionSetByName((string)regressionSet.Attribute("name"));
                    set.DBSeq = (int)regressionSet.Attribute("dbSeq");
                    XmlDocument correlations = Db.GetCorrelationXmlDocument(set.DBSeq);
                    set.CorrelationsXml = correlations == null ? null : correlations.OuterXml;
                }
                if (!ECSupport.FurnaceTypeList.Contains(loaded))
                {
                    ECSupport.FurnaceTypeList.Add(loaded);
                }
            }
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Loaded {0} furnace types from the database.", types.Count));
        }

        /// <summary>
        /// Replaces the furnace banks of ECSupport with those stored.
        /// </summary>
        public void DownloadFurnaceBanks()
        {
            List<string> banks = Db.GetFurnaceBankXml();
            ECSupport.FurnaceBankList.Clear();
            foreach (string xml in banks)
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    ECSupport.FurnaceBankList.Add(FurnaceBank.ReadFromXml(reader));
                }
            }
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Loaded {0} furnace banks from the database.", banks.Count));
        }

        /// <summary>
        /// Reads the component lumping stored as global information "Component lumping", if any.
        /// </summary>
        public void DownloadComponentLumping()
        {
            string xml = Db.GetGlobalInfo("Component lumping");
            if (!String.IsNullOrEmpty(xml))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    ComponentList.ReadLumpingFromXml(reader);
                }
            }
        }

        /// <summary>
        /// Gives the case the simulation results stored for it, if any.
        /// </summary>
        public void DownloadSimulationResults(SimulationCase simulationCase)
        {
            string xml = Db.GetSimulationResultsXml(simulationCase.FurnaceType.Name, simulationCase.Name);
            if (xml != null)
            {
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    simulationCase.ReadSimulationSetFromStream(stream);
                }
            }
        }

        #endregion

        #region Upload

        /// <summary>
        /// Stores the feedstock type with its feedstocks and its allocations to the stored furnace
        /// types, in place of the row it was loaded from or stored in, and gives it its database id.
        /// </summary>
        public void UploadFeedstockType(FeedstockType feedstockType)
        {
            DBProgressDialog.IncrementProgressDialog(feedstockType.Name);
            Db.InTransaction(delegate
            {
                feedstockType.DBSeq = Db.SaveFeedstockType(feedstockType.DBSeq, feedstockType.Name, feedstockType.Description, ToXml(feedstockType.WriteToXml).ToString());
                Db.SaveFeedstockTypeAllocations(feedstockType.DBSeq, feedstockType.FurnaceTypes.Select(t => t.DBSeq).ToArray());
            });
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Uploaded feedstock type {0}.", feedstockType.Name));
        }

        /// <summary>
        /// Removes the stored feedstock types that ECSupport does not hold, then stores every one it
        /// holds (so a type may take a removed type's name).
        /// </summary>
        public void UploadFeedstockTypes()
        {
            Db.DeleteOtherFeedstockTypes(ECSupport.FeedstockTypeList.Select(t => t.DBSeq).ToList());
            foreach (FeedstockType feedstockType in ECSupport.FeedstockTypeList)
            {
                UploadFeedstockType(feedstockType);
            }
        }

        /// <summary>
        /// Stores the furnace type (in place of the row of its database id), its allocations to the
        /// stored feedstock types, its simulation cases and its regression sets (removing those the
        /// type no longer has, and those marked for delete), and gives the type and its sets their
        /// database ids. A set's regression that the database does not hold yet is stored with it.
        /// </summary>
        public void UploadFurnaceType(FurnaceType furnaceType)
        {
            DBProgressDialog.IncrementProgressDialog(furnaceType.Name);
            Db.InTransaction(delegate
            {
                XElement element = ToXml(furnaceType.WriteToXml);
                XElement cases = element.Element("simulationCases");
                XElement sets = element.Element("regressionSets");
                if (cases != null)
                {
                    cases.Remove();
                }
                if (sets != null)
                {
                    sets.Remove();
                }
                element.Elements("feedstockTypes").Remove();
                element.SetAttributeValue("dbSeq", null);
                int id = Db.SaveFurnaceType(furnaceType.DBSeq, furnaceType.Name, furnaceType.Description, furnaceType.SpyroId, element.ToString());
                furnaceType.DBSeq = id;
                Db.SaveFurnaceTypeAllocations(id, furnaceType.FeedstockTypes.Select(t => t.DBSeq).ToArray());

                List<KeyValuePair<string, string>> caseRows = new List<KeyValuePair<string, string>>();
                if (cases != null)
                {
                    foreach (XElement simulationCase in cases.Elements("simulationCase"))
                    {
                        caseRows.Add(new KeyValuePair<string, string>((string)simulationCase.Attribute("name"), simulationCase.ToString()));
                    }
                }
                Db.SaveSimulationCases(id, caseRows);
                SaveRegressionSets(furnaceType, sets);
            });
            StoreCarriedRegressions(furnaceType);
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Uploaded furnace type {0}.", furnaceType.Name));
        }

        /// <summary>
        /// Removes the stored furnace types that ECSupport does not hold, then stores every one it
        /// holds (so a type may take a removed type's name).
        /// </summary>
        public void UploadFurnaceTypes()
        {
            Db.DeleteOtherFurnaceTypes(ECSupport.FurnaceTypeList.Select(t => t.DBSeq).ToList());
            foreach (FurnaceType furnaceType in ECSupport.FurnaceTypeList)
            {
                UploadFurnaceType(furnaceType);
            }
        }

        /// <summary>
        /// Stores the furnace banks of ECSupport as DownloadFurnaceBanks reads them, and removes the
        /// stored banks the list no longer has (a renamed bank leaves its old name).
        /// </summary>
        public void UploadFurnaceBanks()
        {
            Db.InTransaction(delegate
            {
                List<string> keep = new List<string>();
                foreach (FurnaceBank bank in ECSupport.FurnaceBankList)
                {
                    keep.Add(bank.Name);
                    Db.SaveFurnaceBank(bank.Name, bank.Description, ToXml(bank.WriteToXml).ToString());
                }
                Db.DeleteOtherFurnaceBanks(keep);
            });
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Stored {0} furnace banks.", ECSupport.FurnaceBankList.Count));
        }

        /// <summary>
        /// Commits the furnace type's regression sets (weights, screening, status, and a regression
        /// a set carries that the database does not hold): sets marked for delete are removed from
        /// the database and from the type. The furnace type is stored first when the database does
        /// not hold it yet.
        /// </summary>
        public void UploadRegressionSets(FurnaceType furnaceType)
        {
            if (!Db.GetFurnaceTypeIdFromName(furnaceType.Name).HasValue)
            {
                UploadFurnaceType(furnaceType);
                return;
            }
            DBProgressDialog.IncrementProgressDialog(furnaceType.Name);
            Db.InTransaction(delegate
            {
                furnaceType.DBSeq = Db.GetFurnaceTypeIdFromName(furnaceType.Name).Value;
                SaveRegressionSets(furnaceType, ToXml(furnaceType.WriteToXml).Element("regressionSets"));
            });
            StoreCarriedRegressions(furnaceType);
            DBSupport.AddInfoMsg(string.Format(CultureInfo.CurrentCulture, "Committed the regression sets of {0}.", furnaceType.Name));
        }

        /// <summary>
        /// Stores the regression set elements of the furnace type's XML and removes the stored sets
        /// it no longer has; sets marked for delete leave the database and the furnace type.
        /// </summary>
        private void SaveRegressionSets(FurnaceType furnaceType, XElement sets)
        {
            foreach (RegressionDataSet marked in furnaceType.RegressionSets.Where(s => s.MarkedForDelete).ToList())
            {
                furnaceType.RegressionSets.Remove(marked);
            }
            List<string> keep = new List<string>();
            if (sets != null)
            {
                foreach (XElement set in sets.Elements("regressionSet"))
                {
                    string name = (string)set.Attribute("name");
                    RegressionDataSet regressionSet = furnaceType.GetRegressionSetByName(name);
                    if (regressionSet == null || regressionSet.MarkedForDelete)
                    {
                        continue;
                    }
                    // The id, status and regression have their own columns and tables.
                    set.SetAttributeValue("dbSeq", null);
                    set.SetAttributeValue("status", null);
                    set.SetElementValue("correlations", null);
                    keep.Add(name);
                    regressionSet.DBSeq = Db.SaveRegressionSet(furnaceType.DBSeq, name, (string)set.Attribute("description"),
                        (string)set.Attribute("simulationCase"), regressionSet.Status.ToString(), set.ToString());
                }
            }
            Db.DeleteOtherRegressionSets(furnaceType.DBSeq, keep);
        }

        /// <summary>
        /// Stores, as an imported regression, each regression a set of the furnace type carries (one
        /// read from a file) that the database does not hold for the set.
        /// </summary>
        private void StoreCarriedRegressions(FurnaceType furnaceType)
        {
            foreach (RegressionDataSet set in furnaceType.RegressionSets)
            {
                if (!string.IsNullOrEmpty(set.CorrelationsXml) && !Db.RegressionSetHasRegressions(set.DBSeq))
                {
                    XDocument regression = XDocument.Parse(set.CorrelationsXml);
                    regression.Root.SetAttributeValue("furnaceType", furnaceType.Name);
                    regression.Root.SetAttributeValue("regressionSet", set.Name);
                    Db.ImportRegression(regression.CreateNavigator());
                }
            }
        }

        /// <summary>
        /// The element an object's XML write method produces.
        /// </summary>
        private static XElement ToXml(Action<XmlWriter> write)
        {
            XDocument doc = new XDocument();
            using (XmlWriter writer = doc.CreateWriter())
            {
                write(writer);
            }
            return doc.Root;
        }

        #endregion
    }
}
