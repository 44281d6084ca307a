using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    [Serializable]
    public class EnergyBenefit : NamedObjectBase
    {
        public EnergyBenefit()
        {
            // Guid.Empty marks that no project or parent energy benefit is set.
            ProjectGuid = Guid.Empty;
            ParentGuid = Guid.Empty;
        }

        public override Base.ObjectType ObjectType { get { return ObjectType.EnergyBenefit; } }

        public string Description { get; set; }
        public bool Export { get; set; }
        public string Number { get; set; }
        public string Owner { get; set; }
        public Guid ParentGuid { get; set; }
        public Guid ProjectGuid { get; set; }
        public string Rule { get; set; }
        public string ReadRule { get; set; }
        public string EditRule { get; set; }
        public string DeleteRule { get; set; }

        /// <summary>
        /// Omits the comma and description when Description is null or empty, for example "Hall A"
        /// instead of "Hall A, ".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Description))
            {
                return Name;
            }
            else
            {
                return string.Format("{0}, {1}", Name, Description);
            }
        }
    }
}
