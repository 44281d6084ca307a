/*
 * Reads a project's structure from the database through stored procedures. It offers single
 * lookups of a location's or project's time zone and a project's evaluation years, and it loads
 * the tree of locations, distribution plans, distributing plants and paint object references. Each
 * database method calls initDatabase and throws SecurityException when AppContext is null.
 * Location and distribution plan rows are filtered by ReadSecured permission checks, and each
 * distribution plan row also loads its plants. Row mappers read the reader's current row and
 * attach the system metering points found for that object. The public lookups log failures before
 * rethrowing.
 */
using Obveza.VisualEnergy4.Definitions.Base;
using System;
using System.Collections.Generic;
using System.Security;
using System.Data;
using System.Drawing;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using System.Diagnostics;
namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
	{
		#region IProjectDAL 

		#region G
		#region IEnergyMeterReadingDAL 

		/// <summary>
		/// Queries project_Locations_Get and reads TimeZone only from the first row. When no row
		/// comes back it falls back to the server's local zone id. A NULL TimeZone is not checked
		/// here, and DBNull.ToString() yields an empty string.
		/// </summary>
		public string GetTimeZoneIdOfLocation(Guid guid)
		{
			try
			{
				initDatabase();
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				using (var cmd = db.GetStoredProcCommand("project_Locations_Get"))
				{
					db.AddInParameter(cmd, "ID", DbType.Guid, guid);

					using (var dataReader = ExecuteReader(db, cmd))
					{
						if (dataReader.Read())
							return dataReader["TimeZone"].ToString();
						else
							return TimeZoneInfo.Local.Id;
					}
				}

			}
			catch (Exception ex)
			{
				// Logs the full exception text as an error with event id 99, and the bare throw
				// keeps the original stack trace for the caller.
				Log.LogEntry(99, ex.ToString(), LogCategories.Error, TraceEventType.Error);
				throw;
			}
		}

		/// <summary>
		/// Same pattern as the location lookup, but against project_Projects_Get. Both a missing
		/// project row and a NULL TimeZone column fall back to TimeZoneInfo.Local.Id.
		/// </summary>
		public string GetTimeZoneIdOfProject(Guid guid)
		{
			try
			{
				initDatabase();
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				using (var cmd = db.GetStoredProcCommand("project_Projects_Get"))
				{
					db.AddInParameter(cmd, "ID", DbType.Guid, guid);

					using (var dataReader = ExecuteReader(db, cmd))
					{
						if (dataReader.Read())
						{
							if (!dataReader.IsDBNull(dataReader.GetOrdinal("TimeZone"))) return dataReader["TimeZone"].ToString();
							return TimeZoneInfo.Local.Id;
						}
						else
							return TimeZoneInfo.Local.Id;
					}
				}

			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Error, TraceEventType.Error);
				throw;
			}
		}
		/// <summary>
		/// Returns the project's EvaluationYears, or 4 when no project row matches the id. The
		/// unboxing cast works only if the column arrives as a byte (for example a tinyint). Any
		/// other type, or a NULL, throws InvalidCastException, which is logged and rethrown.
		/// </summary>
		public byte GetEvaluationYearsOfProject(Guid guid)
		{
			try
			{
				initDatabase();
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				using (var cmd = db.GetStoredProcCommand("project_Projects_Get"))
				{
					db.AddInParameter(cmd, "ID", DbType.Guid, guid);

					using (var dataReader = ExecuteReader(db, cmd))
					{
						if (dataReader.Read())
							return (byte)dataReader["EvaluationYears"];
						else
							return 4;
					}
				}

			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Error, TraceEventType.Error);
				throw;
			}
		}
		#endregion IEnergyMeterReadingDAL region end 
		#region ProjectManager

		#region SystemMeteringPoint
		/// <summary>
		/// Collects the system metering points whose ids sit in nullable columns of the reader's
		/// current row. Each non-NULL id costs one getMeteringPoint lookup, and the list keeps the
		/// order in which the columns are checked. The reader must already be on a row and must
		/// expose every column named for the chosen type, because GetOrdinal throws for a missing
		/// column.
		/// </summary>
		private MeteringPoint[] getSystemMeteringPoints(IDataReader dataReader, ObjectType objectType)
		{
			var mpList = new List<MeteringPoint>();

			switch (objectType)
			{

				// Locations check six columns, including SumOfOutputs and Difference.
				case ObjectType.Location:
					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfInputsMeteringPointID")))
					{
						var mpSumOfInputs = getMeteringPoint((Guid)dataReader["SumOfInputsMeteringPointID"]);
						mpList.Add(mpSumOfInputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfExternalInputsMeteringPointID")))
					{
						var mpSumOfExternalInputs = getMeteringPoint((Guid)dataReader["SumOfExternalInputsMeteringPointID"]);
						mpList.Add(mpSumOfExternalInputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfInternalInputsMeteringPointID")))
					{
						var mpSumOfInternalInputs = getMeteringPoint((Guid)dataReader["SumOfInternalInputsMeteringPointID"]);
						mpList.Add(mpSumOfInternalInputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfOutputsMeteringPointID")))
					{
						var mpSumOfOutputs = getMeteringPoint((Guid)dataReader["SumOfOutputsMeteringPointID"]);
						mpList.Add(mpSumOfOutputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfConsumptionsMeteringPointID")))
					{
						var mpSumOfConsumptions = getMeteringPoint((Guid)dataReader["SumOfConsumptionsMeteringPointID"]);
						mpList.Add(mpSumOfConsumptions);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("DifferenceMeteringPointID")))
					{
						var mpDifference = getMeteringPoint((Guid)dataReader["DifferenceMeteringPointID"]);
						mpList.Add(mpDifference);
					}
					break;
				// Distribution plans check five columns. SumOfDifferences replaces the
				// SumOfOutputs and Difference columns used for locations.
				case ObjectType.DistributionPlan:

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfInputsMeteringPointID")))
					{
						var mpSumOfInputs = getMeteringPoint((Guid)dataReader["SumOfInputsMeteringPointID"]);
						mpList.Add(mpSumOfInputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfExternalInputsMeteringPointID")))
					{
						var mpSumOfExternalInputs = getMeteringPoint((Guid)dataReader["SumOfExternalInputsMeteringPointID"]);
						mpList.Add(mpSumOfExternalInputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfInternalInputsMeteringPointID")))
					{
						var mpSumOfInternalInputs = getMeteringPoint((Guid)dataReader["SumOfInternalInputsMeteringPointID"]);
						mpList.Add(mpSumOfInternalInputs);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfDifferencesMeteringPointID")))
					{
						var mpSumOfDifferences = getMeteringPoint((Guid)dataReader["SumOfDifferencesMeteringPointID"]);
						mpList.Add(mpSumOfDifferences);
					}

					if (!dataReader.IsDBNull(dataReader.GetOrdinal("SumOfConsumptionsMeteringPointID")))
					{
						var mpSumOfConsumptions = getMeteringPoint((Guid)dataReader["SumOfConsumptionsMeteringPointID"]);
						mpList.Add(mpSumOfConsumptions);
					}
					break;
				// Any object type other than Location or DistributionPlan is rejected with
				// InvalidOperationException.
				default:
					throw new InvalidOperationException("Systemzählpunkte können nur für Standorte und Verteilungen abgerufen werden!");
			}
			return mpList.ToArray();
		}
		#endregion
		#region Base_Base
		#region Location
		/// <summary>
		/// Loads every location of the project that the current user may read with the Settings
		/// permission. Rows failing the check are skipped silently, so the collection can be empty
		/// even when the project has locations.
		/// </summary>
		private LocationCollection getLocations(Guid projectGuid, bool getChilds)
		{
			try
			{
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				initDatabase();
				using (var cmd = db.GetStoredProcCommand("project_Locations_GetAll"))
				{
					db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);

					var locations = new LocationCollection();
					using (var dataReader = ExecuteReader(db, cmd))
					{
						while (dataReader.Read())
						{
							Guid locationGuid = (Guid)dataReader["ID"];
							// The id is read before mapping so the permission check can run
							// without building the Location object.
							if (ReadSecuredLocation(projectGuid, locationGuid, Ve5.Web.Shared.Security.Permissions.Settings) == false) continue;
							var location = getLocation(dataReader, getChilds);
							locations.Add(location);
						}
					}
					return locations;
				}
			}
			catch (Exception)
			{
				// Rethrows without logging; logging is left to the callers.
				throw;
			}
		}
		/// <summary>
		/// Same load as the overload above, but each returned location is also added to the parent
		/// project. The collection and the project therefore hold the same instances.
		/// </summary>
		private LocationCollection getLocations(Project parent, bool getChilds)
		{
			var locations = getLocations(parent.Guid, getChilds);

			foreach (var item in locations)
			{
				parent.AddLocation(item);
			}
			return locations;
		}
		/// <summary>
		/// Maps the current row to a Location. ID, AddressID, ProjectID, Changed and Created must
		/// be non-NULL or the casts throw. Officer stays unset when UserName is NULL. With
		/// getChilds, the plans are attached to the location itself inside getDistributionPlans, so
		/// the return value is not needed here.
		/// </summary>
		private Location getLocation(IDataReader dataReader, bool getChilds)
		{
			var location = new Location();
			location.Guid = (Guid)dataReader["ID"];
			location.Name = dataReader["Name"].ToString();
			location.Address = symbolLibManager.GetAddress((Guid)dataReader["AddressID"]);
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("UserName")))
				location.Officer = getUser(dataReader["UserName"].ToString());
			location.ParentGuid = (Guid)dataReader["ProjectID"];
			location.DateChanged = (DateTime)dataReader["Changed"];
			location.DateCreated = (DateTime)dataReader["Created"];
			location.Culture = dataReader["Culture"].ToString();
			location.TimeZone = dataReader["TimeZone"].ToString();
			// The int cast needs the column typed as int; a bigint or NULL would throw.
			location.AssignedLicences = (int)dataReader["AssignedLicences"];
			if (getChilds) getDistributionPlans(location, getChilds);
			return location;
		}
		private Obveza.VisualEnergy4.Definitions.Security.User getUser(string userName)
		{
			return Obveza.VisualEnergy4.Definitions.Security.SecurityManager.GetUser(userName);
		}
		#endregion
		#region DistributionPlan
		/// <summary>
		/// Loads the plans of one location and adds each readable plan both to the location and to
		/// the returned collection. The permission check passes Guid.Empty as the project id, so
		/// only the location and plan ids identify the plan.
		/// </summary>
		private DistributionPlanCollection getDistributionPlans(Location location, bool getChilds)
		{
			try
			{
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				initDatabase();
				using (var cmd = db.GetStoredProcCommand("project_DistributionPlans_GetAll"))
				{
					db.AddInParameter(cmd, "LocationID", DbType.Guid, location.Guid);

					var distributionPlans = new DistributionPlanCollection();
					using (var dataReader = ExecuteReader(db, cmd))
					{
						while (dataReader.Read())
						{
							Guid distributionPlanGuid = (Guid)dataReader["ID"];
							if (ReadSecuredDistributionPlan(Guid.Empty, location.Guid, distributionPlanGuid, Ve5.Web.Shared.Security.Permissions.Settings) == false) continue;
							// The mapper is called with true, so every readable plan read here
							// also runs a distributing plant query, whatever getChilds was.
							var distributionPlan = getDistributionPlan(dataReader, true);
							location.AddDistributionPlan(distributionPlan);
							distributionPlans.Add(distributionPlan);
						}
					}
					return distributionPlans;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Maps one plan row and then makes further queries: system metering points, distributing
		/// plants and the user medium. The reader's current row must not be needed again after this
		/// returns.
		/// </summary>
		private DistributionPlan getDistributionPlan(IDataReader dataReader, bool getChilds)
		{
			var distributionPlan = new DistributionPlan();
			distributionPlan.Guid = (Guid)dataReader["ID"];
			distributionPlan.Name = dataReader["Name"].ToString();
			// Enum.Parse accepts either a member name or a numeric string. An unknown name throws
			// ArgumentException.
			distributionPlan.ObisGroupA = (Obveza.Utility.Obis.ObisGroupA)Enum.Parse(typeof(Obveza.Utility.Obis.ObisGroupA), dataReader["ObisGroupA"].ToString());
			distributionPlan.ParentGuid = (Guid)dataReader["LocationID"];
			distributionPlan.DateChanged = (DateTime)dataReader["Changed"];
			distributionPlan.DateCreated = (DateTime)dataReader["Created"];
			distributionPlan.UserMediumId = (Guid)dataReader["UserMediumID"];
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("CostCenterID")))
				distributionPlan.CostCenterId = (Guid)dataReader["CostCenterID"];
			distributionPlan.AssignedLicences = (int)dataReader["AssignedLicences"];
			// Only system metering points with the Calculation data source are kept. For each
			// type, FirstOrDefault picks the first match or null when there is none.
			var smps = GetSystemMeteringPointsOfDistributionPlan(distributionPlan.Guid).Where(x => x.DataSourceType == DataSourceType.Calculation).ToArray();
			distributionPlan.SumOfFeedings = smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfFeedings);
			distributionPlan.SumOfExternalFeedings = smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
			distributionPlan.SumOfInternalFeedings = smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
			distributionPlan.SumOfDifferences = smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfDifferences);
			distributionPlan.SumOfConsumptions = smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
			// Naming errors are swallowed so that one badly named metering point does not stop the
			// plan from loading. The null-conditional calls skip the types that were not found.
			try
			{
				distributionPlan.SumOfFeedings?.UpdateName(distributionPlan);
				distributionPlan.SumOfExternalFeedings?.UpdateName(distributionPlan);
				distributionPlan.SumOfInternalFeedings?.UpdateName(distributionPlan);
				distributionPlan.SumOfDifferences?.UpdateName(distributionPlan);
				distributionPlan.SumOfConsumptions?.UpdateName(distributionPlan);
			}
			catch { }
			if (getChilds) getDistributingPlants(distributionPlan.Guid, getChilds);
			// getUserMedium must return an object, or the next line throws NullReferenceException.
			// UpdateName above ran while Name still held the row's value.
			var um = getUserMedium(distributionPlan.UserMediumId);
			distributionPlan.Name = um.Name; //Zählervariante beherrscht die Benennung
			return distributionPlan;
		}
		#endregion
		#region DistributingPlant
		/// <summary>
		/// Loads the plants of one distribution plan. With getChilds, all paint object references
		/// are fetched once through GetPaintObjectReferences(true) and then filtered per plant in
		/// memory, which avoids one query per plant. Otherwise an empty sequence is passed on.
		/// </summary>
		private DistributingPlantCollection getDistributingPlants(Guid planGuid, bool getChilds)
		{
			try
			{
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				initDatabase();

				// The cast gives both branches of the conditional the same IEnumerable type.
				IEnumerable<PaintObjectReference> poRefs = getChilds ? (IEnumerable<PaintObjectReference>)GetPaintObjectReferences(true) : Array.Empty<PaintObjectReference>();

				using (var cmd = db.GetStoredProcCommand("project_DistributingPlants_GetByDistributionPlanID"))
				{
					var distributingPlants = new DistributingPlantCollection();
					db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, planGuid);

					using (var dataReader = ExecuteReader(db, cmd))
					{
						while (dataReader.Read())
						{
							var distributingPlant = getDistributingPlant(dataReader, getChilds, poRefs);
							distributingPlants.Add(distributingPlant);
						}
						return distributingPlants;
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Maps one plant row and attaches its paint object references and system metering points.
		/// Any failure is written to the log table and rethrown.
		/// </summary>
		private DistributingPlant getDistributingPlant(IDataReader dataReader, bool getChilds, IEnumerable<PaintObjectReference> poRefs)
		{
			try
			{
				var distributingPlant = new DistributingPlant();
				distributingPlant.Guid = (Guid)dataReader["ID"];
				distributingPlant.Name = dataReader["Name"].ToString();
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("UserName")))
					distributingPlant.Officer = getUser(dataReader["UserName"].ToString());
				distributingPlant.Manufacturer = dataReader["Manufacturer"].ToString();
				distributingPlant.Location = dataReader["Location"].ToString();
				// BackColorArgb holds a packed 32-bit ARGB value. For example, -16777216
				// (0xFF000000) gives opaque black.
				distributingPlant.Color = Color.FromArgb(Convert.ToInt32(dataReader["BackColorArgb"]));
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("Image")))
				{
					distributingPlant.ImageData = (byte[])dataReader["Image"];
				}
				distributingPlant.ParentGuid = (Guid)dataReader["DistributionPlanID"];
				if (getChilds)
				{
					var poRefCol = new PaintObjectReferenceCollection();
					// Keeps only the references whose DistributingPlantGuid matches this plant. A
					// plant with no references gets an empty collection, not null.
					poRefCol.AddRange(poRefs.Where(x => x.DistributingPlantGuid == distributingPlant.Guid));
					distributingPlant.PaintObjectReferences = poRefCol;
				}

				distributingPlant.ObisGroupA = (Obveza.Utility.Obis.ObisGroupA)Enum.Parse(typeof(Obveza.Utility.Obis.ObisGroupA), dataReader["ObisGroupA"].ToString());
				// Convert.ToByte throws OverflowException for values outside 0 to 255.
				distributingPlant.Row = Convert.ToByte(dataReader["Row"]);
				distributingPlant.Column = Convert.ToByte(dataReader["Column"]);
				distributingPlant.DateChanged = (DateTime)dataReader["Changed"];
				distributingPlant.DateCreated = (DateTime)dataReader["Created"];
				// A NULL ParentFolderID is stored as Guid.Empty.
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderID")))
				{
					distributingPlant.ParentFolderGuid = (Guid)dataReader["ParentFolderID"];
				}
				else
				{
					distributingPlant.ParentFolderGuid = Guid.Empty;
				}

				// Unlike the plan mapper, these points are not filtered by data source type.
				var smps = GetSystemMeteringPointsOfDistributingPlant(distributingPlant.Guid);

				distributingPlant.SumOfInputs 				= smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInputs);
				distributingPlant.SumOfExternalFeedings 	= smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
				distributingPlant.SumOfInternalFeedings 	= smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);
				distributingPlant.SumOfOutputs 				= smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs);
				distributingPlant.SumOfConsumptions 		= smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
				// Difference is assigned here, but UpdateName below runs only for the other five
				// points.
				distributingPlant.Difference 				= smps.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.Difference);
				try
				{
					distributingPlant.SumOfInputs?.UpdateName(distributingPlant);
					distributingPlant.SumOfExternalFeedings?.UpdateName(distributingPlant);
					distributingPlant.SumOfInternalFeedings?.UpdateName(distributingPlant);
					distributingPlant.SumOfOutputs?.UpdateName(distributingPlant);
					distributingPlant.SumOfConsumptions?.UpdateName(distributingPlant);
				}
				catch { }

				return distributingPlant;
			}
			catch (Exception ex)
			{
				// InsertLog records the error with UTC time, level 2 and id 99. A failure while
				// logging is swallowed so that the original exception is the one rethrown.
				try
				{
					InsertLog(Guid.Empty, ex.ToString(), DateTime.UtcNow, 2, 99, "Obveza.VisualEnergy4.Application.SqlLibrary");
				}
				catch { }

				throw;
			}
		}
		#endregion
		#region PaintObjectReference
		/// <summary>
		/// Queries the references of a single plant and maps each row with getPaintObjectReference.
		/// When the plant has none, an empty collection is returned.
		/// </summary>
		private PaintObjectReferenceCollection getPaintObjectReferences(Guid distributingPlantGuid, bool getChilds)
		{
			try
			{
				if (AppContext == null)
					throw new SecurityException(Resources.NoUserAuthenticated);
				initDatabase();
				using (var cmd = db.GetStoredProcCommand("project_PaintObjectReferences_GetByDistributingPlantID"))
				{
					db.AddInParameter(cmd, "DistributingPlantID", DbType.Guid, distributingPlantGuid);

					var references = new PaintObjectReferenceCollection();
					using (var dataReader = ExecuteReader(db, cmd))
					{
						while (dataReader.Read())
						{
							var reference = getPaintObjectReference(dataReader, getChilds);
							references.Add(reference);
						}
					}
					return references;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#endregion
	}
}
