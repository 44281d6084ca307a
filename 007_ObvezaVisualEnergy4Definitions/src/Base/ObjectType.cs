/*
 * Enumerates the kinds of objects in the model, as returned by each IObject's ObjectType property.
 * Many kinds come as a singular and collection pair, such as MeteringPoint and MeteringPoints.
 * Only Address, User and Timetable have fixed numbers. Every other member takes its value from its
 * position, so inserting, removing or reordering a member shifts the value of all members after
 * it.
 */
namespace Obveza.VisualEnergy4.Definitions.Base
{
    /// <summary>
    /// Diese Enumeration spezifiziert den Typ der VisulaEnergy-Objekte.
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// Adresse
        /// </summary>
        Address,

        /// <summary>
        /// Benutzer.
        /// </summary>
        User,

        /// <summary>
        /// Starting again at 4 leaves 2 and 3 unused. From here each member is one more than the
        /// one before, so Timetables is 5, Holiday 6 and Measurements 11.
        /// </summary>
        Timetable = 4,
        Timetables,
        Holiday,
        HolidayCalendar,
        Maintenance,
        Maintenances,
        Measurement,
        Measurements,

        Project,
        Location,
        Locations,

        DistributingPlant,
        DistributingPlants,

        DistributionPlan,
        DistributionPlans,
        MeteringPoint,
        /// <summary>
        /// MeteringPointCollection reports MeteringPoints. Counting on from Timetable = 4,
        /// MeteringPoint is 19 and MeteringPoints is 20.
        /// </summary>
        MeteringPoints,
        PaintObject,
        PaintObjects,
        PaintSheet,
        PaintSheets,
        Potential,
        SymbolLayer,
        SymbolLayers,
        SvgElement,
        SvgElements,
        SvgGrouping,
        SvgGroupings,
        Switch,
        Switches,
        SvgRectangle,
        SvgText,
        SvgCircle,
        SvgPolygon,
        SvgLine,
        Property,
        PropertyCollection,
        SvgMarker,
        SvgMarkers,
        PaintObjectReference,
        PaintObjectReferenceCollection,
        Symbol,
        /// <summary>
        /// SymbolCollection reports Symbols, and Symbol reports the member above.
        /// </summary>
        Symbols,
        SymbolReference,
        SymbolReferenceCollection,
        DataType,
        DataTypeCollection,
        SvgStyle,
        SvgStyleCollection,
        Folder,
        FolderCollection,
        Default,
        DefaultCollection,
        PropertyMapping,
        PropertyMappingCollection,
        DefaultProperty,
        DefaultPropertyCollection,
        DefaultReference,
        DefaultReferenceCollection,
        /// <summary>
        /// Unknown is an ordinary member in the middle of the list, not zero; the default value of
        /// this enum is Address.
        /// </summary>
        Unknown,
        EnergySupplier,
        EnergySupplierCollection,
        NetworkOperator,
        NetworkOperatorCollection,
        Tariff,
        TariffCollection,
        Contact,
        ContactCollection,
        NetworkAccess,
        NetworkAccessCollection,
        Country,
        Region,
        City,
        LocationSupply,
        SvgAnalog,
        SvgScale,
        Template,
        TemplateCollection,
        DefaultView,
        SubDefaultView,

        SvgContainer,
        DefaultViewInfo,
        DeviceDefaultView,
        Info,
        ContactReference,
        Chart,
        SvgTrend,
        CustomFolder,
        DistributionPlanFolder,
        StoredReport,
        StoredReportTask,
        SystemMeteringPoint,

        JavaScript,
        ObisCode,
        ChartFolder,
        CostCenter,
        EnergyBenefit,
        StoredDocument,
        TemporaryChart,
        ObisCodeOfMeteringPoint,
        AreaMark,
        Lorlerio,
        ServerLog,
        CustomPages,
        System,
        DashboardFolder,
        MarketLocation,
        SystemDocument,
        WorkflowAssignment,
        Message,
        Action,

        /// <summary>
        /// Eine permanente Messstelle
        /// </summary>
        MediumSystemMeteringPoint,

        /// <summary>
        /// Eine plantspezifische Messstelle.
        /// </summary>
        PlantSystemMeteringPoint,

        /// <summary>
        /// This value is used by REST webservices
        /// </summary>
        FolderItem,
        /// <summary>
        /// All and None are likewise ordinary sequential members with no flag meaning, so they
        /// cannot be combined with other values.
        /// </summary>
        All,
        None,
        DistributionNet,
        Installation,
        ProjectSettings,
        Report,
        Document,
        TemplateDocument,
        LegalDocument,
        DashboardItem,
        ObisCodeMapping,
        ObisCodeMappingGroup,
        FolderSymbol,
        FolderPaintObject,
        FolderDefaults,
        FolderObisCodeMapping,
        FolderTariffFunctions,
        FolderReporterServiceSubscriptions
    }
}
