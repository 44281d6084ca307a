namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    using System;
    using Obveza.Utility.Obis;

    public class TariffModel
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Set to ObisGroupA, the type of the same name from Obveza.Utility.Obis.
        /// </summary>
        public ObisGroupA ObisGroupA { get; set; }

        public override string ToString()
        {
            // base.ToString() yields the runtime type name, so a subclass shows its own type after
            // the name and OBIS group.
            return $"{Name} ({ObisGroupA}) [{base.ToString()}]";
        }
    }
}
