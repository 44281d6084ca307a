using System;

namespace Obveza.VisualEnergy4.Definitions.Logging
{
    /// <summary>
    /// Die unterschiedlichen Log-Kategorien.
    /// </summary>
    [Flags]
    public enum LogCategories
    {
        /// <summary>
        /// Keine Trace-Ausgabe.
        /// </summary>
        None = 0,
        /// <summary>
        /// Die Log-Kategorie "Algemeiner Zweck".
        /// </summary>
        General = 1,

        /// <summary>
        /// Die Log-Kategorie "Fehlersuche".
        /// </summary>
        Troubleshooting = 4,

        /// <summary>
        /// Die Log-Kategorie "Ausführung".
        /// </summary>
        Trace = 8,

        /// <summary>
        /// Die Log-Kategorie "Automatisierungsdienstprogramm".
        /// </summary>
        AutomationService = 1024,
        /// <summary>
        /// Each category is one bit, so they can be combined.
        /// </summary>
        CommunicationService = 2048,
        DataAccess = 4096,
        /// <summary>
        /// 16777215 sets the lower 24 bits, so it covers every category defined above.
        /// </summary>
        All = 16777215
    }

}
