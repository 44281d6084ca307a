/*
 * Reads and writes registered servers, online data sources and a few related records through named
 * stored procedures, and keeps a cache of registered servers keyed by guid. Each registered-server
 * row becomes an object in getRegisteredServer, which also stores it in registeredServersCache, so
 * the full-list query also loads the cache for the single-server and per-project lookups. Most
 * public methods refuse to run without an AppContext, call initDatabase before building a command
 * on db, and log and rethrow any exception. removeItemFromCache separately evicts project,
 * location, plan, plant, paint object reference and symbol reference entries from their caches
 * under syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Definitions.OnlineData;
using Obveza.VisualEnergy4.Definitions.LoadProfile;
using Obveza.VisualEnergy4.Definitions.Remoting;

using DbType = System.Data.DbType;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase,
          IEnergyMeterReadingDAL
        , ITariffDAL
        , IFileInfoDAL
        , ILoadProfileDAL
        , IExportSettingsDAL
    {
        /// <summary>
        /// Evicts one object from the hierarchy caches while holding syncRoot. Each case drops the
        /// object's own info entry, drops the list keyed by its guid, and removes it from every
        /// other list that holds it. For example, removing location L deletes locationInfoCache[L]
        /// and planInfosCache[L], then finds the list in locationInfosCache that holds L and
        /// removes L there. Entries of the objects listed under the removed one are not walked, so
        /// they stay cached.
        /// </summary>
        private void removeItemFromCache(Guid guid, ObjectType objectType)
        {
            lock (syncRoot)
            {
                switch (objectType)
                {
                    // A project is not looked up in any other list; only its own entry and its
                    // location list are dropped.
                    case ObjectType.Project:
                        if (projectInfoCache.ContainsKey(guid))
                            projectInfoCache.Remove(guid);
                        if (locationInfosCache.ContainsKey(guid))
                            locationInfosCache.Remove(guid);
                        break;
                    case ObjectType.Location:
                        if (locationInfoCache.ContainsKey(guid))
                            locationInfoCache.Remove(guid);
                        if (planInfosCache.ContainsKey(guid))
                            planInfosCache.Remove(guid);

                        // The list holding this guid is not known here, so every list is checked,
                        // and the guid is removed from each one whose entry for it has a non-null
                        // value.
                        foreach (Guid key in locationInfosCache.Keys)
                        {
                            if (locationInfosCache[key].FirstOrDefault(x => x.Key == guid).Value != null)
                                locationInfosCache[key].Remove(guid);
                        }
                        break;
                    case ObjectType.DistributionPlan:
                        if (planInfoCache.ContainsKey(guid))
                            planInfoCache.Remove(guid);
                        if (plantInfosCache.ContainsKey(guid))
                            plantInfosCache.Remove(guid);

                        foreach (Guid key in planInfosCache.Keys)
                        {
                            if (planInfosCache[key].FirstOrDefault(x => x.Key == guid).Value != null)
                                planInfosCache[key].Remove(guid);
                        }
                        break;
                    case ObjectType.DistributingPlant:
                        if (plantInfoCache.ContainsKey(guid))
                            plantInfoCache.Remove(guid);
                        if (paintObjectReferenceInfosCache.ContainsKey(guid))
                            paintObjectReferenceInfosCache.Remove(guid);

                        foreach (Guid key in plantInfosCache.Keys)
                        {
                            if (plantInfosCache[key].FirstOrDefault(x => x.Key == guid).Value != null)
                                plantInfosCache[key].Remove(guid);
                        }
                        break;
                    case ObjectType.PaintObjectReference:
                        if (paintObjectReferenceInfoCache.ContainsKey(guid))
                            paintObjectReferenceInfoCache.Remove(guid);

                        foreach (Guid key in paintObjectReferenceInfosCache.Keys)
                        {
                            if (paintObjectReferenceInfosCache[key].FirstOrDefault(x => x.Key == guid).Value != null)
                                paintObjectReferenceInfosCache[key].Remove(guid);
                        }
                        break;
                    // Symbol references only have a single-item cache, so no list is scanned.
                    case ObjectType.SymbolReference:
                        if (symbolReferenceInfoCache.ContainsKey(guid))
                            symbolReferenceInfoCache.Remove(guid);
                        break;
                }
            }
        }

        #region IRegisteredServerDAL Members
        /// <returns>null if guid is not found</returns>
        public RegisteredServer GetRegisteredServer(Guid guid, bool allowCache)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                // With allowCache false, ResetRegisteredServerCache runs first; if the cache is
                // empty afterwards, the Count check below reloads every server from the database.
                if (!allowCache)
                    ResetRegisteredServerCache();

                // GetRegisteredServers is called only for its side effect, since
                // getRegisteredServer adds each row to registeredServersCache. If the cache
                // already holds any entry, for example after the changed-since overload filled it
                // with a few rows, no reload happens and a guid missing from those rows yields
                // null.
                if (registeredServersCache.Count < 1)
                    GetRegisteredServers();

                if (registeredServersCache.ContainsKey(guid))
                {
                    return registeredServersCache[guid];
                }

                return null;
            }
            catch (Exception ex)
            {
                // Logs the full exception text, which includes inner exceptions and the stack
                // trace, then rethrows with a bare throw so callers see the original stack. Most
                // methods below end the same way.
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads every row of the registered-server table. Besides returning the list, each row
        /// read replaces its entry in registeredServersCache; entries are only added or replaced
        /// here, never cleared.
        /// </summary>
        public ReadOnlyCollection<RegisteredServer> GetRegisteredServers()
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                var registeredServers = new List<RegisteredServer>();

                // initDatabase must run before db is used; each database method in this file calls
                // it before building its command.
                initDatabase();
                using (var cmd = db.GetStoredProcCommand("project_RegisteredServers_GetAll"))
                {
                    using (var dataReader = ExecuteReader(db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            var item = getRegisteredServer(dataReader);
                            if (item != null)
                                registeredServers.Add(item);
                        }
                    }
                    // AsReadOnly wraps the list, so callers cannot add or remove servers through
                    // the result.
                    return registeredServers.AsReadOnly();
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns only the servers whose rows the stored procedure reports as changed since the
        /// given time, and caches each of them like the full read.
        /// </summary>
        public ReadOnlyCollection<RegisteredServer> GetRegisteredServers(DateTime utcChanged)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                var registeredServers = new List<RegisteredServer>();

                using (var cmd = db.GetStoredProcCommand("project_RegisteredServers_GetChanged"))
                {
                    // The UTC argument is converted with ToLocalTime before being sent, so the
                    // procedure receives local time; a DateTime of Kind Local passes through
                    // unchanged and one of Kind Unspecified is treated as UTC.
                    db.AddInParameter(cmd, "Changed", System.Data.DbType.DateTime, utcChanged.ToLocalTime());

                    using (var dataReader = ExecuteReader(db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            var item = getRegisteredServer(dataReader);
                            if (item != null)
                                registeredServers.Add(item);
                        }
                    }
                    return registeredServers.AsReadOnly();
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Maps the current reader row to a RegisteredServer. ID, ProjectID, Timeout, MasterIndex,
        /// Port, AutoUpdate, Changed and Created are cast directly, so a NULL in any of them
        /// throws. RegistrationID, MsmqName, Protocol and Certificate fall back to Guid.Empty, an
        /// empty string, http and an empty string. The result is also stored in
        /// registeredServersCache, replacing any entry with the same guid.
        /// </summary>
        RegisteredServer getRegisteredServer(System.Data.IDataReader dataReader)
        {
            RegisteredServer registeredServer = null;

            var guid = (Guid)dataReader["ID"];
            var projectId = (Guid)dataReader["ProjectID"];
            int timeout = (int)dataReader["Timeout"];
            // Guid.Empty marks a server with no registration id; DeleteRegisteredServer builds its
            // XML keys from this value.
            var registrationId = Guid.Empty;
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("RegistrationID")))
                registrationId = (Guid)dataReader["RegistrationID"];
            var msmqName = string.Empty;
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("MsmqName")))
                msmqName = dataReader["MsmqName"].ToString();
            string protocol = "http";
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Protocol")))
                protocol = dataReader["Protocol"].ToString();

            string certificate = "";
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Certificate")))
                certificate = dataReader["Certificate"].ToString();

            int masterIndex = (int)dataReader["MasterIndex"];

            registeredServer = new RegisteredServer()
            {
                DisplayName = dataReader["DisplayName"].ToString(),
                Port = (int)dataReader["Port"],
                MachineName = dataReader["MachineInstanceName"].ToString(),
                Guid = guid,
                ProjectId = projectId,
                Timeout = timeout,
                RegistrationId = registrationId,
                MsmqName = msmqName,
                Protocol = protocol,
                MasterIndex = masterIndex,
                AutoUpdate = (bool)dataReader["AutoUpdate"],
                ChangedBy = dataReader["ChangedBy"].ToString(),
                Changed = (DateTime)dataReader["Changed"],
                Created = (DateTime)dataReader["Created"],
                Certificate = certificate
            };
            // A stored port of 0 is replaced by a protocol default and written back: tcp gives
            // 9001, https gives 9443, and anything else, including the default http, gives 9080.
            // The protocol is compared in lower case, so HTTPS with port 0 becomes 9443.
            if (registeredServer.Port == 0)
            {
                if (registeredServer.Protocol.ToLower() == "tcp")
                    registeredServer.Port = 9001;
                else if (registeredServer.Protocol.ToLower() == "https")
                    registeredServer.Port = 9443;
                else
                    registeredServer.Port = 9080;

                // The write-back goes through UpdateRegisteredServer, which needs an AppContext
                // and also caches the object. Any failure is ignored, so the returned server keeps
                // the default port even if the row still holds 0, and the same replacement runs on
                // the next read.
                try
                {
                    UpdateRegisteredServer(registeredServer);
                }
                catch (Exception)
                {
                }
            }
            // Remove-then-Add replaces the cached entry. Add alone would throw for a guid already
            // cached, which happens on every reload and after the write-back above.
            if (registeredServersCache.ContainsKey(registeredServer.Guid))
                registeredServersCache.Remove(registeredServer.Guid);

            registeredServersCache.Add(registeredServer.Guid, registeredServer);

            return registeredServer;
        }

        /// <summary>
        /// Filters cached servers by project. The database is read only when the cache is empty, so
        /// the result reflects whatever the cache holds, and an empty array comes back when no
        /// cached server belongs to the project.
        /// </summary>
        public RegisteredServer[] GetRegisteredServers(Guid projectID)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                if (registeredServersCache.Count < 1)
                    GetRegisteredServers();

                return registeredServersCache.Values.Where(x => x.ProjectId == projectID).ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// <para>Deletes a RegisteredServer with the specified guid.</para>
        /// </summary>
        public bool DeleteRegisteredServer(Guid guid)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                // The server is looked up before the row is deleted because its RegistrationId is
                // needed afterwards to find the device data; a cached copy is accepted.
                RegisteredServer registeredServer = GetRegisteredServer(guid, true);

                using (var cmd = db.GetStoredProcCommand("project_RegisteredServers_Delete"))
                {
                    db.AddInParameter(cmd, "ID", System.Data.DbType.Guid, guid);
                    // The cache entry is removed only after the stored procedure ran without
                    // throwing.
                    ExecuteNonQuery(db, cmd);
                    if (registeredServersCache.ContainsKey(guid))
                        registeredServersCache.Remove(guid);
                }

                // Removes XML data tied to the server's registration: the device list stored under
                // the version 1.0.0 key and, for each Device element in that list, its property
                // entries. The list is read before it is deleted so its contents can still be
                // parsed. Any exception here is swallowed, so the method still returns true once
                // the database delete succeeded.
                try
                {
                    string key = XmlDataKey.GetDeviceListNamespaceKey(registeredServer.RegistrationId, new System.Version(1, 0, 0));
                    string xml = GetXmlData(key);
                    if (!string.IsNullOrEmpty(xml))
                    {
                        DeleteXmlData(key);

                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.LoadXml(xml);
                        // //Device matches Device elements at any depth. Each must carry a guid
                        // attribute that new Guid can parse, or the loop stops at that element and
                        // the catch below ends the cleanup.
                        foreach (System.Xml.XmlElement node in doc.DocumentElement.SelectNodes(@"//Device"))
                        {
                            string deviceGuid = node.GetAttribute("guid");
                            // Five property keys are deleted per device, one for each byte index
                            // from 0 through 4.
                            for (byte i = 0; i < 5; i++)
                            {
                                key = XmlDataKey.GetDevicePropertiesKey(new System.Guid(deviceGuid), i);
                                DeleteXmlData(key);
                            }
                        }
                    }
                }
                catch { }

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Writes all fields of the server through the update procedure, then puts the passed
        /// instance into the cache in place of any older entry. ChangedBy is always the current
        /// AppContext user, not the object's own ChangedBy, and AuthorizationServiceUrl is always
        /// sent as an empty string. Returns true whenever no exception is thrown; the number of
        /// affected rows is not checked.
        /// </summary>
        public bool UpdateRegisteredServer(RegisteredServer registeredServer)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (var cmd = db.GetStoredProcCommand("project_RegisteredServers_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, registeredServer.Guid);
                    db.AddInParameter(cmd, "MachineInstanceName", DbType.String, registeredServer.MachineName);
                    db.AddInParameter(cmd, "DisplayName", DbType.String, registeredServer.DisplayName);
                    db.AddInParameter(cmd, "Port", DbType.Int32, registeredServer.Port);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    db.AddInParameter(cmd, "ProjectID", DbType.Guid, registeredServer.ProjectId);
                    db.AddInParameter(cmd, "Timeout", DbType.Int32, registeredServer.Timeout);
                    db.AddInParameter(cmd, "RegistrationID", DbType.Guid, registeredServer.RegistrationId);
                    db.AddInParameter(cmd, "MsmqName", DbType.String, registeredServer.MsmqName);
                    db.AddInParameter(cmd, "AuthorizationServiceUrl", System.Data.DbType.String, "");
                    db.AddInParameter(cmd, "Protocol", DbType.String, registeredServer.Protocol);
                    db.AddInParameter(cmd, "MasterIndex", DbType.Int32, registeredServer.MasterIndex);
                    db.AddInParameter(cmd, "AutoUpdate", DbType.Boolean, registeredServer.AutoUpdate);
                    db.AddInParameter(cmd, "Certificate", DbType.String, registeredServer.Certificate);

                    ExecuteNonQuery(db, cmd);
                }

                if (registeredServersCache.ContainsKey(registeredServer.Guid))
                    registeredServersCache.Remove(registeredServer.Guid);

                // The caller's own instance is cached, so later reads by guid return that same
                // object until it is replaced.
                registeredServersCache.Add(registeredServer.Guid, registeredServer);

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Asks the database whether masterIndex is already used. The scalar is treated as a number
        /// of duplicates: 0 gives true, while any other number or a null result gives false.
        /// </summary>
        public bool ValidateMasterIndex(int masterIndex)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (var cmd = db.GetStoredProcCommand("project_RegisteredServers_ValidateMasterIndex"))
                {
                    db.AddInParameter(cmd, "MasterIndex", System.Data.DbType.Int32, masterIndex);
                    object result = ExecuteScalar(db, cmd);
                    if (result != null)
                        return ((int)result == 0);//No duplicate found
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets an unassigned master index
        /// </summary>
        public int GetNextMasterIndex()
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (var cmd = db.GetStoredProcCommand("project_RegisteredServers_GetNextMasterIndex"))
                {
                    object result = ExecuteScalar(db, cmd);
                    // A null or DBNull scalar falls back to 1, so with no usable result from the
                    // database the index handed out is 1; otherwise the returned int is used as
                    // is.
                    if (result != null && !(result is DBNull))
                        return (int)result;
                    return 1;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Reads all online data sources into an array through readOnlineDataSource. initDatabase
        /// is called before the try block, so a failure there is not logged by this method.
        /// </summary>
        public OnlineDataSource[] GetOnlineDataSources()
        {
            initDatabase();

            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                using (var cmd = db.GetStoredProcCommand("project_OnlineDataSources_GetAll"))
                {
                    var onlineDataSources = new List<OnlineDataSource>();
                    using (var dataReader = ExecuteReader(db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            var item = readOnlineDataSource(dataReader);
                            if (item != null)
                                onlineDataSources.Add(item);
                        }
                    }
                    return onlineDataSources.ToArray();
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Same read, limited by the stored procedure to one distributing plant and the ordinal
        /// range from minOrdinal to maxOrdinal; whether the bounds are inclusive is decided by the
        /// procedure. Results come back in an OnlineDataSourceCollection in reader order.
        /// </summary>
        public OnlineDataSourceCollection GetOnlineDataSources(System.Guid distributingPlantGuid, short minOrdinal, short maxOrdinal)
        {
            initDatabase();

            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                using (var cmd = db.GetStoredProcCommand("project_OnlineDataSources_GetByDistributingPlantID"))
                {
                    db.AddInParameter(cmd, "DistributingPlantID", System.Data.DbType.Guid, distributingPlantGuid);
                    db.AddInParameter(cmd, "MinOrdinal", System.Data.DbType.Int16, minOrdinal);
                    db.AddInParameter(cmd, "MaxOrdinal", System.Data.DbType.Int16, maxOrdinal);
                    var onlineDataSources = new OnlineDataSourceCollection();
                    using (var dataReader = ExecuteReader(db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            var item = readOnlineDataSource(dataReader);
                            if (item != null)
                                onlineDataSources.Add(item);
                        }
                    }
                    return onlineDataSources;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Resolves the SVG element an online data source points at. Its symbol reference is turned
        /// into a symbol guid, the symbol is loaded from symbolLibManager, and the layers are
        /// searched in order for TargetID, so the first layer containing the id wins. Null is
        /// returned when the reference has no row, the symbol isn't found, or no layer holds the
        /// target.
        /// </summary>
        public SvgElement GetSvgElement(OnlineDataSource onlineDataSource)
        {
            initDatabase();

            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                var symbolGuid = getSymbolGuidOfSymbolReference(onlineDataSource.SymbolReferenceID);
                if (symbolGuid.Equals(Guid.Empty))
                    return null;

                var symbol = symbolLibManager.GetSymbol(symbolGuid);
                if (symbol == null)
                    return null;

                foreach (SymbolLayer layer in symbol.SymbolLayers)
                {
                    if (layer.SvgElements.Exists(onlineDataSource.TargetID))
                        return layer.SvgElements.Find(onlineDataSource.TargetID);
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Reads only the first row. No row gives Guid.Empty, which GetSvgElement takes to mean
        /// there is no symbol.
        /// </summary>
        Guid getSymbolGuidOfSymbolReference(Guid symbolReferenceID)
        {
            initDatabase();

            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                using (var cmd = db.GetStoredProcCommand("project_SymbolReferences_GetSymbolGuid"))
                {
                    db.AddInParameter(cmd, "ID", System.Data.DbType.Guid, symbolReferenceID);
                    using (var dataReader = ExecuteReader(db, cmd))
                    {
                        if (dataReader.Read())
                            return (Guid)dataReader["SymbolID"];
                    }
                    return Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes by id and returns true once the procedure ran; it does not report whether a row
        /// existed.
        /// </summary>
        public bool DeleteOnlineDataSource(Guid guid)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (var cmd = db.GetStoredProcCommand("project_OnlineDataSources_Delete"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                    ExecuteNonQuery(db, cmd);

                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// True only when storeOnlineDataSource returns a number above 0; a result of 0 gives false
        /// without an exception.
        /// </summary>
        public bool UpdateOnlineDataSource(OnlineDataSource onlineDataSource)
        {
            return storeOnlineDataSource(onlineDataSource) > 0;
        }

        public bool ChangeServerOfOnlineDataSource(Guid guid, Guid registeredServerGuid)
        {
            // This method has no authentication check.
            initDatabase();
            using (var cmd = db.GetStoredProcCommand("project_OnlineDataSources_ChangeServer"))
            {
                db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                // Guid.Empty stands for no server: it is sent as a null parameter value instead of
                // as a guid, so the procedure receives no server id.
                if (registeredServerGuid.Equals(Guid.Empty))
                    db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, null);
                else
                    db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, registeredServerGuid);
                ExecuteNonQuery(db, cmd);

            }
            // Returns true whenever the command runs without throwing; exceptions propagate to the
            // caller.
            return true;
        }



        #region IMeterPointDAL Members

        /// <summary>
        /// Loads the metering points of the plant for the given condition and checks whether any
        /// matches the connector type; Any stops at the first match. distributingPlant must not be
        /// null, since its Guid is read before any query.
        /// </summary>
        public bool HasInputsOfConnectorType(DistributingPlant distributingPlant, MeteringPointCondition condition, ConnectorType connectorType)
        {
            // Inputs must also be symbol-reference inputs. Outputs must be output paint objects.
            return GetMeteringPointsOfDistributingPlant(distributingPlant.Guid, condition).Any(x => x.ConnectorType == connectorType && x.PaintObjectType == PaintObjectType.SymbolReferenceInput);
        }

        /// <summary>
        /// Mirrors the input check, but only points with PaintObjectType.Output count.
        /// </summary>
        public bool HasOutputsOfConnectorType(DistributingPlant distributingPlant, MeteringPointCondition condition, ConnectorType connectorType)
        {
            return GetMeteringPointsOfDistributingPlant(distributingPlant.Guid, condition).Any(x => x.ConnectorType == connectorType && x.PaintObjectType == PaintObjectType.Output);
        }

        #endregion


        /// <summary>
        /// Lists the ids of the metering points the stored procedure associates with a distribution
        /// plan, in reader order, or an empty array when there are none. The ID column must be
        /// non-null in every row for the cast to succeed.
        /// </summary>
        public Guid[] GetAssociatedMeteringPointGuids(Guid distributionPlanGuid)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (var cmd = db.GetStoredProcCommand("project_DistributionPlans_GetAssociatedMeteringPointIds"))
                {
                    db.AddInParameter(cmd, "distributionplanid", System.Data.DbType.Guid, distributionPlanGuid);
                    var items = new List<Guid>();
                    using (var dataReader = ExecuteReader(db, cmd))
                    {
                        while (dataReader.Read())
                        {
                            Guid item = (Guid)dataReader["ID"];
                            items.Add(item);
                        }
                    }
                    return items.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one log row through project_Log_Insert without checking AppContext. TimeStamp is
        /// sent as given, without the ToLocalTime conversion used for the change query above, and
        /// SourceType and SourceId are always sent as DBNull. Returns true once the insert ran; a
        /// failure is logged through Log and rethrown.
        /// </summary>
        public bool InsertLog(Guid operationID, string message, DateTime timeStamp, int traceEventType, int priority, string source)
        {
            try
            {
                initDatabase();

                using (var cmd = db.GetStoredProcCommand("project_Log_Insert"))
                {
                    db.AddInParameter(cmd, "OperationID", System.Data.DbType.Guid, operationID);
                    db.AddInParameter(cmd, "Message", System.Data.DbType.String, message);
                    db.AddInParameter(cmd, "TimeStamp", System.Data.DbType.DateTime, timeStamp);
                    db.AddInParameter(cmd, "TraceEventType", System.Data.DbType.Int32, traceEventType);
                    db.AddInParameter(cmd, "Priority", System.Data.DbType.Int32, priority);
                    db.AddInParameter(cmd, "Source", System.Data.DbType.String, source);
                    db.AddInParameter(cmd, "SourceType", System.Data.DbType.Int32, System.DBNull.Value);
                    db.AddInParameter(cmd, "SourceId", System.Data.DbType.Guid, System.DBNull.Value);

                    ExecuteNonQuery(db, cmd);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.ProjectManager, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }
    }
}
