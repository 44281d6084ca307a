/*
 * Part of ProjectManager that turns database rows into domain objects and answers "what is this
 * object and who is its parent" queries for the project tree. getMeteringPoint maps one reader row
 * to a MeteringPoint, and getObisCode resolves OBIS codes through obisCodeCache. GetInfo, GetInfos
 * and GetChildInfos each call initDatabase, require a non-null AppContext and run a stored
 * procedure. Rows the user may not read are dropped through the ReadSecured* checks. GetInfo and
 * GetChildInfos first consult per-type dictionaries shared across calls and guarded by syncRoot,
 * and store fresh results there, so later calls skip the database.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using Obveza.VisualEnergy4.Definitions;
using Ve5.Web.Shared.Security;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Utility methods
        /// <summary>
        /// Reads a metering point from the current row of the data reader.
        /// </summary>
        /// <param name="dataReader">The data reader positioned on a metering point row.</param>
        /// <param name="readExtendedProperties">Whether the names of the related objects are read as well.</param>
        /// <returns>The metering point.</returns>
        private MeteringPoint getMeteringPoint(IDataReader dataReader, bool readExtendedProperties = false)
        {
            // A failed cast or enum parse anywhere in the mapping reaches the caller unchanged;
            // the catch block only rethrows.
            try
            {
                MeteringPoint meteringPoint = new MeteringPoint();

                // ID, Name, ObisGroupA, Identification, Condition, Created, Changed and ChangedBy
                // are read without a DBNull test. The query must return non-null values for the
                // cast ones, or an InvalidCastException is thrown.
                meteringPoint.Guid = (Guid)dataReader["ID"];
                meteringPoint.Name = dataReader["Name"].ToString();
                // Enum.Parse accepts either a member name or its numeric value as text, so the
                // column may store either form. It is case-sensitive, and an unknown name throws
                // ArgumentException.
                meteringPoint.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString());

                #region ProjectIDs and guidIDs may be null
                // Nullable foreign keys are mapped to Guid.Empty rather than left unset, so
                // callers can test for a missing parent by comparing with Guid.Empty.
                if (dataReader.IsDBNull(dataReader.GetOrdinal("ProjectID")))
                    meteringPoint.ProjectID = Guid.Empty;
                else
                    meteringPoint.ProjectID = (Guid)dataReader["ProjectID"];

                if (dataReader.IsDBNull(dataReader.GetOrdinal("LocationID")))
                    meteringPoint.LocationID = Guid.Empty;
                else
                    meteringPoint.LocationID = (Guid)dataReader["LocationID"];

                if (dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanID")))
                    meteringPoint.DistributionPlanID = Guid.Empty;
                else
                    meteringPoint.DistributionPlanID = (Guid)dataReader["DistributionPlanID"];

                if (dataReader.IsDBNull(dataReader.GetOrdinal("DistributingPlantID")))
                    meteringPoint.DistributingPlantID = Guid.Empty;
                else
                    meteringPoint.DistributingPlantID = (Guid)dataReader["DistributingPlantID"];
                #endregion

                // DBNull.ToString() returns an empty string, so a NULL Identification becomes ""
                // instead of failing.
                meteringPoint.Identification = dataReader["Identification"].ToString();
                meteringPoint.Condition = (MeteringPointCondition)(Enum.Parse(typeof(MeteringPointCondition), dataReader["Condition"].ToString()));

                #region set NetworkOperatorID
                // NetworkOperatorID follows the same NULL-to-Guid.Empty rule as the parent keys
                // above.
                if (dataReader.IsDBNull(dataReader.GetOrdinal("NetworkOperatorID")))
                    meteringPoint.NetworkOperatorID = Guid.Empty;
                else
                    meteringPoint.NetworkOperatorID = (Guid)dataReader["NetworkOperatorID"];
                #endregion

                // These direct casts unbox, so the columns must be non-null date/time values.
                meteringPoint.Created = (DateTime)dataReader["Created"];
                meteringPoint.Changed = (DateTime)dataReader["Changed"];
                meteringPoint.ChangedBy = dataReader["ChangedBy"].ToString();

                #region Avoid NullReference error by adding possibly NULL|DBNull values and cast then
                // When Number or InstallationPoint is NULL, the property keeps whatever value the
                // MeteringPoint constructor gave it; no empty string is written.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Number")))
                    meteringPoint.Number = dataReader["Number"].ToString();

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("InstallationPoint")))
                    meteringPoint.InstallationPoint = dataReader["InstallationPoint"].ToString();

                // The default is assigned before the NULL test, so a NULL column yields
                // PaintObjectType.System and a non-null one overrides it.
                meteringPoint.PaintObjectType = PaintObjectType.System;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("PaintObjectType")))
                    meteringPoint.PaintObjectType = (PaintObjectType)(Enum.Parse(typeof(PaintObjectType), dataReader["PaintObjectType"].ToString()));

                // Same pattern: NULL gives ConnectorType.NA, otherwise the stored name or number
                // is parsed.
                meteringPoint.ConnectorType = ConnectorType.NA;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ConnectorType")))
                    meteringPoint.ConnectorType = (ConnectorType)(Enum.Parse(typeof(ConnectorType), dataReader["ConnectorType"].ToString()));

                // NULL gives DataSourceType.Unknown; a value is either matched as "form" or
                // parsed.
                meteringPoint.DataSourceType = DataSourceType.Unknown;
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DataSourceType")))
                {
                    string dataSourceType = dataReader["DataSourceType"].ToString();
                    // The lower-cased comparison maps "form", "Form" or "FORM" straight to
                    // DataSourceType.Form. Only other values go through the case-sensitive
                    // Enum.Parse.
                    if (dataSourceType.ToLower() == "form")        //auf form muss bei der convertierung verzichtet werden
                        meteringPoint.DataSourceType = DataSourceType.Form;
                    else
                        meteringPoint.DataSourceType = (DataSourceType)(Enum.Parse(typeof(DataSourceType), dataSourceType));
                }

                // RegisteredServerID gets an explicit Guid.Empty on NULL, while
                // RegisteredServerPort and DeviceID below keep their constructor defaults.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("RegisteredServerID")))
                    meteringPoint.RegisteredServerID = (Guid)dataReader["RegisteredServerID"];
                else
                    meteringPoint.RegisteredServerID = Guid.Empty;

                // Unboxing needs the exact stored type: int here, short for ReadOrder, byte for
                // NumDigits and NumDecimals, decimal for Factor. For example, a ReadOrder stored
                // as int would throw InvalidCastException on the (short) cast.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("RegisteredServerPort")))
                    meteringPoint.RegisteredServerPort = (int)dataReader["RegisteredServerPort"];

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DeviceID")))
                    meteringPoint.DeviceID = (Guid)dataReader["DeviceID"];

                // ReadSectorID uses the same NULL-to-Guid.Empty rule as RegisteredServerID.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ReadSectorID")))
                    meteringPoint.ReadSectorID = (Guid)dataReader["ReadSectorID"];
                else
                    meteringPoint.ReadSectorID = Guid.Empty;

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ReadOrder")))
                    meteringPoint.ReadOrder = (short)dataReader["ReadOrder"];

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumDigits")))
                    meteringPoint.NumDigits = (byte)dataReader["NumDigits"];

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumDecimals")))
                    meteringPoint.NumDecimals = (byte)dataReader["NumDecimals"];

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Factor")))
                    meteringPoint.Factor = (decimal)dataReader["Factor"];

                // The text is copied as stored and is not parsed here.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("PerformanceIndicatorProperties")))
                    meteringPoint.PerformanceIndicatorProperties = dataReader["PerformanceIndicatorProperties"].ToString();
                #endregion

                #region Extended Properties
                // The name columns are looked up only when the flag is set. A query passed with
                // readExtendedProperties = true must return LocationName, DistributionPlanName,
                // DistributingPlantName, RegisteredServerName and ReadSectorName, because
                // GetOrdinal is called on each.
                if (readExtendedProperties)
                {
                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationName")))
                        meteringPoint.LocationName = dataReader["LocationName"].ToString();

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanName")))
                        meteringPoint.DistributionPlanName = dataReader["DistributionPlanName"].ToString();

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributingPlantName")))
                        meteringPoint.DistributingPlantName = dataReader["DistributingPlantName"].ToString();

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("RegisteredServerName")))
                        meteringPoint.RegisteredServerName = dataReader["RegisteredServerName"].ToString();

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("ReadSectorName")))
                        meteringPoint.ReadSectorName = dataReader["ReadSectorName"].ToString();
                }
                #endregion

                // The object is complete at this point; readExtendedProperties changes only
                // whether the five name properties are filled.
                return meteringPoint;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the correct obis code in the obis library, using a caching mechanism for faster retrieving obis codes.
        /// </summary>
        private ObisCode getObisCode(string code)
        {
            try
            {
                // The cache is keyed by ObisCode.ToFullCode(code), not the raw input, so inputs
                // that yield the same full code share one entry.
                string key  = ObisCode.ToFullCode(code);
                ObisCode obisCode = ObisCode.Empty;
                // On a hit the cached code is returned and ObisCode.FindCode is not called.
                if (obisCodeCache.TryGetValue(key, out obisCode))
                {
                    return obisCode;
                }

                // Only a non-null, non-empty result is cached. An unknown code therefore runs
                // FindCode again on every call and yields ObisCode.Empty each time.
                obisCode = ObisCode.FindCode(code);
                if (obisCode != null && !obisCode.IsEmpty())
                {
                    // TryAdd does not overwrite an existing entry for the key, and the code just
                    // found is returned whether or not it was stored.
                    obisCodeCache.TryAdd(key, obisCode);
                    return obisCode;
                }

                return ObisCode.Empty;
            }
            catch (Exception ex)
            {
                // The full exception text is logged under id 99 in the Exception category and then
                // rethrown, so the caller still sees the failure.
                Log.LogEntry(99, ex.ToString(),
                        Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }
        #endregion

        #region  Info
        /// <summary>
        /// Ruft ein ausgewähltes Info-Objekt für einen bestimmten Objekttypen aus der Datenbank ab.
        /// </summary>
        /// <param name="objectType">Der Typ des Objektes, dessen Info abgerufen werden soll.</param>
        /// <param name="guid">Die ID des Objektes, dessen Info abgerufen werden soll.</param>
        /// <returns>Gibt ein Info-Objekt (Obveza.VisualEnergy4.Definitions.Common.ObjectInfo) zurück.</returns>
        public ObjectInfo GetInfo(ObjectType objectType, Guid guid)
        {
            // initDatabase runs before the try block, so an exception from it is not logged by
            // this method's catch.
            this.initDatabase();

            try
            {
                // Without an authenticated application context no lookup is made; the
                // SecurityException is logged and rethrown by the catch below.
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // The cache test, the database query and the cache insert all run under syncRoot.
                // Without the lock, two threads asking for the same uncached guid could both reach
                // Dictionary.Add, and the second Add would throw on the duplicate key.
                lock (syncRoot)
                {
                    // Each of the six supported types has its own guid-keyed cache. Any other type
                    // is rejected here, before the database is touched.
                    switch (objectType)
                    {
                        case ObjectType.Project:
                            if (projectInfoCache.ContainsKey(guid))
                                return projectInfoCache[guid];
                            break;
                        case ObjectType.Location:
                            if (locationInfoCache.ContainsKey(guid))
                                return locationInfoCache[guid];
                            break;
                        case ObjectType.DistributingPlant:
                            if (plantInfoCache.ContainsKey(guid))
                                return plantInfoCache[guid];
                            break;
                        case ObjectType.DistributionPlan:
                            if (planInfoCache.ContainsKey(guid))
                                return planInfoCache[guid];
                            break;
                        case ObjectType.PaintObjectReference:
                            if (paintObjectReferenceInfoCache.ContainsKey(guid))
                                return paintObjectReferenceInfoCache[guid];
                            break;
                        case ObjectType.SymbolReference:
                            if (symbolReferenceInfoCache.ContainsKey(guid))
                                return symbolReferenceInfoCache[guid];
                            break;
                        default:
                            throw new InvalidOperationException(String.Format("Method GetInfo may not be executed for object type '{0}'!", objectType.ToString()));
                    }

                    // The stored procedure receives the object ID and the type name as text, e.g.
                    // "Location", and is expected to return the row for that object.
                    using (DbCommand cmd = this.db.GetStoredProcCommand("project_General_GetInfo"))
                    {
                        this.db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                        this.db.AddInParameter(cmd, "objectType", DbType.String, objectType.ToString());

                        ObjectInfo objectInfo = null;

                        using (IDataReader dr = ExecuteReader(this.db, cmd))
                        {
                            // Only the first row is read. If there are no rows the method returns
                            // null and caches nothing, so the next call for that guid queries the
                            // database again.
                            if (dr.Read())
                            {
                                // readObjectInfo returns null when the user fails the read check.
                                // Such a null result is returned but not cached.
                                objectInfo = this.readObjectInfo(objectType, dr);
                            }
                        }

                        //Infos in den Cache legen

                        if (objectInfo != null)
                        {
                            // Once cached, an info is returned on later calls from the branch
                            // above. readObjectInfo and its permission check are not run again for
                            // that guid while the entry stays in the dictionary.
                            switch (objectType)
                            {
                                case ObjectType.Project:
                                    projectInfoCache.Add(guid, objectInfo);
                                    break;
                                case ObjectType.Location:
                                    locationInfoCache.Add(guid, objectInfo);
                                    break;
                                case ObjectType.DistributingPlant:
                                    plantInfoCache.Add(guid, objectInfo);
                                    break;
                                case ObjectType.DistributionPlan:
                                    planInfoCache.Add(guid, objectInfo);
                                    break;
                                case ObjectType.PaintObjectReference:
                                    paintObjectReferenceInfoCache.Add(guid, objectInfo);
                                    break;
                                case ObjectType.SymbolReference:
                                    symbolReferenceInfoCache.Add(guid, objectInfo);
                                    break;
                                default:
                                    // Control cannot reach this branch, because the first switch
                                    // already threw for every type outside these six.
                                    throw new InvalidOperationException(String.Format("Method GetInfo may not be executed for object type '{0}'!", objectType.ToString()));
                            }
                        }

                        // The returned instance is the same object held in the cache, so changes a
                        // caller makes to it are seen by later GetInfo calls.
                        return objectInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(),
                       Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }
        /// <summary>
        /// Liest eine ObjectInfo aus dem übergebenen DataReader aus.
        /// </summary>
        /// <param name="objectType">Der gewünschte Objekttyp.</param>
        /// <param name="dataReader">Der DataReader, über den die Objektdaten abgefragt werden.</param>
        /// <returns>Gibt eine ObjectInfo-Instanz für den angegebenen Objekttypen zurück.</returns>
        /// <remarks>In Abhängigkeit vom angeforderten Objekttyp werden nicht jede Spalte in das ObjectInfo-Objekt geschrieben.</remarks>
        private ObjectInfo readObjectInfo(ObjectType objectType, IDataReader dataReader)
        {
            // objectInfo stays null for Project, Location, DistributionPlan and DistributingPlant
            // rows the user may not read.
            ObjectInfo objectInfo = null;

            string name = "";
            // Name and ID are read for every type, before the type-specific branch decides whether
            // an info is built.
            name = dataReader["Name"].ToString();

            Guid guid = (Guid)dataReader["ID"];
            Guid parentGuid = Guid.Empty;

            // For a project this value is passed along with Guid.Empty as its parent; the other
            // branches overwrite both.
            ObjectType parentObjectType = ObjectType.Project;

            switch (objectType)
            {
                case ObjectType.Project:
                    // A project is returned only if the user may read it with Settings permission.
                    if (this.ReadSecuredProject(guid, Permissions.Settings))
                        objectInfo = new ObjectInfo(objectType, name, guid, Guid.Empty, parentObjectType);
                    break;

                case ObjectType.Location:
                    parentGuid = (Guid)dataReader["ProjectID"];
                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.Project;

                    // The location check needs both the owning project ID, taken from the row, and
                    // the location ID.
                    if (this.ReadSecuredLocation(parentGuid, guid, Permissions.Settings))
                        objectInfo = new ObjectInfo(objectType, name, guid, parentGuid, parentObjectType);
                    break;

                case ObjectType.DistributionPlan:
                    parentGuid = (Guid)dataReader["LocationID"];
                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.Location;

                    // Guid.Empty is passed as the first argument and the location ID as the
                    // second, the same argument pattern GetInfos and GetChildInfos use for plans.
                    if (this.ReadSecuredDistributionPlan(Guid.Empty, parentGuid, guid, Permissions.Settings))
                        objectInfo = new ObjectInfo(objectType, name, guid, parentGuid, parentObjectType);
                    break;

                case ObjectType.DistributingPlant:
                    parentGuid = (Guid)dataReader["DistributionPlanID"];
                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.DistributionPlan;

                    // A plant's visibility follows its distribution plan. The plan is loaded by
                    // the plant's DistributionPlanID, and the plan check is run with that plan's
                    // ParentGuid and Guid, which adds a database call per plant.
                    DistributionPlan dp = this.GetDistributionPlan(parentGuid, false);
                    if (this.ReadSecuredDistributionPlan(Guid.Empty, dp.ParentGuid, dp.Guid, Permissions.Settings))
                        objectInfo = new ObjectInfo(objectType, name, guid, parentGuid, parentObjectType);
                    break;

                case ObjectType.PaintObjectReference:
                    parentGuid = (Guid)dataReader["DistributingPlantID"];
                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.DistributingPlant;

                    // Paint object references are built whenever they are read, with the plant ID
                    // from DistributingPlantID as their parent.
                    objectInfo = new ObjectInfo(objectType, name, guid, parentGuid, parentObjectType);
                    break;

                case ObjectType.SymbolReference:
                    // A symbol reference's parent is the paint object reference in
                    // PaintObjectReferenceID.
                    parentGuid = (Guid)dataReader["PaintObjectReferenceID"];
                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.PaintObjectReference;

                    objectInfo = new ObjectInfo(objectType, name, guid, parentGuid, parentObjectType);
                    break;

                default:
                    throw new InvalidOperationException(string.Format("Für den Objekttypen '{0}' kann keine Objektinfo abgerufen werden!", objectType.ToString()));
            }

            #region einlesen von Created und Changed
            // Dates are read only for the four tree types; reference types return without them.
            // The empty catch swallows any failure here, such as a missing column or a failed
            // cast, so the info is still returned, just without dates.
            try
            {
                switch (objectType)
                {
                    case ObjectType.PaintObjectReference:
                        break;
                    case ObjectType.SymbolReference:
                        break;
                    default:
                        // The null test skips the date columns when the permission check dropped
                        // the object.
                        if (objectInfo != null && !dataReader.IsDBNull(dataReader.GetOrdinal("Changed")))
                        {
                            objectInfo.DateChanged = (DateTime)dataReader["Changed"];
                        }
                        if (objectInfo != null && !dataReader.IsDBNull(dataReader.GetOrdinal("Created")))
                        {
                            objectInfo.DateCreated = (DateTime)dataReader["Created"];
                        }
                        break;
                }

            }
            catch { }


            #endregion

            return objectInfo;
        }
        /// <summary>
        /// Ruft mehrere anzuzeigende Info-Objekte für einen bestimmten Objekttypen aus der Datenbank ab.
        /// </summary>
        /// <param name="objectType">Der Typ des Objekte, von denen die Infos abgerufen werden sollen.</param>
        /// <returns>Gibt ein System.Collections.Generic.Dictionary<System.Guid, Obveza.VisualEnergy4.Definitions.Common.ObjectInfo> zurück.</returns>
        public Dictionary<Guid, ObjectInfo> GetInfos(ObjectType objectType)
        {
            // Like GetInfo, this validates the type, but it has no cache and no lock; every call
            // queries the database.
            this.initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // Only the four tree types are accepted. Reference types throw
                // InvalidOperationException, which is logged and rethrown.
                switch (objectType)
                {
                    case ObjectType.Project:
                    case ObjectType.Location:
                    case ObjectType.DistributingPlant:
                    case ObjectType.DistributionPlan:
                        break;
                    default:
                        throw new InvalidOperationException(string.Format("Für den Objekttypen '{0}' können keine Childinfos abgerufen werden!", objectType.ToString()));
                }

                // The procedure receives only the type name, so it returns every object of that
                // type, and each row is filtered by the user's permissions below.
                using (DbCommand cmd = this.db.GetStoredProcCommand("project_General_GetInfos"))
                {
                    this.db.AddInParameter(cmd, "objectType", System.Data.DbType.String, objectType.ToString());
                    Dictionary<Guid, ObjectInfo> objectInfos = new Dictionary<Guid, ObjectInfo>();

                    using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            Guid objectGuid = (Guid)dataReader["ID"];
                            string name = dataReader["Name"].ToString();

                            Guid parentGuid = Guid.Empty;
                            // Project rows are created with Guid.Empty and this Unknown parent
                            // type; the other branches overwrite both values.
                            Obveza.VisualEnergy4.Definitions.Base.ObjectType parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.Unknown;

                            ObjectInfo ci = null;

                            switch (objectType)
                            {
                                case ObjectType.Project:
                                    // continue skips the rest of the loop body, so an unreadable
                                    // object is simply absent from the result dictionary.
                                    if (!this.ReadSecuredProject(objectGuid, Permissions.Settings))
                                        continue;

                                    ci = new ObjectInfo(objectType, name, objectGuid, Guid.Empty, parentObjectType);
                                    break;

                                case ObjectType.Location:
                                    parentGuid = (Guid)dataReader["ProjectID"];
                                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.Project;

                                    if (!this.ReadSecuredLocation(parentGuid, objectGuid, Permissions.Settings))
                                        continue;

                                    ci = new ObjectInfo(objectType, name, objectGuid, parentGuid, parentObjectType);
                                    break;

                                case ObjectType.DistributionPlan:
                                    parentGuid = (Guid)dataReader["LocationID"];
                                    parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.Location;

                                    // Plans use the same check pattern as readObjectInfo:
                                    // Guid.Empty, then the owning location, then the plan.
                                    if (!this.ReadSecuredDistributionPlan(Guid.Empty, parentGuid, objectGuid, Permissions.Settings))
                                        continue;

                                    ci = new ObjectInfo(objectType, name, objectGuid, parentGuid, parentObjectType);
                                    break;

                                case ObjectType.DistributingPlant:
                                    // A plant hangs either under a distribution plan or, when
                                    // DistributionPlanID is NULL, under another plant. For
                                    // example, a row with DistributionPlanID NULL and
                                    // ParentDistributingPlantID P gets parent P with type
                                    // DistributingPlant.
                                    if (dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanID")))
                                    {
                                        parentGuid = (Guid)dataReader["ParentDistributingPlantID"];
                                        parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.DistributingPlant;
                                    }
                                    else
                                    {
                                        parentGuid = (Guid)dataReader["DistributionPlanID"];
                                        parentObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.DistributionPlan;
                                    }

                                    ci = new ObjectInfo(objectType, name, objectGuid, parentGuid, parentObjectType);
                                    break;

                                default:
                                    throw new InvalidOperationException(string.Format("Für den Objekttypen '{0}' kann keine Objektinfo abgerufen werden!", objectType.ToString()));

                            }

                            #region einlesen von Created und Changed
                            // The ci != null tests are always true at this point, since every
                            // branch that reaches here has assigned ci.
                            if (ci != null && !dataReader.IsDBNull(dataReader.GetOrdinal("Changed")))
                            {
                                ci.DateChanged = (DateTime)dataReader["Changed"];
                            }
                            if (ci != null && !dataReader.IsDBNull(dataReader.GetOrdinal("Created")))
                            {
                                ci.DateCreated = (DateTime)dataReader["Created"];
                            }

                            #endregion


                            // Dictionary.Add throws ArgumentException if the procedure returns the
                            // same ID twice; the catch then logs the exception and rethrows it,
                            // and no partial result is returned.
                            objectInfos.Add(objectGuid, ci);
                        }
                    }

                    return objectInfos;
                }

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(),
                        Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Returns all ChildInfos of a specified parent object.
        /// </summary>
        /// <param name="objectType">The object type.</param>
        /// <param name="parentGuid">The guid of the parent type.</param>
        /// <returns>The list of child informations.</returns>
        public System.Collections.Generic.Dictionary<Guid, Obveza.VisualEnergy4.Definitions.Common.ObjectInfo> GetChildInfos(Obveza.VisualEnergy4.Definitions.Base.ObjectType objectType, Guid parentGuid)
        {
            // Child lookups are cached per parent ID and child type, so repeated expansion of the
            // same parent does not query the database again.
            this.initDatabase();

            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Obveza.VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                // Like GetInfo, the cache test, query and insert share one lock, so concurrent
                // requests for the same parent cannot both call Add on the cache.
                lock (syncRoot)
                {
                    // Only the four child types are supported; a project cannot be requested as a
                    // child.
                    switch (objectType)
                    {
                        case ObjectType.Location:
                            if (locationInfosCache.ContainsKey(parentGuid))
                                return locationInfosCache[parentGuid];
                            break;
                        case ObjectType.DistributionPlan:
                            if (planInfosCache.ContainsKey(parentGuid))
                                return planInfosCache[parentGuid];
                            break;
                        case ObjectType.DistributingPlant:
                            if (plantInfosCache.ContainsKey(parentGuid))
                                return plantInfosCache[parentGuid];
                            break;
                        case ObjectType.PaintObjectReference:
                            if (paintObjectReferenceInfosCache.ContainsKey(parentGuid))
                                return paintObjectReferenceInfosCache[parentGuid];
                            break;
                        default:
                            throw new InvalidOperationException(string.Format("Für den Objekttypen '{0}' können keine Childinfos abgerufen werden!", objectType.ToString()));
                    }




                    // The procedure receives the parent ID and the child type name and returns the
                    // children of that parent.
                    using (DbCommand cmd = this.db.GetStoredProcCommand("project_General_GetChildInfos"))
                    {
                        this.db.AddInParameter(cmd, "parentID", System.Data.DbType.Guid, parentGuid);
                        this.db.AddInParameter(cmd, "childObjectType", System.Data.DbType.String, objectType.ToString());
                        Dictionary<Guid, ObjectInfo> objectInfos = new Dictionary<Guid, ObjectInfo>();

                        using (IDataReader dataReader = ExecuteReader(this.db, cmd))
                        {
                            while (dataReader.Read())
                            {
                                Guid objectGuid = (Guid)dataReader["ID"];
                                string name = dataReader["Name"].ToString();
                                // The parent type comes from the row's ParentObjectType text, not
                                // from the requested child type, and is parsed with the
                                // case-sensitive Enum.Parse.
                                Obveza.VisualEnergy4.Definitions.Base.ObjectType parentObjectType = (Obveza.VisualEnergy4.Definitions.Base.ObjectType)Enum.Parse(typeof(Obveza.VisualEnergy4.Definitions.Base.ObjectType),
                                                                                          dataReader["ParentObjectType"].ToString());

                                ObjectInfo ci;
                                switch (objectType)
                                {
                                    case ObjectType.Location:
                                        // For locations, parentGuid is the project ID that the
                                        // location check needs.
                                        if (!ReadSecuredLocation(parentGuid, objectGuid, Permissions.Settings))
                                            continue;
                                        break;


                                    case ObjectType.DistributionPlan:
                                        // For plans, parentGuid is the owning location, passed in
                                        // the same position as in GetInfos.
                                        if (!ReadSecuredDistributionPlan(Guid.Empty, parentGuid, objectGuid, Permissions.Settings))
                                            continue;
                                        break;


                                    case ObjectType.DistributingPlant:
                                        // Plants are checked through their parent plan with
                                        // Permissions.Plants rather than Settings. The plan is
                                        // loaded and checked again for every row, even though the
                                        // result is the same for all rows of one parent.
                                        DistributionPlan distributionPlan = this.GetDistributionPlan(parentGuid, false);
                                        if (!ReadSecuredDistributionPlan(Guid.Empty, distributionPlan.ParentGuid, parentGuid, Permissions.Plants))
                                            continue;
                                        break;

                                    case ObjectType.PaintObjectReference:
                                        // Paint object references are added whenever they are
                                        // returned by the procedure.
                                        break;

                                    default:
                                        throw new InvalidOperationException(string.Format("Für den Objekttypen '{0}' können keine Childinfos abgerufen werden!", objectType.ToString()));
                                }

                                // Every child gets the requested parentGuid as its parent ID,
                                // together with the parent type read from the row.
                                ci = new ObjectInfo(objectType, name, objectGuid, parentGuid, parentObjectType);

                                #region einlesen von Created und Changed
                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Changed")))
                                {
                                    ci.DateChanged = (DateTime)dataReader["Changed"];
                                }
                                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Created")))
                                {
                                    ci.DateCreated = (DateTime)dataReader["Created"];
                                }

                                #endregion

                                // A duplicate ID in the result set makes Add throw. The exception
                                // is logged and rethrown, and nothing is cached for this parent.
                                objectInfos.Add(objectGuid, ci);
                            }
                        }

                        //Infos in den Cache legen
                        switch (objectType)
                        {
                            // The filtered dictionary is cached even when it is empty, so a parent
                            // with no visible children is not queried again. The cached dictionary
                            // is the same instance returned to the caller, so changes the caller
                            // makes to it alter later results.
                            case ObjectType.Location:
                                locationInfosCache.Add(parentGuid, objectInfos);
                                break;
                            case ObjectType.DistributionPlan:
                                planInfosCache.Add(parentGuid, objectInfos);
                                break;
                            case ObjectType.DistributingPlant:
                                plantInfosCache.Add(parentGuid, objectInfos);
                                break;
                            case ObjectType.PaintObjectReference:
                                paintObjectReferenceInfosCache.Add(parentGuid, objectInfos);
                                break;
                            // Control cannot reach this branch, because the first switch already
                            // threw for unsupported types.
                            default:
                                throw new InvalidOperationException(string.Format("Für den Objekttypen '{0}' können keine Childinfos abgerufen werden!", objectType.ToString()));
                        }

                        // Rows dropped by the permission checks are missing from both the returned
                        // and the cached dictionary.
                        return objectInfos;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(),
                        Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }
        #endregion

        #region Security
        #region Read security
        /// <summary>
        /// Security check: may the current user read the project?
        /// </summary>
        /// <param name="projectGuid">The ID of the project.</param>
        /// <param name="permission">The permission to check.</param>
        /// <returns>True if the user may read the project.</returns>
        public bool ReadSecuredProject(Guid projectGuid, Ve5.Web.Shared.Security.Permissions permission = Ve5.Web.Shared.Security.Permissions.Settings)
        {
            // Users flagged IsVe5User are checked through PermissionsContext; all others go
            // through SecuredProject.MayRead.
            if (AppContext.IsVe5User)
            {
                string userName = this.AppContext.UserName;
                // A new PermissionsContext is created on each call, and the project permission is
                // looked up for the current user name.
                Ve5.Web.Shared.Security.PermissionsContext permissionsContext = new Ve5.Web.Shared.Security.PermissionsContext();
                
                // The access level is compared as an integer, so any level whose value is greater
                // than or equal to AccessLevel.Read grants read access.
                if ((int)permissionsContext.GetProjectPermission(userName, permission, projectGuid, Ve5.Web.Shared.Security.PermissionsContext.AuthorizingObject.User) >= (int)Ve5.Web.Shared.Security.AccessLevel.Read)
                    return true;
                else
                    return false;
                

            }
            else
            {
                // In this branch the permission argument is not used; the answer depends only on
                // the application context and the project ID.
                if (new SecuredProject(this.AppContext, projectGuid).MayRead)
                    return true;

                return false;
            }
        }
        #endregion
        #endregion
    }
}
