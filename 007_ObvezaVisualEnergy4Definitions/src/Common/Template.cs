/*
 * Stores a named template with a parent GUID, a target object type that defaults to
 * DistributingPlant, its content as an Xml string, and an OBIS group A.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;

    using Obveza.VisualEnergy4.Definitions.Base;

    /// <summary>
    /// Summary description for Template.
    /// </summary>
    [Serializable]
    public class Template : NamedObjectBase
    {
        /// <summary>
        /// Starts as Guid.Empty until a parent is assigned.
        /// </summary>
        private Guid parent = Guid.Empty;

        private ObjectType templateObjectType = ObjectType.DistributingPlant;

        public Template()
        {
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Template; }
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public Guid Parent
        {
            get { return this.parent; }

            set { this.parent = value; }
        }

        public ObjectType TemplateObjectType
        {
            get { return this.templateObjectType; }

            set { this.templateObjectType = value; }
        }

        public String Xml { get; set; }

        public Obveza.Utility.Obis.ObisGroupA ObisGroupA { get; set; }
    }
}
