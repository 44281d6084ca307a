/*
 * Reads and writes paint objects and object-data type definitions through stored procedures of an
 * Enterprise Library Database, and keeps a paint-object cache in step with each successful read or
 * write. Paint-object rows become PaintObject instances in readPaintobject, where nullable parent
 * and symbol columns map to Guid.Empty or to unset slots; the update, rename, move and delete
 * methods write to the database first and touch the cache only afterwards. Data types are built in
 * two stages: all data properties are loaded first, then each type row gets its property mappings
 * by matching mapping rows against that preloaded collection. Stored default values arrive as text
 * and are turned into typed defaults by readDefaultValue, for properties and mappings alike. Most
 * methods check AppContext before calling initDatabase and using db; some throw SecurityException
 * without it, while the readers return empty results or null.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Class to deal with functionality around symbol library. 
    /// </summary>
    public partial class SymbolLibManager: ManagerBase
    {
        /// <summary>
        /// Builds a PaintObject from the current row of an open reader without advancing it, so the
        /// caller must already have called Read. A DBNull Parent becomes Guid.Empty, and each
        /// non-null SymbolB to SymbolG column is resolved through GetSymbol and stored as a
        /// reference from CreateReference. A missing symbol, or a CreateReference that throws,
        /// leaves that slot unset; the failure is only logged. Required columns are cast directly,
        /// so a DBNull or differently typed ID, ObisGroupA or HasMeteringPoint throws. The finished
        /// object is written to the cache before it is returned.
        /// </summary>
        private PaintObject readPaintobject(IDataReader dataReader)
        {
            PaintObject paintObject = new PaintObject();

            //Set the name.
            paintObject.Name = dataReader["Name"].ToString();

            //Set the parent guid.
            if(!dataReader.IsDBNull(dataReader.GetOrdinal("Parent")))
            {
                paintObject.Parent = (Guid)dataReader["Parent"];
            }
            else
            {
                //If the parent is DBNull.
                paintObject.Parent = Guid.Empty;
            }


            paintObject.FieldNumber = "";
            paintObject.Guid = (Guid)dataReader["ID"];
            // The column is unboxed as byte before the enum conversion, so it must hold a boxed
            // byte; any other boxed type throws InvalidCastException. A byte with no named
            // ObisGroupA member still converts without error.
            byte obisgroup = (byte)dataReader["ObisGroupA"];
            paintObject.ObisGroupA = (ObisGroupA)obisgroup;

            // Enum.Parse takes the stored text as a member name or a numeric string. Text that
            // matches no member throws ArgumentException, which is not caught here and escapes to
            // the caller. Type on the next line is parsed the same way.
            paintObject.PotentialAssociation = (PotentialAssociation)Enum.Parse(typeof(PotentialAssociation), dataReader["PotentialAssociationType"].ToString());

            paintObject.Type = (PaintObjectType)Enum.Parse(typeof(PaintObjectType), dataReader["Type"].ToString());

            if(!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolB")))
            {
                // GetSymbol is called once for each non-null symbol column, so a row with all six
                // symbols set makes six GetSymbol calls.
                Symbol symbolB = this.GetSymbol((Guid)dataReader["SymbolB"]);
                if(symbolB != null)
                {
                    try
                    {
                        paintObject.SymbolB = symbolB.CreateReference();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                    }
                }
            }

            if(!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolC")))
            {
                Symbol symbolC = this.GetSymbol((Guid)dataReader["SymbolC"]);
                if(symbolC != null)
                {
                    try
                    {
                        paintObject.SymbolC = symbolC.CreateReference();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                    }
                }
            }

            if(!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolD")))
            {
                Symbol symbolD = this.GetSymbol((Guid)dataReader["SymbolD"]);
                if(symbolD != null)
                {
                    try
                    {
                        paintObject.SymbolD = symbolD.CreateReference();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                    }
                }
            }

            if(!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolE")))
            {
                Symbol symbolE = this.GetSymbol((Guid)dataReader["SymbolE"]);
                if(symbolE != null)
                {
                    try
                    {
                        paintObject.SymbolE = symbolE.CreateReference();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                    }
                }
            }

            if(!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolF")))
            {
                Symbol symbolF = this.GetSymbol((Guid)dataReader["SymbolF"]);
                if(symbolF != null)
                {
                    try
                    {
                        paintObject.SymbolF = symbolF.CreateReference();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                    }
                }
            }

            if(!dataReader.IsDBNull(dataReader.GetOrdinal("SymbolG")))
            {
                Symbol symbolG = this.GetSymbol((Guid)dataReader["SymbolG"]);
                if(symbolG != null)
                {
                    try
                    {
                        paintObject.SymbolG = symbolG.CreateReference();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                    }
                }
            }

            // ImageData is assigned only when the Image column is not null. A value that is not a
            // byte array makes the cast throw; the error is logged and ImageData stays unset, so
            // the row still loads.
            if(!dataReader.IsDBNull(dataReader.GetOrdinal("Image")))
            {
                try
                {
                    paintObject.ImageData = (byte[])dataReader["Image"];
                }
                catch(Exception e)
                {
                    Log.LogEntry(99, e.Message, LogCategories.Symbol, System.Diagnostics.TraceEventType.Error);
                }
            }

            // HasMeteringPoint is cast straight to bool, so a DBNull here throws before the object
            // reaches the cache.
            paintObject.HasMeteringPoint = (bool)dataReader["HasMeteringPoint"];

            updatePaintObjectInCache(paintObject);

            return paintObject;
        }
           
       

        /// <summary>
        /// Returns the names of the objects using this paintobject.
        /// </summary>
        /// <param name="guid">Guid of a paintobject.</param>
        /// <returns></returns>
        public string[] GetPaintobjectUsage(Guid guid)
        {
            // Every failure is wrapped in a new Exception that carries the original as
            // InnerException. This includes the SecurityException thrown when there is no
            // AppContext, so callers must inspect the inner exception to tell an authentication
            // problem from a database error.
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand cmd = db.GetStoredProcCommand("symbollib_PaintObjects_GetUsage"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                        // Names are collected in reader order, one per row, and duplicates are
                        // kept. A paint object with no users yields an empty array, never null.
                        List<String> list = new List<string>();
                        using (IDataReader reader = db.ExecuteReader(cmd))
                        {
                            while (reader.Read())
                            {
                                list.Add(reader["Name"].ToString());
                            }
                        }
                        return list.ToArray();
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }                  
            }
            catch (Exception e)
            {
                throw new Exception("Fehler beim Lesen eines Zeichenobjekts: SymbolLibManager.???", e);
            }
        }

        /// <summary>
        /// Updates all information about a paintobject.
        /// </summary>
        /// <param name="paintobject">PaintObject to update.</param>
        /// <returns></returns>
        public Boolean UpdatePaintobject(PaintObject paintObject)
        {
            // Null is rejected before the try, so ArgumentNullException reaches the caller
            // unwrapped; database errors are wrapped by the catch at the end.
            if (paintObject == null)
            {
                throw new ArgumentNullException("paintobject");
            }

            try
            {
                initDatabase();

                // Every call sends the full set of parameters. A nullable value that is not set
                // becomes a parameter without a value rather than being left out, so the parameter
                // list keeps the same shape either way.
                using (DbCommand queryCmd = db.GetStoredProcCommand("symbollib_PaintObjects_Update"))
                {
                    db.AddInParameter(queryCmd, "ID", DbType.Guid, paintObject.Guid);
                    db.AddInParameter(queryCmd, "Name", DbType.String, paintObject.Name);

                    // Guid.Empty is the in-memory sign of no parent, mirroring readPaintobject,
                    // which maps a DBNull Parent to Guid.Empty. Here the parameter is added
                    // without a value instead of sending the empty Guid.
                    if (paintObject.Parent == Guid.Empty)
                    {
                        db.AddInParameter(queryCmd, "Parent", DbType.Guid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "Parent", DbType.Guid, paintObject.Parent);
                    }

                    // Written back as a byte, the same width readPaintobject unboxes it as.
                    // PotentialAssociation and Type go out as their ToString text, which
                    // Enum.Parse on read accepts.
                    db.AddInParameter(queryCmd, "ObisGroupA", DbType.Byte, (byte)paintObject.ObisGroupA);

                    db.AddInParameter(queryCmd, "PotentialAssociationType", DbType.String, paintObject.PotentialAssociation.ToString());

                    db.AddInParameter(queryCmd, "ChangedBy", System.Data.DbType.String, AppContext.UserName);

                    // Each symbol slot is written as the SymbolGuid of its reference, or as a
                    // parameter without a value when the slot is null. A slot that readPaintobject
                    // left unset, because its symbol was missing or CreateReference failed, is
                    // therefore sent without a value on the next update.
                    if (paintObject.SymbolB != null)
                    {
                        db.AddInParameter(queryCmd, "SymbolB", DbType.Guid, paintObject.SymbolB.SymbolGuid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "SymbolB", DbType.Guid);
                    }


                    if (paintObject.SymbolC != null)
                    {
                        db.AddInParameter(queryCmd, "SymbolC", DbType.Guid, paintObject.SymbolC.SymbolGuid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "SymbolC", DbType.Guid);
                    }


                    if (paintObject.SymbolD != null)
                    {
                        db.AddInParameter(queryCmd, "SymbolD", DbType.Guid, paintObject.SymbolD.SymbolGuid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "SymbolD", DbType.Guid);
                    }


                    if (paintObject.SymbolE != null)
                    {
                        db.AddInParameter(queryCmd, "SymbolE", DbType.Guid, paintObject.SymbolE.SymbolGuid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "SymbolE", DbType.Guid);
                    }


                    if (paintObject.SymbolF != null)
                    {
                        db.AddInParameter(queryCmd, "SymbolF", DbType.Guid, paintObject.SymbolF.SymbolGuid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "SymbolF", DbType.Guid);
                    }


                    if (paintObject.SymbolG != null)
                    {
                        db.AddInParameter(queryCmd, "SymbolG", DbType.Guid, paintObject.SymbolG.SymbolGuid);
                    }
                    else
                    {
                        db.AddInParameter(queryCmd, "SymbolG", DbType.Guid);
                    }

                    db.AddInParameter(queryCmd, "Type", DbType.String, paintObject.Type.ToString());

                    // If adding the image parameter throws, the error is logged and an Image
                    // parameter without a value is added in its place, so the procedure still
                    // receives every parameter.
                    try
                    {
                        db.AddInParameter(queryCmd, "Image", DbType.Binary, paintObject.ImageData);
                    }
                    catch (Exception e)
                    {                        
                        Log.LogEntry(999, e.Message + " - No image data stored.", LogCategories.Symbol);
                        db.AddInParameter(queryCmd, "Image", DbType.Binary);
                    }

                    db.AddInParameter(queryCmd, "HasMeteringPoint", DbType.Boolean, paintObject.HasMeteringPoint);

                    // The cache is updated only after ExecuteNonQuery returns, so a failed update
                    // leaves the cached entry as it was. The method returns true on success and
                    // reports every failure as a wrapped exception, never as false.
                    db.ExecuteNonQuery(queryCmd);

                    updatePaintObjectInCache(paintObject);
                    return true;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Fehler beim Aktualisieren eines Zeichenobjekts: SymbolLibManager.UpdatePaintobject(PaintObject paintobject)", e);
            }
        }

        /// <summary>
        /// Deletes a paintobject in database from the appropriate table.
        /// </summary>
        /// <param name="paintobject">PaintObject to delete.</param>
        /// <returns></returns>
        public Boolean DeletePaintobject(PaintObject paintObject)
        {
            // Null is checked outside the try. The catch below rethrows with a bare throw, so the
            // original exception and its stack trace reach the caller unchanged; the same holds
            // for RenamePaintObject and MovePaintObject.
            if (paintObject == null)
            {
                throw new ArgumentNullException("paintObject");
            }

            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand deleteCmd = db.GetStoredProcCommand("symbollib_PaintObjects_Delete"))
                    {
                        db.AddInParameter(deleteCmd, "ID", DbType.Guid, paintObject.Guid);
                        db.ExecuteNonQuery(deleteCmd);

                        // The cache entry is removed only after the delete succeeds, so a failed
                        // delete does not drop a cached object whose row still exists.
                        removePaintObjectFromCache(paintObject);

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
        /// Renames a paintObject in database.
        /// </summary>
        /// <param name="paintObject">PaintObject to rename.</param>
        /// <param name="newName">New name of this PaintObject.</param>
        /// <returns></returns>
        public Boolean RenamePaintObject(PaintObject paintObject, string newName)
        {
            // newName is passed on as given, including null or empty text; this method does no
            // validation of its own.
            if (paintObject == null)
            {
                throw new ArgumentNullException("paintObject");
            }

            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                // The rename procedure is told the object's kind through the objectType string
                // taken from ObjectType.ToString(), along with the ID.
                using (DbCommand renameCmd = db.GetStoredProcCommand("symbollib_General_Rename"))
                {
                    db.AddInParameter(renameCmd, "ID", DbType.Guid, paintObject.Guid);
                    db.AddInParameter(renameCmd, "objectType", DbType.String, paintObject.ObjectType.ToString());
                    db.AddInParameter(renameCmd, "NewName", DbType.String, newName);

                    db.ExecuteNonQuery(renameCmd);

                    // Name and cache change only after the database call succeeds, so a failed
                    // rename leaves the in-memory object untouched.
                    paintObject.Name = newName;
                    updatePaintObjectInCache(paintObject);

                    return true;
                }
            }
            catch (Exception)
            {                 
                throw;
            }
        }

        /// <summary>
        /// Moves a paintobject in database.
        /// </summary>
        /// <param name="paintObject">PaintObject to move.</param>
        /// <param name="newParent">New parent of this PaintObject.</param>
        /// <returns></returns>
        public Boolean MovePaintObject(PaintObject paintObject, Guid newParent)
        {
            if (paintObject == null)
            {
                throw new ArgumentNullException("paintObject");
            }

            try
            {
                if (AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand moveCmd = db.GetStoredProcCommand("symbollib_General_Move"))
                {
                    db.AddInParameter(moveCmd, "ID", DbType.Guid, paintObject.Guid);

                    db.AddInParameter(moveCmd, "objectType", DbType.String, paintObject.ObjectType.ToString());

                    // Guid.Empty means no parent, as in readPaintobject and UpdatePaintobject, and
                    // is sent as a parameter without a value.
                    if (newParent.Equals(Guid.Empty))
                    {
                        db.AddInParameter(moveCmd, "NewParent", DbType.Guid);
                    }
                    else
                    {
                        db.AddInParameter(moveCmd, "NewParent", DbType.Guid, newParent);
                    }

                    db.ExecuteNonQuery(moveCmd);

                    // For a move to no parent, Parent becomes Guid.Empty, which is also what
                    // readPaintobject would produce on the next read.
                    paintObject.Parent = newParent;
                    updatePaintObjectInCache(paintObject);

                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks if a specific datatype exists.
        /// </summary>
        /// <param name="objectDataTypeGuid">Guid of the object datatype.</param>
        /// <returns></returns>
        public Boolean DataTypeExists(Guid objectDataTypeGuid)
        {
            // The answer comes back through the ItemExists output parameter rather than a result
            // set, hence ExecuteNonQuery followed by GetParameterValue. If the output arrives as
            // DBNull, the Boolean cast throws InvalidCastException. Like every other error,
            // including the SecurityException for a missing AppContext, it is logged and rethrown.
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand checkCmd = db.GetStoredProcCommand("symbollib_ObjectData_Types_Exists"))
                    {
                        db.AddInParameter(checkCmd, "ID", DbType.Guid, objectDataTypeGuid);
                        db.AddOutParameter(checkCmd, "ItemExists", DbType.Boolean, 0);

                        db.ExecuteNonQuery(checkCmd);

                        return (Boolean)db.GetParameterValue(checkCmd, "ItemExists");
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Checks whether a specific property exists or not.
        /// </summary>
        /// <param name="guid">Guid of the property.</param>
        /// <returns></returns>
        public Boolean PropertyExists(Guid guid)
        {
            // Follows the same pattern as DataTypeExists against the properties procedure: the
            // result is read from the ItemExists output parameter, and errors are logged under
            // ObjectData and rethrown.
            try
            {
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand checkCmd = db.GetStoredProcCommand("symbollib_ObjectData_Properties_Exists"))
                    {
                        db.AddInParameter(checkCmd, "ID", DbType.Guid, guid);
                        db.AddOutParameter(checkCmd, "ItemExists", DbType.Boolean, 0);

                        db.ExecuteNonQuery(checkCmd);

                        return (Boolean)db.GetParameterValue(checkCmd, "ItemExists");
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Gets a collection of all existing datatypes.
        /// </summary>
        /// <returns></returns>
        public Obveza.VisualEnergy4.Definitions.ObjectData.DataTypeCollection GetDataTypes()
        {
            // Without an AppContext this returns an empty collection instead of throwing
            // SecurityException, so an empty result does not by itself mean there are no types.
            try
            {
                Obveza.VisualEnergy4.Definitions.ObjectData.DataTypeCollection list = new Definitions.ObjectData.DataTypeCollection();

                if (AppContext != null)
                {
                    initDatabase();

                    //Add all available properties to a collection
                    //that will be used for assigning properties to the
                    //datatypes.
                    Definitions.ObjectData.DataPropertyCollection properties = GetDataProperties();

                    // All properties are fetched once before the loop and shared by every row, so
                    // they are not reloaded per type. Each type row still costs one further
                    // mapping query through getDataType while this reader is open.
                    using (DbCommand getCmd = db.GetStoredProcCommand("symbollib_ObjectData_Types_GetAll"))
                    {
                        using (IDataReader reader = db.ExecuteReader(getCmd))
                        {
                            while (reader.Read())
                            {
                                Obveza.VisualEnergy4.Definitions.ObjectData.DataType type = getDataType(reader, properties);
                                list.Add(type);
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Gets a collection of all existing data properties.
        /// </summary>
        /// <returns></returns>
        internal Definitions.ObjectData.DataPropertyCollection readDataProperties()
        {
            // Builds one DataProperty per row of the properties procedure. ID, DataType and
            // IsSystemObject must be present: constructing a Guid from the text of a DBNull,
            // calling Enum.Parse on empty text, or casting DBNull to bool all throw. A DBNull
            // DefaultValue becomes null through as string and is then ignored by readDefaultValue.
            // Without an AppContext the collection comes back empty.
            try
            {
                Definitions.ObjectData.DataPropertyCollection list = new Definitions.ObjectData.DataPropertyCollection();

                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getCmd = db.GetStoredProcCommand("symbollib_ObjectData_Properties_GetAll"))
                    {
                        using (IDataReader reader = db.ExecuteReader(getCmd))
                        {
                            while (reader.Read())
                            {
                                // ID is turned into text and parsed back, so this works whether
                                // the provider returns the column as a Guid or as its string form.
                                Guid guid = new Guid(reader["ID"].ToString());

                                // Name, Format, Unit and Description use as string and therefore
                                // stay null on DBNull.
                                string name = reader["Name"] as string;

                                string format = reader["Format"] as string;

                                string unit = reader["Unit"] as string;

                                string description = reader["Description"] as string;

                                Definitions.ObjectData.DataTypes datatype = (Obveza.VisualEnergy4.Definitions.ObjectData.DataTypes)Enum.Parse
                                    (typeof(Obveza.VisualEnergy4.Definitions.ObjectData.DataTypes), reader["DataType"].ToString());

                                bool issystem = (bool)reader["IsSystemObject"];

                                // Unlike the text columns above, these two become empty strings on
                                // DBNull rather than null.
                                string regEx = reader.IsDBNull(reader.GetOrdinal("RegularExpression"))
                                    ? "" : reader["RegularExpression"] as string;

                                string error = reader.IsDBNull(reader.GetOrdinal("ValidationErrorMessage"))
                                    ? "" : reader["ValidationErrorMessage"] as string;

                                Definitions.ObjectData.DataProperty pro = new Obveza.VisualEnergy4.Definitions.ObjectData.DataProperty();
                                pro.DataType = datatype;
                                pro.Description = description;
                                pro.Format = format;
                                pro.Guid = guid;
                                pro.IsSystemObject = issystem;
                                pro.Name = name;
                                pro.RegularExpression = regEx;
                                pro.Unit = unit;
                                pro.ValidationErrorMessage = error;

                                // The stored default, so that a copy of this definition keeps it.
                                readDefaultValue(pro, reader["DefaultValue"] as string);

                                list.Add(pro);
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Gets a collection of all existing data properties.
        /// </summary>
        /// <returns></returns>
        public Definitions.ObjectData.DataPropertyCollection GetDataProperties()
        {
            // A public wrapper over readDataProperties. An error is logged there, logged again
            // here, and then rethrown.
            try
            {
                return readDataProperties();
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Reads a datatype from the database with a specified guid.
        /// </summary>
        /// <param name="guid">Guid of the datatype.</param>
        /// <returns></returns>
        public Definitions.ObjectData.DataType GetDataType(Guid guid)
        {
            // Returns null when there is no AppContext or when the procedure yields no row; if
            // several rows arrive, only the first is used. One call costs a properties query, the
            // type query and one mapping query.
            try
            {
                Definitions.ObjectData.DataType type = null;

                if (AppContext != null)
                {
                    initDatabase();

                    //Add all available properties to a collection
                    //that will be used for assigning properties to the
                    //datatypes.
                    Definitions.ObjectData.DataPropertyCollection properties = GetDataProperties();

                    using (DbCommand cmd = db.GetStoredProcCommand("symbollib_ObjectData_Types_Get"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                        using (IDataReader reader = db.ExecuteReader(cmd))
                        {
                            if (reader.Read())
                            {
                                type = getDataType(reader, properties);
                            }
                        }
                    }
                }
                return type;
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Constructs a DataType by using a dataReader and a collection of
        /// available properties with the addition of mapping information from
        /// the database.
        /// </summary>
        /// <param name="dataReader">DataReader to get raw type data from.</param>
        /// <param name="properties">Details of properties which the type may use.</param>
        /// <returns></returns>
        private Definitions.ObjectData.DataType getDataType(IDataReader dataReader, Definitions.ObjectData.DataPropertyCollection properties)
        {
            // Reads the type's own columns from the current row, then fetches its property
            // mappings with a further query, resolved against the preloaded properties. Name and
            // Description become null on DBNull, while a DBNull IsSystemObject throws; every error
            // is logged and rethrown.
            try
            {
                //guid
                Guid guid = new Guid(dataReader["ID"].ToString());

                //Create new instance os DataType.
                Definitions.ObjectData.DataType type = new Obveza.VisualEnergy4.Definitions.ObjectData.DataType();

                type.Guid = guid;

                type.Name = dataReader["Name"] as string;

                type.Description = dataReader["Description"] as string;

                type.IsSystemObject = (bool)dataReader["IsSystemObject"];

                // Mappings are looked up by this type's Guid, so each call runs another stored
                // procedure while the caller's reader is still open on the type rows.
                type.Properties = getPropertyMappings(guid, properties);

                return type;
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Sets the typed default of the property's data type from its stored text.
        /// </summary>
        private static void readDefaultValue(Definitions.ObjectData.DataProperty property, string defaultValue)
        {
            // Null or empty text leaves every default slot untouched. The Int, DateTime, Double
            // and Decimal cases parse with the invariant culture and keep the previous slot value
            // when parsing fails. Bool and Guid parse strictly and throw FormatException on bad
            // text; the callers' catch blocks log and rethrow it, so the whole read fails. Data
            // types without a case ignore the text.
            if(!string.IsNullOrEmpty(defaultValue))
            {
                // The stored default is text; this switch converts it to
                // the typed default slot that matches the property's data
                // type. Data types with no case here keep the text unused.
                switch(property.DataType)
                {
                    case Definitions.ObjectData.DataTypes.String:
                    case Definitions.ObjectData.DataTypes.NText:
                        {
                            property.DefaultTextValue = defaultValue;
                            break;
                        }
                    case Definitions.ObjectData.DataTypes.Int:
                        {
                            int value = 0;
                            // NumberStyles.Integer allows only an optional sign and surrounding
                            // white space: "42" and " -7 " set the value, while "4.2" or "1,000"
                            // fail and leave DefaultIntValue unchanged.
                            if (!Int32.TryParse(defaultValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
                                break;

                            property.DefaultIntValue = value;
                            break;
                        }
                    case Definitions.ObjectData.DataTypes.DateTime:
                        {                                                    
                            DateTime value;
                            // The invariant culture reads numeric dates month first, so day-first
                            // text may fail or be read with day and month swapped; a failure
                            // leaves the slot as it was.
                            if (!DateTime.TryParse(defaultValue, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
                                break;

                            property.DefaultDateTimeValue = value;
                            break;
                        }
                    case Definitions.ObjectData.DataTypes.Double:
                        {
                            double value;
                            // NumberStyles.Float allows a decimal point and an exponent but no
                            // thousands separator: "1.5" gives 1.5 and "2e3" gives 2000, while
                            // "1,5" fails and nothing is set.
                            if(!double.TryParse(defaultValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                                break;

                            property.DefaultDoubleValue = value;
                            break;
                        }
                    case Definitions.ObjectData.DataTypes.Bool:
                        {
                            // bool.Parse accepts "True" or "false" in any case, with surrounding
                            // white space; "1" or "yes" throw FormatException.
                            property.DefaultBoolValue = bool.Parse(defaultValue);
                            break;
                        }
                    case Definitions.ObjectData.DataTypes.Decimal:
                        {
                            decimal value = 0.0M;
                            // "2.50" becomes 2.50M with its scale kept, and "1e3" is accepted
                            // because Float allows an exponent, giving 1000. A comma-formatted
                            // value fails and leaves the slot unchanged.
                            if(!decimal.TryParse(defaultValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                                break;

                            property.DefaultDecimalValue = value;
                            break;
                        }
                    case Definitions.ObjectData.DataTypes.Guid:
                        {
                            // new Guid accepts the usual 32-hex-digit forms, with or without
                            // hyphens or braces; any other text throws FormatException.
                            property.DefaultGuidValue = new Guid(defaultValue);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Reads a list of all available properties of a datatype.
        /// </summary>
        /// <param name="dataTypeGuid">Guid of the datatpe.</param>
        /// <param name="properties">List of available DataProperties. That means all properties from the database.</param>
        /// <returns></returns>
        private Definitions.ObjectData.PropertyMappingCollection getPropertyMappings(Guid dataTypeGuid, Definitions.ObjectData.DataPropertyCollection properties)
        {
            // Joins mapping rows to the preloaded properties, where each row's ID names a
            // property. For a match, CreateMapping on that property produces the mapping, which
            // then receives the row's own MappingID, Required, MappingIsSystemObject and
            // FieldName. Without an AppContext the result is empty.
            try
            {
                Definitions.ObjectData.PropertyMappingCollection list = new Definitions.ObjectData.PropertyMappingCollection();

                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getCmd = db.GetStoredProcCommand("symbollib_ObjectData_PropertyMappings_GetByObjectDataTypeID"))
                    {
                        db.AddInParameter(getCmd, "ObjectDataTypeID", DbType.Guid, dataTypeGuid);

                        using (IDataReader reader = db.ExecuteReader(getCmd))
                        {
                            while (reader.Read())
                            {
                                Guid propId = (Guid)reader["ID"];
                                Guid mappingId = (Guid)reader["MappingID"];

                                // A null result means the row refers to a property that is not in
                                // the supplied collection; such a row is skipped without any log
                                // entry.
                                Definitions.ObjectData.DataProperty template = properties.Find(propId);
                                if (template != null)
                                {
                                    Definitions.ObjectData.PropertyMapping pm = template.CreateMapping();
                                    pm.Guid = mappingId;

                                    pm.Required = (bool)reader["Required"];

                                    pm.IsSystemObject = (bool)reader["MappingIsSystemObject"];

                                    pm.FieldName = reader["FieldName"].ToString();

                                    // A DBNull mapping default becomes an empty string, which
                                    // readDefaultValue ignores, so pm keeps whatever defaults
                                    // CreateMapping gave it. A non-empty value is converted by
                                    // pm's DataType and replaces the matching slot.
                                    string defaultValue = reader.IsDBNull(reader.GetOrdinal("DefaultValue"))
                                        ? "" : reader["DefaultValue"] as string;

                                    // pm is passed where a DataProperty is expected, so mapping
                                    // defaults follow the same conversion rules as property
                                    // defaults, including the exceptions for bad Bool or Guid
                                    // text.
                                    readDefaultValue(pm, defaultValue);



                                    list.Add(pm);
                                }
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception e)
            {
                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }

        /// <summary>
        /// Stores a datatype in the database.
        /// </summary>
        /// <param name="dataType">DataType to be stored.</param>
        /// <returns></returns>
        public Boolean StoreDataType(Definitions.ObjectData.DataType dataType)
        {
            // DataTypeExists runs first and itself throws SecurityException when there is no
            // AppContext. Both branches below also demand an AppContext, so the same update
            // procedure is used whether or not the type exists. A null dataType fails at
            // dataType.Guid and is logged and rethrown.
            DbConnection connection = null;
            DbTransaction transaction = null;

            try
            {
                if (DataTypeExists(dataType.Guid) == true)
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

                // The connection and transaction are opened explicitly so the type update can run
                // inside the transaction. They live in locals declared before the try, so the
                // catch can roll back and close them.
                connection = db.CreateConnection();
                connection.Open();
                transaction = connection.BeginTransaction();

                using (DbCommand cmd = db.GetStoredProcCommand("symbollib_ObjectData_Types_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, dataType.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, dataType.Name);
                    db.AddInParameter(cmd, "Description", DbType.String, dataType.Description);
                    db.AddInParameter(cmd, "IsSystemObject", DbType.Boolean, dataType.IsSystemObject);
                    db.AddInParameter(cmd, "ChangedBy", System.Data.DbType.String, AppContext.UserName);

                    db.ExecuteNonQuery(cmd, transaction);

                    // storePropertyMappings is called before Commit, so an exception from it rolls
                    // back the type row written above. It receives only dataType, not the
                    // transaction.
                    storePropertyMappings(dataType);

                    transaction.Commit();
                    connection.Close();

                    return true;
                }
            }
            catch (Exception e)
            {
                // Rollback and Close run only for what was created before the failure. An
                // exception thrown before the transaction opened leaves both locals null, and both
                // steps are skipped.
                if (transaction != null)
                {
                    transaction.Rollback();
                }

                if (connection != null)
                {
                    connection.Close();
                }

                Log.LogEntry(99, e.ToString(), LogCategories.ObjectData, System.Diagnostics.TraceEventType.Error);
                throw e;
            }
        }
    }
}
