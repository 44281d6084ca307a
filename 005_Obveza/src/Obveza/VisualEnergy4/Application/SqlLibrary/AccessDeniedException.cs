/*
 * Exception thrown when access is refused; its message names either the object type or the
 * permission, plus the identifier. The Guid overloads turn the Guid into a string and pass it to
 * the matching string overload.
 */
using System;
using Ve5.Web.Shared.Security;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{

    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(Definitions.Base.ObjectType objectType, Guid guid)
            : this(objectType, guid.ToString())
        {
        }

        public AccessDeniedException(Permissions permission, System.Guid guid)
            : this(permission, guid.ToString())
        {
        }

        public AccessDeniedException(Definitions.Base.ObjectType objectType, string id)
            : base(string.Format("The access for the object of type {0} and the guid '{1}' was denied!", objectType, id))
        {
        }

        public AccessDeniedException(Permissions permission, string id)
            : base(string.Format("The access for the permission {0} and the guid '{1}' was denied!", permission, id))
        {
        }
    }
}
