/*
 * Reads and writes D3AreaMark records, login attempts and metering points through stored
 * procedures, and reconciles OBIS period lengths with the countries of the project locations. Most
 * public methods follow one pattern: throw SecurityException when AppContext is null, call
 * initDatabase, build a stored-procedure command on db, run it through ExecuteReader or
 * ExecuteNonQuery, and map each row with a private reader such as getAreaMark or getLoginAttempt.
 * Area mark arrays are written as JSON text in UpdateAreaMark and parsed back in getAreaMark, so
 * the two must keep the same serializer types and encoding. Write, delete and login methods log
 * any exception with Log.LogEntry before rethrowing; the area mark readers rethrow without
 * logging.
 */
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using static Obveza.VisualEnergy4.Definitions.Constants;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Web.D3Chart;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Text;
using SqlService = Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources;
using Res = Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager :
        ManagerBase,
        IEnergyMeterReadingDAL,
        ITariffDAL,
        IFileInfoDAL,
        ILoadProfileDAL,
                IExportSettingsDAL
    {
        /// <summary>
        /// Collects one period length per ObisGroupA from the countries of every location of every
        /// project, then changes the shared ObisCode period lengths where that agreed value differs
        /// from the built-in default. If two countries disagree, for example 15 for a group in one
        /// country and 60 in another, the group is set to 0 and never applied. No country lookup
        /// happens for a project without locations.
        /// </summary>
        public void UpdateObisCodePeriodLengths() {
            // A value of 0 in this map marks a group whose countries disagree; the second loop
            // skips every such group.
            Dictionary<ObisGroupA, byte> defaultPeriods = new Dictionary<ObisGroupA, byte>();

            // Find all used default periods
            foreach (Project project in GetProjects(false))
            { 
                // Each location's country is found by passing its Address.City.Region.CountryId to
                // symbolLibManager.GetCountry, so every location needs a full address chain.
                foreach (Location location in GetLocations(project.Guid, false))
                {
                    // Retrieve the default periods of the used countries (=> location)
                    foreach (KeyValuePair<ObisGroupA, byte> keyValuePair in symbolLibManager.GetCountry(location.Address.City.Region.CountryId).PeriodLengths)
                    {
                        // The first country seen for a group sets its value; later countries are
                        // only compared against it.
                        if (!defaultPeriods.ContainsKey(keyValuePair.Key))
                        {
                            defaultPeriods.Add(keyValuePair.Key, keyValuePair.Value);
                        }
                        else
                        {
                            // There is already a default period => if the period lengths are different 
                            // => log an error message + reset period to 0
                            if (keyValuePair.Value != defaultPeriods[keyValuePair.Key])
                            {
                                // Once a group is set to 0, any later country with a nonzero value
                                // differs again, so the conflict is logged as Fatal once per
                                // mismatching location, not once per group.
                                InsertLog(Guid.Empty, "Period lengths of OBIS Group A '" + Obveza.Utility.DotNet.EnumStringResourceConverter.GetString(keyValuePair.Key) + "' cannot be changed because there are different settings in used countries.",
                                    DateTime.UtcNow, (int)LogScopes.Fatal, (int)LogCategories.Database, GetType().Name);
                                // Resetting to 0 rather than removing the key keeps later
                                // countries from adding the group again with their own value.
                                defaultPeriods[keyValuePair.Key] = 0;
                            }
                        }
                    }
                }
            }

            // Update all periods in the ObisCode.Periods Dictionary
            foreach (ObisGroupA obisGroupA in defaultPeriods.Keys)
            { 
                // The country values are bytes and the built-in default is a short, so the
                // comparison below widens the byte.
                short defaultPeriodLength = ObisCode.GetDefaultPeriodLength(obisGroupA);
                // Skips conflicting groups (0) and groups whose agreed value already equals the
                // default, so ChangePeriodLengths runs only for a real change.
                if (defaultPeriods[obisGroupA] != 0 && defaultPeriods[obisGroupA] != defaultPeriodLength)
                {
                    try {
                        // Each successful change is logged with the Start scope and the Config
                        // category.
                        ObisCode.ChangePeriodLengths(obisGroupA, (short)defaultPeriods[obisGroupA]);
                        InsertLog(Guid.Empty, "Period lengths of OBIS Group A '" + Obveza.Utility.DotNet.EnumStringResourceConverter.GetString(obisGroupA) + "' changed.",
                            DateTime.UtcNow, (int)LogScopes.Start, (int)LogCategories.Config, GetType().Name);
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        // Only SqlException is caught and logged as a warning, after which the
                        // loop continues with the next group; any other exception stops the loop
                        // and leaves later groups unchanged.
                        InsertLog(Guid.Empty, ex.Message,
                            DateTime.UtcNow, (int)LogScopes.Warning, (int)LogCategories.Database, GetType().Name);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Gets the default period length of a OBIS code.
        /// </summary>
        /// <param name="obisGroupA">The group to retrieve the default period length for.</param>
        /// <returns></returns>
        [Obsolete("GetDefaultPeriodLength is deprecated. A metering point may have several periods defined by the OBIS code. This method returns a default period of the country.")]
        public short GetDefaultPeriodLength(Guid locationId, ObisGroupA obisGroupA)
        {
            // An unknown location falls back to the built-in default for the group instead of
            // failing.
            Location location = GetLocation(locationId, false);
            if (location == null)
            {
                return ObisCode.GetDefaultPeriodLength(obisGroupA);
            }

            // Reads the country through the location's navigation chain, not through
            // symbolLibManager as UpdateObisCodePeriodLengths does.
            Dictionary<ObisGroupA, byte> countryPeriods = location.Address.City.Region.Country.PeriodLengths;

            // A country without an entry for this group also falls back to the built-in default.
            if (!countryPeriods.ContainsKey(obisGroupA))
            {
                return  ObisCode.GetDefaultPeriodLength(obisGroupA);
            }

            // The byte value is widened to short; a stored 0 is returned as 0 and not replaced by
            // the default.
            return countryPeriods[obisGroupA];
        }

        /// <summary>
        /// Returns every area mark in the order the stored procedure yields them, with no sorting
        /// here.
        /// </summary>
        public D3AreaMark[] GetAreaMarks()
        {
            try
            {
                // The authentication check comes before initDatabase, so an unauthenticated call
                // never touches the database.
                if (this.AppContext == null)
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
                // initDatabase must run before db is used to build the command.
                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_AreaMarks_GetAll"))
                {
                    List<D3AreaMark> areaMarks = new List<D3AreaMark>();

                    // Execute the SQL select
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            // Any cast or JSON error inside getAreaMark propagates and aborts the
                            // whole list, so one bad row makes the call fail.
                            D3AreaMark areaMark = getAreaMark(dataReader);

                            if (areaMark != null)
                            {
                                areaMarks.Add(areaMark);
                            }
                        }
                    }

                    return areaMarks.ToArray();
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged with no logging, unlike UpdateAreaMark and DeleteAreaMark.
                throw;
            }
        }

        /// <summary>
        /// Returns the area marks of one project, the only list variant that is sorted.
        /// </summary>
        public D3AreaMark[] GetAreaMarksOfProject(Guid projectGuid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_AreaMarks_GetByProjectID"))
                {
                    db.AddInParameter(dbCommand, "ProjectID", DbType.Guid, projectGuid);

                    List<D3AreaMark> areaMarks = new List<D3AreaMark>();

                    // Execute the SQL select
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            D3AreaMark areaMark = getAreaMark(dataReader);

                            if (areaMark != null)
                            {
                                areaMarks.Add(areaMark);
                            }
                        }
                    }

                    // Sorts in memory by Name with the default string comparer; rows keep the
                    // order of the procedure for equal names.
                    return areaMarks.OrderBy(x => x.Name).ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as GetAreaMarksOfProject but filtered by location and returned unsorted.
        /// </summary>
        public D3AreaMark[] GetAreaMarksOfLocation(Guid locationGuid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_AreaMarks_GetByLocationID"))
                {
                    db.AddInParameter(dbCommand, "LocationID", DbType.Guid, locationGuid);

                    List<D3AreaMark> areaMarks = new List<D3AreaMark>();

                    // Execute the SQL select
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            D3AreaMark areaMark = getAreaMark(dataReader);

                            if (areaMark != null)
                            {
                                areaMarks.Add(areaMark);
                            }
                        }
                    }

                    return areaMarks.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no row matches; if the procedure yields several rows, only the first
        /// is mapped.
        /// </summary>
        public D3AreaMark GetAreaMark(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
                initDatabase();
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_AreaMarks_Get"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);

                    D3AreaMark areaMark = null;

                    // Execute the SQL select
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // A single Read is enough because only one area mark is expected per ID.
                        if (dataReader.Read())
                        {
                            areaMark = getAreaMark(dataReader);
                        }
                    }

                    return areaMark;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes every field of the area mark through project_AreaMarks_Update and returns true,
        /// or throws; false is never returned. Null or empty values are stored as database NULL so
        /// that getAreaMark can read them back into the same defaults.
        /// </summary>
        public bool UpdateAreaMark(D3AreaMark areaMark)
        {
            // Log the error message
            try
            {
                // Fail if there is no user authenticated:
                if (this.AppContext != null)
                {

                    // Initialize the database:
                    initDatabase();

                    // Use the stored procedure:
                    using (DbCommand dbCommand = db.GetStoredProcCommand("project_AreaMarks_Update"))
                    {

                        // Add all paramters:
                        db.AddInParameter(dbCommand, "ID", DbType.Guid, areaMark.Guid);
                        // Name is passed as is; getAreaMark casts the column straight to string,
                        // so a NULL name stored here would make later reads of this row fail.
                        db.AddInParameter(dbCommand, "Name", DbType.String, areaMark.Name);
                        db.AddInParameter(dbCommand, "ProjectID", DbType.Guid, areaMark.ProjectGuid);

                        // Guid.Empty is stored as NULL, and getAreaMark reads NULL back as a null
                        // LocationGuid, so an empty location does not round trip as Guid.Empty.
                        if (areaMark.LocationGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(dbCommand, "LocationID", DbType.Guid, DBNull.Value);
                        }
                        else
                        {
                            db.AddInParameter(dbCommand, "LocationID", DbType.Guid, areaMark.LocationGuid);
                        }

                        // The enum is stored as its integer value and cast back from int in
                        // getAreaMark.
                        db.AddInParameter(dbCommand, "Type", DbType.Int32, (int)areaMark.Type);

                        // Null and empty day arrays are both stored as NULL, and getAreaMark turns
                        // NULL into an empty array, so both read back as empty.
                        if (areaMark.Days == null || areaMark.Days.Length == 0)
                        {
                            db.AddInParameter(dbCommand, "Days", DbType.String, DBNull.Value);
                        }
                        else
                        {
                            string serializedDays = "";

                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                // Days are written as a JSON array, for example the days 1 and 3
                                // become the text [1,3].
                                new DataContractJsonSerializer(typeof(int[])).WriteObject(memoryStream, areaMark.Days);
                                // Encoding.Default is also used in getAreaMark to turn the text
                                // back into bytes; changing one side alone can break non-ASCII
                                // content.
                                serializedDays = Encoding.Default.GetString(memoryStream.ToArray());
                            }

                            db.AddInParameter(dbCommand, "Days", DbType.String, serializedDays);
                        }

                        // Rows follow the same rule as Days: null or empty becomes NULL, which
                        // reads back as an empty array.
                        if (areaMark.Rows == null || areaMark.Rows.Length == 0)
                        {
                            db.AddInParameter(dbCommand, "Rows", DbType.String, DBNull.Value);
                        }
                        else
                        {
                            string serializedRows = "";

                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                // The serializer type here must match the D3AreaMarkRow[] type
                                // that getAreaMark uses to read the column back.
                                new DataContractJsonSerializer(typeof(Obveza.VisualEnergy4.Web.D3Chart.D3AreaMarkRow[])).WriteObject(memoryStream, areaMark.Rows);
                                serializedRows = Encoding.Default.GetString(memoryStream.ToArray());
                            }

                            db.AddInParameter(dbCommand, "Rows", DbType.String, serializedRows);
                        }

                        // The V property is stored under the parameter V1; getAreaMark reads the
                        // V1 column back into V.
                        if (!areaMark.V.HasValue)
                        {
                            db.AddInParameter(dbCommand, "V1", DbType.Double, DBNull.Value);
                        }
                        else
                        {
                            db.AddInParameter(dbCommand, "V1", DbType.Double, areaMark.V.Value);
                        }

                        if (!areaMark.V2.HasValue)
                        {
                            db.AddInParameter(dbCommand, "V2", DbType.Double, DBNull.Value);
                        }
                        else
                        {
                            db.AddInParameter(dbCommand, "V2", DbType.Double, areaMark.V2.Value);
                        }

                        if (!areaMark.CalendarObjectType.HasValue)
                        {
                            db.AddInParameter(dbCommand, "CalendarObjectType", DbType.Int32, DBNull.Value);
                        }
                        else
                        {
                            // The nullable value is passed boxed; only its presence decides
                            // between NULL and a value.
                            db.AddInParameter(dbCommand, "CalendarObjectType", DbType.Int32, areaMark.CalendarObjectType);
                        }

                        if (!areaMark.CalendarGuid.HasValue)
                        {
                            db.AddInParameter(dbCommand, "CalendarGuid", DbType.Guid, DBNull.Value);
                        }
                        else
                        {
                            // Same NULL handling as CalendarObjectType, for the calendar Guid.
                            db.AddInParameter(dbCommand, "CalendarGuid", DbType.Guid, areaMark.CalendarGuid);
                        }

                        if (!areaMark.EventStorageLine.HasValue)
                        {
                            db.AddInParameter(dbCommand, "EventStorageLine", DbType.Byte, DBNull.Value);
                        }
                        else
                        {
                            // Stored as a byte; getAreaMark unboxes the column straight to byte.
                            db.AddInParameter(dbCommand, "EventStorageLine", DbType.Byte, areaMark.EventStorageLine);
                        }

                        // ChangedBy always comes from the current user, not from the ChangedBy
                        // value on the object.
                        db.AddInParameter(dbCommand, "ChangedBy", DbType.String, this.AppContext.UserName);

                        if (areaMark.ObisCode == null)
                        {
                            db.AddInParameter(dbCommand, "ObisCode", DbType.String, DBNull.Value);
                        }
                        else
                        {
                            // Only the code string is stored; getAreaMark rebuilds the object with
                            // getObisCode and D3ObisCode.FromObisCode.
                            db.AddInParameter(dbCommand, "ObisCode", DbType.String, areaMark.ObisCode.Code);
                        }

                        // A null color is passed as is; getAreaMark substitutes #ddd whenever the
                        // column is NULL.
                        db.AddInParameter(dbCommand, "Color", DbType.String, areaMark.Color);
                        db.AddInParameter(dbCommand, "DrawAsLine", DbType.Boolean, areaMark.DrawAsLine);
                        
                        // Created and Changed are not sent; any value in the object for them is
                        // ignored here.
                        ExecuteNonQuery(db, dbCommand);
                    }
                    return true;
                }
                else
                {
                    // Thrown inside the try block, so a missing user is logged below before the
                    // exception leaves the method.
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
            } catch (Exception ex)
            {
                // Logs the full exception text, stack trace included, with event ID 99 under the
                // Error category, then rethrows the same exception.
                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Deletes by ID and returns true after the procedure runs; a missing ID is not detected
        /// here, so it also returns true unless the procedure raises an error.
        /// </summary>
        public bool DeleteAreaMark(Guid guid)
        {
            // Log the error message
            try
            {
                // Fail if there is no user authenticated:
                if (this.AppContext != null)
                {
                    // Initialize the database:
                    initDatabase();

                    // Use the stored procedure:
                    using (DbCommand dbCommand = db.GetStoredProcCommand("project_AreaMarks_Delete"))
                    {
                        // Add all paramters:
                        db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
                        // The command is disposed when the using block ends, even though true is
                        // returned from inside it.
                        ExecuteNonQuery(db, dbCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                // Same logging as UpdateAreaMark: event ID 99, full exception text, then rethrow.
                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Gets the object of the given <paramref name="dataReader"/>.
        /// </summary>
        /// <param name="dataReader">The <see cref="T:IDataReader"/> to use.</param>
        /// <returns></returns>
        private D3AreaMark getAreaMark(IDataReader dataReader)
        {
            try
            {
                // ID, Name, ProjectID, Type, Created, Changed and DrawAsLine are cast directly, so
                // a NULL in any of them throws InvalidCastException and fails the whole read.
                Guid areaMarkGuid = (Guid)dataReader["ID"];
                string name = (string)dataReader["Name"];
                Guid projectGuid = (Guid)dataReader["ProjectID"];

                Guid? locationGuid = null;
                // Optional columns are checked with IsDBNull first and keep their null or default
                // value when empty.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationID")))
                {
                    locationGuid = (Guid)dataReader["LocationID"];
                }

                D3AreaMarkTypes type = (D3AreaMarkTypes)(int)dataReader["Type"];

                // Starts as an empty array so a NULL column yields an empty array, never null,
                // matching how UpdateAreaMark stores empty arrays.
                D3AreaMarkRow[] rows = new D3AreaMarkRow[0];

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Rows")))
                {
                    string rowsJsonString = dataReader["Rows"].ToString();
                    // The text is turned back into bytes with Encoding.Default, the same encoding
                    // UpdateAreaMark used to build it.
                    using (MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.Default.GetBytes(rowsJsonString)))
                    {
                        rows = new DataContractJsonSerializer(typeof(D3AreaMarkRow[])).ReadObject(memoryStream) as D3AreaMarkRow[];
                    }
                }

                // Same empty-array default as rows, so callers can read Days without a null check
                // when the column is NULL.
                int[] days = new int[0];

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Days")))
                {
                    string daysJsonString = dataReader["Days"].ToString();
                    using (MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.Default.GetBytes(daysJsonString)))
                    {
                        days =  new DataContractJsonSerializer(typeof(int[])).ReadObject(memoryStream) as int[];
                    }
                }

                double? v = null;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("V1")))
                {
                    // The column is unboxed as decimal and then converted to double, so the column
                    // must come back as a decimal type or the unboxing throws.
                    v = (double)(decimal)dataReader["V1"];
                }

                double? v2 = null;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("V2")))
                {
                    v2 = (double)(decimal)dataReader["V2"];
                }

                int? calendarObjectType = null;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("CalendarObjectType")))
                {
                    // Unboxed straight to int, so the column must be an int type.
                    calendarObjectType = (int)dataReader["CalendarObjectType"];
                }

                Guid? calendarGuid = null;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("CalendarGuid")))
                {
                    calendarGuid = (Guid)dataReader["CalendarGuid"];
                }

                byte? eventStorageLine = null;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("EventStorageLine")))
                {
                    // Unboxing to byte needs a byte-typed column; any wider integer type throws
                    // InvalidCastException.
                    eventStorageLine = (byte)dataReader["EventStorageLine"];
                }

                DateTime created = (DateTime)dataReader["Created"];
                DateTime changed = (DateTime)dataReader["Changed"];
                // ToString turns a NULL ChangedBy into an empty string instead of throwing.
                string changedBy = (string)dataReader["ChangedBy"].ToString();

                D3ObisCode obisCode = null;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ObisCode")))
                {
                    // The stored text is parsed with getObisCode and wrapped for the chart model
                    // with D3ObisCode.FromObisCode.
                    obisCode = D3ObisCode.FromObisCode(getObisCode((string)dataReader["ObisCode"].ToString()));
                }

                // #ddd is the color used when the column is NULL, which also covers area marks
                // saved with a null Color.
                string color = "#ddd";
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Color")))
                {
                    color = (string)dataReader["Color"].ToString();
                }

                // DrawAsLine has no NULL check, so the column must always hold a value.
                bool drawAsLine = (bool)dataReader["DrawAsLine"];

                return new D3AreaMark()
                {
                    Guid = areaMarkGuid,
                    Name = name,
                    ProjectGuid = projectGuid,
                    LocationGuid = locationGuid,
                    Type = type,
                    Days = days,
                    Rows = rows,
                    V = v,
                    V2 = v2,
                    CalendarObjectType = calendarObjectType,
                    CalendarGuid = calendarGuid,
                    EventStorageLine = eventStorageLine,
                    Created = created,
                    Changed = changed,
                    ChangedBy = changedBy,
                    ObisCode = obisCode,
                    Color = color,
                    DrawAsLine = drawAsLine
                };
            }
            catch (Exception)
            {
                // Rethrows unchanged; callers see the first cast or JSON error of the row.
                throw;
            }
        }

        /// <summary>
        /// Returns the OBIS codes already stored for the metering point plus any code found in its
        /// profile data that was not yet stored; each new code is saved with
        /// UpdateObisCodeOfMeteringPoint before it is added. Despite its name, the returned list
        /// contains the existing codes too. No AppContext check is made here.
        /// </summary>
        public ObisCodeOfMeteringPoint[] CreateMissingObisCodesOfMeteringPoint(MeteringPointBase meteringPointBase) {
            List<ObisCodeOfMeteringPoint> missingCodes = new List<ObisCodeOfMeteringPoint>();

            // Seeds the list with the stored codes so the check below treats them as already
            // present.
            missingCodes.AddRange(
                GetObisCodesOfMeteringPoint(meteringPointBase.Guid, false)
            );

            // Reads every code over the full SqlSmallDateTime range and compares them as full code
            // strings, so two codes with the same full code count as one.
            foreach (string fullCode in
                readProfileManager.ReadObisCodes(meteringPointBase, SqlSmallDateTime.MinValue, SqlSmallDateTime.MaxValue).Select(
                        x=> Obveza.Utility.Obis.ObisCode.ToFullCode(x))
                )
            {
                // Parsed before the existence check, so codes that are already present are still
                // parsed.
                ObisCode obisCode = getObisCode(fullCode);

                // Because every new code is added to the list right after it is saved, a code that
                // appears twice in the profile data is saved only once; the check is a linear scan
                // per code.
                if (!missingCodes.Any( x => Obveza.Utility.Obis.ObisCode.ToFullCode(x.ObisCode).Equals(fullCode)))
                {
                    // Saved right away, so if a later iteration throws, the codes created so far
                    // stay in the database.
                    ObisCodeOfMeteringPoint ocmp = new ObisCodeOfMeteringPoint(meteringPointBase, obisCode);
                    this.UpdateObisCodeOfMeteringPoint(ocmp);
                    missingCodes.Add(ocmp);
                }
            }

            return missingCodes.ToArray();
        }

        /// <summary>
        /// Records one login attempt and returns true, or throws; it needs an authenticated
        /// AppContext like the other methods.
        /// </summary>
        public bool AddLoginAttempt(string userName, string userAgent, bool success, DateTime timeStampUtc)
        {
            // Log the error message
            try
            {
                // Fail if there is no user authenticated:
                if (this.AppContext != null)
                {
                    // Initialize the database:
                    initDatabase();

                    // Any time that is not already UTC is converted; a value with Unspecified kind
                    // is treated as local time, so 12:00 on a machine at UTC+2 is stored as 10:00.
                    if (timeStampUtc.Kind != DateTimeKind.Utc)
                    {
                        timeStampUtc = timeStampUtc.ToUniversalTime();
                    }

                    // Use the stored procedure:
                    using (DbCommand dbCommand = db.GetStoredProcCommand("system_LoginAttempts_Insert"))
                    {
                        // Add all paramters:
                        db.AddInParameter(dbCommand, "UserName", DbType.String, userName);
                        db.AddInParameter(dbCommand, "UserAgent", DbType.String, userAgent);
                        // Sent after conversion, so the column always receives UTC.
                        db.AddInParameter(dbCommand, "TimeStampUtc", DbType.DateTime, timeStampUtc);
                        db.AddInParameter(dbCommand, "Success", DbType.Boolean, success);
                        ExecuteNonQuery(db, dbCommand);
                    }
                    return true;
                }
                else
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads every stored login attempt in the order the procedure yields them.
        /// </summary>
        public LoginAttempt[] GetLoginAttempts()
        {
            // Log the error message
            try
            {
                // Fail if there is no user authenticated:
                if (this.AppContext != null)
                {
                    // Initialize the database:
                    initDatabase();

                    List<LoginAttempt> loginAttempts = new List<LoginAttempt>();

                    // Use the stored procedure:
                    using (DbCommand dbCommand = db.GetStoredProcCommand("system_LoginAttempts_GetAll"))
                    {
                        // Execute the SQL select
                        using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                        {
                            while (dataReader.Read())
                            {
                                // One row with a NULL in any column makes getLoginAttempt throw,
                                // which is logged below and fails the whole list.
                                LoginAttempt loginAttempt = getLoginAttempt(dataReader);

                                if (loginAttempt != null)
                                {
                                    loginAttempts.Add(loginAttempt);
                                }
                            }
                        }

                        return loginAttempts.ToArray();
                    }
                }
                else
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps a row with typed getters: ID must be a 64-bit integer, and GetString and the other
        /// getters throw on NULL, so every column must be filled.
        /// </summary>
        LoginAttempt getLoginAttempt(IDataReader dataReader)
        {
            try
            {
                LoginAttempt loginAttempt = new LoginAttempt()
                {
                    ID = dataReader.GetInt64(dataReader.GetOrdinal("ID")),
                    UserName = dataReader.GetString(dataReader.GetOrdinal("UserName")),
                    UserAgent = dataReader.GetString(dataReader.GetOrdinal("UserAgent")),
                    TimeStampUtc = dataReader.GetDateTime(dataReader.GetOrdinal("TimeStampUtc")),
                    Success = dataReader.GetBoolean(dataReader.GetOrdinal("Success"))
                };

                return loginAttempt;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs system_LoginAttempts_Limit with no parameters and returns true; which rows it keeps
        /// or removes is decided inside that procedure.
        /// </summary>
        public bool LimitLoginAttempts()
        {
            try
            {
                // Fail if there is no user authenticated:
                if (this.AppContext != null)
                {
                    // Initialize the database:
                    initDatabase();

                    // Use the stored procedure:
                    using (DbCommand dbCommand = db.GetStoredProcCommand("system_LoginAttempts_Limit"))
                    {
                        ExecuteNonQuery(db, dbCommand);
                    }
                    return true;
                }
                else
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns the metering points the stored procedure links to the given default ID.
        /// </summary>
        public MeteringPoint[] GetMeteringPointsUsingDefault(Guid defaultGuid)
        {
            // Log the error message
            try
            {
                // Fail if there is no user authenticated:
                if (this.AppContext != null)
                {
                    // Initialize the database:
                    initDatabase();

                    // Use the stored procedure:
                    using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetUsingDefault"))
                    {
                        // The parameter is named DefaultID; the procedure decides how that ID is
                        // matched.
                        db.AddInParameter(dbCommand, "DefaultID", DbType.Guid , defaultGuid);

                        List<MeteringPoint> meteringPoints = new List<MeteringPoint>();

                        // Execute the SQL select
                        using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                        {
                            while (dataReader.Read())
                            {
                                // The cast throws InvalidCastException if getMeteringPoint returns
                                // a type that is not a MeteringPoint, and that exception is logged
                                // and rethrown below.
                                meteringPoints.Add((MeteringPoint)getMeteringPoint(dataReader, false));
                            }
                        }

                        return meteringPoints.ToArray();
                    }
                }
                else
                {
                    throw new SecurityException(SqlService.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }
    }
}
