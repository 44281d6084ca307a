/*
 * Maps device class numbers to names; the numbers are fixed and not contiguous, so an incoming
 * number with no member still casts to this enum but has no name.
 */
namespace Obveza.VisualEnergy4.Definitions.OnlineData
{
    public enum EbusClassId
    {
        /// <summary>
        /// Unknown is 0, the value a field of this type holds before it is assigned.
        /// </summary>
        Unknown = 0,
        Ebusmaster2 = 1,
        Multimess1Basic = 2,
        Multizis1Basic = 3,
        Bk12 = 4,
        Multimax2Basic = 5,
        MultimasterBasic = 6,
        Multimess2Comfort = 7,
        /// <summary>
        /// The list skips numbers such as 8, 11 and 12; Enum.IsDefined returns false for them.
        /// </summary>
        Eba = 9,
        Ebusfa = 10,
        Ebe = 13,
        EblogBasic = 18,
        Tl1 = 32,
        Multicount1Basic = 33,
        Multimess3Basic = 34,
        Multimess3Light = 35,
        Multinet3Basic = 36,
        Multimess3Comfort = 37,
        Multinet3Comfort = 38,
        Multicomp2Basic = 39,
        Multicount2Basic = 40,
        Multizis2Basic = 41,
        Multicomp3Basic = 42,
        Multizis4Basic = 43,
        Multimess96Basic = 44,
        MultiRo = 45,
        MultiDi = 46,
        MultiTm = 47,
        Multicount2Light = 51,
        Multimess4Light = 52,
        Multimess4Basic = 53,
        Multimess4Comfort = 54,
        Multinet4Basic = 55,
        Multinet4Comfort = 56,
        Multizis4Comfort = 57,
        Multicount3Basic = 58,
        Multicount3Light = 59,
        Multizis3Basic = 60,
        Ebas2000 = 76
    }
}
