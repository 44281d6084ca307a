/*
 * Lists the causes recorded for a switch action as consecutive numbers 0x0 to 0x28, with display
 * text resolved through the converter attribute pointing at SwitchActionRes instead of
 * EnumResources.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.SwitchAction
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(SwitchActionRes))]
    public enum SwitchActionCauses
    {
        /// <summary>
        /// The values form a plain sequence, not bits: OR-ing Optimization (0x1) and Deactivation
        /// (0x2) gives 0x3, which is Manual, so causes can only be compared for equality; Unknown
        /// is 0, the value of an unassigned field.
        /// </summary>
        Unknown = 0x0,
        Optimization = 0x1,
        Deactivation = 0x2,
        Manual = 0x3,
        InternalLogic = 0x4,
        TimeProgramm = 0x5,
        TimeLock = 0x6,
        MinimalOnTime = 0x7,
        MinimalOffTime = 0x8,
        MaximalOnTimeExceeded = 0x9,
        MaximalOffTimeExceeded = 0xA,
        MinimalOnTimePerDayActive = 0xB,
        PeriodTimeSmallerThanTrailingTime = 0xC,
        ReleaseSignalMissing = 0xD,
        PmomMaximum = 0xE,
        Disorder = 0xF,
        InitialHeatingPhaseActive = 0x10,
        ContinuousHeatingPhaseActive = 0x11,
        LineExternallyOff = 0x12,
        ErrorOnModuleBus = 0x13,
        SlaveMode = 0x14,
        LineGroup = 0x15,
        EmergencyOn = 0x16,
        EmergencyOff = 0x17,
        MemoryDeleted = 0x18,
        MemoryFaulty = 0x19,
        MemoryOverflow = 0x1A,
        PowerOff = 0x1B,
        PowerOn = 0x1C,
        Device = 0x1D,
        MissingStagePower = 0x1E, // Outlet is missing logic performance, e.g. automatic
        Temperature = 0x1F,
        Current = 0x20,
        Voltage = 0x21,
        LimitViolation = 0x22,
        InducedCurrent = 0x23,
        Miscs = 0x24,
        Reset = 0x25,
        LineApproval = 0x26, // Approval for line
        PriorityChange = 0x27,
        /// <summary>
        /// A member appended after this one without a value would receive 0x29, continuing the
        /// sequence.
        /// </summary>
        OperatingHoursLimit = 0x28 // Operating hours limit for line
    }
}
