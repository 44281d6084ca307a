using System.Security.Principal;
using System;

namespace Obveza.VisualEnergy4.Definitions
{
    /// <summary>
    /// Kontext mit dem alle Applikationen im VisualEnergy4 arbeiten können.
    /// </summary>
    public interface IAppContext
    {
        /// <summary>
        /// Role names of the signed-in user.
        /// </summary>
        string[] Roles { get; }

        /// <summary>
        /// Der Principal-Object des angemeldeten Benutzers.
        /// </summary>
        IPrincipal User { get; }

        /// <summary>
        /// Der Name des aktuellen Benutzer.
        /// </summary>
        /// <remarks>
        /// Muss nicht notwendigerweise mit IPrincipal.Identity.Name übereinstimmen.
        /// </remarks>
        string UserName { get; }

        /// <summary>
        /// Tells whether the current user is a Ve5 user.
        /// </summary>
        bool IsVe5User { get; }
    }
}
