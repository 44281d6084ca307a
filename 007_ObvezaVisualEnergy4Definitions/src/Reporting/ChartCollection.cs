using System;
using System.Xml.Serialization;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    /// <summary>
    /// Collects Charts
    /// </summary>
    [Serializable()]
    public class ChartCollection
    {
        /// <summary>
        /// Starts with an empty chart array rather than null and with a fresh Guid, so each new
        /// collection gets its own identity.
        /// </summary>
        public ChartCollection()
        {
            this.Charts = new Chart[] { };
            this.Guid = System.Guid.NewGuid();
        }

        /// <summary>
        /// Last Change
        /// </summary>
        public DateTime Changed { get; set; }
        /// <summary>
        /// Last Change by User
        /// </summary>
        public string ChangedBy { get; set; }
        /// <summary>
        /// Collection type
        /// </summary>
        public ChartCollectionTypes ChartCollectionType { get; set; }
        /// <summary>
        /// All Charts of collection
        /// </summary>
        public Chart[] Charts { get; set; }
        /// <summary>
        /// Create Date of the collection
        /// </summary>
        public DateTime Created { get; set; }
        /// <summary>
        /// Write Rule for the collection. All charts regard the same write rule
        /// </summary>
        public String EditRule { get; set; }
        /// <summary>
        /// Get or set the Collection Guid.
        /// </summary>
        public Guid Guid { get; set; }
        /// <summary>
        /// Gets or sets the Name for the Collection.
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Guid of the Object the chart is related to
        /// </summary>
        public Guid ObjectGuid { get; set; }
        /// <summary>
        /// Link Type of the Chart
        /// </summary>
        public Obveza.VisualEnergy4.Definitions.Base.ObjectType ObjectType { get; set; }
        /// <summary>
        /// Project Folder Id where the  Project Details file is stored
        /// </summary>
        public Guid ParentFolderGuid { get; set; }
        /// <summary>
        /// Project owns this Collection
        /// </summary>
        public Guid ProjectGuid { get; set; }
        /// <summary>
        /// Read Rule of the Chart
        /// </summary>
        public string ReadRule { get; set; }
        /// <summary>
        /// Category to categorise the Chart
        /// </summary>
        public enum ChartCollectionTypes
        {
            /// <summary>
            /// Unknown has no XmlEnum name, so it is written under its member name.
            /// </summary>
            Unknown,
            /// <summary>
            /// System collection
            /// </summary>
            [XmlEnum("VE4System")]
            Ve4System,
            /// <summary>
            /// Predefined Filter and DataOptions
            /// </summary>
            [XmlEnum("VE4User")]
            Ve4User,
            /// <summary>
            /// Predefined Filter, DataOptions and Navigator
            /// </summary>
            [XmlEnum("VE4Hierarchical")]
            Ve4Hierarchical,
            /// <summary>
            /// Xml Serialized BaseMaster
            /// </summary>
            [XmlEnum("BM")]
            Bm,
            /// <summary>
            /// Sankey Chart
            /// </summary>
            [XmlEnum("VE5Sankey")]
            Ve5Sankey,
            /// <summary>
            /// The XML names are the stored values; renaming a member is safe, but changing an
            /// XmlEnum string breaks reading documents already saved.
            /// </summary>
            [XmlEnum("VE5FilterAnalysis")]
            Ve5FilterAnalysis,
            /// <summary>
            /// The stored name "VE5BaseValue" differs from the member name Ve5BaseLoad; keep it so
            /// existing data still maps to this member.
            /// </summary>
            [XmlEnum("VE5BaseValue")]
            Ve5BaseLoad,
            [XmlEnum("VE5PieChart")]
            Ve5PieChart,
            [XmlEnum("VE5PointCloud")]
            Ve5PointCloud,
            /// <summary>
            /// Unlike the other VE5 names, this stored name uses "Ve5" casing, and it has to match
            /// existing data exactly.
            /// </summary>
            [XmlEnum("Ve5Heatmap")]
            Ve5Heatmap,
            Default
        }
    }
}
