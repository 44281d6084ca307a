/*
 * Exposes UI shell services that sit in front of data access for the logged-in session.
 * AutomationService and ProjectService each hold an IAppContext and a ProjectManager built from
 * it. Setting AppContext rebuilds or clears that manager. Most data methods first require a
 * context and then recreate the manager if it is null, so a context must be assigned, directly or
 * through ChangeLogin, before any read or write. ProjectService passes reads, saves, deletes and
 * moves to the manager, logs many of them, and raises NamedObjectBaseMoved after a successful
 * move. CommunicationService and LicenseService only return fixed values and ignore login changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.UI.Shell.Services
{
	#region AutomationService

	/// <summary>
	/// Holds the session context and the managers built from it; the managers are replaced whenever
	/// the context is set.
	/// </summary>
	[Service]
	public class AutomationService
	{
		private IAppContext appContext = null;
		private ProjectManager pm = null;

		private AutomationManager am = null;

		public AutomationService()
		{
		}

		public IAppContext AppContext
		{
			get { return appContext; }
			// Assigning null clears both managers, and later calls that need the context then
			// throw until a new one is set. Any other value builds fresh managers at once and
			// discards the previous ones.
			set
			{
				appContext = value;
				if(appContext == null)
				{
					pm = null;
					am = null;
				}
				else
				{
					pm = new ProjectManager(appContext);
					am = new AutomationManager(appContext);
				}
			}
		}

		/// <summary>
		/// Returns an empty string instead of throwing while no manager exists. That covers the
		/// time before a context is assigned and the time right after ChangeLogin, until some other
		/// method rebuilds the manager.
		/// </summary>
		public string ServerName
		{
			get
			{
				if(pm != null)
				{
					return pm.ServerName;
				}
				else
				{
					return "";
				}
			}
		}

		public string DatabaseName
		{
			get
			{
				if(pm != null)
				{
					return pm.DatabaseName;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Throws ArgumentNullException naming the context field when none is set, then recreates
		/// the manager if ChangeLogin cleared it. The servers are copied into a list of their own
		/// and wrapped read-only, so the caller gets a snapshot rather than the manager's
		/// collection.
		/// </summary>
		public ReadOnlyCollection<RegisteredServer> GetAutomationServers()
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			List<RegisteredServer> l = new List<RegisteredServer>();
			foreach(RegisteredServer item in pm.GetRegisteredServers())
			{
				l.Add(item);
			}
			return l.AsReadOnly();
		}

		/// <summary>
		/// The property setter builds new managers, but the next two lines clear them again. After
		/// this call both are null and are rebuilt lazily by the next method that needs one; until
		/// then ServerName and DatabaseName return empty strings.
		/// </summary>
		public void ChangeLogin(IAppContext appContext)
		{
			AppContext = appContext;
			pm = null;
			am = null;
		}

		/// <summary>
		/// Writes the log entry first, then calls the manager's ResetCache; a missing context
		/// throws before anything is logged.
		/// </summary>
		public void ResetCache()
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "Resetting cache", LogCategories.UIServices);
			pm.ResetCache();
		}

		/// <summary>
		/// Unlike the other methods, a missing context is not an error here: it yields
		/// DatabaseState.Unknown instead of throwing.
		/// </summary>
		public Obveza.VisualEnergy4.Definitions.Data.DatabaseState GetState()
		{
			if(appContext == null)
			{
				return Obveza.VisualEnergy4.Definitions.Data.DatabaseState.Unknown;
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetState();
		}
	}
	#endregion

	#region CommunicationService
	/// <summary>
	/// Has no state: the server name and port are constants and ChangeLogin ignores its argument,
	/// so these values never follow the login.
	/// </summary>
	[Service]
	public class CommunicationService
	{
		public CommunicationService()
		{
		}

		public string ServerName
		{
			get
			{
				return "????";
			}
		}

		public int Port
		{
			get
			{
				return 0;
			}
		}

		public void ChangeLogin(IAppContext appContext)
		{

		}

	}
	#endregion

	#region LicenseService
	/// <summary>
	/// Same shape as CommunicationService: a constant server name and port, and a ChangeLogin that
	/// does nothing.
	/// </summary>
	[Service]
	public class LicenseService
	{

		public LicenseService()
		{

		}

		public string ServerName
		{
			get
			{
				return "????";
			}
		}

		public int Port
		{
			get
			{
				return 0;
			}
		}

		public void ChangeLogin(IAppContext appContext)
		{

		}

	}
	#endregion

	#region ProjectService

	/// <summary>
	/// Keeps one context and one ProjectManager that all its methods share; ItemExists and the
	/// getters that MoveItem and DeleteItem call internally reuse that same manager.
	/// </summary>
	[Service]
	public class ProjectService
	{
		/// <summary>
		/// Raised after MoveItem succeeds, carrying the moved object, whose ParentGuid already
		/// holds the new parent.
		/// </summary>
		public delegate void NamedObjectBaseMovedHandler(object sender, NamedObjectBase item);
		public event NamedObjectBaseMovedHandler NamedObjectBaseMoved;

		private IAppContext appContext = null;
		private ProjectManager pm = null;

		/// <summary>
		/// Does nothing when no handler is subscribed.
		/// </summary>
		private void FireNamedObjectBaseMoved(NamedObjectBase item)
		{
			if(NamedObjectBaseMoved != null)
			{
				NamedObjectBaseMoved(this, item);
			}
		}

		public ProjectService()
		{
		}

		public IAppContext AppContext
		{
			get { return appContext; }
			// Null clears the manager; any other value replaces it with one built for the new
			// context.
			set
			{
				appContext = value;
				if(appContext == null)
				{
					pm = null;
				}
				else
				{
					pm = new ProjectManager(appContext);
				}
			}
		}

		public string ServerName
		{
			get
			{
				if(pm != null)
				{
					return pm.ServerName;
				}
				else
				{
					return "";
				}
			}
		}

		public string DatabaseName
		{
			get
			{
				if(pm != null)
				{
					return pm.DatabaseName;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Asks the manager by the item's type and Guid; the item must not be null, since its
		/// properties are read directly.
		/// </summary>
		public bool ItemExists(IObject item)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.ItemExists(item.ObjectType, item.Guid);
		}

		public ObjectInfo getInfo(ObjectType objectType, Guid guid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "getParentObjectInfo", LogCategories.UIServices);
			return pm.GetInfo(objectType, guid);
		}

		public Dictionary<Guid, ObjectInfo> getInfos(ObjectType objectType)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "getObjectsInfo", LogCategories.UIServices);
			return pm.GetInfos(objectType);
		}

		/// <summary>
		/// Looks up the children of the given type under a single parent Guid and returns them
		/// keyed by Guid.
		/// </summary>
		public Dictionary<Guid, ObjectInfo> getChildInfos(ObjectType childObjectType, Guid parentGuid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "getChildInfos", LogCategories.UIServices);
			return pm.GetChildInfos(childObjectType, parentGuid);
		}

		public ObisGroupA getObisGroupA(ObjectType objectType, Guid guid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "getObisCode", LogCategories.UIServices);
			return pm.GetObisGroupA(objectType, guid);
		}

		public ConnectorType getConnectorType(Guid guid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "getConnectorType", LogCategories.UIServices);
			return pm.GetConnectorType(guid);
		}

		/// <summary>
		/// The check and the manager go by the service's own context, as in every other read; the
		/// parameter, which shadowed that field, is not used.
		/// </summary>
		public ReadOnlyCollection<Project> getProjects(IAppContext appContext)
		{
			if(this.appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(this.appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "Projects read", LogCategories.UIServices);
			return pm.GetProjects();
		}

		/// <summary>
		/// Copies the manager's metering points into a new List, so the caller may add or remove
		/// entries without touching the collection the manager returned.
		/// </summary>
		public List<MeteringPoint> getMeteringPoints()
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "MeteringPoints read", LogCategories.UIServices);
			return new List<MeteringPoint>(pm.GetMeteringPoints());
		}

		/// <summary>
		/// Loads the project with false as the manager's second argument, as getDistributingPlant
		/// and getDistributionPlan also do; only getLocation lets the caller choose that flag.
		/// </summary>
		public Project getProject(Guid guid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "Project read", LogCategories.UIServices);
			return pm.GetProject(guid, false);
		}

		public DistributingPlant getDistributingPlant(Guid guid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "DistributingPlant read", LogCategories.UIServices);
			return pm.GetDistributingPlant(guid, false);
		}

		public DistributionPlan getDistributionPlan(Guid guid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "DistributionPlan read", LogCategories.UIServices);
			return pm.GetDistributionPlan(guid, false);
		}

		public Location getLocation(Guid guid, bool getChilds)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "Location read", LogCategories.UIServices);
			return pm.GetLocation(guid, getChilds);
		}

		/// <summary>
		/// Shortcut that loads the location without children; MoveItem uses this form.
		/// </summary>
		public Location getLocation(Guid guid)
		{
			return this.getLocation(guid, false);
		}

		/// <summary>
		/// Leaves the validation of a proposed name for the given plant to the manager.
		/// </summary>
		public bool NameIsValid(DistributingPlant distributingPlant, string name)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "NameIsValid", LogCategories.UIServices);
			return pm.NameIsValid(distributingPlant, name);
		}


		/// <summary>
		/// Builds a new SymbolLibManager on each call instead of using the shared ProjectManager,
		/// so nothing from these lookups is kept between calls.
		/// </summary>
		public DefaultCollection getDefaults(Guid dataTypeGuid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}

			SymbolLibManager slm = new SymbolLibManager(appContext);
			return slm.GetDefaults(dataTypeGuid);
		}

		public DataType getDataType(Guid dataTypeGuid)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}

			SymbolLibManager slm = new SymbolLibManager(appContext);
			return slm.GetDataType(dataTypeGuid);
		}




		/// <summary>
		/// Unlike AutomationService.GetAutomationServers, this returns the manager's collection
		/// directly rather than a copy.
		/// </summary>
		public ReadOnlyCollection<RegisteredServer> GetRegisteredServers()
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetRegisteredServers();
		}


		public bool MeteringPointNumberExists(string identification, Guid guidOfExistingMeteringPoint)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.MeteringPointNumberExists(identification, guidOfExistingMeteringPoint);
		}

		/// <summary>
		/// Success means the manager reported at least one affected item: a count of 0 returns
		/// false, while 1 or 3 return true. The log entry is written after the update returns,
		/// whatever the count.
		/// </summary>
		public bool SaveProject(Project project)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			int itemCount = pm.UpdateProject(project, false);
			Log.LogEntry((int) LogEvents.Information, "Project saved", LogCategories.UIServices,
			             System.Diagnostics.TraceEventType.Information, "", 1);
			return itemCount >= 1;
		}

		public bool SaveDistributingPlant(DistributingPlant distributingPlant)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			// Stored through StoreItem with true as the second argument, whereas SaveMeteringPoint
			// passes false and SaveAddress passes no flag.
			int itemCount = pm.StoreItem(distributingPlant, true);
			Log.LogEntry((int) LogEvents.Information, "DistributingPlant saved: " + distributingPlant.Name, LogCategories.UIServices,
			             System.Diagnostics.TraceEventType.Information, "", 1);
			return itemCount >= 1;
		}

		public bool SaveDistributionPlan(DistributionPlan distributionPlan)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			int itemCount = pm.UpdateDistributionPlan(distributionPlan, false);
			Log.LogEntry((int) LogEvents.Information, "DistributionPlan saved: " + distributionPlan.Name, LogCategories.UIServices,
			             System.Diagnostics.TraceEventType.Information, "", 1);
			return itemCount >= 1;
		}

		public bool SaveLocation(Location location)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			int itemCount = pm.UpdateLocation(location, false);
			Log.LogEntry((int) LogEvents.Information, "Location saved: " + location.Name, LogCategories.UIServices,
			             System.Diagnostics.TraceEventType.Information, "", 1);
			return itemCount >= 1;
		}

		public bool SaveAddress(Address address)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			int itemCount = pm.StoreItem(address);
			Log.LogEntry((int) LogEvents.Information, "Address saved: " + address.ToString(), LogCategories.UIServices,
			             System.Diagnostics.TraceEventType.Information, "", 1);
			return itemCount >= 1;
		}

		public bool SaveMeteringPoint(MeteringPoint meteringPoint)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			int itemCount = pm.StoreItem(meteringPoint, false);
			Log.LogEntry((int) LogEvents.Information, "MeteringPoint saved: " + meteringPoint.Name, LogCategories.UIServices,
			             System.Diagnostics.TraceEventType.Information, "", 1);
			return itemCount >= 1;
		}

		/// <summary>
		/// An item that no longer exists counts as deleted: ItemExists is checked first, and true
		/// is returned without calling the manager. Otherwise the result is true whatever count the
		/// manager reports; failures reach the caller only as exceptions, which the catch rethrows
		/// unchanged.
		/// </summary>
		public bool DeleteItem(IObject item)
		{
			try
			{
				if(appContext == null)
				{
					throw new ArgumentNullException("appContext");
				}
				if(pm == null)
				{
					pm = new ProjectManager(appContext);
				}
				if(!this.ItemExists(item))
				{
					return true;
				}
				int itemCount = pm.DeleteItem(item);
				// Named items are logged by Name and others by ToString, each together with the
				// count the manager returned.
				INamedItem inamed = item as INamedItem;
				if(inamed != null)
				{
					Log.LogEntry(1, String.Format("{0} item(s) deleted, ObjectType: {1}, Name: {2} ", itemCount, item.ObjectType.ToString(),
				                                                            inamed.Name),
				             LogCategories.UIServices);
				}
				else
				{
					Log.LogEntry(1, String.Format("{0} item(s) deleted, ObjectType: {1}, Text: {2} ", itemCount, item.ObjectType.ToString(),
				                                                            item.ToString()),
				             LogCategories.UIServices);
				}
				return true;
			}
			catch(Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Each movable type accepts exactly one parent type. A Location moves under a Project, a
		/// DistributionPlan under a Location, and a DistributingPlant under a DistributionPlan. A
		/// wrong parent type, an Address, a Project or any other type returns false without calling
		/// the manager's MoveItem.
		/// </summary>
		public bool MoveItem(ObjectInfo objectInfo, ObjectInfo newParent)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Location location = null;
			switch(objectInfo.ObjectType)
			{
			   case ObjectType.Address:
					break;
					case ObjectType.Project:
					break;
				case ObjectType.Location:
					if(newParent.ObjectType != ObjectType.Project)
					{
						return false;
					}
					// Both ends are reloaded by Guid, so the manager receives full objects rather
					// than the ObjectInfo summaries.
					Location l = this.getLocation(objectInfo.Guid);
					Project project = getProject(newParent.Guid);
					bool result = pm.MoveItem(l, project);
					if(result)
					{
						// The reloaded object is updated locally only after the manager reports
						// success, so listeners see the new parent; a failed move leaves both the
						// object and the event untouched.
						l.ParentGuid = project.Guid;
						FireNamedObjectBaseMoved(l);
					}
					return result;
				case ObjectType.DistributionPlan:
					if(newParent.ObjectType != ObjectType.Location)
					{
						return false;
					}
					DistributionPlan dp = this.getDistributionPlan(objectInfo.Guid);
					location = this.getLocation(newParent.Guid);
					bool result2 = pm.MoveItem(dp, location);
					if(result2)
					{
						dp.ParentGuid = newParent.Guid;
						FireNamedObjectBaseMoved(dp);
					}
					return result2;
				case ObjectType.DistributingPlant:
					DistributingPlant distributingPlant = this.getDistributingPlant(objectInfo.Guid);
					if(newParent.ObjectType == ObjectType.DistributionPlan)
					{
						DistributionPlan d = this.getDistributionPlan(newParent.Guid);
						bool result3 = pm.MoveItem(distributingPlant, d);
						if(result3)
						{
							distributingPlant.ParentGuid = newParent.Guid;
							FireNamedObjectBaseMoved(distributingPlant);
						}
						return result3;
					}
					else
					{
						return false;
					}
			}
			return false;
		}

		/// <summary>
		/// Returns the manager's array as it comes, after the usual context check.
		/// </summary>
		public City[] GetCitiesByZip(String zip)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetCitiesByZip(zip);
		}

		public ReadOnlyCollection<City> getCities(Guid region)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetCities(region);
		}

		public ReadOnlyCollection<Definitions.Common.Region> getRegions(Guid country)
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetRegions(country);
		}

		public ReadOnlyCollection<Country> getCountries()
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetCountries();
		}

		/// <summary>
		/// As in AutomationService, the setter builds a manager that the next line discards; the
		/// next data call rebuilds it.
		/// </summary>
		public void ChangeLogin(IAppContext appContext)
		{
			AppContext = appContext;
			pm = null;
		}

		public void ResetCache()
		{
			if(appContext == null)
			{
				throw new ArgumentNullException("appContext");
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			Log.LogEntry((int) LogEvents.Information, "Resetting cache", LogCategories.UIServices);
			pm.ResetCache();
		}

		/// <summary>
		/// Returns DatabaseState.Unknown when no context is set, just as AutomationService.GetState
		/// does.
		/// </summary>
		public Obveza.VisualEnergy4.Definitions.Data.DatabaseState GetState()
		{
			if(appContext == null)
			{
				return Obveza.VisualEnergy4.Definitions.Data.DatabaseState.Unknown;
			}
			if(pm == null)
			{
				pm = new ProjectManager(appContext);
			}
			return pm.GetState();
		}
	}
	#endregion
}
