/*
 * Exception for a lookup that found no object of a given ObjectType; the type and the identifier
 * are formatted into its message.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Base;


namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
	public class ObjectNotFoundException : Exception
	{
		public ObjectNotFoundException(ObjectType objectType, Guid guid)
			: base(string.Format("The object of type {0} with the guid '{1}' could not be found!", objectType, guid))
		{
		}

		/// <summary>
		/// Formats a string identifier into the same message text as the Guid overload.
		/// </summary>
		public ObjectNotFoundException(ObjectType objectType, string id)
			: base(string.Format("The object of type {0} with the guid '{1}' could not be found!", objectType, id))
		{
		}
	}
}
