using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Data.Monitoring
{
    /// <summary>
    /// Diese Enumeration spezifiziert die unterschiedliche Art einer Validierung.
    /// </summary>
    /// <remarks>
    /// Der Intervall wird immer relativ zum Messwert. Wenn ein maximaler Grenzwert von 30 kW gesetzt wird und der aktuellen Messwert
    /// 20.0 kW ist, so wird eine Überschreitung bei 21.0 kW signalisiert.
    /// </remarks>
    public enum ValidationType
    {
        /// <summary>
        /// The kind of limit check; see the remarks above for the relative example.
        /// </summary>
        Absolute,
        Relative
    }

    /// <summary>
    /// A violation is either a status violation or a value violation.
    /// </summary>
    public enum ViolationType
    {
        Status,
        Value
    }

    /// <summary>
    /// Liste der vordefinierten Validierungsintervalle
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum ValidationIntervals
    {
        /// <summary>
        /// RawOrPeriod (0) checks raw values or the period itself. The rest check per calendar
        /// interval.
        /// </summary>
        RawOrPeriod,
        Hour,
        Day,
        Week,
        Month,
    }
}
