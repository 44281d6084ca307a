/*
 * Reads and writes a symbol library's symbols and paint objects through named stored procedures on
 * the Enterprise Library Database object db. Each operation that opens a command first checks that
 * AppContext is non-null, throwing SecurityException when it is not, and then calls initDatabase.
 * Read paths build a DbCommand and hand it to a private helper that walks the IDataReader row by
 * row and maps each row to an object. Symbol rows are deserialized from XML and pushed into the
 * symbol cache, and rename, move, update and delete change that cache only after the database call
 * returns. Paint object lookups by Guid try paintObjectsCache before the database, and failures
 * are either logged with entry id 99 and rethrown, rethrown as they are, or wrapped in an
 * Exception whose German message names the method.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using System.Data.Common;
using System.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using System.Security.Authentication;
using System.Security;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	public partial class SymbolLibManager : ManagerBase
	{
		#region Internal Methods (readSymbols)

		/// <summary>
		/// The group goes to the procedure as its enum name string, the same form UpdateSymbol
		/// writes and readSymbol parses back with Enum.Parse. A null AppContext raises
		/// SecurityException, which the catch below logs and rethrows like any database error.
		/// </summary>
		internal SymbolCollection readSymbols(SymbolLibGroup symbolLibGruppe)
		{
			try
			{
				// This empty collection is never returned as is, because the null-context branch
				// throws and the other branch replaces it with the query result.
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					// db has to be ready before the command is built, and readSymbols(DbCommand)
					// uses db without calling initDatabase itself, so every caller of it must do
					// this first.
					initDatabase();
					// The reader is consumed and disposed inside readSymbols(DbCommand) before
					// this using block disposes the command, so the returned collection is fully
					// loaded.
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetBySymbolLibGroup"))
					{
						db.AddInParameter(dbCommand, "SymbolLibGroup", DbType.String, symbolLibGruppe.ToString());
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Maps every row of the command's result into a new collection, and an empty result gives
		/// an empty collection. The first row that cannot be mapped aborts the whole read, so a
		/// partial list is never returned.
		/// </summary>
		private SymbolCollection readSymbols(DbCommand selectCommand)
		{
			try
			{
				SymbolCollection symbols = new SymbolCollection();
				using (IDataReader dataReader = db.ExecuteReader(selectCommand))
				{
					while (dataReader.Read())
					{
						try
						{
							Symbol symbol = readSymbol(dataReader);
							symbols.Add(symbol);
						}
						catch (Exception ex)
						{
							// The mapping error is kept as InnerException, and the outer catch
							// below logs this wrapper. The same failure can be logged again by
							// readSymbols(SymbolLibGroup) and the public GetSymbols overload as it
							// passes up.
							throw new Exception("Fehler beim Lesen von Symbolen: SymbolLibManager.GetSymbols(Database db, DbCommand selectCommand)", ex);
						}
					}
				}
				return symbols;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Deserializes the symbol from the XmlText column first and then overwrites Name,
		/// ObisGroupA, SymbolLibGroup, SymbolLibId and Parent from their own columns, so the column
		/// values win over anything stored in the XML.
		/// </summary>
		private Symbol readSymbol(IDataReader dataReader)
		{
			// The as cast yields null for a database null instead of throwing.
			var symbolLibId = dataReader["SymbolLibID"] as string;
			// This is an unboxing cast, so the column must come back as exactly a byte; a null or
			// a wider integer type throws InvalidCastException.
			var obisGroupA = (byte)dataReader["ObisGroupA"];
			// Enum.Parse accepts the enum member name, as written by UpdateSymbol, or a numeric
			// string; any other text throws ArgumentException, which aborts the whole read.
			var symbolLibGroup = (SymbolLibGroup)Enum.Parse(typeof(SymbolLibGroup), dataReader["SymbolLibGroup"].ToString());
			Symbol symbol = Symbol.Deserialize(dataReader["XmlText"] as string);
			symbol.Name = dataReader["Name"].ToString();
			symbol.ObisGroupA = (ObisGroupA)obisGroupA;
			symbol.SymbolLibGroup = symbolLibGroup;
			symbol.SymbolLibId = symbolLibId;

			// A null Parent becomes Guid.Empty, the same sentinel that UpdateSymbol and MoveSymbol
			// turn back into a null parameter.
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("Parent")))
			{
				symbol.Parent = (Guid)dataReader["Parent"];
			}
			else
			{
				symbol.Parent = Guid.Empty;
			}

			// Every read refreshes the cache with the freshly built object, so later cache lookups
			// see the version read last.
			updateSymbolInCache(symbol);

			return symbol;
		}

		#endregion

		/// <summary>
		/// Reads all symbols from the library (db). 
		/// </summary>
		/// <returns>A list of symbols.</returns>
		public SymbolCollection GetSymbols()
		{
			try
			{
				// Any exception from the read is logged here and then rethrown to the caller.
				return readSymbols();
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Gets a list of symbols for a specific ObisGroup (i.e. GasGroup.Methan).
		/// </summary>
		/// <param name="obisGroupA"></param>
		/// <returns>A list of symbols.</returns>
		public SymbolCollection GetSymbols(ObisGroupA obisGroupA)
		{
			try
			{
				return readSymbols(obisGroupA);
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Returns the symbols that readSymbols finds for the given parent Guid; failures are
		/// logged and rethrown.
		/// </summary>
		public SymbolCollection GetSymbols(Guid parentGuid)
		{
			try
			{
				return readSymbols(parentGuid);
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		public SymbolCollection GetSymbols(SymbolLibGroup symbolLibGruppe)
		{
			try
			{
				return readSymbols(symbolLibGruppe);
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Filters the ObisGroupA result in memory and returns Clone copies rather than the
		/// instances that were read. For example, if the read returns 5 symbols and 2 of them
		/// belong to the requested group, the caller gets 2 new clones, and editing them leaves the
		/// originals untouched.
		/// </summary>
		public SymbolCollection GetSymbols(ObisGroupA obisGroupA, SymbolLibGroup symbolLibGruppe)
		{
			try
			{
				var symbols = readSymbols(obisGroupA);
				var list = new SymbolCollection();
				foreach (var item in symbols.Where(item => item.SymbolLibGroup == symbolLibGruppe))
				{
					list.Add(item.Clone());
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Which symbols qualify for field B is decided entirely by the stored procedure; this
		/// method only passes ObisGroupA and maps the rows through readSymbols(DbCommand).
		/// </summary>
		public SymbolCollection GetSymbolsForFieldB(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldBByObisGroupA"))
					{
						// ObisGroupA is sent with DbType.Byte, matching the byte column that
						// readSymbol unboxes.
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Same flow as GetSymbolsForFieldB; only the procedure name differs.
		/// </summary>
		public SymbolCollection GetSymbolsForFieldC(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldCByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Same flow as GetSymbolsForFieldB, using the field D procedure.
		/// </summary>
		public SymbolCollection GetSymbolsForFieldD(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldDByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Same flow as GetSymbolsForFieldB, using the field E procedure.
		/// </summary>
		public SymbolCollection GetSymbolsForFieldE(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldEByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Same flow as GetSymbolsForFieldB, using the field F procedure.
		/// </summary>
		public SymbolCollection GetSymbolsForFieldF(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldFByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Same flow as GetSymbolsForFieldB, using the field G procedure.
		/// </summary>
		public SymbolCollection GetSymbolsForFieldG(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				// check if user is authorized to query data
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldGByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		public SymbolCollection GetSymbolsForFieldI(ObisGroupA obisGroupA)
		{
			try
			{
				SymbolCollection list = new SymbolCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_GetForFieldIByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						list = readSymbols(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return list;
			}
			catch (Exception ex)
			{
				Log.LogEntry(99, ex.ToString(), LogCategories.Application, System.Diagnostics.TraceEventType.Error);
				throw ex;
			}
		}

		/// <summary>
		/// Deletes by Guid only and returns true on success; any failure reaches the caller as an
		/// exception, so false is never returned. A null symbol is rejected before the
		/// authentication check.
		/// </summary>
		public bool DeleteSymbol(Symbol symbol)
		{
			if (symbol == null)
			{
				throw new ArgumentNullException("symbol");
			}

			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_Delete"))
					{
						db.AddInParameter(dbCommand, "ID", DbType.Guid, symbol.Guid);
						db.ExecuteNonQuery(dbCommand);
						// The cache entry is removed only after the delete succeeds, so a database
						// error leaves the cache unchanged.
						removeSymbolFromCache(symbol);
						return true;
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Sends the same update procedure whether or not SymbolExists finds the Guid, and both
		/// branches require AppContext. Every failure, including SecurityException and
		/// ArgumentNullException raised inside the try, reaches the caller wrapped in a plain
		/// Exception with a German message.
		/// </summary>
		public bool UpdateSymbol(Symbol symbol)
		{
			if (symbol == null)
			{
				throw new ArgumentNullException("symbol");
			}

			try
			{
				// SymbolExists runs before AppContext is checked, so it is called even for an
				// unauthenticated caller.
				if (SymbolExists(symbol.Guid))
				{
					if (AppContext == null)
					{
						throw new SecurityException(Resources.NoUserAuthenticated);
					}
				}
				else
				{
					if (AppContext == null)
					{
						throw new SecurityException(Resources.NoUserAuthenticated);
					}
				}

				initDatabase();
				// Serializing happens before the command is built, so a serialization error aborts
				// before any database call.
				string xmlText = Symbol.Serialize(symbol);

				using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_Symbols_Update"))
				{
					db.AddInParameter(dbCommand, "ID", DbType.Guid, symbol.Guid);
					db.AddInParameter(dbCommand, "Name", DbType.String, symbol.Name);
					// Guid.Empty is stored as a null Parent, which readSymbol maps back to
					// Guid.Empty.
					if (symbol.Parent == Guid.Empty)
					{
						db.AddInParameter(dbCommand, "Parent", DbType.Guid, null);
					}
					else
					{
						db.AddInParameter(dbCommand, "Parent", DbType.Guid, symbol.Parent);
					}
					// SymbolLibID, ObisGroupA and SymbolLibGroup are written as separate columns
					// as well as inside the XML, because readSymbol overwrites the deserialized
					// values with these columns.
					db.AddInParameter(dbCommand, "SymbolLibID", DbType.String, symbol.SymbolLibId);
					db.AddInParameter(dbCommand, "XmlText", DbType.String, xmlText);
					db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, (byte)symbol.ObisGroupA);
					// Stored as the enum name so readSymbol's Enum.Parse gives back the same
					// value.
					db.AddInParameter(dbCommand, "SymbolLibGroup", DbType.String, symbol.SymbolLibGroup.ToString());
					// The change is recorded under the authenticated user from AppContext.
					db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);
					db.AddInParameter(dbCommand, "FieldBIsValid", DbType.Boolean, symbol.FieldBIsValid);
					db.AddInParameter(dbCommand, "FieldCIsValid", DbType.Boolean, symbol.FieldCIsValid);
					db.AddInParameter(dbCommand, "FieldDIsValid", DbType.Boolean, symbol.FieldDIsValid);
					db.AddInParameter(dbCommand, "FieldEIsValid", DbType.Boolean, symbol.FieldEIsValid);
					db.AddInParameter(dbCommand, "FieldFIsValid", DbType.Boolean, symbol.FieldFIsValid);
					db.AddInParameter(dbCommand, "FieldGIsValid", DbType.Boolean, symbol.FieldGIsValid);
					db.AddInParameter(dbCommand, "FieldIIsValid", DbType.Boolean, symbol.FieldIIsValid);
					db.AddInParameter(dbCommand, "HasBmk", DbType.Boolean, symbol.HasBmk);
					db.AddInParameter(dbCommand, "HasMaintenance", DbType.Boolean, symbol.HasMaintenance);
					//Avoid NPE if Image was not initialized
					try
					{
						db.AddInParameter(dbCommand, "Image", DbType.Binary, symbol.ImageData);
					}
					catch (Exception)
					{
						db.AddInParameter(dbCommand, "Image", DbType.Binary, null);
					}
					db.ExecuteNonQuery(dbCommand);
					// The cache is updated only after ExecuteNonQuery returns, so a failed update
					// leaves the cached version in place.
					updateSymbolInCache(symbol);
					return true;
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Hinzufügen eines Symbols: SymbolLibManager.AddSymbol(Symbol symbol)", ex);
			}
		}

		/// <summary>
		/// Renames through the general procedure by passing the Guid together with the object's
		/// type name. newName is not checked here and is handed to the procedure as given.
		/// </summary>
		public bool RenameSymbol(Symbol symbol, string newName)
		{
			if (symbol == null)
			{
				throw new ArgumentNullException("symbol");
			}

			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_General_Rename"))
					{
						db.AddInParameter(dbCommand, "ID", DbType.Guid, symbol.Guid);
						db.AddInParameter(dbCommand, "objectType", DbType.String, symbol.ObjectType.ToString());
						db.AddInParameter(dbCommand, "NewName", DbType.String, newName);

						db.ExecuteNonQuery(dbCommand);
						// The in-memory name and cache change only after the database call
						// succeeds, so a failure leaves both unchanged.
						symbol.Name = newName;
						updateSymbolInCache(symbol);
						return true;
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Moves the symbol under newParent through the general move procedure, and Guid.Empty
		/// means no parent.
		/// </summary>
		public bool MoveSymbol(Symbol symbol, Guid newParent)
		{
			if (symbol == null)
			{
				throw new ArgumentNullException("symbol");
			}

			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_General_Move"))
					{
						db.AddInParameter(dbCommand, "ID", DbType.Guid, symbol.Guid);
						db.AddInParameter(dbCommand, "objectType", DbType.String, symbol.ObjectType.ToString());

						// using <null> not possible because there is no default parameter defined for stored procedure.
						if (newParent.Equals(Guid.Empty))
						{
							db.AddInParameter(dbCommand, "NewParent", DbType.Guid, null);
						}
						else
						{
							db.AddInParameter(dbCommand, "NewParent", DbType.Guid, newParent);
						}

						db.ExecuteNonQuery(dbCommand);
						// Parent and cache are updated only after the database call succeeds.
						symbol.Parent = newParent;
						updateSymbolInCache(symbol);
						return true;
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The procedure reports its answer through the paintObjectExists output parameter, which
		/// ExecuteNonQuery fills. If that parameter comes back as a database null, the bool cast
		/// throws, and that error, like a missing AppContext, is wrapped in a plain Exception.
		/// </summary>
		public bool PaintObjectExists(Guid guid)
		{
			try
			{
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_PaintObjects_Exists"))
					{
						db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
						db.AddOutParameter(dbCommand, "paintObjectExists", DbType.Boolean, 0);
						db.ExecuteNonQuery(dbCommand);
						return (bool)db.GetParameterValue(dbCommand, "paintObjectExists");
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler bei Existenzprüfung eines Zeichenobjekts: SymbolLibManager.PaintobjectExists(Guid guid)", ex);
			}
		}

		/// <summary>
		/// Tries paintObjectsCache first and falls back to the database on a miss. Any exception,
		/// including a missing AppContext, becomes null, and readPaintobject also returns null when
		/// no row matches, so a null result does not tell the caller which case happened.
		/// </summary>
		public PaintObject GetPaintObject(Guid guid)
		{
			try
			{
				if (paintObjectsCache.ContainsKey(guid))
				{
					return paintObjectsCache[guid];
				}
				else
				{
					return readPaintobject(guid);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Reads at most the first row for the Guid and returns null when there is none. Every
		/// failure, including SecurityException, is wrapped in a plain Exception.
		/// </summary>
		internal PaintObject readPaintobject(Guid guid)
		{
			try
			{
				PaintObject paintObject = null;
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_PaintObjects_Get"))
					{
						db.AddInParameter(dbCommand, "ID", DbType.Guid, guid);
						using (IDataReader dataReader = db.ExecuteReader(dbCommand))
						{
							if (dataReader.Read())
							{
								try
								{
									paintObject = readPaintobject(dataReader);
								}
								catch (Exception ex)
								{
									throw new Exception("Fehler beim Lesen eines Zeichenobjekts: SymbolLibManager.GetPaintobject(Guid guid)", ex);
								}
							}
						}
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return paintObject;
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen eines Zeichenobjekts: SymbolLibManager.???", ex);
			}
		}

		/// <summary>
		/// Loads all paint objects in one query; a missing AppContext or a bad row arrives wrapped
		/// in a plain Exception.
		/// </summary>
		internal PaintObjectCollection readPaintobjects()
		{
			try
			{
				PaintObjectCollection paintObjects = new PaintObjectCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_PaintObjects_GetAll"))
					{
						paintObjects = readPaintobjects(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return paintObjects;
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen von Zeichenobjekten: SymbolLibManager.PaintObjects ReadPaintobjects()", ex);
			}
		}

		/// <summary>
		/// Filters paint objects by ObisGroupA in the stored procedure, sending the value as a
		/// byte.
		/// </summary>
		internal PaintObjectCollection readPaintobjects(ObisGroupA obisGroupA)
		{
			try
			{
				PaintObjectCollection paintObjects = new PaintObjectCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_PaintObjects_GetByObisGroupA"))
					{
						db.AddInParameter(dbCommand, "ObisGroupA", DbType.Byte, obisGroupA);
						paintObjects = readPaintobjects(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return paintObjects;
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen von Zeichenobjekten: SymbolLibManager.PaintObjects readPaintobjects()", ex);
			}
		}

		/// <summary>
		/// Loads the paint objects belonging to parentGuid, sending Guid.Empty as a null
		/// ParentGuid.
		/// </summary>
		internal PaintObjectCollection readPaintobjects(Guid parentGuid)
		{
			try
			{
				PaintObjectCollection paintObjects = new PaintObjectCollection();
				if (AppContext != null)
				{
					initDatabase();
					using (DbCommand dbCommand = db.GetStoredProcCommand("symbollib_PaintObjects_GetByParentGuid"))
					{
						// using <null> not possible because there is no default parameter defined for stored procedure.
						if (parentGuid.Equals(Guid.Empty))
						{
							db.AddInParameter(dbCommand, "ParentGuid", DbType.Guid, null);
						}
						else
						{
							db.AddInParameter(dbCommand, "ParentGuid", DbType.Guid, parentGuid);
						}

						paintObjects = readPaintobjects(dbCommand);
					}
				}
				else
				{
					throw new SecurityException(Resources.NoUserAuthenticated);
				}
				return paintObjects;
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen von Zeichenobjekten: SymbolLibManager.PaintObjects readPaintobjects()", ex);
			}
		}

		/// <summary>
		/// Each public wrapper adds another Exception layer. For example, a missing AppContext
		/// reaches the caller as a SecurityException inside readPaintobjects' Exception inside this
		/// method's Exception.
		/// </summary>
		public PaintObjectCollection GetPaintobjects()
		{
			try
			{
				return readPaintobjects();
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen von Zeichenobjekten: SymbolLibManager.PaintObjects GetPaintobjects()", ex);
			}
		}

		/// <summary>
		/// Wraps readPaintobjects(ObisGroupA) and adds one more Exception layer on failure.
		/// </summary>
		public PaintObjectCollection GetPaintobjects(ObisGroupA obisGroupA)
		{
			try
			{
				return readPaintobjects(obisGroupA);
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen von Zeichenobjekten: SymbolLibManager.GetPaintobjects(ObisGroupA obisGroupA)", ex);
			}
		}

		/// <summary>
		/// Gets a list of paintobjects for a specific parent guid. This method is used by the symbol editor and shows which paintobjects belong to a symbol.
		/// </summary>
		/// <param name="parentGuid">A parent guid, which represents a certain symbol.</param>
		/// <returns>A list of paintobjects.</returns>
		public PaintObjectCollection GetPaintobjects(Guid parentGuid)
		{
			// Wraps readPaintobjects(Guid), so the original error can sit two InnerExceptions
			// deep.
			try
			{
				return readPaintobjects(parentGuid);
			}
			catch (Exception ex)
			{
				throw new Exception("Fehler beim Lesen von Zeichenobjekten: SymbolLibManager.GetPaintobjects(Guid parentGuid)", ex);
			}
		}

		/// <summary>
		/// Maps every row with readPaintobject(IDataReader) and, unlike readSymbols(DbCommand),
		/// neither logs nor wraps, so the first bad row propagates unchanged to the calling method.
		/// db must already be initialized by that caller.
		/// </summary>
		private PaintObjectCollection readPaintobjects(DbCommand selectCommand)
		{
			PaintObjectCollection paintObjects = new PaintObjectCollection();
			using (IDataReader dataReader = db.ExecuteReader(selectCommand))
			{
				while (dataReader.Read())
				{
					try
					{
						PaintObject paintObject = readPaintobject(dataReader);
						paintObjects.Add(paintObject);
					}
					catch (Exception)
					{
						throw;
					}
				}
			}
			return paintObjects;
		}
	}
}
