/*
 * Reads and writes symbol-library folders and symbols in a SQL Server database through named
 * stored procedures, using the Enterprise Library data block. Every database method first calls
 * initDatabase, which creates the shared Database object on first use and checks the schema
 * version before anything else runs. Most public methods also require a non-null AppContext and
 * throw SecurityException without one. Symbols are served from an in-memory dictionary keyed by
 * Guid once loaded, and separate dictionaries hold paint objects, defaults and network operators.
 * Failures are logged under LogCategories.Database and rethrown, so one exception may be logged
 * once at each level it passes through.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	public partial class SymbolLibManager : ManagerBase
	{
		#region Private Fields

		/// <summary>
		/// Created lazily by initDatabase or GetState; it stays null until a connection has been
		/// opened and its version check has passed, so a null value makes the next call try again.
		/// </summary>
		private Database db;
		private Guid XmlStylesGuid = new Guid("AC917190-EF3A-40bf-B0A7-4637B3000D4D");
		/// <summary>
		/// Filled by GetSymbol and updateSymbolInCache and keyed by symbol Guid; a cached instance
		/// is handed back to every later caller as the same object.
		/// </summary>
		private Dictionary<Guid, Symbol> symbolsCache = new Dictionary<Guid, Symbol>();
		private Dictionary<Guid, PaintObject> paintObjectsCache = new Dictionary<Guid, PaintObject>();
		private Dictionary<Guid, Default> defaultsCache = new Dictionary<Guid, Default>();
		private Dictionary<Guid, NetworkOperator> networkOperatorCache = new Dictionary<Guid, NetworkOperator>();
		#endregion

		#region C'TORS

		public SymbolLibManager( IAppContext appContext )
			: base( appContext )
		{
		}

		/// <summary>
		/// Builds the AppContext from the user's credentials before the base constructor runs.
		/// </summary>
		public SymbolLibManager( string userName, string password )
			: this( Application.SqlLibrary.AppContext.InitializeForUser( userName, password ) )
		{
		}

		public SymbolLibManager( IAppContext appContext, string connectionString )
			: base( appContext, connectionString )
		{
		}

		/// <summary>
		/// Only the builder's ConnectionString is kept; the builder itself is not stored.
		/// </summary>
		public SymbolLibManager( IAppContext appContext, System.Data.SqlClient.SqlConnectionStringBuilder sqlConnectionStringBuilder )
			: this( appContext, sqlConnectionStringBuilder.ConnectionString )
		{
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Repeated calls are cheap once db is set, which is why every database method calls this
		/// first.
		/// </summary>
		private void initDatabase()
		{
			try
			{
				if ( db == null )
				{
					if ( string.IsNullOrEmpty( base.ConnectionString ) )
					{
						throw new Exception( "The connection string must be set before calling initDatabase()" );
					}

					// db must be assigned before checkDatabaseVersion runs, because that method
					// calls initDatabase again; with db still null the two would recurse without
					// end.
					db = new SqlDatabase( ConnectionString );

					if ( !checkDatabaseVersion() )
					{
						throw new Exception( string.Format( "The database for visual energy 4 has the wrong format! Expected: {0}.{1}", DatabaseVersion.RequiredVersion, DatabaseVersion.RequiredRevision ) );
					}
				}
			}
			catch ( Exception ex )
			{
				// Clearing db after any failure, including a version mismatch, means a later call
				// repeats the whole setup instead of using an unchecked connection.
				db = null;
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw;
			}
		}

		/// <summary>
		/// Reads every row of the version table, so the last row read decides the result; with no
		/// rows both values stay 0 and the check fails unless the required version and revision are
		/// both 0.
		/// </summary>
		private bool checkDatabaseVersion()
		{
			// db is already set when called from initDatabase or GetState, so this returns at once
			// there.
			initDatabase();

			using ( DbCommand selectVersionCommand = db.GetStoredProcCommand( "system_VersionInfo_GetAll" ) )
			{
				int version = 0;
				int revision = 0;

				using ( IDataReader dataReader = db.ExecuteReader( selectVersionCommand ) )
				{
					while ( dataReader.Read() )
					{
						// The casts require the Version and Revision columns to come back as int;
						// any other type throws InvalidCastException.
						version = ( int )dataReader["Version"];
						revision = ( int )dataReader["Revision"];
					}
				}

				if ( ( version != DatabaseVersion.RequiredVersion ) ||
					( revision != DatabaseVersion.RequiredRevision ) )
				{
					return false;
				}
			}

			return true;
		}

		#endregion

		#region Public Methods

		public DatabaseState GetState()
		{
			try
			{
				// When db is still null it is created here so that a version mismatch is reported
				// as DatabaseIsNotSupported. A database created here that fails the check is
				// cleared again, so later calls still run the version check.
				Database existing = db;
				if ( db == null )
				{
					db = new SqlDatabase( ConnectionString );
				}
				bool supported = false;
				try
				{
					// Any exception here, a failed connection as well as a bad cast, goes to the
					// outer catch and is reported as NoConnection.
					supported = checkDatabaseVersion();
				}
				finally
				{
					if ( !supported && existing == null )
					{
						db = null;
					}
				}
				if ( !supported )
				{
					return DatabaseState.InvalidVersion;
				}
				else
				{
					return DatabaseState.Valid;
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				return DatabaseState.NoConnection;
			}
		}

		/// <summary>
		/// Renames any of the listed object types through one generic stored procedure, which
		/// receives the object type as its enum name.
		/// </summary>
		public bool RenameItem( NamedObjectBase item, string newName )
		{
			if ( item == null )
			{
				throw new ArgumentNullException( "item" );
			}

			try
			{
				switch ( item.ObjectType )
				{
					// permitted types
					case ObjectType.Symbol:
					case ObjectType.PaintObject:
					case ObjectType.Default:
					case ObjectType.ObisCodeMappingGroup:
					case ObjectType.ObisCodeMapping:
					case ObjectType.FolderSymbol:
					case ObjectType.FolderPaintObject:
					case ObjectType.FolderDefaults:
					case ObjectType.FolderObisCodeMapping:
					case ObjectType.FolderTariffFunctions:
					case ObjectType.FolderReporterServiceSubscriptions:
						if ( this.AppContext == null )
						{
							throw new SecurityException( Resources.NoUserAuthenticated );
						}
						initDatabase();
						using ( DbCommand renameCommand = db.GetStoredProcCommand( "symbollib_General_Rename" ) )
						{
							db.AddInParameter( renameCommand, "ID", DbType.Guid, item.Guid );
							db.AddInParameter( renameCommand, "objectType", DbType.String, item.ObjectType.ToString() );
							db.AddInParameter( renameCommand, "NewName", DbType.String, newName );
							db.ExecuteNonQuery( renameCommand );
							// The in-memory name changes only after the stored procedure returned
							// without an exception, so a failed rename leaves the object
							// unchanged.
							item.Name = newName;
							return true;
						}

					default:
						// Any object type not listed above, for example a network operator, ends
						// here.
						throw new ArgumentOutOfRangeException( "item", string.Format( "Die Funktion SymbolLibManager.RenameItem() ist für den Objekttypen {0} nicht implementiert!", item.ObjectType.ToString() ) );
				}
			}
			catch ( Exception )
			{
				throw;
			}
		}

		#endregion

		#region NetworkOperatorCache

		/// <summary>
		/// Only the network operator cache is cleared; symbols, paint objects and defaults stay
		/// cached.
		/// </summary>
		public void ResetCache()
		{
			networkOperatorCache.Clear();
		}

		/// <summary>
		/// Drops one entry; a Guid that is not cached is ignored.
		/// </summary>
		private void updateNetworkOperatorCache( Guid guid )
		{
			if ( networkOperatorCache.ContainsKey( guid ) )
			{
				networkOperatorCache.Remove( guid );
			}
		}
		#endregion NetworkOperatorCache

		#region DefaultCache

		/// <summary>
		/// Replaces an entry with the same Guid instead of letting Dictionary.Add throw on the
		/// duplicate key; a null def throws NullReferenceException when its Guid is read.
		/// </summary>
		public void AddDefaultToCache( Default def )
		{
			if ( defaultsCache.ContainsKey( def.Guid ) )
			{
				RemoveDefaultFromCache( def.Guid );
			}

			defaultsCache.Add( def.Guid, def );
		}

		public void RemoveDefaultFromCache( Guid guid )
		{
			if ( defaultsCache.ContainsKey( guid ) )
			{
				defaultsCache.Remove( guid );
			}
		}

		#endregion DefaultCache

		#region SymbolCache
		/// <summary>
		/// Removing first is what lets Add succeed when the symbol is already cached, so the newest
		/// instance always replaces the old one.
		/// </summary>
		private void updateSymbolInCache( Symbol symbol )
		{
			removeSymbolFromCache( symbol );
			symbolsCache.Add( symbol.Guid, symbol );
		}

		private void removeSymbolFromCache( Symbol symbol )
		{
			if ( symbolsCache.ContainsKey( symbol.Guid ) )
			{
				symbolsCache.Remove( symbol.Guid );
			}
		}
		#endregion SymbolCache

		#region PaintObjectCache
		private void updatePaintObjectInCache( PaintObject paintObject )
		{
			removePaintObjectFromCache( paintObject );
			paintObjectsCache.Add( paintObject.Guid, paintObject );
		}

		private void removePaintObjectFromCache( PaintObject paintObject )
		{
			if ( paintObjectsCache.ContainsKey( paintObject.Guid ) )
			{
				paintObjectsCache.Remove( paintObject.Guid );
			}
		}
		#endregion PaintObjectCache
		#region Folders

		#region CRUD
		public bool FolderExists( Guid guid )
		{
			try
			{
				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand addCommant = db.GetStoredProcCommand( "symbollib_Folders_Exists" ) )
					{
						db.AddInParameter( addCommant, "ID", DbType.Guid, guid );
						// Output parameter filled by the stored procedure; the size 0 is given
						// because the parameter is a fixed-size Boolean.
						db.AddOutParameter( addCommant, "itemExists", DbType.Boolean, 0 );
						db.ExecuteNonQuery( addCommant );
						return ( bool )db.GetParameterValue( addCommant, "itemExists" );
					}
				}
				else
				{
					throw new SecurityException( Resources.NoUserAuthenticated );
				}
			}
			catch ( Exception )
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the first row only, or null when the Guid has no row. Unlike the other folder
		/// reads, no AppContext check happens here.
		/// </summary>
		public Folder GetFolder( Guid guid )
		{
			try
			{
				initDatabase();

				using ( DbCommand selectFolderCommand = db.GetStoredProcCommand( "symbollib_Folders_Get" ) )
				{
					db.AddInParameter( selectFolderCommand, "ID", DbType.Guid, guid );

					using ( IDataReader dataReader = db.ExecuteReader( selectFolderCommand ) )
					{
						if ( dataReader.Read() )
						{
							try
							{
								return readFolder( dataReader );
							}
							catch ( Exception )
							{
								throw;
							}
						}
						else
						{
							return null;
						}
					}
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}
		#endregion

		#region Read Folders
		/// <summary>
		/// Returns every folder regardless of type or level.
		/// </summary>
		internal FolderCollection readFolders()
		{
			try
			{
				FolderCollection Folders = new FolderCollection();

				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand selectFoldersCommand = db.GetStoredProcCommand( "symbollib_Folders_GetAll" ) )
					{
						Folders = readFolders( db, selectFoldersCommand );
					}

					return Folders;
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		internal FolderCollection readFolders( Guid parentGuid )
		{
			try
			{
				FolderCollection folders = new FolderCollection();

				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand selectFoldersCommand = db.GetStoredProcCommand( "symbollib_Folders_GetChilds" ) )
					{
						// parentGuid is sent as given; Guid.Empty is passed through as a value
						// here, not turned into NULL as readSymbols(Guid) does.
						db.AddInParameter( selectFoldersCommand, "ParentGuid", DbType.Guid, parentGuid );

						folders = readFolders( db, selectFoldersCommand );
						return folders;

					}
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		public FolderCollection GetFolders()
		{
			try
			{
				return readFolders();
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		public FolderCollection GetChildFolders( Guid guid )
		{
			try
			{
				return readFolders( guid );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		/// <summary>
		/// A row that fails to map stops the whole read, so callers get either all folders or an
		/// exception, never a partial collection.
		/// </summary>
		private static FolderCollection readFolders( Database db, DbCommand selectCommand )
		{
			try
			{
				FolderCollection folders = new FolderCollection();

				using ( IDataReader dataReader = db.ExecuteReader( selectCommand ) )
				{
					while ( dataReader.Read() )
					{
						try
						{
							Folder folder = readFolder( dataReader );
							folders.Add( folder );
						}
						catch ( Exception )
						{
							throw;
						}
					}
				}
				return folders;

			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		/// <summary>
		/// Expects the columns ID, Name, ObjectType and Parent; ObjectType holds the enum name, and
		/// Enum.Parse throws ArgumentException for a name ObjectType does not define.
		/// </summary>
		private static Folder readFolder( IDataReader dataReader )
		{
			Folder folder = new Folder();
			folder.Guid = ( Guid )dataReader["ID"];
			folder.Name = dataReader["Name"].ToString();
			folder.FolderObjectType = ( ObjectType ) Enum.Parse( typeof( ObjectType ), dataReader["ObjectType"].ToString() );
			if ( !dataReader.IsDBNull( dataReader.GetOrdinal( "Parent" ) ) )
			{
				folder.Parent = ( Guid )dataReader["Parent"];
			}
			else
			{
				// A NULL Parent column becomes Guid.Empty, which marks a top-level folder;
				// UpdateFolder and MoveFolder map Guid.Empty back to NULL.
				folder.Parent = Guid.Empty;
			}

			return folder;
		}
		#endregion

		#region WriteToDB

		public bool UpdateFolder( Folder folder )
		{
			if ( folder == null )
			{
				throw new ArgumentNullException( "folder" );
			}

			try
			{
				#region Check appcontext or security
				// FolderExists itself throws SecurityException when AppContext is null, so without
				// a user the exception comes from that call, before the branches below run.
				if ( FolderExists( folder.Guid ) )
				{
					if ( this.AppContext == null )
					{
						throw new SecurityException( Resources.NoUserAuthenticated );
					}
				}
				else
				{
					if ( this.AppContext == null )
					{
						throw new SecurityException( Resources.NoUserAuthenticated );
					}
				}

				#endregion
				initDatabase();

				using ( DbCommand addFolderCommand = db.GetStoredProcCommand( "symbollib_Folders_Update" ) )
				{
					db.AddInParameter( addFolderCommand, "ID", DbType.Guid, folder.Guid );
					db.AddInParameter( addFolderCommand, "Name", DbType.String, folder.Name );

					if ( folder.Parent == Guid.Empty )
					{
						// Guid.Empty is stored as NULL, the same form readFolder turns back into
						// Guid.Empty.
						db.AddInParameter( addFolderCommand, "Parent", DbType.Guid, null );
					}
					else
					{
						db.AddInParameter( addFolderCommand, "Parent", DbType.Guid, folder.Parent );
					}
					// Stored as the enum name so that readFolder can parse it back with
					// Enum.Parse.
					db.AddInParameter( addFolderCommand, "ObjectType", DbType.String, folder.FolderObjectType.ToString() );

					db.ExecuteNonQuery( addFolderCommand );

					return true;
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		/// <summary>
		/// Deletes by Guid only; none of the in-memory caches are touched.
		/// </summary>
		public bool DeleteFolder( Folder folder )
		{
			if ( folder == null )
			{
				throw new ArgumentNullException( "folder" );
			}

			try
			{
				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand deleteFolderCommand = db.GetStoredProcCommand( "symbollib_Folders_Delete" ) )
					{
						db.AddInParameter( deleteFolderCommand, "ID", DbType.Guid, folder.Guid );
						db.ExecuteNonQuery( deleteFolderCommand );
						return true;
					}
				}
				else
				{
					throw new SecurityException( Resources.NoUserAuthenticated );
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		public bool RenameFolder( Folder folder, string newName )
		{
			if ( folder == null )
			{
				throw new ArgumentNullException( "folder" );
			}

			try
			{
				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand renameFolderCommand = db.GetStoredProcCommand( "symbollib_General_Rename" ) )
					{
						db.AddInParameter( renameFolderCommand, "ID", DbType.Guid, folder.Guid );
						// Uses folder.ObjectType, not FolderObjectType, so the stored procedure
						// receives the kind of the folder itself rather than the kind of item it
						// holds.
						db.AddInParameter( renameFolderCommand, "objectType", DbType.String, folder.ObjectType.ToString() );
						db.AddInParameter( renameFolderCommand, "NewName", DbType.String, newName );
						db.ExecuteNonQuery( renameFolderCommand );
						// Updated only after the stored procedure succeeded, as in RenameItem.
						folder.Name = newName;
						return true;
					}
				}
				else
				{
					throw new SecurityException( Resources.NoUserAuthenticated );
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		public bool MoveFolder( Folder folder, Guid newParent )
		{
			if ( folder == null )
			{
				throw new ArgumentNullException( "folder" );
			}

			try
			{
				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand moveParameterCommand = db.GetStoredProcCommand( "symbollib_General_Move" ) )
					{
						db.AddInParameter( moveParameterCommand, "ID", DbType.Guid, folder.Guid );
						db.AddInParameter( moveParameterCommand, "objectType", DbType.String, folder.ObjectType.ToString() );
						// Moving to Guid.Empty sends NULL, which makes the folder top-level in the
						// same mapping readFolder uses.
						if ( newParent.Equals( Guid.Empty ) )
						{
							db.AddInParameter( moveParameterCommand, "NewParent", DbType.Guid, null );
						}
						else
						{
							db.AddInParameter( moveParameterCommand, "NewParent", DbType.Guid, newParent );
						}

						db.ExecuteNonQuery( moveParameterCommand );
						// The in-memory parent follows the database only after the stored
						// procedure ran without an exception.
						folder.Parent = newParent;

						return true;
					}
				}
				else
				{
					throw new SecurityException( Resources.NoUserAuthenticated );
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		#endregion WriteToDB
		#endregion

		#region Builder

		public FolderCollection GetRootFolders( ObjectType objectType )
		{
			try
			{
				FolderCollection folders = new FolderCollection();

				if ( this.AppContext != null )
				{
					initDatabase();

					using ( DbCommand selectFoldersCommand = db.GetStoredProcCommand( "symbollib_Folders_GetRootFolders" ) )
					{
						// The type is passed as its enum name, the same text UpdateFolder stores
						// in the ObjectType column.
						db.AddInParameter( selectFoldersCommand, "FolderType", DbType.String, objectType.ToString() );

						folders = readFolders( db, selectFoldersCommand );
						return folders;
					}
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		#endregion builder

		#region symbols

		#region CRUD
		public bool SymbolExists( Guid guid )
		{
			try
			{
				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand addCommant = db.GetStoredProcCommand( "symbollib_Symbols_Exists" ) )
					{
						db.AddInParameter( addCommant, "ID", DbType.Guid, guid );
						db.AddOutParameter( addCommant, "symbolExists", DbType.Boolean, 0 );
						db.ExecuteNonQuery( addCommant );
						return ( bool )db.GetParameterValue( addCommant, "symbolExists" );
					}
				}
				else
				{
					throw new SecurityException( Resources.NoUserAuthenticated );
				}
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		/// <summary>
		/// Cache hits return at once without touching the database or checking AppContext; only a
		/// miss goes through readSymbol and its security check.
		/// </summary>
		public Symbol GetSymbol( Guid guid )
		{
			try
			{
				if ( symbolsCache.ContainsKey( guid ) )
				{
					return symbolsCache[guid];
				}
				else
				{
					Symbol symbol = readSymbol( guid );

					if ( symbol == null )
					{
						// A missing symbol is not cached, so each later request for that Guid
						// queries the database again.
						return null;
					}
					// Keyed by the Guid of the deserialized symbol, which comes from the XML and
					// not from the Guid the caller asked for.
					symbolsCache.Add( symbol.Guid, symbol );
					return symbol;
				}
			}
			catch ( Exception )
			{
				throw;
			}
		}

		internal Symbol readSymbol( Guid guid )
		{
			try
			{
				Symbol symbol = null;

				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand selectSymbolCommand = db.GetStoredProcCommand( "symbollib_Symbols_Get" ) )
					{
						db.AddInParameter( selectSymbolCommand, "ID", DbType.Guid, guid );

						using ( IDataReader dataReader = db.ExecuteReader( selectSymbolCommand ) )
						{
							if ( dataReader.Read() )
							{
								// All columns are read before deserialization, so a cast or parse
								// error on ObisGroupA or SymbolLibGroup escapes without the
								// wrapping message used below.
								string symbolLibId = dataReader["SymbolLibID"] as string;
								string xmlText = dataReader["XmlText"] as string;
								// The double cast requires ObisGroupA to come back as a byte;
								// unboxing straight to the enum would fail for a boxed byte.
								ObisGroupA obisGroupA = ( ObisGroupA )( byte )dataReader["ObisGroupA"];
								SymbolLibGroup symbolLibGroup = ( SymbolLibGroup )( Enum.Parse( typeof( SymbolLibGroup ), dataReader["SymbolLibGroup"].ToString() ) );
								try
								{
									// The stored XML holds the symbol body; the group, library id
									// and image come from separate columns and overwrite whatever
									// the XML set.
									symbol = Symbol.Deserialize( xmlText );
									symbol.ObisGroupA = obisGroupA;
									symbol.SymbolLibGroup = symbolLibGroup;
									symbol.SymbolLibId = symbolLibId;
									// Image is optional; when the column is NULL, ImageData keeps
									// the value Deserialize gave it.
									if ( !dataReader.IsDBNull( dataReader.GetOrdinal( "Image" ) ) )
									{
										symbol.ImageData = ( byte[] )dataReader["Image"];
									}
								}
								catch ( Exception ex )
								{
									throw new Exception( "Fehler beim Lesen eines Symbols: SymbolLibManager.Symbol GetSymbol(Guid guid)", ex );
								}
							}
						}
						// Still null when no row matched, which GetSymbol passes on to its caller.
						return symbol;
					}
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		#endregion

		#region read

		/// <summary>
		/// Loads every symbol without going through or filling symbolsCache.
		/// </summary>
		internal SymbolCollection readSymbols()
		{
			try
			{
				SymbolCollection symbols = new SymbolCollection();
				if ( this.AppContext != null )
				{
					initDatabase();
					using ( DbCommand selectSymbolsCommand = db.GetStoredProcCommand( "symbollib_Symbols_GetAll" ) )
					{
						symbols = readSymbols( selectSymbolsCommand );
						return symbols;
					}
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		internal SymbolCollection readSymbols( ObisGroupA obisGroupA )
		{
			try
			{
				SymbolCollection symbols = new SymbolCollection();

				if ( this.AppContext != null )
				{
					initDatabase();

					using ( DbCommand selectSymbolsCommand = db.GetStoredProcCommand( "symbollib_Symbols_GetByObisGroupA" ) )
					{
						// The enum value is sent as a Byte parameter, matching the byte the
						// ObisGroupA column is read as in readSymbol.
						db.AddInParameter( selectSymbolsCommand, "ObisGroupA", DbType.Byte, obisGroupA );
						symbols = readSymbols( selectSymbolsCommand );
						return symbols;
					}
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}

		internal SymbolCollection readSymbols( Guid parentGuid )
		{
			try
			{
				SymbolCollection symbols = new SymbolCollection();
				if ( AppContext != null )
				{
					initDatabase();

					using ( DbCommand selectSymbolsCommand = db.GetStoredProcCommand( "symbollib_Symbols_GetByParentGuid" ) )
					{
						// Guid.Empty stands for the top level here and is sent as NULL, unlike
						// readFolders(Guid), which sends it unchanged.
						if ( parentGuid.Equals( Guid.Empty ) )
						{
							db.AddInParameter( selectSymbolsCommand, "ParentGuid", DbType.Guid, null );
						}
						else
						{
							db.AddInParameter( selectSymbolsCommand, "ParentGuid", DbType.Guid, parentGuid );
						}
						symbols = readSymbols( selectSymbolsCommand );
						return symbols;
					}
				}
				throw new SecurityException( Resources.NoUserAuthenticated );
			}
			catch ( Exception ex )
			{
				Log.LogEntry( 99,
					ex.ToString(),
					LogCategories.Database,
					TraceEventType.Error );
				throw ex;
			}
		}
		#endregion


		#endregion symbols
	}

}
