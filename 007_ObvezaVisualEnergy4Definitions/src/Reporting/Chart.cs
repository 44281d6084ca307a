/*
 * Plain data holder for one chart: its identity, link to a chart collection, audit fields,
 * ordering rank, title, JSON content and an optional image as raw bytes.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    public class Chart
    {
        #region Constructor(s)

        public Chart()
        {
            // Each new chart gets a fresh random Guid, which the public setter can later
            // overwrite.
            this.Guid = System.Guid.NewGuid();
        }

        #endregion

        #region Public Properties

        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
        public Guid ChartCollectionsGuid { get; set; }
        public string ChartId { get; set; }
        public DateTime Created { get; set; }
        public Guid Guid { get; set; }
        public string Json { get; set; }
        public int Rank { get; set; }
        public string Title { get; set; }

        public byte[] Image { get; set; }

    #endregion
}
}
