using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Data.Monitoring
{
    /// <summary>
    /// Diese Enumeration spezifiziert die unterschiedlichen Arten von Grenzwertverletzungen.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum ValueViolationType
    {
        /// <summary>
        /// Which limit was crossed.
        /// </summary>
        LowerLimit,
        UpperLimit
    }
}
