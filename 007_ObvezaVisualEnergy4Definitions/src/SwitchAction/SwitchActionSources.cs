using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.SwitchAction
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(SwitchActionRes))]
    public enum SwitchActionSources
    {
        Unknown = 0x0, //Change source is unknown
        /// <summary>
        /// Sources step by 0x20, so only bits 5 to 7 are used and the low five bits stay clear.
        /// </summary>
        System = 0x20, //SystemPriority (system-internal)
        User = 0x40, //UserPriority (user-input)
        FeedbackSignal = 0x60, //OperatingPriorityPriority (from a controlled device)
        ExternalSystem = 0x80, // DefaultPriority (command from a higher level system)
        Res2 = 0xA0,
        /// <summary>
        /// Res3 is 0xD0, not 0xC0, and breaks the 0x20 stepping of the other sources.
        /// </summary>
        Res3 = 0xD0,
        Res4 = 0xE0
    }
}
