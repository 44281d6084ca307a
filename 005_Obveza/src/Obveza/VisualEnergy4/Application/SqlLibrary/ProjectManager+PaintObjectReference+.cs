/*
 * Updates symbol instances (paint object references) and online data sources through stored
 * procedures on the shared db field. Every public method first requires a non-null AppContext,
 * throwing a SecurityException otherwise, and then calls initDatabase. Failures are rethrown
 * without logging. UpdateOrdinal reads the current ordinal, then shifts the neighbouring symbols
 * and writes the new value in one transaction. UpdateConnectorType and UpdateLinkedItem call each
 * other so that two linked symbols point at each other and carry the LinkOrPassage connector type.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Security;
using Obveza.VisualEnergy4.Definitions.Base;
using System.Data.OleDb;

using Obveza.VisualEnergy4.Definitions.Remoting;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    partial class ProjectManager
    {
        /// <summary>
        /// Update the field number of a symbol instance
        /// </summary>
        /// <param name="paintObjectReferenceGuid">The GUID of the symbol instance</param>
        /// <param name="fieldNumber">New number</param>
        /// <returns>True if successfull</returns>
        public bool UpdateFieldNumber(Guid paintObjectReferenceGuid, string fieldNumber)
        {
            // Returns true on success and never false. The catch only rethrows, so any failure
            // reaches the caller unchanged; the same holds for every method in this file.
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_PaintObjectReferences_UpdateFieldNumber"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, paintObjectReferenceGuid);
                    // The field number is stored as text, exactly as given.
                    db.AddInParameter(cmd, "FieldNumber", DbType.String, fieldNumber);
                    ExecuteNonQuery(db, cmd);
                }
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Update the GUID of the symbol instance of the distribution plan   
        /// </summary>
        /// <param name="paintObjectReferenceGuid">The GUID of the symbol instance of group</param>
        /// <param name="symbolIGuid">GUID of the symbol instance of the distribution plan</param>
        /// <returns>True if successfull</returns>
        public bool UpdateSymbolI(Guid paintObjectReferenceGuid, Guid symbolIGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_PaintObjectReferences_UpdateSymbolI"))
                {
                    db.AddInParameter(cmd, "PaintObjectReferenceID", DbType.Guid, paintObjectReferenceGuid);
                    // Guid.Empty means no distribution plan symbol, so the parameter is sent with
                    // a null value instead of the empty GUID.
                    if (symbolIGuid.Equals(Guid.Empty))
                    {
                        db.AddInParameter(cmd, "SymbolIGuid", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "SymbolIGuid", DbType.Guid, symbolIGuid);
                    }
                    ExecuteNonQuery(db, cmd);
                }
                return true;
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Update the layer of the symbol instance
        /// </summary>
        /// <param name="paintObjectReferenceGuid">The GUID of the symbol instance</param>
        /// <param name="newOrdinal">The new layer</param>
        /// <returns>True if successfull</returns>
        public bool UpdateOrdinal(Guid paintObjectReferenceGuid, int newOrdinal)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                // Reads the current ordinal outside the transaction. If the scalar is null, the
                // method returns false without changing anything.
                using (DbCommand cmd = db.GetStoredProcCommand("project_PaintObjectReferences_GetOrdinal"))
                {
                    db.AddInParameter(cmd, "PaintObjectReferenceID", DbType.Guid, paintObjectReferenceGuid);
                    object obj = ExecuteScalar(db, cmd);
                    if (obj != null)
                    {
                        // The cast requires the stored ordinal to come back as a 16-bit integer;
                        // any other type throws InvalidCastException.
                        short ordinal = (short)obj;
                        // The parent GUID identifies the distributing plant whose symbols'
                        // ordinals are shifted.
                        Guid parentID = this.GetInfo(Definitions.Base.ObjectType.PaintObjectReference, paintObjectReferenceGuid).ParentGuid;
                        
                        DbConnection connection = null;
                        DbTransaction transaction = null;
                        
                        try
                        {
                            // A dedicated connection carries the transaction, so the shifts and
                            // the final update commit or roll back together.
                            connection = db.CreateConnection();
                            connection.Open();
                            
                            transaction = connection.BeginTransaction();

                            // First update the ordinal values to secure a unique state of ordinal in the table
                            if (ordinal < newOrdinal)
                            {
                                // Moving up, for example from 2 to 5, ordinals 3 to 5 drop by one
                                // to become 2 to 4, which frees 5 for this symbol.
                                using (DbCommand ordinalCmd = db.GetStoredProcCommand("project_PaintObjectReferences_ChangeOrdinals"))
                                {
                                    db.AddInParameter(ordinalCmd, "DistributingPlantID", DbType.Guid, parentID);
                                    db.AddInParameter(ordinalCmd, "MinimalOrdinal", DbType.Int16, ordinal + 1);
                                    db.AddInParameter(ordinalCmd, "MaximalOrdinal", DbType.Int16, newOrdinal);
                                    db.AddInParameter(ordinalCmd, "Offset", DbType.Int16, -1);
                                    db.ExecuteNonQuery(ordinalCmd, transaction);
                                }
                            }
                            else if (ordinal > newOrdinal)
                            {
                                // Moving down, for example from 5 to 2, ordinals 2 to 4 rise by
                                // one to become 3 to 5, which frees 2. When both ordinals are
                                // equal, neither shift runs and only the write below happens.
                                using (DbCommand ordinalCmd = db.GetStoredProcCommand("project_PaintObjectReferences_ChangeOrdinals"))
                                {
                                    db.AddInParameter(ordinalCmd, "DistributingPlantID", DbType.Guid, parentID);
                                    db.AddInParameter(ordinalCmd, "MinimalOrdinal", DbType.Int16, newOrdinal);
                                    db.AddInParameter(ordinalCmd, "MaximalOrdinal", DbType.Int16, ordinal - 1);
                                    db.AddInParameter(ordinalCmd, "Offset", DbType.Int16, 1);
                                    db.ExecuteNonQuery(ordinalCmd, transaction);
                                }
                            }
                            // Written last, so the target slot has already been vacated by the
                            // shift inside the same transaction.
                            using (DbCommand ordinalCmd = db.GetStoredProcCommand("project_PaintObjectReferences_UpdateOrdinal"))
                            {
                                db.AddInParameter(ordinalCmd, "PaintObjectReferenceID", DbType.Guid, paintObjectReferenceGuid);
                                db.AddInParameter(ordinalCmd, "Ordinal", DbType.Int16, newOrdinal);

                                db.ExecuteNonQuery(ordinalCmd, transaction);
                            }
                            // Nothing becomes visible until this commit, so a failure in any of
                            // the shift or update calls leaves all ordinals as they were.
                            transaction.Commit();
                            
                            return true;
                        }
                        catch (Exception)
                        {
                            // transaction is null only if creating or opening the connection, or
                            // beginning the transaction, failed; then there is nothing to roll
                            // back.
                            if (transaction != null)
                            {
                                transaction.Rollback();
                            }

                            throw;
                        }
                        finally
                        {
                            // Closing in finally releases the connection on success, on the
                            // false-free return path and on failure alike.
                            if (connection != null)
                            {
                                connection.Close();
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the partial property set of an online data source. Property1 is passed as given.
        /// For properties 2 to 6, an empty string becomes a null parameter. They must not be null
        /// themselves, because Equals is called on them and would throw NullReferenceException. A
        /// Guid.Empty server GUID is likewise sent as null.
        /// </summary>
        public bool UpdateOnlineDataSourcePartial(Guid onlineDataSourceGuid, string property1, string property2,
             string property3, string property4, string property5, string property6, Guid registeredServerGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_OnlineDataSources_UpdatePartial"))
                    {
                        db.AddInParameter(cmd, "OnlineDataSourceID", DbType.Guid, onlineDataSourceGuid);
                        db.AddInParameter(cmd, "Property1", DbType.String, property1);
                        if (property2.Equals(string.Empty))
                        {
                            db.AddInParameter(cmd, "Property2", DbType.String, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "Property2", DbType.String, property2);
                        }
                        if (property3.Equals(string.Empty))
                        {
                            db.AddInParameter(cmd, "Property3", DbType.String, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "Property3", DbType.String, property3);
                        }
                        if (property4.Equals(string.Empty))
                        {
                            db.AddInParameter(cmd, "Property4", DbType.String, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "Property4", DbType.String, property4);
                        }
                        if (property5.Equals(string.Empty))
                        {
                            db.AddInParameter(cmd, "Property5", DbType.String, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "Property5", DbType.String, property5);
                        }
                        if (property6.Equals(string.Empty))
                        {
                            db.AddInParameter(cmd, "Property6", DbType.String, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "Property6", DbType.String, property6);
                        }
                        // Guid.Empty stands for no registered server and is sent as a null value.
                        if (registeredServerGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, registeredServerGuid);
                        }
                        ExecuteNonQuery(db, cmd);
                    }
                    return true;
                }
                else
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Uses the same procedure as UpdateOnlineDataSourcePartial with a fixed layout. Property1
        /// is the literal EbusMaster, itemID goes into Property4, and properties 2, 3, 5 and 6 are
        /// null. A Guid.Empty server is sent as null, as there.
        /// </summary>
        public bool UpdateEbusMasterOnlineDataSource(Guid onlineDataSourceGuid, Guid registeredServerGuid, string itemID)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_OnlineDataSources_UpdatePartial"))
                    {
                        db.AddInParameter(cmd, "OnlineDataSourceID", DbType.Guid, onlineDataSourceGuid);
                        db.AddInParameter(cmd, "Property1", DbType.String, "EbusMaster");
                        db.AddInParameter(cmd, "Property2", DbType.String, null);
                        db.AddInParameter(cmd, "Property3", DbType.String, null);
                        db.AddInParameter(cmd, "Property4", DbType.String, itemID);
                        db.AddInParameter(cmd, "Property5", DbType.String, null);
                        db.AddInParameter(cmd, "Property6", DbType.String, null);
                        if (registeredServerGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, null);
                        }
                        else
                        {
                            db.AddInParameter(cmd, "RegisteredServerID", DbType.Guid, registeredServerGuid);
                        }
                        ExecuteNonQuery(db, cmd);
                    }
                    return true;
                }
                else
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
            }
            catch
            {
                throw;
            }
        }

       
        /// <summary>
        /// Update the connector type of the symbol instance
        /// </summary>
        /// <param name="paintObjectReferenceGuid">The GUID of the symbol instance</param>
        /// <param name="connectorType">New connector type</param>
        /// <returns>True if successfull</returns>
        public bool UpdateConnectorType(Guid paintObjectReferenceGuid, ConnectorType connectorType)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // A missing symbol instance returns false before anything is written.
                PaintObjectReference reference = GetPaintObjectReference(paintObjectReferenceGuid, false);
                if (reference == null)
                {
                    return false;
                }

                //If connectortype is not LinkOrPassage, 
                //then set the linkeditem values in the reference and the linkeditem of this symbol
                //to default (via UpdateLinkedItems()).
                if (connectorType != ConnectorType.LinkOrPassage &&
                    reference.LinkedItemGuid != Guid.Empty)
                {
                    // Unlinks both ends before the type changes. UpdateLinkedItem also sets the
                    // symbol it is called for to LinkOrPassage, so the write below has to come
                    // after these calls for this symbol to end with connectorType.
                    UpdateLinkedItem(reference.Guid, Guid.Empty);
                    UpdateLinkedItem(reference.LinkedItemGuid, Guid.Empty);
                }

                using (DbCommand cmd = db.GetStoredProcCommand("project_PaintObjectReferences_UpdateConnectorType"))
                {
                    db.AddInParameter(cmd, "PaintObjectReferenceID", DbType.Guid, paintObjectReferenceGuid);
                    // The enum is stored by its name, for example "LinkOrPassage", not by its
                    // number.
                    db.AddInParameter(cmd, "ConnectorType", DbType.String, connectorType.ToString());
                    ExecuteNonQuery(db, cmd);
                }

                return true;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Update the linked item of a symbol instance
        /// </summary>
        /// <param name="paintObjectReferenceGuid">The GUID of the symbol instance</param>
        /// <param name="linkedItemGuid">The new linked item</param>
        /// <returns>True if successfull</returns>
        public bool UpdateLinkedItem(Guid paintObjectReferenceGuid, Guid linkedItemGuid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // A missing symbol instance returns false before any link is changed.
                PaintObjectReference reference = GetPaintObjectReference(paintObjectReferenceGuid, false);
                if (reference == null)
                {
                    return false;
                }

                using (DbCommand cmd = db.GetStoredProcCommand("project_PaintObjectReferences_UpdateLinkedItem"))
                {
                    // Parameters are declared without values and filled per call, so one command
                    // runs up to three times. PaintObjectReferenceID is Parameters[0] and
                    // LinkedItemGuid is Parameters[1] by order of addition, which the index writes
                    // below rely on.
                    db.AddInParameter(cmd, "PaintObjectReferenceID", DbType.Guid);
                    db.AddInParameter(cmd, "LinkedItemGuid", DbType.Guid);

                    //Set the linkeditemguid of the original linked item to guid.empty
                    if (reference.LinkedItemGuid != Guid.Empty && reference.LinkedItemGuid != linkedItemGuid)
                    {
                        // If the symbol was linked to a different item, that old partner's
                        // back-link is cleared first. For example, relinking A from B to C sets
                        // B's link to null.
                        db.SetParameterValue(cmd, "PaintObjectReferenceID", reference.LinkedItemGuid);
                        db.SetParameterValue(cmd, "LinkedItemGuid", null);
                        ExecuteNonQuery(db, cmd);
                    }

                    //Set the connector type for the original and the new linked item to LinkOrPassage
                    UpdateConnectorType(reference.Guid, ConnectorType.LinkOrPassage);
                    // UpdateConnectorType only calls back into UpdateLinkedItem for types other
                    // than LinkOrPassage, so these calls do not recurse.
                    UpdateConnectorType(linkedItemGuid, ConnectorType.LinkOrPassage);

                    //Set the linkeditemGuid of the symbol instance
                    cmd.Parameters[0].Value = reference.Guid;
                    // Guid.Empty unlinks the symbol, and its link is written as null.
                    if (linkedItemGuid.Equals(Guid.Empty))
                    {
                        db.SetParameterValue(cmd, "LinkedItemGuid", null);
                    }
                    else
                    {
                        db.SetParameterValue(cmd, "LinkedItemGuid", linkedItemGuid);
                    }
                    ExecuteNonQuery(db, cmd);

                    //Set the linkeditemGuid of the linked item
                    if (!linkedItemGuid.Equals(Guid.Empty))
                    {
                        // Writes the back-link so the new partner points at this symbol, which
                        // makes the link symmetric. This is skipped when unlinking.
                        cmd.Parameters[0].Value = linkedItemGuid;
                        cmd.Parameters[1].Value = reference.Guid;
                        ExecuteNonQuery(db, cmd);
                    }
                }

                return true;
            }
            catch
            {
                throw;
            }
        }
    }
}
