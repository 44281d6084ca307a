/*
 * Reads and writes licence and market-location data for the authenticated user through the shared
 * db field: metering-point counts and identifications, licence assignments, market locations with
 * their ObisCode relations, and messaging actions. Nearly every public method first checks
 * AppContext, then calls initDatabase, builds a stored-procedure or SQL command on db and hands it
 * to the ExecuteReader or ExecuteNonQuery helpers. Private readers turn each result row into a
 * domain object. GetLicenceManager sorts the licence rows into projects, locations and media, then
 * adds their licence counts upward into project and overall totals. Most methods log failures to
 * the database category and rethrow them with `throw;`, which keeps the original stack trace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Xml;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Licence;
using Obveza.VisualEnergy4.Definitions.Logging;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {
        #region 
        /// <summary>
        /// Liest die Anzahl der Zählpunkte aus, für welche der Benutzer aktuell Zugriffsrechte hat (d.h. die maximale Anzahl der Zählpunkte, die vom Benutzer verwaltet werden können)
        /// </summary>
        /// <param name="dst">DataSourceType (normalerweise: <c>DataSourceType.File</c>)</param>
        /// <returns>Anzahl der Zählpunkte</returns>
        public int GetMeteringPointsCount(DataSourceType dst)
        {
            try
            {
                // A null AppContext means no user is signed in, so the method throws a
                // SecurityException before the database is touched; the catch below logs it and
                // rethrows it.
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetCount"))
                {
                    // DataSourceType.File is sent as an empty string and every other value as its
                    // enum name, so the procedure sees "" for the usual file case.
                    db.AddInParameter(dbCommand, "DataSourceType", DbType.String, dst == DataSourceType.File ? "" : dst.ToString());

                    // ExecuteScalar returns object, so this unboxing only works if the procedure
                    // yields an int; a null result throws NullReferenceException and any other
                    // type throws InvalidCastException, and both are logged below.
                    return (int)db.ExecuteScalar(dbCommand);
                }
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Passes max unchanged as the procedure's Max parameter and returns the Identification
        /// column of every row it yields, in reader order.
        /// </summary>
        public string[] GetMeteringPointIdentifications(int max)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetIdentifications"))
                {
                    db.AddInParameter(dbCommand, "Max", DbType.Int32, max);

                    // The rows are read inside the using block, so the command is disposed only
                    // after the reader has been drained.
                    return readMeteringPointIdentifications(db, dbCommand);
                }
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Liest die Zählpunkt-Identifikationen ein
        /// </summary>
        private static string[] readMeteringPointIdentifications(Database db, DbCommand selectCommand)
        {
            List<string> result = null;
            try
            {
                // The list is created before reading, so an empty result set gives an empty array,
                // never null.
                result = new List<string>();

                using (IDataReader reader = ExecuteReader(db, selectCommand))
                {
                    while (reader.Read())
                    {
                        // Going through the indexer and ToString turns a DBNull value into an
                        // empty string instead of throwing.
                        result.Add(reader["Identification"].ToString());
                    }
                }
                return result.ToArray();
            }
            catch (Exception exc)
            {
                // Errors are logged here and again by the public caller, so one failure can
                // produce two log entries.
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Liest alle LicenceAssignments der für den aktuellen Benutzer sichtbaren Objekte (Zähler, die für den Benutzer verwaltbar/nutzbar sind)
        /// </summary>
        public LicenceManager GetLicenceManager()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("system_GetLicenceAssignments"))
                {
                    // A new LicenceManager is built on every call; nothing is cached between
                    // calls.
                    LicenceManager lm = new LicenceManager();
                    LicencedBase[] LicenceAssignments = readLicenceAssignments(db, dbCommand);

                    // The casts hold because readLicenceAssignments creates the matching subclass
                    // for each ObjectType; DistributionPlan rows are the ones that become Mediums.
                    lm.Projects = (from x in LicenceAssignments where x.ObjectType == ObjectType.Project select (LicencedProject)x).ToArray();
                    lm.Locations = (from x in LicenceAssignments where x.ObjectType == ObjectType.Location select (LicencedLocation)x).ToArray();
                    lm.Mediums = (from x in LicenceAssignments where x.ObjectType == ObjectType.DistributionPlan select (LicencedMedium)x).ToArray();

                    // Totals are added up from media to locations to projects. Example: a location
                    // has media with assigned/used of 5/3 and 2/4, so its child total is
                    // max(5,3)+max(2,4)=9; with its own AssignedLicences of 6 it adds max(9,6)=9
                    // to the project; UsedLicences grows by 3+4=7; a project with AssignedLicences
                    // 12 then adds max(9,12)=12 to lm.AssignedLicences.
                    foreach (LicencedProject project in lm.Projects)
                    {
                        foreach (LicencedLocation location in lm.GetLocations(project.Id))
                        {
                            LicencedMedium[] media = lm.GetMediums(location.Id);
                            // This is assigned, not added, so each location's child total comes
                            // only from the media that lm.GetMediums returns for its id.
                            location.AssignedLicencesOfChilds = media.Sum(x => Math.Max(x.AssignedLicences, x.UsedLicences));

                            // This uses += because a project collects the larger of child total
                            // and own assignment from each of its locations in turn.
                            project.AssignedLicencesOfChilds += Math.Max(location.AssignedLicencesOfChilds, location.AssignedLicences);
                            // Only media reached through a project's locations are counted, so a
                            // medium whose location is not returned for any project adds nothing
                            // to UsedLicences.
                            lm.UsedLicences += media.Sum(x => x.UsedLicences);
                        }

                        lm.AssignedLicences += Math.Max(project.AssignedLicencesOfChilds, project.AssignedLicences);
                    }

                    // The total and the feature flags come from static LicenceManager methods, not
                    // from the licence rows read above.
                    lm.TotalLicences = LicenceManager.GetMeteringPointLicences();
                    lm.CloudFeature = LicenceManager.IsCloudFeatureActivated();
                    lm.OpcFeature = LicenceManager.IsOpcFeatureActivated();
                    lm.AlarmManagementSystemFeature = LicenceManager.IsAlarmManagementSystemFeatureActivated();
                    lm.HasVisualEnergyBaseLicence = LicenceManager.IsVEBaseLicenceActivated();
                    lm.Ve5Feature = LicenceManager.IsVe5FeatureActivated();

                    return lm;
                }
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Liest alle LicenceAssignments der für den aktuellen Benutzer sichtbaren Objekte (Zähler, die für den Benutzer verwaltbar/nutzbar sind)
        /// </summary>
        private static LicencedBase[] readLicenceAssignments(Database db, DbCommand selectCommand)
        {
            List<LicencedBase> result = null;
            try
            {
                result = new List<LicencedBase>();
                using (IDataReader reader = ExecuteReader(db, selectCommand))
                {
                    while (reader.Read())
                    {
                        // ObjectType is stored as the enum name; Enum.Parse throws
                        // ArgumentException on an unknown name, which aborts the whole read and is
                        // logged and rethrown.
                        ObjectType objectType = (ObjectType)Enum.Parse(typeof(ObjectType), reader.GetString(reader.GetOrdinal("ObjectType")));
                        Guid ID = reader.GetGuid(reader.GetOrdinal("ID"));
                        string Name = reader.GetString(reader.GetOrdinal("Name"));
                        int assignedLic = reader.GetInt32(reader.GetOrdinal("AssignedLicences"));
                        // ParentID may be NULL, which is the case for top-level rows; it then
                        // stays Guid.Empty.
                        Guid parentID = Guid.Empty;
                        if (!reader.IsDBNull(reader.GetOrdinal("ParentID")))
                        {
                            parentID = reader.GetGuid(reader.GetOrdinal("ParentID"));
                        }

                        // There is no default branch, so rows of any other ObjectType are dropped
                        // without notice.
                        switch (objectType)
                        {
                            case ObjectType.Project:
                                result.Add(new LicencedProject { ObjectType = objectType, Id = ID, Name = Name, AssignedLicences = assignedLic });
                                break;

                            case ObjectType.Location:
                                result.Add(new LicencedLocation { ObjectType = objectType, Id = ID, Name = Name, AssignedLicences = assignedLic, ParentId = parentID });
                                break;

                            case ObjectType.DistributionPlan:
                                // UsedLicences and ObisGroupA are read only for DistributionPlan
                                // rows; ObisGroupA is stored as a byte and cast directly to the
                                // enum.
                                result.Add(new LicencedMedium { ObjectType = objectType, Id = ID, Name = Name, AssignedLicences = assignedLic, ParentId = parentID, UsedLicences = reader.GetInt32(reader.GetOrdinal("UsedLicences")), ObisGroupA = (ObisGroupA)reader.GetByte(reader.GetOrdinal("ObisGroupA")) });
                                break;
                        }
                    }
                }
                return result.ToArray();
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                    throw;
                }
            }


        /// <summary>
        /// Sends every item in one XML document to a single procedure call; it returns true once
        /// the call finishes and throws on failure, so it never returns false.
        /// </summary>
        public bool SaveLicenceAssignments(LicencedBase[] data)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                XmlDocument doc = new XmlDocument();
                doc.LoadXml("<?xml version='1.0' encoding='utf-16' ?><document />");

                // A null data array throws here as NullReferenceException, which the catch below
                // logs and rethrows.
                foreach (LicencedBase item in data)
                {
                    XmlElement lnode = createLicenceNode(doc, item);
                    doc.DocumentElement.AppendChild(lnode);
                }

                using (DbCommand dbCommand = db.GetStoredProcCommand("system_SaveLicenceAssignments"))
                {
                    // The whole serialized document, declaration included, goes in as one string
                    // parameter.
                    db.AddInParameter(dbCommand, "Data", DbType.String, doc.OuterXml);

                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Builds one &lt;licence&gt; element with &lt;id&gt;, &lt;assignedLicences&gt; and
        /// &lt;objectType&gt; children, for example
        /// &lt;assignedLicences&gt;5&lt;/assignedLicences&gt;&lt;objectType&gt;Location&lt;/objectType&gt;;
        /// Name, ParentId and UsedLicences are not written, so the procedure receives only the
        /// assignment per object.
        /// </summary>
        private static XmlElement createLicenceNode(XmlDocument doc, LicencedBase item)
        {
            XmlElement licence = doc.CreateElement("licence");

            XmlElement id = doc.CreateElement("id");
            XmlElement assignedLicences = doc.CreateElement("assignedLicences");
            XmlElement objectType = doc.CreateElement("objectType");

            id.AppendChild(doc.CreateTextNode(item.Id.ToString()));
            assignedLicences.AppendChild(doc.CreateTextNode(item.AssignedLicences.ToString()));
            objectType.AppendChild(doc.CreateTextNode(item.ObjectType.ToString()));

            licence.AppendChild(id);
            licence.AppendChild(assignedLicences);
            licence.AppendChild(objectType);

            return licence;
        }
        #endregion

        #region MarketLocations

        /// <summary>
        /// Liest die in der Datenbank gespeicherten Marktlokationen ein.
        /// </summary>
        /// <param name="guid">Die Guid der zu ladenden Marktlokation</param>
        /// <returns>Die gewünschte Marktlokation oder null</returns>
        public MarketLocation GetMarketLocation(Guid guid)
        {
            try
            {
                initDatabase();
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                using (DbCommand selectCommand = db.GetStoredProcCommand("project_MarketLocations_Get"))
                {
                    db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                    MarketLocation result = null;

                    // At most one market location is expected for the id, so only the first row is
                    // read.
                    using (IDataReader reader = ExecuteReader(db, selectCommand))
                    {
                        if (reader.Read())
                        {
                            result = getMarketLocation(reader);
                        }
                    }
                    // Null is returned when the procedure yields no row for the guid.
                    return result;
                }
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Liest die in der Datenbank gespeicherten Marktlokationen ein.
        /// </summary>
        /// <returns>Die Marktlokationen</returns>
        public IEnumerable<MarketLocation> GetMarketLocations()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_MarketLocations_GetAll"))
                {
                    // A List is returned as the IEnumerable, so the rows are fully read before the
                    // reader and command are disposed.
                    List<MarketLocation> result = new List<MarketLocation>();

                    using (IDataReader reader = ExecuteReader(db, selectCommand))
                    {
                        while (reader.Read())
                        {
                            MarketLocation ml = getMarketLocation(reader);
                            result.Add(ml);
                        }
                    }
                    return result;
                }
            }
            catch (Exception)
            {
                // Unlike most methods here, this catch rethrows without logging.
                throw;
            }
        }

        /// <summary>
        /// Liest die Marktlokationen eines bestimmten Regie eines bestimmten Netzbetreibers ein
        /// </summary>
        /// <param name="planGuid">Guid des Regieplans</param>
        /// <returns>Das Array</returns>
        public IEnumerable<MarketLocation> GetMarketLocationsOfDistributionPlan(Guid planGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_MarketLocations_GetByDistributionPlanID"))
                {
                    // The plan guid narrows the procedure to market locations of that distribution
                    // plan.
                    db.AddInParameter(selectCommand, "DistributionPlanID", DbType.Guid, planGuid);
                    List<MarketLocation> result = new List<MarketLocation>();

                    using (IDataReader reader = ExecuteReader(db, selectCommand))
                    {
                        while (reader.Read())
                        {
                            MarketLocation ml = getMarketLocation(reader);
                            result.Add(ml);
                        }
                    }
                    return result;
                }
            }
            catch (Exception)
            {
                // Failures are rethrown without a log entry.
                throw;
            }
        }
        /// <summary>
        /// Speichert eine Marktlokation in der DB
        /// </summary>
        /// <param name="marketLocation">Die Marktlokation</param>
        /// <returns>Anzahl modifizierte Datensätze</returns>
        public int UpdateMarketLocation(MarketLocation marketLocation)
        {
            try
            {
                initDatabase();
                // The authentication check and the parameter building happen in
                // storeMarketLocation, whose errors arrive here wrapped and are logged.
                return storeMarketLocation(marketLocation);
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Ermittelt ob eine übergebene Identifikation von Marktlokationen noch nicht in der Datenbank vorkommt.
        /// </summary>
        /// <param name="marketLocationGuid">Die MarketLocation-Guid der Marktlokation die geprüft werden soll</param>
        /// <param name="projectGuid">Der Project-Guid</param>
        /// <param name="identification">Die Identification der Marktlokation die geprüft werden soll</param>
        /// <returns>Ob die Identifikation der Marktlokation in der Datenbank eindeutig ist</returns>
        public bool MarketLocationIdentificationIsUnique(Guid marketLocationGuid, Guid projectGuid, string identification)
        {
            try
            {
                initDatabase();
                try
                {
                    if (AppContext == null)
                    {
                        throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                    }

                    initDatabase();
                    using (DbCommand dbCommand = db.GetStoredProcCommand("project_MarketLocations_IdentificationIsUnique"))
                    {
                        db.AddInParameter(dbCommand, "ID", DbType.Guid, marketLocationGuid);
                        db.AddInParameter(dbCommand, "ProjectID", DbType.Guid, projectGuid);
                        db.AddInParameter(dbCommand, "Identification", DbType.String, identification);
                        // This return-value parameter is added fourth, which is why its value is
                        // read through index 3 after the call.
                        db.AddParameter(dbCommand, "ReturnVal", DbType.Int32, ParameterDirection.ReturnValue, "", DataRowVersion.Original, 0);

                        ExecuteNonQuery(db, dbCommand);

                        // Only a return value of 1 counts as unique; 0 or any other number gives
                        // false, and a null value throws during the cast and is wrapped below.
                        return ((int)dbCommand.Parameters[3].Value) == 1;
                    }
                }
                catch (Exception exc)
                {
                    // Every inner failure, including the SecurityException for a missing user, is
                    // wrapped in a plain Exception, so callers cannot catch SecurityException from
                    // this method; the outer catch logs the wrapped exception.
                    throw new Exception("Fehler beim Prüfen einer Marklokation-ID: ProjectManager.MarketLocationIdentificationIsUnique(...)", exc);
                }
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Maps the current reader row to a MarketLocation. The Guid and DateTime casts need
        /// non-null ID, DistributionPlanID, NetworkOperatorID, Changed and Created columns, and
        /// DBNull there throws InvalidCastException; Name, Identification and ChangedBy turn DBNull
        /// into an empty string.
        /// </summary>
        private MarketLocation getMarketLocation(IDataReader dataReader)
        {
            MarketLocation v = new MarketLocation();
            v.Guid = (Guid)dataReader["ID"];
            v.Name = dataReader["Name"].ToString();
            v.Identification = dataReader["Identification"].ToString();
            v.DistributionPlanID = (Guid)dataReader["DistributionPlanID"];
            v.NetworkOperatorID = (Guid)dataReader["NetworkOperatorID"];
            v.Changed = (DateTime)dataReader["Changed"];
            v.Created = (DateTime)dataReader["Created"];
            v.ChangedBy = dataReader["ChangedBy"].ToString();
            return v;
        }

        /// <summary>
        /// Speichert eine Marktlokation in der DB
        /// </summary>
        /// <param name="marketLocation">Die Marktlokation</param>
        /// <returns>Anzahl modifizierte Datensätze</returns>
        private int storeMarketLocation(MarketLocation marketLocation)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                // The same update procedure is used for every save; Changed and Created are not
                // sent, only the identifying and descriptive fields.
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MarketLocations_Update"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, marketLocation.Guid);
                    db.AddInParameter(dbCommand, "Identification", DbType.String, marketLocation.Identification);
                    db.AddInParameter(dbCommand, "Name", DbType.String, marketLocation.Name);
                    db.AddInParameter(dbCommand, "DistributionPlanID", DbType.Guid, marketLocation.DistributionPlanID);
                    db.AddInParameter(dbCommand, "NetworkOperatorID", DbType.Guid, marketLocation.NetworkOperatorID);
                    // ChangedBy comes from the signed-in user, not from marketLocation.ChangedBy,
                    // so a value set on the object is ignored.
                    db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);   // Aktuell angemeldeter Benutzer

                    // The result is the row count the ExecuteNonQuery helper reports for the
                    // procedure.
                    return ExecuteNonQuery(db, dbCommand);
                }
            }
            catch (Exception exc)
            {
                // The failure is wrapped but not logged here; UpdateMarketLocation logs it. A
                // missing user also arrives wrapped rather than as SecurityException.
                throw new Exception("Fehler beim Speichern einer Standortlokation: ProjectManager.storeMarketLocation(...)", exc);
            }
        }


        /// <summary>
        /// Löscht eine Marktlokation aus der Datenbank
        /// </summary>
        /// <param name="guid">Die Guid der zu löschenden Marktlokation</param>
        /// <returns>Erfogt oder nicht</returns>
        public bool DeleteMarketLocation(Guid guid)
        {
            try
            {
                // The authenticated path returns from inside this block, so reaching the throw
                // below means AppContext is null.
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_MarketLocations_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        // The affected-row count is discarded, so true only means the procedure
                        // ran without error, not that a row was removed.
                        ExecuteNonQuery(db, deleteCommand);
                        return true;
                    }
                }
                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception exc)
            {
                Log.LogEntry(99, exc.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Liest die Beziehungen einer Marktlokation zu ObisCodes ein.
        /// </summary>
        /// <param name="marketLocationGuid">Die Guid der Marktlokation</param>
        /// <returns>Die Beziehungen</returns>
        public ObisCodeOfMeteringPoint[] GetObisCodesOfMarketLocation(Guid marketLocationGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // A parameterized SQL query is used here instead of a stored procedure; the guid
                // is bound as a parameter, not placed into the text.
                using (DbCommand getCommand = db.GetSqlStringCommand("SELECT * FROM project_ObisCodes_Of_MeteringPoint WHERE MarketLocationID=@marketLocationID"))
                {
                    db.AddInParameter(getCommand, "marketLocationID", DbType.Guid, marketLocationGuid);

                    // Every matching relation row is converted by readObisCodesOfMeteringPoint
                    // into the returned array.
                    return readObisCodesOfMeteringPoint(db, getCommand);
                }
            }
            catch (Exception)
            {
                // Errors are rethrown unlogged.
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Liest die in der Datenbank gespeicherten Aktionen ein
        /// </summary>
        /// <returns>Aktionen</returns>
        public Definitions.Messaging.Action[] GetActions()
        {
            try
            {
                // The check is inverted compared with most methods: the success path returns
                // inside, and falling through means no authenticated user.
                if (AppContext != null)
                {
                    initDatabase();
                    // This overload loads the actions of all projects; the overload below filters
                    // by project.
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Messaging_Actions_GetAll"))
                    {
                        return readActions(db, selectCommand);
                    }
                }
                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Liest die in der Datenbank gespeicherten Aktionen ein
        /// </summary>
        /// <param name="projectGuid">Guid des Projektes</param>
        /// <returns>Aktionen</returns>
        public Definitions.Messaging.Action[] GetActions(Guid projectGuid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_Messaging_Actions_GetByProject"))
                    {
                        // Only actions of this project are returned by the procedure.
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, projectGuid);

                        return readActions(db, selectCommand);
                    }
                }
                throw new SecurityException(Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Shared by both GetActions overloads; each row becomes an Action through readAction, and
        /// an empty result gives an empty array.
        /// </summary>
        private static Definitions.Messaging.Action[] readActions(Database db, DbCommand selectCommand)
        {
            try
            {
                List<Definitions.Messaging.Action> result = new List<Definitions.Messaging.Action>();

                using (IDataReader reader = ExecuteReader(db, selectCommand))
                {
                    while (reader.Read())
                    {
                        result.Add(readAction(reader));
                    }
                }
                return result.ToArray();
            }
            catch (Exception ex)
            {
                // Failures are logged here and again by the calling GetActions overload.
                Log.LogEntry(99, ex.ToString(), LogCategories.Database, TraceEventType.Error);
                throw;
            }
        }
    }
}
