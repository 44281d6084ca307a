/*
 * Reads and writes localization and address data through stored procedures on the shared db
 * object. It covers holidays by region, by city or in total; addresses with their nested country,
 * region and city; updates for countries, regions, cities, energy suppliers, network operators and
 * holidays; and holiday deletions. Every public method requires a non-null AppContext, throwing
 * SecurityException otherwise, and calls initDatabase before using db. The private readers
 * getHoliday and getAddress each turn the current reader row into an object. Update and delete
 * methods return true on success and signal failure only by exception; the holiday methods and
 * GetAddresses log before rethrowing, while GetAddress and the update methods rethrow without
 * logging.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System;
using System.Diagnostics;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Mediums = Obveza.Utility.Obis.ObisGroupA;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class SymbolLibManager : ManagerBase
    {
        #region Holidays

        #region helper

        /// <summary>
        /// Maps the reader's current row to a Holiday, so the caller must already have called Read.
        /// ID and Date are cast directly, so a DB null in either column throws
        /// InvalidCastException. A DB null Name becomes an empty string, because DBNull.ToString
        /// returns string.Empty.
        /// </summary>
        private static Holiday getHoliday(IDataReader dataReader)
        {
            Holiday holiday = new Holiday();
            holiday.Guid = (Guid)dataReader["ID"];
            holiday.Name = dataReader["Name"].ToString();
            holiday.Date = (DateTime)dataReader["Date"];

            return holiday;
        }

        #endregion

        #region query

        /// <summary>
        /// Returns the holidays the region procedure yields for regionID, in reader order, as a
        /// read-only wrapper over a fresh list. An ID that matches nothing gives an empty
        /// collection, not null. A missing AppContext raises SecurityException inside the try, so
        /// the catch below logs it and rethrows it like any database error.
        /// </summary>
        public ReadOnlyCollection<Holiday> GetHolidaysOfRegion(Guid regionID)
        {
            try
            {
                List<Holiday> holidays = new List<Holiday>();
                if (AppContext != null)
                {
                    // initDatabase must run before db is used; here it is reached only after the
                    // context check has passed.
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Holidays_GetByRegion"))
                    {
                        db.AddInParameter(cmd, "RegionID", DbType.Guid, regionID);
                        using (IDataReader dataReader = db.ExecuteReader(cmd))
                        {
                            // Each Read advances one row and getHoliday maps that row. The using
                            // blocks dispose the reader and the command even when mapping throws,
                            // for example on a DB null ID.
                            while (dataReader.Read())
                            {
                                Holiday holiday = getHoliday(dataReader);
                                holidays.Add(holiday);
                            }
                        }
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                return holidays.AsReadOnly();
            }
            catch (Exception ex)
            {
                // Logs the full exception text, including its stack trace, then rethrows with
                // throw; so the caller keeps the original trace.
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Follows the same flow as GetHolidaysOfRegion, but adds no parameter, so the result is
        /// whatever the get-all procedure returns, with no region or city filter.
        /// </summary>
        public ReadOnlyCollection<Holiday> GetHolidays()
        {
            try
            {
                List<Holiday> holidays = new List<Holiday>();
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Holidays_GetAll"))
                    {
                        using (IDataReader dataReader = db.ExecuteReader(cmd))
                        {
                            while (dataReader.Read())
                            {
                                Holiday holiday = getHoliday(dataReader);
                                holidays.Add(holiday);
                            }
                        }

                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                // An unauthenticated caller never reaches this line; the catch logs and rethrows
                // the SecurityException from the else branch.
                return holidays.AsReadOnly();
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Mirrors GetHolidaysOfRegion with a CityID parameter. All three holiday queries share
        /// getHoliday, so a change to the row-to-Holiday mapping belongs there and affects every
        /// one of them.
        /// </summary>
        public ReadOnlyCollection<Holiday> GetHolidaysOfCity(Guid cityID)
        {
            try
            {
                List<Holiday> holidays = new List<Holiday>();
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Holidays_GetByCity"))
                    {
                        db.AddInParameter(cmd, "CityID", DbType.Guid, cityID);
                        using (IDataReader dataReader = db.ExecuteReader(cmd))
                        {
                            while (dataReader.Read())
                            {
                                Holiday holiday = getHoliday(dataReader);
                                holidays.Add(holiday);
                            }
                        }
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                return holidays.AsReadOnly();
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        #endregion

        #endregion

        #region Addresses

        /// <summary>
        /// Loads every address from the get-all procedure and filters by projectID in memory, so
        /// the database returns all rows regardless of project.
        /// </summary>
        public ReadOnlyCollection<Address> GetAddresses(Guid projectID)
        {
            try
            {
                // Unlike the other methods in this class, initDatabase runs before the AppContext
                // check, so it is called even when the method then throws SecurityException.
                initDatabase();
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                using (DbCommand cmd = db.GetStoredProcCommand("project_Addresses_GetAll"))
                {
                    List<Address> addresses = new List<Address>();
                    // The reader is fully drained and disposed before filtering, so the Where
                    // below works on the complete in-memory list.
                    using (IDataReader dataReader = db.ExecuteReader(cmd))
                    {
                        while (dataReader.Read())
                        {
                            Address address = getAddress(dataReader);
                            addresses.Add(address);
                        }
                    }
                    // getAddress assigns no ProjectId to rows whose ProjectID column was DB null,
                    // so those rows match only when projectID equals the value the Address
                    // constructor left. ToList is needed because AsReadOnly is a List method. If
                    // no address matches, the result is an empty collection.
                    return addresses.Where(x => x.ProjectId == projectID).ToList().AsReadOnly();
                }
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Returns the address with the given ID, or null when the procedure yields no row. Only
        /// the first row is read; any further rows are ignored.
        /// </summary>
        public Definitions.Common.Address GetAddress(Guid guid)
        {
            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Addresses_Get"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);

                    Definitions.Common.Address address = null;
                    // The address is built from the row while the reader is still open, and the
                    // reader is disposed before the return.
                    using (IDataReader dataReader = db.ExecuteReader(cmd))
                    {
                        if (dataReader.Read())
                        {
                            address = getAddress(dataReader);
                        }
                    }
                    return address;
                }
            }
            catch (Exception ex)
            {
                // Rethrows without logging, unlike the holiday methods, so callers see the
                // exception unchanged but nothing is written to the log here.
                throw;
            }
        }

        /// <summary>
        /// Builds the whole object chain from one joined row: a Country, then a Region that
        /// references it, then a City that references the region, then the Address that references
        /// the city. Every read is on the current row, so the caller must have called Read. The ID
        /// columns are cast to Guid directly and throw on DB null; string columns turn DB null into
        /// an empty string.
        /// </summary>
        private static Definitions.Common.Address getAddress(IDataReader dataReader)
        {
            Country country = new Country((Guid)dataReader["CountryID"], dataReader["CountryName"].ToString(), dataReader["CountryShortName"].ToString());
            // Set after construction because the Country constructor takes only the ID, name and
            // short name.
            country.RegExMeteringPointID = dataReader["RegExMeteringPointID"].ToString();
            Region region = new Region((Guid)dataReader["RegionID"], dataReader["RegionName"].ToString(),dataReader["RegionShortName"].ToString(), country);

            City city = new City((Guid)dataReader["CityID"],
                                 dataReader["CityName"].ToString(), region);
            // District is not read here, although UpdateCity writes it, so the city keeps whatever
            // District its constructor sets.
            city.Community = dataReader["Community"].ToString();
            city.County = dataReader["County"].ToString();
            city.DepartmentFederation = dataReader["DepartmentFederation"].ToString();
            city.GovernmentRegion = dataReader["GovernmentRegion"].ToString();
            city.Zip = dataReader["Zip"].ToString();

            Definitions.Common.Address address = new Definitions.Common.Address((Guid)dataReader["ID"],
                                                                                 dataReader["Street"].ToString(), city);
            // ProjectID is the only column guarded with IsDBNull. Casting DBNull to Guid would
            // throw, so a null column leaves ProjectId as the constructor set it.
            if (!dataReader.IsDBNull(dataReader.GetOrdinal("ProjectID")))
            {
                address.ProjectId = (Guid)dataReader["ProjectID"];
            }
            return address;
        }

        #region update

        /// <summary>
        /// Writes the ID, city, street, the current user as ChangedBy, and the project link. The
        /// null-argument check sits outside the try, so an ArgumentNullException reaches the caller
        /// directly.
        /// </summary>
        public bool UpdateAddress(Address address)
        {
            if (address == null)
                throw new ArgumentNullException("address");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                // A call rejected by the checks above never reaches initDatabase.
                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Addresses_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, address.Guid);
                    db.AddInParameter(cmd, "CityID", DbType.Guid, address.CityId);
                    db.AddInParameter(cmd, "Street", DbType.String, address.Street);
                    // AppContext is known to be non-null here because of the check above.
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    // When ProjectId equals Guid.Empty, null is passed instead of that Guid; any
                    // other value is passed as it is.
                    if (address.ProjectId == Guid.Empty)
                    {
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, address.ProjectId);
                    }
                    db.ExecuteNonQuery(cmd);
                }
                // Returns true whenever ExecuteNonQuery completes. The affected-row count is not
                // examined, so an ID that matches no row still yields true.
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #endregion

        #region Countries

        /// <summary>
        /// Writes the country's names, image, metering-point pattern and one period length per
        /// medium, and stamps ChangedBy with the current user.
        /// </summary>
        public bool UpdateCountry(Country country)
        {
            if (country == null)
                throw new ArgumentNullException("country");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Countries_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, country.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, country.Name);
                    db.AddInParameter(cmd, "ShortName", DbType.String, country.ShortName);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    // If reading ImageData or adding its parameter throws, the catch adds the
                    // Image parameter with null, so the update still runs without an image instead
                    // of failing.
                    try
                    {
                        db.AddInParameter(cmd, "Image", DbType.Binary, country.ImageData);
                    }
                    catch (Exception ex)
                    {
                        db.AddInParameter(cmd, "Image", DbType.Binary, null);
                    }
                    // Eleven period lengths are passed, one for each medium value of the Mediums
                    // alias for ObisGroupA, and each is typed as Byte. The indexer is evaluated
                    // once per medium, so anything it throws for a missing medium propagates and
                    // no update runs.
                    db.AddInParameter(cmd, "PeriodLengthAbstract", DbType.Byte, country.PeriodLengths[Mediums.AbstractObject]);
                    db.AddInParameter(cmd, "PeriodLengthColdWater", DbType.Byte, country.PeriodLengths[Mediums.ColdWater]);
                    db.AddInParameter(cmd, "PeriodLengthCooling", DbType.Byte, country.PeriodLengths[Mediums.Cooling]);
                    db.AddInParameter(cmd, "PeriodLengthElectricity", DbType.Byte, country.PeriodLengths[Mediums.Electricity]);
                    db.AddInParameter(cmd, "PeriodLengthGas", DbType.Byte, country.PeriodLengths[Mediums.Gas]);
                    db.AddInParameter(cmd, "PeriodLengthHeat", DbType.Byte, country.PeriodLengths[Mediums.Heat]);
                    db.AddInParameter(cmd, "PeriodLengthHeatCost", DbType.Byte, country.PeriodLengths[Mediums.HeatCost]);
                    db.AddInParameter(cmd, "PeriodLengthHotWater", DbType.Byte, country.PeriodLengths[Mediums.HotWater]);
                    db.AddInParameter(cmd, "PeriodLengthOil", DbType.Byte, country.PeriodLengths[Mediums.Oil]);
                    db.AddInParameter(cmd, "PeriodLengthAirPressure", DbType.Byte, country.PeriodLengths[Mediums.AirPressure]);
                    db.AddInParameter(cmd, "PeriodLengthNitrogen", DbType.Byte, country.PeriodLengths[Mediums.Nitrogen]);
                    // The pattern is written back as it is; getAddress reads the same column into
                    // Country.RegExMeteringPointID.
                    db.AddInParameter(cmd, "RegExMeteringPointID", DbType.String, country.RegExMeteringPointID);
                    db.ExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Regions

        /// <summary>
        /// Writes the region's country link, names and ChangedBy. region.CountryId determines which
        /// country the region belongs to after the update.
        /// </summary>
        public bool UpdateRegion(Region region)
        {
            if (region == null)
                throw new ArgumentNullException("region");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Regions_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, region.Guid);
                    db.AddInParameter(cmd, "CountryID", DbType.Guid, region.CountryId);
                    db.AddInParameter(cmd, "Name", DbType.String, region.Name);
                    db.AddInParameter(cmd, "ShortName", DbType.String, region.ShortName);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    // As in the other updates, the affected-row count is discarded, so true does
                    // not confirm that a region with this ID existed.
                    db.ExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Cities

        /// <summary>
        /// Writes the region link, the name, every administrative field including District, the Zip
        /// and ChangedBy. Each string is passed as it stands, so null and empty values reach the
        /// procedure unchanged; UpdateNetworkOperator, by contrast, turns empty strings into null.
        /// </summary>
        public bool UpdateCity(City city)
        {
            if (city == null)
                throw new ArgumentNullException("city");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Cities_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, city.Guid);
                    db.AddInParameter(cmd, "RegionID", DbType.Guid, city.RegionId);
                    db.AddInParameter(cmd, "Name", DbType.String, city.Name);
                    db.AddInParameter(cmd, "Community", DbType.String, city.Community);
                    db.AddInParameter(cmd, "County", DbType.String, city.County);
                    db.AddInParameter(cmd, "DepartmentFederation", DbType.String, city.DepartmentFederation);
                    db.AddInParameter(cmd, "District", DbType.String, city.District);
                    db.AddInParameter(cmd, "GovernmentRegion", DbType.String, city.GovernmentRegion);
                    db.AddInParameter(cmd, "Zip", DbType.String, city.Zip);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    db.ExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Energy Suppliers 

        /// <summary>
        /// Writes the name, number, ObisGroupA typed as Byte, the URL and ChangedBy. Strings pass
        /// through unchanged, with no empty-to-null substitution.
        /// </summary>
        public bool UpdateEnergySupplier(EnergySupplier energySupplier)
        {
            if (energySupplier == null)
                throw new ArgumentNullException("energySupplier");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_EnergySuppliers_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, energySupplier.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, energySupplier.Name);
                    db.AddInParameter(cmd, "Number", DbType.String, energySupplier.Number);
                    db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, energySupplier.ObisGroupA);
                    db.AddInParameter(cmd, "Url", DbType.String, energySupplier.Url);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    db.ExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Network Operators

        /// <summary>
        /// Writes a network operator, including its optional identification numbers, communication
        /// settings and message versions, then refreshes the operator cache. Most optional strings
        /// follow one rule: null or empty is sent as null, and anything else is sent as it is.
        /// </summary>
        public bool UpdateNetworkOperator(Definitions.Common.NetworkOperator networkOperator)
        {
            if (networkOperator == null)
                throw new ArgumentNullException("networkOperator");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_NetworkOperators_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, networkOperator.Guid);
                    // Handles an empty ProjectId the same way as UpdateAddress: Guid.Empty becomes
                    // null.
                    if (networkOperator.ProjectId == Guid.Empty)
                    {
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "ProjectID", DbType.Guid, networkOperator.ProjectId);
                    }
                    db.AddInParameter(cmd, "Name", DbType.String, networkOperator.Name);
                    db.AddInParameter(cmd, "Number", DbType.String, networkOperator.Number);
                    db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, networkOperator.ObisGroupA);
                    db.AddInParameter(cmd, "Url", DbType.String, networkOperator.Url);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);

                    // For example, an InternationalLocationNumber of "" is sent as null, while
                    // "123" is passed unchanged; the same check repeats for each optional string
                    // below.
                    if (string.IsNullOrEmpty(networkOperator.InternationalLocationNumber))
                    {
                        db.AddInParameter(cmd, "InternationalLocationNumber", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "InternationalLocationNumber", DbType.String, networkOperator.InternationalLocationNumber);
                    }

                    if (string.IsNullOrEmpty(networkOperator.InternationalVE4LocationNumber))
                    {
                        db.AddInParameter(cmd, "InternationalVE4LocationNumber", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "InternationalVE4LocationNumber", DbType.String, networkOperator.InternationalVE4LocationNumber);
                    }

                    if (string.IsNullOrEmpty(networkOperator.InternationalCodeMaintenanceNumber))
                    {
                        db.AddInParameter(cmd, "InternationalCodeMaintenanceNumber", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "InternationalCodeMaintenanceNumber", DbType.String, networkOperator.InternationalCodeMaintenanceNumber);
                    }


                    if (string.IsNullOrEmpty(networkOperator.CommunicationName))
                    {
                        db.AddInParameter(cmd, "CommunicationName", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "CommunicationName", DbType.String, networkOperator.CommunicationName);
                    }

                    // Like Name, Number and Url, CommunicationType skips the empty check, so an
                    // empty value reaches the procedure as an empty string rather than null.
                    db.AddInParameter(cmd, "CommunicationType", DbType.String, networkOperator.CommunicationType);

                    if (string.IsNullOrEmpty(networkOperator.AperakVersion))
                    {
                        db.AddInParameter(cmd, "AperakVersion", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "AperakVersion", DbType.String, networkOperator.AperakVersion);
                    }

                    if (string.IsNullOrEmpty(networkOperator.ContrlVersion))
                    {
                        db.AddInParameter(cmd, "ContrlVersion", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "ContrlVersion", DbType.String, networkOperator.ContrlVersion);
                    }

                    if (string.IsNullOrEmpty(networkOperator.MsconsVersion))
                    {
                        db.AddInParameter(cmd, "MsconsVersion", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "MsconsVersion", DbType.String, networkOperator.MsconsVersion);
                    }


                    if (string.IsNullOrEmpty(networkOperator.OrdersVersion))
                    {
                        db.AddInParameter(cmd, "OrdersVersion", DbType.String, null);
                    }
                    else
                    {
                        db.AddInParameter(cmd, "OrdersVersion", DbType.String, networkOperator.OrdersVersion);
                    }

                    // Unlike the other optional strings, an empty member identification is
                    // replaced by the literal "14" rather than null. The same default applies to
                    // InternationalVE4MemberIdentification below.
                    if (string.IsNullOrEmpty(networkOperator.InternationalMemberIdentification))
                    {
                        db.AddInParameter(cmd, "InternationalMemberIdentification", DbType.String, "14");
                    }
                    else
                    {
                        db.AddInParameter(cmd, "InternationalMemberIdentification", DbType.String, networkOperator.InternationalMemberIdentification);
                    }

                    if (string.IsNullOrEmpty(networkOperator.InternationalVE4MemberIdentification))
                    {
                        db.AddInParameter(cmd, "InternationalVE4MemberIdentification", DbType.String, "14");
                    }
                    else
                    {
                        db.AddInParameter(cmd, "InternationalVE4MemberIdentification", DbType.String, networkOperator.InternationalVE4MemberIdentification);
                    }

                    // The cache refresh comes after the write. If ExecuteNonQuery throws, control
                    // goes straight to the catch and updateNetworkOperatorCache is not called.
                    db.ExecuteNonQuery(cmd);
                    updateNetworkOperatorCache(networkOperator.Guid);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Holidays

        /// <summary>
        /// Writes the name, date and ChangedBy for a holiday ID. No region or city is passed, so
        /// the links handled by the delete methods below are not part of this update.
        /// </summary>
        public bool UpdateHoliday(Holiday holiday)
        {
            if (holiday == null)
                throw new ArgumentNullException("holiday");

            try
            {
                if (AppContext == null)
                {
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
                }

                initDatabase();
                using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Holidays_Update"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, holiday.Guid);
                    db.AddInParameter(cmd, "Name", DbType.String, holiday.Name);
                    // Date is passed as DbType.DateTime, including any time part; getHoliday reads
                    // it back with a direct DateTime cast.
                    db.AddInParameter(cmd, "Date", DbType.DateTime, holiday.Date);
                    db.AddInParameter(cmd, "ChangedBy", DbType.String, AppContext.UserName);
                    db.ExecuteNonQuery(cmd);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region "delete methods"

        /// <summary>
        /// Deletes the holiday with the given ID and returns true once the call completes. Unlike
        /// the update methods, failures here are logged before being rethrown.
        /// </summary>
        public bool DeleteHoliday(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_Holidays_Delete"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                        // The row count from ExecuteNonQuery is ignored, so deleting an ID that
                        // does not exist still returns true.
                        db.ExecuteNonQuery(cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes a city holiday entry identified by a single ID passed as the ID parameter; the
        /// overload below identifies the entry by city and holiday instead.
        /// </summary>
        public bool DeleteHolidayOfCity(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_HolidaysOfCities_Delete"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Identifies the entry by the pair of city and holiday IDs, for callers that know both IDs
        /// but not the entry's own ID.
        /// </summary>
        public bool DeleteHolidayOfCity(Guid cityGuid, Guid holidayGuid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_HolidaysOfCities_DeleteByHolidayIDAndCityID"))
                    {
                        db.AddInParameter(cmd, "CityID", DbType.Guid, cityGuid);
                        db.AddInParameter(cmd, "HolidayID", DbType.Guid, holidayGuid);
                        db.ExecuteNonQuery(cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Region counterpart of DeleteHolidayOfCity(Guid): one ID, passed as ID to the region
        /// procedure, with the same logging and rethrow.
        /// </summary>
        public bool DeleteHolidayOfRegion(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_HolidaysOfRegions_Delete"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Region counterpart of the two-key city overload, with RegionID and HolidayID together
        /// selecting the entry to delete.
        /// </summary>
        public bool DeleteHolidayOfRegion(Guid regionGuid, Guid holidayGuid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_HolidaysOfRegions_DeleteByHolidayIDAndRegionID"))
                    {
                        db.AddInParameter(cmd, "RegionID", DbType.Guid, regionGuid);
                        db.AddInParameter(cmd, "HolidayID", DbType.Guid, holidayGuid);
                        db.ExecuteNonQuery(cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Deletes a country holiday entry by the single ID passed as ID; failures are logged and
        /// rethrown as in the other delete methods.
        /// </summary>
        public bool DeleteHolidayOfCountry(Guid guid)
        {
            try
            {
                if (AppContext != null)
                {
                    initDatabase();
                    using (DbCommand cmd = db.GetStoredProcCommand("project_Localization_HolidaysOfCountries_Delete"))
                    {
                        db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(cmd);
                        return true;
                    }
                }
                else
                    throw new System.Security.SecurityException(VisualEnergy4.Application.SqlLibrary.Properties.Resources.NoUserAuthenticated);
            }
            catch (Exception ex)
            {
                VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.VE3Application, TraceEventType.Error);
                throw;
            }
        }

        #endregion
    }
}
