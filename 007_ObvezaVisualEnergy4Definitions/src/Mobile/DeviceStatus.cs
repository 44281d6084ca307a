using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Mobile
{
    /// <summary>
    /// Diese Enumeration spezifiziert die unterschiedlichen Status eines mobilen VisualEnergy Gerätes.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum DeviceStatus
    {
        /// <summary>
        /// Der Status des Gerätes ist nicht bekannt.
        /// </summary>
        Unknown,
        /// <summary>
        /// Das Gerät wurde zu VisualEnergy gekoppelt.
        /// </summary>
        Coupled,
        /// <summary>
        /// Der Server hat das mobile Gerät angefordert, um eine Aufgabe zu bearbeiten.
        /// </summary>
        Requested,
        /// <summary>
        /// Der Server hat angezeigt das auf dem mobilem Gerät aktiv zu werden.
        /// </summary>
        GoActive,
        /// <summary>
        /// Die Benutzer des mobilen Gerätes hat den Auftrag angenommen.
        /// </summary>
        Active,
        /// <summary>
        /// Die Benutzer des mobilen Gerätes hat noch nicht den Auftrag angenommen.
        /// </summary>
        Pending,
        /// <summary>
        /// Der Benutzer des mobilen Gerätes hat die Messwertsequenz abgearbeitet.
        /// </summary>
        MobileReadingCompleted,
        /// <summary>
        /// Der Server hat vom mobilen Gerät die verbleibende Messwertsequenz bzw. Quittierung erhalten.
        /// </summary>
        WebReadingCompleted,
        /// <summary>
        /// Der Benutzer des mobilen Gerätes hat den Auftrag abgebrochen.
        /// </summary>
        MobileCanceled,
        /// <summary>
        /// Der Benutzer hat den Auftrag abgebrochen.
        /// </summary>
        WebCanceled,
        /// <summary>
        /// Der Benutzer hat den Auftrag beendet.
        /// </summary>
        Closed,
        /// <summary>
        /// ReadingPrepared is 11 and WebReadingRequested is 12 by implicit numbering.
        /// WebDisconnected is explicitly 13.
        /// </summary>
        ReadingPrepared,
        WebReadingRequested,
        WebDisconnected = 13,
        Undefined,
        New,
        Processing,
        Processed,
        Closing,
        Cloed,
        Ended,
        Finished,
        Downloaded,
        Imported,
        Overwrite,
        Validating,
        Validated
    }
}
