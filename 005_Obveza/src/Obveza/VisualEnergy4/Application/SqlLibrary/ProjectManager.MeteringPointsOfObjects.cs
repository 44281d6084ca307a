/*
 * Loads metering points and related records from the project database through stored procedures
 * and maps the result rows into MeteringPoint, SystemMeteringPoint, MeteringPointDetail and
 * PaintObjectReference objects. Each method that runs a procedure follows the same steps. It
 * rejects a null AppContext, calls initDatabase, then builds a command on db, adds its parameters
 * and reads rows through ExecuteReader. The command and reader sit in using blocks. The collection
 * readers differ only in the procedure they call and in whether a Condition string is sent.
 * GetMeteringPointDetails merges the ordinary and system metering points of a plan into detail
 * records, using a per-instance cache of paint object references shared across calls.
 */
using Obveza.Utility.DotNet;
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.Linq;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL , ITariffDAL , IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Private Members

        /// <summary>
        /// Returns every row of the by-distributing-plant procedure as a MeteringPoint, each mapped
        /// by getMeteringPoint(dataReader, false); when no row matches, the result is an empty
        /// collection, not null.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfDistributingPlant(Guid distributingPlantGuid)
        {
            try
            {
                // Each query method starts with this guard, so nothing touches the database
                // without an application context; the caller gets a SecurityException with the
                // NoUserAuthenticated resource text.
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                // Runs before any use of db, because every following line builds and runs its
                // command through that field.
                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByDistributingPlantID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "DistributingPlantID", System.Data.DbType.Guid, distributingPlantGuid);

                    // A null Condition is sent here, so this overload always asks the procedure
                    // for the unfiltered set; the overloads that take a MeteringPointCondition
                    // send its ToString() text instead.
                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, null);
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    // The reader is disposed when the loop ends, and the command is disposed by
                    // the outer using, even when mapping a row throws.
                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, false));
                        }
                    }

                    // The collection is returned from inside the using, and the command is
                    // disposed on the way out.
                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the database layer or the mapper raised.
                throw;
            }
        }

        /// <summary>
        /// Same query as the plain distribution plan overload, but the procedure receives
        /// condition.ToString() as the Condition parameter and rows are always mapped without
        /// details.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfDistributionPlan(Guid distributionPlanGuid, MeteringPointCondition condition)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByDistributionPlanID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "DistributionPlanID", System.Data.DbType.Guid, distributionPlanGuid);

                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, condition.ToString());
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The only collection reader that forwards a caller flag to the row mapper: getDetails
        /// goes to getMeteringPoint for each row, while the Condition parameter stays null. It
        /// defaults to false, matching the other readers.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfDistributionPlan(Guid distributionPlanGuid, bool getDetails = false)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByDistributionPlanID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "DistributionPlanID", System.Data.DbType.Guid, distributionPlanGuid);

                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, null);
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, getDetails));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters the metering points of one location by sending condition.ToString() to the
        /// by-location procedure; rows are mapped without details.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfLocation(Guid locationGuid, MeteringPointCondition condition)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByLocationID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "LocationID", System.Data.DbType.Guid, locationGuid);

                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, condition.ToString());
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unfiltered variant of the location query: the Condition parameter is null and rows are
        /// mapped without details.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfLocation(Guid locationGuid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByLocationID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "LocationID", System.Data.DbType.Guid, locationGuid);

                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, null);
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters the metering points of a whole project by sending condition.ToString() to the
        /// by-project procedure; rows are mapped without details.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfProject(Guid projectGuid, MeteringPointCondition condition)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByProjectID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "ProjectID", System.Data.DbType.Guid, projectGuid);

                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, condition.ToString());
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unfiltered variant of the project query; an unknown projectGuid yields an empty
        /// collection, since the loop simply reads no rows.
        /// </summary>
        MeteringPointCollection getMeteringPointsOfProject(Guid projectGuid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByProjectID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "ProjectID", System.Data.DbType.Guid, projectGuid);

                    db.AddInParameter(dbCommand, "Condition", System.Data.DbType.String, null);
                    #endregion


                    MeteringPointCollection meteringPoints = new MeteringPointCollection();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            meteringPoints.Add(getMeteringPoint(dataReader, false));
                        }
                    }

                    return meteringPoints;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps the current reader row into a SystemMeteringPoint tied to a distributing plant. The
        /// reader must already be positioned on a row, and this method does not advance it. Columns
        /// read by direct cast or ToString must be present and non-null.
        /// </summary>
        SystemMeteringPoint getDistributingPlantMeteringPoint(System.Data.IDataReader dataReader)
        {
            try
            {
                SystemMeteringPoint distributingPlantMeteringPoint = new SystemMeteringPoint();
                // Marks the result as a plain system metering point;
                // getDistributionPlanMeteringPoint sets DistributionSystemMeteringPoint instead,
                // which is how the two kinds are told apart later.
                distributingPlantMeteringPoint.DataSourceType = DataSourceType.SystemMeteringPoint;

                // Unboxing casts: a DBNull in ID or any of the four ID columns below throws
                // InvalidCastException, so the procedure must return values for them.
                distributingPlantMeteringPoint.Guid = (System.Guid)dataReader["ID"];
                distributingPlantMeteringPoint.Name = dataReader["Name"].ToString();

                // Enum.Parse accepts either a member name or a numeric string, so a column value
                // of "2" parses to the enum value 2 even when no member is named for it; any other
                // text throws ArgumentException.
                distributingPlantMeteringPoint.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString());

                distributingPlantMeteringPoint.DistributingPlantID = (System.Guid)dataReader["DistributingPlantID"];
                distributingPlantMeteringPoint.DistributionPlanID = (System.Guid)dataReader["DistributionPlanID"];
                distributingPlantMeteringPoint.LocationID = (System.Guid)dataReader["LocationID"];
                distributingPlantMeteringPoint.ProjectID = (System.Guid)dataReader["ProjectID"];

                // Parsed the same way as ObisGroupA: the Type column may hold the member name or
                // its number.
                distributingPlantMeteringPoint.MeteringPointType = (SystemMeteringPoint.SystemMeteringPointType)Enum.Parse(typeof(SystemMeteringPoint.SystemMeteringPointType), dataReader["Type"].ToString());

                // If Identification is DBNull, ToString yields an empty string rather than
                // throwing, so this field is never null.
                distributingPlantMeteringPoint.Identification = dataReader["Identification"].ToString();

                // The optional columns are checked for DBNull first and skipped when empty, so
                // those properties keep whatever value the new object started with. GetOrdinal
                // throws if the procedure does not return the column at all.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Number")))
                {
                    distributingPlantMeteringPoint.Number = dataReader["Number"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationName")))
                {
                    distributingPlantMeteringPoint.LocationName = dataReader["LocationName"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanName")))
                {
                    distributingPlantMeteringPoint.DistributionPlanName = dataReader["DistributionPlanName"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributingPlantName")))
                {
                    distributingPlantMeteringPoint.DistributingPlantName = dataReader["DistributingPlantName"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Formula")))
                {
                    distributingPlantMeteringPoint.Formula = dataReader["Formula"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("CSharpFormula")))
                {
                    distributingPlantMeteringPoint.CSharpFormula = dataReader["CSharpFormula"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("HumanReadableFormula")))
                {
                    distributingPlantMeteringPoint.HumanReadableFormula = dataReader["HumanReadableFormula"].ToString();
                }

                return distributingPlantMeteringPoint;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps the current reader row into a SystemMeteringPoint that belongs to a distribution
        /// plan. It works like getDistributingPlantMeteringPoint, but never reads
        /// DistributingPlantID or DistributingPlantName, so the procedure feeding it need not
        /// return them.
        /// </summary>
        SystemMeteringPoint getDistributionPlanMeteringPoint(System.Data.IDataReader dataReader)
        {
            try
            {
                SystemMeteringPoint distributionPlanMeteringPoint = new SystemMeteringPoint();
                // This data source type tells distribution-plan system points apart from the ones
                // built by getDistributingPlantMeteringPoint.
                distributionPlanMeteringPoint.DataSourceType = DataSourceType.DistributionSystemMeteringPoint;

                distributionPlanMeteringPoint.Guid = (System.Guid)dataReader["ID"];
                distributionPlanMeteringPoint.Name = dataReader["Name"].ToString();

                distributionPlanMeteringPoint.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString());

                // Unboxing casts: each of these three ID columns must be non-null, or the cast
                // throws InvalidCastException.
                distributionPlanMeteringPoint.DistributionPlanID = (System.Guid)dataReader["DistributionPlanID"];
                distributionPlanMeteringPoint.LocationID = (System.Guid)dataReader["LocationID"];
                distributionPlanMeteringPoint.ProjectID = (System.Guid)dataReader["ProjectID"];

                distributionPlanMeteringPoint.MeteringPointType = (SystemMeteringPoint.SystemMeteringPointType)Enum.Parse(typeof(SystemMeteringPoint.SystemMeteringPointType), dataReader["Type"].ToString());

                distributionPlanMeteringPoint.Identification = dataReader["Identification"].ToString();

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Number")))
                {
                    distributionPlanMeteringPoint.Number = dataReader["Number"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("LocationName")))
                {
                    distributionPlanMeteringPoint.LocationName = dataReader["LocationName"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("DistributionPlanName")))
                {
                    distributionPlanMeteringPoint.DistributionPlanName = dataReader["DistributionPlanName"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("Formula")))
                {
                    distributionPlanMeteringPoint.Formula = dataReader["Formula"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("CSharpFormula")))
                {
                    distributionPlanMeteringPoint.CSharpFormula = dataReader["CSharpFormula"].ToString();
                }

                if (!dataReader.IsDBNull(dataReader.GetOrdinal("HumanReadableFormula")))
                {
                    distributionPlanMeteringPoint.HumanReadableFormula = dataReader["HumanReadableFormula"].ToString();
                }

                return distributionPlanMeteringPoint;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Zählpunkte mit Details bestimmen
        /// </summary>
        public MeteringPointDetail[] GetMeteringPointDetails(Guid distributionPlanGuid)
        {
            try
            {
                List<MeteringPointDetail> meteringPointDetails = new List<MeteringPointDetail>();

                // The result of GetMeteringPointsOfDistributionPlan is cast element by element to
                // MeteringPoint and copied to an array before the loop. An element of another type
                // throws InvalidCastException here. Because the loop variable is typed
                // MeteringPoint, the MeteringPoint overload of getMeteringPointDetail is chosen.
                foreach (MeteringPoint meteringPoint in GetMeteringPointsOfDistributionPlan(distributionPlanGuid, false, true).Cast<MeteringPoint>().ToArray())
                {
                    meteringPointDetails.Add(getMeteringPointDetail(meteringPoint));
                }

                // System metering points are appended after all ordinary ones, so the returned
                // array lists ordinary points first, then system points. The SystemMeteringPoint
                // overload only wraps each point, with no operator or reference lookup.
                foreach (SystemMeteringPoint systemMeteringPoint in GetSystemMeteringPointsOfDistributionPlan(distributionPlanGuid))
                {
                    meteringPointDetails.Add(getMeteringPointDetail(systemMeteringPoint));
                }
      
                return meteringPointDetails.ToArray();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the detail of a system metering point from the point alone; unlike the
        /// MeteringPoint overload, it does no network operator or paint reference lookup.
        /// </summary>
        MeteringPointDetail getMeteringPointDetail(SystemMeteringPoint meteringPoint)
        {
            try
            {
                return new MeteringPointDetail(meteringPoint);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Memoises GetPaintObjectReferencesOfMeteringPoint(guid, false) per metering point Guid
        /// for the lifetime of this instance. A second request for the same Guid returns the stored
        /// array without querying, even if the database has changed meanwhile.
        /// </summary>
        PaintObjectReference[] findPaintObjectReferencesOfMeteringPoint(Guid guid)
        {
            // Empty results are cached too, so a metering point without references is queried only
            // once.
            if (!paintObjectReferencesOfMeteringPointCache.ContainsKey(guid))
            {
                PaintObjectReference[] result = GetPaintObjectReferencesOfMeteringPoint(guid, false);
                // Only arrays fetched with getChilds false are stored, so callers of this helper
                // never get child references.
                this.paintObjectReferencesOfMeteringPointCache.Add(guid, result);
            }  
            return paintObjectReferencesOfMeteringPointCache[guid];
        }

        /// <summary>
        /// Builds the detail of an ordinary metering point, adding network operator name and number
        /// and, when unique, its paint object reference.
        /// </summary>
        MeteringPointDetail getMeteringPointDetail(MeteringPoint meteringPoint)
        {
            try
            {
                #region Helper Parameters
                MeteringPointDetail meteringPointDetail = new MeteringPointDetail(meteringPoint);

                // If the operator lookup returns null, the operator name and number stay unset.
                NetworkOperator networkOperator = symbolLibManager.GetNetworkOperator(meteringPoint.NetworkOperatorID);
                if (networkOperator != null)
                {
                    meteringPointDetail.NetworkOperatorName = networkOperator.Name;
                    meteringPointDetail.NetworkOperatorNumber = networkOperator.Number;
                }

                PaintObjectReference[] paintObjectReferences = findPaintObjectReferencesOfMeteringPoint(meteringPoint.Guid);
                // The reference fields are filled only when exactly one reference exists; with
                // zero or several references they keep the values set by the MeteringPointDetail
                // constructor. For example, a stored Ordinal of 0 becomes
                // PaintObjectReferenceOrdinal 1.
                if (paintObjectReferences.Length == 1)
                {
                    meteringPointDetail.PaintObjectReferenceID = paintObjectReferences[0].Guid.ToString();
                    // Reference Ordinal startet mit 1 ..n
                    meteringPointDetail.PaintObjectReferenceOrdinal = paintObjectReferences[0].Ordinal + 1;
                    meteringPointDetail.PaintObjectReferenceName = paintObjectReferences[0].Name;
                }
                Guid emptyReferenceStructureGuid = Guid.Empty;
                // Compares the text of Guid.Empty with PaintObjectReferenceID. string.Equals
                // returns false for a null argument, so an unset ID falls through to
                // GetStructureType instead of throwing.
                if (emptyReferenceStructureGuid.ToString().Equals(meteringPointDetail.PaintObjectReferenceID))
                {
                    meteringPointDetail.StructureType = StructureTypes.NotSupported;
                }
                else
                {
                    // Any reference ID other than the text of Guid.Empty, including one left
                    // unset, takes its structure type from MeteringPointDetail.GetStructureType.
                    meteringPointDetail.StructureType = MeteringPointDetail.GetStructureType(meteringPoint);
                }
                #endregion
       
              
                return meteringPointDetail;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Public query for all paint object references of one metering point. It returns an empty
        /// array, not null, when the procedure yields no rows. getChilds is passed unchanged to
        /// getPaintObjectReference for each row.
        /// </summary>
        public PaintObjectReference[] GetPaintObjectReferencesOfMeteringPoint(Guid meteringPointGuid, bool getChilds)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_PaintObjectReferences_GetByMeteringPointID"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "MeteringPointID", System.Data.DbType.Guid, meteringPointGuid);
                    #endregion


                    List<PaintObjectReference> paintObjectReferences = new List<PaintObjectReference>();

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // Every row the procedure returns is read, so the array holds all
                        // references of the metering point.
                        while (dataReader.Read())
                        {
                            // getChilds is forwarded per row;
                            // findPaintObjectReferencesOfMeteringPoint always passes false here.
                            var current = getPaintObjectReference(dataReader, getChilds);
                            paintObjectReferences.Add(current);
                        }
                    }

                    // Copying the list to an array gives the caller a fixed-length result;
                    // findPaintObjectReferencesOfMeteringPoint stores this array.
                    return paintObjectReferences.ToArray();
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads a single metering point by its Guid; it returns null when no row matches and is
        /// never an exception for a missing ID.
        /// </summary>
        MeteringPoint getMeteringPoint(Guid guid)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_Get"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "ID", System.Data.DbType.Guid, guid);
                    #endregion


                    MeteringPoint element = null;

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // Only the first row is read; any further rows the procedure returns are
                        // ignored.
                        if (dataReader.Read())
                        {
                            element = getMeteringPoint(dataReader, false);
                        }
                    }

                    // Null here means the procedure found nothing; callers must check it before
                    // use.
                    return element;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads a single metering point by its Identification text, mapped without details. It
        /// returns null when nothing matches.
        /// </summary>
        MeteringPoint getMeteringPoint(string identification)
        {
            try
            {
                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_MeteringPoints_GetByIdentification"))
                {
                    #region Helper Parameters
                    db.AddInParameter(dbCommand, "Identification", System.Data.DbType.String, identification);
                    #endregion

                    MeteringPoint element = null;

                    using (System.Data.IDataReader dataReader = ExecuteReader(db, dbCommand))
                    {
                        // If several rows share the identification, only the first one, in
                        // whatever order the procedure returns them, becomes the result.
                        if (dataReader.Read())
                        {
                            element = getMeteringPoint(dataReader, false);
                        }
                    }

                    return element;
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
