/*
 * Holds a change log's creator and Guid, serializable as data contract or XML attributes.
 */
using Obveza.Utility.Obis.SqlClient;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Obveza.Utility.Obis
{
    [DataContract, Serializable]
    public class ChangeLogInfo
    {
        [DataMember, XmlAttribute]
        public string CreatedBy { get; set; }
        [DataMember, XmlAttribute]
        public Guid Guid { get; set; }
        /// <summary>
        /// Queries the database on each read and is left out of both serializers.
        /// </summary>
        [IgnoreDataMember, XmlIgnore]
        public bool DiffersFromLocalSystem => Database.GetChangeLogInfo().Guid != Guid;
    }
}
