/*
 * Reads and writes project records through stored procedures: OBIS codes of metering points marked
 * for export, the XML structure of an eBus master, system documents, and distribution-plan
 * folders. Most public methods check AppContext, call initDatabase to prepare the shared db field,
 * add parameters to a stored-procedure command, and pass it to a private static reader that turns
 * each row into an object. Export OBIS codes take a second step, in which each code is enriched
 * with statistics from a per-metering-point data-warehouse procedure. Most failures are logged
 * under SQLService and rethrown, but the eBus methods rethrow without logging and the
 * system-document update and delete return false instead.
 */
using Obveza.VisualEnergy4.Definitions;
using System;
using System.Collections.Generic;
using System.Security;
using System.Data;
using System.Data.Common;
using System.Transactions;

using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Base;
using static Obveza.VisualEnergy4.Definitions.Constants;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;

using Obveza.Utility.MeteringCode;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Diagnostics;


using System.Linq;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Export;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region IExportSettingsDAL Members

        /// <summary>
        /// Returns the export OBIS codes of a project, each with its measure-data statistics filled
        /// in. One query lists the codes and then one extra query runs per code, so N codes cost
        /// N+1 round trips. A project with no matching rows yields an empty array, not null.
        /// </summary>
        public ObisCodeOfMeteringPoint[] GetExportObisCodesOfProject(Guid projectID)
        {
            try
            {
                // Without an authenticated context a SecurityException is thrown inside the try,
                // so the catch below logs it before it propagates.
                if (AppContext != null)
                {
                    // db is a shared field; initDatabase must run before any command is built from
                    // it.
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"project_ObisCodes_Of_MeteringPoint_GetExportObisCodes"))
                    {
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, projectID);
                        // The helper reads every row and closes its reader before returning, so
                        // the metadata queries in the loop never overlap an open reader on this
                        // command.
                        ObisCodeOfMeteringPoint[] meteringPoints = readObisCodesOfMeteringPoint(db, selectCommand);
                        foreach (ObisCodeOfMeteringPoint obisCodeOfMeteringPoint in meteringPoints)
                        {
                            // The bool result is ignored. When the OBIS code cannot be parsed or
                            // the procedure returns no row, the statistics simply keep their
                            // defaults and the code is still returned.
                            readObisCodeOfMeteringPointMetaData(obisCodeOfMeteringPoint);
                        }
                        return meteringPoints;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the stack trace in the log, and the bare throw rethrows the
                // same exception with its original stack.
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps every row of the given command into an ObisCodeOfMeteringPoint. Each required
        /// column is unboxed with a direct cast, so a NULL there (DBNull cannot be cast to decimal,
        /// bool or int) raises InvalidCastException and aborts the whole read; no partial array is
        /// ever returned.
        /// </summary>
        private static ObisCodeOfMeteringPoint[] readObisCodesOfMeteringPoint(Database db, DbCommand selectCommand)
        {
            try
            {
                List<ObisCodeOfMeteringPoint> records = new List<ObisCodeOfMeteringPoint>();

                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        try
                        {
                            ObisCodeOfMeteringPoint meteringPoint = new ObisCodeOfMeteringPoint();
                            // ID is required; only the columns checked with IsDBNull below may be
                            // NULL.
                            meteringPoint.Guid = (Guid)dataReader["ID"];

                            // GetOrdinal throws if the column is absent from the result set; a
                            // NULL MeteringPointID leaves the property at its default.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("MeteringPointID")))
                            {
                                meteringPoint.MeteringPointGuid = (Guid)dataReader["MeteringPointID"];
                            }

                            // DBNull.ToString() returns an empty string, so a NULL ObisCode
                            // becomes "" rather than null.
                            meteringPoint.ObisCode = dataReader["ObisCode"].ToString();

                            meteringPoint.UseAbsoluteValidation = (bool)dataReader["UseAbsoluteValidation"];
                            meteringPoint.AbsoluteLowerLimit = (decimal)dataReader["AbsoluteLowerLimit"];
                            meteringPoint.AbsoluteUpperLimit = (decimal)dataReader["AbsoluteUpperLimit"];
                            meteringPoint.AbsoluteInterval = (int)dataReader["AbsoluteInterval"];

                            meteringPoint.UseRelativeValidation = (bool)dataReader["UseRelativeValidation"];
                            meteringPoint.RelativeLowerLimit = (decimal)dataReader["RelativeLowerLimit"];
                            meteringPoint.RelativeUpperLimit = (decimal)dataReader["RelativeUpperLimit"];
                            meteringPoint.RelativeInterval = (int)dataReader["RelativeInterval"];

                            meteringPoint.ReceiveInterval = (int)dataReader["ReceiveInterval"];
                            // Trim removes any leading and trailing whitespace from the stored
                            // text before it is kept.
                            meteringPoint.ArchiveDuration = (dataReader["ArchiveDuration"].ToString().Trim());
                            meteringPoint.ReceiveEnabled = (bool)dataReader["ReceiveEnabled"];

                            meteringPoint.CreateAlternateValues = (bool)dataReader["CreateAlternateValues"];
                            meteringPoint.LoadProfileObisCode = dataReader["LoadProfileObisCode"].ToString();

                            meteringPoint.CreateCumulatedValues = (bool)dataReader["CreateCumulatedValues"];
                            meteringPoint.CumulatedObisCode = dataReader["CumulatedObisCode"].ToString();

                            meteringPoint.CsvExport = (bool)dataReader["CsvExport"];
                            meteringPoint.MsconsExport = (bool)dataReader["MsconsExport"];
                            // Enum.Parse accepts either a member name or a numeric string. A
                            // number with no matching member parses without error, while an
                            // unknown name throws ArgumentException.
                            meteringPoint.ExportInterval = (ExportIntervals)Enum.Parse(typeof(ExportIntervals), dataReader["ExportInterval"].ToString());

                            // Only the first character is kept. An empty or NULL column gives an
                            // empty string, and indexing it throws IndexOutOfRangeException, which
                            // fails the whole read.
                            meteringPoint.MinimalStatus = dataReader["MinimalStatus"].ToString()[0];

                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("LastExport")))
                            {
                                DateTime time = ((DateTime)dataReader["LastExport"]);
                                // The ticks are reused unchanged and only the Kind is set to Utc,
                                // so a stored 08:00 stays 08:00 and is treated as UTC; no
                                // time-zone conversion happens.
                                DateTime utcTime = new DateTime(time.Ticks, DateTimeKind.Utc);
                                meteringPoint.LastExport = utcTime;
                            }

                            // Both optional GUIDs below are read separately; each stays at its
                            // default when its column is NULL.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("PlanMeteringPointID")))
                            {
                                meteringPoint.PlanMeteringPointGuid = (Guid)dataReader["PlanMeteringPointID"];
                            }

                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("PlantMeteringPointID")))
                            {
                                meteringPoint.PlantMeteringPointGuid = (Guid)dataReader["PlantMeteringPointID"];
                            }

                            records.Add(meteringPoint);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
                // With no rows the list is empty and an empty array is returned.
                return records.ToArray();
            }
            catch (Exception ex)
            {
                // The public caller logs again before rethrowing, so one failure here produces two
                // log entries.
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Liest folgende Informationen einer Messpunktobjektes ein.
        /// -Minimaler Wert
        /// -Maximaler Wert
        /// -Anzahl der Messwerte 
        /// -Erster Datensatz 
        /// -Letzer Datensatz
        /// </summary>
        private bool readObisCodeOfMeteringPointMetaData(ObisCodeOfMeteringPoint obisCodeOfMeteringPoint)
        {
            // The guard sits outside the try, so this exception reaches the caller without being
            // logged.
            if (obisCodeOfMeteringPoint == null) { throw new ArgumentNullException("obisCodeOfMeteringPoint"); }

            try
            {
                // Calling initDatabase again lets this method work on its own and not only inside
                // GetExportObisCodesOfProject.
                initDatabase();

                // The procedure name is built per metering point: the GUID from
                // GetValidMeteringPointGuid is appended in its default hyphenated form, so each
                // point has its own procedure.
                using (DbCommand selectCommand = db.GetStoredProcCommand(string.Format("datawarehouse_MeasureData_{0}_GetMetaData", obisCodeOfMeteringPoint.GetValidMeteringPointGuid())))
                {
                    // Raises the command timeout to 180 seconds, because this query aggregates
                    // over a point's measure data.
                    selectCommand.CommandTimeout = 180;

                    // FindCode parses the stored text into an ObisCode. When the result is null or
                    // empty, false is returned before the command runs, and the using block still
                    // disposes it.
                    ObisCode obisCode = ObisCode.FindCode(obisCodeOfMeteringPoint.ObisCode);

                    if (ObisCode.IsNullOrEmpty(obisCode))
                    {
                        return false;
                    }
                    else
                    {
                        // The six OBIS value groups A to F are passed as separate byte parameters
                        // to select the matching series.
                        db.AddInParameter(selectCommand, "obisGroupA", DbType.Byte, obisCode.GroupA);
                        db.AddInParameter(selectCommand, "obisGroupB", DbType.Byte, obisCode.GroupB);
                        db.AddInParameter(selectCommand, "obisGroupC", DbType.Byte, obisCode.GroupC);
                        db.AddInParameter(selectCommand, "obisGroupD", DbType.Byte, obisCode.GroupD);
                        db.AddInParameter(selectCommand, "obisGroupE", DbType.Byte, obisCode.GroupE);
                        db.AddInParameter(selectCommand, "obisGroupF", DbType.Byte, obisCode.GroupF);
                    }

                    using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    {
                        // Only the first row is read, because the procedure is expected to return
                        // a single row of aggregates. With no row the method returns false and
                        // leaves every statistic unchanged.
                        if (dataReader.Read())
                        {
                            try
                            {
                                // Each statistic is set only when its column is non-NULL;
                                // otherwise the property keeps whatever value it already had.
                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("MinValue")))
                                {
                                    obisCodeOfMeteringPoint.MinValue = (decimal)dataReader["MinValue"];
                                }

                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("MaxValue")))
                                {
                                    obisCodeOfMeteringPoint.MaxValue = (decimal)dataReader["MaxValue"];
                                }

                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("RecordCount")))
                                {
                                    // Convert.ToInt64 accepts any integer column type, whereas a
                                    // direct (long) unbox would fail unless the column were
                                    // exactly bigint.
                                    obisCodeOfMeteringPoint.RecordCount = Convert.ToInt64(dataReader["RecordCount"]);
                                }

                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("FirstDate")))
                                {
                                    // As with LastExport, the ticks are kept and only relabeled as
                                    // UTC.
                                    DateTime time = ((DateTime)dataReader["FirstDate"]);
                                    DateTime utcTime = new DateTime(time.Ticks, DateTimeKind.Utc);
                                    obisCodeOfMeteringPoint.FirstDateUtc = utcTime;
                                }
                                else
                                {
                                    // A NULL first date becomes SqlSmallDateTime.MinValue, so
                                    // callers test for that value rather than for a missing date.
                                    obisCodeOfMeteringPoint.FirstDateUtc = SqlSmallDateTime.MinValue;
                                }

                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LastDate")))
                                {
                                    DateTime time = ((DateTime)dataReader["LastDate"]);
                                    DateTime utcTime = new DateTime(time.Ticks, DateTimeKind.Utc);
                                    obisCodeOfMeteringPoint.LastDateUtc = utcTime;
                                }
                                else
                                {
                                    // The last date uses the same SqlSmallDateTime.MinValue
                                    // fallback, so a series with no dates has both bounds at that
                                    // value.
                                    obisCodeOfMeteringPoint.LastDateUtc = SqlSmallDateTime.MinValue;
                                }

                                // True only means that a row was read, even if every column in it
                                // was NULL.
                                return true;
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        #endregion




        #region Serverstructure

        /// <summary>
        /// Stores the eBus master structure XML under the registered server's GUID. It returns true
        /// whenever the procedure does not throw, because the affected-row count is ignored.
        /// Exceptions are rethrown without being logged here.
        /// </summary>
        public bool UpdateEbusMasterStructureXml(Guid registeredServerGuid, string name, string xml)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand updateCommand = db.GetStoredProcCommand(@"project_XmlData_Update"))
                    {
                        db.AddInParameter(updateCommand, "ID", DbType.Guid, registeredServerGuid);
                        db.AddInParameter(updateCommand, "Name", DbType.String, name);
                        // ObjectType is built from the same GUID: "EbusMaster_" followed by the
                        // hyphenated GUID text, so each server gets its own object type.
                        db.AddInParameter(updateCommand, "ObjectType", DbType.String, string.Format(@"EbusMaster_{0}", registeredServerGuid.ToString()));
                        db.AddInParameter(updateCommand, "Xml", DbType.String, xml);
                        // The editor name comes from the authenticated context, not from a
                        // parameter.
                        db.AddInParameter(updateCommand, "ChangedBy", DbType.String, AppContext.UserName);
                        ExecuteNonQuery(db, updateCommand);
                    }
                    return true;
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the Xml column of the first row. A missing row and a NULL column both produce an
        /// empty string, so callers cannot tell the two apart.
        /// </summary>
        public string GetEbusMasterStructureXml(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"project_XmlData_Get"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                        string xml = string.Empty;
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            if (dataReader.Read())
                            {
                                xml = dataReader[@"Xml"].ToString();
                            }
                        }
                        return xml;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the affected-row count the provider reports for the delete procedure; zero or a
        /// negative value means nothing was reported as deleted.
        /// </summary>
        public int DeleteEbusMasterStructureXml(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand(@"project_XmlData_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        return ExecuteNonQuery(db, deleteCommand);
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the last change time of the stored XML. ExecuteScalar returns null only when
        /// there is no row; a NULL column comes back as DBNull.Value, which passes the null check
        /// and then fails the DateTime cast with InvalidCastException.
        /// </summary>
        public DateTime GetEbusMasterStructureXmlChangeDate(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand updateCommand = db.GetStoredProcCommand(@"project_XmlData_GetChanged"))
                    {
                        db.AddInParameter(updateCommand, "ID", DbType.Guid, guid);
                        object changed = ExecuteScalar(db, updateCommand);
                        if (changed != null) { return (DateTime)changed; }
                        // An empty result is turned into a plain Exception with a German message
                        // rather than a default date.
                        throw new Exception("Der Wert konnte nicht ermittelt werden!");
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region System Documents
        /// <summary>
        /// Returns the document mapped from the first row, or null when no row matches the GUID;
        /// any further rows are ignored.
        /// </summary>
        public SystemDocument GetSystemDocument(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"system_Documents_Get"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            if (dataReader.Read())
                            {
                                try
                                {
                                    // Returning from inside the using blocks disposes both the
                                    // reader and the command.
                                    return readSystemDocument(dataReader);
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        return null;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Row loop shared by both GetSystemDocuments overloads; it returns an empty array when the
        /// command yields no rows. Errors are logged here and again by the calling overload.
        /// </summary>
        private static SystemDocument[] readSystemDocuments(Database db, DbCommand selectCommand)
        {
            try
            {
                List<SystemDocument> records = new List<SystemDocument>();

                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        try
                        {
                            SystemDocument systemDocument = readSystemDocument(dataReader);
                            records.Add(systemDocument);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
                return records.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps the reader's current row without advancing it, so callers must call Read first.
        /// Changed, Created and ID must be non-NULL, because they are unboxed directly.
        /// </summary>
        private static SystemDocument readSystemDocument(IDataReader dataReader)
        {
            SystemDocument systemDocument = new SystemDocument();
            systemDocument.Changed = (DateTime)dataReader["Changed"];
            systemDocument.ChangedBy = dataReader["ChangedBy"].ToString();
            systemDocument.Created = (DateTime)dataReader["Created"];
            systemDocument.Description = dataReader["Description"].ToString();
            systemDocument.Guid = (Guid)dataReader["ID"];

            // The image is optional. A failed byte[] cast is logged under the Default category
            // with only the message, and the document is still returned without ImageData.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Image")))
            {
                try
                {
                    systemDocument.ImageData = (byte[])dataReader["Image"];
                }
                catch (Exception ex)
                {
                    Log.LogEntry(99, ex.Message, LogCategories.Default, TraceEventType.Error);
                }
            }

            systemDocument.Name = dataReader["Name"].ToString();
            // Type is parsed from the column's text. GetSystemDocuments(type) filters by the
            // enum's numeric value, so a stored 2 reads back as "2", which Enum.Parse maps to the
            // member with value 2.
            systemDocument.Type = (SystemDocumentType)Enum.Parse(typeof(SystemDocumentType), dataReader["Type"].ToString());
            systemDocument.FileName = dataReader["FileName"].ToString();
            systemDocument.ContentType = dataReader["ContentType"].ToString();
            return systemDocument;
        }

        /// <summary>
        /// Lists every system document through system_Documents_GetAll; each row goes through
        /// readSystemDocument.
        /// </summary>
        public SystemDocument[] GetSystemDocuments()
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"system_Documents_GetAll"))
                    {
                        return readSystemDocuments(db, selectCommand);
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Lists the system documents of one type. The command is built here and
        /// readSystemDocuments executes it.
        /// </summary>
        public SystemDocument[] GetSystemDocuments(SystemDocumentType type)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"system_Documents_GetByType"))
                    {
                        // The enum is converted to int and then to byte, which keeps only the low
                        // 8 bits, so only members valued 0 to 255 select the matching rows.
                        db.AddInParameter(selectCommand, "Type", DbType.Byte, (byte)(int)type);
                        return readSystemDocuments(db, selectCommand);
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Writes all editable fields and the image of a document. No AppContext check is made and
        /// ChangedBy comes from the document itself. Any exception, including a
        /// NullReferenceException for a null doc, is logged and reported as false instead of being
        /// thrown.
        /// </summary>
        public bool UpdateSystemDocument(SystemDocument doc)
        {
            try
            {
                initDatabase();
                Database db = this.db;
                using (DbCommand updateCommand = db.GetStoredProcCommand(@"system_Documents_Update"))
                {
                    db.AddInParameter(updateCommand, "ID", DbType.Guid, doc.Guid);
                    db.AddInParameter(updateCommand, "Name", DbType.String, doc.Name);
                    db.AddInParameter(updateCommand, "Description", DbType.String, doc.Description);
                    db.AddInParameter(updateCommand, "Type", DbType.Byte, doc.Type);
                    db.AddInParameter(updateCommand, "ContentType", DbType.String, doc.ContentType);
                    db.AddInParameter(updateCommand, "FileName", DbType.String, doc.FileName);
                    db.AddInParameter(updateCommand, "ChangedBy", DbType.String, doc.ChangedBy);
                    // If adding the image parameter throws, the parameter is added again with a
                    // null value so the update still runs.
                    try
                    {
                        db.AddInParameter(updateCommand, "Image", DbType.Binary, doc.ImageData);
                    }
                    catch (Exception)
                    {
                        db.AddInParameter(updateCommand, "Image", DbType.Binary, null);
                    }
                    ExecuteNonQuery(db, updateCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, "WRN ReadProfileManager.UpdateSystemDocument(...): " + ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// Deletes a system document by GUID and returns true whenever the procedure runs without
        /// an exception, whether or not a row existed. Exceptions are swallowed without logging and
        /// reported as false. No AppContext check is made here.
        /// </summary>
        public bool DeleteSystemDocument(Guid guid)
        {
            try
            {
                initDatabase();
                Database db = this.db;
                using (DbCommand deleteCommand = db.GetStoredProcCommand(@"system_Documents_Delete"))
                {
                    db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(db, deleteCommand);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        #endregion


        #region Distributionplan

        /// <summary>
        /// Returns the top-level folders under a parent object that hold distribution plans. The
        /// array starts empty, so a query that yields no rows still returns an empty array, not
        /// null.
        /// </summary>
        public DistributionPlanFolder[] GetDistributionPlanRootFolders(Guid parentObjectGuid)
        {
            try
            {
                DistributionPlanFolder[] folders = new DistributionPlanFolder[0];
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"project_CustomFolders_GetRootFolders"))
                    {
                        db.AddInParameter(selectCommand, "ParentObjectGuid", DbType.Guid, parentObjectGuid);
                        // ObjectType.DistributionPlan.ToString() sends the member name
                        // "DistributionPlan", which the reader later parses back with Enum.Parse.
                        db.AddInParameter(selectCommand, "ChildObjectType", DbType.String, ObjectType.DistributionPlan.ToString());

                        folders = readDistributionPlanFolders(db, selectCommand);

                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                return folders;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Delegates to the internal overload, which checks AppContext and logs itself, so a
        /// failure is logged twice.
        /// </summary>
        public DistributionPlanFolder[] GetDistributionPlanChildFolders(Guid parentFolderguid)
        {
            try
            {
                return readDistributionPlanFolders(parentFolderguid);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reuses the list reader and keeps only the first folder; null means no folder has that
        /// GUID.
        /// </summary>
        public DistributionPlanFolder GetDistributionPlanFolder(Guid folderGuid)
        {
            try
            {
                DistributionPlanFolder[] folders;
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"project_CustomFolders_Get"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, folderGuid);
                        folders = readDistributionPlanFolders(db, selectCommand);
                    }
                    if (folders.Length > 0)
                    {
                        return folders[0];
                    }
                    return null;
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps each row into a DistributionPlanFolder for the root, child and single-folder
        /// queries. Required columns are unboxed directly, so a NULL in any of them aborts the read
        /// with InvalidCastException.
        /// </summary>
        private static DistributionPlanFolder[] readDistributionPlanFolders(Database db, DbCommand selectCommand)
        {
            try
            {
                List<DistributionPlanFolder> records = new List<DistributionPlanFolder>();

                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        try
                        {
                            DistributionPlanFolder distributionPlanFolder = new DistributionPlanFolder();
                            distributionPlanFolder.Guid = (Guid)dataReader["ID"];
                            distributionPlanFolder.Name = dataReader["Name"].ToString();

                            // A NULL parent folder becomes Guid.Empty, so callers compare against
                            // Guid.Empty instead of handling a missing value.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderGuid")))
                            {
                                distributionPlanFolder.ParentFolderGuid = (Guid)dataReader["ParentFolderGuid"];
                            }
                            else
                            {
                                distributionPlanFolder.ParentFolderGuid = Guid.Empty;
                            }

                            // Both object types are parsed from text; names written by
                            // GetDistributionPlanRootFolders round-trip, while an unknown name
                            // throws ArgumentException.
                            distributionPlanFolder.ParentObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ParentObjectType"].ToString());
                            distributionPlanFolder.ParentObjectGuid = (Guid)dataReader["ParentObjectGuid"];
                            distributionPlanFolder.ChildObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ChildObjectType"].ToString());                            
                            distributionPlanFolder.ImageName = dataReader["ImageName"].ToString();
                            // Grid row and column come from the columns TinyInt1 and TinyInt2. The
                            // direct unbox to byte needs a tinyint column, and a NULL or wider
                            // integer there throws InvalidCastException.
                            distributionPlanFolder.Row = (byte)dataReader["TinyInt1"];
                            distributionPlanFolder.Column = (byte)dataReader["TinyInt2"];
                                                        
                            distributionPlanFolder.DateChanged = (DateTime)(dataReader["Changed"]);
                            distributionPlanFolder.DateCreated = (DateTime)(dataReader["Created"]);
                            distributionPlanFolder.ChangedBy = dataReader["ChangedBy"].ToString();

                            records.Add(distributionPlanFolder);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
                return records.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns the direct child folders of a folder through project_CustomFolders_GetChilds. It
        /// shares its name with the static reader, and overload resolution picks by the parameter
        /// list: a single Guid here, a Database and command there.
        /// </summary>
        internal DistributionPlanFolder[] readDistributionPlanFolders(Guid parentFolderguid)
        {
            try
            {
                DistributionPlanFolder[] folders = new DistributionPlanFolder[0];
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand(@"project_CustomFolders_GetChilds"))
                    {
                        // Only the parent folder GUID filters the children; no object type is
                        // passed, unlike the root query.
                        db.AddInParameter(selectCommand, "ParentFolderGuid", DbType.Guid, parentFolderguid);
                        folders = readDistributionPlanFolders(db, selectCommand);
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
                return folders;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.SQLService, TraceEventType.Error);
                throw;
            }
        }
        #endregion

    }
}
