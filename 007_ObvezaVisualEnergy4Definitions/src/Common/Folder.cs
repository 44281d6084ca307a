/*
 * Describes a folder by the Guid of its parent folder, Guid.Empty until one is set, and by the
 * kind of object it holds, which starts as Symbol.
 */
#nullable enable

using System;

using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
	/// <summary>
	/// Stellt einen Ordner dar
	/// </summary>
    public class Folder : Base.NamedObjectBase
    {
        private Guid parent = Guid.Empty;
		private ObjectType folderObjectType = ObjectType.Symbol;

		public override ObjectType ObjectType
		{
			get { return ObjectType.Folder; }
		}

		public Guid Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public ObjectType FolderObjectType
		{
			get { return folderObjectType; }
			set { folderObjectType = value; }
		}
	}
}
