/*
 * Reads and writes time lists, time list items and stored file records (Info) through stored
 * procedures. Most database methods first check that an AppContext is set, then call initDatabase
 * to prepare the shared db field, then build a stored procedure command. They either execute that
 * command or map each reader row through getTimeList, getTimeListItem or readInfo. Errors are
 * logged or traced and rethrown, except in deleteInfo, which returns false instead. The backup and
 * protocol methods fill Info records and hand them to updateInfo, and the maintenance methods
 * remove older records through deleteInfo.
 */
using System;
using System.Security;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using System.Diagnostics;
using System.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Tariff;
using Obveza.VisualEnergy4.Definitions;
using Obveza.Utility.DotNet;
using System.Linq;
using System.Text;
using Obveza.VisualEnergy4.Definitions.Remoting;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
  public partial class ProjectManager
    : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL,
      ILoadProfileDAL, IExportSettingsDAL
  {
    #region IEnergyMeterReadingDAL Members

    /// <summary>
    /// The null check sits outside the try block, so an ArgumentNullException is not logged. The
    /// method sends only the ID, Name and the current user as ChangedBy. It returns true on
    /// success; on failure it logs and rethrows, so it never returns false.
    /// </summary>
    public bool UpdateTimeList(TimeList timeList)
    {
      if (timeList == null)
      {
        throw new ArgumentNullException("timeList");
      }
      try
      {
        // The AppContext check is inside the try block, so a call with no user context is logged
        // with event id 99 before the SecurityException is rethrown.
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        // initDatabase has to run before the shared db field is used to build the command.
        initDatabase();
        using (DbCommand updateCommand = db.GetStoredProcCommand("project_TimeLists_Update"))
        {
          db.AddInParameter(updateCommand, "ID", DbType.Guid, timeList.Guid);
          db.AddInParameter(updateCommand, "Name", DbType.String, timeList.Name);
          // ChangedBy is taken from the authenticated user, not from timeList.ChangedBy, so a
          // caller cannot set who made the change.
          db.AddInParameter(updateCommand, "ChangedBy", DbType.String, AppContext.UserName);
          ExecuteNonQuery(db, updateCommand);
        }
        return true;
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Deletes by ID alone. It returns true once the command has run, and rethrows after logging if
    /// the command fails.
    /// </summary>
    public bool DeleteTimeList(Guid guid)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand deleteCommand = db.GetStoredProcCommand("project_TimeLists_Delete"))
        {
          db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
          ExecuteNonQuery(db, deleteCommand);
        }
        return true;
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Returns null when the procedure returns no row. Only the first row is mapped, even if more
    /// are returned.
    /// </summary>
    public Obveza.VisualEnergy4.Definitions.Tariff.TimeList GetTimeList(Guid guid)
    {
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand selectCommand = db.GetStoredProcCommand("project_TimeLists_Get"))
        {
          db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
          Obveza.VisualEnergy4.Definitions.Tariff.TimeList result = null;
          using (IDataReader dataReader = ExecuteReader(db, selectCommand))
          {
            if (dataReader.Read())
            {
              result = getTimeList(dataReader);
            }
          }
          return result;
        }
      }
      catch (Exception)
      {
        // Read failures are only written to Trace here, unlike the update and delete methods,
        // which also write a Log entry.
        Trace.WriteLine("Failed to execute database operation GetTimeList.");
        throw;
      }
    }

    /// <summary>
    /// Maps the reader's current row and does not advance the reader. The direct casts need ID,
    /// Name, Created and Changed to be non-null. ChangedBy goes through ToString, so a DBNull value
    /// becomes an empty string.
    /// </summary>
    private Obveza.VisualEnergy4.Definitions.Tariff.TimeList getTimeList(IDataReader dataReader)
    {
      try
      {
        Obveza.VisualEnergy4.Definitions.Tariff.TimeList result
          = new Obveza.VisualEnergy4.Definitions.Tariff.TimeList();
        result.Guid = (Guid)dataReader["ID"];
        result.Name = (string)dataReader["Name"];
        result.Created = (DateTime)dataReader["Created"];
        result.Changed = (DateTime)dataReader["Changed"];
        result.ChangedBy = dataReader["ChangedBy"].ToString();
        return result;
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation ExecuteReader.");
        throw;
      }
    }

    /// <summary>
    /// Returns an empty array, not null, when the table has no rows.
    /// </summary>
    public Obveza.VisualEnergy4.Definitions.Tariff.TimeList[] GetTimeLists()
    {
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand selectCommand = db.GetStoredProcCommand("project_TimeLists_GetAll"))
        {
          List<Obveza.VisualEnergy4.Definitions.Tariff.TimeList> result
            = new List<Obveza.VisualEnergy4.Definitions.Tariff.TimeList>();
          using (IDataReader dataReader = ExecuteReader(db, selectCommand))
          {
            while (dataReader.Read())
            {
              Obveza.VisualEnergy4.Definitions.Tariff.TimeList timeList = getTimeList(dataReader);
              result.Add(timeList);
            }
          }
          return result.ToArray();
        }
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation GetTimeLists.");
        throw;
      }
    }

    /// <summary>
    /// A TimeSpan cannot be bound as a DateTime parameter, so StartTime and EndTime are stored as
    /// 1900-01-01 plus the span's ticks; 06:30 is stored as 1900-01-01 06:30:00. getTimeListItem
    /// recovers the value with TimeOfDay. A span of a full day or more moves into 1900-01-02 and
    /// reads back without the day; for example, 1.00:00:00 reads back as 00:00.
    /// </summary>
    public bool UpdateTimeListItem(TimeListItem timeListItem)
    {
      if (timeListItem == null)
      {
        throw new ArgumentNullException("timeListItem");
      }
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand updateCommand = db.GetStoredProcCommand("project_TimeListItems_Update"))
        {
          db.AddInParameter(updateCommand, "ID", DbType.Guid, timeListItem.Guid);
          db.AddInParameter(updateCommand, "Name", DbType.String, timeListItem.Name);
          db.AddInParameter(updateCommand, "ChangedBy", DbType.String, AppContext.UserName);
          db.AddInParameter(updateCommand, "StartTime", DbType.DateTime, new DateTime(1900, 1, 1).AddTicks(timeListItem.StartTime.Ticks));
          db.AddInParameter(updateCommand, "EndTime", DbType.DateTime, new DateTime(1900, 1, 1).AddTicks(timeListItem.EndTime.Ticks));
          // Day is written as a byte, and getTimeListItem unboxes it as a byte before casting it
          // back to TariffDay, so the column must hold a byte-sized value.
          db.AddInParameter(updateCommand, "Day", DbType.Byte, (byte)timeListItem.Day);
          db.AddInParameter(updateCommand, "TimeListID", DbType.Guid, timeListItem.TimeListId);
          // EndTimeAtTextDay is passed through unchanged and read back as a bool in
          // getTimeListItem.
          db.AddInParameter(updateCommand, "EndTimeAtTextDay", DbType.Boolean, timeListItem.EndTimeAtTextDay);
          ExecuteNonQuery(db, updateCommand);
        }
        return true;
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    public bool DeleteTimeListItem(Guid guid)
    {
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand deleteCommand = db.GetStoredProcCommand("project_TimeListItems_Delete"))
        {
          db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
          ExecuteNonQuery(db, deleteCommand);
        }
        return true;
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    public TimeListItem GetTimeListItem(Guid guid)
    {
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand selectCommand = db.GetStoredProcCommand("project_TimeListItems_Get"))
        {
          db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
          TimeListItem result = null;
          using (IDataReader dataReader = ExecuteReader(db, selectCommand))
          {
            if (dataReader.Read())
            {
              result = getTimeListItem(dataReader);
            }
          }
          return result;
        }
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation GetTimeListItem.");
        throw;
      }
    }

    /// <summary>
    /// Maps the same base columns as getTimeList, plus the item columns. StartTime and EndTime must
    /// be non-null DateTime values; only their time-of-day part is kept. Day must unbox as a byte
    /// and TimeListID as a Guid, or the cast throws, which is traced and then rethrown.
    /// </summary>
    private TimeListItem getTimeListItem(IDataReader dataReader)
    {
      try
      {
        TimeListItem result = new TimeListItem();
        result.Guid = (Guid)dataReader["ID"];
        result.Name = (string)dataReader["Name"];
        result.Created = (DateTime)dataReader["Created"];
        result.Changed = (DateTime)dataReader["Changed"];
        result.ChangedBy = dataReader["ChangedBy"].ToString();
        result.StartTime = ((DateTime)dataReader["StartTime"]).TimeOfDay;
        result.EndTime = ((DateTime)dataReader["EndTime"]).TimeOfDay;
        result.Day = (TariffDay)(byte)dataReader["Day"];
        result.TimeListId = ((Guid)dataReader["TimeListID"]);
        result.EndTimeAtTextDay = (bool)dataReader["EndTimeAtTextDay"];
        return result;
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation ExecuteReader.");
        throw;
      }
    }

    /// <summary>
    /// Returns every item of every time list; the result is an empty array when none exist.
    /// </summary>
    public TimeListItem[] GetTimeListItems()
    {
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand selectCommand = db.GetStoredProcCommand("project_TimeListItems_GetAll"))
        {
          List<TimeListItem> result = new List<TimeListItem>();
          using (IDataReader dataReader = ExecuteReader(db, selectCommand))
          {
            while (dataReader.Read())
            {
              TimeListItem timeListItem = getTimeListItem(dataReader);
              result.Add(timeListItem);
            }
          }
          return result.ToArray();
        }
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation GetTimeListItems.");
        throw;
      }
    }

    /// <summary>
    /// Returns only the items whose TimeListID equals the argument, through the same row mapping as
    /// GetTimeListItems; the result is an empty array when none match.
    /// </summary>
    public TimeListItem[] GetTimeListItemsOfTimeList(Guid timeListID)
    {
      try
      {
        if (this.AppContext == null)
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        initDatabase();
        using (DbCommand selectCommand = db.GetStoredProcCommand("project_TimeListItems_GetByTimeListID"))
        {
          db.AddInParameter(selectCommand, "timeListID", DbType.Guid, timeListID);
          List<TimeListItem> result = new List<TimeListItem>();
          using (IDataReader dataReader = ExecuteReader(db, selectCommand))
          {
            while (dataReader.Read())
            {
              TimeListItem timeListItem = getTimeListItem(dataReader);
              result.Add(timeListItem);
            }
          }
          return result.ToArray();
        }
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation GetProtocol.");
        throw;
      }
    }

    #endregion IEnergyMeterReadingDAL Members

    #region IFileInfoDAL

    /// <summary>
    /// Returns the first record matching the name, with its image data loaded, or null when there
    /// is none.
    /// </summary>
    public Info GetInfoByName(string name)
    {
      try
      {
        if (this.AppContext != null)
        {
          initDatabase();
          using (DbCommand selectCommand = db.GetStoredProcCommand("project_Infos_GetByName"))
          {
            db.AddInParameter(selectCommand, "Name", DbType.String, name);
            using (IDataReader dataReader = ExecuteReader(db, selectCommand))
            {
              if (dataReader.Read())
              {
                try
                {
                  // Returning from inside the using blocks still disposes the reader and the
                  // command.
                  return readInfo(dataReader, true);
                }
                catch (Exception)
                {
                  Trace.WriteLine("Failed to execute database operation GetInfo.");
                  throw;
                }
              }
            }
            return null;
          }
        }
        else
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    public Info GetInfo(Guid guid)
    {
      try
      {
        if (this.AppContext != null)
        {
          initDatabase();
          using (DbCommand selectCommand = db.GetStoredProcCommand("project_Infos_Get"))
          {
            db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = ExecuteReader(db, selectCommand))
            {
              if (dataReader.Read())
              {
                try
                {
                  return readInfo(dataReader, true);
                }
                catch (Exception)
                {
                  Trace.WriteLine("Failed to execute database operation GetInfo.");
                  throw;
                }
              }
            }
            return null;
          }
        }
        else
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Loads every Info of the server's project without image data and keeps those in the
    /// EbusMasterBackup workspace. It then keeps those whose name starts with this server's partial
    /// key, comparing in lower case. Because names end in year.week with the week padded to two
    /// digits, descending name order puts the newest week first: "...2023.52" sorts before
    /// "...2023.09", which sorts before "...2022.52".
    /// </summary>
    public Info[] GetEbusMasterBackups(RegisteredServer registeredServer)
    {
      var backups = getInfos(registeredServer.ProjectId, ObjectType.ProjectSettings, false)
        .Where(x => x.Workspace == (byte)Workspace.EbusMasterBackup)
        .ToArray();

      string key = getPartialKey(registeredServer.Guid);
      return backups
        .Where(x => x.Name.ToLower().StartsWith(key.ToLower()))
        .OrderByDescending(x => x.Name)
        .ToArray();
    }

    public Info AddEbusMasterBackup(RegisteredServer registeredServer, byte[] data)
    {
      var ci = System.Globalization.CultureInfo.CurrentCulture;
      var cal = ci.Calendar;
      var cwr = ci.DateTimeFormat.CalendarWeekRule;
      var first = ci.DateTimeFormat.FirstDayOfWeek;
      int isoYear;
      // The week number uses the invariant calendar with the current culture's week rule and first
      // day of week, taken at local time. The year returned through isoYear, not
      // DateTime.Now.Year, goes into the key and the description.
      int isoWeek = Extentions.GetIso8601WeekOfYear(System.Globalization.CultureInfo.InvariantCulture.Calendar, DateTime.Now, cwr, first, out isoYear);

      // The key has one value per server per week; for week 5 of 2024 it ends in ".2024.05". Any
      // later backup in the same week therefore finds the existing record and overwrites it.
      string key = getFullKey(registeredServer.Guid, isoYear, isoWeek);
      var description = "Backup von multisys-BM '" + registeredServer.DisplayName + "' KW " + isoWeek + " " + isoYear;

      // An existing record is reused, keeping its identity; its loaded image data is replaced
      // below.
      var item = GetInfoByName(key);

      if (item == null)
        item = new Info();

      item.ContentType = "text/xml";
      item.Description = description;
      item.FileName = "EbusMaster.xml";
      item.ImageData = data;
      item.Name = key;
      item.ObjectGuid = registeredServer.ProjectId;
      item.TargetObjectType = ObjectType.ProjectSettings;
      item.Workspace = (byte)Workspace.EbusMasterBackup;
      // Marking the record as changed by "System" sets it apart from user-changed records.
      item.ChangedBy = "System";
      updateInfo(item);
      return item;
    }

    /// <summary>
    /// Keeps the first three entries of the newest-first list and deletes the rest; with five
    /// backups, entries 3 and 4 are deleted. deleteInfo reports failure as false instead of
    /// throwing, so the loop continues past a failed delete.
    /// </summary>
    public void MaintainEbusMasterBackups(RegisteredServer registeredServer)
    {
      Info[] backups = GetEbusMasterBackups(registeredServer);
      for (int i = 3; i < backups.Length; i++)
      {
        deleteInfo(backups[i].Guid);
      }
    }

    /// <summary>
    /// Image data is loaded for every Info of the object before the list is filtered to the Report
    /// workspace.
    /// </summary>
    public Obveza.VisualEnergy4.Definitions.Common.Info[] GetProtocols(ObjectInfo objectInfo)
    {
      return getInfos(objectInfo.Guid, objectInfo.ObjectType, true).Where(
        (item) => item.Workspace == (byte)Workspace.Report).ToArray();
    }

    public Info AddPdfProtocol(Guid objectGuid, ObjectType objectType, string fileName,
      byte[] pdfData, string name)
    {
      return AddProtocol(objectGuid, objectType, fileName, pdfData, name, "application/pdf");
    }

    public Info AddTextProtocol(Guid objectGuid, ObjectType objectType, string fileName,
      string text, Encoding encoding, string name)
    {
      // Encoding.GetBytes writes no byte order mark, so the stored text has none. A null encoding
      // throws before anything is stored.
      return AddProtocol(objectGuid, objectType, fileName, encoding.GetBytes(text), name, "text/plain");
    }

    /// <summary>
    /// Unlike AddEbusMasterBackup, this does not look up an existing record by name. Each call
    /// builds a new Info with an empty description and ChangedBy set to "System", then passes it to
    /// updateInfo.
    /// </summary>
    public Info AddProtocol(Guid objectGuid, ObjectType objectType, string fileName,
      byte[] data, string name, string contentType)
    {
      Info result = new Info()
      {
        ContentType = contentType,
        Description = "",
        FileName = fileName,
        ImageData = data
      };
      result.Name = name;
      result.ObjectGuid = objectGuid;
      result.TargetObjectType = objectType;
      result.Workspace = (byte)Workspace.Report;
      result.ChangedBy = "System";
      updateInfo(result);
      return result;
    }
    /// <summary>
    /// Returns deleteInfo's result directly, so a failed delete shows up as false, not as an
    /// exception.
    /// </summary>
    public bool DeleteProtocol(Guid guid)
    {
      return deleteInfo(guid);
    }

    /// <summary>
    /// Loads the object's records without image data. It considers only Report-workspace records
    /// last changed by "VE4AS" or "System", so records changed by anyone else are always kept. A
    /// considered record is deleted when its Changed time is more than seven days before
    /// DateTime.UtcNow.
    /// </summary>
    public int MaintainProtocols(ObjectInfo obj)
    {
      int deleteCount = 0;
      Info[] infos = getInfos(obj.Guid, obj.ObjectType, false);
      foreach (var info in infos)
      {
        if (info.Workspace == (byte)Workspace.Report)
        {
          if (info.ChangedBy != "VE4AS" && info.ChangedBy != "System")
            continue;
          try
          {
            if (info.Changed < DateTime.UtcNow.AddDays(-7))
            {
              deleteInfo(info.Guid);
              deleteCount++;
            }
          }
          catch (Exception ex)
          {
            // A failure is recorded through InsertLog, and the loop moves on to the next record.
            InsertLog(Guid.NewGuid(), "Error when deleting system reports: " + ex.Message, DateTime.UtcNow, 2, 100, "System");
          }
        }
      }
      return deleteCount;
    }

    /// <summary>
    /// The Guid's default format is lowercase with hyphens. GetEbusMasterBackups lowercases both
    /// sides anyway, so letter case does not affect matching.
    /// </summary>
    private string getPartialKey(Guid guid)
    {
      return string.Format("eBus-Master.Backup.{0}", guid);
    }

    private string getFullKey(Guid guid, int year, int weekOfYear)
    {
      // The week is padded to two digits (for 2024 and week 12, the suffix is ".2024.12"), so
      // names sort by week within a year.
      return getPartialKey(guid) + "." + string.Format("{0}.{1:00}", year, weekOfYear);
    }

    /// <summary>
    /// Behaves like the three-argument overload with the workspace argument fixed at 0.
    /// </summary>
    private Guid[] getInfoGuids(Guid objectGuid, ObjectType objectType)
    {
      try
      {
        if (this.AppContext != null)
        {
          initDatabase();
          using (DbCommand selectCommand = db.GetStoredProcCommand("project_Infos_GetIds"))
          {
            db.AddInParameter(selectCommand, "ObjectID", DbType.Guid, objectGuid);
            db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType.ToString());
            db.AddInParameter(selectCommand, "Workspace", DbType.Byte, 0);
            return readInfoGuids(db, selectCommand);
          }
        }
        else
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    private Guid[] getInfoGuids(Guid objectGuid, ObjectType objectType, byte workspace)
    {
      try
      {
        if (this.AppContext != null)
        {
          initDatabase();
          using (DbCommand selectCommand = db.GetStoredProcCommand("project_Infos_GetIds"))
          {
            db.AddInParameter(selectCommand, "ObjectID", DbType.Guid, objectGuid);
            db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType.ToString());
            db.AddInParameter(selectCommand, "Workspace", DbType.Byte, workspace);
            return readInfoGuids(db, selectCommand);
          }
        }
        else
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Collects the ID column of every row, and returns an empty array when there are no rows. A
    /// row failure is traced in the inner catch and then logged again in the outer one before being
    /// rethrown.
    /// </summary>
    private static Guid[] readInfoGuids(Database db, DbCommand selectCommand)
    {
      try
      {
        List<Guid> result = new List<Guid>();
        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
        {
          while (dataReader.Read())
          {
            try
            {
              Guid guid = (Guid)dataReader["ID"];
              result.Add(guid);
            }
            catch (Exception)
            {
              Trace.WriteLine("Failed to execute database operation GetInfoGuid.");
              throw;
            }
          }
        }
        return result.ToArray();
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// loadData goes both to the procedure and to readInfos, so the Image column is only read when
    /// it was requested.
    /// </summary>
    private Info[] getInfos(Guid objectGuid, ObjectType objectType, bool loadData)
    {
      try
      {
        if (this.AppContext != null)
        {
          initDatabase();
          using (DbCommand selectCommand = db.GetStoredProcCommand("project_Infos_GetByObjectTypeAndObjectID"))
          {
            db.AddInParameter(selectCommand, "ObjectID", DbType.Guid, objectGuid);
            db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType.ToString());
            db.AddInParameter(selectCommand, "LoadData", DbType.Boolean, loadData);
            return readInfos(db, selectCommand, loadData);
          }
        }
        else
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    private static Info[] readInfos(Database db, DbCommand selectCommand, bool loadData)
    {
      try
      {
        List<Info> result = new List<Info>();
        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
        {
          while (dataReader.Read())
          {
            try
            {
              Info info = readInfo(dataReader, loadData);
              result.Add(info);
            }
            catch (Exception)
            {
              Trace.WriteLine("Failed to execute database operation GetInfo.");
              throw;
            }
          }
        }
        return result.ToArray();
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// The Image column is looked up only when loadData is true, because the &amp;&amp;
    /// short-circuits before GetOrdinal runs. A DBNull image, or one that fails to cast, leaves
    /// ImageData unset; the cast failure is logged but not rethrown.
    /// </summary>
    private static Info readInfo(IDataReader dataReader, bool loadData)
    {
      Info result = new Info();
      result.Changed = (DateTime)dataReader["Changed"];
      result.ChangedBy = dataReader["ChangedBy"].ToString();
      result.Created = (DateTime)dataReader["Created"];
      result.Description = dataReader["Description"].ToString();
      result.Guid = (Guid)dataReader["ID"];
      if (loadData && !dataReader.IsDBNull(dataReader.GetOrdinal("Image")))
      {
        try
        {
          result.ImageData = (byte[])dataReader["Image"];
        }
        catch (Exception ex)
        {
          Log.LogEntry(99, ex.Message, LogCategories.ErrorsAndWarnings,
            TraceEventType.Error);
        }
      }
      result.Name = dataReader["Name"].ToString();
      result.ObjectGuid = (Guid)dataReader["ObjectID"];
      // ObjectType is parsed from its stored name, which matches the objectType.ToString() value
      // the queries send; an unknown name makes Enum.Parse throw.
      result.TargetObjectType = (ObjectType)System.Enum.Parse(typeof(ObjectType),
        dataReader["ObjectType"].ToString());
      // The Workspace column must unbox as a byte, which matches the byte values compared in the
      // filters above.
      result.Workspace = (byte)dataReader["Workspace"];
      result.FileName = dataReader["FileName"].ToString();
      result.ContentType = dataReader["ContentType"].ToString();

      return result;
    }

    /// <summary>
    /// Returns DateTime.MinValue when no record has the given ID, rather than throwing.
    /// </summary>
    private DateTime getInfoChangedDate(Guid guid)
    {
      try
      {
        if (this.AppContext != null)
        {
          initDatabase();
          using (DbCommand selectCommand = db.GetStoredProcCommand("project_Infos_GetChangedDate"))
          {
            db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = ExecuteReader(db, selectCommand))
            {
              if (dataReader.Read())
              {
                try
                {
                  return (DateTime)dataReader["Changed"];
                }
                catch (Exception)
                {
                  Trace.WriteLine("Failed to execute database operation Changed.");
                  throw;
                }
              }
            }
            return DateTime.MinValue;
          }
        }
        else
        {
          throw new SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.General, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// MaintainEbusMasterBackups, DeleteProtocol and MaintainProtocols all delete through this
    /// method. A failure is written only to Trace before false is returned.
    /// </summary>
    private bool deleteInfo(Guid guid)
    {
      try
      {
        // AppContext is not checked. Errors are swallowed and show up only as a false return value.
        initDatabase();
        Database dataBase = this.db;
        using (DbCommand deleteCommand = dataBase.GetStoredProcCommand("project_Infos_Delete"))
        {
          dataBase.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
          ExecuteNonQuery(dataBase, deleteCommand);
        }
        return true;
      }
      catch (Exception)
      {
        Trace.WriteLine("Failed to execute database operation DeleteInfo.");
        return false;
      }
    }
    #endregion IFileInfoDAL
  }
}
