#region using

using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Ein Typ von <see cref="List{T}"/> zur Speicherung von <see cref="PropertyMapping"/>s.
    /// </summary>
    public class PropertyMappingCollection : List<PropertyMapping>, IObject
    {
        // Variables
        private Guid guid = Guid.NewGuid();

        /// <summary>
        /// Gibt eine <see cref="System.Guid"/> für die <see cref="PropertyMappingCollection"/> zurück oder legt diese fest.
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// Gibt den Objekt-Typ zurück.
        /// </summary>
        public ObjectType ObjectType
        {
            get { return ObjectType.PropertyMappingCollection; }
        }

        // Fields
        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;
        /// <summary>
        /// Static search keys shared by all instances on one thread. They are set right before each
        /// List.Find or Exists call.
        /// </summary>
        [ThreadStatic]
        private static DataProperty propertyToFind;

        /// <summary>
        /// Durchsucht die <see cref="PropertyMappingCollection"/> nach der ersten <see cref="PropertyMapping"/> mit der angegebenen <see cref="Guid"/>.
        /// </summary>
        /// <param name="guid">Die <see cref="System.Guid"/> des Objektes, nach der gesucht werden soll.</param>
        /// <returns>Das erste Vorkommen von <see cref="PropertyMapping"/> in der <see cref="PropertyMappingCollection"/>, gefunden wurde; ansonsten wird null/(Nothing in Visual Basic) zurückgegeben.</returns>
        public new PropertyMapping Find(Guid guid)
        {
            // Hides List.Find and matches on the mapping's own Guid, not on PropertyGuid.
            guidToFind = guid;

            return base.Find(ObjectHasGuid);
        }

        /// <summary>
        /// Bestimmt, ob die Datenkollektion das angegebene PropertyMapping enthält.
        /// </summary>
        /// <param name="guid">Die <see cref="System.Guid"/>, deren Vorhandensein in der <see cref="PropertyMappingCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="System.Guid"/> in der <see cref="PropertyMappingCollection"/> vorhanden ist; ansonsten false.</returns>
        public new bool Exists(Guid guid)
        {
            guidToFind = guid;

            return base.Exists(ObjectHasGuid);
        }
        private static bool ObjectHasGuid(PropertyMapping match)
        {
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }

        /// <summary>
        /// Durchsucht die <see cref="PropertyMappingCollection"/> nach der ersten <see cref="PropertyMapping"/> mit der angegebenen <see cref="PropertyMapping"/>.
        /// </summary>
        /// <param name="property">Die <see cref="PropertyMapping"/>, nach der gesucht werden soll.</param>
        /// <returns>Das erste Vorkommen von <see cref="PropertyMapping"/> in der <see cref="PropertyMappingCollection"/>, gefunden wurde; ansonsten wird null/(Nothing in Visual Basic) zurückgegeben.</returns>
        public PropertyMapping Find(PropertyMapping property)
        {
            // Matches on the referenced property (PropertyGuid), so two different mappings of the
            // same property are treated as equal.
            propertyToFind = property;

            return base.Find(ObjectHasPropertyGuid);
        }

        /// <summary>
        /// Bestimmt, ob die Datenkollektion die angegebene <see cref="PropertyMapping"/> enthält.
        /// </summary>
        /// <param name="property">Die <see cref="PropertyMapping"/>, deren Vorhandensein in der <see cref="PropertyMappingCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="PropertyMapping"/> in der <see cref="PropertyMappingCollection"/> vorhanden ist; ansonsten false.</returns>
        public bool Exists(PropertyMapping property)
        {
            propertyToFind = property;

            return base.Exists(ObjectHasPropertyGuid);
        }
        private static bool ObjectHasPropertyGuid(PropertyMapping match)
        {
            if (match == null) return false;

            // A PropertyMapping is compared by its PropertyGuid, and a plain DataProperty by its
            // own Guid, since that is the value mappings store.
            var mapping = propertyToFind as PropertyMapping;
            if (mapping != null)
                return match.PropertyGuid.Equals(mapping.PropertyGuid);

            return match.PropertyGuid.Equals(propertyToFind.Guid);
        }

        /// <summary>
        /// Durchsucht die <see cref="PropertyMappingCollection"/> nach der ersten <see cref="PropertyMapping"/>, die auf die angegebene <see cref="DataProperty"/> verweist.
        /// </summary>
        /// <param name="property">Die <see cref="DataProperty"/>, nach der gesucht werden soll.</param>
        /// <returns>Das erste Vorkommen von <see cref="PropertyMapping"/> in der <see cref="PropertyMappingCollection"/>, gefunden wurde; ansonsten wird null/(Nothing in Visual Basic) zurückgegeben.</returns>
        public PropertyMapping Find(DataProperty property)
        {
            // Which overload runs depends on the compile-time type of the argument. Both end in
            // the same predicate, which checks the runtime type.
            propertyToFind = property;

            return base.Find(ObjectHasPropertyGuid);
        }

        /// <summary>
        /// Bestimmt, ob die Datenkollektion eine <see cref="PropertyMapping"/> auf die angegebene <see cref="DataProperty"/> enthält.
        /// </summary>
        /// <param name="property">Die <see cref="DataProperty"/>, deren Vorhandensein in der <see cref="PropertyMappingCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="DataProperty"/> in der <see cref="PropertyMappingCollection"/> vorhanden ist; ansonsten false.</returns>
        public bool Exists(DataProperty property)
        {
            propertyToFind = property;

            return base.Exists(ObjectHasPropertyGuid);
        }
    }
}
