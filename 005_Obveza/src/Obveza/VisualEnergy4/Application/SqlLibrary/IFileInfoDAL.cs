using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Definitions.Reporting;
using System;
using System.Text;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Stores files per object: ebus master backups of registered ERP servers, protocols and stored
    /// documents. All Add methods return null on failure instead of throwing.
    /// </summary>
    public interface IFileInfoDAL
    {
        /// <summary>
        /// Zugehörige ebus-Master-Datensicherungen bzw. ältere Versionen der Server-Konfiguration ermitteln.
        /// </summary>
        /// <param name="registeredServer">Registrierter ERP-Server.</param>
        /// <returns>Ergebnis, als Info-Liste; in absteigender Reihenfolge des Anlagezeitpunkts sortiert.</returns>
        Info[] GetEbusMasterBackups(RegisteredServer registeredServer);
        /// <summary>
        /// Neuen Eintrag für eine ebus-Master-Datensicherung bzw. die Server-Konfiguration eines ERP-Servers anlegen.
        /// </summary>
        /// <param name="registeredServer">Registrierter ERP-Server.</param>
        /// <param name="data">ZIP-Container mit der Datensicherung bzw. Konfiguration.</param>
        /// <returns>Das Info-Objekt des neuen Datensicherungs-Eintrags, falls erfolgreich; ansonsten <see langword="null"/>.</returns>
        Info AddEbusMasterBackup(RegisteredServer registeredServer, byte[] data);
        /// <summary>
        /// Unter einem ERP-Server angelegte ebus-Master-Datensicherungen aufräumen.
        /// </summary>
        /// <param name="registeredServer">Registrierter ERP-Server.</param>
        void MaintainEbusMasterBackups(RegisteredServer registeredServer);

        #region Allgemein
        /// <summary>
        /// Allgemeine Datei-Information liefern.
        /// </summary>
        /// <param name="name">Name des "Datei"-Objekts, das im "Architect" erfasst wurde.</param>
        /// <returns>Ergebnis.</returns>
        Info GetInfoByName(string name);
        /// <summary>
        /// Allgemeine Datei-Information anhand der GUID liefern.
        /// </summary>
        /// <param name="guid">GUID des "Datei"-Objekt, das im "Architect" erfasst wurde.</param>
        /// <returns>Ergebnis.</returns>
        Info GetInfo(Guid guid);
        #endregion

        #region Protokolle
        /// <summary>
        /// Protokolle zu einem Objekt ermitteln.
        /// </summary>
        /// <param name="objectInfo">Objekt, zu dem die Protokolle gesucht werden.</param>
        /// <returns>Ergebnis, als Info-Liste; in absteigender Reihenfolge des Protokoll-Zeitpunkts sortiert.</returns>
        Info[] GetProtocols(ObjectInfo objectInfo);
        /// <summary>
        /// Zu einem Objekt ein PDF-Protokoll hinzufügen
        /// </summary>
        /// <param name="objectGuid">GUID des Objekts.</param>
        /// <param name="objectType">Objekttyp.</param>
        /// <param name="fileName">Dateiname.</param>
        /// <param name="pdfData">PDF-Daten.</param>
        /// <param name="name">Name des Protokolls.</param>
        /// <returns>Das Info-Objekt des neuen Protokoll-Eintrags, falls erfolgreich; ansonsten <see langword="null"/>.</returns>
        Info AddPdfProtocol(Guid objectGuid, ObjectType objectType, string fileName, Byte[] pdfData, string name);

        /// <summary>
        /// Zu einem Objekt ein Text-Protokoll hinzufügen
        /// </summary>
        /// <param name="objectGuid">GUID des Objekts.</param>
        /// <param name="objectType">Objekttyp.</param>
        /// <param name="fileName">Dateiname.</param>
        /// <param name="text">Text.</param>
        /// <param name="encoding">Zeichensatz des Textes.</param>
        /// <param name="name">Name des Protokolls.</param>
        /// <returns>Das Info-Objekt des neuen Protokoll-Eintrags, falls erfolgreich; ansonsten <see langword="null"/>.</returns>
        Info AddTextProtocol(Guid objectGuid, ObjectType objectType, string fileName, string text, Encoding encoding, string name);

        /// <summary>
        /// Zu einem Objekt ein beliebiges Protokoll hinzufügen
        /// </summary>
        /// <param name="objectGuid">GUID des Objekts.</param>
        /// <param name="objectType">Objekttyp.</param>
        /// <param name="fileName">Dateiname.</param>
        /// <param name="data">Datei-Inhalt.</param>
        /// <param name="name">Name des Protokolls.</param>
        /// <param name="contentType">Inhaltstyp der Daten.</param>
        /// <returns>Das Info-Objekt des neuen Protokoll-Eintrags, falls erfolgreich; ansonsten <see langword="null"/>.</returns>
        Info AddProtocol(Guid objectGuid, ObjectType objectType, string fileName, Byte[] data, string name, string contentType);

        /// <summary>
        /// Ein Protokoll löschen.
        /// </summary>
        /// <param name="guid">GUID des Protokoll-Eintrags.</param>
        bool DeleteProtocol(Guid guid);

        /// <summary>
        /// Protokolle zu einem Objekt aufräumen.
        /// </summary>
        /// <param name="obj">Objekt.</param>
        /// <returns>Anzahl der gelöschten Datensätze.</returns>
        int MaintainProtocols(ObjectInfo obj);
        #endregion


        #region StoredDocument
        /// <summary>
        /// Liefert ein StoredDocument 
        /// </summary>
        /// <param name="guid">die Guid</param>
        /// <param name="loadData">true wenn byte[] Data geladen werden soll</param>
        /// <returns>gefundenes Documnet oder null</returns>
        StoredDocument GetStoredDocument(Guid guid, bool loadData = false);

        /// <summary>
        /// Liefert alle Documents zu einem Object
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="guid"></param>
        /// <param name="loadData"></param>
        /// <param name="loadChilds"></param>
        /// <returns></returns>
        StoredDocument[] GetStoredDocuments(ObjectType objectType, Guid guid, bool loadData, bool loadChilds);
        /// <summary>
        /// StoredDocument (update)
        /// </summary>
        /// <param name="item">das Document</param>
        /// <returns>true im SUccess sonst false</returns>
        bool UpdateStoredDocument(StoredDocument item);
        /// <summary>
        /// Löscht StoredDocument 
        /// </summary>
        /// <param name="guid">die GUID</param>
        /// <returns></returns>
        bool DeleteStoredDocument(Guid guid);
        #endregion

    }
}
