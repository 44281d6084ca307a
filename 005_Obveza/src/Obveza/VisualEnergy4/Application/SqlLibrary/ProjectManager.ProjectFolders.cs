/*
 * Reads and writes project folders, project folder items, and rule rows tied to user mediums,
 * turning data reader rows into objects. Most public methods check AppContext, call initDatabase
 * so the shared db field is ready, build an SQL text or stored procedure command, and hand each
 * row to a private static reader helper. Failures are logged under ProjectManagerException and
 * rethrown. A nested call that fails can therefore log the same exception more than once.
 * GetProjectFolderPath climbs the parent chain through GetProjectFolder.
 * UpdateProjectObisOfUserMediumRule first looks up a rule by code and medium to choose between an
 * UPDATE and an INSERT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;

using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
	{
		#region project_FolderItems
		/// <summary>
		/// Returns the folder item whose ID matches guid, mapped into T, or null when no row
		/// matches. A missing AppContext raises a SecurityException, which the outer catch logs
		/// before letting it propagate.
		/// </summary>
		private T getGenericProjectFolderItem<T>(Guid guid, bool loadContent) where T : ProjectFolderItems
		{
			try
			{
				if (AppContext != null)
				{
					// db is only usable after initDatabase has run, so this must come before the
					// command is built.
					initDatabase();
					using (DbCommand selectCommand = db.GetSqlStringCommand("SELECT * FROM [project_FolderItems] WHERE [ID] =@Guid"))
					{
						// The parameter name "Guid" must match the @Guid placeholder in the SQL
						// text, or the query fails at execution.
						db.AddInParameter(selectCommand, "Guid", DbType.Guid, guid);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							// Only the first row is mapped; any further rows with the same ID
							// would be ignored.
							if (dataReader.Read())
							{
								try
								{
									return readGenericProjectFolderItem<T>(dataReader, loadContent);
								}
								catch (Exception)
								{
									throw;
								}
							}
						};
						// Reached when the reader has no row; callers must handle the null result.
						return null;
					};
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		/// <summary>
		/// Maps every row of a command supplied by the caller, who keeps ownership of the command
		/// and its disposal. An empty result gives an empty array, not null. If any row fails to
		/// map, the whole read is aborted, logged and rethrown, and no partial array is returned.
		/// </summary>
		private static T[] readGenericProjectFolderItems<T>(Database db, DbCommand selectCommand, bool loadData) where T : ProjectFolderItems
		{
			try
			{
				var itemsList = new List<T>();
				using (IDataReader dataReader = ExecuteReader(db, selectCommand))
				{
					while (dataReader.Read())
					{
						try
						{
							var item = readGenericProjectFolderItem<T>(dataReader, loadData);
							itemsList.Add(item);
						}
						catch (Exception)
						{
							throw;
						}
					}
				}
				return itemsList.ToArray();
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		private static T readGenericProjectFolderItem<T>(IDataReader dataReader, bool loadData) where T : ProjectFolderItems
		{
			// Activator.CreateInstance needs T to have a public parameterless constructor,
			// otherwise it throws MissingMethodException.
			var newItem = Activator.CreateInstance<T>();
			// Direct casts such as this one throw InvalidCastException when the column holds
			// DBNull. ToString on DBNull yields an empty string, so text columns like Name never
			// come back null.
			newItem.Id = (Guid)dataReader["ID"];
			newItem.Name = dataReader["Name"].ToString();
			newItem.FileName = dataReader["FileName"].ToString();

			newItem.Description = dataReader["Description"].ToString();
			// With loadData true and Data NULL in the row, Data is left at whatever the new
			// instance already holds.
			if (loadData == true)
			{
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("Data")))
				{
					try
					{
						// A failed cast here is logged with only the message under the Database
						// category and then swallowed, so the item is still returned without its
						// data.
						newItem.Data = (byte[])dataReader["Data"];
					}
					catch (Exception exc)
					{
						Log.LogEntry((int)LogEntries.ProjectManagerException, exc.Message, LogCategories.Database, System.Diagnostics.TraceEventType.Error);
					}
				}
			}
			else
			{
				// When content is not requested, Data becomes an empty array rather than null, so
				// callers can read Length without a null check.
				newItem.Data = new List<byte>().ToArray();
			}

			// Owner is left unset on DBNull, unlike the text columns read with ToString, which
			// become empty strings.
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("Owner")))
			{
				newItem.Owner = dataReader["Owner"].ToString();
			}
			newItem.Created = (DateTime)dataReader["Created"];
			newItem.Changed = (DateTime)dataReader["Changed"];
			newItem.ChangedBy = dataReader["ChangedBy"].ToString();
			newItem.ContentType = dataReader["ContentType"].ToString();
			newItem.Text = dataReader["Text"].ToString();
			// Unboxing needs the exact type, so the Size column must arrive as a 64-bit integer; a
			// 32-bit value would throw InvalidCastException.
			newItem.Size = (Int64)dataReader["Size"];
			newItem.ProjectId = (Guid)dataReader["ProjectID"];
			// The column check lets result sets without ParentFolderID still be read;
			// ParentFolderId is then left unset.
			if (dataReader.HasColumn("ParentFolderID"))
			{
				if (!dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderID")))
				{
					newItem.ParentFolderId = (Guid)dataReader["ParentFolderID"];
				}
			}
			// GetOrdinal throws when a column is absent, so unlike ParentFolderID, PreviewImage
			// must be present in every result set passed here.
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("PreviewImage")))
			{
				newItem.PreviewImage = (byte[])dataReader["PreviewImage"];
			}


			return newItem;
		}

		#endregion

		#region public ProjectFolders GetProjectFolder(Guid id)
		/// <summary>
		/// Unlike its neighbours, this method does not check AppContext. It returns null when the
		/// stored procedure yields no row.
		/// </summary>
		public ProjectFolders GetProjectFolder(Guid id, bool loadChilds)
		{
			try
			{
				initDatabase();

				using (DbCommand selectCommand = db.GetStoredProcCommand("project_Folders_Get"))
				{
					db.AddInParameter(selectCommand, "ID", DbType.Guid, id);
					using (IDataReader dataReader = ExecuteReader(db, selectCommand))
					{
						if (dataReader.Read())
						{
							try
							{
								var folder = readGenericProjectFolder<ProjectFolders>(dataReader);
								if (folder != null && loadChilds)
								{
									// Only direct children are attached; GetProjectFolderChilds
									// does not fill ChildFolders on the folders it returns.
									folder.ChildFolders = GetProjectFolderChilds(folder.Id);

								}
								return folder;
							}
							catch (Exception)
							{
								throw;
							}
						}
					};
					return null;
				};
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public ProjectFolders GetAllProjectFolders(Guid projectID)

		/// <summary>
		/// Returns every folder of the project as a flat array, with ChildFolders not filled, or an
		/// empty array when the project has none.
		/// </summary>
		public ProjectFolders[] GetAllProjectFolders(Guid projectID)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					var foldersList = new List<ProjectFolders>();
					using (DbCommand selectCommand = db.GetSqlStringCommand("SELECT * FROM [project_Folders] WHERE [ProjectID] =@Guid"))
					{
						db.AddInParameter(selectCommand, "Guid", DbType.Guid, projectID);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							while (dataReader.Read())
							{
								try
								{
									var item = readGenericProjectFolder<ProjectFolders>(dataReader);
									foldersList.Add(item);
								}
								catch (Exception)
								{
									throw;
								}
							}
							return foldersList.ToArray(); ;
						}
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public string GetProjectFolderPath(ProjectFolders projectFolders)
		/// <remarks>
		/// 2017-12-18: Now, the folder path is returned by using '/' instead of '\'.
		/// </remarks>
		public String GetProjectFolderPath(ProjectFolders projectFolders)
		{
			try
			{
				// The path is built by prefixing each ancestor's path, one database query per
				// level. For example, "Reports" whose parent "2019" has a root parent "Site" gives
				// "Site/2019/Reports". If a parent row is missing, GetProjectFolder returns null,
				// and the recursive call throws NullReferenceException on Name, which every level
				// logs and rethrows.
				string folder = projectFolders.Name;
				if (projectFolders.ParentFolderId.HasValue)
				{
					// Guid.Empty is treated the same as no parent, so that folder counts as a root
					// and ends the recursion.
					if (projectFolders.ParentFolderId.Value != Guid.Empty)
					{
						// loadChilds is false because only the name and parent ID are needed to
						// build the path.
						var parentFolder = GetProjectFolder(projectFolders.ParentFolderId.Value, false);
						folder = GetProjectFolderPath(parentFolder) + "/" + folder;
					}
				}
				return folder;
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		public String GetProjectFolderNameById(System.Guid folderid)
		{
			// GetProjectFolder returns null for an unknown ID, so the next line throws
			// NullReferenceException, which is not logged here.
			ProjectFolders folder = GetProjectFolder(folderid, false);
			return folder.Name;
		}
		#endregion

		#region public ProjectFolders[] GetProjectFolderChilds(Guid parentFolderId)
		/// <summary>
		/// Returns the direct children of parentFolderId as a List, or an empty collection when
		/// there are none. The children's own ChildFolders are not loaded.
		/// </summary>
		public ICollection<ProjectFolders> GetProjectFolderChilds(Guid parentFolderId)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					var foldersList = new List<ProjectFolders>();
					using (DbCommand selectCommand = db.GetStoredProcCommand("project_Folders_GetChilds"))
					{
						db.AddInParameter(selectCommand, "ParentFolderGuid", DbType.Guid, parentFolderId);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							while (dataReader.Read())
							{
								try
								{
									foldersList.Add(readGenericProjectFolder<ProjectFolders>(dataReader));
								}
								catch (Exception)
								{
									throw;
								}
							}
						}
						return foldersList;
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public void UpdateProjectFolder(ProjectFolders folder)
		/// <summary>
		/// Returns true on success; any failure is thrown after logging, so false is never
		/// returned.
		/// </summary>
		public bool UpdateProjectFolder(ProjectFolders folder)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand selectCommand = db.GetStoredProcCommand("project_Folders_Update"))
					{
						db.AddInParameter(selectCommand, "ID", DbType.Guid, folder.Id);
						db.AddInParameter(selectCommand, "Name", DbType.String, folder.Name);
						// ParentFolderId is nullable and is passed through as is for root folders.
						db.AddInParameter(selectCommand, "ParentFolderID", DbType.Guid, folder.ParentFolderId);
						db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, folder.ProjectId);
						db.AddInParameter(selectCommand, "ReadRule", DbType.String, folder.ReadRule);
						db.AddInParameter(selectCommand, "EditRule", DbType.String, folder.EditRule);
						db.AddInParameter(selectCommand, "DeleteRule", DbType.String, folder.DeleteRule);
						// ChangedBy is always written as "System", whatever the current user is.
						db.AddInParameter(selectCommand, "ChangedBy", DbType.String, "System");
						ExecuteNonQuery(db, selectCommand);
					}
					return true;
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// A missing or NULL ParentFolderID becomes null, which GetProjectFolderPath treats as a
		/// root. A mapping error is logged here, and the calling public method usually logs it a
		/// second time.
		/// </summary>
		private static T readGenericProjectFolder<T>(IDataReader dataReader) where T : ProjectFolders
		{
			try
			{
				T folder = Activator.CreateInstance<T>();
				folder.Id = (Guid)dataReader["ID"];
				folder.Name = dataReader["Name"].ToString();
				if (dataReader.HasColumn("ParentFolderID") && !dataReader.IsDBNull(dataReader.GetOrdinal("ParentFolderID")))
				{
					folder.ParentFolderId = (Guid)dataReader["ParentFolderID"];
				}
				else
				{
					folder.ParentFolderId = null;
				}

				// ID, ProjectID, Created and Changed are cast directly, so NULL values in these
				// columns throw.
				folder.ProjectId = (Guid)dataReader["ProjectID"];
				folder.ReadRule = dataReader["ReadRule"].ToString();
				folder.EditRule = dataReader["EditRule"].ToString();
				folder.DeleteRule = dataReader["DeleteRule"].ToString();
				folder.Created = (DateTime)dataReader["Created"];
				folder.Changed = (DateTime)dataReader["Changed"];
				folder.ChangedBy = dataReader["ChangedBy"].ToString();
				return folder;
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		#region public ProjectObisOfUserMediumRules GetProjectObisOfUserMediumRules(Guid ruleId)
		/// <summary>
		/// Looks up a single rule by its own ID and returns null when none exists.
		/// </summary>
		public ProjectObisOfUserMediumRules GetProjectObisOfUserMediumRule(Guid ruleId)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand selectCommand = db.GetSqlStringCommand("SELECT * FROM [project_ObisOfUserMediumRules] WHERE [ID] =@Guid"))
					{
						db.AddInParameter(selectCommand, "Guid", DbType.Guid, ruleId);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							if (dataReader.Read())
							{
								try
								{
									return readProjectObisOfUserMediumRule(dataReader);
								}
								catch (Exception)
								{
									throw;
								}
							}
						};
						return null;
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public ProjectObisOfUserMediumRules[] GetProjectObisOfUserMediumRules(Guid projectId, Guid mediumId)
		/// <summary>
		/// The join limits results to rules of the given medium that also belongs to the given
		/// project. A medium from another project yields an empty array.
		/// </summary>
		public ProjectObisOfUserMediumRules[] GetProjectObisOfUserMediumRules(Guid projectId, Guid mediumId)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					var itemsList = new List<ProjectObisOfUserMediumRules>();
					// SELECT * over the join returns columns from both tables. Reading by name
					// therefore depends on the rule table being listed first, so that a shared
					// name such as the ID resolves to the rule's column.
					using (DbCommand selectCommand = db.GetSqlStringCommand("SELECT * FROM [project_ObisOfUserMediumRules] obisRule INNER JOIN [project_UserMediums] medium ON obisRule.UserMediumId = medium.Id   Where medium.ProjectID = @ProjectId And medium.Id = @MediumId"))
					{
						db.AddInParameter(selectCommand, "ProjectId", DbType.Guid, projectId);
						db.AddInParameter(selectCommand, "MediumId", DbType.Guid, mediumId);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							while (dataReader.Read())
							{
								try
								{
									var item = readProjectObisOfUserMediumRule(dataReader);
									itemsList.Add(item);
								}
								catch (Exception)
								{
									throw;
								}
							}
							return itemsList.ToArray();
						}
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public ProjectObisOfUserMediumRules[] GetProjectObisOfUserMediumRules(ObisGroupA obisGroupA, Guid projectId)
		/// <summary>
		/// Returns the rules of every medium in the project whose ObisGroupA matches, gathered into
		/// one array.
		/// </summary>
		public ProjectObisOfUserMediumRules[] GetProjectObisOfUserMediumRules(ObisGroupA obisGroupA, Guid projectId)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					var itemsList = new List<ProjectObisOfUserMediumRules>();
					using (DbCommand selectCommand = db.GetSqlStringCommand("SELECT * FROM [project_ObisOfUserMediumRules] obisRule INNER JOIN [project_UserMediums] medium ON obisRule.UserMediumId = medium.Id   Where medium.ObisGroupA = @ObisGroupA And medium.ProjectID = @ProjectId"))
					{
						// The enum value is sent as a 16-bit integer, so it is compared
						// numerically with the medium's ObisGroupA column.
						db.AddInParameter(selectCommand, "ObisGroupA", DbType.Int16, obisGroupA);
						db.AddInParameter(selectCommand, "ProjectId", DbType.Guid, projectId);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							while (dataReader.Read())
							{
								try
								{
									var item = readProjectObisOfUserMediumRule(dataReader);
									itemsList.Add(item);
								}
								catch (Exception)
								{
									throw;
								}
							}
							return itemsList.ToArray();
						}
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public ProjectObisOfUserMediumRules GetProjectObisOfUserMediumRules(string obisCode, Guid userMediumId)
		/// <param name="obisCode">Full qualified string representation of the obis code. Zero items are not allowed.</param>
		public ProjectObisOfUserMediumRules GetProjectObisOfUserMediumRules(string obisCode, Guid userMediumId)
		{
			// Finds the rule for one code on one medium and returns the first match or null.
			// UpdateProjectObisOfUserMediumRule relies on this to choose between update and
			// insert.
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand selectCommand = db.GetSqlStringCommand("SELECT * FROM [project_ObisOfUserMediumRules] Where obisCode = @ObisCode And UserMediumId = @UserMediumId"))
					{
						db.AddInParameter(selectCommand, "ObisCode", DbType.String, obisCode);
						db.AddInParameter(selectCommand, "UserMediumId", DbType.Guid, userMediumId);
						using (IDataReader dataReader = ExecuteReader(db, selectCommand))
						{
							if (dataReader.Read())
							{
								try
								{
									return readProjectObisOfUserMediumRule(dataReader);
								}
								catch (Exception)
								{
									throw;
								}
							}
						};
						return null;
					}
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region private ProjectObisOfUserMediumRules readProjectObisOfUserMediumRule(IDataReader dataReader)
		/// <summary>
		/// Fields are cast directly, so the three assignment columns must be non-null bits and
		/// Ordinal must unbox as a 32-bit int. Otherwise InvalidCastException is logged and
		/// rethrown.
		/// </summary>
		private static ProjectObisOfUserMediumRules readProjectObisOfUserMediumRule(IDataReader dataReader)
		{
			try
			{
				var newItem = new ProjectObisOfUserMediumRules
				{
					Id = (Guid)dataReader["ID"],
					UserMediumId = (Guid)dataReader["UserMediumId"],
					ObisCode = dataReader["ObisCode"].ToString(),
					CostCenterAssignment = (bool)dataReader["CostCenterAssignment"],
					EnergyBenefitAssignment = (bool)dataReader["EnergyBenefitAssignment"],
					StructuralDataCalculationAssignment = (bool)dataReader["StructuralDataCalculationAssignment"],
					Ordinal = (int)dataReader["Ordinal"]
				};
				return newItem;
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region public bool UpdateProjectObisOfUserMediumRule(ProjectObisOfUserMediumRules obisRule)
		/// <summary>
		/// Acts as an upsert keyed by ObisCode and UserMediumId, not by obisRule.Id.
		/// </summary>
		public bool UpdateProjectObisOfUserMediumRule(ProjectObisOfUserMediumRules obisRule)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					// The lookup by code and medium decides the branch. For example, a rule with
					// code X on medium M that already exists with ID A updates row A, even if
					// obisRule.Id differs.
					ProjectObisOfUserMediumRules existingRule = GetProjectObisOfUserMediumRules(obisRule.ObisCode, obisRule.UserMediumId);
					if (existingRule != null)
					{
						using (DbCommand selectCommand = db.GetSqlStringCommand("UPDATE [dbo].[project_ObisOfUserMediumRules] SET CostCenterAssignment = @ccAssignment, EnergyBenefitAssignment = @ebAssignment, StructuralDataCalculationAssignment = @structuralAssignment, Ordinal = @ordinal Where ID = @obisRuleId"))
						{
							// The stored row keeps its own ID; obisRule.Id is not used for the
							// update.
							db.AddInParameter(selectCommand, "obisRuleId", DbType.Guid, existingRule.Id);
							db.AddInParameter(selectCommand, "ccAssignment", DbType.Boolean, obisRule.CostCenterAssignment);
							db.AddInParameter(selectCommand, "ebAssignment", DbType.Boolean, obisRule.EnergyBenefitAssignment);
							db.AddInParameter(selectCommand, "structuralAssignment", DbType.Boolean, obisRule.StructuralDataCalculationAssignment);
							// Ordinal is written as a 16-bit parameter, although reads cast it
							// back as a 32-bit int.
							db.AddInParameter(selectCommand, "ordinal", DbType.Int16, obisRule.Ordinal);
							ExecuteNonQuery(db, selectCommand);
						}
					}
					else
					{
						using (DbCommand selectCommand = db.GetSqlStringCommand("INSERT INTO [dbo].[project_ObisOfUserMediumRules] (ID, UserMediumId, ObisCode, CostCenterAssignment, EnergyBenefitAssignment, StructuralDataCalculationAssignment, Ordinal) VALUES (@obisRuleId, @userMediumId, @obisCode, @ccAssignment, @ebAssignment, @structuralAssignment, @ordinal)"))
						{
							// A fresh Guid is generated, so the inserted row's ID differs from
							// obisRule.Id, and the caller's object is not updated with it.
							db.AddInParameter(selectCommand, "obisRuleId", DbType.Guid, Guid.NewGuid());
							db.AddInParameter(selectCommand, "userMediumId", DbType.Guid, obisRule.UserMediumId);
							db.AddInParameter(selectCommand, "obisCode", DbType.String, obisRule.ObisCode);
							db.AddInParameter(selectCommand, "ccAssignment", DbType.Boolean, obisRule.CostCenterAssignment);
							db.AddInParameter(selectCommand, "ebAssignment", DbType.Boolean, obisRule.EnergyBenefitAssignment);
							db.AddInParameter(selectCommand, "structuralAssignment", DbType.Boolean, obisRule.StructuralDataCalculationAssignment);
							db.AddInParameter(selectCommand, "ordinal", DbType.Int16, obisRule.Ordinal);
							ExecuteNonQuery(db, selectCommand);
						}
					}
					// Returns true after either branch; failures are thrown after logging instead
					// of returning false.
					return true;
				}
				else
				{
					throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry((int)LogEntries.ProjectManagerException, exc.ToString(), LogCategories.User, System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}
		#endregion

		#region private bool validateObjectTypeForStoredDocument(ObjectType objectType)
		/// <summary>
		/// Returns true for the seven listed object types and throws ArgumentOutOfRangeException
		/// for any other value, so callers never receive false.
		/// </summary>
		private bool validateObjectTypeForStoredDocument(ObjectType objectType)
		{
			switch (objectType)
			{
				case ObjectType.Project:
				case ObjectType.Location:
				case ObjectType.DistributionPlan:
				case ObjectType.DistributingPlant:
				case ObjectType.MeteringPoint:
				case ObjectType.PaintObjectReference:
				case ObjectType.SymbolReference:
					{
						return true;
					}
				default:
					{
						throw new ArgumentOutOfRangeException("objectType", string.Format("Invalid value for parameter objectType: '{0}'! Valid values are:{1}", objectType.ToString(), "'Project','Location','DistributionPlan','DistributingPlant','MeteringPoint','PaintObjectReference','SymbolReference'"));

					}
			}
		}
		#endregion
	} // class
} // namespace
