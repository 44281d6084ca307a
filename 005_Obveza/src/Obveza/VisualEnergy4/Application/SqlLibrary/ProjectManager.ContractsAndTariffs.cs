/*
 * Stores and loads contracts, contract assignments, tariff models and tariffs by calling named
 * stored procedures through the shared db object, and decides from stored session data whether a
 * metering point may be edited. Every database method first requires a non-null AppContext, then
 * calls initDatabase, builds a stored-procedure command on db, binds parameters and runs it
 * through ExecuteNonQuery or ExecuteReader. Reads pass each row to one private mapper per entity
 * type, so single lookups and list queries build objects the same way. Update and delete methods
 * log a failure before rethrowing it, while read methods rethrow without logging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Tariff;
using System.Diagnostics;
using System.Data.Common;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Mobile;
using System.Security.Cryptography;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.Utility.MeteringCode;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// The project manager. Uses database access or xml or both. 
    /// </summary>
	public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL,
        ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        /// <summary>
        /// Checks whether edition of a meteringpoint is allowed.
        /// </summary>
        /// <param name="identification">The identification(notation of a registered metering point.</param>
        /// <returns>True if it is not present in a non closed session data.</returns>
        public bool MayEditMeteringPoint(string identification)
        {
            // Starts as true, so editing is allowed when no status keys are found or when no
            // session contains the notation.
            bool result = true;
            // Collects every stored meter reading status key that matches the pattern; each key
            // names one hardware device whose session status and data are then inspected.
            string[] keys = GetXmlObjectTypes("MeterReadingStatus;%");
            foreach (string key in keys)
            {
                string hardwareId = "";
                try
                {
                    // Pulls the hardware id out of the key; the id is then used both to read the
                    // session status and to load the session data.
                    XmlDataKey.ParseMeterReadingStatusKey(key, out hardwareId);
                    // Only the statuses grouped in the first case block cause the session data to
                    // be loaded and searched. The statuses in the second block, and any status
                    // value listed in neither block, leave the result unchanged.
                    switch (ReadSessionDataStatus(hardwareId))
                    {
                        // For these six statuses the session still blocks editing if it holds a
                        // meter with the same notation. For example, a Downloaded session with a
                        // meter whose notation is "abc" makes a request for "ABC" return false.
                        case DeviceStatus.Ended:
                        case DeviceStatus.Cloed:
                        case DeviceStatus.Processing:
                        case DeviceStatus.Overwrite:
                        case DeviceStatus.Downloaded:
                        case DeviceStatus.Imported:

                            // Notations are compared ignoring case under the invariant culture, so
                            // the result does not depend on the current thread culture.
                            if (ReadSessionData(hardwareId).EnergyMeters.Any(x => x.Notation.Equals(identification, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                // The first matching session ends the search at once; the
                                // remaining keys are not read.
                                result = false;
                                return result;
                            }

                            break;

                        // These statuses never block editing, whatever meters the session holds.
                        case DeviceStatus.New:
                        case DeviceStatus.Closing:
                        case DeviceStatus.Processed:

                        case DeviceStatus.Validating:
                        case DeviceStatus.Validated:
                            break;

                    }
                }
                catch (Exception ex)
                {
                    // A failure on one key is logged with a fresh id and the UTC time and then
                    // skipped. That key therefore cannot block editing, and the loop goes on with
                    // the next key.
                    this.InsertLog(Guid.NewGuid(), ex.Message, DateTime.UtcNow, (byte)TraceEventType.Error, 100, "ProjectManager");
                }
            }
            // Reached only when no inspected session holds the notation, so the value here is
            // always true.
            return result;
        }

        private static string createJsonText(SessionData sessionData)
        {
            // Serializes the whole SessionData object graph as JSON using its data contract.
            DataContractJsonSerializer sessionJson = new DataContractJsonSerializer(typeof(SessionData));

            string returnValue = "";
            using (var stream = new MemoryStream())
            {
                sessionJson.WriteObject(stream, sessionData);
                // The serializer writes bytes into the memory stream, and the full buffer is then
                // turned into text with Encoding.Default.
                returnValue = Encoding.Default.GetString(stream.ToArray());
            }
            return returnValue;

        }

        #region Contract

        /// <summary>
        /// Updates the contract.
        /// </summary>
        /// <param name="contract">The contract.</param>
        /// <returns>True if successful.</returns>
        /// <exception cref="ArgumentNullException">contract</exception>
        public bool UpdateContract(Contract contract)
        {
            // Checked before the try block, so a null argument throws without writing a log entry,
            // unlike the failures caught below.
            if (contract == null)
            {
                throw new ArgumentNullException("contract");
            }
            try
            {
                // The authentication check runs before initDatabase, so an unauthenticated caller
                // gets a SecurityException and no database work happens. Because the check sits
                // inside the try, the exception is also logged before it is rethrown.
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                // Called before db is used, as in every database method in this class.
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Contracts_Update"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, contract.Guid);
                    db.AddInParameter(dbCommand, "Name", DbType.String, contract.Name);
                    // ChangedBy always comes from the signed-in user, not from the contract
                    // object. The Created, Changed and ChangedBy values held on the object are not
                    // sent to the procedure.
                    db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);
                    // The enum is stored as its byte value; getContract turns that byte back into
                    // the enum. For example, value 1 is written as byte 1, read back as the string
                    // "1", and parsed to the same member.
                    db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, (byte)contract.ObisGroupA);
                    db.AddInParameter(dbCommand, "EnergySupplierID", DbType.Guid, contract.EnergySupplierId);
                    db.AddInParameter(dbCommand, "MeasurementPrice", DbType.Decimal, contract.MeasurementPrice);
                    db.AddInParameter(dbCommand, "TariffModelID", DbType.Guid, contract.TariffModelId);

                    // Runs the update without reading any result, so success or failure depends
                    // only on whether an exception is thrown.
                    ExecuteNonQuery(db, dbCommand);
                }
                // This is the only return path, so callers never receive false: any failure
                // surfaces as a rethrown exception.
                return true;
            }
            catch (Exception ex)
            {
                // Logs the full exception text, including its stack trace, under the Validator
                // category, then rethrows the original exception unchanged.
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes the contract.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns>True if successful.</returns>
        public bool DeleteContract(Guid guid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Contracts_Delete"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
                    // Only the ID is passed. No affected-row count is checked, so deleting an id
                    // that does not exist still returns true.
                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets the contract.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns></returns>
        public Contract GetContract(Guid guid)
        {
            try
            {

                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Contracts_Get"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);

                    // Stays null when the procedure returns no row, which is how callers learn the
                    // id was not found.
                    Contract result = null;
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // Only the first row is mapped; any further rows are ignored.
                        if (dataReader.Read())
                        {
                            result = getContract(dataReader);
                        }
                    }

                    return result;
                }
            }
            catch (Exception)
            {
                // Rethrows without logging, unlike the update and delete methods.
                throw;
            }
        }


        private Contract getContract(IDataReader dataReader)
        {
            try
            {
                // Maps the current reader row to a Contract by column name. Direct casts such as
                // (Guid) and (decimal) throw InvalidCastException if the column holds DBNull or a
                // different type, while ToString columns do not. ObisGroupA goes through
                // Enum.Parse on the column text, which accepts both a numeric string and a member
                // name.
                return new Contract
                {
                    Guid = (Guid)dataReader["ID"],
                    Name = dataReader["Name"].ToString(),
                    Created = (DateTime)dataReader["Created"],
                    Changed = (DateTime)dataReader["Changed"],
                    ChangedBy = dataReader["ChangedBy"].ToString(),
                    ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString()),
                    EnergySupplierId = (Guid)dataReader["EnergySupplierID"],
                    MeasurementPrice = (decimal)dataReader["MeasurementPrice"],
                    TariffModelId = (Guid)dataReader["TariffModelID"]
                };

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all contracts.
        /// </summary>
        /// <returns></returns>
        public Contract[] GetContracts()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Contracts_GetAll"))
                {

                    // Starts empty, so a query with no rows yields an empty array rather than
                    // null.
                    var result = new List<Contract>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // Rows are mapped in the order the stored procedure returns them; no
                        // sorting happens here.
                        while (dataReader.Read())
                        {
                            Contract contract = getContract(dataReader);
                            result.Add(contract);
                        }
                    }

                    // The reader has already been disposed by this point, so the returned array
                    // holds fully built objects that no longer depend on the connection.
                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the contracts of obis group A.
        /// </summary>
        /// <param name="obisGroupA">The obis group A.</param>
        /// <returns></returns>
        public Contract[] GetContractsOfObisGroupA(ObisGroupA obisGroupA)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Contracts_GetByObisGroupA"))
                {
                    // The enum is passed as is, with DbType.Byte declared for it, whereas the
                    // update methods cast ObisGroupA to byte explicitly.
                    db.AddInParameter(dbCommand, "obisGroupA", DbType.Byte, obisGroupA);

                    var result = new List<Contract>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            Contract contract = getContract(dataReader);
                            result.Add(contract);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the contracts of energy supplier.
        /// </summary>
        /// <param name="energySupplierGuid">The energy supplier unique identifier.</param>
        /// <returns></returns>
        public Contract[] GetContractsOfEnergySupplier(Guid energySupplierGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Contracts_GetByEnergySupplierID"))
                {
                    // Filters on the supplier id; an id with no contracts gives an empty array.
                    db.AddInParameter(dbCommand, "energySupplierID", DbType.Guid, energySupplierGuid);

                    var result = new List<Contract>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            Contract contract = getContract(dataReader);
                            result.Add(contract);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region ContractAssignment
        /// <summary>
        /// Updates the contract assignment.
        /// </summary>
        /// <param name="contractAssignment">The contract assignment.</param>
        /// <returns>True if successful.</returns>
        /// <exception cref="ArgumentNullException">contractAssignment</exception>
        public bool UpdateContractAssignment(ContractAssignment contractAssignment)
        {
            if (contractAssignment == null)
            {
                throw new ArgumentNullException("contractAssignment");
            }
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ContractAssignments_Update"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, contractAssignment.Guid);
                    // As with contracts, the audit user is taken from AppContext and not from the
                    // assignment object.
                    db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);
                    db.AddInParameter(dbCommand, "MeteringPointID", DbType.Guid, contractAssignment.MeteringPointId);
                    db.AddInParameter(dbCommand, "ContractID", DbType.Guid, contractAssignment.ContractId);
                    // Both dates are sent unchanged; no ordering between StartDate and EndDate is
                    // checked here.
                    db.AddInParameter(dbCommand, "StartDate", DbType.DateTime, contractAssignment.StartDate);
                    db.AddInParameter(dbCommand, "EndDate", DbType.DateTime, contractAssignment.EndDate);

                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes the contract assignment.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns>True if successful.</returns>
        public bool DeleteContractAssignment(Guid guid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ContractAssignments_Delete"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
                    // Returns true whether or not a row existed for the id, because no result is
                    // inspected.
                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets the contract assignment.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns></returns>
        public ContractAssignment GetContractAssignment(Guid guid)
        {
            try
            {

                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ContractAssignments_Get"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);

                    // Null signals that no assignment exists for the id.
                    ContractAssignment result = null;
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // Only the first returned row is mapped.
                        if (dataReader.Read())
                        {
                            result = getContractAssignment(dataReader);
                        }
                    }

                    return result;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        private ContractAssignment getContractAssignment(IDataReader dataReader)
        {
            try
            {
                // Every column is read with a direct cast or ToString, so a DBNull in any date or
                // id column throws InvalidCastException. EndDate therefore has to be stored with a
                // value for the row to load.
                return new ContractAssignment
                {
                    Guid = (Guid)dataReader["ID"],
                    Created = (DateTime)dataReader["Created"],
                    Changed = (DateTime)dataReader["Changed"],
                    ChangedBy = dataReader["ChangedBy"].ToString(),
                    MeteringPointId = (Guid)dataReader["MeteringPointID"],
                    ContractId = (Guid)dataReader["ContractID"],
                    StartDate = (DateTime)dataReader["StartDate"],
                    EndDate = (DateTime)dataReader["EndDate"]
                };

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all contract assignments.
        /// </summary>
        /// <returns></returns>
        public ContractAssignment[] GetContractAssignments()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ContractAssignments_GetAll"))
                {

                    // Empty when the procedure returns no rows; the method never returns null.
                    var result = new List<ContractAssignment>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            ContractAssignment contractAssignment = getContractAssignment(dataReader);
                            result.Add(contractAssignment);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the contract assignments of metering point.
        /// </summary>
        /// <param name="meteringPointGuid">The metering point unique identifier.</param>
        /// <returns></returns>
        public ContractAssignment[] GetContractAssignmentsOfMeteringPoint(Guid meteringPointGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ContractAssignments_GetByMeteringPointID"))
                {
                    // Selects the assignments of one metering point; the order is whatever the
                    // procedure returns.
                    db.AddInParameter(dbCommand, "meteringPointID", DbType.Guid, meteringPointGuid);

                    var result = new List<ContractAssignment>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            ContractAssignment contractAssignment = getContractAssignment(dataReader);
                            result.Add(contractAssignment);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the contract assignments of contract.
        /// </summary>
        /// <param name="contractGuid">The contract unique identifier.</param>
        /// <returns></returns>
        public ContractAssignment[] GetContractAssignmentsOfContract(Guid contractGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ContractAssignments_GetByContractID"))
                {
                    // Selects the assignments of one contract; an unknown id gives an empty array.
                    db.AddInParameter(dbCommand, "contractID", DbType.Guid, contractGuid);

                    var result = new List<ContractAssignment>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            ContractAssignment contractAssignment = getContractAssignment(dataReader);
                            result.Add(contractAssignment);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region TariffModel
        /// <summary>
        /// Updates the tariff model.
        /// </summary>
        /// <param name="tariffModel">The tariff model.</param>
        /// <returns>True if successful.</returns>
        /// <exception cref="ArgumentNullException">tariffModel</exception>
        public bool UpdateTariffModel(TariffModel tariffModel)
        {
            if (tariffModel == null)
            {
                throw new ArgumentNullException("tariffModel");
            }
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_TariffModels_Update"))
                {
                    // The tariff model sends only its id, name, enum group and the audit user; its
                    // tariffs are saved separately through UpdateTariff.
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, tariffModel.Guid);
                    db.AddInParameter(dbCommand, "Name", DbType.String, tariffModel.Name);
                    // Stored as a byte and parsed back by getTariffModel using the same Enum.Parse
                    // round trip as contracts.
                    db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, (byte)tariffModel.ObisGroupA);
                    db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);

                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes the tariff model.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns>True if successful.</returns>
        public bool DeleteTariffModel(Guid guid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_TariffModels_Delete"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets the tariff model.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns></returns>
        public TariffModel GetTariffModel(Guid guid)
        {
            try
            {

                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_TariffModels_Get"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);

                    // Null is returned when the id matches no row.
                    TariffModel result = null;
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        if (dataReader.Read())
                        {
                            result = getTariffModel(dataReader);
                        }
                    }

                    return result;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        private TariffModel getTariffModel(IDataReader dataReader)
        {
            try
            {
                // Name uses a direct string cast, so a DBNull name throws here, whereas ChangedBy
                // goes through ToString and does not.
                return new TariffModel
                {
                    Guid = (Guid)dataReader["ID"],
                    Name = (string)dataReader["Name"],
                    ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString()),
                    Created = (DateTime)dataReader["Created"],
                    Changed = (DateTime)dataReader["Changed"],
                    ChangedBy = dataReader["ChangedBy"].ToString()
                };

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all tariff model.
        /// </summary>
        /// <returns></returns>
        public TariffModel[] GetTariffModels()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_TariffModels_GetAll"))
                {

                    // Returns every tariff model in procedure order; an empty table gives an empty
                    // array.
                    var result = new List<TariffModel>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            TariffModel tariff = getTariffModel(dataReader);
                            result.Add(tariff);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region tariff
        /// <summary>
        /// Updates the tariff .
        /// </summary>
        /// <param name="tariff">The tariff .</param>
        /// <returns>True if successful.</returns>
        /// <exception cref="ArgumentNullException">tariff</exception>
        public bool UpdateTariff(Tariff tariff)
        {
            if (tariff == null)
            {
                throw new ArgumentNullException("tariff");
            }
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Tariffs_Update"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, tariff.Guid);
                    db.AddInParameter(dbCommand, "Name", DbType.String, tariff.Name);
                    db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);
                    db.AddInParameter(dbCommand, "SourceObisCode", DbType.String, tariff.SourceObisCode);
                    db.AddInParameter(dbCommand, "TargetObisCode", DbType.String, tariff.TargetObisCode);
                    // TariffIndex is sent as a single byte, and getTariff expects the column back
                    // as a byte.
                    db.AddInParameter(dbCommand, "TariffIndex", DbType.Byte, tariff.TariffIndex);
                    db.AddInParameter(dbCommand, "CO2Weighting", DbType.Decimal, tariff.Co2Weighting);
                    db.AddInParameter(dbCommand, "Price", DbType.Decimal, tariff.Price);
                    db.AddInParameter(dbCommand, "TariffModelID", DbType.Guid, tariff.TariffModelId);
                    // Guid.Empty is the in-memory marker for "no time list". It is written as a
                    // null parameter instead of an all-zero id.
                    if (tariff.TimeListId.Equals(Guid.Empty))
                    {
                        // Passing null stores the column without a value; getTariff detects that
                        // with IsDBNull and then leaves TimeListId unset.
                        db.AddInParameter(dbCommand, "TimeListID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(dbCommand, "TimeListID", DbType.Guid, tariff.TimeListId);
                    }

                    // All fields, including the optional time list, are written in one procedure
                    // call.
                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes the tariff .
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns>True if successful.</returns>
        public bool DeleteTariff(Guid guid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Tariffs_Delete"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
                    // Removes the tariff by id only; success is reported as long as no exception
                    // occurs.
                    ExecuteNonQuery(db, dbCommand);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry((int)Log.Level.Error, ex.ToString(), Log.Category.Validator, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets the tariff .
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns></returns>
        public Tariff GetTariff(Guid guid)
        {
            try
            {

                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Tariffs_Get"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);

                    // Stays null if the id matches no tariff.
                    Tariff result = null;
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        if (dataReader.Read())
                        {
                            result = getTariff(dataReader);
                        }
                    }

                    return result;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        private Tariff getTariff(IDataReader dataReader)
        {
            try
            {
                // Fills the tariff one property at a time so that the optional TimeListID column
                // can be checked before it is read.
                Tariff result = new Tariff();
                result.Guid = (Guid)dataReader["ID"];
                result.Name = (string)dataReader["Name"];
                result.Created = (DateTime)dataReader["Created"];
                result.Changed = (DateTime)dataReader["Changed"];
                result.ChangedBy = dataReader["ChangedBy"].ToString();
                result.SourceObisCode = dataReader["SourceObisCode"].ToString();
                result.TargetObisCode = dataReader["TargetObisCode"].ToString();
                // Unboxing needs the column value to be exactly a byte; any other numeric type
                // throws InvalidCastException.
                result.TariffIndex = (byte)dataReader["TariffIndex"];
                result.Co2Weighting = (decimal)dataReader["CO2Weighting"];
                result.Price = (decimal)dataReader["Price"];
                result.TariffModelId = (Guid)dataReader["TariffModelID"];
                // Only a non-null TimeListID is copied. A null column keeps whatever value the new
                // Tariff already has, which mirrors how UpdateTariff writes Guid.Empty as null.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("TimeListID")))
                {
                    result.TimeListId = (Guid)dataReader["TimeListID"];
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Gets all tariff .
        /// </summary>
        /// <returns></returns>
        public Tariff[] GetTariffs()
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Tariffs_GetAll"))
                {

                    // Collects every tariff in the order the procedure returns it; no rows give an
                    // empty array.
                    var result = new List<Tariff>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            Tariff tariff = getTariff(dataReader);
                            result.Add(tariff);
                        }
                    }

                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the tariff s of model.
        /// </summary>
        /// <param name="tariffModelID">The tariff model id.</param>
        /// <returns></returns>
        public Tariff[] GetTariffsOfTariffModel(Guid tariffModelID)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Tariffs_GetByTariffModelID"))
                {
                    // Returns only the tariffs belonging to the given model; an unknown model id
                    // gives an empty array.
                    db.AddInParameter(dbCommand, "tariffModelID", DbType.Guid, tariffModelID);
                    
                    var result = new List<Tariff>();
                    using (IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            Tariff tariff = getTariff(dataReader);
                            result.Add(tariff);
                        }
                    }

                    // Each element was built by getTariff, so a tariff without a time list comes
                    // back with TimeListId left unset.
                    return result.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
