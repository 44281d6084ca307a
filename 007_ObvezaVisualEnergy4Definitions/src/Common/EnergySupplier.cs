/*
 * Holds an energy supplier as a named object with a number, a web address and an OBIS group A
 * value, and reports its object type as EnergySupplier.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.Utility.Obis;

    public class EnergySupplier : NamedObjectBase
    {
        #region Felder, Konstanten und Enumerationen

        private ObisGroupA obisGroupA;

        /// <summary>
        /// Number and Url start as empty strings in every constructor, because these initializers
        /// run before each constructor body.
        /// </summary>
        private String number = "";

        private string url = "";
        #endregion

        #region Konstruktoren

        public EnergySupplier()
        {
        }

        public EnergySupplier(Guid guid, String name)
        {
            this.Guid = guid;
            this.Name = name;
        }

        /// <summary>
        /// Only this constructor sets the OBIS group; the other two leave it at the enum's default
        /// value.
        /// </summary>
        public EnergySupplier(Guid guid, String name, ObisGroupA obisGroupA)
        {
            this.Guid = guid;
            this.Name = name;
            this.obisGroupA = obisGroupA;
        }
        #endregion

        #region Properties

        public String Number { get => this.number; set => this.number = value; }

        public ObisGroupA ObisGroupA { get => this.obisGroupA; set => this.obisGroupA = value; }

        public string Url { get => url; set => url = value; }
        #endregion

        #region Überschriebene Implementierungen

        public override ObjectType ObjectType => ObjectType.EnergySupplier;

        #endregion

    }
}
