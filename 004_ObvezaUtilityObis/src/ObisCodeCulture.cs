/*
 * Holds a culture-specific short name, name and description for a code, serializable as data
 * contract or XML, and can take over those texts from another instance.
 */
using Obveza.Utility.Obis.SqlClient;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Obveza.Utility.Obis
{
    [DataContract, Serializable]
    public class ObisCodeCulture : IOverwriteable<ObisCodeCulture>
    {
        [XmlAttribute("code"), DataMember(Name = "code")]
        public string Code { get; set; }
        [XmlAttribute("culture"), DataMember(Name = "culture")]
        public string Culture { get; set; }
        [XmlAttribute("desc"), DataMember(Name = "desc")]
        public string Description { get; set; }
        [XmlAttribute("is-system-object"), DataMember(Name = "is-system-object")]
        public bool IsSystemObject { get; set; }
        [XmlAttribute("name"), DataMember(Name = "name")]
        public string Name { get; set; }
        [XmlAttribute("sn"), DataMember(Name = "sn")]
        public string ShortName { get; set; }

        /// <summary>
        /// Code and Culture are not copied; the four other fields are compared first and all
        /// replaced together only when at least one differs.
        /// </summary>
        public bool Overwrite(ObisCodeCulture source)
        {
            // Ordinal comparison makes a change in letter case count as a difference, and two
            // nulls compare equal.
            var result = !string.Equals(ShortName, source.ShortName, StringComparison.Ordinal)
                || !string.Equals(Name, source.Name, StringComparison.Ordinal)
                || !string.Equals(Description, source.Description, StringComparison.Ordinal)
                || IsSystemObject != source.IsSystemObject;
            if(result)
            {
                ShortName = source.ShortName;
                Name = source.Name;
                Description = source.Description;
                IsSystemObject = source.IsSystemObject;
            }

            return result;
        }
    }
}
