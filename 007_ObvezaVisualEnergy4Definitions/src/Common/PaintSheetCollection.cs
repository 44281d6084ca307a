/*
 * Groups paint sheets in a list that reports the PaintSheets object type and carries its own Guid,
 * freshly made for each new collection.
 */
#nullable enable

using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
	/// <summary>
	/// Auflistung
	/// </summary>
	public class PaintSheetCollection : List<PaintSheet>, IObject
	{
		public ObjectType ObjectType
		{
			get { return ObjectType.PaintSheets; }
		}

		private Guid guid = Guid.NewGuid();
		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}
	}
}
