using System;
using System.Runtime.Serialization;

namespace Obveza.VisualEnergy4.Web.D3Chart
{
    /// <summary>
    /// One time band of an area mark, stored as JSON.
    /// </summary>
    [DataContract]
    public class D3AreaMarkRow
    {
        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }
    }
}
