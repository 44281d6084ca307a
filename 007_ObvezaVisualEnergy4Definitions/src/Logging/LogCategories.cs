/*
 * Defines log categories as flag bits so several can be combined, for example General |
 * Troubleshooting = 5. Only six bits are real: 1, 4, 8, 1024, 2048 and 4096. Most other names are
 * aliases equal to one of them, so enabling any alias enables its whole group.
 */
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
        /// Bits 2048 and 4096 follow AutomationService; the values 2 and 16 to 512 have no
        /// category.
        /// </summary>
        CommunicationService = 2048,
        DataAccess = 4096,
        /// <summary>
        /// 16777215 is 2^24 - 1, which sets the low 24 bits and so covers every defined category.
        /// </summary>
        All = 16777215,
        /// <summary>
        /// Aliases share a value, so converting such a value back to text yields one of the names
        /// that share it, not necessarily the one used in code.
        /// </summary>
        Database = DataAccess,
        DATABASE = DataAccess,
        SqlLibrary = DataAccess,
        CriticalSqlLibrary = DataAccess,
        SQLService = DataAccess,
        SQLServer = DataAccess,
        ObjectData = DataAccess,
        ObjectPersistence = DataAccess,
        DataExchange = DataAccess,
        ProjectManager = DataAccess,
        Symbol = DataAccess,
        Exception = Troubleshooting,
        ExceptionData = Troubleshooting,
        Errors = Troubleshooting,
        Error = Troubleshooting,
        ErrorsAndWarnings = Troubleshooting,
        DataPortalError = Troubleshooting,
        ProjectManagerError = Troubleshooting,
        Exeption = Troubleshooting,
        EXCEPTION_APP = Troubleshooting,
        ErrorsAll = Troubleshooting,
        Application = General,
        ApplicationLayer = General,
        Default = General,
        User = General,
        Development = General,
        VE3Application = General,
        System = General,
        Config = General,
        RemoteSystemMonitoring = General,
        Program = General,
        Session = General,
        UI = General,
        UICategory = General,
        UIServices = General,
        WorkItem = General,
        Data = DataAccess
    }

}
