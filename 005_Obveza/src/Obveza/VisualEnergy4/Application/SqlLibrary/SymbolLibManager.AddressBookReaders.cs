/*
 * Reads localization and address-book reference data (countries, regions, cities, network
 * operators, energy suppliers and holidays) from the database through stored procedures, and maps
 * each result row into a domain object. Most public readers follow one path: they require a
 * non-null AppContext, call initDatabase before touching db, build a stored-procedure command with
 * an optional Guid or string parameter, walk the IDataReader and pass each row to a private static
 * mapper. Collection readers return their list wrapped read-only, except GetCitiesByZip, which
 * returns an array; single-item readers return null when no row comes back. Any exception,
 * including the SecurityException for a missing AppContext, is logged and rethrown unchanged.
 * GetNetworkOperator(Guid) is the only reader here that keeps state between calls, in
 * networkOperatorCache.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Linq;
using Obveza.Utility.Obis;


namespace Obveza.VisualEnergy4.Application.SqlLibrary {
  public partial class SymbolLibManager : ManagerBase {


    #region Methods

    /// <summary>
    /// Lädt die Liste aller in der Datenbank abgelegten Länder.
    /// </summary>
    /// <returns>Liste aller Länder.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<Country> GetCountries() {
      // The AppContext check sits inside the try, so a missing context raises a SecurityException
      // that the catch below also logs before rethrowing; most readers in this class use the same
      // layout.
      try {
        // The list is created before the context check so the final return always has something to
        // wrap; with no rows the caller gets an empty read-only collection, never null.
        List<Country> list = new List<Country>();
        if (AppContext != null) {
          // initDatabase is called before any use of db; every reader here calls it first, so a
          // new reader added to this class should do the same.
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Countries_GetAll")) {
            // The command and the reader both sit in using blocks, so both are disposed even when
            // a mapper throws partway through the rows.
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                // getCountry reads only the reader's current row, so it may be called only after
                // Read has returned true.
                Country country = getCountry(dataReader);
                list.Add(country);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        // AsReadOnly wraps the list without copying it, so callers cannot add or remove countries
        // through the returned collection.
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        // The bare throw rethrows the original exception with its stack trace intact, so callers
        // see the database or security error itself rather than a wrapper.
        throw;
      }
    }


    /// <summary>
    /// Erzeugen eines Objektes vom Typ "Country" aus einem DataReader.
    /// </summary>
    /// <param name="dataReader">DataReader auf Current-Satz.</param>
    /// <returns>Country-Objekt.</returns>
    private static Country getCountry(IDataReader dataReader) {
      // ID is unboxed straight to Guid and throws if the column is DBNull; Name and ShortName go
      // through ToString, so a DBNull there becomes an empty string instead of an error.
      Country country = new Country((Guid)dataReader["ID"], dataReader["Name"].ToString(), dataReader["ShortName"].ToString());
      // Image is optional; when the column is DBNull, ImageData is left as the constructor set it.
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("Image"))) {
        country.ImageData = (byte[])dataReader["Image"];
      }
      // Each period-length column is unboxed directly to byte, so the column must be non-null and
      // hold a byte-typed value; a DBNull or a wider integer type throws InvalidCastException and
      // aborts the whole read.
      country.PeriodLengths.Add(ObisGroupA.AbstractObject, (byte)dataReader["PeriodLengthAbstract"]);
      country.PeriodLengths.Add(ObisGroupA.ColdWater, (byte)dataReader["PeriodLengthColdWater"]);
      country.PeriodLengths.Add(ObisGroupA.Cooling, (byte)dataReader["PeriodLengthCooling"]);
      country.PeriodLengths.Add(ObisGroupA.Electricity, (byte)dataReader["PeriodLengthElectricity"]);
      country.PeriodLengths.Add(ObisGroupA.Gas, (byte)dataReader["PeriodLengthGas"]);
      country.PeriodLengths.Add(ObisGroupA.Heat, (byte)dataReader["PeriodLengthHeat"]);
      country.PeriodLengths.Add(ObisGroupA.HeatCost, (byte)dataReader["PeriodLengthHeatCost"]);
      country.PeriodLengths.Add(ObisGroupA.HotWater, (byte)dataReader["PeriodLengthHotWater"]);
      country.PeriodLengths.Add(ObisGroupA.Oil, (byte)dataReader["PeriodLengthOil"]);
      country.PeriodLengths.Add(ObisGroupA.AirPressure, (byte)dataReader["PeriodLengthAirPressure"]);
      country.PeriodLengths.Add(ObisGroupA.Nitrogen, (byte)dataReader["PeriodLengthNitrogen"]);
      // Other is not read from the database; it always gets the fixed value 60.
      country.PeriodLengths.Add(ObisGroupA.Other, 60);
      // A DBNull pattern becomes an empty string here through ToString rather than leaving the
      // property null.
      country.RegExMeteringPointID = dataReader["RegExMeteringPointID"].ToString();
      return country;
    }


    /// <summary>
    /// Lädt Länder per Guid aus der Datenbank.
    /// </summary>
    /// <param name="guid">Guid.</param>
    /// <returns>Entsprechendes Länderobjekt.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public Country GetCountry(Guid guid) {
      try {
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Countries_Get")) {
            // The procedure is filtered by the ID parameter; only the first returned row is
            // mapped, and any further rows are ignored.
            db.AddInParameter(command, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              if (dataReader.Read()) {
                // Returning from inside the using blocks still disposes the reader and the command
                // before the caller receives the country.
                return getCountry(dataReader);
              } else {
                // An unknown guid yields null rather than an exception, so callers must check the
                // result.
                return null;
              }
            }
          }
        } else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt die Liste aller Bundesländer/Sprachregionen zu einem Land.
    /// </summary>
    /// <param name="countryID">Guid des Mandanten.</param>
    /// <returns>Liste aller Bundesländer/Sprachregionen.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<Region> GetRegions(Guid countryID) {
      try {
        // The empty list is returned as is when the country has no regions, so the caller gets an
        // empty collection, not null.
        List<Region> list = new List<Region>();
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Regions_GetByCountry")) {
            // CountryID limits the result to one country's regions; rows are added in the order
            // the procedure returns them.
            db.AddInParameter(command, "CountryID", DbType.Guid, countryID);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                Region region = getRegion(dataReader);
                list.Add(region);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Erzeugen eines Objektes vom Typ "Region" aus einem DataReader.
    /// </summary>
    /// <param name="dataReader">DataReader auf Current-Satz.</param>
    /// <returns>Region-Objekt.</returns>
    private static Region getRegion(IDataReader dataReader) {
      // Region is filled through its setters rather than a constructor; ID and CountryID are
      // unboxed to Guid and throw if either column is DBNull, while Name and ShortName turn DBNull
      // into empty strings.
      Region region = new Region();
      region.Guid = (Guid)dataReader["ID"];
      region.Name = dataReader["Name"].ToString();
      region.ShortName = dataReader["ShortName"].ToString();
      region.CountryId = (Guid)dataReader["CountryID"];
      return region;
    }


    /// <summary>
    /// Lädt Region per Guid.
    /// </summary>
    /// <param name="guid">Guid.</param>
    /// <returns>Entsprechendes Regionobjekt.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public Region GetRegion(Guid guid) {
      try {
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Regions_Get")) {
            db.AddInParameter(command, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              if (dataReader.Read()) {
                // As in GetCountry, only the first row is mapped, and a missing row leads to the
                // null below.
                return getRegion(dataReader);
              } else {
                return null;
              }
            }
          }
        } else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt Stadt/Ort per Guid.
    /// </summary>
    /// <param name="guid">Guid.</param>
    /// <returns>Entsprechendes Stadt/Ort-Objekt.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public City GetCity(Guid guid) {
      try {
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Cities_Get")) {
            db.AddInParameter(command, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              // Only the first row is mapped; when Read returns false, control leaves both using
              // blocks and reaches the null return below.
              if (dataReader.Read()) {
                return getCity(dataReader);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        // Reached only when a context exists and the query returned no row, because the else
        // branch throws.
        return null;
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt Städte/Orte zu einer Region.
    /// </summary>
    /// <param name="regionID">Guid der Region.</param>
    /// <returns>Liste aller Städte und Orte.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<City> GetCities(Guid regionID) {
      try {
        List<City> list = new List<City>();
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Cities_GetByRegion")) {
            // RegionID is passed as a Guid parameter; an empty result gives an empty read-only
            // collection.
            db.AddInParameter(command, "RegionID", DbType.Guid, regionID);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                City city = getCity(dataReader);
                // RegionId is overwritten with the requested regionID, so every city in the result
                // carries the id the caller passed, whatever the row's RegionID column held.
                city.RegionId = regionID;
                list.Add(city);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt Städte/Orte zu einer Postleitzahl.
    /// </summary>
    /// <param name="zip">Postleitzahl.</param>
    /// <returns>Liste aller Städte und Orte.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public City[] GetCitiesByZip(string zip) {
      try {
        List<City> list = new List<City>();
        
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Cities_GetByZip")) {
            // Zip is passed as a string, so leading zeros survive: "01067" reaches the procedure
            // as "01067", not 1067.
            db.AddInParameter(command, "Zip", DbType.String, zip);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                City city = getCity(dataReader);
                if (city != null)
                  list.Add(city);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        // Unlike the other collection readers, this one returns a plain array; when nothing
        // matches, the array has length zero.
        return list.ToArray();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Erzeugen eines Objektes vom Typ "City" aus einem DataReader.
    /// </summary>
    /// <param name="dataReader">DataReader auf Current-Satz.</param>
    /// <returns>City-Objekt.</returns>
    private static City getCity(IDataReader dataReader) {
      // ID and RegionID are required and unboxed to Guid; Name is read without a null check, so a
      // DBNull name becomes an empty string.
      City city = new City();
      city.Guid = (Guid)dataReader["ID"];
      city.Name = dataReader["Name"].ToString();
      city.RegionId = (Guid)dataReader["RegionID"];

      // Each optional column is checked with IsDBNull first because ToString on DBNull would set
      // an empty string; with the check, an absent value leaves the property at its default.
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("Community")))
        city.Community = dataReader["Community"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("County")))
        city.County = dataReader["County"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("District")))
        city.District = dataReader["District"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("DepartmentFederation")))
        city.DepartmentFederation = dataReader["DepartmentFederation"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("GovernmentRegion")))
        city.GovernmentRegion = dataReader["GovernmentRegion"].ToString();
      // Zip is trimmed on both sides, so a padded value such as "12345   " is stored as "12345".
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("Zip")))
        city.Zip = dataReader["Zip"].ToString().Trim();
     
      return city;
    }


    #region NetworkOperator

    /// <summary>
    /// Lädt die Liste aller in der Datenbank abgelegten Netzbetreiber.
    /// </summary>
    /// <returns>Liste aller Netzbetreiber.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<NetworkOperator> GetNetworkOperators() {
      try {
        // Same read-all pattern as GetCountries; the result is empty, not null, when the table has
        // no rows.
        List<NetworkOperator> list = new List<NetworkOperator>();
        if (AppContext != null) {
          initDatabase();
          // The GetAll procedure takes no parameters; GetNetworkOperators(Guid) builds its result
          // on this full list.
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_NetworkOperators_GetAll")) {
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                NetworkOperator networkOperator = getNetworkOperator(dataReader);
                list.Add(networkOperator);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt die Liste aller Netzbetreiber für ein Projekt aus der Datenbank.
    /// </summary>
    /// <param name="projectId">Id des Projektes</param>
    /// <returns>Liste aller Netzbetreiber.</returns>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<NetworkOperator> GetNetworkOperators(Guid projectId) {
      try {

        // All operators are loaded and then filtered in memory by ProjectId, and ToList
        // materializes the filtered sequence so AsReadOnly can wrap it. This overload has no
        // AppContext check of its own but inherits the one in the parameterless overload; a
        // failure there is logged by both catch blocks before it reaches the caller.
        return GetNetworkOperators().Where(x => x.ProjectId == projectId).ToList().AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }

    /// <summary>
    /// Lädt die Liste aller Netzbetreiber, deren Name mit der vorgegeben Buchstabenfolge beginnt.
    /// </summary>
    /// <param name="startLetters">Startbuchstabenfolge (Suchstring).</param>
    /// <returns>Liste aller Netzbetreiber.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<NetworkOperator> GetNetworkOperators(string startLetters) {
      try {
        // The list starts empty, so a search with no hits returns an empty collection.
        List<NetworkOperator> list = new List<NetworkOperator>();
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_NetworkOperators_GetByStartLetters")) {
            // The search string is passed unchanged as startLetters; the procedure decides what
            // counts as a match.
            db.AddInParameter(command, "startLetters", DbType.String, startLetters);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                NetworkOperator networkOperator = getNetworkOperator(dataReader);
                list.Add(networkOperator);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt alle Netzbetreiber, deren Kundennummer übereinstimmt.
    /// </summary>
    /// <param name="number">Kundennummer (Suchstring).</param>
    /// <returns>Liste aller Netzbetreiber.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<NetworkOperator> GetNetworkOperatorsByNumber(string number) {
      try {
        // An empty result gives an empty collection rather than null.
        List<NetworkOperator> list = new List<NetworkOperator>();
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_NetworkOperators_GetByNumber")) {
            // This uses the same GetByNumber procedure as GetNetworkOperator(string), but here
            // every returned row is kept, not just the first.
            db.AddInParameter(command, "Number", DbType.String, number);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                NetworkOperator networkOperator = getNetworkOperator(dataReader);
                list.Add(networkOperator);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Erzeugen eines Objektes vom Typ "NetworkOperator" aus einem DataReader.
    /// </summary>
    /// <param name="dataReader">DataReader auf Current-Satz.</param>
    /// <returns>NetworkOperator-Objekt.</returns>
    private static NetworkOperator getNetworkOperator(IDataReader dataReader) {
      // ID and Name go to the constructor; ProjectID is optional and assigned only when present,
      // so operators without a project keep the ProjectId the constructor left.
      NetworkOperator networkOperator = new NetworkOperator((Guid)dataReader["ID"], dataReader["Name"].ToString());

      if (!dataReader.IsDBNull(dataReader.GetOrdinal("ProjectID")))
        networkOperator.ProjectId = (Guid)dataReader["ProjectID"];
      // Number is read without a null check, so a DBNull number becomes an empty string.
      networkOperator.Number = dataReader["Number"].ToString();
      // Enum.Parse here is case-sensitive and accepts either a member name or a numeric string; a
      // name that is not an ObisGroupA member, or a DBNull (which ToString turns into an empty
      // string), throws ArgumentException and aborts the read.
      networkOperator.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString());
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("Url")))
        networkOperator.Url = dataReader["Url"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("InternationalLocationNumber")))
        networkOperator.InternationalLocationNumber = dataReader["InternationalLocationNumber"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("InternationalVE4LocationNumber")))
        networkOperator.InternationalVE4LocationNumber = dataReader["InternationalVE4LocationNumber"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("InternationalCodeMaintenanceNumber")))
        networkOperator.InternationalCodeMaintenanceNumber = dataReader["InternationalCodeMaintenanceNumber"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("CommunicationName")))
        networkOperator.CommunicationName = dataReader["CommunicationName"].ToString();
      // CommunicationType is parsed ignoring case, so "none" and "None" both give
      // CommunicationTypes.None; a DBNull column is never parsed and falls back to None
      // explicitly.
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("CommunicationType")))
      networkOperator.CommunicationType = (NetworkOperator.CommunicationTypes)Enum.Parse(typeof(NetworkOperator.CommunicationTypes), dataReader["CommunicationType"].ToString(), true);
      else
        networkOperator.CommunicationType = NetworkOperator.CommunicationTypes.None;
      // The four version columns are copied as strings only when present; otherwise those
      // properties keep their defaults.
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("AperakVersion")))
        networkOperator.AperakVersion = dataReader["AperakVersion"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("ContrlVersion")))
        networkOperator.ContrlVersion = dataReader["ContrlVersion"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("MsconsVersion")))
        networkOperator.MsconsVersion = dataReader["MsconsVersion"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("OrdersVersion")))
        networkOperator.OrdersVersion = dataReader["OrdersVersion"].ToString();
      // The two member-identification columns follow the same rule: they are copied only when not
      // DBNull.
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("InternationalMemberIdentification")))
        networkOperator.InternationalMemberIdentification = dataReader["InternationalMemberIdentification"].ToString();
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("InternationalVE4MemberIdentification")))
        networkOperator.InternationalVE4MemberIdentification = dataReader["InternationalVE4MemberIdentification"].ToString();

      return networkOperator;
    }


    /// <summary>
    /// Lädt einen Netzbetreiber aus der Datenbank.
    /// </summary>
    /// <param name="guid">Gesuchter Netzbetreiber.</param>
    /// <returns>Gesuchter Netzbetreiber oder null.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public NetworkOperator GetNetworkOperator(Guid guid) {
      try {
        // The context is checked before the cache lookup, so even an operator already cached is
        // not returned without an AppContext.
        if (AppContext == null) {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        // networkOperatorCache is kept on this manager across calls; a hit returns the stored
        // entry with no database query.
        if (networkOperatorCache.ContainsKey(guid))
          return networkOperatorCache[guid];

        initDatabase();
        using (DbCommand command = db.GetStoredProcCommand("project_Localization_NetworkOperators_Get")) {
          db.AddInParameter(command, "ID", DbType.Guid, guid);
          using (IDataReader dataReader = db.ExecuteReader(command)) {
            if (dataReader.Read()) {
              NetworkOperator networkOperator = getNetworkOperator(dataReader);
              // Only found operators are cached; a guid that returns no row is queried again on
              // every call.
              if (networkOperator != null)
                networkOperatorCache.Add(guid, networkOperator);
              return networkOperator;
            }
            else {
              return null;
            }
          }
        }
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt einen Netzbetreiber aus der Datenbank.
    /// </summary>
    /// <param name="number">Gesuchter Netzbetreiber.</param>
    /// <returns>Gesuchter Netzbetreiber oder null.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public NetworkOperator GetNetworkOperator(string number) {
      try {
        if (AppContext != null) {
          initDatabase();
          // This keeps just the first row of the GetByNumber result and, unlike the Guid overload,
          // does not cache it.
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_NetworkOperators_GetByNumber")) {
            db.AddInParameter(command, "Number", DbType.String, number);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              if (dataReader.Read()) {
                return getNetworkOperator(dataReader);
              }
            }
            // Reached when the procedure returns no row; the reader has already been disposed at
            // this point.
            return null;
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }

    #endregion NetworkOperator


    #region EnergySupplier

    /// <summary>
    /// Lädt die Liste aller in der Datenbank abgelegten Energielieferanten.
    /// </summary>
    /// <returns>Liste aller Energielieferanten.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<EnergySupplier> GetEnergySuppliers() {
      try {
        // The list starts empty, so a table with no suppliers gives an empty collection.
        List<EnergySupplier> list = new List<EnergySupplier>();
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_EnergySuppliers_GetAll")) {
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                EnergySupplier industrySector = getEnergySupplier(dataReader);
                list.Add(industrySector);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Erzeugen eines Objektes vom Typ "EnergySupplier" aus einem DataReader.
    /// </summary>
    /// <param name="dataReader">DataReader auf Current-Satz.</param>
    /// <returns>EnergySupplier-Objekt.</returns>
    private static EnergySupplier getEnergySupplier(IDataReader dataReader) {
      // ID and Name go to the constructor; Number is read without a null check, so a DBNull number
      // becomes an empty string.
      EnergySupplier energySupplier = new EnergySupplier((Guid)dataReader["ID"], (dataReader["Name"].ToString()));
      energySupplier.Number = dataReader["Number"].ToString();
      // ObisGroupA is parsed case-sensitively, as in getNetworkOperator; a value that does not
      // parse throws and aborts the whole list in GetEnergySuppliers.
      energySupplier.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString());
      // Url is optional and assigned only when the column is not DBNull.
      if (!dataReader.IsDBNull(dataReader.GetOrdinal("Url")))
        energySupplier.Url = dataReader["Url"].ToString();
      return energySupplier;
    }


    /// <summary>
    /// Lädt einen Energielieferanten per Guid.
    /// </summary>
    /// <param name="guid">Guid.</param>
    /// <returns>Entsprechender Energielieferant.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public EnergySupplier GetEnergySupplier(Guid guid) {
      try {
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_EnergySuppliers_Get")) {
            db.AddInParameter(command, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              if (dataReader.Read()) {
                return getEnergySupplier(dataReader);
              }
            }
            // Reached when no row matches the guid, so the caller receives null.
            return null;
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }

    #endregion EnergySupplier


    #region Holidays

    /// <summary>
    /// Lädt einen Feiertag per Guid aus der Datenbank.
    /// </summary>
    /// <param name="guid">Guid.</param>
    /// <returns>Entsprechender Feiertag.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public Holiday GetHoliday(Guid guid) {
      try {
        // holiday starts as null and is replaced only when a row is read, so an unknown guid
        // returns null.
        Holiday holiday = null;
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Holidays_Get")) {
            db.AddInParameter(command, "ID", DbType.Guid, guid);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              if (dataReader.Read()) {
                holiday = getHoliday(dataReader);
              }
            }
          }
        } else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return holiday;
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }


    /// <summary>
    /// Lädt die Liste aller Feiertage zu einem Mandanten (Country).
    /// </summary>
    /// <param name="countryID">Guid des Mandanten.</param>
    /// <returns>Liste aller Feiertage.</returns>
    /// <exception cref="SecurityException">Kein Benutzer angemeldet.</exception>
    /// <exception cref="Exception">Fehler bei der Verarbeitung der Datenbankabfrage.</exception>
    public ReadOnlyCollection<Holiday> GetHolidaysOfCountry(Guid countryID) {
      try {
        // The list is empty, not null, when the country has no holidays.
        List<Holiday> list = new List<Holiday>();
        if (AppContext != null) {
          initDatabase();
          using (DbCommand command = db.GetStoredProcCommand("project_Localization_Holidays_GetByCountry")) {
            // CountryID selects the holidays of one country; rows are mapped in the order the
            // procedure returns them.
            db.AddInParameter(command, "CountryID", DbType.Guid, countryID);
            using (IDataReader dataReader = db.ExecuteReader(command)) {
              while (dataReader.Read()) {
                Holiday holiday = getHoliday(dataReader);
                list.Add(holiday);
              }
            }
          }
        }
        else {
          throw new System.Security.SecurityException(Properties.Resources.NoUserAuthenticated);
        }
        return list.AsReadOnly();
      }
      catch (Exception exc) {
        Log.LogEntry(99, exc.ToString(), LogCategories.DataPortalError, System.Diagnostics.TraceEventType.Error);
        throw;
      }
    }

    #endregion Holidays

    #endregion Methods



  }
}
