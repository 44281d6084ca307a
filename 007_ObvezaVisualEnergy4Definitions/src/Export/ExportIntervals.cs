using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Export
{
    /// <summary>
    /// Die möglichen Export-Bereiche
    /// </summary>
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum ExportIntervals
    {
        /// <summary>
        /// Die Exportzeiträume werden auf den Monatsersten des jeweiligen Monat serialisiert.
        /// </summary>
        Monthly=0,
        /// <summary>
        /// Die Exportzeiträume werden auf den anfang jeden Tages des jeweiligen Monat serialisiert.
        /// </summary>
        Dayly=1,
        /// <summary>
        /// Values are explicit, so keep them stable.
        /// </summary>
        Yearly=2
    }
}
