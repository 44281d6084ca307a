/*
 * Reads and writes symbol-library and localization data through stored procedures, using the
 * shared db object that initDatabase prepares before each command. Nearly every public method
 * first requires a non-null AppContext and otherwise throws a SecurityException; UpdateTemplate
 * has no such check and reads AppContext.UserName directly. Write methods bind Guid, string or
 * byte parameters, run ExecuteNonQuery and return true once it returns, ignoring the affected-row
 * count. Read methods walk an IDataReader and map each row through the static readTemplate or
 * readCurrency mappers. Some methods log failures to the application log before rethrowing; the
 * rest rethrow without logging.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;

using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.Utility.Obis;
using System.Security;
using Obveza.VisualEnergy4.Definitions.Base;


namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class SymbolLibManager : ManagerBase
    {
        /// <summary>
        /// Unlinks one holiday from one country by passing both IDs to the stored procedure.
        /// Neither Guid is checked against Guid.Empty. The result is true whenever the command runs
        /// without throwing, even if no row matched. Any failure, including the authentication
        /// failure below, is logged and then rethrown.
        /// </summary>
        public bool DeleteHolidayOfCountry(Guid countryGuid, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    // initDatabase runs before db is touched, so db is ready for
                    // GetStoredProcCommand; every method here follows this order.
                    initDatabase();

                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_HolidaysOfCountries_DeleteByHolidayIDAndCountryID"))
                    {
                        db.AddInParameter(deleteCommand, "CountryID", DbType.Guid, countryGuid);
                        db.AddInParameter(deleteCommand, "HolidayID", DbType.Guid, holidayGuid);

                        // The affected-row count is discarded, so a pair of IDs that matches
                        // nothing still leads to a true result.
                        db.ExecuteNonQuery(deleteCommand);

                        return true;
                    }
                }
                else
                {
                    // This throw sits inside the try, so the catch below logs the missing-user
                    // case as an application error too.
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text, stack included, under the GenericApplicationError
                // event id with the ApplicationLayer category and Error severity; `throw;` then
                // rethrows the same exception.
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Reparents a region through the generic move procedure and then updates the caller's
        /// object to match. A null region fails before the try with ArgumentNullException. Failures
        /// are rethrown without being logged.
        /// </summary>
        public bool MoveRegion(Region region, Guid newParent)
        {
            if (region == null)
                throw new ArgumentNullException("region");

            try
            {
                if (this.AppContext == null)
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                initDatabase();

                using (DbCommand updateCommand = db.GetStoredProcCommand("symbollib_General_Move"))
                {
                    db.AddInParameter(updateCommand, "ID", DbType.Guid, region.Guid);
                    // The object type is sent as the enum member's name text, not its numeric
                    // value, so the procedure receives the same spelling that ObjectType.ToString
                    // produces.
                    db.AddInParameter(updateCommand, "objectType", DbType.String, region.ObjectType.ToString());
                    db.AddInParameter(updateCommand, "NewParent", DbType.Guid, newParent);

                    db.ExecuteNonQuery(updateCommand);

                    // The in-memory parent changes only after ExecuteNonQuery returns without
                    // throwing; if the procedure fails, region keeps its old CountryId.
                    region.CountryId = newParent;

                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes one address row through the generic delete procedure, which is keyed by object
        /// type and ID. Failures, including the empty-Guid check, are logged and rethrown.
        /// </summary>
        public bool DeleteAddress(Guid guid)
        {
            try
            {
                // An empty Guid is rejected as ArgumentNullException before the authentication
                // check. Because it is thrown inside the try, it is also logged.
                if (guid.Equals(Guid.Empty))
                    throw new ArgumentNullException("guid");

                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_General_Delete"))
                    {
                        // The ObjectType value is passed without ToString, unlike MoveRegion, and
                        // is declared as DbType.String.
                        db.AddInParameter(deleteCommand, "objectType", DbType.String, ObjectType.Address);
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }
        /// <summary>
        /// Deletes one contact through the same generic delete procedure as DeleteAddress. Only the
        /// object type differs, and the same empty-Guid rejection and logging apply.
        /// </summary>
        public bool DeleteContact(Guid guid)
        {
            try
            {
                // Guid.Empty is refused with ArgumentNullException and logged by the catch below.
                if (guid.Equals(Guid.Empty))
                    throw new ArgumentNullException("guid");

                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_General_Delete"))
                    {
                        // Selects the contact branch of the generic delete procedure; the enum
                        // value is passed without ToString.
                        db.AddInParameter(deleteCommand, "objectType", DbType.String, ObjectType.Contact);
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw;
            }
        }

        /// <summary>
        /// Deletes a country by ID through its own procedure. There is no Guid.Empty check and no
        /// logging, so any database error reaches the caller unlogged.
        /// </summary>
        public bool DeleteCountry(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_Countries_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes a region by ID. It follows DeleteCountry exactly: no empty-Guid check, no
        /// logging, and true after the command runs.
        /// </summary>
        public bool DeleteRegion(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_Regions_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes a city by ID, with the same pattern and error behavior as DeleteCountry and
        /// DeleteRegion.
        /// </summary>
        public bool DeleteCity(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_Cities_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes a network operator by ID and then refreshes the network-operator cache for that
        /// ID, so cached lookups stop returning the removed operator.
        /// </summary>
        public bool DeleteNetworkOperator(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_NetworkOperators_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        // The cache update runs only after the delete has returned without
                        // throwing, so a failed delete leaves the cache untouched.
                        updateNetworkOperatorCache(guid);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes an energy supplier by ID. It has no cache step, unlike DeleteNetworkOperator,
        /// and errors are rethrown without logging.
        /// </summary>
        public bool DeleteEnergySupplier(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_EnergySuppliers_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes a tariff by ID, following the same unlogged pattern as the other localization
        /// deletes.
        /// </summary>
        public bool DeleteTariff(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();
                    using (DbCommand deleteCommand = db.GetStoredProcCommand("project_Localization_Tariffs_Delete"))
                    {
                        db.AddInParameter(deleteCommand, "ID", DbType.Guid, guid);
                        db.ExecuteNonQuery(deleteCommand);
                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Unlinks a holiday from a country through the countries-specific procedure, which differs
        /// from the one DeleteHolidayOfCountry calls. The country reference is not null-checked, so
        /// a null country surfaces as a NullReferenceException from country.Guid.
        /// </summary>
        public bool RemoveHoliday(Definitions.Common.Country country, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand removeHolidayCommand = db.GetStoredProcCommand("project_Localization_Countries_RemoveHoliday"))
                    {
                        // Only the country's Guid is sent; no other Country property reaches the
                        // database.
                        db.AddInParameter(removeHolidayCommand, "CountryID", DbType.Guid, country.Guid);
                        db.AddInParameter(removeHolidayCommand, "HolidayID", DbType.Guid, holidayGuid);

                        db.ExecuteNonQuery(removeHolidayCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Links a holiday to a country; it is the inverse of RemoveHoliday(Country) and binds the
        /// same CountryID/HolidayID pair. There is no duplicate check here, so repeating a link
        /// depends on the procedure.
        /// </summary>
        public bool AddHoliday(Definitions.Common.Country country, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand addHolidayCommand = db.GetStoredProcCommand("project_Localization_Countries_AddHoliday"))
                    {
                        db.AddInParameter(addHolidayCommand, "CountryID", DbType.Guid, country.Guid);
                        db.AddInParameter(addHolidayCommand, "HolidayID", DbType.Guid, holidayGuid);

                        db.ExecuteNonQuery(addHolidayCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Region overload of RemoveHoliday. It binds RegionID instead of CountryID and calls the
        /// regions procedure; otherwise it behaves like the country version.
        /// </summary>
        public bool RemoveHoliday(Definitions.Common.Region region, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand removeHolidayCommand = db.GetStoredProcCommand("project_Localization_Regions_RemoveHoliday"))
                    {
                        db.AddInParameter(removeHolidayCommand, "RegionID", DbType.Guid, region.Guid);
                        db.AddInParameter(removeHolidayCommand, "HolidayID", DbType.Guid, holidayGuid);

                        db.ExecuteNonQuery(removeHolidayCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Region overload of AddHoliday, pairing with RemoveHoliday(Region) on the same
        /// RegionID/HolidayID parameters.
        /// </summary>
        public bool AddHoliday(Definitions.Common.Region region, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand addHolidayCommand = db.GetStoredProcCommand("project_Localization_Regions_AddHoliday"))
                    {
                        db.AddInParameter(addHolidayCommand, "RegionID", DbType.Guid, region.Guid);
                        db.AddInParameter(addHolidayCommand, "HolidayID", DbType.Guid, holidayGuid);

                        db.ExecuteNonQuery(addHolidayCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// City overload of RemoveHoliday, binding CityID. A null city raises
        /// NullReferenceException when its Guid is read.
        /// </summary>
        public bool RemoveHoliday(City city, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand removeHolidayCommand = db.GetStoredProcCommand("project_Localization_Cities_RemoveHoliday"))
                    {
                        db.AddInParameter(removeHolidayCommand, "CityID", DbType.Guid, city.Guid);
                        db.AddInParameter(removeHolidayCommand, "HolidayID", DbType.Guid, holidayGuid);

                        db.ExecuteNonQuery(removeHolidayCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// City overload of AddHoliday. The Country, Region and City overloads differ only in
        /// procedure name and ID parameter name.
        /// </summary>
        public bool AddHoliday(City city, Guid holidayGuid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand addHolidayCommand = db.GetStoredProcCommand("project_Localization_Cities_AddHoliday"))
                    {
                        db.AddInParameter(addHolidayCommand, "CityID", DbType.Guid, city.Guid);
                        db.AddInParameter(addHolidayCommand, "HolidayID", DbType.Guid, holidayGuid);

                        db.ExecuteNonQuery(addHolidayCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one template by ID and maps it through readTemplate. It returns null when the
        /// procedure yields no row. Errors are logged and rethrown.
        /// </summary>
        public Template GetTemplate(Guid guid)
        {
            try
            {
                Template template = null;

                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getTemplateCommand = db.GetStoredProcCommand("symbollib_Templates_Get"))
                    {
                        db.AddInParameter(getTemplateCommand, "ID", DbType.Guid, guid);

                        using (IDataReader reader = db.ExecuteReader(getTemplateCommand))
                        {
                            // Only the first row is mapped; any further rows the procedure returns
                            // are ignored.
                            if (reader.Read())
                                try
                                {
                                    template = readTemplate(reader);
                                }
                                catch
                                {
                                    throw;
                                }
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                // Still null here when the reader had no row, so callers must handle a missing
                // template.
                return template;
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }

        /// <summary>
        /// Runs a command the caller has already built and bound, and collects every row as a
        /// Template. It neither checks AppContext nor calls initDatabase, so the caller must do
        /// both first. A mapping failure on any row aborts the whole read; it is wrapped in an
        /// Exception with a fixed German message, then logged and rethrown.
        /// </summary>
        private TemplateCollection readTemplates(DbCommand selectCommand)
        {
            try
            {
                TemplateCollection templates = new TemplateCollection();

                // The reader is disposed when the using block ends, including when a row fails and
                // the exception propagates.
                using (IDataReader reader = db.ExecuteReader(selectCommand))
                {
                    while (reader.Read())
                    {
                        try
                        {
                            Template template = readTemplate(reader);
                            templates.Add(template);
                        }
                        catch (Exception ex)
                        {
                            // The original mapping error is kept as InnerException, so the logged
                            // text includes both the wrapper message and the underlying cause.
                            throw new Exception("Fehler beim Lesen von Templateen: " +
                                "TemplateLibManager.GetTemplates(Database db, DbCommand selectCommand)", ex);
                        }
                    }
                }

                return templates;
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }

        /// <summary>
        /// Maps the current reader row to a new Template. The caller must already have advanced the
        /// reader with Read. Casting ID to Guid needs a non-NULL uniqueidentifier column; a NULL
        /// there throws InvalidCastException.
        /// </summary>
        private static Template readTemplate(IDataReader dataReader)
        {
            Template template = new Template();

            template.Guid = (Guid)dataReader["ID"];
            template.Name = dataReader["Name"].ToString();
            // The ObisGroupA column is turned to text and parsed with Enum.Parse, which accepts
            // either a member name or a numeric string; text matching neither throws
            // ArgumentException.
            template.ObisGroupA = (ObisGroupA)Enum.Parse(typeof(ObisGroupA), dataReader["ObisGroupA"].ToString());

            // The IsDBNull check must come first, because casting DBNull to Guid would throw. A
            // NULL parent becomes Guid.Empty, which UpdateTemplate turns back into null on write.
            if (dataReader.IsDBNull(dataReader.GetOrdinal("Parent")))
                template.Parent = Guid.Empty;
            else
                template.Parent = (Guid)dataReader["Parent"];

            // ObjectType is parsed from its stored text; GetTemplates(ObisGroupA, ObjectType) and
            // UpdateTemplate write the enum's name string, which parses back to the same member.
            template.TemplateObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), dataReader["ObjectType"].ToString());
            // A NULL Xml column becomes an empty string through DBNull's ToString, so a template
            // never carries a null Xml from here.
            template.Xml = dataReader["Xml"].ToString();

            return template;
        }

        /// <summary>
        /// Returns all templates for one ObisGroupA value, filtered by the procedure. If nothing
        /// matches, the result is an empty collection, not null.
        /// </summary>
        public TemplateCollection GetTemplates(ObisGroupA obisGroupA)
        {
            try
            {
                TemplateCollection templates = new TemplateCollection();

                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getTemplatesCommand = db.GetStoredProcCommand("symbollib_Templates_GetByObisGroupA"))
                    {
                        // The enum is sent as its numeric value cast to byte, while readTemplate
                        // reads the column back as text and parses it with Enum.Parse.
                        db.AddInParameter(getTemplatesCommand, "ObisGroupA", DbType.Byte, (byte)obisGroupA);


                        using (IDataReader reader = db.ExecuteReader(getTemplatesCommand))
                        {
                            while (reader.Read())
                                try
                                {
                                    Template template = readTemplate(reader);
                                    templates.Add(template);
                                }
                                catch
                                {
                                    throw;
                                }
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                // On success the collection is returned even when empty; it is never null on this
                // path.
                return templates;
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }
        /// <summary>
        /// Returns every template from the GetAll procedure with no filter. One unreadable row
        /// makes the whole call fail after logging.
        /// </summary>
        public TemplateCollection GetTemplates()
        {
            try
            {
                TemplateCollection templates = new TemplateCollection();

                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getTemplatesCommand = db.GetStoredProcCommand("symbollib_Templates_GetAll"))
                    {
                        using (IDataReader reader = db.ExecuteReader(getTemplatesCommand))
                        {
                            while (reader.Read())
                                try
                                {
                                    Template template = readTemplate(reader);
                                    templates.Add(template);
                                }
                                catch
                                {
                                    throw;
                                }
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                return templates;
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }
        /// <summary>
        /// Filters by object type in memory after loading every template, unlike the two-argument
        /// overload, which filters in the procedure. Every row is still mapped, so a row that
        /// cannot be parsed fails the call even if its type would have been filtered out.
        /// </summary>
        public TemplateCollection GetTemplates(ObjectType templateObjectType)
        {
            try
            {
                TemplateCollection templates = new TemplateCollection();

                if (this.AppContext != null)
                {
                    initDatabase();

                    // This uses the same GetAll procedure as the parameterless overload; no
                    // parameter narrows the rows on the database side.
                    using (DbCommand getTemplatesCommand = db.GetStoredProcCommand("symbollib_Templates_GetAll"))
                    {
                        using (IDataReader reader = db.ExecuteReader(getTemplatesCommand))
                        {
                            while (reader.Read())
                                try
                                {
                                    Template template = readTemplate(reader);
                                    // Enum equality keeps only exact matches; for example, asking
                                    // for Address drops rows whose parsed type is anything else.
                                    if (template.TemplateObjectType == templateObjectType)
                                        templates.Add(template);
                                }
                                catch
                                {
                                    throw;
                                }
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                return templates;
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }
        /// <summary>
        /// Filters by both ObisGroupA and object type inside the procedure, so only matching rows
        /// cross the reader.
        /// </summary>
        public TemplateCollection GetTemplates(ObisGroupA obisGroupA, ObjectType templateObjectType)
        {
            try
            {
                TemplateCollection templates = new TemplateCollection();

                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getTemplatesCommand = db.GetStoredProcCommand("symbollib_Templates_GetByObisGroupAAndObjectType"))
                    {
                        // The group is bound as a byte, matching GetTemplates(ObisGroupA).
                        db.AddInParameter(getTemplatesCommand, "ObisGroupA", DbType.Byte, (byte)obisGroupA);
                        // The object type is bound as its name string, the same form
                        // UpdateTemplate writes.
                        db.AddInParameter(getTemplatesCommand, "ObjectType", DbType.String, templateObjectType.ToString());


                        using (IDataReader reader = db.ExecuteReader(getTemplatesCommand))
                        {
                            while (reader.Read())
                                try
                                {
                                    Template template = readTemplate(reader);
                                    templates.Add(template);
                                }
                                catch
                                {
                                    throw;
                                }
                        }
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }

                return templates;
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }

        /// <summary>
        /// Writes every Template property back through the update procedure and stamps the current
        /// user as ChangedBy. A null template fails with ArgumentNullException before the try.
        /// Errors are rethrown without logging.
        /// </summary>
        public bool UpdateTemplate(Template template)
        {
            // This check runs before initDatabase, so a null argument never reaches the database.
            if (template == null)
                throw new ArgumentNullException("template");

            try
            {
                // There is no AppContext guard before this call, yet AppContext.UserName is read
                // further down.
                initDatabase();

                using (DbCommand updateCommand = db.GetStoredProcCommand("symbollib_Templates_Update"))
                {
                    db.AddInParameter(updateCommand, "ID", DbType.Guid, template.Guid);
                    db.AddInParameter(updateCommand, "Name", DbType.String, template.Name);
                    // Guid.Empty is written as a null parameter rather than the empty Guid,
                    // matching readTemplate's rule that a NULL Parent reads back as Guid.Empty. A
                    // root template therefore round-trips as Guid.Empty.
                    if (template.Parent == Guid.Empty)
                        db.AddInParameter(updateCommand, "Parent", DbType.Guid, null);
                    else
                        db.AddInParameter(updateCommand, "Parent", DbType.Guid, template.Parent);
                    db.AddInParameter(updateCommand, "ObjectType", DbType.String, template.TemplateObjectType.ToString());
                    db.AddInParameter(updateCommand, "ObisGroupA", DbType.Byte, (byte)template.ObisGroupA);
                    db.AddInParameter(updateCommand, "Xml", DbType.String, template.Xml);

                    // ChangedBy comes from the session's user name, not from the template, so any
                    // ChangedBy value on the object is ignored.
                    db.AddInParameter(updateCommand, "ChangedBy", DbType.String, AppContext.UserName);

                    db.ExecuteNonQuery(updateCommand);

                    return true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the styles XML in the single XmlData record keyed by XmlStylesGuid, the same
        /// record GetStylesXml reads. The stylesXml argument is not checked, so a null is passed
        /// through to the procedure.
        /// </summary>
        public bool UpdateStylesXml(string stylesXml)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand updateCommand = db.GetStoredProcCommand("project_XmlData_Update"))
                    {
                        // The fixed ID means each call overwrites the one shared styles record
                        // rather than creating a new one.
                        db.AddInParameter(updateCommand, "ID", DbType.Guid, XmlStylesGuid);
                        db.AddInParameter(updateCommand, "Name", DbType.String, "XmlStyles");
                        // Name and ObjectType are both the constant "XmlStyles", so the record's
                        // identity comes from the ID alone.
                        db.AddInParameter(updateCommand, "ObjectType", DbType.String, "XmlStyles");
                        db.AddInParameter(updateCommand, "Xml", DbType.String, stylesXml);

                        db.AddInParameter(updateCommand, "ChangedBy", DbType.String, AppContext.UserName);

                        db.ExecuteNonQuery(updateCommand);

                        return true;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the XML stored by UpdateStylesXml, or an empty string if the record is missing.
        /// </summary>
        public string GetStylesXml()
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getCommand = db.GetStoredProcCommand("project_XmlData_Get"))
                    {
                        db.AddInParameter(getCommand, "ID", DbType.Guid, XmlStylesGuid);

                        // The empty default is returned when no row comes back; a NULL Xml column
                        // also yields an empty string, so callers cannot tell a missing record
                        // from an empty one.
                        String stylesXml = String.Empty;

                        using (IDataReader reader = db.ExecuteReader(getCommand))
                        {
                            // Only the first row is read, and only its Xml column.
                            if (reader.Read())
                                stylesXml = reader["Xml"].ToString();
                        }

                        return stylesXml;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads all currencies into a list and returns them as an array, which is zero-length when
        /// the procedure returns no rows. A row that fails to map aborts the call; the wrapped
        /// error is logged once by the outer catch and rethrown.
        /// </summary>
        public Currency[] GetCurrencies()
        {
            try
            {
                List<Currency> currencies = new List<Currency>();

                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand selectCommand = db.GetStoredProcCommand("symbollib_Currencies_GetAll"))
                    {
                        using (IDataReader reader = db.ExecuteReader(selectCommand))
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    Currency currency = readCurrency(reader);
                                    currencies.Add(currency);
                                }
                                catch (Exception ex)
                                {
                                    // The mapping error is wrapped with a fixed German message
                                    // that names this method, and the original error is kept as
                                    // InnerException.
                                    throw new Exception("Fehler beim Lesen von Währungen: " +
                                        "SymbolLibManager.GetCurrencies()", ex);
                                }
                            }
                        }

                        // The array is built while the command is still open, after the reader has
                        // been disposed at the end of its using block.
                        return currencies.ToArray();
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }
        /// <summary>
        /// Loads one currency by ID. It returns the first row mapped, or null when there is none.
        /// Mapping errors are wrapped, logged and rethrown.
        /// </summary>
        public Currency GetCurrency(Guid guid)
        {
            try
            {
                if (this.AppContext != null)
                {
                    initDatabase();

                    using (DbCommand getCurrencyCommand = db.GetStoredProcCommand("symbollib_Currencies_Get"))
                    {
                        db.AddInParameter(getCurrencyCommand, "ID", DbType.Guid, guid);

                        using (IDataReader reader = db.ExecuteReader(getCurrencyCommand))
                        {
                            // Returning from inside the using blocks still disposes the reader and
                            // the command.
                            if (reader.Read())
                                try
                                {
                                    return readCurrency(reader);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Fehler beim Lesen einer Währung: " +
                                        "SymbolLibManager.GetCurrency(Guid guid)", ex);
                                }
                        }

                        // Reached only when the reader had no row, so a missing ID gives null
                        // instead of an exception.
                        return null;
                    }
                }
                else
                {
                    throw new SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception ex)
            {
                Definitions.Logging.Log.LogEntry((int)ApplicationEvent.GenericApplicationError, ex.ToString(), Definitions.Logging.LogCategories.ApplicationLayer, System.Diagnostics.TraceEventType.Error);

                throw ex;
            }
        }

        private static Currency readCurrency(IDataReader dataReader)
        {
            // Every column is read by name, so the procedures must return ID, ShortName, Name,
            // Country, Symbol, Factor, Created, Changed and ChangedBy; a missing column makes the
            // indexer throw.
            return new Currency()
            {
                Guid = new Guid(dataReader["ID"].ToString()),
                ShortName = dataReader["ShortName"].ToString(),
                Name = dataReader["Name"].ToString(),
                Country = dataReader["Country"].ToString(),
                Symbol = dataReader["Symbol"].ToString(),
                Factor = Convert.ToDouble(dataReader["Factor"]),
                Created = (DateTime)dataReader["Created"],
                Changed = (DateTime)dataReader["Changed"],
                ChangedBy = dataReader["ChangedBy"].ToString()
            };
        }
    }
}
