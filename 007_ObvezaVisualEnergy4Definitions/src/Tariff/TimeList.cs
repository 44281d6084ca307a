/*
 * Plain data for a named time list, with creation and change audit fields and a Guid identity.
 */
namespace Obveza.VisualEnergy4.Definitions.Tariff
{
    using System;

    public class TimeList
    {
        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public Guid Guid { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// base.ToString supplies the full type name.
        /// </summary>
        public override string ToString()
        {
            return $"{Name} [{base.ToString()}]";
        }
    }
}
