/*
 * Enumerates the outcomes of a mobile service call; members carry implicit values, so Ok is 0 and
 * DeviceStatusInvalid is 10.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum MobileServiceResult
    {
        Ok,
        DecryptionFailed,
        FormatInvalid,
        AuthentificationError,
        DatabaseStateNotRetrievable,
        DatabaseVersionInvalid,
        MeteringPointNotFound,
        ObisCodeInvalid,
        EnergyMeterDataNotRetrievable,
        NewTimestampInvalid,
        /// <summary>
        /// Inserting a member above this one would renumber every member after the insertion point.
        /// </summary>
        DeviceStatusInvalid
    }
}
