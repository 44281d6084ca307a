using Obveza.VisualEnergy4.Definitions.Base;
using System;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Linking class. The link is a directed graph. I.e. the source and target are not intend.
    /// </summary>
    public class Link
    {
        /// <summary>
        /// Source, target, their types and the comment are not set here and keep their default
        /// values until assigned.
        /// </summary>
        public Link()
        {
            // Each new link gets a fresh identifier up front, but a caller can still replace it
            // through the public setter.
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Global ID of the link.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Source of the link.
        /// </summary>
        public Guid SourceGuid { get; set; }

        /// <summary>
        /// Type of the source of the link.
        /// </summary>
        public ObjectType SourceType { get; set; }

        /// <summary>
        /// Target of the link.
        /// </summary>
        public Guid TargetGuid { get; set; }
        /// <summary>
        /// Target type of the link.
        /// </summary>
        public ObjectType TargetType { get; set; }

        /// <summary>
        /// Comment of the link.
        /// </summary>
        public string Comment { get; set; }
    }
}
