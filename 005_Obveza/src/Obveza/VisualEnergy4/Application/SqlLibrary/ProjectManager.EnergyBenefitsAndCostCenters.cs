/*
 * Reads and writes energy benefits, cost centers and their assignments to metering points, always
 * through named stored procedures on the shared db field. Most public methods follow one pattern:
 * they require a non-null AppContext, call initDatabase, build a stored-procedure command with
 * typed parameters, and then execute it or hand it to a static reader helper that maps rows into
 * objects. Writes send Guid.Empty parents as NULL and stamp ChangedBy with AppContext.UserName.
 * Cost-center lists are gated by ReadSecuredProject, and assignment calls look up the metering
 * point first to pass its system flag. Public methods that touch the database log any exception
 * and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;

using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Ve5.Web.Shared.Security;


namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// The ProjectManager provides the basic project operations for the VE.
    /// </summary>
    public partial class ProjectManager : ManagerBase,
         IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {

        #region Methods used mainly by the Ebus assistent.


        #region EnergyBenefits Methods

        /// <summary>
        /// Maps the row the reader is positioned on into a new EnergyBenefit, so the caller must
        /// already have called Read and got true. Every column is looked up by name, so the result
        /// set must contain all of them, including the three rule columns, or the lookup fails.
        /// </summary>
        private static EnergyBenefit readEnergyBenefit(IDataReader dataReader)
        {
            try
            {
                EnergyBenefit energyBenefit = new EnergyBenefit();

                // ID, ProjectID and Export are cast without a NULL test, so a NULL in any of them
                // makes the cast throw instead of yielding a default.
                energyBenefit.Guid = (Guid)dataReader["ID"];
                // Name, Description and Number are converted with ToString and have no NULL test,
                // so a NULL there gives DBNull's text rather than a null string.
                energyBenefit.Name = dataReader["Name"].ToString();
                energyBenefit.Description = dataReader["Description"].ToString();
                energyBenefit.ProjectGuid = (Guid)dataReader["ProjectID"];
                // Nullable columns are tested with IsDBNull first; when NULL, the property keeps
                // the value the new object was constructed with.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentID"))) 
                    energyBenefit.ParentGuid = (Guid)dataReader["ParentID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Rule")))
                    energyBenefit.Rule = dataReader["Rule"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Owner")))
                    energyBenefit.Owner = dataReader["Owner"].ToString();
                energyBenefit.Number = dataReader["Number"].ToString();
                energyBenefit.Export = (bool)dataReader["Export"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ReadRule")))
                    energyBenefit.ReadRule = dataReader["ReadRule"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("EditRule")))
                    energyBenefit.EditRule = dataReader["EditRule"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DeleteRule")))
                    energyBenefit.DeleteRule = dataReader["DeleteRule"].ToString();

                return energyBenefit;
            }
            catch (Exception)
            {
                // Rethrows unchanged without logging; the public callers do the logging.
                throw;
            }
        }


        /// <summary>
        /// Retrieves an energyBenefit
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public EnergyBenefit GetEnergyBenefit(Guid guid)
        {
            try
            {
                // No database work happens without an application context; a null context raises a
                // SecurityException, which the catch below also logs.
                if (AppContext != null)
                {
                    // initDatabase runs before db is used here and in every other database method,
                    // so db is ready when the command is built.
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Get"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);

                        // The reader is disposed as the using block exits, including on the early
                        // return of the mapped object.
                        using (IDataReader dataReader = ExecuteReader(db, command))
                        {
                            // Only the first row is mapped; any further rows for the same ID are
                            // ignored.
                            if (dataReader.Read()) return readEnergyBenefit(dataReader);
                        }

                        // Reached when the procedure returns no row, so an unknown ID yields null
                        // rather than an exception.
                        return null;
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                // Writes the full exception text as an error entry, then throw; rethrows with the
                // original stack trace so callers still see the failure.
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Saves/Inserts an energyBenefit
        /// </summary>
        /// <param name="energyBenefit"></param>
        /// <returns></returns>
        public bool UpdateEnergyBenefit(EnergyBenefit energyBenefit)
        {
            // The null test sits outside the try, so this ArgumentNullException reaches the caller
            // without being logged.
            if (energyBenefit == null)
            {
                throw new ArgumentNullException("energyBenefit");
            }

            try
            {
                initDatabase();

                // One call sends the whole record, with ID identifying the row the procedure works
                // on.
                using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Update"))
                {
                    db.AddInParameter(command, "ID", DbType.Guid, energyBenefit.Guid);
                    db.AddInParameter(command, "Name", DbType.String, energyBenefit.Name);
                    db.AddInParameter(command, "Description", DbType.String, energyBenefit.Description);
                    db.AddInParameter(command, "ProjectID", DbType.Guid, energyBenefit.ProjectGuid);
                    // Guid.Empty stands for no parent and is sent as NULL; for example, a benefit
                    // whose ParentGuid is Guid.Empty is stored with a NULL ParentID, while any
                    // other Guid is passed through unchanged.
                    if (energyBenefit.ParentGuid.Equals(Guid.Empty))
                        db.AddInParameter(command, "ParentID", DbType.Guid, null);
                    else
                        db.AddInParameter(command, "ParentID", DbType.Guid, energyBenefit.ParentGuid);
                    db.AddInParameter(command, "Rule", DbType.String, energyBenefit.Rule);
                    db.AddInParameter(command, "Owner", DbType.String, energyBenefit.Owner);
                    db.AddInParameter(command, "Number", DbType.String, energyBenefit.Number);
                    db.AddInParameter(command, "Export", DbType.Boolean, energyBenefit.Export);
                    // The ChangedBy value comes from the current user in AppContext, not from the
                    // object being saved.
                    db.AddInParameter(command, "ChangedBy", DbType.String, AppContext.UserName);
                    ExecuteNonQuery(db, command);
                }

                // The method returns true whenever the call does not throw; failures surface only
                // as exceptions, never as false.
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Deletes an energyBenefit
        /// </summary>
        /// <param name="energyBenefit"></param>
        /// <returns></returns>
        public bool DeleteEnergyBenefit(EnergyBenefit energyBenefit)
        {
            // Checked before delegating so that a null object fails here with a clear argument
            // name, outside any logging.
            if (energyBenefit == null)
            {
                throw new ArgumentNullException("energyBenefit");
            }

            // Deletion needs only the ID, so the Guid overload does all the work and its logging
            // applies.
            return DeleteEnergyBenefit(energyBenefit.Guid);
        }


        /// <summary>
        /// Deletes an energyBenefit
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool DeleteEnergyBenefit(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Delete"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);
                        // The affected row count is not inspected, so deleting an ID that does not
                        // exist still returns true.
                        ExecuteNonQuery(db, command);

                        return true;
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region Project cost centers

        /// <summary>
        /// Retrieves all cost center of the current VE project.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public CostCenter[] GetCostCenters(Guid projectGuid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_GetByProjectID"))
                    {
                        db.AddInParameter(command, "ProjectID", DbType.Guid, projectGuid);
                        // The command is built first, but it is executed only if
                        // ReadSecuredProject grants the CostCenters permission for this project;
                        // otherwise an empty array comes back and no query runs, so callers cannot
                        // tell a denied read from a project without cost centers.
                        return ReadSecuredProject(projectGuid, Permissions.CostCenters) ? readCostCenters(db, command) : Array.Empty<CostCenter>();
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Retrieves the direct child cost centers for the specified cost center ID and VE project.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <param name="parentGuid"></param>
        /// <returns></returns>
        public CostCenter[] GetChildCostCenters(Guid projectGuid, Guid parentGuid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_GetChilds"))
                    {
                        db.AddInParameter(command, "ProjectID", DbType.Guid, projectGuid);
                        // As with saved parents, Guid.Empty for the parent is sent as NULL; any
                        // other parent Guid is passed as given.
                        if (parentGuid.Equals(Guid.Empty))
                            db.AddInParameter(command, "CostCenterID", DbType.Guid, null);
                        else
                            db.AddInParameter(command, "CostCenterID", DbType.Guid, parentGuid);
                        // Same permission gate as GetCostCenters: a denied read returns an empty
                        // array without executing the command.
                        return ReadSecuredProject(projectGuid, Permissions.CostCenters) ? readCostCenters(db, command) : Array.Empty<CostCenter>();
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Executes the prepared command, maps every row through readCostCenter and returns them as
        /// an array, which is empty when the procedure returns no rows. A failure on any row aborts
        /// the whole read, so no partial list is returned; the error is logged here and rethrown.
        /// </summary>
        private static CostCenter[] readCostCenters(Database db, DbCommand selectCommand)
        {
            try
            {
                List<CostCenter> result = new List<CostCenter>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    while (dataReader.Read()) result.Add(readCostCenter(dataReader));

                return result.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Maps the current row into a new CostCenter with the same column layout and NULL handling
        /// as readEnergyBenefit: ID, ProjectID and Export must be non-NULL, text columns use
        /// ToString, and nullable columns are skipped when NULL.
        /// </summary>
        private static CostCenter readCostCenter(IDataReader dataReader)
        {
            try
            {
                CostCenter costCenter = new CostCenter();

                // A NULL ID or ProjectID fails this cast, and the exception propagates to the
                // caller.
                costCenter.Guid = (Guid)dataReader["ID"];
                costCenter.Name = dataReader["Name"].ToString();
                costCenter.Description = dataReader["Description"].ToString();
                costCenter.ProjectGuid = (Guid)dataReader["ProjectID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentID"))) costCenter.ParentGuid = (Guid)dataReader["ParentID"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Rule"))) costCenter.Rule = dataReader["Rule"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Owner"))) costCenter.Owner = dataReader["Owner"].ToString();
                costCenter.Number = dataReader["Number"].ToString();
                costCenter.Export = (bool)dataReader["Export"];
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("ReadRule"))) costCenter.ReadRule = dataReader["ReadRule"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("EditRule"))) costCenter.EditRule = dataReader["EditRule"].ToString();
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DeleteRule"))) costCenter.DeleteRule = dataReader["DeleteRule"].ToString();

                return costCenter;
            }
            catch (Exception)
            {
                // Rethrows unchanged; logging is left to readCostCenters and the public callers.
                throw;
            }
        }


        /// <summary>
        /// Retrieves a costCenter
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public CostCenter GetCostCenter(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_Get"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);

                        using (IDataReader dataReader = ExecuteReader(db, command))
                        {
                            // Only the first returned row is mapped; the reader is disposed when
                            // the using block exits.
                            if (dataReader.Read())
                                return readCostCenter(dataReader);
                        }

                        // An ID with no matching row yields null.
                        return null;
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Saves/Inserts a costCenter
        /// </summary>
        /// <param name="costCenter"></param>
        /// <returns></returns>
        public bool UpdateCostCenter(CostCenter costCenter)
        {
            if (costCenter == null)
            {
                // Thrown before the try, so it is not logged.
                throw new ArgumentNullException("costCenter");
            }

            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_Update"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, costCenter.Guid);
                        db.AddInParameter(command, "Name", DbType.String, costCenter.Name);
                        db.AddInParameter(command, "Description", DbType.String, costCenter.Description);
                        db.AddInParameter(command, "ProjectID", DbType.Guid, costCenter.ProjectGuid);
                        // A cost center whose ParentGuid is Guid.Empty is saved with a NULL
                        // ParentID; any other value is stored as given.
                        if (costCenter.ParentGuid.Equals(Guid.Empty))
                            db.AddInParameter(command, "ParentID", DbType.Guid, null);
                        else
                            db.AddInParameter(command, "ParentID", DbType.Guid, costCenter.ParentGuid);
                        db.AddInParameter(command, "Rule", DbType.String, costCenter.Rule);
                        db.AddInParameter(command, "Owner", DbType.String, costCenter.Owner);
                        db.AddInParameter(command, "Number", DbType.String, costCenter.Number);
                        db.AddInParameter(command, "Export", DbType.Boolean, costCenter.Export);
                        // Records the current user's name as ChangedBy; this line is reached only
                        // after the context check above.
                        db.AddInParameter(command, "ChangedBy", DbType.String, AppContext.UserName);
                        ExecuteNonQuery(db, command);
                    }

                    // True is the only value returned; database errors are logged and rethrown
                    // instead.
                    return true;
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Deletes a costCenter
        /// </summary>
        /// <param name="costCenter"></param>
        /// <returns></returns>
        public bool DeleteCostCenter(CostCenter costCenter)
        {
            if (costCenter == null)
            {
                // The null test precedes delegation so the Guid overload never sees a null object.
                throw new ArgumentNullException("costCenter");
            }

            return DeleteCostCenter(costCenter.Guid);
        }


        /// <summary>
        /// Deletes a costCenter
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool DeleteCostCenter(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_Delete"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);
                        // No row count is checked, so the result is true even if no cost center
                        // had this ID.
                        ExecuteNonQuery(db, command);

                        return true;
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region EnergyBenefit assignments

        /// <summary>
        /// Retrieves all EnergyBenefit of the given metering point.
        /// </summary>
        /// <param name="meteringPointID"></param>
        /// <returns></returns>
        public EnergyBenefitAssignment[] GetEnergyBenefitAssignments(Guid meteringPointID)
        {
            try
            {
                if (AppContext != null)
                {

                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Of_MeteringPoint_GetByMeteringPointID"))
                    {
                        db.AddInParameter(command, "MeteringPointID", DbType.Guid, meteringPointID);
                        // The metering point is loaded before execution so that its
                        // IsSytemMeteringPoint result can be sent as the SystemMeteringPoint flag
                        // alongside the ID.
                        var meter = GetMeteringPointBase(meteringPointID, true);
                        db.AddInParameter(command, "SystemMeteringPoint", DbType.Boolean, meter.IsSytemMeteringPoint());

                        // Executes the command and maps every returned row; no permission check is
                        // made on this path.
                        return readEnergyBenefitAssignments(db, command);
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Runs the prepared command and maps each row into an EnergyBenefitAssignment, returning
        /// an empty array when no rows come back. The inner try only rethrows, so one row that
        /// fails to map aborts the whole read, and the outer catch logs it before rethrowing.
        /// </summary>
        private static EnergyBenefitAssignment[] readEnergyBenefitAssignments(Database db, DbCommand selectCommand)
        {
            try
            {
                List<EnergyBenefitAssignment> result = new List<EnergyBenefitAssignment>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    while (dataReader.Read())
                    {
                        try
                        {
                            EnergyBenefitAssignment energyBenefitAssignment = new EnergyBenefitAssignment();

                            // ID, MeteringPointID, EnergyBenefitID, ProjectID, Quantity and Export
                            // are cast without NULL tests, so each must be non-NULL in every row
                            // or the cast throws.
                            energyBenefitAssignment.Guid = (Guid)dataReader["ID"];
                            energyBenefitAssignment.Name = dataReader["Name"].ToString();
                            // Unlike the benefit reader, Description is tested for NULL here; when
                            // NULL, the property keeps its constructed value.
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Description")))
                                energyBenefitAssignment.Description = dataReader["Description"].ToString();
                            energyBenefitAssignment.MeteringPointId = (Guid)dataReader["MeteringPointID"];
                            energyBenefitAssignment.EnergyBenefitId = (Guid)dataReader["EnergyBenefitID"];
                            // Quantity must arrive as a decimal; a value of another numeric type
                            // or NULL makes this unboxing cast throw.
                            energyBenefitAssignment.Quantity = (decimal)dataReader["Quantity"];
                            energyBenefitAssignment.Number = dataReader["Number"].ToString();
                            energyBenefitAssignment.Export = (bool)dataReader["Export"];
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Owner")))
                                energyBenefitAssignment.Owner = dataReader["Owner"].ToString();
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentID")))
                                energyBenefitAssignment.ParentGuid = (Guid)dataReader["ParentID"];
                            energyBenefitAssignment.ProjectGuid = (Guid)dataReader["ProjectID"];
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Rule")))
                                energyBenefitAssignment.Rule = dataReader["Rule"].ToString();
                            
                            result.Add(energyBenefitAssignment);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                return result.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Retrieves an energyBenefitAssignment
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public EnergyBenefitAssignment GetEnergyBenefitAssignment(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Of_MeteringPoint_Get"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);

                        var results = readEnergyBenefitAssignments(db, command);
                        // Reuses the list reader and takes the first element; an empty result
                        // gives null, and any extra rows are dropped.
                        return results.Length < 1 ? null : results[0];
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Saves/Inserts an energyBenefitAssignment
        /// </summary>
        /// <param name="energyBenefitAssignment"></param>
        /// <returns></returns>
        public bool UpdateEnergyBenefitAssignment(EnergyBenefitAssignment energyBenefitAssignment)
        {
            // Not logged, because it is thrown before the try.
            if (energyBenefitAssignment == null)
            {
                throw new ArgumentNullException("energyBenefitAssignment");
            }

            try
            {
                initDatabase();

                // Only the link data is sent: ID, both foreign keys, Quantity and the system flag;
                // the display fields filled by the reader are not written back.
                using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Of_MeteringPoint_Update"))
                {
                    db.AddInParameter(command, "ID", DbType.Guid, energyBenefitAssignment.Guid);
                    db.AddInParameter(command, "MeteringPointID", DbType.Guid, energyBenefitAssignment.MeteringPointId);
                    db.AddInParameter(command, "EnergyBenefitID", DbType.Guid, energyBenefitAssignment.EnergyBenefitId);
                    db.AddInParameter(command, "Quantity", DbType.Decimal, energyBenefitAssignment.Quantity);
                    // The metering point is loaded to derive the SystemMeteringPoint flag from the
                    // assignment's MeteringPointId, mirroring the read path.
                    var meter = GetMeteringPointBase(energyBenefitAssignment.MeteringPointId, true);
                    db.AddInParameter(command, "SystemMeteringPoint", DbType.Boolean, meter.IsSytemMeteringPoint());
                    ExecuteNonQuery(db, command);
                }

                // True is returned whenever execution succeeds; any failure is logged and
                // rethrown.
                return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Deletes an energyBenefitAssignment
        /// </summary>
        /// <param name="energyBenefitAssignment"></param>
        /// <returns></returns>
        public bool DeleteEnergyBenefitAssignment(EnergyBenefitAssignment energyBenefitAssignment)
        {
            if (energyBenefitAssignment == null)
            {
                throw new ArgumentNullException("energyBenefitAssignment");
            }

            // Only the ID is needed, so the work and logging happen in the Guid overload.
            return DeleteEnergyBenefitAssignment(energyBenefitAssignment.Guid);
        }


        /// <summary>
        /// Deletes an energyBenefitAssignment
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool DeleteEnergyBenefitAssignment(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_EnergyBenefits_Of_MeteringPoint_Delete"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);
                        // The affected row count is ignored, so an unknown ID still returns true.
                        ExecuteNonQuery(db, command);

                        return true;
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #region CostCenter assignments

        /// <summary>
        /// Retrieves all CostCenters of the given metering point.
        /// </summary>
        /// <param name="meteringPointID"></param>
        /// <returns></returns>
        public CostCenterAssignment[] GetCostCenterAssignments(Guid meteringPointID)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_Of_MeteringPoint_GetByMeteringPointID"))
                    {
                        db.AddInParameter(command, "MeteringPointID", DbType.Guid, meteringPointID);
                        // As with benefit assignments, the metering point is looked up to send its
                        // system flag along with the ID.
                        var meter = GetMeteringPointBase(meteringPointID, true);
                        db.AddInParameter(command, "SystemMeteringPoint", DbType.Boolean, meter.IsSytemMeteringPoint());

                        // Rows are mapped without any permission check on this path.
                        return readCostCenterAssignments(db, command);
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Mirrors readEnergyBenefitAssignments, mapping CostCenterID instead of EnergyBenefitID; a
        /// row that fails to map aborts the read, and the outer catch logs and rethrows, so callers
        /// never get a partial array.
        /// </summary>
        private static CostCenterAssignment[] readCostCenterAssignments(Database db, DbCommand selectCommand)
        {
            try
            {
                List<CostCenterAssignment> result = new List<CostCenterAssignment>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    while (dataReader.Read())
                    {
                        try
                        {
                            CostCenterAssignment costCenterAssignment = new CostCenterAssignment();

                            // ID, MeteringPointID, CostCenterID, ProjectID, Quantity and Export
                            // have no NULL test, so every row must supply them with the expected
                            // types.
                            costCenterAssignment.Guid = (Guid)dataReader["ID"];
                            costCenterAssignment.Name = dataReader["Name"].ToString();
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Description")))
                                costCenterAssignment.Description = dataReader["Description"].ToString();
                            costCenterAssignment.MeteringPointId = (Guid)dataReader["MeteringPointID"];
                            costCenterAssignment.CostCenterId = (Guid)dataReader["CostCenterID"];
                            costCenterAssignment.Quantity = (decimal)dataReader["Quantity"];
                            costCenterAssignment.Number = dataReader["Number"].ToString();
                            costCenterAssignment.Export = (bool)dataReader["Export"];
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Owner")))
                                costCenterAssignment.Owner = dataReader["Owner"].ToString();
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentID")))
                                costCenterAssignment.ParentGuid = (Guid)dataReader["ParentID"];
                            costCenterAssignment.ProjectGuid = (Guid)dataReader["ProjectID"];
                            if (!dataReader.IsDBNull(dataReader.GetOrdinal("Rule")))
                                costCenterAssignment.Rule = dataReader["Rule"].ToString();
                            
                            result.Add(costCenterAssignment);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                return result.ToArray();
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), LogCategories.Exception, TraceEventType.Error);
                throw;
            }
        }


        /// <summary>
        /// Retrieves a costCenterAssignment
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public CostCenterAssignment GetCostCenterAssignment(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand command = db.GetStoredProcCommand("project_CostCenters_Of_MeteringPoint_Get"))
                    {
                        db.AddInParameter(command, "ID", DbType.Guid, guid);

                        var results = readCostCenterAssignments(db, command);
                        // Takes the first mapped row, or null when the procedure returns none;
                        // extra rows are discarded.
                        return results.Length < 1 ? null : results[0];
                    }
                }
                else throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                Log.LogEntry(99,
                    ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #endregion
    }
}
