#region using

using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Ein Typ von <see cref="List{T}"/> zur Speicherung von <see cref="DataType"/>s.
    /// </summary>
    public class DataTypeCollection : List<DataType>, IObject
    {
        /// <summary>
        /// Fixed type tag for this collection.
        /// </summary>
        public ObjectType ObjectType
        {
            get { return ObjectType.DataTypeCollection; }
        }

        // Variables
        private Guid guid = Guid.NewGuid();

        /// <summary>
        /// Gibt eine <see cref="System.Guid"/> für die <see cref="DataTypeCollection"/> zurück oder legt diese fest.
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        // Fields
        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;

        /// <summary>
        /// Bestimmt, ob die Datenkollektion den angegebenen <see cref="DataType"/> enthält.
        /// </summary>
        /// <param name="guid">Die <see cref="System.Guid"/>, deren Vorhandensein in der <see cref="DataTypeCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="System.Guid"/> in der <see cref="DataTypeCollection"/> vorhanden ist; ansonsten false.</returns>
        public new bool Exists(Guid guid)
        {
            // Sets the per-thread static key that ObjectHasGuid reads. It is the same for all
            // instances on one thread.
            guidToFind = guid;

            return base.Exists(ObjectHasGuid);
        }

        /// <summary>
        /// Durchsucht die <see cref="DataTypeCollection"/> nach dem ersten <see cref="DataType"/> mit der angegebenen <see cref="Guid"/>.
        /// </summary>
        /// <param name="guid">Die <see cref="Guid"/> des <see cref="DataType"/>s, nach dem gesucht werden soll.</param>
        /// <returns><see cref="DataType"/>, wenn die <see cref="DataType"/> in der <see cref="DataTypeCollection"/> gefunden wurde; ansonsten wird null/(Nothing in Visual Basic) zurückgegeben.</returns>
        public new DataType Find(Guid guid)
        {
            // Hides List.Find. It returns the first DataType with this Guid, or null.
            guidToFind = guid;

            return base.Find(ObjectHasGuid);
        }
        private static bool ObjectHasGuid(DataType match)
        {
            // Null entries never match.
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }
    }
}
