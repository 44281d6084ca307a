/*
 * Reads, writes and deletes rows of the project database's XML data store through stored
 * procedures, keyed either by a row Guid or by an object-type string. SVG pages sit on top of that
 * store: each is saved under a key built from an object's type, Guid and page number by
 * buildSvgXmlObjectType. Every database method first requires an application context and throws a
 * SecurityException without one, then calls initDatabase before building a stored-procedure
 * command on the shared db field. The SVG update methods gather related objects, have SvgManager
 * render the markup, clean it and store it through UpdateXmlData. The file also lists paint object
 * references available for linking, and reads energy benefits only when the project permission
 * check passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using Obveza.Utility.DotNet;
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Web.D3Chart;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Reflection;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// This is the manager class for a single VE5 project database. It provides methods to
    /// work with ObjectData and ObjectDataItem instances (read - create - update - delete - ...)
    /// </summary>
    /// <remarks>To create an instance of this class, please use the <see cref="ManagerFactory"/> class.</remarks>
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Methods: QuickAccess PaintObjectReference


        /// <summary>
        /// Returns the paint object references the stored procedure offers as link targets within a
        /// distribution plan, relative to linkedPaintObjectReferenceGuid. The enum type is sent as
        /// its name string. getLinkedItems only reaches the procedure, while getChilds is handed to
        /// getPaintObjectReference for every row.
        /// </summary>
        public PaintObjectReference[] GetAvailablePaintObjectReferences(Guid distributionPlanGuid, Guid linkedPaintObjectReferenceGuid, PaintObjectType type, bool getLinkedItems, bool getChilds)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext == null)
                {
                    // Thrown inside the try block, so the rethrowing catch below passes it on to
                    // the caller unchanged.
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                // initDatabase has to run before db is touched, because every command below is
                // created from that field.
                initDatabase();

                using (DbCommand selectCommand = db.GetStoredProcCommand("project_PaintObjectReferences_GetAvailableLinks"))
                {
                    // Parameter names must match the stored procedure's parameters exactly; the
                    // procedure resolves them by name, not by position.
                    db.AddInParameter(selectCommand, "DistributionPlanID", DbType.Guid, distributionPlanGuid);
                    db.AddInParameter(selectCommand, "LinkedPaintObjectReferenceID", DbType.Guid, linkedPaintObjectReferenceGuid);
                    db.AddInParameter(selectCommand, "GetLinkedItems", DbType.Boolean, getLinkedItems);
                    db.AddInParameter(selectCommand, "Type", DbType.String, type.ToString());

                    List<PaintObjectReference> returnValues = new List<PaintObjectReference>();

                    using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                    {
                        while (dataReader.Read())
                        {
                            // The shared row mapper fills the reference first; the column loop
                            // below only corrects its Name.
                            var returnValue = getPaintObjectReference(dataReader, getChilds);

                            // Scans columns from index 1 upward for one named exactly "Name"
                            // (case-sensitive Equals) and overwrites the mapped Name with it.
                            // Column 0 is never checked. When no such column exists, the Name set
                            // by getPaintObjectReference stays.
                            for (int i = 1; i < dataReader.FieldCount; i++)
                            {
                                if (dataReader.GetName(i).Equals("Name"))
                                {
                                    returnValue.Name = dataReader[i].ToString();
                                    // Stops at the first match, so a later duplicate "Name" column
                                    // is ignored.
                                    break;
                                }
                            }

                            returnValues.Add(returnValue);
                        }
                    }

                    return returnValues.ToArray();
                }
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace; unlike the energy benefit methods,
                // nothing is logged here.
                throw;
            }

        }

        /// <summary>
        /// Returns the change timestamp of the XML row with this Guid, or DateTime.MinValue when
        /// the scalar comes back null, which is the case when the procedure returns no row.
        /// </summary>
        public DateTime GetXmlDataChangeDate(Guid guid)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_GetChanged"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);

                        // The result is boxed, so it is unboxed to DateTime directly below without
                        // conversion.
                        object returnValue = ExecuteScalar(db, selectCommand);
                        if (returnValue != null)
                        {
                            return (DateTime)returnValue;
                        }
                        return DateTime.MinValue;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Same change-date lookup, keyed by an object-type string such as the SVG page keys built
        /// by buildSvgXmlObjectType.
        /// </summary>
        public DateTime GetXmlDataChangeDate(string objectType)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_GetChangedByObjectType"))
                    {
                        db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType);

                        object returnValue = ExecuteScalar(db, selectCommand);
                        DateTime changedDT = DateTime.MinValue;
                        // Any result that is not a DateTime ends as DateTime.MinValue. DBNull
                        // skips the cast. A null scalar (no row) fails the unboxing inside the
                        // try, and the empty catch swallows that. For example, a missing page
                        // yields MinValue rather than an exception.
                        if (!(returnValue is DBNull))
                        {
                            try
                            {
                                changedDT = (DateTime)returnValue;
                            }
                            catch { }
                        }
                        return changedDT;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// The three GetSvgDataChangeDate overloads build the same key that GetSvgData and
        /// UpdateSvgData use. A stored page's timestamp can therefore be compared with its source
        /// data to decide whether to regenerate it.
        /// </summary>
        public DateTime GetSvgDataChangeDate(DistributionPlan dPlan, int page)
        {
            string objecttype = buildSvgXmlObjectType(dPlan.ObjectType, dPlan.Guid, page);
            return GetXmlDataChangeDate(objecttype);
        }
        public DateTime GetSvgDataChangeDate(DistributingPlant dPlant, int page)
        {
            string objecttype = buildSvgXmlObjectType(dPlant.ObjectType, dPlant.Guid, page);
            return GetXmlDataChangeDate(objecttype);
        }
        public DateTime GetSvgDataChangeDate(DistributionPlanFolder folder, int page)
        {
            string objecttype = buildSvgXmlObjectType(folder.ObjectType, folder.Guid, page);
            return GetXmlDataChangeDate(objecttype);
        }

        /// <summary>
        /// Retrieves the xml-objecttypes that meet the query
        /// </summary>
        public string[] GetXmlObjectTypes(string queryString)
        {
            // The query string is passed to the procedure unchanged; how it matches object types
            // is decided in the database.
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_GetByObjectNameFilter"))
                    {
                        db.AddInParameter(selectCommand, "querystring", DbType.String, queryString);

                        // Read the value with db.ExecuteReader...
                        List<string> returnValue = new List<string>();
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            while (dataReader.Read())
                            {
                                // Reads the column by name; a DBNull value turns into an empty
                                // string through ToString.
                                returnValue.Add(dataReader["ObjectType"].ToString());
                            }
                        }

                        // An empty array is returned when nothing matches.
                        return returnValue.ToArray();
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// Retrieves the xml data stored for the given object type
        /// </summary>
        public string GetXmlData(string objectType)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    // Reading by object type is what the SVG page methods rely on, since each page
                    // key is an object-type string.
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_GetByObjectType"))
                    {
                        db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType);

                        // Read the value with db.ExecuteReader...
                        string returnValue = string.Empty;
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            // Only the first row is read. When there is no row, the method returns
                            // string.Empty rather than null, so callers can test with
                            // string.IsNullOrEmpty.
                            if (dataReader.Read())
                            {
                                returnValue = dataReader["Xml"].ToString();
                            }
                        }
                        return returnValue;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// Same read as the object-type overload, but selected by row Guid through
        /// project_XmlData_Get.
        /// </summary>
        public string GetXmlData(Guid guid)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_Get"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);

                        // Read the value with db.ExecuteReader...
                        string returnValue = string.Empty;
                        using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                        {
                            if (dataReader.Read())
                            {
                                returnValue = dataReader["Xml"].ToString();
                            }
                        }
                        return returnValue;
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Hands the open reader over to the caller, which then owns it and must dispose it to
        /// release its resources.
        /// </summary>
        public IDataReader GetXmlDataReader()
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_GetAll"))
                    {
                        // Read the value with db.ExecuteReader...
                        return ExecuteReader(db, selectCommand);
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// Each GetSvgData overload returns the stored markup for one page of a plan, plant or
        /// folder; the result is empty when that page was never saved.
        /// </summary>
        public string GetSvgData(DistributionPlan dPlan, int page)
        {
            string objectType = buildSvgXmlObjectType(dPlan.ObjectType, dPlan.Guid, page);
            return GetXmlData(objectType);
        }
        public string GetSvgData(DistributingPlant dPlant, int page)
        {
            string objectType = buildSvgXmlObjectType(dPlant.ObjectType, dPlant.Guid, page);
            return GetXmlData(objectType);
        }
        public string GetSvgData(DistributionPlanFolder folder, int page)
        {
            string objectType = buildSvgXmlObjectType(folder.ObjectType, folder.Guid, page);
            return GetXmlData(objectType);
        }

        /// <summary>
        /// Updates the row with this Guid and records the current context user as ChangedBy. It
        /// returns true once the procedure has run; failures surface as exceptions, never as false.
        /// </summary>
        public bool UpdateXmlData(Guid guid, string name, string xml)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_Update"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                        db.AddInParameter(selectCommand, "Name", DbType.String, name);
                        db.AddInParameter(selectCommand, "ObjectType", DbType.String, name);
                        db.AddInParameter(selectCommand, "Xml", DbType.String, xml);
                        db.AddInParameter(selectCommand, "ChangedBy", DbType.String, AppContext.UserName);
                        ExecuteNonQuery(db, selectCommand);
                    }

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Convenience overload that attributes the change to the current context user.
        /// </summary>
        public bool UpdateXmlData(string objectType, string name, string xml)
        {
            return UpdateXmlData(objectType, name, xml, this.AppContext.UserName);
        }
        /// <summary>
        /// Writes XML selected by object-type key. userName lets a caller record a user other than
        /// the current context user as ChangedBy.
        /// </summary>
        public bool UpdateXmlData(string objectType, string name, string xml, string userName)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_UpdateByObjectType"))
                    {
                        // The object type is the lookup key for the row; Name is a display label
                        // stored alongside it.
                        db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType);
                        db.AddInParameter(selectCommand, "Name", DbType.String, name);
                        db.AddInParameter(selectCommand, "Xml", DbType.String, xml);
                        db.AddInParameter(selectCommand, "ChangedBy", DbType.String, userName);
                        ExecuteNonQuery(db, selectCommand);
                    }

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Moves a stored row from oldObjectType to newObjectType and gives it a new name, for
        /// example when the object a page key was built from changes.
        /// </summary>
        public bool UpdateXmlDataObjectType(string oldObjectType, string newObjectType, string name)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_ChangeObjectType"))
                    {
                        db.AddInParameter(selectCommand, "OldObjectType", DbType.String, oldObjectType);
                        db.AddInParameter(selectCommand, "NewObjectType", DbType.String, newObjectType);
                        db.AddInParameter(selectCommand, "NewName", DbType.String, name);
                        ExecuteNonQuery(db, selectCommand);
                    }

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Renders one page of a distributing plant as SVG, strips unfilled data placeholders and,
        /// by default, stores it under the plant's page key. A null plant returns string.Empty with
        /// no side effects. paintObjectReferences is enumerated three times, so the label changes
        /// made in the first pass reach CreateCode only if the sequence yields the same instances
        /// each time.
        /// </summary>
        public string UpdateSvgData(DistributingPlant dPlant, IEnumerable<PaintObjectReference> paintObjectReferences, int page, double translateX, double translateY, double scaleFactor, string showDistributingPlantActionScript, bool saveDB = true, bool online = true)
        {
            if (dPlant != null)
            {
                // Precondition: SvgManager.SymbolLibDataTypes must already hold data types,
                // because placeholder removal further down looks data types up there.
                if (SvgManager.SymbolLibDataTypes == null || SvgManager.SymbolLibDataTypes.Count() < 1)
                {
                    throw new InvalidOperationException("SvgManager.SymbolLibDataTypes must be set before calling ProjectManager.UpdateSvgData(...)");
                }
                foreach (var paintObjectReference in paintObjectReferences)
                {
                    // Only connectors and symbols of ConnectorType.Epds get their text element
                    // changed; every other reference is rendered as it is.
                    if (paintObjectReference.Type == PaintObjectType.Connector || paintObjectReference.Type == PaintObjectType.Symbol)
                    {
                        if (paintObjectReference.ConnectorType == ConnectorType.Epds)
                        {
                            // The Epds label always shows the reference's own name, with or
                            // without a click script.
                            paintObjectReference.SvgTextI.Text = paintObjectReference.Name;
                            if (!string.IsNullOrEmpty(showDistributingPlantActionScript))
                            {
                                ObjectInfo distPlantInfo = null;
                                int linkedPage = 0;
                                // Finds the distributing plant that owns the linked reference: the
                                // linked reference's ParentGuid is looked up as a
                                // DistributingPlant.
                                var objInfo = this.GetInfo(ObjectType.PaintObjectReference, paintObjectReference.LinkedItemGuid);
                                if (objInfo != null)
                                {
                                    distPlantInfo = this.GetInfo(ObjectType.DistributingPlant, objInfo.ParentGuid);
                                    if (distPlantInfo != null)
                                    {
                                        // Integer division turns the linked reference's ordinal
                                        // into its page. For example, ordinal 25 with 10 objects
                                        // per page gives page 2, and ordinal 9 gives page 0.
                                        linkedPage = this.GetPaintObjectReference(paintObjectReference.LinkedItemGuid, false).Ordinal / SvgManager.PaintObjectsPerPage;
                                    }
                                }
                                // The pointer, blue and underline styling is applied whenever a
                                // script is given, even if no target plant was found.
                                paintObjectReference.SvgTextI.Cursor = SvgCursor.Pointer;
                                paintObjectReference.SvgTextI.Fill = Color.Blue;
                                paintObjectReference.SvgTextI.TextDecoration = SvgTextDecoration.Underline;
                                // The script is a format string: {0} receives the target plant
                                // Guid, {1} the linked page and {2} the HTML-encoded plant name.
                                // Without a target plant, OnClick is set to an empty string.
                                paintObjectReference.SvgTextI.OnClick = distPlantInfo != null ? String.Format(showDistributingPlantActionScript, distPlantInfo.Guid, linkedPage, HttpUtility.HtmlEncode(distPlantInfo.Name)) : "";
                            }
                        }
                    }
                }

                StringBuilder code;
                // Defaults used when the hierarchy lookups below fail: the server's local time
                // zone, plus empty location and project names.
                System.TimeZoneInfo tzInfo = System.TimeZoneInfo.Local;
                string location = "";
                string projectName = "";

                // Walks up from plant to distribution plan to location to project. The time zone
                // is read for the plan's parent Guid even when the location lookup that follows
                // returns null.
                ObjectInfo distributionInfo = this.GetInfo(Definitions.Base.ObjectType.DistributionPlan, dPlant.ParentGuid);
                if (distributionInfo != null)
                {
                    tzInfo = GetTimeZoneInfoOfLocation(distributionInfo.ParentGuid);
                    ObjectInfo locationInfo = this.GetInfo(Definitions.Base.ObjectType.Location, distributionInfo.ParentGuid);
                    if (locationInfo != null)
                    {
                        location = locationInfo.Name;
                        ObjectInfo projectInfo = this.GetInfo(Definitions.Base.ObjectType.Project, locationInfo.ParentGuid);
                        if (projectInfo != null)
                        {
                            projectName = projectInfo.Name;
                        }
                    }
                }

                // Renders the markup with the project and location names, the time zone and the
                // current user. The boolean arguments are interpreted by SvgManager.CreateCode.
                code = SvgManager.CreateCode(dPlant, paintObjectReferences, projectName, location, tzInfo, this.AppContext.UserName, page, translateX, translateY, scaleFactor, online, true, false);

                //remove the placeholders of all data type properties known in SvgManager.SymbolLibDataTypes
                Dictionary<Guid, DataType> dataTypeCache = new Dictionary<Guid, DataType>();
                foreach (var paintObjectReference in paintObjectReferences)
                {
                    foreach (SymbolReference symbolReference in paintObjectReference.GetSymbolReferences())
                    {
                        foreach (var dataTypeGuid in symbolReference.DataTypeGuids)
                        {
                            DataType dType = null;
                            //check cache
                            if (!dataTypeCache.ContainsKey(dataTypeGuid))
                            {
                                dType = SvgManager.SymbolLibDataTypes.FirstOrDefault(x => x.Guid == dataTypeGuid);
                                dataTypeCache.Add(dataTypeGuid, dType);
                            }
                            else
                            {
                                dType = dataTypeCache[dataTypeGuid];
                            }

                            // Data types missing from the symbol library leave their placeholders
                            // in the markup.
                            if (dType != null)
                            {
                                foreach (var mapping in dType.Properties)
                                {
                                    // StringBuilder.Replace changes the same builder in place and
                                    // removes every occurrence. For example, a data type named
                                    // Meter with a property Power removes each "[Meter].[Power]"
                                    // token.
                                    code = code.Replace(String.Format("[{0}].[{1}]", dType.Name, mapping.Name), "");
                                }
                            }
                        }
                    }
                }

                // The page key comes from the plant's type, Guid and page, so GetSvgData and
                // DeleteSvgData for the same plant and page address this row.
                string objectType = buildSvgXmlObjectType(dPlant.ObjectType, dPlant.Guid, page);
                string codestr = code.ToString();
                // With saveDB false the markup is only returned, which allows a preview without a
                // database write. The stored name has the form "PlantName [user]".
                if (saveDB)
                {
                    UpdateXmlData(objectType, String.Format("{0} [{1}]", dPlant.Name, AppContext.UserName), codestr);
                }
                return codestr;
            }
            return String.Empty;
        }
        /// <summary>
        /// Renders the overview SVG of a distribution plan, or of one folder within it, and always
        /// stores it; a null plan returns string.Empty. Every distributing plant of the plan is
        /// loaded with its paint object references, whichever folder is selected.
        /// </summary>
        public string UpdateSvgData(DistributionPlan dPlan, DistributionPlanFolder folder, int page, double translateX, double translateY, double scaleFactor)
        {
            if (dPlan != null)
            {
                // A null folder means the plan root, so the root folders are shown; otherwise the
                // folder's child folders are shown.
                DistributionPlanFolder[] folders = folder == null ? GetDistributionPlanRootFolders(dPlan.Guid) : GetDistributionPlanChildFolders(folder.Guid);
                Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> dPlants = new Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>>();
                foreach (DistributingPlant dPlant in GetDistributingPlants(dPlan.Guid, false))
                {
                    dPlants.Add(dPlant, GetPaintObjectReferences(dPlant.Guid, false));
                }

                StringBuilder code = SvgManager.CreateDistributionPlanCode(dPlan, dPlants, folder, folders, translateX, translateY, scaleFactor);
                string objectType = buildSvgXmlObjectType(dPlan.ObjectType, dPlan.Guid, page);
                // With a folder, the key is built from the folder's type and Guid, so each folder
                // page is stored separately from the plan page.
                if (folder != null)
                {
                    objectType = buildSvgXmlObjectType(folder.ObjectType, folder.Guid, page);
                }
                string name = dPlan.Name;
                if (folder != null)
                {
                    // The stored name becomes "Plan.Folder [user]" for a folder and "Plan [user]"
                    // for the root.
                    name += "." + folder.Name;
                }
                UpdateXmlData(objectType, String.Format("{0} [{1}]", name, AppContext.UserName), code.ToString());
                return code.ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// Deletes one XML row by Guid and returns true after the procedure has run, including when
        /// no row matched.
        /// </summary>
        public bool DeleteXmlData(Guid guid)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_Delete"))
                    {
                        db.AddInParameter(selectCommand, "ID", DbType.Guid, guid);
                        ExecuteNonQuery(db, selectCommand);
                    }

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes by object-type key; the SVG delete overloads below all come down to this.
        /// </summary>
        public bool DeleteXmlData(string objectType)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_DeleteByObjectType"))
                    {
                        db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType);
                        ExecuteNonQuery(db, selectCommand);
                    }

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public bool DeleteSvgData(DistributionPlan dPlan, int page)
        {
            string objectType = buildSvgXmlObjectType(dPlan.ObjectType, dPlan.Guid, page);
            return DeleteXmlData(objectType);
        }
        public bool DeleteSvgData(DistributingPlant dPlant, int page)
        {
            string objectType = buildSvgXmlObjectType(dPlant.ObjectType, dPlant.Guid, page);
            return DeleteXmlData(objectType);
        }

        /// <summary>
        /// Needs only the plant Guid, because the key assumes the DistributingPlant type; it
        /// matches keys built from a DistributingPlant object.
        /// </summary>
        public bool DeleteSvgData(Guid plantGuid, int page)
        {
            string objectType = buildSvgXmlObjectType(Definitions.Base.ObjectType.DistributingPlant, plantGuid, page);
            return DeleteXmlData(objectType);
        }

        /// <summary>
        /// Deletes rows of the given object type, filtered by change date against minDate. Which
        /// side of minDate is removed is decided by the procedure.
        /// </summary>
        public bool DeleteSvgData(string objectType, DateTime minDate)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_XmlData_DeleteByObjectTypeAndChanged"))
                    {
                        db.AddInParameter(selectCommand, "ObjectType", DbType.String, objectType);
                        db.AddInParameter(selectCommand, "MinDate", DbType.DateTime, minDate);
                        ExecuteNonQuery(db, selectCommand);
                    }

                    return true;
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the SVG storage key and lowercases it all. For example, a DistributingPlant with
        /// page 3 gives "distributingplant.&lt;guid&gt;.page003". Pages of 1000 or more use all
        /// their digits, for example "page1000".
        /// </summary>
        private string buildSvgXmlObjectType(ObjectType objectType, Guid guid, int page)
        {
            //format: table.guid.pageXXX
            return String.Format("{0}.{1}.Page{2:000}", objectType.ToString(), guid, page).ToLower();
        }
        #endregion

        #region Methods: EnergyBenefit


        /// <summary>
        /// Returns a project's energy benefits only when ReadSecuredProject grants the
        /// EnergyBenefits permission for that project; otherwise it returns an empty array rather
        /// than throwing. The command is created before the check and simply goes unused when
        /// access is denied.
        /// </summary>
        public EnergyBenefit[] GetEnergyBenefits(Guid projectGuid)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_EnergyBenefits_GetByProjectID"))
                    {
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, projectGuid);

                        if (ReadSecuredProject(projectGuid, Ve5.Web.Shared.Security.Permissions.EnergyBenefits))
                        {
                            return readEnergyBenefits(db, selectCommand);
                        }
                        else
                        {
                            return new EnergyBenefit[0];
                        }
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged in the data access category with event id 99 and then
                // rethrown.
                Log.LogEntry(99, ex.ToString(), LogCategories.DataAccess, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns the energy benefits below parentGuid within a project, under the same permission
        /// rule as GetEnergyBenefits.
        /// </summary>
        public EnergyBenefit[] GetChildEnergyBenefits(Guid projectGuid, Guid parentGuid)
        {
            try
            {
                // Check, if an application context is present, if not then throw an
                // exception indicating this.
                if (AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("project_EnergyBenefits_GetChilds"))
                    {
                        db.AddInParameter(selectCommand, "ProjectID", DbType.Guid, projectGuid);

                        // An empty parent Guid is sent as a database null instead of the Guid
                        // value, so the procedure receives no parent id.
                        if (parentGuid.Equals(Guid.Empty))
                        {
                            db.AddInParameter(selectCommand, "EnergyBenefitID", DbType.Guid, null);
                        }
                        else
                        {
                            db.AddInParameter(selectCommand, "EnergyBenefitID", DbType.Guid, parentGuid);
                        }

                        if (ReadSecuredProject(projectGuid, Ve5.Web.Shared.Security.Permissions.EnergyBenefits))
                        {
                            return readEnergyBenefits(db, selectCommand);
                        }
                        else
                        {
                            return new EnergyBenefit[0];
                        }
                    }
                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataAccess, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Runs the prepared command and maps each row with readEnergyBenefit, returning an empty
        /// array when there are no rows. A failure is logged here and rethrown, and the public
        /// callers log it again.
        /// </summary>
        private static EnergyBenefit[] readEnergyBenefits(Database db, DbCommand selectCommand)
        {
            #region return value

            try
            {

                List<EnergyBenefit> returnValues = new List<EnergyBenefit>();
                using (IDataReader dataReader = ExecuteReader(db, selectCommand))
                {
                    while (dataReader.Read())
                    {
                        returnValues.Add(readEnergyBenefit(dataReader));
                    }
                }
                return returnValues.ToArray();

            }
            catch (Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.DataAccess, TraceEventType.Error);
                throw;
            }
            #endregion
        }

        #endregion


    }
}
