using System;
using System.Globalization;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// A market location with its number and its links to a network operator and a distribution
    /// plan.
    /// </summary>
    public class MarketLocation : NamedObjectBase
    {
        public override ObjectType ObjectType => ObjectType.MarketLocation;
        /// <summary>
        /// Marktlokationsnummer
        /// </summary>
        public string Identification {get;set;}
        /// <summary>
        /// Zeitpunkt der Erzeugung in UTC
        /// </summary>
        public DateTime Created {get;set;}
        /// <summary>
        /// Zeitpunkt der letzten Änderung in UTC
        /// </summary>
        public DateTime Changed {get;set;}
        /// <summary>
        /// Der Bearbeiter
        /// </summary>
        public string ChangedBy {get;set;}
        /// <summary>
        /// Der Netzbetreiber
        /// </summary>
        public Guid NetworkOperatorID {get;set;}
        /// <summary>
        /// Der Verteilplan
        /// </summary>
        public Guid DistributionPlanID {get;set;}

        public override string ToString()
        {
            // Prints "Name (Identification)"; a null Identification gives "Name ()".
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", Name, Identification);
        }
    }
}
