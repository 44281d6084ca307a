/*
 * Describes a culture-specific name for an energy meter, serialized under short attribute names,
 * and can copy its editable fields from another instance.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Obveza.Utility.Obis
{
    [DataContract]
    public class EnergyMeterCulture : IOverwriteable<EnergyMeterCulture>
    {
        [XmlAttribute("culture"), DataMember(Name = "culture")]
        public string Culture { get; set; }
        [XmlAttribute("em-id"), DataMember(Name = "em-id")]
        public long EnergyMeterId { get; set; }
        [XmlAttribute("id"), DataMember(Name = "id")]
        public long Id { get; set; }
        [XmlAttribute("is-system-object"), DataMember(Name = "is-system-object")]
        public bool IsSystemObject { get; set; }
        [XmlAttribute("name"), DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Copies only Name and IsSystemObject, while Culture, EnergyMeterId and Id stay as they
        /// are; returns true if either field differed, so callers can tell whether anything
        /// changed.
        /// </summary>
        public bool Overwrite(EnergyMeterCulture source)
        {
            if(!string.Equals(Name, source.Name, StringComparison.Ordinal)
                || IsSystemObject != source.IsSystemObject)
            {
                Name = source.Name;
                IsSystemObject = source.IsSystemObject;
                return true;
            }
            return false;
        }
    }
}
