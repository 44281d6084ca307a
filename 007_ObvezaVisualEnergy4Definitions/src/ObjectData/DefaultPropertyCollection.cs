#region using

using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Ein Typ von <see cref="List{T}"/> zur Speicherung von <see cref="DefaultProperty"/>s.
    /// </summary>
    public class DefaultPropertyCollection : List<DefaultProperty>, IObject
    {
        // Fields
        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;
        /// <summary>
        /// These search keys are static per thread, so every instance on one thread shares them.
        /// Each public Find or Exists sets one immediately before the predicate reads it.
        /// </summary>
        [ThreadStatic]
        private static DataProperty propertyToFind;

        /// <summary>
        /// Gibt den Objekt-Typ zurück.
        /// </summary>
        public ObjectType ObjectType
        {
            get { return ObjectType.DefaultPropertyCollection; }
        }

        // Variables
        private Guid guid = Guid.NewGuid();

        /// <summary>
        /// Gibt den <see cref="System.Guid"/> für die <see cref="DefaultPropertyCollection"/> zurück oder legt diesen fest. 
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// Durchsucht die <see cref="DefaultPropertyCollection"/> nach der ersten <see cref="DefaultProperty"/> mit dem/der angegebenen <see cref="System.Guid"/>.
        /// </summary>
        /// <param name="guid">Die <see cref="System.Guid"/> der <see cref="DefaultProperty"/>, nach der gesucht werden soll.</param>
        /// <returns><see cref="DefaultProperty"/>, wenn die <see cref="DefaultProperty"/> gefunden werden sonnte, ansonsten wird null/(Nothing in Visual Basic) zurück.</returns>
        public new DefaultProperty Find(Guid guid)
        {
            // Hides List.Find. It returns the first entry whose own Guid matches, or null.
            guidToFind = guid;

            return base.Find(ObjectHasGuid);
        }

        /// <summary>
        /// Bestimmt, ob die <see cref="DefaultPropertyCollection"/> die angegebenen <see cref="System.Guid"/> beinhaltet.
        /// </summary>
        /// <param name="guid"><see cref="System.Guid"/>, dessen Vorhandensein in der <see cref="DefaultPropertyCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="System.Guid"/> in der <see cref="DefaultPropertyCollection"/> vorhanden ist; ansonsten false.</returns>
        public new bool Exists(Guid guid)
        {
            // Hides List.Exists and uses the same Guid comparison as Find.
            guidToFind = guid;

            return base.Exists(ObjectHasGuid);
        }
        private static bool ObjectHasGuid(DefaultProperty match)
        {
            // Null entries never match.
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }

        /// <summary>
        /// Durchsucht die <see cref="DefaultPropertyCollection"/> nach der ersten <see cref="DefaultProperty"/> auf die dier angegebene <see cref="PropertyMapping"/> verweist.
        /// </summary>
        /// <param name="property">Die <see cref="PropertyMapping"/>, nach der gesucht werden soll.</param>
        /// <returns><see cref="DefaultProperty"/>, wenn die <see cref="DefaultProperty"/> gefunden werden sonnte, ansonsten wird null/(Nothing in Visual Basic) zurück.</returns>
        public DefaultProperty Find(DataProperty property)
        {
            // Compares by the referenced property, not by the entry's own Guid.
            propertyToFind = property;

            return base.Find(ObjectHasPropertyGuid);
        }

        /// <summary>
        /// Bestimmt, ob die <see cref="DefaultPropertyCollection"/> eine <see cref="DefaultProperty"/> mit der angegebenen <see cref="PropertyMapping"/> beinhaltet.
        /// </summary>
        /// <param name="property">Die <see cref="PropertyMapping"/>, dessen Vorhandensein in der <see cref="DefaultPropertyCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="PropertyMapping"/> in der <see cref="DefaultPropertyCollection"/> vorhanden ist; ansonsten false.</returns>
        public bool Exists(DataProperty property)
        {
            propertyToFind = property;

            return base.Exists(ObjectHasPropertyGuid);
        }
        private static bool ObjectHasPropertyGuid(DefaultProperty match)
        {
            if (match == null) return false;

            // A PropertyMapping is matched through its PropertyGuid, and any other DataProperty
            // through its own Guid. Both identify the same underlying property.
            var mapping = propertyToFind as PropertyMapping;
            if (mapping == null)
                return match.PropertyGuid.Equals(propertyToFind.Guid);

            return match.PropertyGuid.Equals(mapping.PropertyGuid);
        }
    }
}
