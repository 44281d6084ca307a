/*
 * Serializable record holding a name, an OBIS group A value and a project Guid; its Guid is random
 * by default.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Obis
{
    [Serializable]
    public class UserMedium
    {
        public UserMedium()
        {
            // A fresh Guid per instance; the public setter can still replace it.
            Guid = System.Guid.NewGuid();
        }
        public override string ToString()
        {
            return $"Name={Name}, ObisGroupA={ObisGroupA}";
        }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public Utility.Obis.ObisGroupA ObisGroupA { get; set; }
        public Guid ProjectGuid { get; set; }

    }
}
