/*
 * A list of Symbol that implements IObject, reporting the Symbols kind, and adds lookup by Guid
 * and a deep Clone. Find and Exists pass a static predicate that compares each entry against a
 * thread-static Guid, which they set just before the search.
 */
using System;
using System.Collections.Generic;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class SymbolCollection : List<Symbol>, Obveza.VisualEnergy4.Definitions.Base.IObject
    {
        /// <summary>
        /// Unlike MeteringPointCollection, this starts at Guid.Empty until set.
        /// </summary>
        Guid guid = Guid.Empty;
        public Guid Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                return ObjectType.Symbols;
            }
        }

        /// <summary>
        /// Static per thread, so it is shared by all instances on one thread. Find and Exists set it
        /// just before running the predicate.
        /// </summary>
        [ThreadStatic]
        static Guid guidToFind = Guid.Empty;
        /// <summary>
        /// Null entries in the list never match.
        /// </summary>
        static bool ObjectHasGuid(Symbol match)
        {
            if (match == null)
            {
                return false;
            }

            return match.Guid.Equals(guidToFind);
        }

        /// <summary>
        /// Hides List.Find with a Guid overload and returns null when no symbol matches.
        /// </summary>
        public new Symbol Find(Guid guid)
        {
            guidToFind = guid;

            return Find(ObjectHasGuid);
        }
        public new bool Exists(Guid guid)
        {
            guidToFind = guid;
            return Exists(ObjectHasGuid);
        }

        /// <summary>
        /// Copies the collection Guid and deep-clones each symbol through XML. The symbols keep
        /// their Guids but not their XML-ignored state.
        /// </summary>
        public SymbolCollection Clone()
        {
            SymbolCollection clone = new SymbolCollection();
            clone.Guid = Guid;

            foreach (Symbol symbol in this)
            {
                clone.Add(symbol.Clone());
            }

            return clone;
        }
    }
}
