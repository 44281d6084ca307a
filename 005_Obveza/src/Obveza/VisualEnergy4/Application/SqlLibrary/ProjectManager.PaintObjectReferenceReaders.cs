/*
 * Loads paint object references, their symbol references and the data hung on those from the
 * project database, mapping stored-procedure result rows onto objects created from the symbol
 * library. The public getters check AppContext, call initDatabase, run one procedure and pass the
 * first row to a private mapper. Mapping one row can run further queries for potentials, the
 * metering point, maintenance, default references and online data sources, so one load issues many
 * round trips. Loading symbol references and online data sources also writes back: the library
 * template is merged with the stored rows, and the merged result is stored again when the two
 * disagree.
 */
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.OnlineData;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	/// <summary>
	/// Project 管理类
	/// </summary>
	public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
	{
		#region PaintObjectReference
		
		/// <summary>
		/// 获取 PaintObjectReference
		/// </summary>
		/// <param name="dataReader"></param>
		/// <param name="getChilds">是否包含下级对象</param>
		/// <returns></returns>
		private PaintObjectReference getPaintObjectReference(IDataReader dataReader, bool getChilds)
		{
			try
			{
				// The reference is created from the library's paint object for the stored
				// PaintObjectID, so everything the row does not set keeps the template's value;
				// the row then overwrites identity, plant, ordinal and connection fields.
				PaintObjectReference paintObjectReference = symbolLibManager.GetPaintObject((Guid)dataReader["PaintObjectID"]).CreateReference();
				paintObjectReference.Guid = (Guid)dataReader["ID"];
				paintObjectReference.DistributingPlantGuid = (Guid)dataReader["DistributingPlantID"];
				// Enum.Parse takes the column's string form, so both a member name and a numeric
				// value parse; any other text throws ArgumentException, which reaches the caller.
				paintObjectReference.PotentialAssociation = (PotentialAssociation)Enum.Parse(typeof(PotentialAssociation), dataReader["PotentialAssociation"].ToString());
				paintObjectReference.FieldNumber = dataReader["FieldNumber"].ToString();
				// Going through the string form accepts any numeric column type; a DBNull column
				// becomes an empty string and fails the conversion.
				paintObjectReference.Ordinal = Convert.ToInt32(dataReader["Ordinal"].ToString());
				// Each non-null potential column costs a separate query through getPotential; a
				// null column leaves the template's potential in place.
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("PotentialA")))
				{
					paintObjectReference.PotentialA = getPotential((Guid)dataReader["PotentialA"]);
				}
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("PotentialB")))
				{
					paintObjectReference.PotentialB = getPotential((Guid)dataReader["PotentialB"]);
				}
				// A missing link is stored as Guid.Empty, so callers test LinkedItemGuid against
				// Guid.Empty rather than for null.
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("LinkedItem")))
				{
					paintObjectReference.LinkedItemGuid = (Guid)dataReader["LinkedItem"];
				}
				else
				{
					paintObjectReference.LinkedItemGuid = Guid.Empty;
				}
				// A null Name keeps whatever name the template reference came with.
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("Name")))
				{
					paintObjectReference.Name = dataReader["Name"].ToString();
				}
				paintObjectReference.ConnectorType = (ConnectorType)Enum.Parse(typeof(ConnectorType), dataReader["ConnectorType"].ToString());
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("MeteringPointID")))
                {
                    // The "as" cast yields null when the loaded metering point base is not a
                    // MeteringPoint.
                    paintObjectReference.MeteringPoint = GetMeteringPointBase((Guid)dataReader["MeteringPointID"], true) as MeteringPoint;
                }

                // Loading children can also write the reference back to the database.
                if (getChilds)
				{
					getSymbolReferencesOfPaintObjectReference(paintObjectReference);
				}

				return paintObjectReference;
			}
			catch (Exception ex)
			{
				// A bare throw rethrows with the original stack trace; the catch adds nothing
				// else.
				throw;
			}
		}
		/// <summary>
		/// 根据ID，获取 PaintObjectReference
		/// </summary>
		/// <param name="guid"></param>
		/// <param name="getChilds"></param>
		/// <returns></returns>
		public PaintObjectReference GetPaintObjectReference(Guid guid, bool getChilds)
		{
			try
			{
				// Without an authenticated context the call fails before any database access.
				if (this.AppContext == null)
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}

				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_PaintObjectReferences_Get"))
				{

					db.AddInParameter(dbCommandWrapper, "ID", DbType.Guid, guid);

					PaintObjectReference paintObjectReference = null;
					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						// Only the first row is read; with no row the method returns null.
						if (dr.Read())
						{
							paintObjectReference = getPaintObjectReference(dr, getChilds);
						}
					}

					return paintObjectReference;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		/// <summary>
		/// 根据 ID，获取SymbolReference
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public SymbolReference GetSymbolReference(Guid guid)
		{
			try
			{
				if (this.AppContext == null)
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}

				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_SymbolReferences_Get"))
				{

					db.AddInParameter(dbCommandWrapper, "ID", DbType.Guid, guid);

					SymbolReference symbolReference = null;
					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						// Returns null both when no row exists and when the row's symbol is
						// missing from the library.
						if (dr.Read())
						{
							symbolReference = getSymbolReference(dr);
						}
					}

					return symbolReference;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		/// <summary>
		/// 从 IDataReader 中构造 SymbolReference
		/// </summary>
		/// <param name="dataReader"></param>
		/// <returns></returns>
		private SymbolReference getSymbolReference(IDataReader dataReader)
		{
			try
			{
				// A stored SymbolID the library no longer knows makes the method return null
				// instead of throwing.
				Symbol symbol = symbolLibManager.GetSymbol((Guid)dataReader["SymbolID"]);
				if (symbol != null)
				{
					SymbolReference symbolReference = symbol.CreateReference();
					symbolReference.Guid = (Guid)dataReader["ID"];
					// Parent is set from the owning paint object reference's ID.
					symbolReference.Parent = (Guid)dataReader["PaintObjectReferenceID"];
					symbolReference.Bmk = dataReader["Bmk"].ToString();
					if (!dataReader.IsDBNull(dataReader.GetOrdinal("MaintenanceID")))
					{
						symbolReference.Maintenance = getMaintenance((Guid)dataReader["MaintenanceID"]);
					}

					// The Guid must be assigned first, because both loaders query by
					// symbolReference.Guid.
					getDefaultsOfSymbolReference(symbolReference);
					getOnlineDataSourcesOfSymbolReference(symbolReference);

					return symbolReference;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		/// <summary>
		/// 获取给定的 PaintObjectReference 包含的 SymbolReference
		/// </summary>
		/// <param name="paintObjectReference"></param>
		private void getSymbolReferencesOfPaintObjectReference(PaintObjectReference paintObjectReference)
		{
			try
			{
				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_SymbolReferences_GetByPaintObjectReferenceID"))
				{

					db.AddInParameter(dbCommandWrapper, "PaintObjectReferenceID", DbType.Guid, paintObjectReference.Guid);

					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{
						// Set when a stored symbol reference disagrees with the template, so the
						// merged paint object reference gets stored again after all rows are read.
						bool reload = false;

						while (dr.Read())
						{
							// Can be null when the symbol library has no symbol for the stored
							// SymbolID; such rows are skipped.
							SymbolReference s = getSymbolReference(dr);
							if (s == null)
							{
								continue;
							}
							// The cast needs the column to come back as a byte, which a tinyint
							// column gives. Positions 0 to 5 map to SymbolB through SymbolG and 6
							// to SymbolI; any other value is ignored.
							switch ((byte)dr["SymbolPosition"])
							{
								// When the template's SymbolB uses the same library symbol, the
								// stored reference replaces it. Otherwise the template symbol
								// stays and only takes the stored row's ID. Example: template
								// SymbolB with SymbolGuid X, stored row with SymbolGuid Y and ID
								// R: SymbolB keeps X, gets Guid R, and reload is set. The inner
								// break leaves the switch. Assigning s changes only the local
								// variable.
								case 0:
									if (paintObjectReference.SymbolB != null)
									{
										if (paintObjectReference.SymbolB.SymbolGuid.Equals(s.SymbolGuid))
										{
											paintObjectReference.SymbolB = s;
											break;
										}
									}
									if (paintObjectReference.SymbolB != null)
									{
										paintObjectReference.SymbolB.Guid = s.Guid;
									}
									s = paintObjectReference.SymbolB;
									reload = true;
									break;
								// Same matching as position 0, applied to SymbolC.
								case 1:
									if (paintObjectReference.SymbolC != null)
									{
										if (paintObjectReference.SymbolC.SymbolGuid.Equals(s.SymbolGuid))
										{
											paintObjectReference.SymbolC = s;
											break;
										}
									}
									if (paintObjectReference.SymbolC != null)
									{
										paintObjectReference.SymbolC.Guid = s.Guid;
									}
									s = paintObjectReference.SymbolC;
									reload = true;
									break;
								// Same matching as position 0, applied to SymbolD.
								case 2:
									if (paintObjectReference.SymbolD != null)
									{
										if (paintObjectReference.SymbolD.SymbolGuid.Equals(s.SymbolGuid))
										{
											paintObjectReference.SymbolD = s;
											break;
										}
									}
									if (paintObjectReference.SymbolD != null)
									{
										paintObjectReference.SymbolD.Guid = s.Guid;
									}
									s = paintObjectReference.SymbolD;
									reload = true;
									break;
								// Same matching as position 0, applied to SymbolE, but a mismatch
								// at this position does not set reload.
								case 3:
									if (paintObjectReference.SymbolE != null)
									{
										if (paintObjectReference.SymbolE.SymbolGuid.Equals(s.SymbolGuid))
										{
											paintObjectReference.SymbolE = s;
											break;
										}
									}
									if (paintObjectReference.SymbolE != null)
									{
										paintObjectReference.SymbolE.Guid = s.Guid;
									}
									s = paintObjectReference.SymbolE;
									break;
								// Same matching as position 0, applied to SymbolF.
								case 4:
									if (paintObjectReference.SymbolF != null)
									{
										if (paintObjectReference.SymbolF.SymbolGuid.Equals(s.SymbolGuid))
										{
											paintObjectReference.SymbolF = s;
											break;
										}
									}
									if (paintObjectReference.SymbolF != null)
									{
										paintObjectReference.SymbolF.Guid = s.Guid;
									}
									s = paintObjectReference.SymbolF;
									reload = true;
									break;
								// Same matching as position 0, applied to SymbolG.
								case 5:
									if (paintObjectReference.SymbolG != null)
									{
										if (paintObjectReference.SymbolG.SymbolGuid.Equals(s.SymbolGuid))
										{
											paintObjectReference.SymbolG = s;
											break;
										}
									}
									if (paintObjectReference.SymbolG != null)
									{
										paintObjectReference.SymbolG.Guid = s.Guid;
									}
									s = paintObjectReference.SymbolG;
									reload = true;
									break;
								// Position 6 takes the stored reference as it is, with no
								// comparison against the template.
								case 6:
									paintObjectReference.SymbolI = s;
									break;
							}
						}

						// The store needs the parent's Guid, taken from GetInfo. When no info is
						// found, nothing is written and the merge stays in memory only.
						if (reload)
						{
							ObjectInfo info = GetInfo(ObjectType.PaintObjectReference, paintObjectReference.Guid);
							if (info != null)
							{
								storePaintObjectReference(paintObjectReference, info.ParentGuid, true);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private void getOnlineDataSourcesOfSymbolReference(SymbolReference symbolReference)
		{
			try
			{
				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_OnlineDataSources_GetBySymbolReferenceID"))
				{

					db.AddInParameter(dbCommandWrapper, "SymbolReferenceID", DbType.Guid, symbolReference.Guid);

					// Stored sources are collected first, so the deletes and updates below run
					// only after the reader is disposed.
					OnlineDataSourceCollection list = new OnlineDataSourceCollection();

					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						while (dr.Read())
						{
							OnlineDataSource item = readOnlineDataSource(dr);
							if (item != null)
							{
								list.Add(item);
							}
						}
					}

					// Sources are matched on TargetID. A stored source whose target is also in the
					// template replaces the template entry. A stored source with no matching
					// template entry is deleted from the database.
					foreach (OnlineDataSource onlineDataSource in list)
					{
						OnlineDataSource founded = symbolReference.OnlineDataSources.FirstOrDefault(ds => ds.TargetID.Equals(onlineDataSource.TargetID));
						if (founded != null)
						{
							symbolReference.OnlineDataSources.Remove(founded);
							symbolReference.OnlineDataSources.Add(onlineDataSource);
						}
						else
						{
							DeleteOnlineDataSource(onlineDataSource.Guid);
						}
					}
					// Template sources that were never stored still have Guid.Empty; each one gets
					// a new Guid and is written, so the next load finds it as a stored row.
					foreach (OnlineDataSource onlineDataSource in symbolReference.OnlineDataSources)
					{
						if (onlineDataSource.Guid.Equals(Guid.Empty))
						{
							{
								onlineDataSource.Guid = Guid.NewGuid();
								UpdateOnlineDataSource(onlineDataSource);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private OnlineDataSource readOnlineDataSource(IDataReader dataReader)
		{
			Guid id = (Guid)dataReader["ID"];
			Guid symbolReferenceID = (Guid)dataReader["SymbolReferenceID"];
			Guid targetId = (Guid)dataReader["TargetID"];
			ObjectType targetType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["TargetType"].ToString());
			short paintObjectOrdinal = 0;
			byte symbolPosition = 0;
			// The ordinal and position columns are optional; when the reader lacks them, both stay
			// 0.
			if (dataReader.HasColumn("POR.Ordinal"))
				paintObjectOrdinal = (short)dataReader["POR.Ordinal"];
			if (dataReader.HasColumn("SR.Position"))
				symbolPosition = (byte)dataReader["SR.Position"];
			// Property1 picks the subtype, and Property2 to Property4 mean different things for
			// each subtype.
			switch (dataReader["Property1"].ToString())
			{
				case "Database":
					DatabaseOnlineDataSource dodsTmp = new DatabaseOnlineDataSource();
					dodsTmp.TargetType = targetType;
					dodsTmp.Guid = id;
					dodsTmp.SymbolReferenceID = symbolReferenceID;
					dodsTmp.TargetID = targetId;
					dodsTmp.ConnectionString = dataReader["Property2"].ToString();
					// Property3 must hold an integer in text form, or int.Parse throws.
					dodsTmp.CommandType = int.Parse(dataReader["Property3"].ToString());
					dodsTmp.CommandText = dataReader["Property4"].ToString();
					dodsTmp.PaintObjectOrdinal = paintObjectOrdinal;
					dodsTmp.SymbolPosition = symbolPosition;
					return dodsTmp;
				case "EbusMaster":
					EbusMasterOnlineDataSource dodsTmp1 = new EbusMasterOnlineDataSource();
					dodsTmp1.TargetType = targetType;
					dodsTmp1.Guid = id;
					dodsTmp1.SymbolReferenceID = symbolReferenceID;
					dodsTmp1.TargetID = targetId;
					dodsTmp1.ItemID = dataReader["Property4"].ToString();
					// Null server and registration IDs both become Guid.Empty.
					if (dataReader.IsDBNull(dataReader.GetOrdinal("RegisteredServerID")))
					{
						dodsTmp1.RegisteredServerGuid = Guid.Empty;
					}
					else
					{
						dodsTmp1.RegisteredServerGuid = (Guid)dataReader["RegisteredServerID"];
					}

					dodsTmp1.PaintObjectOrdinal = paintObjectOrdinal;
					dodsTmp1.SymbolPosition = symbolPosition;
					if (dataReader.IsDBNull(dataReader.GetOrdinal("RegistrationID")))
					{
						dodsTmp1.RegistrationGuid = Guid.Empty;
					}
					else
					{
						dodsTmp1.RegistrationGuid = (Guid)dataReader["RegistrationID"];
					}
					return dodsTmp1;
				// Any other Property1 value yields null, and the caller skips that row.
				default:
					return null;
			}
		}

		private void getDefaultsOfSymbolReference(SymbolReference symbolReference)
		{
			try
			{
				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_ObjectData_GetBySymbolReferenceID"))
				{

					db.AddInParameter(dbCommandWrapper, "SymbolReferenceID", DbType.Guid, symbolReference.Guid);

					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{
						// Clearing first makes the stored rows fully replace whatever default
						// references the template carried.
						symbolReference.DefaultReferences.Clear();

						while (dr.Read())
						{
							// Rows without an ObjectDataDefaultID are skipped. A Guid.Empty value
							// or a default missing from the library adds nothing. Each added
							// reference takes the row's ID as its Guid.
							if (!dr.IsDBNull(dr.GetOrdinal("ObjectDataDefaultID")))
							{
								Guid objectdataDefaultId = Guid.Empty;
								if (!dr.IsDBNull(dr.GetOrdinal("ObjectDataDefaultID")))
								{
									objectdataDefaultId = (Guid)dr["ObjectDataDefaultID"];
								}
								Default defaultTmp;
								if (!Guid.Empty.Equals(objectdataDefaultId))
								{
									defaultTmp = symbolLibManager.GetDefault(objectdataDefaultId);
									if (defaultTmp != null)
									{
										DefaultReference defaultReference = defaultTmp.CreateReference();
										defaultReference.Guid = (Guid)dr["ID"];
										symbolReference.DefaultReferences.Add(defaultReference);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		

		#endregion

		#region Maintenance
		/// <summary>
		/// 获取 Maintenance
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		private Maintenance getMaintenance(Guid guid)
		{
			try
			{
				if (this.AppContext == null)
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}

				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_Maintenances_Get"))
				{

					db.AddInParameter(dbCommandWrapper, "ID", DbType.Guid, guid);

					Maintenance maintenance = null;
					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						// With no row the method returns null, and the symbol reference keeps the
						// template's maintenance.
						if (dr.Read())
						{
							maintenance = new Maintenance();
							maintenance.Guid = (Guid)dr["ID"];
							maintenance.Name = dr["Name"].ToString();
							// The type is parsed from the column's string form; unknown text
							// throws.
							maintenance.MaintenanceType = (MaintenanceType)Enum.Parse(typeof(MaintenanceType), dr["MaintenanceType"].ToString());
							maintenance.StateDataPoint = dr["StateDataPoint"].ToString();
							maintenance.TriggerPeriod = dr["TriggerPeriod"].ToString();
						}
					}

					return maintenance;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#endregion

		#region Base

		/// <summary>
		/// 获取 PaintSheet 集合
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		private PaintSheetCollection getPaintSheets(IObject parent)
		{
			// The query is keyed by the parent's Guid as DistributingPlantID. Only the ID comes
			// from each row; every sheet gets type CircuitDiagram and a scale factor of 1.0.
			try
			{
				if (this.AppContext == null)
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}

				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_PaintSheets_GetAll"))
				{

					db.AddInParameter(dbCommandWrapper, "DistributingPlantID", DbType.Guid, parent.Guid);

					PaintSheetCollection list = new PaintSheetCollection();
					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						while (dr.Read())
						{
							PaintSheet paintSheet = new PaintSheet();
							paintSheet.Guid = (Guid)dr["ID"];
							paintSheet.PaintSheetType = PaintSheetType.CircuitDiagram;
							paintSheet.ScaleFactor = 1.0M;
							list.Add(paintSheet);
						}
					}
					return list;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#endregion

		#region Balance

		/// <summary>
		/// The query is keyed by the parent's Guid as BalanceID. Only ID and Name are read, and
		/// Data is left null on every timetable.
		/// </summary>
		private TimetableCollection getTimetables(IObject parent)
		{
			try
			{
				if (this.AppContext == null)
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}

				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_Timetables_GetAll"))
				{

					db.AddInParameter(dbCommandWrapper, "BalanceID", DbType.Guid, parent.Guid);

					TimetableCollection list = new TimetableCollection();

					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						while (dr.Read())
						{
							Timetable t = new Timetable();
							t.Guid = (Guid)dr["ID"];
							t.Name = dr["Name"].ToString();
							t.Data = null;
							list.Add(t);
						}
					}

					return list;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}



		#endregion

		#region Potential


		/// <summary>
		/// Unlike the other getters, this one returns a new Potential with default values when no
		/// row exists, so callers never get null.
		/// </summary>
		private Potential getPotential(Guid guid)
		{
			try
			{
				if (this.AppContext == null)
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}

				initDatabase();

				using (DbCommand dbCommandWrapper = db.GetStoredProcCommand("project_Potentials_Get"))
				{

					db.AddInParameter(dbCommandWrapper, "ID", DbType.Guid, guid);

					Potential potential = new Potential();
					using (IDataReader dr = ExecuteReader(db, dbCommandWrapper))
					{

						if (dr.Read())
						{
							// These direct casts need exact column types: int for colours, double
							// (SQL float) for opacity and width, decimal for the value; any other
							// type throws InvalidCastException.
							potential.FillColorArgb = (int)dr["FillColorArgb"];
							potential.FillOpacity = (double)dr["FillOpacity"];
							potential.Guid = (Guid)dr["ID"];
							potential.Name = dr["Name"].ToString();
							potential.PotentialValue = (decimal)dr["PotentialValue"];
							potential.StrokeColorArgb = (int)dr["StrokeColorArgb"];
							potential.StrokeOpacity = (double)dr["StrokeOpacity"];
							potential.StrokeWidth = (double)dr["StrokeWidth"];
						}
					}
					return potential;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#endregion

	}
}
