/*
 * Reads and writes the stored defaults of object data types, together with property definitions
 * and property mappings, by calling stored procedures through the shared db object. Every method
 * first checks AppContext and calls initDatabase before it touches db. Methods that write several
 * rows open their own connection and transaction, pass that transaction to each command, commit at
 * the end, and on any exception roll back, close, log and rethrow. Reading goes through
 * getDefault, which marks NULL columns with type-specific MinValue markers. StoreDefaults turns
 * those markers back into each property's default value before it writes. CanDeleteDefault runs a
 * delete that is always rolled back, so it tests the delete without keeping it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using System.Security;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class SymbolLibManager
    {
        /// <summary>
        /// Replaces the whole mapping set of a data type in one transaction: it deletes every
        /// mapping row for the type, then inserts one row per entry of dataType.Properties in list
        /// order. It returns true or throws; it never returns false.
        /// </summary>
        private bool storePropertyMappings(DataType dataType)
        {
            DbConnection dbConnection = null;
            DbTransaction dbTransaction = null;

            try
            {
                // Checked before any connection is opened, so a type that was never saved fails
                // with this message and leaves nothing to roll back.
                if (!DataTypeExists(dataType.Guid))
                {
                    var message = "Der Objektdatentyp existiert noch nicht!\n\n";
                    message += "Um Zuordnungen von Eigenschaften zu einem Objektdatentypen speichern zu können, muss dieser zuvor in der Datenbank gespeichert werden!";

                    throw new InvalidOperationException(message);
                }

                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                // Called before any use of db here, as in every method of this file.
                initDatabase();

                dbConnection = db.CreateConnection();
                dbConnection.Open();
                // Every command below passes dbTransaction, so the delete and all inserts either
                // all take effect or none does.
                dbTransaction = dbConnection.BeginTransaction();

                // A delete followed by a full reinsert means properties missing from the list lose
                // their mapping, and the rest get fresh rows with renumbered ordinals.
                using (var deleteDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_PropertyMappings_DeleteByObjectDataTypeID"))
                {
                    db.AddInParameter(deleteDbCommand, "ObjectDataTypeID", DbType.Guid, dataType.Guid);
                    db.ExecuteNonQuery(deleteDbCommand, dbTransaction);

                    // Ordinal follows the position in dataType.Properties, so three properties are
                    // stored with ordinals 0, 1 and 2.
                    int ordinal = 0;
                    foreach (PropertyMapping property in dataType.Properties)
                    {
                        using (var insertDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_PropertyMappings_Add"))
                        {
                            db.AddInParameter(insertDbCommand, "ID", DbType.Guid, property.Guid);
                            db.AddInParameter(insertDbCommand, "ObjectDataTypeID", DbType.Guid, dataType.Guid);
                            db.AddInParameter(insertDbCommand, "ObjectDataPropertyID", DbType.Guid, property.PropertyGuid);
                            db.AddInParameter(insertDbCommand, "IsSystemObject", DbType.Boolean, property.IsSystemObject);
                            db.AddInParameter(insertDbCommand, "FieldName", DbType.String, property.FieldName);
                            db.AddInParameter(insertDbCommand, "Ordinal", DbType.Int32, ordinal);
                            db.AddInParameter(insertDbCommand, "Required", DbType.Boolean, property.Required);

                            db.ExecuteNonQuery(insertDbCommand, dbTransaction);
                        }
                        ordinal++;
                    }

                    // Commit happens only after every insert has run. An empty Properties list
                    // commits just the delete and leaves the type with no mappings.
                    dbTransaction.Commit();
                    dbConnection.Close();

                    return true;
                }
            }
            catch (Exception exception)
            {
                // The null checks cover a failure that happens before the connection or
                // transaction was created, for example in the existence check.
                if (dbTransaction != null)
                    dbTransaction.Rollback();
                if (dbConnection != null)
                    dbConnection.Close();

                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Speichert die Eigenschaft.
        /// </summary>
        /// <param name="property">Neue oder bestehende Eigenschaft</param>
        /// <returns>Erfolg</returns>
        public bool StoreProperty(DataProperty property)
        {
            // Saves a single property with one command and no explicit transaction.
            try
            {
                // Both branches perform the same authentication check, so whether the property
                // exists changes nothing that follows.
                if (PropertyExists(property.Guid))
                {
                    if (AppContext == null)
                        throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }
                else
                {
                    if (AppContext == null)
                        throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();

                // The same update procedure runs for new and for existing properties.
                using (var updateDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Properties_Update"))
                {
                    db.AddInParameter(updateDbCommand, "ID", DbType.Guid, property.Guid);
                    db.AddInParameter(updateDbCommand, "Name", DbType.String, property.Name);
                    db.AddInParameter(updateDbCommand, "Description", DbType.String, property.Description);
                    db.AddInParameter(updateDbCommand, "DataType", DbType.String, property.DataType);
                    db.AddInParameter(updateDbCommand, "Format", DbType.String, property.Format);
                    db.AddInParameter(updateDbCommand, "Unit", DbType.String, property.Unit);
                    db.AddInParameter(updateDbCommand, "IsSystemObject", DbType.Boolean, property.IsSystemObject);
                    db.AddInParameter(updateDbCommand, "RegularExpression", DbType.String, property.RegularExpression);
                    db.AddInParameter(updateDbCommand, "ValidationErrorMessage", DbType.String, property.ValidationErrorMessage);
                    // AppContext has been checked above, so UserName is read from a non-null
                    // context.
                    db.AddInParameter(updateDbCommand, "ChangedBy", DbType.String, AppContext.UserName);

                    // The default value is always sent as a string, formatted with the invariant
                    // culture, so it reads the same on any machine. For example, a Double default
                    // of 1.5 is sent as "1.5" and never as "1,5". A data type outside these cases
                    // adds no DefaultValue parameter.
                    switch (property.DataType)
                    {
                        case DataTypes.String:
                        case DataTypes.NText:
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultTextValue);
                            break;
                        case DataTypes.Int:
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultIntValue.ToString(CultureInfo.InvariantCulture));
                            break;
                        case DataTypes.DateTime:
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultDateTimeValue.ToString(CultureInfo.InvariantCulture));
                            break;
                        case DataTypes.Double:
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultDoubleValue.ToString(CultureInfo.InvariantCulture));
                            break;
                        case DataTypes.Bool:
                            // bool.ToString gives "True" or "False".
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultBoolValue.ToString(CultureInfo.InvariantCulture));
                            break;
                        case DataTypes.Decimal:
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultDecimalValue.ToString(CultureInfo.InvariantCulture));
                            break;
                        case DataTypes.Guid:
                            // Format "N" writes the 32 hex digits without hyphens or braces.
                            db.AddInParameter(updateDbCommand, "DefaultValue", DbType.String, property.DefaultGuidValue.ToString("N"));
                            break;
                    }

                    // The command runs without a transaction, so only this one statement is
                    // affected.
                    db.ExecuteNonQuery(updateDbCommand);

                    return true;
                }
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Löscht den Objektdatentyp inklusive Zuordnungen und den Standards.
        /// </summary>
        /// <param name="dataTypeGuid">Technische Objektdatentyp-ID</param>
        /// <returns>Erfolg</returns>
        public bool DeleteDataType(Guid dataTypeGuid)
        {
            // Deletes a data type together with all its defaults and mappings, in a single
            // transaction.
            DbConnection dbConnection = null;
            DbTransaction dbTransaction = null;

            try
            {
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                initDatabase();

                dbConnection = db.CreateConnection();
                dbConnection.Open();
                dbTransaction = dbConnection.BeginTransaction();

                // Rows that carry this type's ID are removed first, defaults and then mappings,
                // and the type row itself comes last. If any step fails, the catch rolls back all
                // three.
                using (var deleteDefaultsDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_DeleteByObjectDataTypeID"))
                {
                    db.AddInParameter(deleteDefaultsDbCommand, "ObjectDataTypeID", DbType.Guid, dataTypeGuid);
                    db.ExecuteNonQuery(deleteDefaultsDbCommand, dbTransaction);
                }

                using (var deleteMappingsDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_PropertyMappings_DeleteByObjectDataTypeID"))
                {
                    db.AddInParameter(deleteMappingsDbCommand, "ObjectDataTypeID", DbType.Guid, dataTypeGuid);
                    db.ExecuteNonQuery(deleteMappingsDbCommand, dbTransaction);
                }

                using (var updateDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Types_Delete"))
                {
                    db.AddInParameter(updateDbCommand, "ID", DbType.Guid, dataTypeGuid);
                    db.ExecuteNonQuery(updateDbCommand, dbTransaction);
                }

                // The commit is reached only after all three procedures have succeeded.
                dbTransaction.Commit();
                dbConnection.Close();
                return true;
            }
            catch (Exception exception)
            {
                if (dbTransaction != null)
                    dbTransaction.Rollback();
                if (dbConnection != null)
                    dbConnection.Close();

                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Löscht die entsprechende Eigenschaft
        /// </summary>
        /// <param name="guid">Technische Eigenschafts-ID</param>
        /// <returns>Erfolg</returns>
        public bool DeleteProperty(Guid guid)
        {
            // Runs a single delete with no transaction. Any rows elsewhere that still refer to the
            // property are left to the stored procedure and the database.
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                initDatabase();
                using (var deleteDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Properties_Delete"))
                {
                    db.AddInParameter(deleteDbCommand, "ID", DbType.Guid, guid);
                    db.ExecuteNonQuery(deleteDbCommand);

                    return true;
                }
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Löscht den entsprechenden Standard.
        /// </summary>
        /// <param name="defaultGuid">Technische Standard-ID</param>
        /// <returns>Erfolg</returns>
        public bool DeleteDefault(Guid defaultGuid)
        {
            try
            {
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                initDatabase();

                // Runs a single delete with no transaction. CanDeleteDefault can test beforehand
                // whether this delete would be rejected.
                using (var deleteDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_Delete"))
                {
                    db.AddInParameter(deleteDbCommand, "ID", DbType.Guid, defaultGuid);
                    db.ExecuteNonQuery(deleteDbCommand);
                    return true;
                }
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Ruft den entsprechenden Standard ab.
        /// </summary>
        /// <param name="defaultGuid">Technische Standard-ID</param>
        /// <returns>Standard</returns>
        public Default GetDefault(Guid defaultGuid)
        {
            try
            {
                // Without an authenticated user this returns null instead of throwing, unlike the
                // write methods.
                if (AppContext == null)
                    return null;

                initDatabase();

                using (var dbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_Get"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, defaultGuid);
                    Default defaultObject = null;

                    using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                    {
                        // Only the first row is read. A missing row leaves defaultObject null, and
                        // that null is returned.
                        if (dataReader.Read())
                        {
                            // The data type ID comes from the row itself, so the caller only needs
                            // the default's ID.
                            var dataTypeGuid = (Guid)dataReader["ObjectDataTypeID"];

                            // GetDataType runs while this reader is still open. If the type cannot
                            // be loaded, null is returned just as for a missing row.
                            var dataType = GetDataType(dataTypeGuid);
                            if (dataType == null)
                                return null;

                            defaultObject = getDefault(dataReader, dataType);
                        }
                    }
                    return defaultObject;
                }
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                // Unlike the other methods, this wraps the exception in a new one that names the
                // requested ID and keeps the original as the inner exception.
                throw new Exception($"Error loading default '{defaultGuid}'", exception);
            }
        }

        /// <summary>
        /// Ruft eine Liste aller Standards ab. Diese sind nach Objektdatentypen sortiert.
        /// </summary>
        /// <returns>Liste aller Standards</returns>
        public DefaultCollection GetDefaults()
        {
            try
            {
                // The combined collection uses Guid.Empty as its type ID because it holds defaults
                // of every type.
                var defaultCollection = new DefaultCollection(Guid.Empty);

                if (AppContext == null)
                    return defaultCollection;
                
                initDatabase();
                
                // One stored procedure call is made per data type, and each result is appended in
                // turn. The list is therefore grouped by type, in the order GetDataTypes returns.
                var dataTypesList = GetDataTypes();

                foreach (var dataType in dataTypesList)
                {
                    // A new command is created for each type, so parameters are never carried over
                    // from the previous iteration.
                    using (var dbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_GetByObjectDataType"))
                    {
                        db.AddInParameter(dbCommand, "ObjectDataTypeID", DbType.Guid, dataType.Guid);
                        defaultCollection.AddRange(getDefaults(dbCommand, dataType));
                    }
                }

                return defaultCollection;
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Reads every row of an already prepared command into a collection for one data type, and
        /// numbers each entry by its position in the collection.
        /// </summary>
        private DefaultCollection getDefaults(DbCommand dbCommand, DataType dataType)
        {
            var defaultList = new DefaultCollection(dataType.Guid);
            using (var dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    Default defaultObject = getDefault(dataReader, dataType);
                    // Ordinal is set before the Add, so the first row gets 0, the second 1 and so
                    // on. Numbering starts again at 0 for each call, so in GetDefaults() each
                    // type's defaults begin at 0.
                    defaultObject.Ordinal = defaultList.Count;
                    defaultList.Add(defaultObject);
                }
            }
            return defaultList;
        }

        /// <summary>
        /// Ruft eine Liste aller Standards eines gesetzen Objektdatentyps ab.
        /// </summary>
        /// <param name="dataTypeGuid">Technische Objektdatentyp-ID</param>
        /// <returns>Liste aller Standards</returns>
        public DefaultCollection GetDefaults(Guid dataTypeGuid)
        {
            try
            {
                var defaultCollection = new DefaultCollection(dataTypeGuid);

                if (AppContext == null)
                    return defaultCollection;

                initDatabase();
                // The returned type is used without a null check, both for the parameter and for
                // building each default.
                var dataType = GetDataType(dataTypeGuid);

                using (var dbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_GetByObjectDataType"))
                {
                    db.AddInParameter(dbCommand, "ObjectDataTypeID", DbType.Guid, dataType.Guid);
                    defaultCollection.AddRange(getDefaults(dbCommand, dataType));
                }
                return defaultCollection;
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Builds one Default from the current reader row. It starts from the shape
        /// dataType.CreateDefault gives it, then fills ID, system flag and one value per default
        /// property.
        /// </summary>
        private Default getDefault(IDataReader dataReader, DataType dataType)
        {
            var defaultObject = dataType.CreateDefault();

            defaultObject.Guid = (Guid)dataReader["ID"];
            defaultObject.IsSystemObject = (bool)dataReader["IsSystemObject"];
            
            // Each property reads the column named by its FieldName, so the result set must
            // contain a column for every default property of the type.
            foreach (DefaultProperty property in defaultObject.DefaultProperties)
            {
                switch (property.DataType)
                {
                    // String, NText and any type not listed are read as text. A NULL
                    // column gives DBNull.ToString(), an empty string, not null.
                    default:
                        property.TextValue = dataReader[property.FieldName].ToString();
                        break;
                    // The cast unboxes the column value, so the column must come back as exactly
                    // int. Otherwise an InvalidCastException is raised.
                    case DataTypes.Int:
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal(property.FieldName)))
                            property.IntValue = (int)dataReader[property.FieldName];
                        else
                            property.IntValue = int.MinValue;// Das wird genutzt um den Defaultwert später aus der Eigenschaft herauszuholen
                        break;
                    // NULL values become markers: DateTime.MinValue here, double.MinValue and
                    // decimal.MinValue below. StoreDefaults swaps each marker for the property's
                    // default value before saving.
                    case DataTypes.DateTime:
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal(property.FieldName)))
                            property.DateTimeValue = (DateTime)dataReader[property.FieldName];
                        else
                            property.DateTimeValue = DateTime.MinValue;
                        break;
                    case DataTypes.Double:
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal(property.FieldName)))
                            property.DoubleValue = (double)dataReader[property.FieldName];
                        else
                            property.DoubleValue = double.MinValue;
                        break;
                    // Bool has no marker. NULL reads as false and cannot later be told apart from
                    // a stored false.
                    case DataTypes.Bool:
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal(property.FieldName)))
                            property.BoolValue = (bool)dataReader[property.FieldName];
                        else
                            property.BoolValue = false;
                        break;
                    case DataTypes.Decimal:
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal(property.FieldName)))
                            property.DecimalValue = (decimal)dataReader[property.FieldName];
                        else
                            property.DecimalValue = decimal.MinValue;
                        break;
                    // NULL reads as Guid.Empty, and StoreDefaults writes that value back
                    // unchanged.
                    case DataTypes.Guid:
                        if (!dataReader.IsDBNull(dataReader.GetOrdinal(property.FieldName)))
                            property.GuidValue = (Guid)dataReader[property.FieldName];
                        else
                            property.GuidValue = Guid.Empty;
                        break;
                }
            }
            return defaultObject;
        }

        /// <summary>
        /// Loads the defaults of one type with its own command. Unlike the other getDefaults
        /// overload, it leaves each Ordinal as CreateDefault set it.
        /// </summary>
        private DefaultCollection getDefaults(DataType dataType)
        {
            try
            {
                var defaultCollection = new DefaultCollection(dataType.Guid);

                if (AppContext == null)
                    return defaultCollection;
                
                initDatabase();

                using (var dbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_GetByObjectDataType"))
                {
                    db.AddInParameter(dbCommand, "ObjectDataTypeID", DbType.Guid, dataType.Guid);
                    using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            var defaultObject = getDefault(dataReader, dataType);
                            defaultCollection.Add(defaultObject);
                        }
                    }
                    return defaultCollection;
                }
            }
            catch (Exception exception)
            {
                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Speichert eine Standardsammlung.
        /// </summary>
        /// <param name="dataTypeGuid">Technische Objektdatentyp-ID</param>
        /// <param name="defaults">Zu speichernde Standardsammlung</param>
        /// <returns>Erfolg</returns>
        public bool StoreDefaults(Guid dataTypeGuid, DefaultCollection defaults)
        {
            // Makes the stored defaults of a type match the passed collection in one transaction.
            // It deletes the stored defaults that are missing from the collection, then writes
            // every default in the collection.
            DbConnection dbConnection = null;
            DbTransaction dbTransaction = null;

            try
            {
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                initDatabase();

                dbConnection = db.CreateConnection();
                dbConnection.Open();
                dbTransaction = dbConnection.BeginTransaction();

                //Löscht alle Defaults, die in der Datenbank zu der Objektdatentypen vorhanden sind, aber nicht übergeben wurden
                var deleteDefaultsDefaultList = GetDefaults(dataTypeGuid);
                // This list is loaded by GetDefaults without the transaction, so it reflects what
                // was stored before this call.
                foreach (Default defaultObject in deleteDefaultsDefaultList)
                {
                    // Defaults are matched by Guid. A stored default whose ID is absent from the
                    // collection is deleted, and the rest are overwritten by the loop below.
                    if (!defaults.Exists(defaultObject.Guid))
                    {
                        using (var deleteDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_Delete"))
                        {
                            db.AddInParameter(deleteDbCommand, "ID", DbType.Guid, defaultObject.Guid);
                            db.ExecuteNonQuery(deleteDbCommand, dbTransaction);
                        }
                    }
                }

                int ordinal = 0;
                // Ordinal restarts at 0 and follows the order of the collection, so the first
                // default gets 0, the second 1, and so on.
                foreach (Default defaultObject in defaults)
                {
                    // The update procedure is called for every default in the collection, with no
                    // branch between new and already stored entries.
                    using (var dbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_Update"))
                    {
                        db.AddInParameter(dbCommand, "ID", DbType.Guid, defaultObject.Guid);
                        db.AddInParameter(dbCommand, "ObjectDataTypeID", DbType.Guid, dataTypeGuid);
                        db.AddInParameter(dbCommand, "IsSystemObject", DbType.Boolean, defaultObject.IsSystemObject);
                        // The ordinal is passed as Int16. Since ordinal++ is a post-increment, the
                        // current value is sent first and then raised.
                        db.AddInParameter(dbCommand, "Ordinal", DbType.Int16, ordinal++);
                        // The format used by ToString("S") is defined in Default, and its result
                        // is stored in the Value column.
                        db.AddInParameter(dbCommand, "Value", DbType.String, defaultObject.ToString("S"));
                        db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);

                        // Parameter names come from each property's FieldName, so the set of
                        // parameters differs from one data type to the next.
                        foreach (DefaultProperty property in defaultObject.DefaultProperties)
                        {
                            switch (property.DataType)
                            {
                                case DataTypes.String:
                                case DataTypes.NText:
                                    db.AddInParameter(dbCommand, property.FieldName, DbType.String, property.TextValue);
                                    break;
                                case DataTypes.Int:
                                    // The MinValue marker that getDefault set for a NULL column is
                                    // replaced by the property's default value. This happens in
                                    // place, so the caller's object is changed too. For example,
                                    // an Int field read as NULL is written as DefaultIntValue.
                                    if (property.IntValue.Equals(int.MinValue))
                                        property.IntValue = property.DefaultIntValue;

                                    db.AddInParameter(dbCommand, property.FieldName, DbType.Int32, property.IntValue);
                                    break;
                                case DataTypes.DateTime:
                                    if (property.DateTimeValue.Equals(DateTime.MinValue))
                                        property.DateTimeValue = property.DefaultDateTimeValue;

                                    db.AddInParameter(dbCommand, property.FieldName, DbType.DateTime, property.DateTimeValue);
                                    break;
                                case DataTypes.Double:
                                    if (property.DoubleValue.Equals(double.MinValue))
                                        property.DoubleValue = property.DefaultDoubleValue;

                                    db.AddInParameter(dbCommand, property.FieldName, DbType.Double, property.DoubleValue);
                                    break;
                                // Bool and Guid have no marker to replace and are written exactly
                                // as they are.
                                case DataTypes.Bool:
                                    db.AddInParameter(dbCommand, property.FieldName, DbType.Boolean, property.BoolValue);
                                    break;
                                case DataTypes.Decimal:
                                    if (property.DecimalValue.Equals(decimal.MinValue))
                                        property.DecimalValue = property.DefaultDecimalValue;

                                    db.AddInParameter(dbCommand, property.FieldName, DbType.Decimal, property.DecimalValue);
                                    break;
                                case DataTypes.Guid:
                                    db.AddInParameter(dbCommand, property.FieldName, DbType.Guid, property.GuidValue);
                                    break;
                            }
                        }
                        // The command runs on the shared transaction, so a failure on any default
                        // also undoes the deletions made above.
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    }
                }

                // The commit happens only after every delete and every update has succeeded.
                dbTransaction.Commit();
                dbConnection.Close();

                return true;
            }
            catch (Exception exception)
            {
                if (dbTransaction != null)
                    dbTransaction.Rollback();
                if (dbConnection != null)
                    dbConnection.Close();

                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }

        /// <summary>
        /// Prüft, ob der Standard gelöscht werden kann.
        /// </summary>
        /// <param name="guid">Technische Standard-ID</param>
        /// <returns>Kolidiert der Standard-Datensatz durch andere verknüpfte Datensätze</returns>
        public bool CanDeleteDefault(Guid guid)
        {
            // Tests whether a default could be deleted. It runs the real delete inside a
            // transaction and rolls it back even when it succeeds. True means the server accepted
            // the delete.
            DbConnection dbConnection = null;
            DbTransaction dbTransaction = null;

            try
            {
                if (AppContext == null)
                    throw new SecurityException(Properties.Resources.NoUserAuthenticated);

                initDatabase();

                dbConnection = db.CreateConnection();
                dbConnection.Open();
                dbTransaction = dbConnection.BeginTransaction();

                // The command is the same stored procedure that DeleteDefault uses, so the test
                // matches what a real delete would do.
                using (var deleteDbCommand = db.GetStoredProcCommand("symbollib_ObjectData_Defaults_Delete"))
                {
                    db.AddInParameter(deleteDbCommand, "ID", DbType.Guid, guid);
                    db.ExecuteNonQuery(deleteDbCommand, dbTransaction);
                }

                // Rolled back on purpose, so a successful probe leaves the default in place.
                dbTransaction.Rollback();
                dbConnection.Close();
                return true;
            }
            catch (SqlException)
            {
                // Any SqlException means the server rejected the delete. After rolling back and
                // closing, the method reports false without logging.
                if (dbTransaction != null)
                    dbTransaction.Rollback();
                if (dbConnection != null)
                    dbConnection.Close();

                return false;
            }
            catch (Exception exception)
            {
                // Every exception other than SqlException is treated as a real failure: the
                // transaction is rolled back, the connection closed, the error logged and
                // rethrown.
                if (dbTransaction != null)
                    dbTransaction.Rollback();
                if (dbConnection != null)
                    dbConnection.Close();

                Log.LogEntry(99, exception.ToString(), LogCategories.SqlLibrary, TraceEventType.Error);
                throw exception;
            }
        }
    }
}
