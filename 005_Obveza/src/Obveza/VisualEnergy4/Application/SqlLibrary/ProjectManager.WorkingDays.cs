/*
 * Builds per-OBIS interval tables for a metering point from its load profile model assignments,
 * and stores export settings and working-day records. CreateData loads the location's holidays
 * into LocalHolidays and GlobalHolidays first, because isLocalHoliday and isGlobalHoliday read
 * those properties while each interval is priced. Each interval then picks a day profile: global
 * holiday, local holiday, weekday, and finally EveryDay. The export settings methods round-trip
 * one XML string per project key through GetXmlData and UpdateXmlData. The working-day methods
 * call stored procedures and map reader rows to WorkingDay objects with readWorkingDay.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions;
using System.Xml.Serialization;
using System.IO;          
using Obveza.VisualEnergy4.Definitions.Export;
using System.Data.Common;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.LoadProfile;
using System.Text;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        /// <summary>
        /// Returns one DataTable per OBIS code, one row per interval in UTC, clamped to the
        /// requested range. Rows start as zero with missing status and are filled only where an
        /// assignment covers the interval. Returns null when the metering point is unknown, so
        /// callers must handle null as well as an empty dictionary.
        /// </summary>
        public Dictionary<Obveza.Utility.Obis.ObisCode, DataTable> CreateData(string meteringPointID, DateTime firstDate, DateTime lastDate)
        {
            Definitions.Common.MeteringPointBase meteringPoint = GetMeteringPointBase(meteringPointID);
            if (meteringPoint == null) return null;
            Definitions.Common.Location location = GetLocation(meteringPoint.LocationID, false);
            // The holiday arrays are instance state that this call replaces each time, and they
            // stay set after it returns; the holiday helpers below read them for every interval.
            LocalHolidays = GetHolidays(location.Address.City).ToArray();
            GlobalHolidays = GetHolidays(location.Address.City.Region.Country).ToArray();
            // Keeps assignments that overlap the range, including one that starts before
            // firstDate and ends after lastDate.
            var loadModelAssigments = GetLoadProfileModelAssignmentsOfMeteringPoint(meteringPoint.Guid).Where(x => x.StartDate <= lastDate &&
                    x.EndDate >= firstDate).ToArray();
            // The loop below reassigns firstDate for each interval, so the requested start is kept
            // here for clamping each OBIS range.
            DateTime requestedFirstDate = firstDate;
            Dictionary<Obveza.Utility.Obis.ObisCode, DataTable> result = new Dictionary<Obveza.Utility.Obis.ObisCode, DataTable>();
            // Assignments are grouped by model, so several date spans of one model are handled in
            // one pass. Models with the same OBIS code share one table, and each group appends its
            // own rows for its full range.
            foreach (var by in loadModelAssigments.GroupBy(x => x.LoadProfileModelId))
            {
                var loadModel = GetLoadProfileModel(by.Key);
                var obis = loadModel.ObisCode;
                // Used as minutes throughout, both to step the loop and to find the interval
                // start.
                var periodLength = obis.PeriodLength;
                // DataTable erstellen falls noch nicht vorhanden
                DataTable dt = null;
                if (result.ContainsKey(obis) == true)
                {
                    dt = result[obis];
                }
                else
                {
                    dt = Obveza.Utility.MeteringCode.LoadProfileValidator.CreateDataTable();
                    result.Add(obis, dt);
                }
                DateTime firstDateUtc;
                DateTime lastDateUtc;
                // The stored first and last dates of this OBIS code at the metering point bound
                // the range; without them readProfileManager supplies the dates.
                var obisCodeOfMeteringPoint = GetObisCodeOfMeteringPoint(meteringPoint.Guid, obis, true);
                if (obisCodeOfMeteringPoint != null)
                {
                    firstDateUtc = obisCodeOfMeteringPoint.FirstDateUtc;
                    lastDateUtc = obisCodeOfMeteringPoint.LastDateUtc;
                }
                else
                {
                    readProfileManager.ReadDates(meteringPoint, obis, out firstDateUtc, out lastDateUtc);
                }
                // Example: stored data from Jan 1 to Mar 31 and a request for Feb 1 to Feb 2 give
                // a loop over Feb 1 to Feb 2. ToUniversalTime treats an unspecified kind as local
                // time.
                if (firstDateUtc < requestedFirstDate.ToUniversalTime()) firstDateUtc = requestedFirstDate.ToUniversalTime();
                if (lastDateUtc > lastDate.ToUniversalTime()) lastDateUtc = lastDate.ToUniversalTime();
                // Both ends are inclusive, and each timestamp is an interval end.
                while (firstDateUtc <= lastDateUtc)
                {
                    // Reuses the parameter as the local time of the current interval end; the
                    // original firstDate is kept in requestedFirstDate.
                    firstDate = firstDateUtc.ToLocalTime();
                    var row = dt.NewRow();
                    dt.Rows.Add(row);
                    // TimeStamp (Intervallende) 
                    row.SetField<DateTime>("TimeStamp", firstDateUtc);
                    // StartTimeStamp (Intervallstart)
                    row.SetField<DateTime>("StartTimeStamp", firstDateUtc.AddMinutes(-periodLength));
                    row.SetField<decimal>("Value", 0);
                    row.SetField<string>("Status", Obveza.Utility.MeteringCode.StatusFlag.VE4_MISSING.Status.ToString());
                 
                    if (loadModelAssigments.Length >= 1)
                    {
                        // An interval gets a value only if its local end time falls inside one of
                        // this model's assignment spans; otherwise it keeps value 0 and missing
                        // status.
                        if (by.FirstOrDefault(x => (x.StartDate <= firstDate && x.EndDate >= firstDate)) != null)
                        {
                            var loadModelAssigmentDays = GetLoadProfileAssignmentsOfModel(loadModel.Guid).ToArray();
                            LoadProfileAssignment loadProfileAssigment = null;
                            // The day is chosen from the interval start, so an interval ending at
                            // midnight belongs to the previous day. Example: with 15 minutes, an
                            // end at 00:00 Jan 2 starts at 23:45 Jan 1, so Jan 1's weekday and
                            // holidays apply.
                            DateTime currentDateTime = firstDate.AddMinutes(-periodLength);
                            // isLocalHoliday is also true on global holidays, so a global holiday
                            // with no GlobalHoliday profile falls back to the LocalHoliday
                            // profile.
                            bool dateIsLocalHoliday = isLocalHoliday(currentDateTime);
                            bool dateIsGlobalHoliday = isGlobalHoliday(currentDateTime);
                            if (dateIsGlobalHoliday)
                            {
                                loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.GlobalHoliday);
                            }
                            if (loadProfileAssigment == null && dateIsLocalHoliday)
                            {
                                loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.LocalHoliday);
                            }
                            if (loadProfileAssigment == null)
                            {
                                switch (currentDateTime.DayOfWeek)
                                {
                                    case DayOfWeek.Friday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Friday); break;
                                    case DayOfWeek.Monday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Monday); break;
                                    case DayOfWeek.Saturday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Saturday); break;
                                    case DayOfWeek.Sunday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Sunday); break;
                                    case DayOfWeek.Thursday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Thursday); break;
                                    case DayOfWeek.Tuesday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Tuesday); break;
                                    case DayOfWeek.Wednesday: loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.Wednesday); break;
                                }
                            }
                            // EveryDay is the last fallback when no holiday or weekday profile
                            // matched.
                            if (loadProfileAssigment == null)
                            {
                                loadProfileAssigment = loadModelAssigmentDays.FirstOrDefault(x => x.Day == LoadProfileDay.EveryDay);
                            }
                            if (loadProfileAssigment != null)
                            {
                                var loadProfile = GetLoadProfile(loadProfileAssigment.LoadProfileId);
                                if (loadProfile != null)
                                {
                                    // Scales the profile so that its values over a day add up to
                                    // DaylyConsumption. Example: values summing to 400 with a
                                    // daily consumption of 100 give a factor of 0.25, so a value
                                    // of 5 yields 1.25.
                                    var sum = loadProfile.Values.Sum(x => x);
                                    var value = loadProfileAssigment.DaylyConsumption / sum;
                                    // The index comes from the wall-clock minutes since local
                                    // midnight of the interval end. Example: with 15 minutes, an
                                    // end at 10:00 gives 600 / 15 = 40, so index 39; an end at
                                    // 00:15 gives index 0.
                                    var timespan = firstDate - firstDate.Date;
                                    var idx = (int)timespan.TotalMinutes / periodLength;
                                    idx--;
                                    // An end at exactly midnight gives -1, which maps to the last
                                    // value, the final interval of the previous day.
                                    if (idx < 0)
                                    {
                                        idx = loadProfile.Values.Length - 1;
                                    }
                                    // A profile with fewer values than the day has intervals
                                    // leaves the remaining intervals at zero with missing status.
                                    if (idx < loadProfile.Values.Length)
                                    {
                                        decimal consumption = loadProfile.Values[idx] * value;
                                        row.SetField<decimal>("Value", consumption);
                                        row.SetField<string>("Status", Obveza.Utility.MeteringCode.StatusFlag.VE4_TEMPORARY.Status.ToString());
                                    }
                                }
                            }
                        }
                    }
                    // The loop steps in UTC and converts to local time on each pass, so clock
                    // changes neither skip nor repeat UTC intervals.
                    firstDateUtc = firstDateUtc.AddMinutes(periodLength);
                }
            }
            return result;
        }

        /// <summary>
        /// Set by CreateData; the helpers below need both arrays to be non-null.
        /// </summary>
        public Definitions.Common.Holiday[] LocalHolidays { get; set; }
        public Definitions.Common.Holiday[] GlobalHolidays { get; set; }
        private bool isLocalHoliday(DateTime localTimeStamp)
        {
            // Compares only the date part. A global holiday also counts as local, and that is what
            // drives the fallback order in CreateData.
            return LocalHolidays.Any(x => x.Date.Equals(localTimeStamp.Date)) || isGlobalHoliday(localTimeStamp);
        }
        private bool isGlobalHoliday(DateTime localTimeStamp)
        {
            return GlobalHolidays.Any(x => x.Date.Equals(localTimeStamp.Date));
        }


        /// <summary>
        /// Loads the project's settings from stored XML. A missing or empty entry yields a fresh
        /// object that carries only the project guid, so callers never get null.
        /// </summary>
        public Definitions.Export.CostCenterExportSettings GetCostCenterExportSettings(Guid projectGuid)
        {
            string key = CostCenterExportSettingsKey.GetCostCenterExportSettingsKey(projectGuid);
            string xml = GetXmlData(key);
            if (string.IsNullOrEmpty(xml))
            {
                return new CostCenterExportSettings { ProjectGuid = projectGuid };
            }

            XmlSerializer deserializer = new XmlSerializer(typeof(Definitions.Export.CostCenterExportSettings));
            // The stored string is encoded as UTF-8 to match the UTF-8 decode in
            // UpdateCostCenterExportSettings.
            var buffer = System.Text.Encoding.UTF8.GetBytes(xml);
            using (var ms = new MemoryStream(buffer, 0, buffer.Length))
            {
                return (Definitions.Export.CostCenterExportSettings)deserializer.Deserialize(ms);
            }
        }

        /// <summary>
        /// Serializes the settings to XML in memory and stores them as a string under the project's
        /// key.
        /// </summary>
        public void UpdateCostCenterExportSettings(CostCenterExportSettings settings)
        {
            string key = CostCenterExportSettingsKey.GetCostCenterExportSettingsKey(settings.ProjectGuid);
            XmlSerializer serializer = new XmlSerializer(typeof(Definitions.Export.CostCenterExportSettings));
            using (MemoryStream config = new MemoryStream())
            {
                serializer.Serialize(config, settings);
                // Serialize leaves the position at the end. Without rewinding, Read would copy
                // nothing and the buffer would stay all zero bytes.
                config.Seek(0, SeekOrigin.Begin);

                byte[] data = new byte[config.Length];
                config.Read(data, 0, (int)config.Length);
                // The second argument is a readable label made of the type name and the project
                // guid; the key passed first is what GetCostCenterExportSettings looks up.
                UpdateXmlData(key, "CostCenterExportSettings " + settings.ProjectGuid.ToString(), System.Text.Encoding.UTF8.GetString(data));
            }
        }

        /// <summary>
        /// Same pattern as GetCostCenterExportSettings: an empty entry yields a default carrying
        /// only the project guid, otherwise the UTF-8 XML is deserialized.
        /// </summary>
        public Definitions.Export.EnergyBenefitExportSettings GetEnergyBenefitExportSettings(Guid projectGuid)
        {
            string key = EnergyBenefitExportSettingsKey.GetEnergyBenefitExportSettingsKey(projectGuid);
            string xml = GetXmlData(key);
            if (string.IsNullOrEmpty(xml))
            {
                return new EnergyBenefitExportSettings { ProjectGuid = projectGuid };
            }

            XmlSerializer deserializer = new XmlSerializer(typeof(Definitions.Export.EnergyBenefitExportSettings));
            var buffer = System.Text.Encoding.UTF8.GetBytes(xml);
            using (var ms = new MemoryStream(buffer, 0, buffer.Length))
            {
                return (Definitions.Export.EnergyBenefitExportSettings)deserializer.Deserialize(ms);
            }
        }

        /// <summary>
        /// Same pattern as UpdateCostCenterExportSettings: serialize, rewind, copy the bytes and
        /// store them as UTF-8 text under the project key.
        /// </summary>
        public void UpdateEnergyBenefitExportSettings(EnergyBenefitExportSettings settings)
        {
            string key = EnergyBenefitExportSettingsKey.GetEnergyBenefitExportSettingsKey(settings.ProjectGuid);
            XmlSerializer serializer = new XmlSerializer(typeof(Definitions.Export.EnergyBenefitExportSettings));
            using (MemoryStream config = new MemoryStream())
            {
                serializer.Serialize(config, settings);
                config.Seek(0, SeekOrigin.Begin);

                byte[] data = new byte[config.Length];
                config.Read(data, 0, (int)config.Length);
                UpdateXmlData(key, "EnergyBenefitExportSettings " + settings.ProjectGuid.ToString(), System.Text.Encoding.UTF8.GetString(data));
            }
        }

        #region Arbeitstage

        /// <summary>
        /// Requires AppContext, or it throws a SecurityException. That exception passes through the
        /// catch as well, so it is logged before being rethrown. The year goes to the procedure as
        /// Int16.
        /// </summary>
        public WorkingDay[] GetWorkingDaysByProject(Guid projectGuid, int year)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_WorkingDays_GetByProject"))
                    {
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, projectGuid);
                        db.AddInParameter(selectCommand, "Year", DbType.Int16, year);
                        return readWorkingDays(db, selectCommand);
                    }
                }
                throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Location counterpart of GetWorkingDaysByProject, with the same authentication check,
        /// logging and rethrow.
        /// </summary>
        public WorkingDay[] GetWorkingDaysByLocation(Guid locationGuid, int year)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_WorkingDays_GetByLocation"))
                    {
                        db.AddInParameter(selectCommand, "LocationID", DbType.Guid, locationGuid);
                        db.AddInParameter(selectCommand, "Year", DbType.Int16, year);
                        return readWorkingDays(db, selectCommand);
                    }
                }
                throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads every row into an array. A row that fails to map aborts the whole read, and the
        /// error is logged and rethrown. The reader is disposed before the array is returned.
        /// </summary>
        private static WorkingDay[] readWorkingDays(Database db, DbCommand selectCommand)
        {
            try
            {
                List<WorkingDay> result = new List<WorkingDay>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        try
                        {
                            var item = readWorkingDay(dataReader);
                            result.Add(item);
                        }
                        catch (System.Exception)
                        {
                            throw;
                        }
                    }
                }
                return result.ToArray();
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }
        /// <summary>
        /// The unboxing casts need exact column types: Year as short, Month and Day as byte, and
        /// the flags as bool. A different type throws InvalidCastException. Null ProjectID or
        /// LocationID leaves the guid at Guid.Empty, the same value UpdateWorkingDay turns back
        /// into null.
        /// </summary>
        private static WorkingDay readWorkingDay(IDataReader dataReader)
        {
            WorkingDay item = new WorkingDay();
            item.Guid = (Guid)dataReader["ID"];
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ProjectID")))
            {
                item.ProjectGuid = (Guid)dataReader["ProjectID"];
            }
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationID")))
            {
                item.LocationGuid = (Guid)dataReader["LocationID"];
            }
            // ToString turns a DBNull description into an empty string instead of throwing.
            item.Description = dataReader["Description"].ToString();
            item.Year = (short)dataReader["Year"];
            item.Month = (byte)dataReader["Month"];
            item.Day = (byte)dataReader["Day"];
            item.IsWorkingDay = (bool)dataReader["IsWorkingDay"];
            item.IsHoliday = (bool)dataReader["IsHoliday"];
            item.Created = (DateTime)dataReader["Created"];
            item.Changed = (DateTime)dataReader["Changed"];
            item.ChangedBy = dataReader["ChangedBy"].ToString();
            return item;
        }

        /// <summary>
        /// Returns the first row mapped by readWorkingDay, or null when the procedure returns no
        /// row; it needs AppContext like the list readers.
        /// </summary>
        public WorkingDay GetWorkingDay(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_WorkingDays_Get"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            if (dataReader.Read())
                            {
                                try
                                {
                                    return readWorkingDay(dataReader);
                                }
                                catch (System.Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        return null;
                    }
                }
                throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// No AppContext check here. Failures are logged and reported as false rather than thrown,
        /// so callers must check the result.
        /// </summary>
        public bool DeleteWorkingDay(Guid guid)
        {
            try
            {
                initDatabase();
                Database db = this.db;
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_WorkingDays_Delete"))
                {
                    db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(db, selectCommand);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// The object type goes to the procedure as its enum name.
        /// </summary>
        public bool DeleteWorkingDays(Guid objectGuid, Definitions.Base.ObjectType objectType)
        {
            try
            {
                initDatabase();
                Database db = this.db;
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_WorkingDays_DeleteByObjectTypeAndObjectID"))
                {
                    db.AddInParameter(selectCommand, "ObjectID", DbType.Guid, objectGuid);
                    db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType.ToString());
                    ExecuteNonQuery(db, selectCommand);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// Writes every editable field; Created and Changed are not sent. Like the deletes, it
        /// returns false on any error after logging it.
        /// </summary>
        public bool UpdateWorkingDay(WorkingDay item)
        {
            try
            {
                initDatabase();
                Database db = this.db;
                using (DbCommand selectCommand = db.GetStoredProcCommand("project_WorkingDays_Update"))
                {
                    db.AddInParameter(selectCommand, "ID", DbType.Guid, item.Guid);
                    // Guid.Empty stands for no project and is sent as null, the inverse of the
                    // mapping in readWorkingDay. The same holds for the location below.
                    if (item.ProjectGuid.Equals(Guid.Empty))
                    {
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, item.ProjectGuid);
                    }
                    if (item.LocationGuid.Equals(Guid.Empty))
                    {
                        db.AddInParameter(selectCommand, "LocationID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(selectCommand, "LocationID", DbType.Guid, item.LocationGuid);
                    }

                    db.AddInParameter(selectCommand, "Description", DbType.String, item.Description);
                    db.AddInParameter(selectCommand, "Year", DbType.Int16, item.Year);
                    db.AddInParameter(selectCommand, "Month", DbType.Byte, item.Month);
                    db.AddInParameter(selectCommand, "Day", DbType.Byte, item.Day);
                    db.AddInParameter(selectCommand, "IsWorkingDay", DbType.Boolean, item.IsWorkingDay);
                    db.AddInParameter(selectCommand, "IsHoliday", DbType.Boolean, item.IsHoliday);
                    db.AddInParameter(selectCommand, "ChangedBy", DbType.String, item.ChangedBy);
                    ExecuteNonQuery(db, selectCommand);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Definitions.Logging.Log.LogEntry(99, ex.ToString(), Definitions.Logging.LogCategories.CriticalSqlLibrary, System.Diagnostics.TraceEventType.Error);
                return false;
            }
        }

        #endregion
    }
}
