using System;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// A currency with its conversion factor.
    /// </summary>
    public class Currency
    {
        public Guid Guid { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string Country { get; set; }
        public string Symbol { get; set; }
        public double Factor { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}
