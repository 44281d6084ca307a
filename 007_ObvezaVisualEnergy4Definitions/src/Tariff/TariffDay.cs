/*
 * Tariff day selectors: All is 0, Monday 1 to Sunday 7, then holidays; casting DayOfWeek.Sunday
 * (0) directly would yield All.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum TariffDay
    {
        All = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7,
        LocalHoliday = 8,
        GlobalHoliday = 9
    }
}
