/*
 * Holds a network operator's project data: number, web address, OBIS group, international location
 * and code numbers, a communication channel and message format version strings. Every constructor
 * chains to the parameterless one. So all instances start with empty version strings, no
 * communication type, and both member identifications set to "14".
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.Utility.DotNet;
    using Obveza.Utility.Obis;
    using Obveza.VisualEnergy4.Definitions.Properties;

    public class NetworkOperator : NamedObjectBase
    {
        #region Felder, Konstanten, Enumerationen

        /// <summary>
        /// Channel types for this operator; the attribute ties the enum to the EnumResources
        /// resource class.
        /// </summary>
        [EnumStringResourceConverter(typeof(EnumResources))]
        public enum CommunicationTypes
        {
            None,
            Msmq,
            Email,
            Ftp,
            File,
            Ve4,
            Ebm
        }
        #endregion

        #region Konstruktoren

        public NetworkOperator()
        {
            this.CommunicationName = "";
            this.CommunicationType = CommunicationTypes.None;

            this.AperakVersion = "";
            this.ContrlVersion = "";
            this.MsconsVersion = "";
            this.OrdersVersion = "";

            this.InternationalMemberIdentification = "14";
            this.InternationalVE4MemberIdentification = "14";
        }
        /// <summary>
        /// Runs the parameterless constructor first, so the defaults are in place before Guid and
        /// Name are set.
        /// </summary>
        public NetworkOperator(Guid guid, String name)
            : this()
        {
            this.Guid = guid;
            this.Name = name;
        }

        /// <summary>
        /// Chains through the Guid and name constructor, then adds the OBIS group.
        /// </summary>
        public NetworkOperator(Guid guid, String name, ObisGroupA obisGroupA)
            : this(guid, name)
        {
            this.ObisGroupA = obisGroupA;
        }
        #endregion

        #region Projekt-Eigenschaften

        /// <summary>
        ///     Netzbetreiber-Nummer.
        /// </summary>
        public String Number { get; set; } = "";

        /// <summary>
        ///     Web-Site des Netzbetreibers.
        /// </summary>
        public String Url { get; set; } = "";
        public ObisGroupA ObisGroupA { get; set; }

        public Guid ProjectId { get; set; }

        /// <summary>
        /// Combines name and number: name "North" with number "123" gives "North (123)", and with
        /// the default empty number it gives "North ()".
        /// </summary>
        public string DisplayText => $"{this.Name} ({this.Number})";

        /// <summary>
        /// Unlike the version strings, the three international number fields get no default and
        /// stay null until set.
        /// </summary>
        public string InternationalLocationNumber { get; set; }

        public string InternationalVE4LocationNumber { get; set; }

        public string InternationalCodeMaintenanceNumber { get; set; }

        public string CommunicationName { get; set; }

        public CommunicationTypes CommunicationType { get; set; }

        public string AperakVersion { get; set; }

        public string ContrlVersion { get; set; }

        public string MsconsVersion { get; set; }

        public string OrdersVersion { get; set; }

        public string InternationalMemberIdentification { get; set; }

        public string InternationalVE4MemberIdentification { get; set; }
        #endregion

        #region Überschriebene Implementierungen

        public override ObjectType ObjectType => ObjectType.NetworkOperator;

        #endregion
    }
}
