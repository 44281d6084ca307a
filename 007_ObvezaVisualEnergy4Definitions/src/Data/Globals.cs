/*
 * Declares three enums for reading types and structure types. Each carries the
 * EnumStringResourceConverter type converter, parameterised with the Resources class rather than
 * EnumResources.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Resources))]
    public enum ReadingTypes
    {
        /// <summary>
        /// None is 0 and the others are pinned from 1 to 7, so reordering the list keeps their
        /// numbers.
        /// </summary>
        None,
        RealEbus = 1,
        RealManual = 2,
        RealImport = 3,
        VirtualCalculated = 4,
        System = 5,
        SystemDistributionPlan = 6,
        SystemDistributingPlant = 7
    }

    /// <summary>
    /// Numbered by position, so Unassigned is 7 and NotSupported is 10; inserting a member shifts
    /// every later value.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Resources))]
    public enum StructureTypes
    {
          None,
          InputExternal,
          InputInternal,
          InputDistribution,
          OutputConsumption,
          OutputDistribution,
          Internal,
          Unassigned,//Output Übertragung (Strukturmessstelle)
          Balance,
          Unknown,
          NotSupported,
          Unterstruktur,
          Zusatz,
          Sammlung,
          Verteilung,
          Sonstige,
          TemperaturVerlauf,
          DruckVerlauf,
          SensorVerlauf
    }

    /// <summary>
    /// Shares names and numbers with StructureTypes from None (0) to Unknown (9). At 10 this enum
    /// has AllInputOutputDistribution where StructureTypes has NotSupported.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Resources))]
    public enum StructureTypes2
    {
        None,
        InputExternal,
        InputInternal,
        InputDistribution,
        OutputConsumption,
        OutputDistribution,
        Internal,
        Unassigned,//Output Übertragung (Strukturmessstelle)
        Balance,
        Unknown,
        AllInputOutputDistribution
    }
}
