/*
 * Defines key strings for shared state entries as public constants, covering login details, the
 * current project, symbols, object data and lists of these. Being const, each value is built into
 * calling code as a literal. A changed key therefore takes effect in other assemblies only after
 * they are recompiled. Switch labels and attribute arguments can use the keys directly.
 */
using System;

namespace Obveza.VisualEnergy4.UI.Library
{
    public class StateNames
    {
        public const string APPCONTEXT = "AppContext";
        public const string USERNAME = "UserName";
        public const string PASSWORD = "Password";
        public const string PROJECT = "Project";
        public const string LOCATION = "Location";
        public const string DISTRIBUTINGPLANT = "DistributingPlant";
        public const string DISTRIBUTIONPLAN = "DistributionPlan";
        public const string PARENTOBJECT = "ParentObject";
        public const string SYMBOL = "Symbol";
        public const string PAINTOBJECT = "PaintObject";
        public const string OBJECTDATATYPE = "ObjectDataType";
        public const string OBJECTDATAPROPERTIES = "ObjectDataProperties";
        public const string OBJECTDATADEFAULTS = "ObjectDataDefaults";
        public const string OBISGROUPA = "ObisGroupA";
        public const string OBJECTDATATYPES = "ObjectDataTypes";
        /// <summary>
        /// Most list keys end in List in their values, but BUSSEGMENTLIST and AUTOMATIONSERVERLIST
        /// hold the plural forms BusSegments and AutomationServers.
        /// </summary>
        public const string PROJECTLIST = "ProjectList";
        public const string SYMBOLELEMENTLIST = "SymbolElementList";
        public const string POTENTIALLIST = "PotentialList";
        public const string SYMBOLLIST = "SymbolList";
        public const string PAINTOBJECTLIST = "PaintObjectList";
        public const string BUSSEGMENT = "BusSegment";
        public const string BUSSEGMENTLIST = "BusSegments";
        public const string AUTOMATIONSERVER = "AutomationServer";
        public const string AUTOMATIONSERVERLIST = "AutomationServers";
        public const string EBUSDATASOURCE = "EbusDataSource";
        public const string USER = "User";
        public const string COUNTRY = "Country";
        public const string REGION = "Regio";
        public const string NETWORKOPERATOR = "NetworkOperator";
        public const string ENERGYSUPPLIER = "EnergySupplier";
    }
}
