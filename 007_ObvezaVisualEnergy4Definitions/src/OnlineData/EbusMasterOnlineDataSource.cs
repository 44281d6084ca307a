using System;

namespace Obveza.VisualEnergy4.Definitions.OnlineData
{
    /// <summary>
    /// Eine <see cref="OnlineDataSource"/> für eine Quelle am Ebusmaster.
    /// </summary>
    public class EbusMasterOnlineDataSource : OnlineDataSource
    {
        /// <summary>
        /// Gibt die eindeutige ID des Ereignisses zurück zurück oder legt diese fest.
        /// </summary>
        public string ItemID { get; set; }

        /// <summary>
        /// Gibt die <see cref="Guid"/> des Servers zurück zurück oder legt diese fest, an dem man sich registriert hat.
        /// </summary>
        public Guid RegisteredServerGuid { get; set; }

        /// <summary>
        /// Gibt die <see cref="Guid"/> der Registrierung zurück oder legt diese fest.
        /// </summary>
        public Guid RegistrationGuid { get; set; }
    }
}
