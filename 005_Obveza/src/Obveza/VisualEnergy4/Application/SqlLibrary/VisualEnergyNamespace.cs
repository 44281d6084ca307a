/*
 * Keeps an in-memory copy of the project structure, metering points, their OBIS codes, cost
 * centers, energy benefits, busmasters, network operators and symbol library data, and answers
 * lookups from it under per-area locks. ReadAll or ReadAllAsync must run first: they load projects
 * and user mediums, then the symbol library, then every remaining table in enum order. Several
 * readers iterate Projects, so projects have to be loaded before them. Single tables are reloaded
 * through ReadAsync when they change, and each reload swaps in a new array. Per-user secured
 * objects and roles are cached under composite keys until ResetSecurity clears them. Load profile
 * queries are handed to the read profile manager, and the returned status can be rechecked against
 * the stored data range.
 */
using Obveza.Utility.DotNet;
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Obis;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;
using Obveza.VisualEnergy4.Definitions.Svg;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using static Obveza.VisualEnergy4.Application.SqlLibrary.ReadProfileManager;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Owns all caches of one namespace. The lock objects below are static while the cached arrays
    /// are per instance, so every instance in the process waits on the same locks.
    /// </summary>
    public class VisualEnergyNamespace
    {
        #region private fields
        // Projektmanager
        private ProjectManager projectManager;

        // Lastganglesemanager
        private ReadProfileManager readProfileManager;

        // Symbolbibliotheksschicht
        private SymbolLibManager symbolLibManager;

        // Statische Datenbereiche
#pragma warning disable IDE1006 // Naming Styles
        public IAppContext AppContext { get; internal set; }
#pragma warning restore IDE1006 // Naming Styles

        // Objektcache der Identifikationscodes
        private Dictionary<string, ObisCode> obisCache;

        // Objektcache der Zeitzonen (Schlüssel ist eine Zeitzonen-ID)
        private Dictionary<string, TimeZoneInfo> timeZoneInfoCache;

        // Objektcache der Kulturen (Schlüssel ist der Kulturname)
        private Dictionary<string, CultureInfo> cultureInfoCache;

        // Objektcaches der Benutzersicht-Objekcte (Schlüssel ist der Benutzername)
        private Dictionary<string, SecuredProject> securedProjects;
        /// <summary>
        /// Like securedProjects, these dictionaries are keyed by a type prefix, the user name and
        /// the object Guid, such as L_{user}_{guid} for locations or CC_{user}_{guid} for cost
        /// centers, so one user gets one entry per object.
        /// </summary>
        private Dictionary<string, SecuredLocation> securedLocations;
        private Dictionary<string, SecuredDistributionPlan> securedDistributionPlans;
        private Dictionary<string, SecuredCostCenter> securedCostCenters;
        private Dictionary<string, SecuredEnergyBenefit> securedEnergyBenefits;
        /// <summary>
        /// Roles per user name, filled lazily by getRolesOfUser and emptied by ResetSecurity, so a
        /// role change only takes effect after the next reset.
        /// </summary>
        private Dictionary<string, string[]> rolesOfUsers;

        // Objektcache der ursprünglich aufgefundenen PoRefs von Zählpunkten (Schlüssel ist der Zählpunkt-Guid), unabhängig vom Lesen nach Anlage!
        private Dictionary<Guid, PaintObjectReference[]> paintObjectReferencesOfMeteringPointCache;

        /// <summary>
        /// Zentrale Schalter zum Nachladen. Diese sind nur in
        /// besonderen Fällen abzuschalten:
        /// 1. In der VisualEnergy4.Runtime.ServiceApplication soll beim Lesen der Plants
        ///    nachgeladen werden (VE native Struc.) => LoadPaintObjectReferences=true
        /// 2. In einem WCF-Service soll ansich beim Lesen nachgeladen werden,
        ///    insbesondere dann, wenn mehr als nur Localip/-port genutzt werden. Nun
        ///    ist aber das Validieren der Berechtigungen sehr aufwändig für die Machine,
        ///    daher wird hier nicht nachgeladen/validiert (Plants) => LoadPaintObjectReferences=false
        ///    und ValidatePermissions(false)
        /// </summary>
        public bool ValidatePermissionsOnLoad { get; set; } = true;
        /// <summary>
        /// Only readPlants reads this flag. When it is false, PaintObjectReferences is neither
        /// loaded nor updated during plant reads.
        /// </summary>
        public bool LoadPaintObjectReferences { get; set; } = true;
        /// <summary>
        /// DateTime.MinValue means that no full plant load has happened yet. After the first load,
        /// readPlants passes the stored time to the project manager so that it gets only the plants
        /// changed since then.
        /// </summary>
        private DateTime UtcReadTimePlants = DateTime.MinValue;
        /// <summary>
        /// Works like UtcReadTimePlants but for registered servers: MinValue selects the full load
        /// in readBusmasters, and any other value selects the incremental one.
        /// </summary>
        private DateTime UtcReadTimeBusmasters = DateTime.MinValue;

        /// <summary>
        /// Guards Projects, UserMediums, Locations, DistributionPlans, Busmasters and
        /// NetworkOperators. Because it is static, a reload in one instance also blocks lookups in
        /// all other instances.
        /// </summary>
        private static object generalLock = new();
        private static object plantsLock = new();
        private static object meteringPointsLock = new();
        private static object planSystemMeteringPointsLock = new();
        private static object plantSystemMeteringPointsLock = new();
        /// <summary>
        /// Used both for the ObisCodes_Of_MeteringPoint table and the ObisCodes table, since both
        /// reload the same ObisCodesOfMeteringPoints array.
        /// </summary>
        private static object obisCodesOfMeteringPointsLock = new();
        private static object costCentersLock = new();
        private static object energyBenefitsLock = new();
        /// <summary>
        /// Guards obisCache only. It is separate from obisCodesOfMeteringPointsLock, so GetObisCode
        /// can run while the code-to-metering-point array is being rebuilt.
        /// </summary>
        private static object obisCodeLock = new();
        /// <summary>
        /// Guards Symbols, PaintObjects, DataTypes, Defaults, SymbollibFolders and CustomFolders,
        /// which includes the chart, dashboard and plan folders that are filtered out of
        /// CustomFolders.
        /// </summary>
        private static object symbolLibLock = new();

        /// <summary>
        /// Set by ReadAll and ReadAllAsync for their whole run. ReadAsync checks it so that a full
        /// load raises one OnStateChanged(true) and one OnStateChanged(false), not a pair per
        /// table.
        /// </summary>
        private bool readingAll = false;
        /// <summary>
        /// Both roles and users are refetched from SecurityManager on every ResetSecurity.
        /// </summary>
        private string[] roles;
        private IEnumerable<User> users;
        #endregion

        #region public constructor
        /// <summary>
        /// Initialisiert ein neues Objekt vom Typ 'VisualEnergyNamespace'.
        /// </summary>
        public VisualEnergyNamespace()
        {
            // Caches initialisieren
            this.obisCache = new Dictionary<string, ObisCode>();
            // All caches have to exist before the managers are built, because the Find methods add
            // to them without null checks.
            this.cultureInfoCache = new Dictionary<string, CultureInfo>();
            this.timeZoneInfoCache = new Dictionary<string, TimeZoneInfo>();
            securedProjects = new Dictionary<string, SecuredProject>();
            securedLocations = new Dictionary<string, SecuredLocation>();
            securedDistributionPlans = new Dictionary<string, SecuredDistributionPlan>();
            securedCostCenters = new Dictionary<string, SecuredCostCenter>();
            securedEnergyBenefits = new Dictionary<string, SecuredEnergyBenefit>();
            rolesOfUsers = new Dictionary<string, string[]>();
            paintObjectReferencesOfMeteringPointCache = new Dictionary<Guid, PaintObjectReference[]>();

            // Windows-Benutzerprofil ermitteln, wird für den Anwendungskontext verwendet
            WindowsPrincipal principal = new(WindowsIdentity.GetCurrent());

            // Infrastrukturschicht initialisieren
            this.AppContext = Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForWindowsWindowsPrincipal(principal);

            // Manager initialisieren
            this.projectManager = new ProjectManager(AppContext);
            // Built after the project manager because the read profile manager receives it.
            this.readProfileManager = new ReadProfileManager(AppContext, projectManager);
            // Supplies network operators, symbols, paint objects, data types, defaults and symbol
            // library folders.
            this.symbolLibManager = new SymbolLibManager(AppContext);
        }
        #endregion

        #region gecachte Inhalte

        /// <summary>
        /// These arrays stay null until a full read or the matching single-table read assigns them.
        /// The lookups call LINQ on them directly. Reloads replace whole arrays, so a reference a
        /// caller already holds keeps the old contents.
        /// </summary>
        internal Project[] Projects { get; private set; }
        internal UserMedium[] UserMediums { get; private set; }
        internal Location[] Locations { get; private set; }
        internal DistributionPlan[] DistributionPlans { get; private set; }
        /// <summary>
        /// Besides table reads, FindPlant grows this array when it fetches a plant that is not yet
        /// cached.
        /// </summary>
        internal DistributingPlant[] Plants { get; private set; }
        internal MeteringPoint[] MeteringPoints { get; private set; }
        internal SystemMeteringPoint[] PlanSystemMeteringPoints { get; private set; }
        internal SystemMeteringPoint[] PlantSystemMeteringPoints { get; private set; }
        internal ObisCodeOfMeteringPoint[] ObisCodesOfMeteringPoints { get; private set; }
        internal CostCenter[] CostCenters { get; private set; }
        internal EnergyBenefit[] EnergyBenefits { get; private set; }
        internal Busmaster[] Busmasters { get; private set; }
        internal NetworkOperator[] NetworkOperators { get; private set; }
        /// <summary>
        /// Assigned only inside readPlants, and only while LoadPaintObjectReferences is true. Its
        /// lookups take plantsLock.
        /// </summary>
        internal PaintObjectReference[] PaintObjectReferences { get; private set; }
        internal Symbol[] Symbols { get; private set; }
        internal PaintObject[] PaintObjects { get; private set; }
        internal DataType[] DataTypes { get; private set; }
        /// <summary>
        /// Written by readDefaults, which also publishes the same data to SvgManager.
        /// </summary>
        internal Definitions.ObjectData.Default[] Defaults { get; private set; }
        internal Folder[] SymbollibFolders { get; private set; }
        /// <summary>
        /// Holds chart, dashboard and distribution plan folders together. They are told apart by
        /// ChildObjectType in the FindXxxFolder methods.
        /// </summary>
        internal CustomFolder[] CustomFolders { get; private set; }
        #endregion

        #region events

        /// <summary>
        /// Raised with true when loading starts and with false when it ends. During a full read it
        /// is raised once around the whole run.
        /// </summary>
        public delegate void OnStateChangedEvent(bool active);
        public event OnStateChangedEvent OnStateChanged;
        /// <summary>
        /// Raised once per table, before that table is read, in both ReadAsync and read.
        /// </summary>
        public delegate void OnLoadingDataEvent(DatabaseWatcher.Tables table);
        public event OnLoadingDataEvent OnLoadingData;
        #endregion

        #region public methods
        /// <summary>
        /// Drops every per-user secured object and every cached role list, so the next Find call
        /// rebuilds them from SecurityManager. Each dictionary is cleared under its own lock. Full
        /// reads call it, and so do the readers of projects, locations, distribution plans, cost
        /// centers and energy benefits, so a reload of any of those also invalidates permissions.
        /// </summary>
        public void ResetSecurity()
        {
            // The role and user lists are refreshed before the caches are cleared.
            roles = SecurityManager.GetAllRoles();
            users = SecurityManager.GetAllUsers();
            lock (rolesOfUsers)
                rolesOfUsers.Clear();
            lock (securedProjects)
                securedProjects.Clear();
            lock (securedLocations)
                securedLocations.Clear();
            lock (securedDistributionPlans)
                securedDistributionPlans.Clear();
            lock (securedCostCenters)
                securedCostCenters.Clear();
            lock (securedEnergyBenefits)
                securedEnergyBenefits.Clear();
        }

        /// <summary>
        /// Lädt alle im Namensraum befindlichen Daten asynchron aus der Datenbank.
        /// </summary>
        public async System.Threading.Tasks.Task ReadAllAsync()
        {
            // The flag is set before the first event so that ReadAsync calls made inside this run
            // do not raise their own state changes.
            readingAll = true;
            OnStateChanged?.Invoke(true);
            // The security caches are reset up front. readProjects then resets them again while it
            // loads.
            ResetSecurity();

            // Infrastruktur
            lock (generalLock)
            {
                // Projects must be loaded before UserMediums because readUserMediums iterates
                // Projects. Later readers for system metering points, cost centers and energy
                // benefits need Projects as well.
                this.Projects = readProjects().ToArray();
                this.UserMediums = readUserMediums().ToArray();
            }

            // The symbol library is loaded before the table loop, so the loop skips these four
            // tables.
            lock (symbolLibLock)
            {
                // Symbolbibliothek
                this.Symbols = readSymbols().ToArray();
                this.PaintObjects = readPaintObjects().ToArray();
                this.DataTypes = readDataTypes().ToArray();
                this.Defaults = readDefaults().ToArray();
            }

            // Enum.GetValues returns the members in ascending value order, so the remaining tables
            // load one after another in the order they are declared in DatabaseWatcher.Tables.
            foreach (DatabaseWatcher.Tables table in Enum.GetValues(typeof(DatabaseWatcher.Tables)))
            {
                switch (table)
                {
                    // All would throw in ReadAsync. The next six were loaded above. BMNamespaces
                    // and ObisCodes are skipped because they reload the same arrays as
                    // RegisteredServers and ObisCodes_Of_MeteringPoint, which the default branch
                    // already covers.
                    case DatabaseWatcher.Tables.All: break;
                    case DatabaseWatcher.Tables.Projects: break;
                    case DatabaseWatcher.Tables.UserMediums: break;
                    case DatabaseWatcher.Tables.Symbols: break;
                    case DatabaseWatcher.Tables.PaintObjects: break;
                    case DatabaseWatcher.Tables.DataTypes: break;
                    case DatabaseWatcher.Tables.Defaults: break;
                    case DatabaseWatcher.Tables.BMNamespaces: break;
                    case DatabaseWatcher.Tables.ObisCodes: break;
                    default:
                        // Awaited one at a time. A later table, such as metering points, never
                        // loads in parallel with an earlier one, such as plants.
                        await this.ReadAsync(table);
                        break;
                }
            }

            // Not reached if a table read throws, so subscribers then get no closing false
            // notification, and readingAll stays true.
            OnStateChanged?.Invoke(false);
            readingAll = false;
        }

        /// <summary>
        /// Liest eine bestimme Menge von Daten asynchron aus der Datenbank.
        /// </summary>
        /// <param name="table"></param>
        public async System.Threading.Tasks.Task ReadAsync(DatabaseWatcher.Tables table)
        {
            // Runs the read on a thread-pool thread. Exceptions surface to the caller when the
            // returned task is awaited.
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Outside a full read, each single-table reload gets its own true/false state
                // pair.
                if (!readingAll)
                    OnStateChanged?.Invoke(true);
                OnLoadingData?.Invoke(table);
                switch (table)
                {
                    // All is not a readable table. Callers must request tables one at a time, or
                    // call ReadAll or ReadAllAsync.
                    case DatabaseWatcher.Tables.All: throw new InvalidOperationException();

                    // Infrastruktur
                    case DatabaseWatcher.Tables.Projects: lock (generalLock) { this.Projects = readProjects().ToArray(); } break;
                    case DatabaseWatcher.Tables.UserMediums: lock (generalLock) { this.UserMediums = readUserMediums().ToArray(); } break;
                    case DatabaseWatcher.Tables.Locations: lock (generalLock) { this.Locations = readLocations().ToArray(); } break;
                    // The LocationMediums table maps onto the DistributionPlans cache.
                    case DatabaseWatcher.Tables.LocationMediums: lock (generalLock) { this.DistributionPlans = readDistributionPlans().ToArray(); } break;
                    case DatabaseWatcher.Tables.Plants: lock (plantsLock) { this.Plants = readPlants().ToArray(); } break;
                    case DatabaseWatcher.Tables.MeteringPoints: lock (meteringPointsLock) { this.MeteringPoints = readMeteringPoints(); } break;
                    case DatabaseWatcher.Tables.SystemMeteringPointsOfLocationMediums: lock (planSystemMeteringPointsLock) { this.PlanSystemMeteringPoints = readPlanMeteringPoints(); } break;
                    case DatabaseWatcher.Tables.SystemMeteringPointsOfPlants: lock (plantSystemMeteringPointsLock) { this.PlantSystemMeteringPoints = readPlantMeteringPoints(); } break;
                    // ObisCodes_Of_MeteringPoint and ObisCodes both rebuild
                    // ObisCodesOfMeteringPoints and, through it, the OBIS code cache.
                    case DatabaseWatcher.Tables.ObisCodes_Of_MeteringPoint: lock (obisCodesOfMeteringPointsLock) { this.ObisCodesOfMeteringPoints = readObisCodesOfMeteringPoints(); } break;
                    case DatabaseWatcher.Tables.ObisCodes: lock (obisCodesOfMeteringPointsLock) { this.ObisCodesOfMeteringPoints = readObisCodesOfMeteringPoints(); } break;
                    case DatabaseWatcher.Tables.CostCenters: lock (costCentersLock) { this.CostCenters = readCostCenters(); } break;
                    case DatabaseWatcher.Tables.EnergyBenefits: lock (energyBenefitsLock) { this.EnergyBenefits = readEnergyBenefits(); } break;
                    // RegisteredServers and BMNamespaces both rebuild Busmasters. After the first
                    // load, readBusmasters only applies changes since its last run.
                    case DatabaseWatcher.Tables.RegisteredServers: lock (generalLock) { this.Busmasters = readBusmasters(); } break;
                    case DatabaseWatcher.Tables.BMNamespaces: lock (generalLock) { this.Busmasters = readBusmasters(); } break;
                    case DatabaseWatcher.Tables.NetworkOperators: lock (generalLock) { this.NetworkOperators = readNetworkOperators().ToArray(); } break;

                    // Symbolbibliothek
                    case DatabaseWatcher.Tables.Symbols: lock (symbolLibLock) { this.Symbols = readSymbols().ToArray(); } break;
                    case DatabaseWatcher.Tables.PaintObjects: lock (symbolLibLock) { this.PaintObjects = readPaintObjects().ToArray(); } break;
                    case DatabaseWatcher.Tables.DataTypes: lock (symbolLibLock) { this.DataTypes = readDataTypes().ToArray(); } break;
                    case DatabaseWatcher.Tables.Defaults: lock (symbolLibLock) { this.Defaults = readDefaults().ToArray(); } break;
                    case DatabaseWatcher.Tables.SymbollibFolders: lock (symbolLibLock) { this.SymbollibFolders = readSymbollibFolders().ToArray(); } break;
                    case DatabaseWatcher.Tables.CustomFolders: lock (symbolLibLock) { this.CustomFolders = readCustomFolders().ToArray(); } break;
                }
                if (!readingAll)
                    OnStateChanged?.Invoke(false);
            });
        }
        /// <summary>
        /// Synchronous twin of ReadAllAsync that also writes progress lines to the log and logs the
        /// total duration. It calls read, which raises no OnStateChanged of its own.
        /// </summary>
        public void ReadAll()
        {
            readingAll = true;
            // Logged through the project manager at Verbose level, like every InsertLog(string)
            // call here.
            InsertLog("VisualEnergyNamespace.ReadAll()");
            OnStateChanged?.Invoke(true);
            ResetSecurity();

            // Local time is enough because only the elapsed difference is used.
            DateTime dtStart = DateTime.Now;

            // Infrastruktur
            lock (generalLock)
            {
                InsertLog(" - Projects");
                this.Projects = readProjects().ToArray();
                InsertLog(" - UserMediums");
                this.UserMediums = readUserMediums().ToArray();
            }
            lock (symbolLibLock)
            {
                InsertLog(" - Symbols");
                this.Symbols = readSymbols().ToArray();
                InsertLog(" - PaintObjects");
                this.PaintObjects = readPaintObjects().ToArray();
                InsertLog(" - DataTypes");
                this.DataTypes = readDataTypes().ToArray();
                InsertLog(" - Defaults");
                this.Defaults = readDefaults().ToArray();
            }

            foreach (DatabaseWatcher.Tables table in Enum.GetValues(typeof(DatabaseWatcher.Tables)))
            {
                switch (table)
                {
                    case DatabaseWatcher.Tables.All: break;
                    case DatabaseWatcher.Tables.Projects: break;
                    case DatabaseWatcher.Tables.UserMediums: break;
                    case DatabaseWatcher.Tables.Symbols: break;
                    case DatabaseWatcher.Tables.PaintObjects: break;
                    case DatabaseWatcher.Tables.DataTypes: break;
                    case DatabaseWatcher.Tables.Defaults: break;
                    case DatabaseWatcher.Tables.BMNamespaces: break;
                    case DatabaseWatcher.Tables.ObisCodes: break;
                    default:
                        // Uses the synchronous read, so all tables load on the calling thread in
                        // enum order.
                        this.read(table);
                        break;
                }
            }


            OnStateChanged?.Invoke(false);

            // The elapsed TimeSpan is logged in its default format, such as 00:00:12.3456789.
            var tsDif = DateTime.Now - dtStart;
            InsertLog($"Namespace read in {tsDif}");

            readingAll = false;
        }

        /// <summary>
        /// Liest eine bestimme Menge von Daten aus der Datenbank.
        /// </summary>
        /// <param name="table"></param>
        private void read(DatabaseWatcher.Tables table)
        {
            // Same dispatch as ReadAsync, but on the calling thread, without OnStateChanged, and
            // with the table name written to the log.
            OnLoadingData?.Invoke(table);
            InsertLog(" - " + table.ToString());
            switch (table)
            {
                // Reached only if a caller passes All, since ReadAll skips it.
                case DatabaseWatcher.Tables.All: throw new InvalidOperationException();

                // Infrastruktur
                case DatabaseWatcher.Tables.Projects: lock (generalLock) { this.Projects = readProjects().ToArray(); } break;
                case DatabaseWatcher.Tables.UserMediums: lock (generalLock) { this.UserMediums = readUserMediums().ToArray(); } break;
                case DatabaseWatcher.Tables.Locations: lock (generalLock) { this.Locations = readLocations().ToArray(); } break;
                case DatabaseWatcher.Tables.LocationMediums: lock (generalLock) { this.DistributionPlans = readDistributionPlans().ToArray(); } break;
                case DatabaseWatcher.Tables.Plants: lock (plantsLock) { this.Plants = readPlants().ToArray(); } break;
                case DatabaseWatcher.Tables.MeteringPoints: lock (meteringPointsLock) { this.MeteringPoints = readMeteringPoints(); } break;
                case DatabaseWatcher.Tables.SystemMeteringPointsOfLocationMediums: lock (planSystemMeteringPointsLock) { this.PlanSystemMeteringPoints = readPlanMeteringPoints(); } break;
                case DatabaseWatcher.Tables.SystemMeteringPointsOfPlants: lock (plantSystemMeteringPointsLock) { this.PlantSystemMeteringPoints = readPlantMeteringPoints(); } break;
                case DatabaseWatcher.Tables.ObisCodes_Of_MeteringPoint: lock (obisCodesOfMeteringPointsLock) { this.ObisCodesOfMeteringPoints = readObisCodesOfMeteringPoints(); } break;
                case DatabaseWatcher.Tables.ObisCodes: lock (obisCodesOfMeteringPointsLock) { this.ObisCodesOfMeteringPoints = readObisCodesOfMeteringPoints(); } break;
                case DatabaseWatcher.Tables.CostCenters: lock (costCentersLock) { this.CostCenters = readCostCenters(); } break;
                case DatabaseWatcher.Tables.EnergyBenefits: lock (energyBenefitsLock) { this.EnergyBenefits = readEnergyBenefits(); } break;
                case DatabaseWatcher.Tables.RegisteredServers: lock (generalLock) { this.Busmasters = readBusmasters(); } break;
                case DatabaseWatcher.Tables.BMNamespaces: lock (generalLock) { this.Busmasters = readBusmasters(); } break;
                case DatabaseWatcher.Tables.NetworkOperators: lock (generalLock) { this.NetworkOperators = readNetworkOperators().ToArray(); } break;

                // Symbolbibliothek
                case DatabaseWatcher.Tables.Symbols: lock (symbolLibLock) { this.Symbols = readSymbols().ToArray(); } break;
                case DatabaseWatcher.Tables.PaintObjects: lock (symbolLibLock) { this.PaintObjects = readPaintObjects().ToArray(); } break;
                case DatabaseWatcher.Tables.DataTypes: lock (symbolLibLock) { this.DataTypes = readDataTypes().ToArray(); } break;
                case DatabaseWatcher.Tables.Defaults: lock (symbolLibLock) { this.Defaults = readDefaults().ToArray(); } break;
                case DatabaseWatcher.Tables.SymbollibFolders: lock (symbolLibLock) { this.SymbollibFolders = readSymbollibFolders().ToArray(); } break;
                case DatabaseWatcher.Tables.CustomFolders: lock (symbolLibLock) { this.CustomFolders = readCustomFolders().ToArray(); } break;
            }
        }

        /// <summary>
        /// Cached by the name exactly as given, so two spellings of the same culture get two
        /// entries. CreateSpecificCulture turns a neutral name into a specific culture, for example
        /// "de" becomes de-DE, which is cached under "de". Unknown names throw
        /// CultureNotFoundException and nothing is cached. The dictionary is read and written
        /// without a lock.
        /// </summary>
        public System.Globalization.CultureInfo FindCultureInfo(string cultureName)
        {
            // A null or empty name falls back to the current UI culture. The Guid overload below
            // falls back to the current culture instead.
            if (string.IsNullOrEmpty(cultureName))
                return System.Globalization.CultureInfo.CurrentUICulture;
            if (this.cultureInfoCache.ContainsKey(cultureName))
                return this.cultureInfoCache[cultureName];
            var cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture(cultureName);
            this.cultureInfoCache.Add(cultureName, cultureInfo);
            return cultureInfo;
        }

        /// <summary>
        /// Cached by time zone id. An id the system does not know throws TimeZoneNotFoundException
        /// and nothing is cached. Like the culture cache, this one is not locked.
        /// </summary>
        public System.TimeZoneInfo FindTimeZoneInfo(string timeZoneId)
        {
            // A null or empty id means the machine's local zone, and that result is not cached.
            if (string.IsNullOrEmpty(timeZoneId))
                return System.TimeZoneInfo.Local;
            if (this.timeZoneInfoCache.ContainsKey(timeZoneId))
                return this.timeZoneInfoCache[timeZoneId];
            var timeZoneInfo = System.TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            this.timeZoneInfoCache.Add(timeZoneId, timeZoneInfo);
            return timeZoneInfo;
        }
        /// <summary>
        /// Resolves metering point, then location, then the location's culture name. If the
        /// metering point or location is not cached, the result is CurrentCulture. If the location
        /// has an empty culture, the string overload returns CurrentUICulture.
        /// </summary>
        public System.Globalization.CultureInfo FindCultureInfo(Guid meteringPointGuid)
        {
            var mp = FindMeteringPoint(meteringPointGuid);
            if (mp == null)
                return System.Globalization.CultureInfo.CurrentCulture;
            var l = this.FindLocation(mp.LocationID);
            if (l == null)
                return System.Globalization.CultureInfo.CurrentCulture;
            return FindCultureInfo(l.Culture);
        }

        /// <summary>
        /// Same chain as the culture lookup: metering point, location, then the location's time
        /// zone id, with TimeZoneInfo.Local when any step finds nothing or the id is empty.
        /// </summary>
        public System.TimeZoneInfo FindTimeZoneInfo(Guid meteringPointGuid)
        {
            var mp = FindMeteringPoint(meteringPointGuid);
            if (mp == null)
                return System.TimeZoneInfo.Local;
            var l = this.FindLocation(mp.LocationID);
            if (l == null)
                return System.TimeZoneInfo.Local;
            return FindTimeZoneInfo(l.TimeZone);
        }
        #endregion

        #region methods for objects of account security

        /// <summary>
        /// With the key P_{user}_{guid}, a cached project is returned as is, whatever loadChilds is
        /// now. A first call with loadChilds false therefore means later calls also skip child
        /// registration. With loadChilds true, the project's secured locations and their
        /// distribution plans go into their caches too. Existing entries there are kept. Locks nest
        /// in the order projects, locations, distribution plans.
        /// </summary>
        public SecuredProject FindSecuredProject(Guid projectGuid, string userName, bool loadChilds = true)
        {
            lock (securedProjects)
            {
                var uniqueKey = $"P_{userName}_{projectGuid.ToString()}";
                if (securedProjects.ContainsKey(uniqueKey))
                    return securedProjects[uniqueKey];
                // Roles come from the per-user cache, so only the first secured object for a user
                // asks SecurityManager.
                var roles = getRolesOfUser(userName);
                // Only a cache miss reaches the project manager. The result is stored even before
                // children are registered.
                var res = projectManager.GetSecuredProject(projectGuid, userName, roles);
                securedProjects.Add(uniqueKey, res);
                if (!loadChilds)
                    return res;
                lock (securedLocations)
                {
                    foreach (var l in res.SecuredLocations)
                    {
                        uniqueKey = $"L_{userName}_{l.LocationGuid.ToString()}";
                        if (!securedLocations.ContainsKey(uniqueKey))
                            securedLocations.Add(uniqueKey, l);
                        lock (securedDistributionPlans)
                        {
                            foreach (var dp in l.SecuredDistributionPlans)
                            {
                                uniqueKey = $"D_{userName}_{dp.DistributionPlanGuid.ToString()}";
                                if (!securedDistributionPlans.ContainsKey(uniqueKey))
                                    securedDistributionPlans.Add(uniqueKey, dp);
                            }
                        }
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// The location is looked up before the lock is taken. Its ParentGuid is passed as the
        /// owning project, so the location must be in the Locations cache.
        /// </summary>
        public SecuredLocation FindSecuredLocation(Guid locationGuid, string userName)
        {
            var location = FindLocation(locationGuid);
            lock (securedLocations)
            {
                var uniqueKey = $"L_{userName}_{locationGuid.ToString()}";
                if (securedLocations.ContainsKey(uniqueKey))
                    return securedLocations[uniqueKey];
                var roles = getRolesOfUser(userName);
                // Builds the secured object locally from user, roles, project Guid and location
                // Guid. Unlike projects, there is no manager call here.
                var res = new SecuredLocation(userName, roles, location.ParentGuid, location.Guid);
                securedLocations.Add(uniqueKey, res);
                return res;
            }
        }

        /// <summary>
        /// Walks plan, then its parent location, then that location's parent, to get the project
        /// Guid, because the secured plan is built with the project and plan Guids.
        /// </summary>
        public SecuredDistributionPlan FindSecuredDistributionPlan(System.Guid planGuid, string userName)
        {
            var plan = FindDistributionPlan(planGuid);
            var location = plan == null ? null : FindLocation(plan.ParentGuid);
            lock (securedDistributionPlans)
            {
                var uniqueKey = $"D_{userName}_{planGuid.ToString()}";
                if (securedDistributionPlans.ContainsKey(uniqueKey))
                    return securedDistributionPlans[uniqueKey];
                var roles = getRolesOfUser(userName);
                var res = new SecuredDistributionPlan(userName, roles, location.ParentGuid, plan.Guid);
                securedDistributionPlans.Add(uniqueKey, res);
                return res;
            }
        }

        /// <summary>
        /// Cost centers carry their project Guid directly, so only one extra lookup is needed. The
        /// secured object gets the whole cost center, not just its Guid.
        /// </summary>
        public SecuredCostCenter FindSecuredCostCenter(System.Guid costCenterGuid, string userName)
        {
            var costCenter = FindCostCenter(costCenterGuid);
            var project = costCenter == null ? null : FindProject(costCenter.ProjectGuid);
            lock (securedCostCenters)
            {
                var uniqueKey = $"CC_{userName}_{costCenterGuid.ToString()}";
                if (securedCostCenters.ContainsKey(uniqueKey))
                    return securedCostCenters[uniqueKey];
                var roles = getRolesOfUser(userName);
                var res = new SecuredCostCenter(userName, roles, project.Guid, costCenter);
                securedCostCenters.Add(uniqueKey, res);
                return res;
            }
        }

        /// <summary>
        /// Same pattern as cost centers, with the key prefix EB and the energy benefit's own
        /// project Guid.
        /// </summary>
        public SecuredEnergyBenefit FindSecuredEnergyBenefit(System.Guid energyBenefitGuid, string userName)
        {
            var energyBenefit = FindEnergyBenefit(energyBenefitGuid);
            var project = energyBenefit == null ? null : FindProject(energyBenefit.ProjectGuid);
            lock (securedEnergyBenefits)
            {
                var uniqueKey = $"EB_{userName}_{energyBenefitGuid.ToString()}";
                if (securedEnergyBenefits.ContainsKey(uniqueKey))
                    return securedEnergyBenefits[uniqueKey];
                var roles = getRolesOfUser(userName);
                var res = new SecuredEnergyBenefit(userName, roles, project.Guid, energyBenefit);
                securedEnergyBenefits.Add(uniqueKey, res);
                return res;
            }
        }
        #endregion

        #region methods for objects of infrastructure

        /// <summary>
        /// Returns the cached array itself. The lock only guards reading the field, and later
        /// reloads assign a new array rather than changing this one.
        /// </summary>
        public IEnumerable<Project> GetAllProjects()
        {
            lock (generalLock)
                return this.Projects;
        }

        /// <summary>
        /// A linear scan that returns null when the Guid is not cached. It does not fall back to
        /// the database.
        /// </summary>
        public Project FindProject(Guid guid)
        {
            lock (generalLock)
                return Projects.FirstOrDefault(x => x.Guid == guid);
        }

        /// <summary>
        /// Returns null for unknown Guids. Secured location, distribution plan and culture lookups
        /// build on this.
        /// </summary>
        public Location FindLocation(Guid guid)
        {
            lock (generalLock)
                return Locations.FirstOrDefault(x => x.Guid == guid);
        }

        public DistributionPlan FindDistributionPlan(Guid guid)
        {
            lock (generalLock)
                return DistributionPlans.FirstOrDefault(x => x.Guid == guid);
        }

        /// <summary>
        /// The only infrastructure lookup that falls back to the database. On a miss it asks the
        /// project manager for the single plant and, if one exists, appends it to the cache.
        /// </summary>
        public DistributingPlant FindPlant(Guid guid)
        {
            lock (plantsLock)
            {
                var plant = Plants.FirstOrDefault(x => x.Guid == guid);
                if (plant != null)
                    return plant;
                plant = projectManager.GetDistributingPlant(guid, false);
                if (plant == null)
                    return null;


                // A new array is built rather than resized in place, so arrays handed out earlier
                // stay unchanged.
                var list = Plants.ToList();
                list.Add(plant);
                Plants = list.ToArray();
                return plant;
            }
        }

        /// <summary>
        /// Returns only real metering points. System metering points sit in the separate plan and
        /// plant arrays.
        /// </summary>
        public IEnumerable<MeteringPoint> GetAllMeteringPoints()
        {
            lock (generalLock)
                return this.MeteringPoints;
        }

        /// <summary>
        /// Searches real metering points first, then plan system points, then plant system points,
        /// and the first match wins. Each array is checked under its own lock, so two of these
        /// locks are never held at the same time.
        /// </summary>
        public MeteringPointBase FindMeteringPoint(Guid guid)
        {
            lock (meteringPointsLock)
            {
                var mp = MeteringPoints.FirstOrDefault(x => x.Guid == guid);
                if (mp != null)
                    return mp;
            }

            lock (planSystemMeteringPointsLock)
            {
                var smp = PlanSystemMeteringPoints.FirstOrDefault(x => x.Guid == guid);
                if (smp != null)
                    return smp;
            }

            lock (plantSystemMeteringPointsLock)
            {
                var smp = PlantSystemMeteringPoints.FirstOrDefault(x => x.Guid == guid);
                if (smp != null)
                    return smp;
            }
            return null;
        }

        /// <summary>
        /// Within each of the three arrays, an exact Identification match is tried before the text
        /// is parsed as a Guid. A string that is both some point's Identification and another
        /// point's Guid therefore resolves to the Identification match in the same array. Real
        /// points are still checked completely before any system point.
        /// </summary>
        public MeteringPointBase FindMeteringPoint(string identification)
        {
            lock (meteringPointsLock)
            {
                var typoChecked = MeteringPoints.FirstOrDefault(x => x.Identification == identification);
                if (typoChecked != null)
                    return typoChecked;

                // The Guid fallback lets callers pass either an identification or a Guid string
                // through the same parameter.
                if (Guid.TryParse(identification, out Guid mpGuid))
                {
                    typoChecked = MeteringPoints.FirstOrDefault(x => x.Guid == mpGuid);
                    if (typoChecked != null)
                        return typoChecked;
                }
            }

            lock (planSystemMeteringPointsLock)
            {
                var typoChecked = PlanSystemMeteringPoints.FirstOrDefault(x => x.Identification == identification);
                if (typoChecked != null)
                    return typoChecked;

                if (Guid.TryParse(identification, out Guid mpGuid))
                {
                    typoChecked = PlanSystemMeteringPoints.FirstOrDefault(x => x.Guid == mpGuid);
                    if (typoChecked != null)
                        return typoChecked;
                }
            }

            lock (plantSystemMeteringPointsLock)
            {
                var typoChecked = PlantSystemMeteringPoints.FirstOrDefault(x => x.Identification == identification);
                if (typoChecked != null)
                    return typoChecked;

                if (Guid.TryParse(identification, out Guid mpGuid))
                {
                    typoChecked = PlantSystemMeteringPoints.FirstOrDefault(x => x.Guid == mpGuid);
                    if (typoChecked != null)
                        return typoChecked;
                }
            }
            return null;
        }


        /// <summary>
        /// Network operators come from the symbol library manager, but they are guarded by
        /// generalLock like the other infrastructure arrays.
        /// </summary>
        public IEnumerable<NetworkOperator> GetAllNetworkOperators()
        {
            lock (generalLock)
                return this.NetworkOperators;
        }

        /// <summary>
        /// Returns null when the operator is not cached, and getMeteringPointDetail then leaves the
        /// operator name and number empty.
        /// </summary>
        public NetworkOperator FindNetworkOperator(Guid guid)
        {
            lock (generalLock)
                return this.NetworkOperators.FirstOrDefault(x => x.Guid == guid);
        }

        /// <summary>
        /// The array reference is taken under the lock, but the Where filter runs only when the
        /// caller enumerates it, against that same array.
        /// </summary>
        public IEnumerable<Location> FindLocationsOfProject(Guid projectGuid)
        {
            lock (generalLock)
                return this.Locations.Where(x => x.ParentGuid == projectGuid);
        }

        /// <summary>
        /// Deferred like FindLocationsOfProject. Children are matched through ParentGuid.
        /// </summary>
        public IEnumerable<DistributionPlan> FindDistributionPlansOfLocation(Guid locationGuid)
        {
            lock (generalLock)
                return this.DistributionPlans.Where(x => x.ParentGuid == locationGuid);
        }

        /// <summary>
        /// Also used by FindChilds(DistributionPlan). It does not consult the database, unlike
        /// FindPlant.
        /// </summary>
        public IEnumerable<DistributingPlant> FindPlantsOfDistributionPlan(Guid planGuid)
        {
            lock (plantsLock)
                return this.Plants.Where(x => x.ParentGuid == planGuid);
        }

        /// <summary>
        /// Returned ordered by Ordinal. readPlants calls this while already holding plantsLock,
        /// which works because Monitor locks are reentrant on the same thread.
        /// </summary>
        public IEnumerable<PaintObjectReference> FindPaintObjectReferencesOfPlant(Guid plantGuid)
        {
            lock (plantsLock)
                return PaintObjectReferences.Where(x => x.DistributingPlantGuid == plantGuid).OrderBy(x => x.Ordinal);
        }

        /// <summary>
        /// Unlike the deferred queries above, this builds a list right away: real points first,
        /// then plan system and plant system points when findSystem is true.
        /// </summary>
        public IEnumerable<MeteringPointBase> FindMeteringPointsOfProject(Guid projectGuid, bool findSystem)
        {
            var collection = new List<MeteringPointBase>();
            lock (meteringPointsLock)
                collection.AddRange(MeteringPoints.Where(x => x.ProjectID == projectGuid));
            if (findSystem)
            {
                lock (planSystemMeteringPointsLock)
                    collection.AddRange(PlanSystemMeteringPoints.Where(x => x.ProjectID == projectGuid));
                lock (plantSystemMeteringPointsLock)
                    collection.AddRange(PlantSystemMeteringPoints.Where(x => x.ProjectID == projectGuid));
            }
            return collection;
        }

        /// <summary>
        /// Same layout as FindMeteringPointsOfProject, filtered by LocationID.
        /// </summary>
        public IEnumerable<MeteringPointBase> FindMeteringPointsOfLocation(Guid locationGuid, bool findSystem)
        {
            var collection = new List<MeteringPointBase>();
            lock (meteringPointsLock)
                collection.AddRange(MeteringPoints.Where(x => x.LocationID == locationGuid));
            if (findSystem)
            {
                lock (planSystemMeteringPointsLock)
                    collection.AddRange(PlanSystemMeteringPoints.Where(x => x.LocationID == locationGuid));
                lock (plantSystemMeteringPointsLock)
                    collection.AddRange(PlantSystemMeteringPoints.Where(x => x.LocationID == locationGuid));
            }
            return collection;
        }

        /// <summary>
        /// GetMeteringPointDetails relies on findSystem true, so that the system points of the plan
        /// are returned after the real ones.
        /// </summary>
        public IEnumerable<MeteringPointBase> FindMeteringPointsOfDistributionPlan(Guid planGuid, bool findSystem)
        {
            var collection = new List<MeteringPointBase>();
            lock (meteringPointsLock)
                collection.AddRange(MeteringPoints.Where(x => x.DistributionPlanID == planGuid));
            if (findSystem)
            {
                lock (planSystemMeteringPointsLock)
                    collection.AddRange(PlanSystemMeteringPoints.Where(x => x.DistributionPlanID == planGuid));
                lock (plantSystemMeteringPointsLock)
                    collection.AddRange(PlantSystemMeteringPoints.Where(x => x.DistributionPlanID == planGuid));
            }
            return collection;
        }

        /// <summary>
        /// Filters all three arrays by DistributingPlantID when findSystem is true. Plan system
        /// points only match if their plant id equals plantGuid.
        /// </summary>
        public IEnumerable<MeteringPointBase> FindMeteringPointsOfPlant(Guid plantGuid, bool findSystem)
        {
            var collection = new List<MeteringPointBase>();
            lock (meteringPointsLock)
                collection.AddRange(MeteringPoints.Where(x => x.DistributingPlantID == plantGuid));
            if (findSystem)
            {
                lock (planSystemMeteringPointsLock)
                    collection.AddRange(PlanSystemMeteringPoints.Where(x => x.DistributingPlantID == plantGuid));
                lock (plantSystemMeteringPointsLock)
                    collection.AddRange(PlantSystemMeteringPoints.Where(x => x.DistributingPlantID == plantGuid));
            }
            return collection;
        }

        /// <summary>
        /// Picks the array from the runtime type of obj: plans search plan system points and plants
        /// search plant system points. The result is keyed by system metering point type, so two
        /// points of the same type under one owner make ToDictionary throw ArgumentException. Any
        /// other type yields an empty dictionary.
        /// </summary>
        public IDictionary<SystemMeteringPoint.SystemMeteringPointType, SystemMeteringPoint> FindSystemMeteringPoints<T>(T obj)
        {
            if (obj is DistributionPlan plan)
            {
                lock (planSystemMeteringPointsLock)
                    return PlanSystemMeteringPoints.Where(x => x.DistributionPlanID == plan.Guid).ToDictionary(x => x.MeteringPointType, x => x);
            }
            else if (obj is DistributingPlant plant)
            {
                lock (plantSystemMeteringPointsLock)
                    return PlantSystemMeteringPoints.Where(x => x.DistributingPlantID == plant.Guid).ToDictionary(x => x.MeteringPointType, x => x);
            }
            return new Dictionary<SystemMeteringPoint.SystemMeteringPointType, SystemMeteringPoint>();
        }

        /// <summary>
        /// Findet die keiner Anlage zugeordneten Zählpunkte eines Verteilungsplans.
        /// </summary>
        /// <param name="planGuid"></param>
        public IEnumerable<MeteringPointBase> FindUnassignedMeteringPointsOfDistributionPlan(Guid planGuid)
        {
            // A plant id of Guid.Empty marks a metering point that is not assigned to any plant.
            // Only real metering points are considered.
            lock (meteringPointsLock)
                return this.MeteringPoints.Where(x => x.DistributionPlanID == planGuid && x.DistributingPlantID == Guid.Empty);
        }

        /// <summary>
        /// Looks up an OBIS assignment by its own Guid, not by the metering point's Guid.
        /// </summary>
        public ObisCodeOfMeteringPoint FindObisCodeOfMeteringPoint(Guid guid)
        {
            lock (obisCodesOfMeteringPointsLock)
                return ObisCodesOfMeteringPoints.FirstOrDefault(x => x.Guid == guid);
        }

        /// <summary>
        /// Both sides are compared as full code strings. The requested code is formatted with "F"
        /// and the stored one is normalized with ObisCode.ToFullCode, so shorter stored spellings
        /// still match. GetValidMeteringPointGuid decides which metering point an entry belongs to.
        /// </summary>
        public ObisCodeOfMeteringPoint FindObisCodeOfMeteringPoint(Guid meteringPointGuid, ObisCode obisCode)
        {
            var fullCode = obisCode.ToString("F");
            lock (obisCodesOfMeteringPointsLock)
                return ObisCodesOfMeteringPoints.FirstOrDefault(x => x.GetValidMeteringPointGuid() == meteringPointGuid && ObisCode.ToFullCode(x.ObisCode) == fullCode);
        }

        /// <summary>
        /// Deferred filter over the array that is current when this is called.
        /// </summary>
        public IEnumerable<ObisCodeOfMeteringPoint> FindObisCodesOfMeteringPoint(Guid meteringPointGuid)
        {
            lock (obisCodesOfMeteringPointsLock)
                return ObisCodesOfMeteringPoints.Where(x => x.GetValidMeteringPointGuid() == meteringPointGuid);
        }

        /// <summary>
        /// Returns the cached cost center array built by readCostCenters, one chunk per project.
        /// </summary>
        public IEnumerable<CostCenter> GetAllCostCenters()
        {
            lock (costCentersLock)
                return this.CostCenters;
        }

        public CostCenter FindCostCenter(Guid guid)
        {
            lock (costCentersLock)
                return CostCenters.FirstOrDefault(x => x.Guid == guid);
        }

        public IEnumerable<CostCenter> FindCostCentersOfProject(Guid projectGuid)
        {
            lock (costCentersLock)
                return this.CostCenters.Where(x => x.ProjectGuid == projectGuid);
        }

        /// <summary>
        /// Returns the cached energy benefit array built by readEnergyBenefits, one chunk per
        /// project.
        /// </summary>
        public IEnumerable<EnergyBenefit> GetAllEnergyBenefits()
        {
            lock (energyBenefitsLock)
                return this.EnergyBenefits;
        }

        public EnergyBenefit FindEnergyBenefit(Guid guid)
        {
            lock (energyBenefitsLock)
                return EnergyBenefits.FirstOrDefault(x => x.Guid == guid);
        }

        public IEnumerable<EnergyBenefit> FindEnergyBenefitsOfProject(Guid projectGuid)
        {
            lock (energyBenefitsLock)
                return this.EnergyBenefits.Where(x => x.ProjectGuid == projectGuid);
        }

        /// <summary>
        /// Routes to the typed lookups. Plants may trigger a database read through FindPlant, and
        /// metering points cover real and both kinds of system points. Any other object type gives
        /// null.
        /// </summary>
        public NamedObjectBase FindNamedObject(ObjectType objectType, Guid guid)
        {
            // Bestände prüfen, ob und welches Objekt verweist.
            switch (objectType)
            {
                case ObjectType.Project: return FindProject(guid);
                case ObjectType.Location: return FindLocation(guid);
                case ObjectType.DistributionPlan: return FindDistributionPlan(guid);
                case ObjectType.DistributingPlant: return FindPlant(guid);
                case ObjectType.MeteringPoint: return FindMeteringPoint(guid);
                case ObjectType.CostCenter: return FindCostCenter(guid);
                case ObjectType.EnergyBenefit: return FindEnergyBenefit(guid);
                default: return null;
            }
        }

        /// <summary>
        /// Busmasters is rebuilt by readBusmasters and stays null until RegisteredServers has been
        /// read.
        /// </summary>
        public IEnumerable<Busmaster> GetAllBusmasters()
        {
            lock (generalLock)
                return this.Busmasters;
        }

        public Busmaster FindBusmaster(Guid guid)
        {
            lock (generalLock)
                return this.Busmasters.FirstOrDefault(x => x.Guid == guid);
        }

        public IEnumerable<Busmaster> FindBusmastersOfProject(Guid projectGuid)
        {
            lock (generalLock)
                return this.Busmasters.Where(x => x.ProjectId == projectGuid);
        }

        public UserMedium FindUserMedium(Guid guid)
        {
            lock (generalLock)
                return UserMediums.FirstOrDefault(x => x.Guid == guid);
        }

        public IEnumerable<UserMedium> FindUserMediumsOfProject(Guid projectGuid)
        {
            lock (generalLock)
                return this.UserMediums.Where(x => x.ProjectGuid == projectGuid);
        }

        /// <summary>
        /// Converts a user medium in a location into that location's distribution plan. It returns
        /// null when the location is not cached, even if a matching plan is in DistributionPlans.
        /// </summary>
        public DistributionPlan FindDistributionPlanInfoByUserMediumID(Guid locationGuid, Guid userMediumGuid)
        {
            // Nutzart- in Planinfo wandeln
            var location = FindLocation(locationGuid);
            if (location == null)
                return null;

            lock (generalLock)
                return DistributionPlans.FirstOrDefault(x => x.ParentGuid == locationGuid && x.UserMediumId == userMediumGuid);
        }

        /// <summary>
        /// Only contains codes seen by the bulk OBIS load or by GetObisCode. The bulk load stores
        /// every FindCode result, while GetObisCode stores only non-empty ones. Results are sorted
        /// by Rating, and the dictionary is read without obisCodeLock.
        /// </summary>
        public IEnumerable<ObisCode> GetUsedObisCodes()
        {
            return this.obisCache.Values.OrderBy(x => x.Rating);
        }

        /// <summary>
        /// Lists every culture resolved so far, including those warmed up by readProjects and
        /// readLocations.
        /// </summary>
        public IEnumerable<CultureInfo> GetCultureInfos()
        {
            return this.cultureInfoCache.Values;
        }

        public IEnumerable<TimeZoneInfo> GetTimeZoneInfos()
        {
            return this.timeZoneInfoCache.Values;
        }

        /// <summary>
        /// The input is normalized to the full code first, so different spellings of one code share
        /// a cache entry. Codes that FindCode cannot resolve are not cached and come back as
        /// ObisCode.Empty, so each repeat of an unknown code calls FindCode again.
        /// </summary>
        public ObisCode GetObisCode(string code)
        {
            var c = ObisCode.ToFullCode(code);
            lock (obisCodeLock)
            {
                if (obisCache.ContainsKey(c))
                    return obisCache[c];
                var ocd = ObisCode.FindCode(c);
                if (!ocd.IsEmpty())
                {
                    obisCache.Add(c, ocd);
                    return ocd;
                }
                return ObisCode.Empty;
            }
        }
        #endregion

        #region methods for objects of symbol library
        /// <summary>
        /// Symbols are also published to SvgManager by readSymbols. This returns the namespace's
        /// own array.
        /// </summary>
        public IEnumerable<Symbol> GetAllSymbols()
        {
            lock (symbolLibLock)
                return this.Symbols;
        }

        /// <summary>
        /// Deferred filters over Symbols by OBIS group A, by parent Guid, or by symbol library
        /// group. The combined overload requires both group A and symbol library group to match.
        /// </summary>
        public IEnumerable<Symbol> FindSymbols(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA);
        }

        public IEnumerable<Symbol> FindSymbols(Guid parentGuid)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.Parent == parentGuid);
        }

        public IEnumerable<Symbol> FindSymbols(SymbolLibGroup symbolLibGruppe)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.SymbolLibGroup == symbolLibGruppe);
        }

        public IEnumerable<Symbol> FindSymbols(ObisGroupA obisGroupA, SymbolLibGroup symbolLibGruppe)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.SymbolLibGroup == symbolLibGruppe);
        }

        /// <summary>
        /// This and the following FieldX methods all keep symbols of the given group A whose
        /// matching FieldXIsValid flag is true. They differ only in the flag they test.
        /// </summary>
        public IEnumerable<Symbol> FindSymbolsForFieldB(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldBIsValid);
        }

        public IEnumerable<Symbol> FindSymbolsForFieldC(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldCIsValid);
        }

        public IEnumerable<Symbol> FindSymbolsForFieldD(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldDIsValid);
        }

        public IEnumerable<Symbol> FindSymbolsForFieldE(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldEIsValid);
        }

        public IEnumerable<Symbol> FindSymbolsForFieldF(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldFIsValid);
        }

        public IEnumerable<Symbol> FindSymbolsForFieldG(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldGIsValid);
        }

        public IEnumerable<Symbol> FindSymbolsForFieldI(ObisGroupA obisGroupA)
        {
            lock (symbolLibLock)
                return Symbols.Where(x => x.ObisGroupA == obisGroupA && x.FieldIIsValid);
        }

        /// <summary>
        /// Returns null when no symbol has that Guid.
        /// </summary>
        public Symbol FindSymbol(Guid guid)
        {
            lock (symbolLibLock)
                return Symbols.FirstOrDefault(x => x.Guid == guid);
        }

        /// <summary>
        /// PaintObjects is filled together with Symbols at the start of a full read.
        /// </summary>
        public IEnumerable<PaintObject> GetAllPaintObjects()
        {
            lock (symbolLibLock)
                return this.PaintObjects;
        }

        /// <summary>
        /// Paint objects under a parent Guid, filtered when the caller enumerates.
        /// </summary>
        public IEnumerable<PaintObject> FindPaintObjects(Guid parentGuid)
        {
            lock (symbolLibLock)
                return PaintObjects.Where(x => x.Parent == parentGuid);
        }

        public PaintObject FindPaintObject(Guid guid)
        {
            lock (symbolLibLock)
                return PaintObjects.FirstOrDefault(x => x.Guid == guid);
        }

        public IEnumerable<DataType> GetAllDataTypes()
        {
            lock (symbolLibLock)
                return this.DataTypes;
        }

        /// <summary>
        /// Data types are loaded in the symbol library block of a full read, before the table loop.
        /// </summary>
        public DataType FindDataType(Guid guid)
        {
            lock (symbolLibLock)
                return DataTypes.FirstOrDefault(x => x.Guid == guid);
        }

        public IEnumerable<Definitions.ObjectData.Default> GetAllDefaults()
        {
            lock (symbolLibLock)
                return this.Defaults;
        }

        /// <summary>
        /// Defaults are linked to data types through DataTypeGuid. The filter is deferred.
        /// </summary>
        public IEnumerable<Definitions.ObjectData.Default> FindDefaultsOfDataType(Guid dataTypeGuid)
        {
            lock (symbolLibLock)
                return Defaults.Where(x => x.DataTypeGuid == dataTypeGuid);
        }

        public Definitions.ObjectData.Default FindDefault(Guid guid)
        {
            lock (symbolLibLock)
                return Defaults.FirstOrDefault(x => x.Guid == guid);
        }
        #endregion

        #region methods for supplementary objects
        /// <summary>
        /// The location is taken from the cache and its Guid is passed on. The period length itself
        /// comes from the project manager for the given OBIS group A.
        /// </summary>
        public short GetDefaultPeriodLength(Guid locationGuid, ObisGroupA obisGroupA)
        {
            // Geladene Objekt der Ph. II holen, um an die Verträge zu kommen.
            var location = FindLocation(locationGuid);

            return projectManager.GetDefaultPeriodLength(location.Guid, obisGroupA);
        }

        /// <summary>
        /// This and the three methods below are not cached. Each call goes through the project
        /// manager.
        /// </summary>
        public IEnumerable<CostCenterAssignment> ReadCostCenterAssignments(Guid meteringPointGuid)
        {
            return projectManager.GetCostCenterAssignments(meteringPointGuid);
        }

        public IEnumerable<EnergyBenefitAssignment> ReadEnergyBenefitAssignments(Guid meteringPointGuid)
        {
            return projectManager.GetEnergyBenefitAssignments(meteringPointGuid);
        }

        public IEnumerable<CostCenterUsage> ReadCostCenterUsage(Guid costCenterGuid)
        {
            return projectManager.GetCostCenterUsage(costCenterGuid);
        }

        public IEnumerable<EnergyBenefitUsage> ReadEnergyBenefitUsage(Guid energyBenefitGuid)
        {
            return projectManager.GetEnergyBenefitUsage(energyBenefitGuid);
        }

        /// <summary>
        /// Searches the array kept by readPlants. It is guarded by plantsLock because plant reads
        /// replace it.
        /// </summary>
        public PaintObjectReference FindPaintObjectReference(Guid guid)
        {
            lock (plantsLock)
                return this.PaintObjectReferences.FirstOrDefault(x => x.Guid == guid);
        }

        #endregion methods for supplementary objects

        #region specialized methods

        /// <summary>
        /// These overloads walk the hierarchy one level down: project to locations, location to
        /// distribution plans, plan to plants.
        /// </summary>
        public IEnumerable<Location> FindChilds(Project project)
        {
            return FindLocationsOfProject(project.Guid);
        }

        public IEnumerable<DistributionPlan> FindChilds(Location location)
        {
            return FindDistributionPlansOfLocation(location.Guid);
        }

        public IEnumerable<DistributingPlant> FindChilds(DistributionPlan plan)
        {
            return FindPlantsOfDistributionPlan(plan.Guid);
        }

        /// <summary>
        /// Gets a chart folder by guid. Null, if not exists.
        /// </summary>
        /// <param name="folderGuid"></param>
        /// <returns></returns>
        public ChartFolder FindChartFolder(Guid folderGuid)
        {
            // Matches on Guid and ChildObjectType ChartFolder, then uses an as-cast. The result is
            // null when no folder matches or when the matching entry is not a ChartFolder
            // instance.
            lock (symbolLibLock)
            {
                return this.CustomFolders.FirstOrDefault(x =>
                       x.Guid == folderGuid
                    && x.ChildObjectType == ObjectType.ChartFolder) as ChartFolder;
            }
        }
        /// <summary>
        /// Gets the chart folders directly under a folder (does not search deeply).
        /// </summary>
        /// <param name="parentFolderGuid"></param>
        /// <returns></returns>
        public IEnumerable<ChartFolder> FindChartChildFolders(Guid parentFolderGuid)
        {
            // Cast runs on enumeration. An entry whose ChildObjectType is ChartFolder but which is
            // not a ChartFolder instance throws InvalidCastException there.
            lock (symbolLibLock)
                return this.CustomFolders.Where(x =>
                       x.ParentFolderGuid == parentFolderGuid
                    && x.ChildObjectType == ObjectType.ChartFolder).Cast<ChartFolder>();
        }
        /// <summary>
        /// Gets the chart folders directly under a location (does not search deeply).
        /// </summary>
        /// <param name="parentObjectGuid"></param>
        /// <returns></returns>
        public IEnumerable<ChartFolder> FindChartRootFolders(Guid parentObjectGuid)
        {
            // A root folder hangs directly under an object: ParentObjectGuid matches and
            // ParentFolderGuid is Guid.Empty.
            lock (symbolLibLock)
                return this.CustomFolders.Where(x =>
                       x.ParentObjectGuid == parentObjectGuid
                    && x.ParentFolderGuid == Guid.Empty
                    && x.ChildObjectType == ObjectType.ChartFolder).Cast<ChartFolder>();
        }


        /// <summary>
        /// Distribution plan folders are the custom folders whose ChildObjectType is
        /// DistributingPlant, meaning they hold plants.
        /// </summary>
        public DistributionPlanFolder FindDistributionPlanFolder(Guid folderGuid)
        {
            lock (symbolLibLock)
            {
                return this.CustomFolders.FirstOrDefault(x =>
                       x.Guid == folderGuid
                    && x.ChildObjectType == ObjectType.DistributingPlant) as DistributionPlanFolder;
            }
        }
        /// <summary>
        /// Direct children only, with the same Cast behavior as FindChartChildFolders.
        /// </summary>
        public IEnumerable<DistributionPlanFolder> FindDistributionPlanChildFolders(Guid parentFolderGuid)
        {
            lock (symbolLibLock)
                return this.CustomFolders.Where(x =>
                       x.ParentFolderGuid == parentFolderGuid
                    && x.ChildObjectType == ObjectType.DistributingPlant).Cast<DistributionPlanFolder>();
        }
        /// <summary>
        /// Root plan folders of an object, with ParentFolderGuid Guid.Empty.
        /// </summary>
        public IEnumerable<DistributionPlanFolder> FindDistributionPlanRootFolders(Guid parentObjectGuid)
        {
            lock (symbolLibLock)
                return this.CustomFolders.Where(x =>
                       x.ParentObjectGuid == parentObjectGuid
                    && x.ParentFolderGuid == Guid.Empty
                    && x.ChildObjectType == ObjectType.DistributingPlant).Cast<DistributionPlanFolder>();
        }


        /// <summary>
        /// Dashboard folders use ChildObjectType DashboardFolder. The lookup returns null when
        /// nothing matches.
        /// </summary>
        public DashboardFolder FindDashboardFolder(Guid folderGuid)
        {
            lock (symbolLibLock)
            {
                return this.CustomFolders.FirstOrDefault(x =>
                       x.Guid == folderGuid
                    && x.ChildObjectType == ObjectType.DashboardFolder) as DashboardFolder;
            }
        }
        /// <summary>
        /// Direct dashboard child folders of a folder. The filter and cast are deferred.
        /// </summary>
        public IEnumerable<DashboardFolder> FindDashboardChildFolders(Guid parentFolderGuid)
        {
            lock (symbolLibLock)
                return this.CustomFolders.Where(x =>
                       x.ParentFolderGuid == parentFolderGuid
                    && x.ChildObjectType == ObjectType.DashboardFolder).Cast<DashboardFolder>();
        }
        /// <summary>
        /// Dashboard folders directly under an object.
        /// </summary>
        public IEnumerable<DashboardFolder> FindDashboardRootFolders(Guid parentObjectGuid)
        {
            lock (symbolLibLock)
                return this.CustomFolders.Where(x =>
                       x.ParentObjectGuid == parentObjectGuid
                    && x.ParentFolderGuid == Guid.Empty
                    && x.ChildObjectType == ObjectType.DashboardFolder).Cast<DashboardFolder>();
        }

        /// <summary>
        /// Symbol library folders are a separate array from CustomFolders and are linked by Parent
        /// instead of ParentFolderGuid.
        /// </summary>
        public Folder FindSymbollibFolder(Guid folderGuid)
        {
            lock (symbolLibLock)
                return SymbollibFolders.FirstOrDefault(x => x.Guid == folderGuid);
        }

        public IEnumerable<Folder> FindSymbollibChildFolders(Guid parentGuid)
        {
            lock (symbolLibLock)
                return SymbollibFolders.Where(x => x.Parent == parentGuid);
        }

        /// <summary>
        /// Filters the symbol library folders by the object type they hold.
        /// </summary>
        public IEnumerable<Folder> FindSymbollibFolders(ObjectType objectType)
        {
            lock (symbolLibLock)
                return SymbollibFolders.Where(x => x.FolderObjectType == objectType);
        }

        #endregion specialized methods

        #region methods for readProfileManager

        /// <summary>
        /// The manager is always asked without its own validation. Only when validateStatus is true
        /// and the status is not VE4_MISSING is the status re-derived by validateStatus, against
        /// the first and last stored dates. A missing value keeps its status unchanged.
        /// </summary>
        public void ReadSumValue(Guid guid, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, bool validateStatus, out decimal value, out char status)
        {
            readProfileManager.ReadSumValue(guid, obisCode, dateTime1, dateTime2, false, out value, out status);
            if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                status = this.validateStatus(guid, obisCode, dateTime1, dateTime2, status);
        }

        /// <summary>
        /// Same status handling as ReadSumValue, for the minimum over the interval.
        /// </summary>
        public void ReadMinValue(Guid guid, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, bool validateStatus, out decimal value, out char status)
        {
            readProfileManager.ReadMinValue(guid, obisCode, dateTime1, dateTime2, false, out value, out status);
            if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                status = this.validateStatus(guid, obisCode, dateTime1, dateTime2, status);
        }

        /// <summary>
        /// Same status handling as ReadSumValue, for the maximum.
        /// </summary>
        public void ReadMaxValue(Guid guid, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, bool validateStatus, out decimal value, out char status)
        {
            readProfileManager.ReadMaxValue(guid, obisCode, dateTime1, dateTime2, false, out value, out status);
            if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                status = this.validateStatus(guid, obisCode, dateTime1, dateTime2, status);
        }

        /// <summary>
        /// Same status handling as ReadSumValue, for the average.
        /// </summary>
        public void ReadAvgValue(Guid guid, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, bool validateStatus, out decimal value, out char status)
        {
            readProfileManager.ReadAvgValue(guid, obisCode, dateTime1, dateTime2, false, out value, out status);
            if (validateStatus && status != StatusFlag.VE4_MISSING.Status)
                status = this.validateStatus(guid, obisCode, dateTime1, dateTime2, status);
        }

        /// <summary>
        /// Also used by validateStatus to get the stored range of the series.
        /// </summary>
        public void ReadDates(Guid guid, ObisCode obisCode, out DateTime dbFirstDate, out DateTime dbLastDate)
        {
            readProfileManager.ReadDates(guid, obisCode, out dbFirstDate, out dbLastDate);
        }

        /// <summary>
        /// Passes everything on to the read profile manager. The flags control sorting and how
        /// gaps, the start and the end of the range are filled.
        /// </summary>
        public DataTable ReadData(Guid guid, string name, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, bool sortByValue, bool sortDescending, bool fillGaps, bool interpolate, bool fillStart, bool fillEnd)
        {
            return readProfileManager.ReadData(guid, name, obisCode, dateTime1, dateTime2, sortByValue, sortDescending, fillGaps, interpolate, fillStart, fillEnd);
        }

        /// <summary>
        /// Asks the read profile manager for the time stamp of the given value within the interval.
        /// </summary>
        public DateTime ReadTimeStampOfValue(Guid guid, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, decimal value)
        {
            return readProfileManager.ReadTimeStampOfValue(guid, obisCode, dateTime1, dateTime2, value);
        }

        /// <summary>
        /// Passed straight to the read profile manager. It does not use the
        /// ObisCodesOfMeteringPoints cache.
        /// </summary>
        public IEnumerable<string> ReadObisCodes(MeteringPointBase mp)
        {
            return readProfileManager.ReadObisCodes(mp);
        }

        /// <summary>
        /// The cost center and energy benefit calculations below are passed to the read profile
        /// manager unchanged.
        /// </summary>
        public List<HierarchicalDataRow> CalculateCostCenterValues(UserMedium userMedium, CostCenter item, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement)
        {
            return readProfileManager.CalculateCostCenterValues(userMedium, item, obisCode, startOfMeasurement, endOfMeasurement);
        }

        public List<HierarchicalDataRow> CalculateEnergyBenefitValues(UserMedium userMedium, EnergyBenefit item, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement)
        {
            return readProfileManager.CalculateEnergyBenefitValues(userMedium, item, obisCode, startOfMeasurement, endOfMeasurement);
        }

        public IEnumerable<CalculatedSeries> CalculateCostCenterLoadProfiles(UserMedium userMedium, CostCenter item, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement)
        {
            return readProfileManager.CalculateCostCenterLoadProfiles(userMedium, item, obisCode, startOfMeasurement, endOfMeasurement);
        }

        public IEnumerable<CalculatedSeries> CalculateEnergyBenefitLoadProfiles(UserMedium userMedium, EnergyBenefit item, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement)
        {
            return readProfileManager.CalculateEnergyBenefitLoadProfiles(userMedium, item, obisCode, startOfMeasurement, endOfMeasurement);
        }

        /// <summary>
        /// Aggregates one series by interval and function. The culture is handed on to the read
        /// profile manager.
        /// </summary>
        public AggregatedDataRow[] CalculateAggregateValues(Guid guid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo cultureInfo)
        {
            return readProfileManager.CalculateAggregateValues(guid, aggregationInterval, obisCode, startOfMeasurement, endOfMeasurement, aggregateFunction, cultureInfo);
        }

        public IEnumerable<AggregatedDataRow> CalculateCostCenterAggregateValues(UserMedium userMedium, Guid guid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo ci, TimeZoneInfo tzi)
        {
            return readProfileManager.CalculateCostCenterAggregateValues(userMedium, guid, aggregationInterval, obisCode, startOfMeasurement, endOfMeasurement, aggregateFunction, ci, tzi);
        }

        public IEnumerable<AggregatedDataRow> CalculateEnergyBenefitAggregateValues(UserMedium userMedium, Guid guid, AggregationInterval aggregationInterval, ObisCode obisCode, DateTime startOfMeasurement, DateTime endOfMeasurement, AggregateFunction aggregateFunction, CultureInfo ci, TimeZoneInfo tzi)
        {
            return readProfileManager.CalculateEnergyBenefitAggregateValues(userMedium, guid, aggregationInterval, obisCode, startOfMeasurement, endOfMeasurement, aggregateFunction, ci, tzi);
        }
        #endregion methods for readProfileManager

        #region public calculate functions

        /// <summary>
        /// Liest die Details aller Zählpunkte eines Verteilungsplans, zuerst die realen,
        /// danach die System-Zählpunkte.
        /// </summary>
        /// <param name="distributionPlanGuid"></param>
        /// <returns></returns>
        public MeteringPointDetail[] GetMeteringPointDetails(Guid distributionPlanGuid)
        {
            try
            {
                // Real metering point details come first, then system metering point details.
                var list = new List<MeteringPointDetail>();

                // Alle inkl. Sondermesspunkten MUSS im 1. Durchlauf berücksichtigt werden, da anonsten
                // später nicht das passende erweiterte Struct gefunden wird.
                var structAllMeteringPoints = FindMeteringPointsOfDistributionPlan(distributionPlanGuid, true);

                // Splits the combined result by IsSytemMeteringPoint and casts each part to its
                // concrete type.
                var meteringPoints = structAllMeteringPoints
                     .Where(x => !x.IsSytemMeteringPoint())
                     .Cast<MeteringPoint>();

                var systemMeteringPoints = structAllMeteringPoints
                     .Where(x => x.IsSytemMeteringPoint())
                     .Cast<SystemMeteringPoint>();

                // Real points get the full enrichment from getMeteringPointDetail: plan, plant and
                // network operator names, paint object reference and structure type.
                foreach (var meteringPoint in meteringPoints)
                {
                    list.Add(getMeteringPointDetail(meteringPoint));
                }

                foreach (var systemMeteringPoint in systemMeteringPoints)
                {
                    // System points get only the basic detail built by the constructor.
                    list.Add(new MeteringPointDetail(systemMeteringPoint));
                }

                return list.ToArray();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// System metering points get the basic detail and real ones the enriched detail. Any other
        /// result of the lookup gives null.
        /// </summary>
        public MeteringPointDetail GetMeteringPointDetail(Guid guid)
        {
            var mp = FindMeteringPoint(guid);
            if (mp.IsSytemMeteringPoint()) // macht nur für Druck/Temp Sinn!!!
            {
                return new MeteringPointDetail((SystemMeteringPoint)mp);
            }
            else if (mp is MeteringPoint) // Das gleiche wie oben, nur eben für die realen Zählpunkte.
            {
                return getMeteringPointDetail((MeteringPoint)mp);
            }
            return null;
        }
        #endregion public calculate functions

        #region public log methods

        /// <summary>
        /// Short form: empty operation Guid, UTC time stamp, Verbose level, priority 1 and this
        /// class's name as source.
        /// </summary>
        public void InsertLog(string message)
        {
            this.projectManager.InsertLog(Guid.Empty, message, DateTime.UtcNow, (int)System.Diagnostics.TraceEventType.Verbose, 1, "VisualEnergyNamespace");
        }

        /// <summary>
        /// Passes the event type on to the project manager as its integer value.
        /// </summary>
        public void InsertLog(Guid operationGuid, string message, DateTime timeStamp, System.Diagnostics.TraceEventType traceEventType, int priority, string source)
        {
            this.projectManager.InsertLog(operationGuid, message, timeStamp, (int)traceEventType, priority, source);
        }
        #endregion

        #region internal read methods

        /// <summary>
        /// Asks SecurityManager once per user name and reuses the roles until ResetSecurity clears
        /// the dictionary.
        /// </summary>
        private string[] getRolesOfUser(string userName)
        {
            lock (rolesOfUsers)
            {
                if (rolesOfUsers.ContainsKey(userName))
                    return rolesOfUsers[userName];
                var roles = SecurityManager.GetRolesForUser(userName);
                rolesOfUsers.Add(userName, roles);
                return roles;
            }
        }


        /// <summary>
        /// Resetting security here makes secured objects be rebuilt against the newly loaded
        /// projects.
        /// </summary>
        private IEnumerable<Project> readProjects()
        {
            ResetSecurity();

            // Strukturobjekte der Ph. I holen
            var projects = projectManager.GetProjects(false);

            // Resolves each project's culture and time zone once, so that their caches are filled.
            // An unknown culture name or time zone id throws and stops the project load.
            foreach (var item in projects)
            {
                FindCultureInfo(item.Culture);
                FindTimeZoneInfo(item.TimeZone);
            }

            return projects;
        }

        /// <summary>
        /// Calls the project manager once per cached project and concatenates the results, so
        /// Projects must already be loaded.
        /// </summary>
        private IEnumerable<UserMedium> readUserMediums()
        {
            List<UserMedium> list = new();
            foreach (var project in Projects)
            {
                list.AddRange(projectManager.GetUserMediums(project.Guid));

            }
            return list;

        }

        /// <summary>
        /// Resets security and warms the culture and time zone caches for every location, like
        /// readProjects.
        /// </summary>
        private IEnumerable<Location> readLocations()
        {
            ResetSecurity();

            // Strukturobjekte der Ph. II holen.
            var locations = projectManager.GetLocations(false);

            foreach (var item in locations)
            {
                FindCultureInfo(item.Culture);
                FindTimeZoneInfo(item.TimeZone);
            }

            return locations;
        }

        /// <summary>
        /// Plans also affect secured objects, so security is reset before they are loaded.
        /// </summary>
        private IEnumerable<DistributionPlan> readDistributionPlans()
        {
            ResetSecurity();
            // Strukturobjekte der Ph. III holen.
            return projectManager.GetDistributionPlans(false);
        }

        /// <summary>
        /// The first call loads all plants and, if enabled, all paint object references. Later
        /// calls merge changes into the cached set. For example, with cached plants A, B and C, if
        /// B is no longer listed by GetInfos and GetDistributingPlants returns C' and D changed
        /// since the last read, the result is A, C' and D.
        /// </summary>
        private IEnumerable<DistributingPlant> readPlants()
        {
            if (UtcReadTimePlants == DateTime.MinValue)
            {

                InsertLog("   (First load)");

                // Strukturobjekte der Ph. III holen.
                var structPlants = projectManager.GetDistributingPlants(
                    false, ValidatePermissionsOnLoad);

                // The time is taken after the full fetch and becomes the lower bound for the next
                // incremental read.
                UtcReadTimePlants = DateTime.UtcNow;

                if (LoadPaintObjectReferences)
                {
                    InsertLog("   - PaintObjectReferences");
                    this.PaintObjectReferences = projectManager.GetPaintObjectReferences(false).ToArray();
                }

                return structPlants;
            }
            else
            {
                InsertLog("   (Further load)");

                // The incremental path starts from the current Plants array, which the first load
                // has filled.
                List<DistributingPlant> finalSet = Plants.ToList();
                var objectInfosOfProject = new List<Guid>();
                var infos = projectManager.GetInfos(ObjectType.DistributingPlant);

                // Nicht mehr vorhandene Anlagen ermitteln
                foreach (var plant in finalSet)
                {
                    // Plants missing from the manager's info dictionary are treated as deleted.
                    if (!infos.ContainsKey(plant.Guid))
                        objectInfosOfProject.Add(plant.Guid);
                }

                foreach (var notExist in objectInfosOfProject)
                {
                    var plant = Plants.FirstOrDefault(x => x.Guid == notExist);
                    if (plant != null)
                        finalSet.Remove(plant);
                }

                // Fetches only plants changed since the stored time, then moves the time forward.
                var result = projectManager.GetDistributingPlants(UtcReadTimePlants, false);
                UtcReadTimePlants = DateTime.UtcNow;

                if (result.Count() > 0)
                {
                    List<PaintObjectReference> existingReferences = null;
                    if (LoadPaintObjectReferences && this.PaintObjectReferences != null)
                    {
                        // Works on a copy and swaps PaintObjectReferences once at the end, so
                        // readers never see a half-updated array.
                        existingReferences = this.PaintObjectReferences.ToList();
                    }
                    foreach (var plant in result)
                    {
                        // A changed plant replaces its cached version, and a new plant is simply
                        // appended.
                        var fs = finalSet.FirstOrDefault(x => x.Guid == plant.Guid);
                        if (fs != null)
                            finalSet.Remove(fs);
                        
                        finalSet.Add(plant);
                        if (LoadPaintObjectReferences && existingReferences != null)
                        {
                            // Alle bisher gelesenen PoRefs (für alle) löschen
                            foreach (var existingPoRef in this.FindPaintObjectReferencesOfPlant(plant.Guid))
                            {
                                // Drops this plant's old references, found through the current
                                // array, before adding the freshly loaded ones. This prevents
                                // duplicates.
                                var fpo = existingReferences.FirstOrDefault(x => x.Guid == existingPoRef.Guid);
                                if (fpo != null)
                                    existingReferences.Remove(fpo);
                            }
                            // Alle für den einen aktuellen neu laden/zufügen
                            existingReferences.AddRange(projectManager.GetPaintObjectReferences(plant.Guid, false));
                        }
                    }
                    if (LoadPaintObjectReferences && existingReferences != null)
                    {
                        this.PaintObjectReferences = existingReferences.ToArray();
                    }
                }
                return finalSet;
            }
        }

        /// <summary>
        /// Loads the real metering points from the project manager as one array.
        /// </summary>
        private MeteringPoint[] readMeteringPoints()
        {
            var structAllMeteringPoints = new List<MeteringPoint>();

            structAllMeteringPoints.AddRange(projectManager.GetMeteringPoints());
            return structAllMeteringPoints.ToArray();
        }

        /// <summary>
        /// Plan system metering points are the system points of every project whose data source is
        /// WeatherData.
        /// </summary>
        private SystemMeteringPoint[] readPlanMeteringPoints()
        {
            var structSystemMeteringPoints = new List<SystemMeteringPoint>();

            foreach (var project in Projects)
            {
                structSystemMeteringPoints.AddRange(projectManager
                    .GetSystemMeteringPointsOfProject(project.Guid)
                    .Where(x => x.DataSourceType == DataSourceType.WeatherData));
            }

            return structSystemMeteringPoints.ToArray();
        }

        /// <summary>
        /// Plant system metering points are the system points whose data source is
        /// PlantLevelSensorData. GetSystemMeteringPointsOfProject is queried again for each
        /// project.
        /// </summary>
        private SystemMeteringPoint[] readPlantMeteringPoints()
        {
            var structSystemMeteringPoints = new List<SystemMeteringPoint>();

            foreach (var project in Projects)
            {
                structSystemMeteringPoints.AddRange(projectManager
                    .GetSystemMeteringPointsOfProject(project.Guid)
                    .Where(x => x.DataSourceType == DataSourceType.PlantLevelSensorData));
            }
            return structSystemMeteringPoints.ToArray();
        }

        private ObisCodeOfMeteringPoint[] readObisCodesOfMeteringPoints()
        {
            // The code cache is emptied before reloading, so codes no longer assigned to any
            // metering point drop out of GetUsedObisCodes.
            lock (obisCodeLock)
                obisCache.Clear();
            // Combines the code assignments of real, medium and plant metering points into one
            // array.
            var list = new List<ObisCodeOfMeteringPoint>(projectManager.GetAllObisCodesOfRealMeteringPoints());
            list.AddRange(projectManager.GetAllObisCodesOfMediumMeteringPoints());
            list.AddRange(projectManager.GetAllObisCodesOfPlantMeteringPoints());

            // Caches befüllen, es ist schneller einmal alle in eine Liste zu schreiben als
            // später jedesmal auf die Datenbank zuzugreifen
            lock (obisCodeLock)
            {
                foreach (var item in list)
                {
                    var c = ObisCode.ToFullCode(item.ObisCode);
                    // The check skips both duplicate codes in the list and entries that
                    // GetObisCode added after the cache was cleared.
                    if (!obisCache.ContainsKey(c))
                    {
                        var ocd = ObisCode.FindCode(c);
                        obisCache.Add(c, ocd);
                    }
                }
            }
            return list.ToArray();
        }
        
        /// <summary>
        /// Cost centers are loaded per cached project. Security is reset first because secured cost
        /// centers depend on them.
        /// </summary>
        private CostCenter[] readCostCenters()
        {
            ResetSecurity();
            // Kostenstellen der Ph. I holen.
            var structProjectCostCenters = new List<CostCenter>();
            foreach (var project in Projects)
                structProjectCostCenters.AddRange(projectManager.GetCostCenters(project.Guid));
            return structProjectCostCenters.ToArray();
        }

        /// <summary>
        /// Energy benefits are loaded per cached project, after a security reset, like cost
        /// centers.
        /// </summary>
        private EnergyBenefit[] readEnergyBenefits()
        {
            ResetSecurity();
            // Nutzwerte der Ph. I holen.
            var structEnergyBenefits = new List<EnergyBenefit>();
            foreach (var project in Projects)
                structEnergyBenefits.AddRange(projectManager.GetEnergyBenefits(project.Guid));
            return structEnergyBenefits.ToArray();
        }

        /// <summary>
        /// The first call converts every registered server into a Busmaster. Later calls drop
        /// servers no longer registered, then replace or append those changed since the last call.
        /// For example, cached X and Y with only X still registered, and Z returned as changed,
        /// gives X and Z.
        /// </summary>
        private Busmaster[] readBusmasters()
        {
            if (UtcReadTimeBusmasters == DateTime.MinValue)
            {
                // Alle
                var list = new List<Busmaster>();
                var results = projectManager.GetRegisteredServers();

                UtcReadTimeBusmasters = DateTime.Now;
                foreach (var r in results)
                {
                    var busmaster = new Busmaster();
                    busmaster.SetFromRegisteredServer(r);
                    list.Add(busmaster);
                }
                return list.ToArray();
            }
            else
            {
                // Seit letztem Check

                var currentPlants = this.Busmasters.ToList();
                var proceeded = new List<Guid>();
                // The full list of registered servers is used only to detect removals. Changes
                // come from the second, time-filtered call.
                var current = projectManager.GetRegisteredServers()
                    .ToDictionary(x => x.Guid, x => x);
                foreach (var bm in currentPlants)
                    if (!current.ContainsKey(bm.Guid))
                        proceeded.Add(bm.Guid);

                foreach (var notExist in proceeded)
                {
                    var plant = Busmasters.FirstOrDefault(x => x.Guid == notExist);
                    if (plant != null)
                        currentPlants.Remove(plant);
                }

                var results = projectManager.GetRegisteredServers(UtcReadTimeBusmasters);
                UtcReadTimeBusmasters = DateTime.Now;
                // When nothing changed, the list with removed servers pruned is still returned.
                if (results.Count() == 0)
                    return currentPlants.ToArray();

                foreach (var item in results)
                {
                    var existingPlant = currentPlants.FirstOrDefault(x => x.Guid == item.Guid);
                    if (existingPlant != null)
                        currentPlants.Remove(existingPlant);
                    // Each changed server becomes a new Busmaster object rather than an update to
                    // the existing one.
                    var newPlant = new Busmaster();
                    newPlant.SetFromRegisteredServer(item);
                    currentPlants.Add(newPlant);
                }
                return currentPlants.ToArray();
            }
        }

        private IEnumerable<NetworkOperator> readNetworkOperators()
        {
            return symbolLibManager.GetNetworkOperators();
        }

        /// <summary>
        /// Besides returning them, the symbols are published to the static SvgManager, which all
        /// instances share. The last reload in any instance wins.
        /// </summary>
        private IEnumerable<Symbol> readSymbols()
        {
            // Symbolbibliothek auch dem SVG-Manager bereitstellen
            var symbols = symbolLibManager.GetSymbols();
            SvgManager.SymbolLibSymbols = symbols.ToArray();
            return symbols;
        }

        private IEnumerable<PaintObject> readPaintObjects()
        {
            // PaintObjects are published to SvgManager in the same way as symbols.
            var paintObjects = symbolLibManager.GetPaintobjects();
            SvgManager.SymbolLibPaintObjects = paintObjects.ToArray();
            return paintObjects;
        }

        private IEnumerable<DataType> readDataTypes()
        {
            // Data types are published to SvgManager as well.
            var dataTypes = symbolLibManager.GetDataTypes();
            SvgManager.SymbolLibDataTypes = dataTypes.ToArray();
            return dataTypes;
        }

        private IEnumerable<Definitions.ObjectData.Default> readDefaults()
        {
            // Defaults are published to SvgManager as well.
            var defaults = symbolLibManager.GetDefaults();
            SvgManager.SymbolLibDefaults = defaults.ToArray();
            return defaults;
        }

        private IEnumerable<Folder> readSymbollibFolders()
        {
            // Symbol library folders come from the symbol library manager, while custom folders
            // below come from the project manager.
            return symbolLibManager.GetFolders();
        }

        private IEnumerable<CustomFolder> readCustomFolders()
        {
            return projectManager.GetAllCustomFolders();
        }
        #endregion

        #region internal actions

        /// <summary>
        /// Reads the stored first and last dates of the series and lets the read profile manager
        /// re-derive the status from how the requested interval relates to that range.
        /// </summary>
        private char validateStatus(Guid guid, ObisCode obisCode, DateTime dateTime1, DateTime dateTime2, char status)
        {
            this.ReadDates(guid, obisCode, out DateTime firstDate, out DateTime lastDate);
            status = readProfileManager.ValidateTimeSpan(obisCode, guid, dateTime1, dateTime2, firstDate, lastDate, status, true);
            return status;
        }

        /// <summary>
        /// Caches the references per metering point Guid without a lock. Nothing in this class
        /// clears it, so the first result for a metering point stays for the life of the instance,
        /// even across plant reloads.
        /// </summary>
        private PaintObjectReference[] findPaintObjectReferencesOfMeteringPoint(Guid guid)
        {
            if (!paintObjectReferencesOfMeteringPointCache.ContainsKey(guid))
            {
                var list = projectManager.GetPaintObjectReferencesOfMeteringPoint(guid, false);
                paintObjectReferencesOfMeteringPointCache.Add(guid, list);
            }
            return this.paintObjectReferencesOfMeteringPointCache[guid];
        }

        /// <summary>
        /// Adds plan, plant and network operator names from the caches to the basic detail.
        /// FindPlant can read a missing plant from the database.
        /// </summary>
        private MeteringPointDetail getMeteringPointDetail(MeteringPoint meteringPoint)
        {
            try
            {
                var meteringPointDetail = new MeteringPointDetail(meteringPoint);
                var plan = FindDistributionPlan(meteringPoint.DistributionPlanID);
                if (plan != null)
                    meteringPointDetail.PlanName = plan.Name;
                var plant = FindPlant(meteringPoint.DistributingPlantID);
                if (plant != null)
                    meteringPointDetail.PlantName = plant.Name;
                var no = FindNetworkOperator(meteringPoint.NetworkOperatorID);
                if (no != null)
                {
                    meteringPointDetail.NetworkOperatorName = no.Name;
                    meteringPointDetail.NetworkOperatorNumber = no.Number;
                }

                var por = findPaintObjectReferencesOfMeteringPoint(meteringPoint.Guid);
                // The reference fields are filled only when exactly one reference exists. The
                // ordinal is shown one-based, so a stored ordinal of 0 appears as 1.
                if (por.Length == 1)
                {
                    meteringPointDetail.PaintObjectReferenceID = por[0].Guid.ToString();
                    meteringPointDetail.PaintObjectReferenceOrdinal = por[0].Ordinal + 1;
                    meteringPointDetail.PaintObjectReferenceName = por[0].Name;
                }

                var guidEmpty = Guid.Empty;
                // When the reference ID equals the text of Guid.Empty the point is classed as
                // Unterstruktur. Otherwise the paint object type, and for Visualization and
                // Weather also the connector type, chooses the structure type, with Sonstige as
                // the fallback. For example, Visualization with Collector gives Sammlung.
                if (guidEmpty.ToString().Equals(meteringPointDetail.PaintObjectReferenceID))
                {
                    meteringPointDetail.StructureType = StructureTypes.Unterstruktur;
                }
                else
                {
                    switch (meteringPoint.PaintObjectType)
                    {
                        case PaintObjectType.Collection: meteringPointDetail.StructureType = StructureTypes.Zusatz; break;
                        case PaintObjectType.Visualization:
                            switch (meteringPoint.ConnectorType)
                            {
                                case ConnectorType.Collector: meteringPointDetail.StructureType = StructureTypes.Sammlung; break;
                                case ConnectorType.Distributor: meteringPointDetail.StructureType = StructureTypes.Verteilung; break;
                                default: meteringPointDetail.StructureType = StructureTypes.Sonstige; break;
                            }
                            break;
                        case PaintObjectType.Weather:
                            switch (meteringPoint.ConnectorType)
                            {
                                case ConnectorType.TemperatureSensor: meteringPointDetail.StructureType = StructureTypes.TemperaturVerlauf; break;
                                case ConnectorType.PressureSensor: meteringPointDetail.StructureType = StructureTypes.DruckVerlauf; break;
                                case ConnectorType.Distributor: meteringPointDetail.StructureType = StructureTypes.SensorVerlauf; break;
                                default: meteringPointDetail.StructureType = StructureTypes.Sonstige; break;
                            }
                            break;
                        default: meteringPointDetail.StructureType = StructureTypes.Sonstige; break;
                    }
                }
                return meteringPointDetail;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region nested types

        /// <summary>
        /// A registered server plus a Version string. SetFromRegisteredServer copies the server
        /// fields but leaves Version unset.
        /// </summary>
        public class Busmaster : RegisteredServer
        {
            public string Version { get; set; }

            /// <summary>
            /// Copies field by field from the given server into this instance. The source object is
            /// not kept.
            /// </summary>
            public void SetFromRegisteredServer(RegisteredServer regServer)
            {
                this.Guid = regServer.Guid;
                this.DisplayName = regServer.DisplayName;
                this.MachineName = regServer.MachineName;
                this.MasterIndex = regServer.MasterIndex;
                this.MsmqName = regServer.MsmqName;
                this.Port = regServer.Port;
                this.ProjectId = regServer.ProjectId;
                this.Protocol = regServer.Protocol;
                this.RegistrationId = regServer.RegistrationId;
                this.Timeout = regServer.Timeout;
                this.Certificate = regServer.Certificate;
            }
        }
        #endregion
    }
}
