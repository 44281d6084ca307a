/*
 * Reads and writes cost-center assignments, cost-center and energy-benefit usage lists, and the
 * OBIS-code settings of metering points, all through stored procedures on the shared db field.
 * Every method that reaches the database first requires a non-null AppContext, then calls
 * initDatabase so db is ready, builds a stored-procedure command, binds its parameters and runs it
 * through the ExecuteNonQuery or ExecuteReader helpers. Result rows are mapped into arrays by
 * static reader methods, and OBIS entries can then be expanded one by one through
 * readObisCodeOfMeteringPointMetaData. Any failure is logged with entry id 99 under the DATABASE
 * category and rethrown unchanged with throw, so callers still see the original exception and
 * stack trace.
 */
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using System.Diagnostics;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
  public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
  {
    #region Cost Centers Of Metering Points

    /// <summary>
    /// Saves one cost-center assignment and returns true whenever no exception occurs; the affected
    /// row count from ExecuteNonQuery is not checked, so an ID that matches no row still yields
    /// true unless the procedure itself raises an error.
    /// </summary>
    public Boolean UpdateCostCenterAssignment(CostCenterAssignment costCenterAssignment)
    {
      // The null check sits outside the try block, so an ArgumentNullException reaches the caller
      // without being logged.
      if (costCenterAssignment == null)
      {
        throw new ArgumentNullException("costCenterAssignment");
      }

      try
      {
        // Because this check is inside the try block, a missing user is logged as a database error
        // before the SecurityException is rethrown.
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        // initDatabase has to run before db is used below; db.GetStoredProcCommand depends on it.
        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_CostCenters_Of_MeteringPoint_Update"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, costCenterAssignment.Guid);
          db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, costCenterAssignment.MeteringPointId);
          db.AddInParameter(cmd, "CostCenterID", DbType.Guid, costCenterAssignment.CostCenterId);
          db.AddInParameter(cmd, "Quantity", DbType.Decimal, costCenterAssignment.Quantity);
          // The SystemMeteringPoint flag is not taken from the assignment but derived by loading
          // the metering point's base record, so every update costs one extra lookup, and a
          // failure in that lookup aborts the update before any write.
          var mp = GetMeteringPointBase(costCenterAssignment.MeteringPointId, true);
          db.AddInParameter(cmd, "SystemMeteringPoint", DbType.Boolean, mp.IsSytemMeteringPoint());
          ExecuteNonQuery(db, cmd);
        }

        return true;
      }
      catch (Exception exception)
      {
        // The logged text is the full exception string, which includes the inner exceptions and
        // stack trace.
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Only the Guid of the assignment is used; all its other fields are ignored by the delete.
    /// </summary>
    public Boolean DeleteCostCenterAssignment(CostCenterAssignment costCenterAssignment)
    {
      if (costCenterAssignment == null)
      {
        throw new ArgumentNullException("costCenterAssignment");
      }

      return DeleteCostCenterAssignment(costCenterAssignment.Guid);
    }

    /// <summary>
    /// Returns true as soon as the procedure finishes without an exception, whether it removed one
    /// row or none.
    /// </summary>
    public Boolean DeleteCostCenterAssignment(Guid guid)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_CostCenters_Of_MeteringPoint_Delete"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, guid);

          ExecuteNonQuery(db, cmd);

          return true;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Lists every place an energy benefit is used; the command is disposed only after
    /// readEnergyBenefitUsage has consumed all rows, because the reader is fully drained inside
    /// that call.
    /// </summary>
    public EnergyBenefitUsage[] GetEnergyBenefitUsage(Guid energyBenefitID)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_EnergyBenefits_GetUsage"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, energyBenefitID);

          return readEnergyBenefitUsage(db, cmd);
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Maps each row of the open command into an EnergyBenefitUsage; a query with no rows returns
    /// an empty array, not null.
    /// </summary>
    private static EnergyBenefitUsage[] readEnergyBenefitUsage(Database db, DbCommand selectCommand)
    {
      try
      {
        // Rows are collected in a list first because the row count is unknown until the reader is
        // exhausted.
        var usageArguments = new List<EnergyBenefitUsage>();

        using (IDataReader reader = ExecuteReader(db, selectCommand))
        {
          while (reader.Read())
          {
            try
            {
              var usage = new EnergyBenefitUsage();
              // Guid, bool and decimal columns are cast directly, so a DBNull in any of them
              // throws an InvalidCastException, which the outer catch logs and rethrows; string
              // columns use ToString, which turns DBNull into an empty string.
              usage.DistributingPlantId = (Guid)reader["DistributingPlantID"];
              usage.DistributingPlantName = reader["DistributingPlantName"].ToString();
              usage.DistributionPlanId = (Guid)reader["DistributionPlanID"];
              usage.DistributionPlanName = reader["DistributionPlanName"].ToString();
              usage.EnergyBenefitAssignmentId = (Guid)reader["EnergyBenefitAssignmentID"];
              usage.LocationId = (Guid)reader["LocationID"];
              usage.LocationName = reader["LocationName"].ToString();
              usage.MeteringPointId = (Guid)reader["MeteringPointID"];
              usage.MeteringPointIdentification = reader["MeteringPointIdentification"].ToString();
              usage.MeteringPointName = reader["MeteringPointName"].ToString();
              usage.IsSystemObject = (bool)reader["IsSystemObject"];
              // ObisGroupA arrives as a column value and is parsed through its string form, so it
              // can match either an enum member name or a numeric value; text that is neither
              // throws and aborts the whole read.
              usage.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), reader["ObisGroupA"].ToString()); ;
              // PaintObjectReferenceID is the only Guid column allowed to be NULL; when it is,
              // PaintObjectReferenceId keeps the default value of a new EnergyBenefitUsage.
              if (!reader.IsDBNull(reader.GetOrdinal("PaintObjectReferenceID")))
              {
                usage.PaintObjectReferenceId = (Guid)reader["PaintObjectReferenceID"];
              }
              usage.PaintObjectReferenceName = reader["PaintObjectReferenceName"].ToString();
              usage.ProjectName = reader["ProjectName"].ToString();
              usage.Quantity = (decimal)reader["Quantity"];
              usage.EnergyBenefitId = (Guid)reader["EnergyBenefitID"];
              usage.EnergyBenefitName = reader["EnergyBenefitName"].ToString();
              usage.EnergyBenefitNumber = reader["EnergyBenefitNumber"].ToString();
              usage.MeteringPointNumber = reader["MeteringPointNumber"].ToString();

              usageArguments.Add(usage);
            }
            catch (Exception)
            {
              throw;
            }
          }
        }

        // The array is built only after the reader is closed, so a failure on any row returns
        // nothing and no partial list reaches the caller.
        return usageArguments.ToArray();
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Same flow as GetEnergyBenefitUsage, but for a cost center: authentication check,
    /// initDatabase, one ID parameter, and a full read through readCostCenterUsage.
    /// </summary>
    public CostCenterUsage[] GetCostCenterUsage(Guid costCenterID)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_CostCenters_GetUsage"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, costCenterID);

          return readCostCenterUsage(db, cmd);
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Uses the same column handling as readEnergyBenefitUsage, with the cost-center ID, name and
    /// number and CostCenterAssignmentID taking the place of the energy-benefit columns; a change
    /// to the shared columns has to be made in both readers.
    /// </summary>
    private static CostCenterUsage[] readCostCenterUsage(Database db, DbCommand selectCommand)
    {
      try
      {
        var usageArguments = new List<CostCenterUsage>();

        using (IDataReader reader = ExecuteReader(db, selectCommand))
        {
          while (reader.Read())
          {
            try
            {
              var usage = new CostCenterUsage();
              usage.DistributingPlantId = (Guid)reader["DistributingPlantID"];
              usage.DistributingPlantName = reader["DistributingPlantName"].ToString();
              usage.DistributionPlanId = (Guid)reader["DistributionPlanID"];
              usage.DistributionPlanName = reader["DistributionPlanName"].ToString();
              usage.CostCenterAssignmentId = (Guid)reader["CostCenterAssignmentID"];
              usage.LocationId = (Guid)reader["LocationID"];
              usage.LocationName = reader["LocationName"].ToString();
              usage.MeteringPointId = (Guid)reader["MeteringPointID"];
              usage.MeteringPointIdentification = reader["MeteringPointIdentification"].ToString();
              usage.MeteringPointName = reader["MeteringPointName"].ToString();
              usage.IsSystemObject = (bool)reader["IsSystemObject"];
              usage.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), reader["ObisGroupA"].ToString()); ;
              // As in the energy-benefit reader, a NULL PaintObjectReferenceID leaves
              // PaintObjectReferenceId at its default while PaintObjectReferenceName still
              // receives the column text, which is empty for DBNull.
              if (!reader.IsDBNull(reader.GetOrdinal("PaintObjectReferenceID")))
              {
                usage.PaintObjectReferenceId = (Guid)reader["PaintObjectReferenceID"];
              }
              usage.PaintObjectReferenceName = reader["PaintObjectReferenceName"].ToString();
              usage.ProjectName = reader["ProjectName"].ToString();
              usage.Quantity = (decimal)reader["Quantity"];
              usage.CostCenterId = (Guid)reader["CostCenterID"];
              usage.CostCenterName = reader["CostCenterName"].ToString();
              usage.CostCenterNumber = reader["CostCenterNumber"].ToString();
              usage.MeteringPointNumber = reader["MeteringPointNumber"].ToString();

              usageArguments.Add(usage);
            }
            catch (Exception)
            {
              throw;
            }
          }
        }

        // An empty result gives an empty array; callers can iterate it without a null check.
        return usageArguments.ToArray();
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    #endregion Cost Centers Of Metering Points

    #region Obis Codes Of Metering Points

    /// <summary>
    /// Keeps the older signature working by always requesting metadata, which matches the behaviour
    /// of passing true to the newer overload.
    /// </summary>
    [Obsolete("This method is obsolete. Use 'GetObisCodesOfMeteringPoint(Guid, bool)' instead")]
    public ObisCodeOfMeteringPoint[] GetObisCodesOfMeteringPoint(Guid meteringPointID)
    {
      return GetObisCodesOfMeteringPoint(meteringPointID, true);
    }

    /// <summary>
    /// With readMetaData set to false the rows are returned as mapped; with true,
    /// readObisCodeOfMeteringPointMetaData is called once for each entry, so a metering point with
    /// 8 OBIS codes causes 8 further calls after the list query.
    /// </summary>
    public ObisCodeOfMeteringPoint[] GetObisCodesOfMeteringPoint(Guid meteringPointID, bool readMetaData)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_ObisCodes_Of_MeteringPoint_GetByMeteringPointID"))
        {
          db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, meteringPointID);

          var obisCodesOfMeteringPoints = readObisCodesOfMeteringPoint(db, cmd);

          // The expansion runs inside the using block, so it happens while the command object is
          // still alive, though the reader has already been consumed by
          // readObisCodesOfMeteringPoint.
          if (readMetaData)
          {
            // Expand metering point instance
            foreach (var obisCodeOfMeteringPoint in obisCodesOfMeteringPoints)
            {
              readObisCodeOfMeteringPointMetaData(obisCodeOfMeteringPoint);
            }
          }

          return obisCodesOfMeteringPoints;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Keeps the older single-ID signature and always requests metadata expansion.
    /// </summary>
    [Obsolete("This method is obsolete. Use 'GetObisCodeOfMeteringPoint(Guid, bool)' instead")]
    public ObisCodeOfMeteringPoint GetObisCodeOfMeteringPoint(Guid guid)
    {
      return GetObisCodeOfMeteringPoint(guid, true);
    }

    /// <summary>
    /// Loads one OBIS entry by its own ID; only the first mapped row is used, and when no row
    /// matches, null is returned before any metadata is read.
    /// </summary>
    public ObisCodeOfMeteringPoint GetObisCodeOfMeteringPoint(Guid guid, bool readMetaData)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_ObisCodes_Of_MeteringPoint_Get"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, guid);

          // FirstOrDefault yields null for an empty array, which is the case handled just below.
          var obisCodeOfMeteringPoint = readObisCodesOfMeteringPoint(db, cmd).FirstOrDefault();

          if (obisCodeOfMeteringPoint == null)
          {
            return null;
          }

          if (readMetaData)
          {
            // Expand metering point instance
            readObisCodeOfMeteringPointMetaData(obisCodeOfMeteringPoint);
          }

          return obisCodeOfMeteringPoint;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Keeps the older lookup by metering point and OBIS code, always requesting metadata
    /// expansion.
    /// </summary>
    [Obsolete("This method is obsolete. Use 'GetObisCodeOfMeteringPoint(Guid, ObisCode, bool)' instead")]
    public ObisCodeOfMeteringPoint GetObisCodeOfMeteringPoint(Guid meteringPointID, ObisCode obisCode)
    {
      return GetObisCodeOfMeteringPoint(meteringPointID, obisCode, true);
    }

    /// <summary>
    /// Finds the entry of a metering point whose six OBIS groups all match the given code; only the
    /// first matching row is returned, and null when nothing matches.
    /// </summary>
    public ObisCodeOfMeteringPoint GetObisCodeOfMeteringPoint(Guid meteringPointID, ObisCode obisCode, bool readMetaData)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_ObisCodes_Of_MeteringPoint_GetByMeteringPointIDAndObisGroups"))
        {
          db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, meteringPointID);
          // Each of the six OBIS groups A to F is bound as a separate Byte parameter instead of
          // one code string, unlike the update below, which writes the code as a single full-code
          // string.
          db.AddInParameter(cmd, "groupA", DbType.Byte, obisCode.GroupA);
          db.AddInParameter(cmd, "groupB", DbType.Byte, obisCode.GroupB);
          db.AddInParameter(cmd, "groupC", DbType.Byte, obisCode.GroupC);
          db.AddInParameter(cmd, "groupD", DbType.Byte, obisCode.GroupD);
          db.AddInParameter(cmd, "groupE", DbType.Byte, obisCode.GroupE);
          db.AddInParameter(cmd, "groupF", DbType.Byte, obisCode.GroupF);

          var obisCodeOfMeteringPoint = readObisCodesOfMeteringPoint(db, cmd).FirstOrDefault();

          if (obisCodeOfMeteringPoint == null)
          {
            return null;
          }

          if (readMetaData)
          {
            // Expand metering point instance
            readObisCodeOfMeteringPointMetaData(obisCodeOfMeteringPoint);
          }

          return obisCodeOfMeteringPoint;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Writes every setting of one OBIS entry and returns true only when the procedure reports
    /// exactly one affected row, so an unknown ID yields false instead of an exception.
    /// </summary>
    public Boolean UpdateObisCodeOfMeteringPoint(ObisCodeOfMeteringPoint obisCodeOfMeteringPoint)
    {
      // As in the other mutating methods, the null argument check precedes the try block and is
      // therefore never logged.
      if (obisCodeOfMeteringPoint == null)
      {
        throw new ArgumentNullException("obisCodeOfMeteringPoint");
      }

      // Like the other public methods here, this update requires an authenticated user.
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_ObisCodes_Of_MeteringPoint_Update"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, obisCodeOfMeteringPoint.Guid);
          // An unset metering point Guid is sent as null rather than as an ID value;
          // PlanMeteringPointID and PlantMeteringPointID below follow the same rule.
          if (obisCodeOfMeteringPoint.MeteringPointGuid.Equals(Guid.Empty))
          {
            db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, null);
          }
          else
          {
            db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, obisCodeOfMeteringPoint.MeteringPointGuid);
          }
          // The OBIS code is stored as the string from ObisCode.ToFullCode.
          db.AddInParameter(cmd, "ObisCode", DbType.String, ObisCode.ToFullCode(obisCodeOfMeteringPoint.ObisCode));
          db.AddInParameter(cmd, "UseAbsoluteValidation", DbType.Boolean, obisCodeOfMeteringPoint.UseAbsoluteValidation);
          db.AddInParameter(cmd, "AbsoluteLowerLimit", DbType.Decimal, obisCodeOfMeteringPoint.AbsoluteLowerLimit);
          db.AddInParameter(cmd, "AbsoluteUpperLimit", DbType.Decimal, obisCodeOfMeteringPoint.AbsoluteUpperLimit);
          db.AddInParameter(cmd, "AbsoluteInterval", DbType.Int32, obisCodeOfMeteringPoint.AbsoluteInterval);
          db.AddInParameter(cmd, "UseRelativeValidation", DbType.Boolean, obisCodeOfMeteringPoint.UseRelativeValidation);
          db.AddInParameter(cmd, "RelativeLowerLimit", DbType.Decimal, obisCodeOfMeteringPoint.RelativeLowerLimit);
          db.AddInParameter(cmd, "RelativeUpperLimit", DbType.Decimal, obisCodeOfMeteringPoint.RelativeUpperLimit);
          db.AddInParameter(cmd, "RelativeInterval", DbType.Int32, obisCodeOfMeteringPoint.RelativeInterval);

          db.AddInParameter(cmd, "ReceiveInterval", DbType.Int32, obisCodeOfMeteringPoint.ReceiveInterval);
          // A null or empty ArchiveDuration is replaced by the default "10y", so the parameter is
          // never bound to null.
          db.AddInParameter(cmd, "ArchiveDuration", DbType.StringFixedLength, string.IsNullOrEmpty(obisCodeOfMeteringPoint.ArchiveDuration) ? "10y" : obisCodeOfMeteringPoint.ArchiveDuration);
          db.AddInParameter(cmd, "ReceiveEnabled", DbType.Boolean, obisCodeOfMeteringPoint.ReceiveEnabled);
          db.AddInParameter(cmd, "CreateAlternateValues", DbType.Boolean, obisCodeOfMeteringPoint.CreateAlternateValues);
          // An empty load-profile code is written as the string form of ObisCode.Empty, so the
          // column receives an empty OBIS code rather than NULL; CumulatedObisCode below is
          // handled the same way.
          if (string.IsNullOrEmpty(obisCodeOfMeteringPoint.LoadProfileObisCode))
          {
            db.AddInParameter(cmd, "LoadProfileObisCode", DbType.String, ObisCode.Empty.ToString());
          }
          else
          {
            db.AddInParameter(cmd, "LoadProfileObisCode", DbType.String, obisCodeOfMeteringPoint.LoadProfileObisCode);
          }
          db.AddInParameter(cmd, "CreateCumulatedValues", DbType.Boolean, obisCodeOfMeteringPoint.CreateCumulatedValues);
          if (string.IsNullOrEmpty(obisCodeOfMeteringPoint.CumulatedObisCode))
          {
            db.AddInParameter(cmd, "CumulatedObisCode", DbType.String, ObisCode.Empty.ToString());
          }
          else
          {
            db.AddInParameter(cmd, "CumulatedObisCode", DbType.String, obisCodeOfMeteringPoint.CumulatedObisCode);
          }
          db.AddInParameter(cmd, "CsvExport", DbType.Boolean, obisCodeOfMeteringPoint.CsvExport);
          db.AddInParameter(cmd, "MsconsExport", DbType.Boolean, obisCodeOfMeteringPoint.MsconsExport);
          db.AddInParameter(cmd, "MinimalStatus", DbType.String, obisCodeOfMeteringPoint.MinimalStatus);
          // ExportInterval is bound as its ToString output rather than as a number.
          db.AddInParameter(cmd, "ExportInterval", DbType.String, obisCodeOfMeteringPoint.ExportInterval.ToString());
          if (obisCodeOfMeteringPoint.PlanMeteringPointGuid.Equals(Guid.Empty))
          {
            db.AddInParameter(cmd, "PlanMeteringPointID", DbType.Guid, null);
          }
          else
          {
            db.AddInParameter(cmd, "PlanMeteringPointID", DbType.Guid, obisCodeOfMeteringPoint.PlanMeteringPointGuid);
          }
          if (obisCodeOfMeteringPoint.PlantMeteringPointGuid.Equals(Guid.Empty))
          {
            db.AddInParameter(cmd, "PlantMeteringPointID", DbType.Guid, null);
          }
          else
          {
            db.AddInParameter(cmd, "PlantMeteringPointID", DbType.Guid, obisCodeOfMeteringPoint.PlantMeteringPointGuid);
          }
          // Any LastExport at or before Constants.SqlSmallDateTime.MinValue, including
          // default(DateTime), is treated as never exported and sent as null.
          if (obisCodeOfMeteringPoint.LastExport <= Constants.SqlSmallDateTime.MinValue)
          {
            db.AddInParameter(cmd, "LastExport", DbType.DateTime, null);
          }
          else
          {
            // Convert to universal time
            if (obisCodeOfMeteringPoint.LastExport.Kind != DateTimeKind.Utc)
            {
              obisCodeOfMeteringPoint.LastExport = obisCodeOfMeteringPoint.LastExport.ToUniversalTime();
            }
            db.AddInParameter(cmd, "LastExport", DbType.DateTime, obisCodeOfMeteringPoint.LastExport);
          }

          // MarketLocationGuid is nullable, so only a missing value maps to null here; an empty
          // Guid inside a present value is passed through as is.
          if (!obisCodeOfMeteringPoint.MarketLocationGuid.HasValue)
          {
            db.AddInParameter(cmd, "MarketLocationID", DbType.Guid, null);
          }
          else
          {
            db.AddInParameter(cmd, "MarketLocationID", DbType.Guid, obisCodeOfMeteringPoint.MarketLocationGuid.Value);
          }

          // Comparing with 1 means both zero and several affected rows produce false.
          return ExecuteNonQuery(db, cmd) == 1;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Only the Guid of the given entry is used to delete it.
    /// </summary>
    public Boolean DeleteObisCodeOfMeteringPoint(ObisCodeOfMeteringPoint obisCodeOfMeteringPoint)
    {
      if (obisCodeOfMeteringPoint == null)
      {
        throw new ArgumentNullException("obisCodeOfMeteringPoint");
      }

      return DeleteObisCodeOfMeteringPoint(obisCodeOfMeteringPoint.Guid);
    }

    /// <summary>
    /// Returns true whenever the procedure completes, whether or not a row with that ID existed.
    /// </summary>
    public Boolean DeleteObisCodeOfMeteringPoint(Guid guid)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_ObisCodes_Of_MeteringPoint_Delete"))
        {
          db.AddInParameter(cmd, "ID", DbType.Guid, guid);

          ExecuteNonQuery(db, cmd);

          return true;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Removes all OBIS entries of one metering point in a single procedure call and returns true
    /// even when the metering point had none.
    /// </summary>
    public Boolean DeleteObisCodesOfMeteringPoint(Guid meteringPointGuid)
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_ObisCodes_Of_MeteringPoint_DeleteAll"))
        {
          db.AddInParameter(cmd, "MeteringPointID", DbType.Guid, meteringPointGuid);

          ExecuteNonQuery(db, cmd);

          return true;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Takes no parameters and never expands metadata, so the entries are returned exactly as
    /// readObisCodesOfMeteringPoint maps them.
    /// </summary>
    public ObisCodeOfMeteringPoint[] GetAllObisCodesOfRealMeteringPoints()
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_GetAllObisCodesOfRealMeteringPoints"))
        {
          var obisCodesOfMeteringPoints = readObisCodesOfMeteringPoint(db, cmd);

          return obisCodesOfMeteringPoints;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Same flow as GetAllObisCodesOfRealMeteringPoints, using a different procedure; entries are
    /// returned without metadata expansion.
    /// </summary>
    public ObisCodeOfMeteringPoint[] GetAllObisCodesOfMediumMeteringPoints()
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_GetAllObisCodesOfMediumMeteringPoints"))
        {
          var obisCodesOfMeteringPoints = readObisCodesOfMeteringPoint(db, cmd);

          return obisCodesOfMeteringPoints;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Same flow as the two methods above, with its own procedure and no metadata expansion.
    /// </summary>
    public ObisCodeOfMeteringPoint[] GetAllObisCodesOfPlantMeteringPoints()
    {
      try
      {
        if (AppContext == null)
        {
          throw new SecurityException(Resources.NoUserAuthenticated);
        }

        initDatabase();

        using (DbCommand cmd = db.GetStoredProcCommand("project_GetAllObisCodesOfPlantMeteringPoints"))
        {
          var obisCodesOfMeteringPoints = readObisCodesOfMeteringPoint(db, cmd);

          return obisCodesOfMeteringPoints;
        }
      }
      catch (Exception exception)
      {
        Log.LogEntry(99, exception.ToString(), LogCategories.DATABASE, TraceEventType.Error);
        throw;
      }
    }

    #endregion Obis Codes Of Metering Points
  }
}
