/*
 * Defines single-bit status flags for a meter reading that combine by bitwise OR, with
 * reading-related bits in the low range and validation results from 0x1000 upward.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [Flags()]
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum MeterReadingStatusFlag
    {
        /// <summary>
        /// None is zero, so a reading with no flag set equals None; for example ExchangePerformed |
        /// ZeroConsumption gives 0x44, and testing one bit needs (value &amp; flag) != 0.
        /// </summary>
        None = 0x0,
        IdentificationRequired = 0x1,
        IdentificationIgnored = 0x2,
        ExchangePerformed = 0x4,
        OverRunOccurred = 0x8,
        AbsoluteValidationViolation = 0x10,
        EnergyMeterIgnored = 0x20,
        ZeroConsumption = 0x40,
        BothReadingsMissed = 0x80,
        PreviousReadingMissed = 0x100,
        /// <summary>
        /// Validation bits start at 0x1000, which leaves 0x200 to 0x800 free for further reading
        /// flags.
        /// </summary>
        ValidatedSuccess = 0x1000,
        ValidatedInvalidLowerLimitViolation = 0x2000,
        ValidatedInvalidUpperLimitViolation = 0x4000,
        ValidatedErrorTimeStamp = 0x8000,
        ValidatedErrorCounterLimitExceeded = 0x10000,
        ValidatedErrorMissingValue = 0x20000
    }
}
