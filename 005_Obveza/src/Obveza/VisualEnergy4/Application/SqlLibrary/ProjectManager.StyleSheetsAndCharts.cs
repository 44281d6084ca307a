/*
 * Implements the data access for chart collections, charts and style sheets, the time zone lookups
 * for locations, projects and metering points, and the security tree of a project. Each public
 * data method follows the same pattern. It requires an authenticated AppContext, prepares the
 * shared db through initDatabase, and runs one named stored procedure. Rows are then mapped into
 * domain objects by the private getStyleSheet, getChartCollection and getChart readers. Chart
 * collections are loaded in two steps, with the collection row first and its charts through a
 * second query in getChartsOfCollection. Time zones are cached per location and per project in
 * dictionaries guarded by syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using System.Data;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;
using System.Data.Common;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Base;



namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {

        #region security


        /// <summary>
        /// Liefert alle Sicherheitsobjekt eines Projektes für die Prüfung, ob ein Benutzer 
        /// Leserechte oder Schreibrechte für ein Datenobjekt besitzt.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public SecuredProject GetSecuredProject(Guid projectGuid, string userName, string[] rolesOfUser)
        {

            initDatabase();


            try
            {
                // The authentication check comes after initDatabase here, so the database is
                // prepared even when the call is then refused.
                if (this.AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_GetSecuredObjects"))
                {
                    db.AddInParameter(selectStoredProc, "@ProjectID", DbType.Guid, projectGuid);

                    List<SecuredLocation> securedLocations = new List<SecuredLocation>();
                    // Keys are location ids and values collect the plans found so far for that
                    // location. This lets rows for one location arrive in any order and still end
                    // up in a single SecuredLocation.
                    Dictionary<Guid, List<SecuredDistributionPlan>> tempLocationDist = new Dictionary<Guid, List<SecuredDistributionPlan>>();

                    using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                    {
                        while (dataReader.Read())
                        {
                            // A row is used only when both ids are present. A row with either
                            // column null is dropped silently instead of failing on the Guid cast.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("L.ID")) &&
                                !dataReader.IsDBNull(dataReader.GetOrdinal("D.ID")))
                            {
                                Guid locationGuid = (Guid)dataReader["L.ID"];
                                Guid distributionPlanGuid = (Guid)dataReader["D.ID"];

                                if (!tempLocationDist.ContainsKey(locationGuid))
                                {
                                    tempLocationDist.Add(locationGuid, new List<SecuredDistributionPlan>());
                                   
                                }

                                tempLocationDist[locationGuid].Add(new SecuredDistributionPlan(userName, projectGuid, distributionPlanGuid));

                            }
                        }
                    }

                    // The order of the locations in the result follows the dictionary's
                    // enumeration, not the order of the rows.
                    foreach (Guid key in tempLocationDist.Keys)
                    {
                        securedLocations.Add(new SecuredLocation(userName, rolesOfUser, projectGuid, key, tempLocationDist[key].ToArray()));
                    }

                    return new SecuredProject(userName, rolesOfUser, projectGuid, securedLocations.ToArray());
                }


            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown with a bare throw, which keeps the
                // original stack trace. The other public methods in this file use the same
                // log-and-rethrow step.
                Log.LogEntry(99, e.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }




        #endregion security


        #region StyleSheets

        /// <summary>
        /// Returns null when the procedure yields no row. If it yields several rows, only the first
        /// one is mapped.
        /// </summary>
        public StyleSheet GetStyleSheet(Guid guid)
        {


            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();


                using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_StyleSheets_Get"))
                {
                    db.AddInParameter(selectStoredProc, "ID", DbType.Guid, guid);
                    StyleSheet styleSheet = null;


                    using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                    {
                        if (dataReader.Read())
                        {
                            styleSheet = getStyleSheet(dataReader);

                        }
                    }
                    return styleSheet;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Every row is mapped through getStyleSheet and collected. An empty array is returned when
        /// the project has none.
        /// </summary>
        public StyleSheet[] GetStyleSheetsOfProject(Guid projectGuid)
        {

            try
            {
                // Unlike GetStyleSheet, this method checks authentication inside the try block and
                // throws at the end. The SecurityException is therefore logged by the catch below
                // before it propagates.
                if (this.AppContext != null)
                {

                    List<StyleSheet> styleSheets = new List<StyleSheet>();

                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_StyleSheets_GetByProjectID"))
                    {
                        db.AddInParameter(selectStoredProc, "ProjectID", DbType.Guid, projectGuid);

                        using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                        {
                            while (dataReader.Read())
                            {

                                StyleSheet styleSheet = getStyleSheet(dataReader);

                                if (styleSheet != null)
                                {

                                    styleSheets.Add(styleSheet);

                                }

                            }
                        }

                        return styleSheets.ToArray();
                    }

                }
                throw new SecurityException(Resources.NoUserAuthenticated);

            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }
        /// <summary>
        /// Writes every field of the style sheet through one update procedure. It returns true
        /// whenever no exception was raised, and does not check how many rows were affected.
        /// </summary>
        public bool UpdateStyleSheet(StyleSheet styleSheet)
        {

            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand updateStoredProc = db.GetStoredProcCommand("project_StyleSheets_Update"))
                    {
                        db.AddInParameter(updateStoredProc, "ID", DbType.Guid, styleSheet.Guid);
                        db.AddInParameter(updateStoredProc, "ProjectID", DbType.Guid, styleSheet.ProjectGuid);

                        db.AddInParameter(updateStoredProc, "Name", DbType.String, styleSheet.Name);
                        db.AddInParameter(updateStoredProc, "Xml", DbType.Xml, styleSheet.Xml);
                        db.AddInParameter(updateStoredProc, "ContentType", DbType.String, styleSheet.ContentType);
                        // TargetReports is stored as a semicolon-joined string, for example [1,5]
                        // becomes "1;5". getStyleSheet splits this format back into numbers. A
                        // null TargetReports makes Select throw, and that exception is logged and
                        // rethrown.
                        string targetReportsString = string.Join(";", styleSheet.TargetReports.Select(x => x.ToString()).ToArray());
                        db.AddInParameter(updateStoredProc, "TargetReports", DbType.String, targetReportsString);

                        // Both null and empty descriptions are stored as database NULL.
                        // getStyleSheet then leaves Description unset when reading such a row
                        // back.
                        if (!string.IsNullOrEmpty(styleSheet.Description))
                        {
                            db.AddInParameter(updateStoredProc, "Description", DbType.String, styleSheet.Description);

                        }
                        else
                        {

                            db.AddInParameter(updateStoredProc, "Description", DbType.String, DBNull.Value);

                        }


                        // A null or zero-length image is written as DBNull. If adding a non-empty
                        // image throws, the parameter is added again with null as its value.
                        if (styleSheet.ImageData != null && styleSheet.ImageData.Length > 0)
                        {
                            try
                            {
                                db.AddInParameter(updateStoredProc, "ImageData", DbType.Binary, styleSheet.ImageData);
                            }
                            catch (Exception)
                            {
                                db.AddInParameter(updateStoredProc, "ImageData", DbType.Binary, null);
                            }
                        }
                        else
                        {
                            db.AddInParameter(updateStoredProc, "ImageData", DbType.Binary, DBNull.Value);

                        }

                        ExecuteNonQuery(db, updateStoredProc);
                    }

                    return true;
                }
                throw new SecurityException(Resources.NoUserAuthenticated);

            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;

            }
        }
        /// <summary>
        /// Deletes by id and returns true once the procedure has run, whether or not a row existed.
        /// </summary>
        public bool DeleteStyleSheet(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand updateStoredProc = db.GetStoredProcCommand("project_StyleSheets_Delete"))
                    {
                        db.AddInParameter(updateStoredProc, "ID", DbType.Guid, guid);

                        ExecuteNonQuery(db, updateStoredProc);

                        return true;
                    }
                }
                throw new SecurityException(Resources.NoUserAuthenticated);

            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;

            }
        }

        /// <summary>
        /// Maps the current reader row to a StyleSheet. ID and ProjectID must be non-null because
        /// they are cast directly, while Description and ImageData are checked for NULL first.
        /// </summary>
        private StyleSheet getStyleSheet(IDataReader dataReader)
        {

            try
            {
                StyleSheet styleSheet = new StyleSheet { Guid = (Guid)dataReader["ID"], ProjectGuid = (Guid)dataReader["ProjectID"], Name = dataReader["Name"].ToString(), Xml = dataReader["Xml"].ToString(), ContentType = dataReader["ContentType"].ToString() };

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Description")))
                {

                    styleSheet.Description = dataReader["Description"].ToString();


                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ImageData")))
                {

                    styleSheet.ImageData = (byte[])dataReader["ImageData"];

                }
                string targetReportsString = dataReader["TargetReports"].ToString();


                List<int> reports = new List<int>();
                // Entries that are not integers are skipped. For example, "1;5;x;" splits into
                // "1", "5", "x" and "", and only 1 and 5 are kept. An empty column yields an empty
                // array.
                foreach (string report in targetReportsString.Split(';'))
                {
                    int idReport = 0;
                    if (int.TryParse(report, out idReport))
                        reports.Add(idReport);
                }
                styleSheet.TargetReports = reports.ToArray();

                return styleSheet;

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion StyleSheets



        #region TimeZone

        /// <summary>
        /// The lock makes the check and the Add atomic. Without it, two threads missing the same
        /// key could both call Add, and Dictionary.Add throws on a duplicate key.
        /// </summary>
        public TimeZoneInfo GetTimeZoneInfoOfLocation(Guid locationGuid)
        {
            lock (syncRoot)
            {
                if (locationTimeZoneCache.ContainsKey(locationGuid))
                {

                    return locationTimeZoneCache[locationGuid];

                }
                else
                {
                    // The database lookup of the zone id runs while the lock is held.
                    // FindSystemTimeZoneById throws for an id the system does not know, and in
                    // that case nothing is cached, so the next call repeats the lookup.
                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(this.GetTimeZoneIdOfLocation(locationGuid));
                    locationTimeZoneCache.Add(locationGuid, timeZoneInfo);
                    return timeZoneInfo;

                }
            }

        }
        /// <summary>
        /// Works the same way as GetTimeZoneInfoOfLocation, but uses the separate project cache and
        /// the project's time zone id.
        /// </summary>
        public TimeZoneInfo GetTimeZoneInfoOfProject(Guid projectGuid)
        {
            lock (syncRoot)
            {
                if (projectTimeZoneCache.ContainsKey(projectGuid))
                {
                    return projectTimeZoneCache[projectGuid];

                }
                else
                {
                    TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(this.GetTimeZoneIdOfProject(projectGuid));
                    projectTimeZoneCache.Add(projectGuid, timeZoneInfo);
                    return timeZoneInfo;

                }
            }

        }

        /// <summary>
        /// Falls back to TimeZoneInfo.Local, the zone of the machine running this code, when no
        /// metering point is found for the id.
        /// </summary>
        public TimeZoneInfo GetTimeZoneInfoOfMeteringPoint(Guid meteringPointGuid)
        {

            MeteringPointBase meteringPointBase = GetMeteringPointBase(meteringPointGuid, true);

            if (meteringPointBase == null)
            {

                return TimeZoneInfo.Local;

            }


            return GetTimeZoneInfoOfMeteringPoint(meteringPointBase);
        }

        /// <summary>
        /// A metering point's zone is the zone of its location, so the result is taken from the
        /// location cache.
        /// </summary>
        public TimeZoneInfo GetTimeZoneInfoOfMeteringPoint(MeteringPointBase meteringPointBase)
        {

            if (meteringPointBase == null)
            {

                return TimeZoneInfo.Local;

            }


            return GetTimeZoneInfoOfLocation(meteringPointBase.LocationID);
        }

        #endregion timezone
        #region Charts
        /// <summary>
        /// Finds the collection attached to a given object. The charts are loaded only after the
        /// reader block has closed, through a separate query. The method returns null when no row
        /// matches or when the row's collection type cannot be parsed.
        /// </summary>
        public ChartCollection GetChartCollectionForObject(ObjectType objectType, Guid objectGuid)
        {

            try
            {
                if (this.AppContext != null)
                {
                    ChartCollection chartCollection = null;

                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_ChartCollections_GetForObject"))
                    {
                        db.AddInParameter(selectStoredProc, "ObjectID", DbType.Guid, objectGuid);
                        // The enum value is passed here as is, while UpdateChartCollection passes
                        // ObjectType.ToString() for the same parameter name.
                        db.AddInParameter(selectStoredProc, "ObjectType", DbType.String, objectType);


                        using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                        {

                            if (dataReader.Read())
                            {
                                chartCollection = getChartCollection(dataReader);
                            }


                        }
                        if (chartCollection != null)
                        {
                            chartCollection.Charts = getChartsOfCollection(chartCollection.Guid);
                        }
                        return chartCollection;
                    }
                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }
        /// <summary>
        /// Returns null in the same two cases as GetChartCollectionForObject; otherwise the charts
        /// are always filled in.
        /// </summary>
        public ChartCollection GetChartCollection(Guid guid)
        {

            try
            {
                if (this.AppContext != null)
                {
                    ChartCollection chartCollection = null;

                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_ChartCollections_Get"))
                    {
                        db.AddInParameter(selectStoredProc, "ID", DbType.Guid, guid);


                        using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                        {

                            if (dataReader.Read())
                            {
                                chartCollection = getChartCollection(dataReader);
                            }


                        }

                        if (chartCollection != null)
                        {
                            chartCollection.Charts = getChartsOfCollection(chartCollection.Guid);
                        }

                        return chartCollection;
                    }
                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Returns null when the ChartCollectionType text does not parse into the enum. Callers
        /// treat that as "no collection" and skip the row. Enum.TryParse also accepts numeric text,
        /// so "0" is accepted as well as member names.
        /// </summary>
        private ChartCollection getChartCollection(IDataReader dataReader)
        {

            try
            {

                ChartCollection.ChartCollectionTypes chartCollectionType = ChartCollection.ChartCollectionTypes.Default;

                if (!Enum.TryParse<ChartCollection.ChartCollectionTypes>(dataReader["ChartCollectionType"].ToString(), out chartCollectionType))
                {
                    return null;
                }

                // The ID column is read as text and turned back into a Guid below. A NULL ID would
                // give an empty string, and new Guid would then throw a FormatException.
                string guid = dataReader["ID"].ToString();
                string name = dataReader["Name"].ToString();
                Guid projectGuid = (Guid)dataReader["ProjectID"];
                Guid parentGuid = (Guid)dataReader["ParentFolderID"];
                // Unlike the collection type, an unknown ObjectType text is not tolerated:
                // Enum.Parse throws. That exception propagates to the calling method's logging
                // catch.
                ObjectType objectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ObjectType"].ToString());
                Guid objectGuid = (Guid)dataReader["ObjectID"];
                DateTime created = (DateTime)dataReader["Created"];
                DateTime changed = (DateTime)dataReader["Changed"];
                string changedBy = dataReader["ChangedBy"].ToString();
                string readRule = dataReader["ReadRule"].ToString();
                string editRule = dataReader["EditRule"].ToString();

                ChartCollection chartCollection = new ChartCollection { Guid = new Guid(guid), Name = name, ProjectGuid = projectGuid, ParentFolderGuid = parentGuid, ObjectType = objectType, ObjectGuid = objectGuid, Created = created, Changed = changed, ChangedBy = changedBy, ReadRule = readRule, EditRule = editRule, ChartCollectionType = chartCollectionType };

                return chartCollection;

            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Loads all charts that belong to one collection. It has its own authentication check and
        /// logging, so it can throw a SecurityException even when called from a public method that
        /// already passed the check.
        /// </summary>
        private Chart[] getChartsOfCollection(Guid guid)
        {

            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_Charts_GetForCollection"))
                    {
                        db.AddInParameter(selectStoredProc, "ChartCollectionsID", DbType.Guid, guid);

                        List<Chart> charts = new List<Chart>();

                        using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                        {
                            while (dataReader.Read())
                            {

                                Chart chart = getChart(dataReader);

                                if (chart != null)
                                {

                                    charts.Add(chart);

                                }

                            }
                        }

                        return charts.ToArray();
                    }

                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }
        /// <summary>
        /// Deletes the collection row by id and returns true once the procedure has run.
        /// </summary>
        public bool DeleteChartCollection(Guid guid)
        {

            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_ChartCollections_Delete"))
                    {
                        db.AddInParameter(selectStoredProc, "ID", DbType.Guid, guid);

                        ExecuteNonQuery(db, selectStoredProc);

                        return true;
                    }
                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// First writes the collection row, then writes each chart with its position as the new
        /// Rank. ChangedBy is always taken from the current user, not from the passed object.
        /// </summary>
        public bool UpdateChartCollection(ChartCollection chartCollection)
        {

            try
            {


                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand updateStoredProc = db.GetStoredProcCommand("project_ChartCollections_Update"))
                    {

                        db.AddInParameter(updateStoredProc, "ID", DbType.Guid, chartCollection.Guid);
                        db.AddInParameter(updateStoredProc, "Name", DbType.String, chartCollection.Name);

                        db.AddInParameter(updateStoredProc, "ProjectID", DbType.Guid, chartCollection.ProjectGuid);
                        db.AddInParameter(updateStoredProc, "ParentFolderID", DbType.Guid, chartCollection.ParentFolderGuid);
                        db.AddInParameter(updateStoredProc, "ObjectType", DbType.String, chartCollection.ObjectType.ToString());
                        db.AddInParameter(updateStoredProc, "ObjectID", DbType.Guid, chartCollection.ObjectGuid);
                        db.AddInParameter(updateStoredProc, "ChangedBy", DbType.String, this.AppContext.UserName);
                        db.AddInParameter(updateStoredProc, "ReadRule", DbType.String, chartCollection.ReadRule);
                        db.AddInParameter(updateStoredProc, "EditRule", DbType.String, chartCollection.EditRule);
                        db.AddInParameter(updateStoredProc, "ChartCollectionType", DbType.String, chartCollection.ChartCollectionType.ToString());

                        ExecuteNonQuery(db, updateStoredProc);
                    }

                    // Ranks follow the array order, so charts [a,b,c] get ranks 0, 1 and 2. rank
                    // is incremented even when a chart's update fails, so the later charts keep
                    // their array positions.
                    int rank = 0;
                    // A null Charts array throws at this point, after the collection row has
                    // already been written. The exception is then logged and rethrown.
                    foreach (Chart chart in chartCollection.Charts)
                    {
                        try
                        {
                            chart.Rank = rank;
                            this.UpdateChart(chart);
                        }
                        catch (Exception)
                        {
                            // A failure while updating one chart is swallowed and not logged. The
                            // loop continues with the remaining charts, and the method still
                            // returns true.
                            ;// ignore
                        }
                        rank++;


                    }

                    return true;

                }
                throw new SecurityException(Resources.NoUserAuthenticated);

            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Loads the collections without their charts, so each returned Charts property is left as
        /// the object created it.
        /// </summary>
        public ChartCollection[] GetChartCollectionsForProject(Guid projectGuid)
        {
            return GetChartCollectionsForProject(projectGuid, false);
        }
        public ChartCollection[] GetChartCollectionsForProject(Guid projectGuid, bool loadCharts)
        {

            try
            {
                if (this.AppContext != null)
                {

                    List<ChartCollection> chartCollections = new List<ChartCollection>();

                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_ChartCollections_GetForProject"))
                    {
                        db.AddInParameter(selectStoredProc, "ProjectID", DbType.Guid, projectGuid);


                        using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                        {
                            while (dataReader.Read())
                            {

                                // Rows whose collection type does not parse come back as null and
                                // are left out of the result.
                                ChartCollection chartCollection = getChartCollection(dataReader);

                                if (chartCollection != null)
                                {
                                    // When loadCharts is set, one extra query per collection runs
                                    // while this reader is still open.
                                    if (loadCharts)
                                    {
                                        chartCollection.Charts = getChartsOfCollection(chartCollection.Guid);
                                    }
                                    chartCollections.Add(chartCollection);
                                }

                            }
                        }
                        return chartCollections.ToArray();
                    }

                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Liefert alle Charts.
        /// </summary>
        /// <remarks>Es werden keine Objektrechte geprüft, Funktion nur für den Supervisor.</remarks>
        /// <returns></returns>
        public Chart[] GetCharts()
        {

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                // Authentication is the only check here. Every chart in the store is returned,
                // with no filter by project or collection.
                initDatabase();


                using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_Charts_GetAll"))
                {
                
                    List<Chart> charts = new List<Chart>();


                    using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                    {
                        while (dataReader.Read())
                        {
                            

                            Chart chart = getChart(dataReader);

                            if (chart != null)
                            {
                                charts.Add(chart);

                            }
                        }
                    }
                    return charts.ToArray();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Looks up a chart by its Guid id. It returns null when no row matches and maps only the
        /// first row otherwise.
        /// </summary>
        public Chart GetChart(Guid guid)
        {


            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();


                using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_Charts_Get"))
                {
                    db.AddInParameter(selectStoredProc, "ID", DbType.Guid, guid);
                    Chart chart = null;


                    using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                    {
                        if (dataReader.Read())
                        {
                            chart = getChart(dataReader);

                        }
                    }
                    return chart;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Looks up by the string ChartID column rather than by the Guid key. If several rows share
        /// the same ChartID, only the first is returned.
        /// </summary>
        public Chart GetChart(string chartID)
        {


            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                initDatabase();


                using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_Charts_GetByChartID"))
                {
                    db.AddInParameter(selectStoredProc, "ChartID", DbType.String, chartID);
                    Chart chart = null;


                    using (IDataReader dataReader = ExecuteReader(db, selectStoredProc))
                    {
                        if (dataReader.Read())
                        {
                            chart = getChart(dataReader);

                        }
                    }
                    return chart;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Writes every chart field, and ChangedBy is always set to the current user. Rank is sent
        /// as DbType.Int16, so the procedure receives it as a 16-bit value.
        /// </summary>
        public bool UpdateChart(Chart chart)
        {

            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand updateStoredProc = db.GetStoredProcCommand("project_Charts_Update"))
                    {
                        db.AddInParameter(updateStoredProc, "ID", DbType.Guid, chart.Guid);
                        db.AddInParameter(updateStoredProc, "Title", DbType.String, chart.Title);
                        db.AddInParameter(updateStoredProc, "ChartID", DbType.String, chart.ChartId);
                        db.AddInParameter(updateStoredProc, "Json", DbType.String, chart.Json);
                        db.AddInParameter(updateStoredProc, "ChangedBy", DbType.String, this.AppContext.UserName);
                        db.AddInParameter(updateStoredProc, "ChartCollectionsID", DbType.Guid, chart.ChartCollectionsGuid);
                        db.AddInParameter(updateStoredProc, "Rank", DbType.Int16, chart.Rank);

                        // The image is added without a null or length check. Only an exception
                        // from AddInParameter causes the retry with null.
                        try
                        {
                            db.AddInParameter(updateStoredProc, "Image", DbType.Binary, chart.Image);

                        }
                        catch (Exception)
                        {
                            db.AddInParameter(updateStoredProc, "Image", DbType.Binary, null);

                        }
                        ExecuteNonQuery(db, updateStoredProc);
                    }

                    return true;
                }
                throw new SecurityException(Resources.NoUserAuthenticated);

            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes by Guid and returns true once the procedure has run, whether or not a row
        /// existed.
        /// </summary>
        public bool DeleteChart(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_Charts_Delete"))
                    {
                        db.AddInParameter(selectStoredProc, "ID", DbType.Guid, guid);

                        ExecuteNonQuery(db, selectStoredProc);

                        return true;
                    }
                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// Deletes by the string ChartID through its own procedure, using the same key that
        /// GetChart(string) looks up.
        /// </summary>
        public bool DeleteChart(string chartID)
        {

            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectStoredProc = db.GetStoredProcCommand("project_Charts_DeleteByChartID"))
                    {
                        db.AddInParameter(selectStoredProc, "ChartID", DbType.String, chartID);

                        ExecuteNonQuery(db, selectStoredProc);

                        return true;
                    }
                }
                throw new SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception Ex)
            {
                Log.LogEntry(99, Ex.ToString(), LogCategories.ExceptionData, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Maps one chart row. ID and ChartCollectionsID are read as text and parsed back into
        /// Guids, so both columns must be non-null or new Guid throws. Image is the only column
        /// checked for NULL. Rank is not set from the row.
        /// </summary>
        private Chart getChart(IDataReader dataReader)
        {

            try
            {
                string guid = dataReader["ID"].ToString();
                string title = dataReader["Title"].ToString();
                string chartId = dataReader["ChartID"].ToString();
                string json = dataReader["Json"].ToString();
                DateTime created = (DateTime)dataReader["Created"];
                DateTime changed = (DateTime)dataReader["Changed"];
                string changedBy = dataReader["ChangedBy"].ToString();
                string chartCollectionGuid = dataReader["ChartCollectionsID"].ToString();

                Chart chart = new Chart { Guid = new Guid(guid), Title = title, ChartId = chartId, Json = json, Created = created, Changed = changed, ChangedBy = changedBy, ChartCollectionsGuid = new Guid(chartCollectionGuid) };


                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Image")))
                {

                    chart.Image = (byte[])dataReader["Image"];

                }


                return chart;

            }
            catch (Exception)
            {
                throw;
            }
        }

        

        #endregion charts

    
    }
}
