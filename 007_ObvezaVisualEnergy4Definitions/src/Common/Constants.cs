/*
 * Declares enums for connectors, metering point condition, paint objects and sheets, potentials,
 * switching states, symbol layers and groups, maintenance and system documents. Most carry the
 * EnumStringResourceConverter type converter, parameterised with the EnumResources class.
 * KpiDataSourceTypes, PaintSheetType and SymbolLayerType carry none. No member has a fixed number,
 * so each value is its position counted from zero.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// MeteringPoint.ConnectorType is of this type, so a new metering point starts at None, the
    /// zero value.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum ConnectorType
    {
        None,
        Feeding,
        Feeding_Internal,
        Consumption,
        Distribution,
        Cage,
        NA,
        Default,
        Arrow,
        Epds,
        LinkOrPassage,
        Collector,
        Distributor,
        TemperatureSensor,
        PressureSensor
    }

    public enum KpiDataSourceTypes
    {
        Constant,
        MeteringPointObis
    }

    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum MeteringPointCondition
    {
        Unknown,
        Default,
        Control,
        Damaged,
        Active,
        FederalBuiltIn
    }

    /// <summary>
    /// MeteringPoint.PaintObjectType uses this enum, so an unset metering point reads Internal.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum PaintObjectType
    {
        Internal,
        Output,
        Input,
        System,
        Symbol,
        Connector,
        Ebus,
        NET,
        SymbolReferenceInput,
        Collection,
        Visualization,
        Weather
    }

    public enum PaintSheetType
    {
        DistributingPlant,
        Balance,
        Visualization,
        CircuitDiagram
    }

    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum PotentialAssociation
    {
        Connection,
        Breakup,
        Translation
    }

    /// <summary>
    /// Undefined is the zero value and so the default of any unset field of this type.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum SwitchingStates
    {
        Undefined,
        Open,
        Closed
    }

    /// <summary>
    /// The three-argument Symbol constructor adds one Default layer named Standard. ArrowLeft and
    /// ArrowRight add one Default layer themselves.
    /// </summary>
    public enum SymbolLayerType
    {
        Default,
        Switching
    }

    /// <summary>
    /// Symbol keeps a field of this type that defaults to Unseparable. ArrowLeft and ArrowRight set
    /// Other, but the property is XML-ignored, so a serialized copy reverts to Unseparable.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum SymbolLibGroup
    {
        Unseparable,
        Separable,
        Other
    }

    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum MaintenanceType
    {
        Timespan,
        Periodically,
        Once
    }

    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum SystemDocumentType
    {
        Help,
        ProjectTemplate,
        LogFile,
        PermissionMatrix
    }
}
