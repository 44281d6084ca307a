using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.LoadProfile
{
    /// <summary>
    /// Monday is 1 and Sunday is 7, unlike System.DayOfWeek, where Sunday is 0. 0 means all days,
    /// and 8 and 9 are holidays.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum LoadProfileDay
    {
        /// <summary>
        /// Alle Tage
        /// </summary>
        All = 0,
        /// <summary>
        /// Montag
        /// </summary>
        Monday = 1,
        /// <summary>
        /// Dienstag
        /// </summary>
        Tuesday = 2,
        /// <summary>
        /// Mittwoch
        /// </summary>
        Wednesday = 3,
        /// <summary>
        /// Donnerstag
        /// </summary>
        Thursday = 4,
        /// <summary>
        /// Freitag
        /// </summary>
        Friday = 5,
        /// <summary>
        /// Samstag
        /// </summary>
        Saturday = 6,
        /// <summary>
        /// Sonntag
        /// </summary>
        Sunday = 7,
        /// <summary>
        /// Lokaler Feiertag
        /// </summary>
        LocalHoliday = 8,
        /// <summary>
        /// Gesetzlicher Feiertag
        /// </summary>
        GlobalHoliday = 9,
        EveryDay
    }
}
