using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.OnlineData
{
    /// <summary>
    /// Eine <see cref="OnlineDataSource"/> für die Datenbank.
    /// </summary>
    public class DatabaseOnlineDataSource : OnlineDataSource
    {
        /// <summary> 
        /// Gibt den Befehl zurück, der an den Datenbankserver gesendet wird oder legt diesen fest.
        /// </summary>
        public string CommandText { get; set; }

        /// <summary>
        /// Gibt ein Wert zurück, der angibt, wie CommandText interpretiert wird, oder legt diesen fest.
        /// </summary>
        public int CommandType { get; set; }

        /// <summary>
        /// Gibt die Zeichenfolge zum Herstellen einer Verbindung zu einer SQL Server-Datenbank zurück oder legt diese fest.
        /// </summary>
        public string ConnectionString { get; set; }
    }
}
