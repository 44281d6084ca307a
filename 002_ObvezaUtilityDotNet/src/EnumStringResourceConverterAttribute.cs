namespace Obveza.Utility.DotNet
{
    using System;
    using Obveza.Utility.DotNet;

    /// <summary>
    /// atributu na enumeraciji kojim se specificira koji tip sadrzi za odgovarajucu enumeracijsku vrednost sledeci atribut
    /// </summary>
    public sealed class EnumStringResourceConverterAttribute : Attribute
    {
        /// <summary>
        /// atributu koji se vezuje za odogvarajucu enumeracijsku vrednost u enumeraciji
        /// </summary>
        /// <param name="ResourceType">tip u kojem se nalala props fajl sa odogvarajucom enumeracijskom specifikacijom</param>
        public EnumStringResourceConverterAttribute(Type ResourceType)
        {
            // EnumName stays null with this overload, so any consumer needing the enumeration's
            // name must fall back to something other than this attribute.
            this.EnumName = null;
            this.resourceType = ResourceType;
        }

        /// <summary>
        /// atributu koji se vezuje za odogvarajucu enumeracijsku vrednost u enumeraciji
        /// </summary>
        /// <param name="ResourceType">tip u kojem se nalala props fajl sa odogvarajucom enumeracijskom specifikacijom</param>
        /// <param name="enumName">naziv enumeracije</param>
        public EnumStringResourceConverterAttribute(Type ResourceType, string enumName)
        {
            this.EnumName = enumName;
            this.resourceType = ResourceType;
        }

        /// <summary>
        /// tip u kojem se nalala props fajl sa odogvarajucom enumeracijskom specifikacijom
        /// </summary>
        private Type resourceType;

        /// <summary>
        /// Settable after construction, so the resource type seen by a reader may differ from the
        /// constructor argument; null is not rejected here or in the constructors.
        /// </summary>
        public Type ResourceType
        {
            get
            {
                return this.resourceType;
            }

            set
            {
                this.resourceType = value;
            }
        }

        /// <summary>
        /// Optional; only the two-argument constructor sets it, and null or empty values are stored
        /// unchanged.
        /// </summary>
        public string EnumName { get; set; }
    }
}
