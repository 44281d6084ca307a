using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// Elements of a symbol that take the colours of one potential. The Name is the group id,
    /// e.g. "#Group1".
    /// </summary>
    [Serializable]
    public class SvgGrouping : NamedObjectBase
    {
        public SvgGrouping()
        {
            PotentialArray = new List<string>();
            SvgElements = new List<Guid>();
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgGrouping; }
        }

        /// <summary>
        /// Potential keys by switch state: index bit i is set when switch i is closed.
        /// </summary>
        public List<string> PotentialArray { get; set; }

        /// <summary>
        /// The Guids of the grouped elements.
        /// </summary>
        public List<Guid> SvgElements { get; set; }
    }
}
