/*
 * Lists the progress stages of a meter reading with fixed numbers from 0 to 6, shown as text
 * through the resource-based type converter.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum MeterReadingProgress
    {
        Raw = 0,
        ReadingOutstanding = 1,
        ExchangeOutstanding = 2,
        Completed = 3,
        Transmitted = 4,
        Done = 5,
        Exchange = 6,
    }
}
