/*
 * Stores a project tree of projects, locations, distribution plans, distributing plants, paint
 * object references and their children in SQL Server through stored procedures called on the
 * Enterprise Library `db` object. The public Add/Update/StoreItem methods run `initDatabase`, and
 * most first check rights through a `Secured*` object built from `AppContext`. They then hand off
 * to private `store*` helpers and log any failure before rethrowing it.
 * `storePaintObjectReference` drives the deepest path: it writes potentials, an optional metering
 * point and the reference row, then replaces its symbol references. Each symbol reference in turn
 * writes maintenance, object-data default references and online data sources. Counts returned by
 * the helpers are sums of the counts of the writes beneath them, and the shared caches are
 * refreshed through `updateObjectCache` and `paintObjectReferencesOfMeteringPointCache`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;
using Obveza.VisualEnergy4.Definitions.OnlineData;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Klasse für den Datenbankzugriff auf Projektinhalte in den SQL Tabellen.
    /// </summary>
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region Methods
        /// <summary>
        /// Prueft ob der eingeloggte Benutzer der Owner der Projekte ist.
        /// </summary>
        /// <param name="userName">Benutzer</param>
        /// <param name="projectCount">Anzahl Projekte im Besitz des Benutzers</param>
        /// <param name="locationCount">Anzahl Standorte im Besitz des Benutzers</param>
        /// <param name="plantCount">Anzahl Unteranlagen im Besitz des Benutzers</param>
        /// <param name="balanceCount">Anzahl Verbrauchsbilanzen im Besitz des Benutzers</param>
        /// <param name="costCenterCount">Anzahl Kostenstellen im Besitz des Benutzers</param>
        /// <param name="energyBenefitCount">Anzahl Energierücküberführungen im Besitz des Benutzers</param>
        public void CheckOwnershipOfUser(string userName, out Int64 projectCount, out Int64 locationCount,
                                         out Int64 plantCount, out Int64 balanceCount, out Int64 costCenterCount, out Int64 energyBenefitCount)
        {
            // Exceptions propagate unchanged; unlike the Add and Update methods, nothing is logged
            // here.
            try
            {
                // Only the presence of a user context is checked; the counts are read for the
                // `userName` argument, which is not compared with the logged-in user.
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                // The procedure reports its six counts through output parameters only, so no
                // reader is opened and ExecuteNonQuery is enough.
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_CheckOwnershipOfUser"))
                {
                    db.AddInParameter(dbCommand, "userName", DbType.String, userName);
                    // Output parameters are declared with size 0; their values exist only after
                    // the command has run.
                    db.AddOutParameter(dbCommand, "projectCount", DbType.Int64, 0);
                    db.AddOutParameter(dbCommand, "locationCount", DbType.Int64, 0);
                    db.AddOutParameter(dbCommand, "plantCount", DbType.Int64, 0);
                    db.AddOutParameter(dbCommand, "balanceCount", DbType.Int64, 0);
                    db.AddOutParameter(dbCommand, "costCenterCount", DbType.Int64, 0);
                    db.AddOutParameter(dbCommand, "energyBenefitCount", DbType.Int64, 0);

                    LocationCollection locationCollection = new LocationCollection();
                    ExecuteNonQuery(db, dbCommand);
                    // Values are read after execution; the direct cast to Int64 throws if the
                    // procedure leaves any output parameter as DBNull.
                    projectCount = (Int64)db.GetParameterValue(dbCommand, "projectCount");
                    locationCount = (Int64)db.GetParameterValue(dbCommand, "locationCount");
                    plantCount = (Int64)db.GetParameterValue(dbCommand, "plantCount");
                    balanceCount = (Int64)db.GetParameterValue(dbCommand, "balanceCount");
                    costCenterCount = (Int64)db.GetParameterValue(dbCommand, "costCenterCount");
                    energyBenefitCount = (Int64)db.GetParameterValue(dbCommand, "energyBenefitCount");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Legt ein Projekts mit allen untergeordneten Objekten an.
        /// </summary>
        /// <param name="project">Das Projekt.</param>
        /// <returns>Flag ob auch Projekt gespeichert wurde</returns>
        public bool AddProject(Project project)
        {
            // Every exception, including the permission refusal below, is logged before it is
            // rethrown.
            try
            {
                initDatabase();
                // Project creation rights come from the global secured object, not from any
                // project; the check runs before any write, so a refused caller changes nothing.
                var securedGlobal = new SecuredGlobal(AppContext);
                if (!securedGlobal.MayAddProject)
                    throw new System.Security.SecurityException(Resources.NoPermission);

                // Child objects are not written on creation (storeChilds is false); any count
                // other than exactly 1 yields false instead of an exception.
                return storeProject(project, false) == 1;
            }
            catch (Exception ex)
            {
                // The full exception text is logged under the StorageManager event with
                // Development category and Error level, then rethrown so callers still see the
                // failure.
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Aktualisierung von Projekten mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="project">Das Projekt.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl geupdateter Projekte. Der Wert ist immer 1.</returns>
        public int UpdateProject(Project project, bool storeChilds)
        {
            try
            {
                initDatabase();
                // Edit rights are checked against the project's own Guid, so the project must
                // already be known to the security layer.
                var securedProject = new SecuredProject(AppContext, project.Guid);
                if (!securedProject.MayEdit)
                    throw new System.Security.SecurityException(Resources.NoPermission);

                // The storeChilds flag is forwarded, and the helper's count is returned without
                // interpretation.
                return storeProject(project, storeChilds);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Lgt einen Standort mit allen untergeordneten Objekten an.
        /// </summary>
        /// <param name="location">Der Standort.</param>
        /// <returns>Flag ob der Standort eingetragen wurde.</returns>
        public bool AddLocation(Location location)
        {
            try
            {
                initDatabase();
                // A location's ParentGuid is its project, so the right to add it is taken from the
                // project.
                var securedProject = new SecuredProject(AppContext, location.ParentGuid);
                if (!securedProject.MayAddLocation)
                    throw new System.Security.SecurityException(Resources.NoPermission);
                
                // As with AddProject, children are skipped and only a count of exactly 1 reports
                // success.
                return storeLocation(location, false) == 1;
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Aktualisierung von Standorten mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="location">Der Stanodrt.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl geupdateter Projekte. Der Wert ist immer 1.</returns>
        public int UpdateLocation(Location location, bool storeChilds)
        {
            try
            {
                initDatabase();
                // SecuredLocation takes the project Guid (the location's ParentGuid) and the
                // location's own Guid.
                var securedLocation = new SecuredLocation(AppContext, location.ParentGuid, location.Guid);
                if (!securedLocation.MayEdit)
                    throw new System.Security.SecurityException(Resources.NoPermission);

                return storeLocation(location, storeChilds);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Legt einen Energieverteilungsplan mit allen untergeordneten Objekten an.
        /// </summary>
        /// <param name="distributionPlan">Der Energieverteilungsplan</param>
        /// <returns>Anzahl angelegter Energieverteilungspläne. Der Wert ist immer 1.</returns>
        public int AddDistributionPlan(DistributionPlan distributionPlan)
        {
            try
            {
                initDatabase();              
                // A plan's ParentGuid is its location; GetInfo loads that location so its
                // ParentGuid supplies the project Guid that SecuredLocation requires. This is a
                // database round trip before any write.
                var locationParent = GetInfo(ObjectType.Location, distributionPlan.ParentGuid);
                var securedLocation = new SecuredLocation(AppContext, locationParent.ParentGuid, distributionPlan.ParentGuid);
                if (!securedLocation.MayAddDistributionPlan)
                    throw new System.Security.SecurityException(Resources.NoPermission);

                // Unlike AddProject and AddLocation, the raw count is returned rather than
                // compared with 1.
                return storeDistributionPlan(distributionPlan, false);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Aktualisierung von Energieverteilungsplänen mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="distributionPlan">Der Energieverteilungsplan.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl geupdateter Projekte. Der Wert ist immer 1.</returns>
        public int UpdateDistributionPlan(DistributionPlan distributionPlan, bool storeChilds)
        {
            try
            {
                initDatabase();
                // Same lookup as in AddDistributionPlan, but rights are checked on the plan itself
                // rather than on its location.
                var locationParent = GetInfo(ObjectType.Location, distributionPlan.ParentGuid);
                var securedDistributionPlan = new SecuredDistributionPlan(AppContext, locationParent.ParentGuid, distributionPlan.Guid);
                if (!securedDistributionPlan.MayEdit)
                    throw new System.Security.SecurityException(Resources.NoPermission);

                return storeDistributionPlan(distributionPlan, storeChilds);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Legt ein neues oder aktualisiert ein vorhandenes Element mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="distributingPlant">Das Element.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl geupdateter Element. Der Wert ist immer 1.</returns>
        public int StoreItem(DistributingPlant distributingPlant, bool storeChilds)
        {
            try
            {
                initDatabase();
                // Two lookups climb the tree: the plant's parent is a plan, the plan's parent is a
                // location, and the location's ParentGuid is the project Guid.
                var planParent = GetInfo(ObjectType.DistributionPlan, distributingPlant.ParentGuid);
                var locationParent = GetInfo(ObjectType.Location, planParent.ParentGuid);
                // Rights for a plant are taken from the plan that owns it (the plant's
                // ParentGuid), so edit rights on the plan cover creating and changing its plants.
                var securedDistributionPlan = new SecuredDistributionPlan(AppContext, locationParent.ParentGuid, distributingPlant.ParentGuid);
                if (!securedDistributionPlan.MayEdit)
                    throw new System.Security.SecurityException(Resources.NoPermission);

                return storeDistributingPlant(distributingPlant, storeChilds);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Legt ein neues oder aktualisiert ein vorhandenes Paintobjekt mit allen sichtbaren untergeordneten Objekten und allen tiefer liegenden untergeordneten Objekten.
        /// </summary>
        /// <param name="paintObjectReference">Die Paintobjektreferenz.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl geupdateter Paintobjekte. Der Wert ist immer 1.</returns>
        public int StoreItem(PaintObjectReference paintObjectReference, bool storeChilds)
        {
            try
            {
                initDatabase();
                // No Secured object is checked here; the helper only requires a user context. The
                // parent Guid comes from the reference's own DistributingPlantGuid, whereas
                // storePaintObjectReferences uses the collection's parent plant.
                return storePaintObjectReference(paintObjectReference, paintObjectReference.DistributingPlantGuid, storeChilds);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Legt neue oder aktualisiert vorhandene Anschriftsobjekte mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="address">Das Anschriftsobjekt.</param>
        /// <returns>Anzahl geupdateter Anschriftsobjekte.</returns>
        public int StoreItem(Address address)
        {
            try
            {
                initDatabase();
                // No permission check is made before the address is written.
                return storeAdress(address);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Legt neue oder aktualisiert vorhandene Zählpunkte mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="meteringPoint">Der Zählpunkt.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl geupdateter Zählpunkte.</returns>
        public int StoreItem(MeteringPoint meteringPoint, bool storeChilds)
        {
            try
            {
                initDatabase();
                // No permission check is made here; the metering point is stored with or without
                // its children according to storeChilds.
                return storeMeteringPoint(meteringPoint, storeChilds);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Legt neue oder aktualisiert vorhandene Systemzählpunkte mit allen untergeordneten Objekten.
        /// </summary>
        /// <param name="systemMeteringPoint">Der Systemzählpunkt.</param>
        /// <returns>Anzahl geupdateter Systemzählpunkte.</returns>
        public int StoreItem(SystemMeteringPoint systemMeteringPoint)
        {
            try
            {
                initDatabase();
                // Calls the storeMeteringPoint overload that takes only a system metering point,
                // again without a permission check.
                return storeMeteringPoint(systemMeteringPoint);
            }
            catch (Exception ex)
            {
                Log.LogEntry((ushort)Events.StorageManager, ex.ToString(), LogCategories.Development, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Updated das physische Kennzeichen (BMK) einer Symbolreferenz.
        /// </summary>
        /// <param name="symbolReferenceID">Guid der Symbolreferenz.</param>
        /// <param name="bmk">Das neue Kennzeichen.</param>
        /// <returns>Wahr falls erfolgreich.</returns>
        public bool UpdateBmk(Guid symbolReferenceID, string bmk)
        {
            try
            {
                // Only the presence of a user context is checked before the Bmk is written.
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_SymbolReferences_UpdateBmk"))
                {
                    db.AddInParameter(dbCommand, "SymbolReferenceID", DbType.Guid, symbolReferenceID);
                    db.AddInParameter(dbCommand, "Bmk", DbType.String, bmk);

                    ExecuteNonQuery(db, dbCommand);
                }

                // True is returned whenever no exception occurred; the affected row count is not
                // inspected, so an unknown ID still reports success.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Re-links a paint object reference to a metering point, or unlinks it when Guid.Empty is
        /// passed, and then drops the cached paint-object list kept for that metering point key.
        /// </summary>
        public bool UpdateMeteringPoint(Guid paintObjectReferenceID, Guid meteringPointID)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_PaintObjectReferences_UpdateMeteringPoint"))
                {
                    db.AddInParameter(dbCommand, "PaintObjectReferenceID", DbType.Guid, paintObjectReferenceID);
                    // Guid.Empty is written as DB NULL, which clears the link instead of pointing
                    // at an empty Guid.
                    if (meteringPointID.Equals(Guid.Empty))
                        db.AddInParameter(dbCommand, "MeteringPointID", DbType.Guid, null);
                    else
                        db.AddInParameter(dbCommand, "MeteringPointID", DbType.Guid, meteringPointID);
                    ExecuteNonQuery(db, dbCommand);
                }

                // The cache step is wrapped so that a cache failure cannot turn an already
                // executed update into an error. The key removed is the meteringPointID argument,
                // so with Guid.Empty only an entry under Guid.Empty is touched.
                try
                {
                    // Löscht den Eintrag in der Cache-Hilfssammlung für diesen Zählpunkt,
                    // denn er kann im Rahmen einer Anlagenzeichnung für
                    // andere Elemente gesetzt sein, auf die aber auch die
                    // gleiche Zählpunktinstanz verweisen kann. Bei jedem
                    // Zählpunktwechsel die ganze Projektinfo und alle
                    // Zähpunkttypen auf einem vorhandenen Weg zu prüfen ist aber
                    // Sehr aufwändig. Hier sollte ggf. bei geänderter Logik evtl.
                    // der ganze Cache zurückgesetzt werden. (für mehr Performance)
                    if (paintObjectReferencesOfMeteringPointCache.ContainsKey(meteringPointID))
                        paintObjectReferencesOfMeteringPointCache.Remove(meteringPointID);
                }
                catch
                {
                    // ignored
                }

                // True is returned regardless of how many rows the procedure changed.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one object-data row identified by defaultReferenceGuid that ties a symbol
        /// reference to a default, storing NULL when defaultGuid is Guid.Empty. Any call that
        /// completes returns true, so storeSymbolReference counts each default reference as one
        /// write.
        /// </summary>
        public bool UpdateObjectDataDefaultReference(Guid symbolReferenceGuid, Guid defaultReferenceGuid, Guid defaultGuid)
        {
            try
            {
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_ObjectData_Update"))
                {
                    // The row ID is the default reference's Guid, not the symbol reference's, so
                    // each default reference of a symbol gets its own row.
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, defaultReferenceGuid);
                    db.AddInParameter(dbCommand, "SymbolReferenceID", DbType.Guid, symbolReferenceGuid);
                    if (defaultGuid.Equals(Guid.Empty))
                        db.AddInParameter(dbCommand, "ObjectDataDefaultID", DbType.Guid, null);
                    else
                        db.AddInParameter(dbCommand, "ObjectDataDefaultID", DbType.Guid, defaultGuid);

                    ExecuteNonQuery(db, dbCommand);
                }
            }
            catch (Exception)
            {
                throw;
            }
            // No path reaches here with false; failures leave only by exception.
            return true;
        }

        /// <summary>
        /// Legt ein neues Potential ab.
        /// </summary>
        /// <param name="potential">Das Potential.</param>
        /// <returns>Anzahl neu angelegter Potentiale. Der Wert ist immer 1.</returns>
        private int storePotential(Potential potential)
        {
            try
            {
                // The context is needed beyond authentication because ChangedBy is filled from
                // AppContext.UserName.
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                // Every visual attribute of the potential is sent on each call, so the stored row
                // mirrors the object's current state.
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_Potentials_Update"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, potential.Guid);
                    db.AddInParameter(dbCommand, "Name", DbType.String, potential.Name);
                    db.AddInParameter(dbCommand, "PotentialValue", DbType.Decimal, potential.PotentialValue);
                    // Colors go down as Int32 ARGB values; opacity and stroke width as doubles.
                    db.AddInParameter(dbCommand, "FillColorArgb", DbType.Int32, potential.FillColorArgb);
                    db.AddInParameter(dbCommand, "FillOpacity", DbType.Double, potential.FillOpacity);
                    db.AddInParameter(dbCommand, "StrokeColorArgb", DbType.Int32, potential.StrokeColorArgb);
                    db.AddInParameter(dbCommand, "StrokeOpacity", DbType.Double, potential.StrokeOpacity);
                    db.AddInParameter(dbCommand, "StrokeWidth", DbType.Double, potential.StrokeWidth);
                    db.AddInParameter(dbCommand, "ChangedBy", DbType.String, AppContext.UserName);

                    // The count is whatever ExecuteNonQuery reports for the procedure, so it
                    // depends on how the procedure reports affected rows.
                    return 0 + ExecuteNonQuery(db, dbCommand);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Legt ein neues Paintobjekt ab.
        /// </summary>
        /// <param name="paintObjectReferences">Die Paintobjekte.</param>
        /// <param name="parent">Das übergeordnete Element.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl neu angelegter Paintobjekte.</returns>
        private int storePaintObjectReferences(PaintObjectReferenceCollection paintObjectReferences,
                                               DistributingPlant parent, bool storeChilds)
        {
            try
            {
                // Holds the sum of counts from every stored reference, including their potentials
                // and symbol references.
                int storeCount = 0;

                // Ordinals are rewritten from enumeration position, overwriting any existing
                // Ordinal; with three references they become 0, 1 and 2, so the collection order
                // is the stored order.
                int ordinal = 0;
                foreach (PaintObjectReference cur in paintObjectReferences)
                {
                    cur.Ordinal = ordinal;
                    // Every reference is stored under parent.Guid regardless of its own
                    // DistributingPlantGuid, and storeChilds is forwarded to each.
                    storeCount += storePaintObjectReference(cur, parent.Guid, storeChilds);
                    ordinal += 1;
                }

                return storeCount;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Legt ein neues Paintobjekt ab.
        /// </summary>
        /// <param name="paintObjectReference">Das Paintobjekt.</param>
        /// <param name="parentGuid">Die Guid des übergeordneten Objektes.</param>
        /// <param name="storeChilds">Wahr falls alle untergeordneten Objekte gespeichert werden sollen.</param>
        /// <returns>Anzahl neu angelegter Paintobjekte.</returns>
        private int storePaintObjectReference(PaintObjectReference paintObjectReference, Guid parentGuid, bool storeChilds)
        {
            try
            {
                // This guard also protects storeSymbolReference, which is only reached from here
                // and does not check the context itself.
                if (AppContext == null)
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);

                initDatabase();

                using (DbCommand dbCommand = db.GetStoredProcCommand("project_PaintObjectReferences_Update"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, paintObjectReference.Guid);
                    db.AddInParameter(dbCommand, "PaintObjectID", DbType.Guid, paintObjectReference.PaintObjectGuid);
                    db.AddInParameter(dbCommand, "DistributingPlantID", DbType.Guid, parentGuid);
                    db.AddInParameter(dbCommand, "Ordinal", DbType.Int32, paintObjectReference.Ordinal);
                    db.AddInParameter(dbCommand, "FieldNumber", DbType.String, paintObjectReference.FieldNumber);
                    // A missing potential is stored as NULL; the potentials themselves are written
                    // further down, before this command executes.
                    if (paintObjectReference.PotentialA != null)
                        db.AddInParameter(dbCommand, "PotentialA", DbType.Guid, paintObjectReference.PotentialA.Guid);
                    else
                        db.AddInParameter(dbCommand, "PotentialA", DbType.Guid, null);
                    if (paintObjectReference.PotentialB != null)
                        db.AddInParameter(dbCommand, "PotentialB", DbType.Guid, paintObjectReference.PotentialB.Guid);
                    else
                        db.AddInParameter(dbCommand, "PotentialB", DbType.Guid, null);
                    // Enum values are stored by their name string, so renaming an enum member
                    // changes what is written.
                    db.AddInParameter(dbCommand, "PotentialAssociation", DbType.String,
                                        paintObjectReference.PotentialAssociation.ToString());

                    // Guid.Empty means no linked item and is written as NULL.
                    if (paintObjectReference.LinkedItemGuid != Guid.Empty)
                        db.AddInParameter(dbCommand, "LinkedItem", DbType.Guid, paintObjectReference.LinkedItemGuid);
                    else
                        db.AddInParameter(dbCommand, "LinkedItem", DbType.Guid, null);

                    db.AddInParameter(dbCommand, "Name", DbType.String, paintObjectReference.Name);
                    db.AddInParameter(dbCommand, "ConnectorType", DbType.String, paintObjectReference.ConnectorType.ToString());

                    // The metering point is written only when HasMeteringPoint is set and an
                    // object is present. Type and ConnectorType are copied onto it first so the
                    // stored metering point matches this reference. It is stored with its children
                    // before the reference row, so the row it points to exists, and its count is
                    // not added to storeCount.
                    if (paintObjectReference.HasMeteringPoint && paintObjectReference.MeteringPoint != null)
                    {
                        paintObjectReference.MeteringPoint.PaintObjectType = paintObjectReference.Type;
                        paintObjectReference.MeteringPoint.ConnectorType = paintObjectReference.ConnectorType;
                        this.storeMeteringPoint(paintObjectReference.MeteringPoint, true);
                        db.AddInParameter(dbCommand, "MeteringPointID", DbType.Guid, paintObjectReference.MeteringPoint.Guid);
                    }
                    else
                    {
                        // If HasMeteringPoint is false, the link is cleared even when a
                        // MeteringPoint object is still attached.
                        db.AddInParameter(dbCommand, "MeteringPointID", DbType.Guid, null);
                    }

                    int storeCount = 0;

                    // The first potential assigns storeCount and the second adds to it, so either,
                    // both or neither may contribute.
                    if (paintObjectReference.PotentialA != null)
                        storeCount = storePotential(paintObjectReference.PotentialA);

                    if (paintObjectReference.PotentialB != null)
                        storeCount += storePotential(paintObjectReference.PotentialB);

                    // The reference row is written only after the potentials and the metering
                    // point it points to have been stored.
                    storeCount += ExecuteNonQuery(db, dbCommand);

                    // The object cache is refreshed right after the reference row and before any
                    // symbol references are rewritten.
                    updateObjectCache(paintObjectReference);

                    // With storeChilds false, the existing symbol references in the database stay
                    // exactly as they were.
                    if (storeChilds)
                    {
                        // Replacement is delete-then-add: all symbol references of this paint
                        // object are removed first, so a slot that became null no longer has a
                        // row. The delete is not counted.
                        using (DbCommand deleteSRCmd = db.GetStoredProcCommand("project_SymbolReferences_DeleteByPaintObjectReferenceID"))
                        {
                            db.AddInParameter(deleteSRCmd, "PaintObjectReferenceID", DbType.Guid, paintObjectReference.Guid);

                            ExecuteNonQuery(db, deleteSRCmd);

                            // Slots map to fixed positions B=0, C=1, D=2, E=3, F=4, G=5, I=6; with
                            // only SymbolB and SymbolD set, rows are written for positions 0 and 2
                            // only.
                            if (paintObjectReference.SymbolB != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolB, paintObjectReference.Guid, parentGuid, 0);
                            if (paintObjectReference.SymbolC != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolC, paintObjectReference.Guid, parentGuid, 1);
                            if (paintObjectReference.SymbolD != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolD, paintObjectReference.Guid, parentGuid, 2);
                            if (paintObjectReference.SymbolE != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolE, paintObjectReference.Guid, parentGuid, 3);
                            if (paintObjectReference.SymbolF != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolF, paintObjectReference.Guid, parentGuid, 4);
                            if (paintObjectReference.SymbolG != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolG, paintObjectReference.Guid, parentGuid, 5);
                            if (paintObjectReference.SymbolI != null)
                                storeCount += storeSymbolReference(paintObjectReference.SymbolI, paintObjectReference.Guid, parentGuid, 6);
                        }
                    }

                    // The total counts the potentials, the reference row and the symbol references
                    // with their nested writes, but not the metering point or the delete. For
                    // example, two potentials, the row and one plain symbol reference, each
                    // reporting 1, give 4.
                    return storeCount;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Legt ein neues Symbolreferenz ab.
        /// </summary>
        /// <param name="symbolReference">Die Symbolreferenz.</param>
        /// <param name="paintObjectReferenceGuid">Guid des übergeordneten Paintobjektes.</param>
        /// <param name="distributingPlantID">Guid der Unteranlage.</param>
        /// <param name="symbolPosition">Flag wo sich das Symbol am Paintobjekt befindet.</param>
        /// <returns>Anzahl neu angelegter Symbolreferenzen.</returns>
        private int storeSymbolReference(SymbolReference symbolReference, Guid paintObjectReferenceGuid, Guid distributingPlantID, byte symbolPosition)
        {
            try
            {
                // No context check happens here; the only caller, storePaintObjectReference, has
                // already checked it.
                initDatabase();

                // An add procedure is used because the caller has just deleted all symbol
                // references of this paint object.
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_SymbolReferences_Add"))
                {
                    db.AddInParameter(dbCommand, "ID", DbType.Guid, symbolReference.Guid);
                    db.AddInParameter(dbCommand, "SymbolID", DbType.Guid, symbolReference.SymbolGuid);
                    db.AddInParameter(dbCommand, "SymbolPosition", DbType.Byte, symbolPosition);
                    db.AddInParameter(dbCommand, "PaintObjectReferenceID", DbType.Guid, paintObjectReferenceGuid);
                    db.AddInParameter(dbCommand, "BMK", DbType.String, symbolReference.Bmk);

                    int storeCount = 0;

                    // Maintenance is stored before the symbol reference row so that the
                    // MaintenanceID it refers to already exists; its count is added.
                    if (symbolReference.Maintenance != null)
                    {
                        storeCount += storeMaintenance(symbolReference.Maintenance);
                        db.AddInParameter(dbCommand, "MaintenanceID", DbType.Guid, symbolReference.Maintenance.Guid);
                    }
                    else
                    {
                        db.AddInParameter(dbCommand, "MaintenanceID", DbType.Guid, null);
                    }
                    // The symbol reference row is written after its maintenance and before its
                    // default references and online data sources, which refer to it.
                    storeCount += ExecuteNonQuery(db, dbCommand);

                    // Each default reference goes through the public
                    // UpdateObjectDataDefaultReference, which repeats the context check and
                    // initDatabase per item and adds exactly 1 because it always returns true.
                    if (symbolReference.DefaultReferences != null)
                    {
                        foreach (Obveza.VisualEnergy4.Definitions.ObjectData.DefaultReference defaultReference in symbolReference.DefaultReferences)
                        {
                            if (UpdateObjectDataDefaultReference(symbolReference.Guid, defaultReference.Guid, defaultReference.DefaultGuid))
                                storeCount += 1;
                        }
                    }

                    // Each online data source adds exactly 1. It is written with its own
                    // SymbolReferenceID property rather than this symbol reference's Guid.
                    if (symbolReference.OnlineDataSources != null)
                    {
                        foreach (OnlineDataSource onlineDataSource in symbolReference.OnlineDataSources)
                        {
                            storeCount += storeOnlineDataSource(onlineDataSource);
                        }
                    }

                    // The cache is updated only after all writes for this symbol reference have
                    // succeeded; an exception above skips it.
                    updateObjectCache(symbolReference);

                    return storeCount;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one online data source by mapping its concrete type onto the generic Property1 to
        /// Property6 columns, and returns 1 after execution whatever row count the procedure
        /// reports. It uses db without calling initDatabase, so the caller must have prepared it.
        /// </summary>
        private int storeOnlineDataSource(OnlineDataSource onlineDataSource)
        {
            var storeCount = 0;

            using (var dbCommand = db.GetStoredProcCommand("project_OnlineDataSources_Update"))
            {
                db.AddInParameter(dbCommand, "ID", DbType.Guid, onlineDataSource.Guid);
                db.AddInParameter(dbCommand, "SymbolReferenceID", DbType.Guid, onlineDataSource.SymbolReferenceID);
                db.AddInParameter(dbCommand, "TargetID", DbType.Guid, onlineDataSource.TargetID);
                db.AddInParameter(dbCommand, "TargetType", DbType.String, onlineDataSource.TargetType);

                // Property1 carries a type tag that tells the two layouts apart; the EbusMaster
                // layout stores only ItemID, in Property4.
                if (onlineDataSource is Definitions.OnlineData.EbusMasterOnlineDataSource)
                {
                    var esmOds = (onlineDataSource as Definitions.OnlineData.EbusMasterOnlineDataSource);
                    db.AddInParameter(dbCommand, "Property1", DbType.String, "EbusMaster");
                    db.AddInParameter(dbCommand, "Property2", DbType.String, null);
                    db.AddInParameter(dbCommand, "Property3", DbType.String, null);
                    db.AddInParameter(dbCommand, "Property4", DbType.String, esmOds.ItemID);
                    db.AddInParameter(dbCommand, "Property5", DbType.String, null);
                    db.AddInParameter(dbCommand, "Property6", DbType.String, null);
                    // An empty registered-server Guid is written as NULL rather than as an empty
                    // Guid.
                    if (esmOds.RegisteredServerGuid.Equals(Guid.Empty))
                        db.AddInParameter(dbCommand, "RegisteredServerID", DbType.Guid, null);
                    else
                        db.AddInParameter(dbCommand, "RegisteredServerID", DbType.Guid, esmOds.RegisteredServerGuid);

                    ExecuteNonQuery(db, dbCommand);
                    storeCount += 1;
                }
                else
                {
                    // Any other source is handled as a DatabaseOnlineDataSource: Property2 holds
                    // the connection string, Property3 the CommandType name and Property4 the
                    // command text.
                    var oldOds = (onlineDataSource as DatabaseOnlineDataSource);
                    db.AddInParameter(dbCommand, "Property1", DbType.String, "Database");
                    db.AddInParameter(dbCommand, "Property2", DbType.String, oldOds.ConnectionString);
                    db.AddInParameter(dbCommand, "Property3", DbType.String, oldOds.CommandType.ToString());
                    db.AddInParameter(dbCommand, "Property4", DbType.String, oldOds.CommandText);
                    db.AddInParameter(dbCommand, "Property5", DbType.String, null);
                    db.AddInParameter(dbCommand, "Property6", DbType.String, null);
                    db.AddInParameter(dbCommand, "RegisteredServerID", DbType.Guid, null);

                    ExecuteNonQuery(db, dbCommand);
                    storeCount += 1;
                }
            }

            // The result is 1 whenever execution succeeded, because each branch adds one after its
            // write.
            return storeCount;
        }
        #endregion
    }
}
