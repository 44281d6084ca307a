/*
 * Gives the shell one service object for reading and writing library data: symbols, paint objects,
 * folders, data types and properties, defaults, energy suppliers, network operators, countries,
 * regions, cities, holidays, addresses, contacts and templates. It does this by forwarding each
 * call to a SymbolLibManager built from the current IAppContext. A context is supplied through the
 * AppContext property or ChangeLogin, and each of them builds a new manager whenever the context
 * is non-null. Each forwarding method other than GetState throws ArgumentNullException when no
 * context is held, creates the manager if none exists, and returns the manager's result unchanged.
 * ServerName and DatabaseName fall back to empty strings, and GetPotentials builds fixed values
 * without touching the manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.CompositeUI;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.UI.Shell.Services 
{
    /// <summary>
    /// The Service attribute registers this class with the CompositeUI container, so shell code can
    /// obtain it as a service instead of constructing it directly.
    /// </summary>
    [Service]
    public class SymbolLibService 
    {
        /// <summary>
        /// Manager that performs every data operation; it is replaced each time a non-null context
        /// is assigned, and it is otherwise created lazily by the first data call.
        /// </summary>
        SymbolLibManager slm;
        /// <summary>
        /// Current login context; every data method except GetState checks it first and refuses to
        /// run while it is null.
        /// </summary>
        IAppContext appContext;

        /// <summary>
        /// Leaves both fields null, so nothing works until a context is assigned through AppContext
        /// or ChangeLogin.
        /// </summary>
        public SymbolLibService()
        {
        }

        /// <summary>
        /// Setting a non-null context discards the old manager and builds a new one bound to that
        /// context. Setting null keeps the previous manager, but the data methods still throw
        /// because they test the context first.
        /// </summary>
        public IAppContext AppContext
        {
            get
            {
                return this.appContext;
            }
            set
            {
                this.appContext = value;
                // The early return on null skips building a manager from a null context; the old
                // manager stays in place.
                if (this.appContext == null)
                {
                    return;
                }
                // The manager is rebuilt on every non-null assignment, even if the same context is
                // assigned again, so later calls always run against the newest context.
                this.slm = new SymbolLibManager(this.appContext);
            }
        }

        /// <summary>
        /// Reports the server of the current manager, or an empty string before any manager exists;
        /// unlike the data methods it never throws for a missing context.
        /// </summary>
        public string ServerName
        {
            get
            {
                // The null check is made on the manager, not the context, so after the context is
                // set back to null this still reports the previous manager's server.
                if (this.slm == null)
                {
                    return "";
                }
                else return this.slm.ServerName;
            }
        }

        /// <summary>
        /// Same pattern as ServerName: an empty string without a manager, otherwise the manager's
        /// database name, with no context check.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                if (this.slm == null)
                {
                    return "";
                }
                else return this.slm.DatabaseName;
            }
        }
        /// <summary>
        /// Returns the manager's answer about whether a symbol with this Guid is stored.
        /// </summary>
        public bool SymbolExists(Guid symbolGuid)
        {
            // This guard, repeated in each data method, reports the missing context field by name
            // with ArgumentNullException rather than letting the manager be built from null.
            if (appContext == null) throw new ArgumentNullException("appContext");
            // Lazy creation, repeated in each data method, covers the case where a context is
            // present but no manager has been built yet.
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.SymbolExists(symbolGuid);
        }

        /// <summary>
        /// Saving is delegated to the manager's UpdateSymbol, so the same call serves both new and
        /// changed symbols as far as this class is concerned; the boolean is the manager's success
        /// result.
        /// </summary>
        public bool SaveSymbol(Symbol symbol)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateSymbol(symbol);
        }

        /// <summary>
        /// Deletes the given symbol through the manager and passes back its success flag.
        /// </summary>
        public bool DeleteSymbol(Symbol symbol)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteSymbol(symbol);
        }

        /// <summary>
        /// Returns every symbol the manager holds, with no filter applied.
        /// </summary>
        public SymbolCollection GetAllSymbols()
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetSymbols();
        }

        /// <summary>
        /// Overloads from here to GetSymbols(Guid) narrow the result by library group, by OBIS
        /// group A, by both, or by parent Guid; each simply chooses the matching manager overload.
        /// </summary>
        public SymbolCollection GetSymbols(SymbolLibGroup symbolLibGroup)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetSymbols(symbolLibGroup);
        }

        public SymbolCollection GetSymbols(ObisGroupA ObisGroupA)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetSymbols(ObisGroupA);
        }

        /// <summary>
        /// The filter with both criteria passes group A first and the library group second,
        /// matching the manager's parameter order.
        /// </summary>
        public SymbolCollection GetSymbols(ObisGroupA ObisGroupA, SymbolLibGroup symbolLibGroup)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetSymbols(ObisGroupA, symbolLibGroup);
        }

        /// <summary>
        /// Looks up the symbols stored under the given parent Guid, such as a folder's contents.
        /// </summary>
        public SymbolCollection GetSymbols(Guid parentGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetSymbols(parentGuid);
        }

        /// <summary>
        /// Fetches one symbol by its Guid; whatever the manager returns for an unknown Guid is
        /// passed through unchanged.
        /// </summary>
        public Symbol GetSymbol(Guid symbolGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetSymbol(symbolGuid);
        }

        /// <summary>
        /// Paint object members mirror the symbol members: existence check, save, delete, list all,
        /// filter by group A or parent, and fetch one.
        /// </summary>
        public bool PaintObjectExists(Guid paintObjectGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.PaintObjectExists(paintObjectGuid);
        }

        /// <summary>
        /// Saving goes through the manager's UpdatePaintobject, the paint object counterpart of
        /// UpdateSymbol.
        /// </summary>
        public bool SavePaintObject(PaintObject paintObject)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdatePaintobject(paintObject);
        }

        public bool DeletePaintObject(PaintObject paintObject)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeletePaintobject(paintObject);
        }

        /// <summary>
        /// Returns all paint objects with no filter.
        /// </summary>
        public PaintObjectCollection GetAllPaintObjects()
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetPaintobjects();
        }

        /// <summary>
        /// Filters paint objects by OBIS group A; unlike symbols there is no library group filter
        /// here.
        /// </summary>
        public PaintObjectCollection GetPaintObjects(ObisGroupA obisGroupA)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetPaintobjects(obisGroupA);
        }
 
        /// <summary>
        /// Returns the paint objects whose parent is the given Guid.
        /// </summary>
        public PaintObjectCollection GetPaintObjects(Guid parentGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetPaintobjects(parentGuid);
        }
 
        public PaintObject GetPaintObject(Guid paintObjectGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetPaintObject(paintObjectGuid);
        }

        /// <summary>
        /// Folder members cover existence, listing, root and child lookup, fetch, update and
        /// delete.
        /// </summary>
        public bool FolderExists(Guid folderGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.FolderExists(folderGuid);
        }

        public FolderCollection GetAllFolders()
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetFolders();
        }

        /// <summary>
        /// Root folders are selected by the kind of object they hold, so symbol and paint object
        /// trees can have separate roots.
        /// </summary>
        public FolderCollection GetRootFolders(ObjectType objectType)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetRootFolders(objectType);
        }

        /// <summary>
        /// Child folders are read through the manager's GetChildFolders using the parent's Guid.
        /// </summary>
        public FolderCollection GetSubFolders(Guid parentGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetChildFolders(parentGuid);
        }

        public Folder GetFolder(Guid folderGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetFolder(folderGuid);
        }

        /// <summary>
        /// Folder changes are written through the manager's UpdateFolder and its success flag is
        /// returned.
        /// </summary>
        public bool UpdateFolder(Folder folder)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateFolder(folder);
        }

        public bool DeleteFolder(Folder folder)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteFolder(folder);
        }

        /// <summary>
        /// Renames any named library item through a single manager call, whatever its concrete
        /// type.
        /// </summary>
        public bool RenameItem(NamedObjectBase namedObjectBase, string newName)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.RenameItem(namedObjectBase, newName);
        }
        
        /// <summary>
        /// Moves an item under a new parent by choosing the manager call that matches the item's
        /// ObjectType. The argument must be non-null because its ObjectType is read before any
        /// cast.
        /// </summary>
        public bool MoveItem(ObjectBase objectBase, Guid newParent)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            // Each case casts with "as", so an object whose ObjectType does not match its runtime
            // class reaches the manager as null.
            switch (objectBase.ObjectType)
            {
                // For example, an item reporting ObjectType.Symbol is cast to Symbol and handed to
                // MoveSymbol together with the target parent Guid.
                case ObjectType.PaintObject:
                    return slm.MovePaintObject(objectBase as PaintObject, newParent);
                case ObjectType.Symbol:
                    return slm.MoveSymbol(objectBase as Symbol, newParent);
                case ObjectType.Folder:
                    return slm.MoveFolder(objectBase as Folder, newParent);
                // Regions can be moved too, although they are otherwise handled by the geography
                // members further down.
                case ObjectType.Region:
                    return slm.MoveRegion(objectBase as Region, newParent);
            }
            // Any other object type is not moved; the method reports false without calling the
            // manager.
            return false;
        }
        
        /// <summary>
        /// Data type members list, fetch, store, delete and test for object data types by Guid.
        /// </summary>
        public DataTypeCollection GetObjectDataTypes()
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetDataTypes();
        }

        public DataType GetObjectDataType(Guid guid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetDataType(guid);
        }

        /// <summary>
        /// Only the data type itself is handed to the manager; defaults are written separately
        /// through StoreDefaults.
        /// </summary>
        public bool StoreDataType(DataType dataType, bool storeDefaults)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.StoreDataType(dataType);
        }

        /// <summary>
        /// Deletes the data type with this Guid and returns the manager's success flag.
        /// </summary>
        public bool DeleteDataType(Guid guid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteDataType(guid);
        }

        public bool DataTypeExists(Guid guid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DataTypeExists(guid);
        }

        /// <summary>
        /// Property members list, store and delete object data properties; the store and delete
        /// calls go to the manager's StoreProperty and DeleteProperty.
        /// </summary>
        public DataPropertyCollection GetObjectDataProperties()
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetDataProperties();
        }

        public bool StoreObjectDataProperty(DataProperty objectDataProperty)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.StoreProperty(objectDataProperty);
        }

        public bool DeleteObjectDataProperty(Guid guid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteProperty(guid);
        }

        /// <summary>
        /// Returns the manager's answer on whether the default identified by this Guid may be
        /// deleted, so callers can check before removing it.
        /// </summary>
        public bool CanDeleteObjectDataDefault(Guid guid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.CanDeleteDefault(guid);
        }

        /// <summary>
        /// Writes the default values for one data type, identified by its Guid, as one collection.
        /// </summary>
        public bool StoreDefaults(Guid dataTypeGuid, DefaultCollection defaults)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.StoreDefaults(dataTypeGuid, defaults);
        }
        
        /// <summary>
        /// Returns the defaults of one data type; the parameterless overload below returns the
        /// defaults of all types.
        /// </summary>
        public DefaultCollection GetDefaults(Guid dataTypeGuid)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetDefaults(dataTypeGuid);
        }

        public DefaultCollection GetDefaults()
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetDefaults();
        }

        /// <summary>
        /// Energy supplier members fetch one by Guid, list all as a read-only collection, update
        /// one, and delete by Guid.
        /// </summary>
        public EnergySupplier GetEnergySupplier(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetEnergySupplier(guid);
        }

        public ReadOnlyCollection<EnergySupplier> GetEnergySuppliers()
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetEnergySuppliers();
        }

        public bool UpdateEnergySupplier(EnergySupplier energySupplier)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateEnergySupplier(energySupplier);
        }

        public bool DeleteEnergySupplier(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteEnergySupplier(guid);
        }

        /// <summary>
        /// Deletes a tariff by Guid; tariffs have no other member in this service.
        /// </summary>
        public bool DeleteTariff(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteTariff(guid);
        }
        #region NetOps
        /// <summary>
        /// Network operators can be fetched by Guid or by a number string, each through its own
        /// manager overload.
        /// </summary>
        public NetworkOperator GetNetworkOperator(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetNetworkOperator(guid);
        }

        public NetworkOperator GetNetworkOperator(string number)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetNetworkOperator(number);
        }

        public ReadOnlyCollection<NetworkOperator> GetNetworkOperators()
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetNetworkOperators();
        }

        /// <summary>
        /// Lists the operators selected by the manager for the given leading letters, for example
        /// to narrow a pick list as the user types.
        /// </summary>
        public ReadOnlyCollection<NetworkOperator> GetNetworkOperators(string startLetters)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetNetworkOperators(startLetters);
        }

        /// <summary>
        /// Update and delete for network operators follow the same pattern as energy suppliers.
        /// </summary>
        public bool UpdateNetworkOperator(NetworkOperator networkOperator)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateNetworkOperator(networkOperator);
        }

        public bool DeleteNetworkOperator(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteNetworkOperator(guid);
        }

        #endregion
        /// <summary>
        /// Geography members cover countries, regions and cities, each with fetch, update and
        /// delete, plus holiday lists for each level.
        /// </summary>
        public ReadOnlyCollection<Country> GetCountries()
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetCountries();
        }
        /// <summary>
        /// Returns the regions that belong to the country with this Guid.
        /// </summary>
        public ReadOnlyCollection<Region> GetRegions(Guid countryGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetRegions(countryGuid);
        }

        public Country GetCountry(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetCountry(guid);
        }

        public Region GetRegion(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetRegion(guid);
        }

        /// <summary>
        /// The three GetHolidaysOf methods read holidays at country, region or city level, each
        /// keyed by that level's Guid.
        /// </summary>
        public ReadOnlyCollection<Holiday> GetHolidaysOfCountry(Guid countryID)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetHolidaysOfCountry(countryID);
        }

        public ReadOnlyCollection<Holiday> GetHolidaysOfRegion(Guid regionID)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetHolidaysOfRegion(regionID);
        }

        public ReadOnlyCollection<Holiday> GetHolidaysOfCity(Guid cityID)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetHolidaysOfCity(cityID);
        }

        /// <summary>
        /// The region must be non-null because its Guid is read here before the manager is called.
        /// </summary>
        public ReadOnlyCollection<City> GetCities(Region region)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetCities(region.Guid);
        }

        /// <summary>
        /// Returns a plain array of the cities the manager finds for the postal code, unlike the
        /// read-only collections used elsewhere.
        /// </summary>
        public City[] GetCitiesByZip(string zip)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetCitiesByZip(zip);
        }

        /// <summary>
        /// The three AddHoliday overloads attach a holiday, given by its Guid, to a country, region
        /// or city; overload resolution on the first argument picks the level.
        /// </summary>
        public bool AddHoliday(Country country, Guid holidayGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.AddHoliday(country, holidayGuid);
        }

        public bool AddHoliday(Region region, Guid holidayGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.AddHoliday(region, holidayGuid);
        }

        public bool AddHoliday(City city, Guid holidayGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.AddHoliday(city, holidayGuid);
        }

        /// <summary>
        /// The RemoveHoliday overloads mirror AddHoliday and detach the holiday from the given
        /// level.
        /// </summary>
        public bool RemoveHoliday(Country country, Guid holidayGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.RemoveHoliday(country, holidayGuid);
        }

        public bool RemoveHoliday(Region region, Guid holidayGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.RemoveHoliday(region, holidayGuid);
        }

        public bool RemoveHoliday(City city, Guid holidayGuid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.RemoveHoliday(city, holidayGuid);
        }

        /// <summary>
        /// Writes the country's changes through the manager; the region and city versions below
        /// work the same way.
        /// </summary>
        public bool UpdateCountry(Country country)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateCountry(country);
        }

        public bool UpdateRegion(Region region)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateRegion(region);
        }

        public bool UpdateCity(City city)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateCity(city);
        }

        /// <summary>
        /// Deletes by Guid at country, region or city level, one manager call each.
        /// </summary>
        public bool DeleteCountry(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteCountry(guid);
        }

        public bool DeleteRegion(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteRegion(guid);
        }

        public bool DeleteCity(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteCity(guid);
        }


        /// <summary>
        /// Returns all holidays the manager holds, not tied to a country, region or city.
        /// </summary>
        public ReadOnlyCollection<Holiday> GetHolidays()
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetHolidays();
        }


        /// <summary>
        /// Address members fetch one by Guid, list those of a project, update one and delete by
        /// Guid.
        /// </summary>
        public Address GetAddress(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetAddress(guid);
        }

        public ReadOnlyCollection<Address> GetAddresses(Guid projectId)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetAddresses(projectId);
        }

        public bool UpdateAddress(Address address)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateAddress(address);
        }

        public bool DeleteAddress(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteAddress(guid);
        }

        /// <summary>
        /// Deletes a contact by Guid; contacts have no other member here.
        /// </summary>
        public bool DeleteContact(Guid guid)
        {
            if (this.appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.DeleteContact(guid);
        }

        /// <summary>
        /// Builds the four named potentials P0, P1, P2 and PX locally without a context or manager,
        /// so it can be called before login. A new dictionary and new Potential objects are created
        /// on each call, so changes made by one caller do not reach others.
        /// </summary>
        public Dictionary<string, Potential> GetPotentials()
        {
            // Each potential uses the same color for its two color arguments and shares the same
            // numeric arguments with the others; only its name and color differ.
            Potential P0 = new Potential("P0", 0.0M, System.Drawing.Color.Green, 1.8, System.Drawing.Color.Green);
            Potential P1 = new Potential("P1", 0.0M, System.Drawing.Color.Blue, 1.8, System.Drawing.Color.Blue);
            Potential P2 = new Potential("P2", 0.0M, System.Drawing.Color.FromArgb(0, 255, 255), 1.8, System.Drawing.Color.FromArgb(0, 255, 255));
            Potential PX = new Potential("PX", 0.0M, System.Drawing.Color.Red, 1.8, System.Drawing.Color.Red);
            // Keys are taken from each potential's Name, so callers look them up by strings such
            // as "P0". Adding a second potential with an existing name would throw from the
            // collection initializer.
            return new Dictionary<string, Potential>()
                {
                  {P0.Name, P0},
                  {P2.Name, P2},
                  {P1.Name, P1},
                  {PX.Name, PX}
                };
        }

        /// <summary>
        /// Switches to a new login context. Like the AppContext setter, it rebuilds the manager
        /// only for a non-null context and otherwise keeps the previous one.
        /// </summary>
        public void ChangeLogin(IAppContext appContext)
        {
            this.appContext = appContext;
            // The null test uses the parameter, which at this point equals the field just
            // assigned.
            if (appContext != null)
            {
                this.slm = new SymbolLibManager(appContext);
            }
        }

        /// <summary>
        /// The only data method that does not throw without a context. It reports Unknown
        /// instead, so the state can be polled before login.
        /// </summary>
        public Obveza.VisualEnergy4.Definitions.Data.DatabaseState GetState()
        {
            // Because this returns Unknown instead of throwing, callers do not need to guard it
            // with a check for a context.
            if (appContext == null) return Definitions.Data.DatabaseState.Unknown;
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetState();
        }

        /// <summary>
        /// Returns the templates for one OBIS group A and one template object type; the result is
        /// typed only as a sequence.
        /// </summary>
        public IEnumerable<Template> GetTemplates(ObisGroupA obisGroupA, ObjectType templateObjectType)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.GetTemplates(obisGroupA, templateObjectType);
        }

        /// <summary>
        /// Writes the holiday's changes through the manager and returns its success flag.
        /// </summary>
        public bool UpdateHoliday(Holiday holiday)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateHoliday(holiday);
        }

        /// <summary>
        /// Writes the template's changes through the manager and returns its success flag.
        /// </summary>
        public bool UpdateTemplate(Template template)
        {
            if (appContext == null) throw new ArgumentNullException("appContext");
            if (slm == null) slm = new SymbolLibManager(appContext);
            return slm.UpdateTemplate(template);
        }
    }
}
