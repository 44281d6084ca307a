#region using

using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.OnlineData
{
    /// <summary>
    /// Ein Typ von <see cref="List{T}"/> zur Speicherung von <see cref="OnlineDataSource"/>s.
    /// </summary>
    public class OnlineDataSourceCollection : List<OnlineDataSource>, IUniqueIdentifier
    {
        // Fields
        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;

        // Variables
        private Guid guid = Guid.NewGuid();

        /// <summary>
        /// Gibt eine <see cref="System.Guid"/> für die <see cref="OnlineDataSourceCollection"/> zurück oder legt diese fest.
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// Bestimmt, ob die <see cref="OnlineDataSourceCollection"/> das angegebene <see cref="OnlineDataSource"/> enthält.
        /// </summary>
        /// <param name="guid">Die <see cref="System.Guid"/>, deren Vorhandensein in der <see cref="OnlineDataSourceCollection"/> geprüft werden soll.</param>
        /// <returns>true, wenn die <see cref="System.Guid"/> in der <see cref="OnlineDataSourceCollection"/> vorhanden ist; ansonsten false.</returns>
        public new bool Exists(Guid guid)
        {
            // Shares one per-thread static key across all instances and sets it right before the search.
            guidToFind = guid;

            return base.Exists(ObjectHasGuid);
        }

        /// <summary>
        /// Durchsucht die <see cref="OnlineDataSourceCollection"/> nach der ersten <see cref="OnlineDataSource"/> mit dem/der angegebenen <see cref="System.Guid"/>.
        /// </summary>
        /// <param name="guid">Der <see cref="Guid"/> des <see cref="OnlineDataSource"/>s, nach dem gesucht werden soll.</param>
        /// <returns><see cref="OnlineDataSource"/>, wenn das <see cref="OnlineDataSource"/> gefunden wurde; ansonsten wird null/(Nothing in Visual Basic) zurückgegeben.</returns>
        public new OnlineDataSource Find(Guid guid)
        {
            // Hides List.Find. It returns the first source with this Guid, or null.
            guidToFind = guid;

            return base.Find(ObjectHasGuid);
        }
        private static bool ObjectHasGuid(OnlineDataSource match)
        {
            // Null entries never match.
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }
    }
}
