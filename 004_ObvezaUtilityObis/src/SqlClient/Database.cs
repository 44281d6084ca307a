/*
 * Stores and loads OBIS code definitions, their per-culture texts, energy meters, transformations
 * and obsolete-code mappings in a SQL Server database, mostly through stored procedures, and
 * installs or upgrades that database. Two connection string builders in static fields are the
 * shared state: the client one is used by the data-access methods, each of which opens a
 * connection, works on it and disposes it before returning, while the admin one is used by the
 * install and grant paths. Install creates the database if needed and grants the client login
 * access. It then raises the schema one version at a time up to CurrentVersion, running embedded
 * scripts and seed-data loads and recording each step. Public save and delete methods read the
 * stored row first to honour its system-object flag, then hand off to private helpers that build
 * commands and map reader rows onto objects. CreateCodes builds seed data from embedded XML,
 * including derived profile codes for the code types from Prediction upward.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Obveza.Utility.DotNet;

namespace Obveza.Utility.Obis.SqlClient
{
    /// <summary>
    /// All members are static, so the client and admin builders and the cached change-log GUID
    /// below are shared by every caller in the process.
    /// </summary>
    public static class Database
    {
        #region private

        /// <summary>
        /// Timeout in seconds for the ordinary commands; the XML bulk-load procedures set 120
        /// seconds on their own commands, and a few commands, such as the existence check in
        /// getVersion and the role test in isMember, keep the provider default.
        /// </summary>
        private const int CommandTimeout = 60;

        // the current database version required by this program
        private const int CurrentVersion = 23;

        // the user must be 'db_owner'
        private static SqlConnectionStringBuilder csbClient;

        // the user must be 'sysadmin'
        private static SqlConnectionStringBuilder csbAdmin;

        /// <summary>
        /// Create initial codes used to create a new database
        /// </summary>
        /// <returns>The created ObisCodes</returns>
        public static ObisCode[] CreateCodes()
        {
            // Index of the codes parsed from the SystemCodes XML, keyed by the raw id attribute. A
            // code enters it only after saveCode succeeded, and the transformation, meter and
            // profile sections below resolve their references here, so they can only name codes
            // written in this same run.
            var oix = new Dictionary<String, ObisCode>();

            // Declared outside the try so the finally block can dispose it. The connection string
            // comes from csbClient directly, without checkClientConnection, so the client settings
            // must already be set when this runs.
            SqlConnection cnClient = null;
            try
            {
                // All writes in this method share this one connection and run without a
                // transaction, so rows saved before a later failure stay in the database.
                cnClient = new SqlConnection(csbClient.ConnectionString);
                cnClient.Open();

                #region codes

                var doc = new XmlDocument();
                // SystemCodes is an embedded XML string; malformed XML throws out of LoadXml
                // before anything is written and leaves through the finally block.
                doc.LoadXml(Resources.SystemCodes);

                if (doc.DocumentElement != null)
                {
                    // The descendant axis picks up CODE elements at any depth below the root, not
                    // only direct children.
                    var codeNodes = doc.DocumentElement.SelectNodes("//CODE");
                    if (codeNodes != null)
                    {
                        foreach (XmlNode codeNode in codeNodes)
                        {
                            var codeElement = codeNode as XmlElement;
                            if (codeElement != null)
                            {
                                var id = codeElement.GetAttribute("id");
                                // The first definition of an id wins; later duplicates are
                                // reported on the console and skipped without being saved.
                                if (oix.ContainsKey(id))
                                {
                                    Console.WriteLine("Code with id '{0}' is defined multiple times!", id);
                                    continue;
                                }

                                ObisCodeFormat format;
                                byte groupA, groupB, groupC, groupD, groupE, groupF;
                                // ParseCode splits the id text into the six OBIS group bytes that
                                // become the identity of the new code.
                                ObisCode.ParseCode(id, out format, out groupA, out groupB, out groupC, out groupD, out groupE, out groupF);

                                // Only the six groups come from the id; the other properties keep
                                // their defaults unless the matching attribute exists, except
                                // type, unit and the system flag, which are set unconditionally
                                // below.
                                var oc = new ObisCode
                                             {
                                                 GroupA = groupA,
                                                 GroupB = groupB,
                                                 GroupC = groupC,
                                                 GroupD = groupD,
                                                 GroupE = groupE,
                                                 GroupF = groupF
                                             };

                                if (codeElement.HasAttribute("aggregate-function"))
                                {
                                    // Parsed case-insensitively, so sum and Sum both work; an
                                    // unknown name throws ArgumentException, which is outside the
                                    // save try block further down and therefore ends CreateCodes.
                                    oc.Function = (AggregateFunction)Enum.Parse(typeof(AggregateFunction), codeElement.GetAttribute("aggregate-function"), true);
                                }
                                if (codeElement.HasAttribute("calculate-data"))
                                {
                                    // Boolean.Parse accepts only true or false in any letter case;
                                    // other text throws and ends the whole method, as do the
                                    // failing parses of the attributes below.
                                    oc.CalculateData = Boolean.Parse(codeElement.GetAttribute("calculate-data"));
                                }
                                if (codeElement.HasAttribute("allow-reporting"))
                                {
                                    oc.AllowReporting = Boolean.Parse(codeElement.GetAttribute("allow-reporting"));
                                }
                                if (codeElement.HasAttribute("format"))
                                {
                                    // Unlike aggregate-function this parse is case-sensitive, so
                                    // the attribute must match the ObisCodeFormat member name
                                    // exactly.
                                    oc.Format = (ObisCodeFormat)Enum.Parse(typeof(ObisCodeFormat), codeElement.GetAttribute("format"));
                                }
                                if (codeElement.HasAttribute("rating"))
                                {
                                    // Int32.Parse uses the current culture. The rating later
                                    // decides whether profile codes are derived from this code:
                                    // ratings of 50 or more are skipped.
                                    oc.Rating = Int32.Parse(codeElement.GetAttribute("rating"));
                                }
                                if (codeElement.HasAttribute("tariff"))
                                {
                                    // A tariff must fit in a byte, 0 to 255, or Byte.Parse throws
                                    // OverflowException; only tariffs up to 4 get derived profile
                                    // codes later.
                                    oc.Tariff = Byte.Parse(codeElement.GetAttribute("tariff"));
                                }
                                // The type attribute is parsed without a presence check, so each
                                // CODE element needs a valid ObisCodeType member name or the
                                // method stops here with an exception.
                                oc.Type = (ObisCodeType)Enum.Parse(typeof(ObisCodeType), codeElement.GetAttribute("type"));
                                // GetAttribute yields an empty string for a missing unit
                                // attribute; saveCode stores null or empty units as an empty
                                // string.
                                oc.Unit = codeElement.GetAttribute("unit");
                                // Marks the row as system data, so the public SaveCode and
                                // DeleteCode refuse to change or delete the stored code unless
                                // they are called with ignoreSystemObject.
                                oc.IsSystemObject = true;

                                // add languages
                                var occs = new List<ObisCodeCulture>();
                                // Relative XPath: only CULTURE elements that are direct children
                                // of this CODE element are read.
                                var cultureNodes = codeNode.SelectNodes("CULTURE");
                                if (cultureNodes != null)
                                {
                                    // One culture object per CULTURE element; missing attributes
                                    // become empty strings and are not validated here.
                                    occs.AddRange(from cultureElement in cultureNodes.OfType<XmlElement>()
                                                  select new ObisCodeCulture
                                                             {
                                                                 ShortName = cultureElement.GetAttribute("short-name"),
                                                                 Name = cultureElement.GetAttribute("name"),
                                                                 Description = cultureElement.GetAttribute("desc"),
                                                                 Culture = cultureElement.GetAttribute("culture"),
                                                                 IsSystemObject = true
                                                             });
                                }
                                // The cultures have to be attached before saving, because
                                // saveObisCodeCultures walks oc.Cultures.
                                oc.SetCultures(occs);
                                // A failing saveCode throws, is reported below and keeps the code
                                // out of oix, so transformations and meters that reference it are
                                // later skipped as not found and no profile codes are derived from
                                // it. A culture save failure does not throw, since
                                // saveObisCodeCultures reports it through its bool result, so such
                                // a code is still indexed.
                                try
                                {
                                    saveCode(oc, cnClient);
                                    saveObisCodeCultures(oc, cnClient);
                                    // Reached only when saveCode returned, which is what makes oix
                                    // a list of codes present in the database.
                                    oix.Add(id, oc);
                                }
                                catch (Exception exc)
                                {
                                    Console.WriteLine("ERROR: {0} {1} {2}", oc.Code, oc.ShortName, exc.Message);
                                }
                            }
                        }
                    }
                    #endregion

                    #region transformations

                    // Transformations are read after the whole CODE pass because each reference is
                    // resolved through oix.
                    var transformationNodes = doc.DocumentElement.SelectNodes("//TF");
                    if (transformationNodes != null)
                    {
                        // The query casts each node to XmlElement and drops nodes that are not
                        // elements.
                        foreach (var transformationElement in from XmlNode transformationNode in transformationNodes
                                                              select transformationNode as XmlElement
                                                              into transformationElement
                                                              where transformationElement != null
                                                              select transformationElement)
                        {
                            // Case-sensitive parse of the transformation type; an unknown or
                            // missing type throws and ends CreateCodes.
                            var type = (TransformationType)Enum.Parse(typeof(TransformationType), transformationElement.GetAttribute("type"));
                            var sourceCode1 = transformationElement.GetAttribute("source-code1");
                            var sourceCode2 = transformationElement.GetAttribute("source-code2");
                            var sourceCode3 = transformationElement.GetAttribute("source-code3");
                            var sourceCode4 = transformationElement.GetAttribute("source-code4");
                            var sourceCode5 = transformationElement.GetAttribute("source-code5");
                            var targetCode = transformationElement.GetAttribute("target-code");

                            // Source 1 and the target are mandatory: an element lacking either is
                            // skipped without a message, while sources 2 to 5 are optional.
                            if (String.IsNullOrEmpty(sourceCode1) || String.IsNullOrEmpty(targetCode))
                                continue;

                            // The named code must be a key of oix, that is a code saved earlier in
                            // this run; codes already present in the database from elsewhere are
                            // not accepted here.
                            if (!oix.ContainsKey(sourceCode1))
                            {
                                Console.WriteLine("Souce code (1) not found: {0}", sourceCode1);
                                continue;
                            }
                            if (!oix.ContainsKey(targetCode))
                            {
                                Console.WriteLine("Target code not found: {0}", targetCode);
                                continue;
                            }

                            var oc1 = oix[sourceCode1];
                            // Optional sources keep their default when the attribute is empty and
                            // are stored as empty strings further down.
                            var oc2 = default(ObisCode);
                            // A named but unknown optional source skips the whole transformation,
                            // not only that slot.
                            if (!String.IsNullOrEmpty(sourceCode2))
                            {
                                if (!oix.ContainsKey(sourceCode2))
                                {
                                    Console.WriteLine("Souce code (2) not found: {0}", sourceCode2);
                                    continue;
                                }
                                oc2 = oix[sourceCode2];
                            }
                            var oc3 = default(ObisCode);
                            if (!String.IsNullOrEmpty(sourceCode3))
                            {
                                if (!oix.ContainsKey(sourceCode3))
                                {
                                    Console.WriteLine("Souce code (3) not found: {0}", sourceCode3);
                                    continue;
                                }
                                oc3 = oix[sourceCode3];
                            }
                            var oc4 = default(ObisCode);
                            if (!String.IsNullOrEmpty(sourceCode4))
                            {
                                if (!oix.ContainsKey(sourceCode4))
                                {
                                    Console.WriteLine("Souce code (4) not found: {0}", sourceCode4);
                                    continue;
                                }
                                oc4 = oix[sourceCode4];
                            }
                            var oc5 = default(ObisCode);
                            if (!String.IsNullOrEmpty(sourceCode5))
                            {
                                if (!oix.ContainsKey(sourceCode5))
                                {
                                    Console.WriteLine("Souce code (5) not found: {0}", sourceCode5);
                                    continue;
                                }
                                oc5 = oix[sourceCode5];
                            }
                            var oc6 = oix[targetCode];

                            // The saved transformation holds the Code value of each resolved
                            // ObisCode rather than the raw attribute text, so references are
                            // written in the form ObisCode produces.
                            var tf = new Transformation
                            {
                                Type = type,
                                SourceCode1 = oc1.Code,
                                SourceCode2 = (oc2 != null) ? oc2.Code : String.Empty,
                                SourceCode3 = (oc3 != null) ? oc3.Code : String.Empty,
                                SourceCode4 = (oc4 != null) ? oc4.Code : String.Empty,
                                SourceCode5 = (oc5 != null) ? oc5.Code : String.Empty,
                                TargetCode = oc6.Code,
                                IsSystemObject = true,
                            };

                            // saveTransformation catches its own errors, writes a trace warning
                            // and returns false; the loop moves on in either case.
                            saveTransformation(cnClient, tf);
                        }
                    }
                    #endregion

                    #region energy meter

                    // Meters come after the codes for the same reason as transformations: their
                    // six code references are resolved through oix.
                    var meterNodes = doc.DocumentElement.SelectNodes("//METER");
                    if (meterNodes != null)
                    {
                        foreach (
                            var meterElement in
                                meterNodes.Cast<XmlNode>().Select(meterNode => meterNode as XmlElement).Where(
                                    meterElement =>
                                    meterElement != null))
                        {
                            // The meter id becomes the EnergyMeter Key and also names its
                            // localized resource entry below; its presence is not checked.
                            var meterId = meterElement.GetAttribute("id");
                            var loadProfileCode = meterElement.GetAttribute("lp");
                            var energyCounterT0Code = meterElement.GetAttribute("t0");
                            var energyCounterT1Code = meterElement.GetAttribute("t1");
                            var energyCounterT2Code = meterElement.GetAttribute("t2");
                            var energyCounterT3Code = meterElement.GetAttribute("t3");
                            var energyCounterT4Code = meterElement.GetAttribute("t4");
                            var workUnit = meterElement.GetAttribute("wu");
                            var powerUnit = meterElement.GetAttribute("pu");

                            // The load profile and the five energy counters T0 to T4 are all
                            // required; a meter missing any of them is skipped without a message.
                            if (String.IsNullOrEmpty(loadProfileCode) || String.IsNullOrEmpty(energyCounterT0Code) || String.IsNullOrEmpty(energyCounterT1Code)
                                || String.IsNullOrEmpty(energyCounterT2Code) || String.IsNullOrEmpty(energyCounterT3Code) || String.IsNullOrEmpty(energyCounterT4Code)) continue;

                            // The checks run in order and only the first unknown reference is
                            // reported before the meter is skipped, so further unknown references
                            // of the same meter stay unreported.
                            if (!oix.ContainsKey(loadProfileCode))
                            {
                                Console.WriteLine("Load profile code not found: " + loadProfileCode);
                                continue;
                            }
                            if (!oix.ContainsKey(energyCounterT0Code))
                            {
                                Console.WriteLine("Energy counter code T0 not found: " + energyCounterT0Code);
                                continue;
                            }
                            if (!oix.ContainsKey(energyCounterT1Code))
                            {
                                Console.WriteLine("Energy counter code T1 not found: " + energyCounterT1Code);
                                continue;
                            }
                            if (!oix.ContainsKey(energyCounterT2Code))
                            {
                                Console.WriteLine("Energy counter code T2 not found: " + energyCounterT2Code);
                                continue;
                            }
                            if (!oix.ContainsKey(energyCounterT3Code))
                            {
                                Console.WriteLine("Energy counter code T3 not found: " + energyCounterT3Code);
                                continue;
                            }
                            if (!oix.ContainsKey(energyCounterT4Code))
                            {
                                Console.WriteLine("Energy counter code T4 not found: " + energyCounterT4Code);
                                continue;
                            }

                            var oc1 = oix[loadProfileCode];
                            var oc2 = oix[energyCounterT0Code];
                            var oc3 = oix[energyCounterT1Code];
                            var oc4 = oix[energyCounterT2Code];
                            var oc5 = oix[energyCounterT3Code];
                            var oc6 = oix[energyCounterT4Code];

                            // The unit attributes are copied as given first; the next step may
                            // replace both of them.
                            var emt = new EnergyMeter
                                          {
                                              Key = meterId,
                                              LoadProfile = oc1.Code,
                                              EnergyCounterT0 = oc2.Code,
                                              EnergyCounterT1 = oc3.Code,
                                              EnergyCounterT2 = oc4.Code,
                                              EnergyCounterT3 = oc5.Code,
                                              EnergyCounterT4 = oc6.Code,
                                              PowerUnit = powerUnit,
                                              WorkUnit = workUnit
                                          };
                            // Units are derived only when both attributes are blank: a load
                            // profile with unit kW gives PowerUnit kW and WorkUnit kWh. If just
                            // one of them is given, the other keeps its attribute text, which may
                            // be empty.
                            if (String.IsNullOrWhiteSpace(powerUnit) && String.IsNullOrWhiteSpace(workUnit))
                            {
                                emt.PowerUnit = oc1.Unit;
                                emt.WorkUnit = oc1.Unit + "h";
                            }
                            emt.IsSystemObject = true;

                            // add cultures
                            var cultures = new List<EnergyMeterCulture>();

                            #region culture DE

                            // The localized meter name comes from the resource entry
                            // Meter_<id>_Name: German from the neutral resources, English from
                            // the "en" satellite beside the assembly.
                            var resId = String.Format("Meter_{0}_Name", meterId);
                            // The lookup is wrapped so that a resource or culture problem leaves
                            // the meter without a German name instead of stopping the run.
                            try
                            {
                                var nameDe = ObisResources.ResourceManager.GetString(resId, CultureInfo.CreateSpecificCulture("DE"));
                                // GetString returns null when no entry has this name, and then no
                                // German culture row is added.
                                if (nameDe != null)
                                {
                                    var meterCultureDe = new EnergyMeterCulture
                                    {
                                        Name = nameDe,
                                        Culture = "de",
                                        IsSystemObject = true
                                    };
                                    cultures.Add(meterCultureDe);
                                }
                            }
                            catch { }

                            #endregion

                            #region culture EN

                            try
                            {
                                // Same lookup for English; when no English text exists for the
                                // entry, resource fallback returns the neutral text, so both
                                // culture rows can carry the same name.
                                var nameEn = ObisResources.ResourceManager.GetString(resId, CultureInfo.CreateSpecificCulture("EN"));
                                if (nameEn != null)
                                {
                                    var meterCultureEn = new EnergyMeterCulture
                                    {
                                        Name = nameEn,
                                        Culture = "en",
                                        IsSystemObject = true
                                    };
                                    cultures.Add(meterCultureEn);
                                }
                            }
                            catch { }

                            #endregion

                            // The cultures go onto the meter before saving because
                            // saveEnergyMeterCultures walks meter.Cultures.
                            emt.SetCultures(cultures);

                            // Has to run before the culture save: on insert it stores the new
                            // database id in emt.Id, and saveEnergyMeterCultures passes meter.Id
                            // as each culture's meter reference.
                            saveEnergyMeter(cnClient, emt);
                            saveEnergyMeterCultures(emt, cnClient);
                        }
                    }

                    #endregion
                }

                #region obsolete codes

                // The obsolete-mapping resource is read even when SystemCodes had no root element;
                // its old-code and new-code values are stored as written and are not checked
                // against oix.
                doc = new XmlDocument();
                doc.LoadXml(Resources.ObsoleteCodes);

                if (doc.DocumentElement != null)
                {
                    var obsoleteCodeNodes = doc.DocumentElement.SelectNodes("//CODE");
                    if (obsoleteCodeNodes != null)
                    {
                        // One ObsoleteObisCode per CODE element, taking the old-code and new-code
                        // attributes and marked as system data.
                        foreach (var oOc in from XmlNode codeNode in obsoleteCodeNodes select codeNode as XmlElement into codeElement where codeElement != null let oldCode = codeElement.GetAttribute("old-code") let newCode = codeElement.GetAttribute("new-code") select new ObsoleteObisCode
                                                                                                                                                                                                                                                                      {
                                                                                                                                                                                                                                                                          OldCode = oldCode,
                                                                                                                                                                                                                                                                          NewCode = newCode,
                                                                                                                                                                                                                                                                          IsSystemObject = true
                                                                                                                                                                                                                                                                      })
                        {
                            // A failed mapping is reported and the remaining mappings are still
                            // written.
                            try
                            {
                                saveObsoleteCode(cnClient, oOc);
                            }
                            catch (Exception exc)
                            {
                                Console.WriteLine("ERROR: ObsoleteCode " + oOc.OldCode + " " + oOc.NewCode + " " + exc.Message);
                            }
                        }
                    }
                }

                #endregion

                #region profiles

                // Enum.GetValues returns the members sorted by numeric value, so the derived codes
                // are written type by type in that order.
                var standardCodes = Enum.GetValues(typeof(ObisCodeType));
                foreach (ObisCodeType standardCode in standardCodes)
                {
                    // Only code types whose numeric value is at or above Prediction get derived
                    // codes, so which types qualify depends on the member values of ObisCodeType;
                    // each qualifying type is combined with every qualifying base code.
                    if (standardCode < ObisCodeType.Prediction) continue;
                    // Iterates the base codes of this run only; derived codes are not added to
                    // oix, so they are neither expanded again nor part of the returned array.
                    foreach (var oc in oix.Values)
                    {
                        // Base codes with a tariff above 4 or a rating of 50 or more produce no
                        // derived codes. Example: tariff 2 with rating 10 qualifies and yields
                        // derived codes with rating 30.
                        if (oc.Tariff > 4) continue;
                        if (oc.Rating >= 50) continue;

                        // Defaults for the types whose case does not override them: no unit and a
                        // Sum aggregate.
                        var unit = "";
                        var func = AggregateFunction.Sum;
                        switch (standardCode)
                        {
                            // A type value without a case throws here, uncaught, so a new
                            // ObisCodeType member at or above Prediction needs a case, or
                            // CreateCodes fails midway after part of the data is already written.
                            default:
                                throw new ArgumentOutOfRangeException();
                            case ObisCodeType.Unknown:
                            case ObisCodeType.LoadProfile:
                            case ObisCodeType.EnergyCounter:
                            case ObisCodeType.EnergyFeed:
                            case ObisCodeType.InstantValue:
                            case ObisCodeType.CumulatedPeriodMax:
                            case ObisCodeType.CumulatedDayMax:
                            case ObisCodeType.SwitchAction:
                            case ObisCodeType.Savings:
                            case ObisCodeType.SetValue:
                                break;
                            // Prediction and the working-day and holiday minimum, maximum and SLP
                            // profiles take over the base code's unit and aggregate function.
                            case ObisCodeType.Prediction:
                            case ObisCodeType.WorkingDayMax:
                            case ObisCodeType.HolidayMax:
                            case ObisCodeType.WorkingDayMin:
                            case ObisCodeType.HolidayMin:
                            case ObisCodeType.WorkingDaySLP:
                            case ObisCodeType.HolidaySLP:
                                unit = oc.Unit;
                                func = oc.Function;
                                break;
                            // Currency profiles carry no unit and keep the Sum default.
                            case ObisCodeType.Currency:
                            case ObisCodeType.CurrencyPrediction:
                                unit = "";
                                break;
                            case ObisCodeType.CO2:
                            case ObisCodeType.CO2Prediction:
                                // CO2 profiles are stored in kilograms with the Sum default.
                                unit = "kg";
                                break;
                        }

                        // The derived code keeps groups A and C to F and puts the type's numeric
                        // value into GroupB, so the type becomes part of the code; the byte cast
                        // keeps the low 8 bits. Reporting is allowed just for derivatives of load
                        // profiles, CalculateData is false, and the rating rises by 20, so
                        // qualifying ratings below 50 become ratings below 70.
                        var oc2 = new ObisCode
                                      {
                                          GroupA = oc.GroupA,
                                          GroupB = (byte)standardCode,
                                          GroupC = oc.GroupC,
                                          GroupD = oc.GroupD,
                                          GroupE = oc.GroupE,
                                          GroupF = oc.GroupF,
                                          AllowReporting = oc.IsOfType(ObisCodeType.LoadProfile),
                                          Function = func,
                                          Unit = unit,
                                          Type = standardCode,
                                          Tariff = oc.Tariff,
                                          Rating = oc.Rating + 20,
                                          CalculateData = false,
                                          Format = oc.Format,
                                          IsSystemObject = true
                                      };

                        // One derived culture per culture of the base code, with each text
                        // suffixed by the type name localized into that culture.
                        var occs2 = new List<ObisCodeCulture>();
                        foreach (var occ in oc.Cultures)
                        {
                            // new CultureInfo throws for a culture name it does not recognize, and
                            // that exception ends CreateCodes.
                            var ci = new CultureInfo(occ.Culture);
                            // The base code's CurrentCulture is set to the culture being copied
                            // before ShortName, Name and Description are read below; afterwards it
                            // stays on the last culture visited.
                            oc.CurrentCulture = ci;
                            var strType = EnumStringResourceConverter.GetString(standardCode, ci);
                            // A short name X with the localized type text Y becomes "X [Y]"; name
                            // and description get the same suffix.
                            var shortName = $"{oc.ShortName} [{strType}]";
                            var name = $"{oc.Name} [{strType}]";
                            var desc = $"{oc.Description} [{strType}]";
                            var occ2 = new ObisCodeCulture
                                           {
                                               Culture = occ.Culture,
                                               ShortName = shortName,
                                               Name = name,
                                               Description = desc,
                                               IsSystemObject = true
                                           };
                            occs2.Add(occ2);
                        }
                        // The derived cultures are attached before saving because
                        // saveObisCodeCultures walks oc2.Cultures.
                        oc2.SetCultures(occs2);
                        // A failed derived code is reported and the loop continues with the next
                        // type and code pair.
                        try
                        {
                            saveCode(oc2, cnClient);
                            saveObisCodeCultures(oc2, cnClient);
                        }
                        catch (Exception exc)
                        {
                            Console.WriteLine("ERROR: " + oc2.Code + " " + oc2.ShortName + " " + exc.Message);
                        }
                    }
                }

                #endregion

                // Returns the base codes that saved; derived codes, transformations, meters and
                // obsolete mappings are written to the database but not returned.
                return oix.Values.ToArray();
            }
            finally
            {
                // close connection
                cnClient.Dispose();
            }
        }

        /// <summary>
        /// Loads the XML seed data that belongs to one schema version through the two bulk
        /// procedures, on a connection of its own opened from the given string. Versions without a
        /// case return before anything is sent, and versions 19 and 22 both send the V19 resources.
        /// Errors are rethrown to install, which decides per step whether to ignore them.
        /// </summary>
        private static void appendNewCodes(String connectionString, int newVersion)
        {
            SqlConnection cnAdmin = null;
            SqlCommand cmdCodes = null;
            SqlCommand cmdCultures = null;
            try
            {
                // A separate connection from the one install holds, so these procedures run in
                // their own session.
                cnAdmin = new SqlConnection(connectionString);
                cnAdmin.Open();

                // codes
                var cmdCodesText = "[dbo].obis_CreateCodesFromXml";
                // Bulk XML loads get 120 seconds, twice the default CommandTimeout.
                cmdCodes = new SqlCommand(cmdCodesText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                };
                // The xml parameter starts without a value; the switch below fills it with the
                // resource text for the requested version.
                var paramCodes = cmdCodes.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar));
                // Both procedures receive append set to true here, whereas createObjects sends
                // only the xml parameter when filling a new database.
                cmdCodes.Parameters.AddWithValue("append", true);

                // cultures
                var cmdCodeCulturesText = "[dbo].obis_CreateCodeCulturesFromXml";
                cmdCultures = new SqlCommand(cmdCodeCulturesText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                };

                var paramCodeCultures = cmdCultures.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar));
                // The culture procedure gets the same append flag as the code procedure.
                cmdCultures.Parameters.AddWithValue("append", true);

                #region new codes

                // do different things for each version
                switch (newVersion)
                {
                    case 3:
                        paramCodes.Value = Resources.NewCodesV03;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV03;
                        break;
                    case 5:
                        paramCodes.Value = Resources.NewCodesV05;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV05;
                        break;
                    case 8:
                        paramCodes.Value = Resources.NewCodesV08;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV08;
                        break;
                    case 11:
                        paramCodes.Value = Resources.NewCodesV11;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV11;
                        break;
                    case 12:
                        paramCodes.Value = Resources.NewCodesV12;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV12;
                        break;
                    case 14:
                        paramCodes.Value = Resources.NewCodesV14;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV14;
                        break;
                    case 17:
                        paramCodes.Value = Resources.NewCodesV17;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV17;
                        break;
                    case 18:
                        paramCodes.Value = Resources.NewCodesV18;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV18;
                        break;
                    // Version 22 shares this case and therefore sends the same V19 resources as
                    // version 19.
                    case 19:
                    case 22:
                        paramCodes.Value = Resources.NewCodesV19;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV19;
                        break;
                    case 23:
                        paramCodes.Value = Resources.NewCodesV23;
                        paramCodeCultures.Value = Resources.NewCodeCulturesV23;
                        break;
                    // No data for this version: the method returns early and the finally block
                    // still disposes both commands and the connection.
                    default:
                        return;
                }
                // Codes are sent before the cultures that belong to them; an error from either
                // call is rethrown to install.
                cmdCodes.ExecuteNonQuery();
                cmdCultures.ExecuteNonQuery();

                #endregion
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Null-conditional because the commands may not exist yet if opening the
                // connection failed; they are disposed before the connection.
                cmdCultures?.Dispose();

                cmdCodes?.Dispose();

                // close connection
                cnAdmin.Dispose();
            }
        }

        /// <summary>
        /// Writes one obsolete-code mapping per CODE element of the given document on the caller's
        /// open connection; a failing row is reported on the console and the remaining rows are
        /// still written. The caller keeps ownership of both the connection and the document.
        /// </summary>
        private static void appendObsoleteCodes(SqlConnection cn, XmlDocument doc)
        {
            if (doc.DocumentElement != null)
            {
                // Descendant axis: CODE elements at any depth below the root are read.
                var obsoleteCodeNodes = doc.DocumentElement.SelectNodes("//CODE");
                if (obsoleteCodeNodes != null)
                    foreach (
                        var oOc in
                            from XmlNode codeNode in obsoleteCodeNodes
                            select codeNode as XmlElement
                            into codeElement
                            where codeElement != null
                            let oldCode = codeElement.GetAttribute("old-code")
                            let newCode = codeElement.GetAttribute("new-code")
                            select new ObsoleteObisCode
                            {
                                OldCode = oldCode,
                                NewCode = newCode,
                                IsSystemObject = true
                            })
                    {
                        try
                        {
                            saveObsoleteCode(cn, oOc);
                        }
                        catch (Exception exc)
                        {
                            Console.WriteLine("ERROR: ObsoleteCode {0} {1} {2}", oOc.OldCode, oOc.NewCode, exc.Message);
                        }
                    }
            }
        }

        /// <summary>
        /// Returns the cached client builder, creating it on the first call from the OBIS
        /// connection string in the application configuration. Later calls return the cached
        /// builder, so the configuration is read once per process unless SetClientConnection or
        /// Install replaces the builder.
        /// </summary>
        private static SqlConnectionStringBuilder checkClientConnection()
        {
            if (csbClient != null) return csbClient;

            if (ConfigurationManager.ConnectionStrings["OBIS"] == null)
            {
                // Thrown when no builder was set and the configuration lacks the entry; the
                // data-access methods let it reach their callers.
                throw new ConfigurationErrorsException("The connection string 'OBIS' is missing!");
            }

            csbClient = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["OBIS"].ConnectionString);

            try
            {
                // Logs server, catalog, authentication mode and user id but not the password; a
                // logging failure is ignored so it cannot stop the connection setup.
                Log.LogEntry(100, "CheckClientConnection(): DataSource='" + csbClient.DataSource + "',  InitialCatalog='" + csbClient.InitialCatalog + "', IntegratedSecurity=" + (csbClient.IntegratedSecurity ? "Yes" : "No") + (csbClient.IntegratedSecurity ? "" : ", UserID='" + csbClient.UserID) + "'", TraceEventType.Information, "Obveza.Utility.Obis.Database", 0, null, "OBIS");
            }
            catch { }
            return csbClient;
        }

        /// <summary>
        /// Runs CREATE DATABASE on the caller's admin connection. The name is bracket-quoted with
        /// each ] doubled, so a name a]b becomes [a]]b] and stays a single identifier.
        /// </summary>
        private static void createDatabase(SqlConnection adminConnection, string database)
        {
            var cmdAdmin = adminConnection.CreateCommand();
            cmdAdmin.CommandType = CommandType.Text;
            cmdAdmin.CommandTimeout = CommandTimeout;
            cmdAdmin.CommandText = "CREATE DATABASE [" + quoteIdentifier(database) + "]";
            cmdAdmin.ExecuteNonQuery();
        }

        /// <summary>
        /// Fills a freshly created schema with seed data: codes, their cultures, energy meters,
        /// their cultures and transformations through the XML procedures, then the obsolete
        /// mappings row by row. Codes are loaded before the rows that name them, and any error from
        /// the XML procedures propagates to install.
        /// </summary>
        private static void createObjects(String connectionString)
        {
            // create connection
            using (var cnAdmin = new SqlConnection(connectionString))
            {
                // One connection serves the whole seed load; each command is disposed by its using
                // block.
                cnAdmin.Open();

                #region codes

                const string cmdCodesText = "[dbo].obis_CreateCodesFromXml";
                using (var cmdCodes = new SqlCommand(cmdCodesText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                })
                {
                    // The entire Codes resource is sent as a single nvarchar value.
                    cmdCodes.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.Codes;
                    cmdCodes.ExecuteNonQuery();
                }

                #endregion

                #region cultures

                var cmdCodeCulturesText = "[dbo].obis_CreateCodeCulturesFromXml";
                using (var cmdCultures = new SqlCommand(cmdCodeCulturesText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                })
                {
                    cmdCultures.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.CodeCultures;
                    cmdCultures.ExecuteNonQuery();
                }

                #endregion

                #region energy meters

                // Meters reference codes, so they are loaded after codes and code cultures.
                const string cmdEnergyMetersText = "[dbo].obis_CreateEnergyMetersFromXml";
                using (var cmdEnergyMeters = new SqlCommand(cmdEnergyMetersText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                })
                {
                    cmdEnergyMeters.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.EnergyMeters;
                    cmdEnergyMeters.ExecuteNonQuery();
                }

                const string cmdCultureText = "[dbo].obis_CreateEnergyMeterCulturesFromXml";
                using (var cmdCulture = new SqlCommand(cmdCultureText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                })
                {
                    cmdCulture.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.EnergyMeterCultures;
                    cmdCulture.ExecuteNonQuery();
                }

                #endregion

                #region transformations

                // Transformations reference codes, so they are loaded after the codes above.
                const string cmdTransformationsText = "[dbo].obis_CreatTransformationsFromXml";
                using (var cmdTransformations = new SqlCommand(cmdTransformationsText, cnAdmin)
                {
                    CommandTimeout = 120,
                    CommandType = CommandType.StoredProcedure
                })
                {
                    cmdTransformations.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.Transformations;
                    cmdTransformations.ExecuteNonQuery();
                }
                #endregion

                #region obsolete codes

                // Obsolete mappings are not sent as XML to a procedure; they are parsed here and
                // inserted one at a time by appendObsoleteCodes on the same connection.
                var doc = new XmlDocument();
                doc.LoadXml(Resources.ObsoleteCodes);
                appendObsoleteCodes(cnAdmin, doc);

                #endregion
            }
        }

        /// <summary>
        /// Looks the name up in sys.databases with a parameter, so no quoting is needed. Any
        /// exception, for example a permission or connection error, is reported as not existing,
        /// which makes install try to create the database.
        /// </summary>
        private static bool databaseExists(SqlConnection adminConnection, string database)
        {
            try
            {
                using (var cmd = new SqlCommand("SELECT database_id FROM sys.databases WHERE name=@databaseName", adminConnection))
                {
                    cmd.Parameters.Add("databaseName", SqlDbType.NVarChar).Value = database;
                    var result = cmd.ExecuteScalar();
                    // No row means no database of that name.
                    if (result == null) return false;
                    // database_id comes back as int; Convert.ToInt64 accepts the boxed value, and
                    // only positive ids count as existing.
                    if (Convert.ToInt64(result) > 0) return true;
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes one meter culture by id and reports the outcome as a bool: true when the id is
        /// below 1, the row is already gone or the delete ran; false when the stored row is system
        /// data and ignoreSystemObject is false, or when an exception occurs.
        /// </summary>
        private static bool deleteEnergyMeterCulture(SqlConnection cn, long cultureId, bool ignoreSystemObject = false)
        {
            try
            {
                // Ids below 1 belong to cultures that were never stored, so there is nothing to
                // delete.
                if (cultureId < 1) return true;

                // The stored row, not the object in memory, decides whether the culture is
                // protected.
                var culture = getEnergyMeterCulture(cn, cultureId);
                if (culture == null) return true;
                if (!ignoreSystemObject && culture.IsSystemObject) return false;

                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = CommandTimeout;
                    cmd.CommandText = "obis_DeleteEnergyMeterCulture";
                    cmd.Parameters.Add(new SqlParameter("ID", cultureId));

                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a code culture identified by code and culture name rather than by id, with the
        /// same rules as deleteEnergyMeterCulture: a missing row counts as deleted, while a
        /// protected system row or an exception gives false.
        /// </summary>
        private static bool deleteObisCodeCulture(SqlConnection cn, ObisCodeCulture culture, bool ignoreSystemObject = false)
        {
            try
            {
                var culture2 = getObisCodeCulture(cn, culture.Code, culture.Culture);
                if (culture2 == null) return true;
                if (!ignoreSystemObject && culture2.IsSystemObject) return false;

                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = CommandTimeout;
                    cmd.CommandText = "obis_DeleteCulture";
                    cmd.Parameters.Add(new SqlParameter("Code", culture.Code));
                    cmd.Parameters.Add(new SqlParameter("Culture", culture.Culture));

                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads one code by its code text through obis_GetCode and hands the prepared command to
        /// the reader overload below.
        /// </summary>
        private static ObisCode getCode(SqlConnection cn, string code)
        {
            using (var cmd = cn.CreateCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetCode";
                cmd.Parameters.Add(new SqlParameter("Code", code));
                return getCode(cn, cmd);
            }
        }

        /// <summary>
        /// Shared by the single-code lookups: executes the prepared command, maps the first row
        /// with readCode and returns null when there is no row. The reader is closed before the
        /// cultures are queried, because that query runs another command on the same connection.
        /// </summary>
        private static ObisCode getCode(SqlConnection cn, SqlCommand cmd)
        {

            try
            {
                // A failed log write is swallowed so logging cannot break the lookup.
                Log.LogEntry(100, "GetCode('" + cmd.CommandText + "')", TraceEventType.Information, "Obveza.Utility.Obis.Database", 0, null, "OBIS");
            }
            catch (Exception)
            {
            }

            // read code header
            var oc = new ObisCode();
            // Only the first row is mapped; the reader is disposed after it, so further rows are
            // ignored.
            using (var r = cmd.ExecuteReader())
            {
                if (r.Read())
                {
                    readCode(r, oc);
                }
                else
                {
                    return null;
                }
            }

            // read cultures
            oc.SetCultures(getObisCodeCultures(cn, oc.Code));

            // The returned code holds whatever getObisCodeCultures returned, which is null if that
            // query failed.
            return oc;
        }

        /// <summary>
        /// Reads the rows of the command's result into codes first and fetches cultures afterwards,
        /// one extra query per code, because the reader has to be closed before another command can
        /// run on the connection. Exceptions from the main query propagate.
        /// </summary>
        private static ObisCode[] getCodes(SqlConnection cn, SqlCommand cmd)
        {
            var ocs = new List<ObisCode>();

            // read code header
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    var code = new ObisCode();
                    readCode(r, code);
                    ocs.Add(code);
                }
            }

            // read cultures
            foreach (var oc in ocs)
            {
                // One culture query per code; a failed query gives that code null cultures instead
                // of stopping the loop.
                oc.SetCultures(getObisCodeCultures(cn, oc.Code));
            }

            return ocs.ToArray();
        }

        /// <summary>
        /// Builds the by-id command; the overload below runs it and loads the cultures.
        /// </summary>
        private static EnergyMeter getEnergyMeter(SqlConnection cn, long id)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "obis_GetEnergyMeterByID";
            cmd.Parameters.Add(new SqlParameter("ID", id));
            return getEnergyMeter(cn, cmd);
        }

        /// <summary>
        /// Returns null when the id has no row; otherwise the meter's cultures are loaded by the Id
        /// read from the row, after the reader is closed.
        /// </summary>
        private static EnergyMeter getEnergyMeter(SqlConnection cn, SqlCommand cmd)
        {
            var energyMeter = new EnergyMeter();
            using (var r = cmd.ExecuteReader())
            {
                if (r.Read())
                {
                    readEnergyMeter(r, energyMeter);
                }
                else
                {
                    return null;
                }
            }

            // read cultures
            energyMeter.SetCultures(getEnergyMeterCultures(cn, energyMeter.Id));

            return energyMeter;
        }

        /// <summary>
        /// Reads one meter culture by database id; the delete and save helpers use it to check the
        /// stored system flag.
        /// </summary>
        private static EnergyMeterCulture getEnergyMeterCulture(SqlConnection cn, long id)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "obis_GetEnergyMeterCultureByID";
            cmd.Parameters.Add(new SqlParameter("ID", id));
            return getEnergyMeterCulture(cmd);
        }

        private static EnergyMeterCulture getEnergyMeterCulture(SqlCommand cmd)
        {
            var culture = new EnergyMeterCulture();

            using (var r = cmd.ExecuteReader())
            {
                // Returns the filled culture, or null when the id has no row.
                return r.Read() ? readEnergyMeterCulture(r, culture) : null;
            }
        }

        /// <summary>
        /// Loads the cultures of one meter. Any error returns null rather than an empty array, and
        /// callers pass that result straight to SetCultures.
        /// </summary>
        private static EnergyMeterCulture[] getEnergyMeterCultures(SqlConnection cn, long energyMeterId)
        {
            try
            {
                var cultures = new List<EnergyMeterCulture>();

                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetEnergyMeterCultures";
                cmd.Parameters.Add(new SqlParameter("EnergyMeterID", energyMeterId));

                // read code header
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        var culture = new EnergyMeterCulture();
                        readEnergyMeterCulture(r, culture);
                        cultures.Add(culture);
                    }
                }

                return cultures.ToArray();
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Reads the meters first, then their cultures meter by meter. An error in the meter query
        /// returns null; a culture error only leaves that meter with null cultures, because
        /// getEnergyMeterCultures catches its own exceptions.
        /// </summary>
        private static EnergyMeter[] getEnergyMeters(SqlConnection cn)
        {
            try
            {
                var meters = new List<EnergyMeter>();

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetEnergyMeters";
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        var meter = new EnergyMeter();
                        readEnergyMeter(r, meter);
                        meters.Add(meter);
                    }
                }

                // get cultures for meters
                foreach (var meter in meters)
                {
                    meter.SetCultures(getEnergyMeterCultures(cn, meter.Id));
                }

                // done
                return meters.ToArray();
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Looks up one culture row by code and culture name; deleteObisCodeCulture uses it to read
        /// the stored system flag.
        /// </summary>
        private static ObisCodeCulture getObisCodeCulture(SqlConnection cn, string code, string culture)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "obis_GetCulture";
            cmd.Parameters.Add(new SqlParameter("Code", code));
            cmd.Parameters.Add(new SqlParameter("Culture", culture));
            return getObisCodeCulture(cmd);
        }

        private static ObisCodeCulture getObisCodeCulture(SqlCommand cmd)
        {
            var culture = new ObisCodeCulture();

            using (var r = cmd.ExecuteReader())
            {
                // Returns the filled culture, or null when no row matches code and culture name.
                return r.Read() ? readObisCodeCulture(r, culture) : null;
            }
        }

        /// <summary>
        /// Loads the cultures of one code; like the meter variant, any error yields null instead of
        /// an empty array.
        /// </summary>
        private static ObisCodeCulture[] getObisCodeCultures(SqlConnection cn, string code)
        {
            try
            {
                var cultures = new List<ObisCodeCulture>();

                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetCultures";
                cmd.Parameters.Add(new SqlParameter("Code", code));

                // read code header
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        var culture = new ObisCodeCulture();
                        readObisCodeCulture(r, culture);
                        cultures.Add(culture);
                    }
                }

                // done
                return cultures.ToArray();
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Reads one obsolete mapping by database id; the overload below returns null when no row
        /// matches.
        /// </summary>
        private static ObsoleteObisCode getObsoleteCode(SqlConnection cn, long id)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "obis_GetObsoleteCodeByID";
            cmd.Parameters.Add(new SqlParameter("ID", id));
            return getObsoleteCode(cmd);
        }

        private static ObsoleteObisCode getObsoleteCode(SqlCommand cmd)
        {
            var oc = new ObsoleteObisCode();

            using (var r = cmd.ExecuteReader())
            {
                return r.Read() ? readObsoleteCode(r, oc) : null;
            }
        }

        /// <summary>
        /// Reads the obsolete mappings into a list; any error returns null.
        /// </summary>
        private static ObsoleteObisCode[] getObsoleteCodes(SqlConnection cn)
        {
            try
            {
                var obsoleteCodes = new List<ObsoleteObisCode>();

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetObsoleteCodes";
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        var obsoleteCode = new ObsoleteObisCode();
                        readObsoleteCode(r, obsoleteCode);
                        obsoleteCodes.Add(obsoleteCode);
                    }
                }

                // done
                return obsoleteCodes.ToArray();
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Reads one transformation by database id; the overload below returns null when no row
        /// matches.
        /// </summary>
        private static Transformation getTransformation(SqlConnection cn, long id)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "obis_GetTransformationByID";
            cmd.Parameters.Add(new SqlParameter("ID", id));
            return getTransformation(cmd);
        }

        private static Transformation getTransformation(SqlCommand cmd)
        {
            var trans = new Transformation();
            using (var r = cmd.ExecuteReader())
            {
                return r.Read() ? readTransformation(r, trans) : null;
            }
        }

        /// <summary>
        /// Passes the code unchanged to obis_GetTransformations and maps the rows of the result;
        /// any error returns null. The parameterless GetTransformations reaches this with
        /// String.Empty.
        /// </summary>
        private static Transformation[] getTransformations(SqlConnection cn, string code)
        {
            try
            {
                var transformations = new List<Transformation>();

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetTransformations";
                cmd.Parameters.Add(new SqlParameter("Code", code));
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        var transformation = new Transformation();
                        readTransformation(r, transformation);
                        transformations.Add(transformation);
                    }
                }

                // done
                return transformations.ToArray();
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Reports the schema version: 0 when the obis_GetVersion procedure does not exist yet,
        /// otherwise that procedure's scalar result. One command object is reused for both queries.
        /// </summary>
        private static int getVersion(SqlConnection cn)
        {
            using (var cn2 = cn.CreateCommand())
            {
                cn2.CommandType = CommandType.Text;
                // Checks sys.objects for a stored procedure (type P) of that name; this first
                // query keeps the provider's default timeout.
                cn2.CommandText = "IF EXISTS(SELECT * FROM sys.objects WHERE type = 'P' AND OBJECT_ID = OBJECT_ID('dbo.obis_GetVersion')) SELECT 1; ELSE SELECT 0;";
                // SELECT 1 or SELECT 0 returns an int, so the direct cast holds.
                var exists = (int)cn2.ExecuteScalar();
                if (exists == 0) return 0;

                cn2.CommandType = CommandType.StoredProcedure;
                cn2.CommandTimeout = CommandTimeout;
                cn2.CommandText = "obis_GetVersion";
                // The procedure's result is cast straight to int; install treats an exception from
                // here as version 0.
                return (int)cn2.ExecuteScalar();
            }
        }

        /// <summary>
        /// Sets up an SQL-authentication client: creates the server login with the client password
        /// if no login of that name exists, then connects as the client to test for db_owner. Only
        /// when that test fails does it switch the admin builder to the client database to create
        /// the database user, set its default schema to dbo and add it to db_securityadmin and
        /// db_owner. Name parts go through quoteIdentifier, text parts through quoteLiteral.
        /// </summary>
        private static void grantAccessToSqlLogin(SqlConnectionStringBuilder adminSqlConnectionStringBuilder, SqlConnectionStringBuilder clientSqlConnectionStringBuilder)
        {
            //
            // Database creation section (connect as administrator)
            // 
            using (var cn = new SqlConnection(adminSqlConnectionStringBuilder.ConnectionString))
            {
                cn.Open();
                // The login is created with CHECK_POLICY = OFF, so the server's password policy is
                // not applied to the client password; nothing happens when the login already
                // exists.
                foreach (var commandText in new[]
                {
                    String.Format("IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'{0}') CREATE LOGIN [{1}] WITH PASSWORD = N'{2}', CHECK_POLICY = OFF;", quoteLiteral(clientSqlConnectionStringBuilder.UserID), quoteIdentifier(clientSqlConnectionStringBuilder.UserID), quoteLiteral(clientSqlConnectionStringBuilder.Password))
                })
                {
                    using (var cmd = new SqlCommand(commandText, cn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            //
            // Database permission section (connect as sql user)
            // 
            var isDbOwner = false;
            // A failure to connect as the client, for example because the database user does not
            // exist yet, leaves isDbOwner false and leads into the grant section below.
            using (var cn = new SqlConnection(clientSqlConnectionStringBuilder.ConnectionString))
            {
                try
                {
                    cn.Open();
                    isDbOwner = isMember(cn, "db_owner");
                }
                catch (Exception) { }
            }

            // When the client already holds db_owner, none of the user and role commands are sent.
            if (!isDbOwner)
            {
                // database or user not found, grant database owner as root
                adminSqlConnectionStringBuilder.InitialCatalog = clientSqlConnectionStringBuilder.InitialCatalog;
                // The builder passed in is modified, and install passes the shared csbAdmin, so
                // the admin settings point at the client database until the reset below.
                using (var cn = new SqlConnection(adminSqlConnectionStringBuilder.ConnectionString))
                {
                    cn.Open();
                    foreach (var commandText in new[]
                    {
                        String.Format("IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = N'{0}') CREATE USER [{1}] FOR LOGIN [{1}];", quoteLiteral(clientSqlConnectionStringBuilder.UserID), quoteIdentifier(clientSqlConnectionStringBuilder.UserID)),
                        String.Format("ALTER USER [{0}] WITH DEFAULT_SCHEMA=[dbo];", quoteIdentifier(clientSqlConnectionStringBuilder.UserID)),
                        String.Format("EXEC sp_addrolemember N'db_securityadmin', N'{0}';", quoteLiteral(clientSqlConnectionStringBuilder.UserID)),
                        String.Format("EXEC sp_addrolemember N'db_owner', N'{0}';", quoteLiteral(clientSqlConnectionStringBuilder.UserID))
                    })
                    {
                        using (var cmd = new SqlCommand(commandText, cn))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Resets the shared admin catalog to Master; install afterwards points it at
                    // the client database again for the schema steps.
                    adminSqlConnectionStringBuilder.InitialCatalog = "Master";
                }
            }
        }

        private static void grantAccessToWindowsLogin(SqlConnectionStringBuilder adminSqlConnectionStringBuilder, SqlConnectionStringBuilder clientSqlConnectionStringBuilder, String domain, String username)
        {
            //
            // Database creation section (connect as administrator)
            // 
            using (var cn = new SqlConnection(adminSqlConnectionStringBuilder.ConnectionString))
            {
                cn.Open();
                foreach (var commandText in new[]
                {
                    // login
                    String.Format("IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'{0}\\{1}') CREATE LOGIN [{2}\\{3}] FROM WINDOWS;", quoteLiteral(domain), quoteLiteral(username), quoteIdentifier(domain), quoteIdentifier(username))
                })
                {
                    using (var cmd = new SqlCommand(commandText, cn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            //
            // Database permission section (connect as sql user)
            // 
            var isDbOwner = false;
            // As in the SQL-login variant, a failed connection counts as not being db_owner.
            using (var cn = new SqlConnection(clientSqlConnectionStringBuilder.ConnectionString))
            {
                try
                {
                    cn.Open();
                    isDbOwner = isMember(cn, "db_owner");
                }
                catch (Exception) { }
            }

            if (!isDbOwner)
            {
                // database or user not found, grant database owner as root
                adminSqlConnectionStringBuilder.InitialCatalog = clientSqlConnectionStringBuilder.InitialCatalog;
                using (var cn = new SqlConnection(adminSqlConnectionStringBuilder.ConnectionString))
                {
                    cn.Open();
                    foreach (var commandText in new[]
                    {
                        String.Format("IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = N'{0}') CREATE USER [{1}] FOR LOGIN [{2}\\{1}];", quoteLiteral(username), quoteIdentifier(username), quoteIdentifier(domain)),
                        String.Format("ALTER USER [{0}] WITH DEFAULT_SCHEMA=[dbo];", quoteIdentifier(username)),
                        String.Format("EXEC sp_addrolemember N'db_owner', N'{0}';", quoteLiteral(username)),
                        String.Format("EXEC sp_addrolemember N'db_securityadmin', N'{0}';", quoteLiteral(username))
                    })
                    {
                        using (var cmd = new SqlCommand(commandText, cn))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Resets the shared admin catalog, as in the SQL-login variant.
                    adminSqlConnectionStringBuilder.InitialCatalog = "Master";
                }
            }
        }

        /// <summary>
        /// Creates or upgrades the OBIS database: ensures the database exists using the admin
        /// connection as configured, grants the client login access, then opens the admin
        /// connection inside the client database and runs version steps until the stored version
        /// equals CurrentVersion. csbAdmin and csbClient must both be set first, which Install
        /// does. Returns true when the steps completed and false after any exception, with progress
        /// written to the console.
        /// </summary>
        private static bool install(bool createItems)
        {
            try
            {
                using (var cnAdmin = new SqlConnection(csbAdmin.ConnectionString))
                {
                    // connect to master
                    cnAdmin.Open();

                    // check for database existance
                    Console.WriteLine("Checking OBIS database [{0}]...", csbClient.InitialCatalog);
                    // databaseExists also answers false on errors; CREATE DATABASE is then
                    // attempted, and if it fails the install ends with false.
                    if (!databaseExists(cnAdmin, csbClient.InitialCatalog))
                    {
                        // create database
                        Console.WriteLine("    not found, creating OBIS database...");
                        createDatabase(cnAdmin, csbClient.InitialCatalog);
                    }
                }

                // grant access
                if (csbClient.IntegratedSecurity)
                {
                    // The grant path follows the client's authentication mode; the public grant
                    // methods re-check the builders and throw InvalidOperationException when one
                    // is missing or the mode does not match.
                    GrantAccessToWindowsLogin();
                }
                else
                {
                    GrantAccessToSqlLogin();
                }

                // connect to OBIS
                csbAdmin.InitialCatalog = csbClient.InitialCatalog;
                // The admin catalog was just switched to the client database, so from here the
                // scripts create their objects inside it.
                using (var cnAdmin = new SqlConnection(csbAdmin.ConnectionString))
                {
                    cnAdmin.Open();

                    // initialize command
                    using (var cmdAdmin = cnAdmin.CreateCommand())
                    {
                        cmdAdmin.CommandType = CommandType.Text;
                        cmdAdmin.CommandTimeout = CommandTimeout;

                        // get version
                        var currentVersion = 0;
                        try
                        {
                            // An error reading the version leaves 0, which makes the loop start
                            // with the full create step.
                            currentVersion = getVersion(cnAdmin);
                        }
                        catch { }

                        // auto close off
                        try
                        {
                            // AUTO_CLOSE OFF keeps the database open after its last connection
                            // closes; a failure here, for example from missing rights, is ignored.
                            cmdAdmin.CommandText = "ALTER DATABASE [" + quoteIdentifier(csbClient.InitialCatalog) + "] SET AUTO_CLOSE OFF";
                            cmdAdmin.ExecuteNonQuery();
                        }
                        catch { }

                        // transform to new version
                        if (currentVersion > 0)
                        {
                            // Version 0 is not printed, so a new database shows no current-version
                            // line.
                            Console.WriteLine("    current version: {0}", currentVersion);
                        }

                        // Each pass runs the step that raises currentVersion by one and then
                        // records the new number with setVersion. Example: a database at 20 runs
                        // cases 20, 21 and 22 and records 21, 22 and 23. If a step throws, the
                        // recorded version stays at the last finished step, so the next install
                        // starts again with that step.
                        while (currentVersion < CurrentVersion)
                        {
                            // Each case performs the upgrade to currentVersion + 1.
                            switch (currentVersion)
                            {
                                // Version 0 means an empty database: tables and procedures are
                                // created from scratch, then the seed data when createItems is
                                // set.
                                case 0:
                                    {
                                        // create fundamental objects
                                        Console.WriteLine("    creating fundamental version 1");

                                        // tables
                                        Console.WriteLine("        tables...");
                                        // A script is cut into batches at each occurrence of the
                                        // capital letters GO, wherever it appears in the text, and
                                        // empty pieces are dropped, so script text must contain
                                        // that uppercase pair only as a batch separator.
                                        var cmds = Resources.CreateTables.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            // Batches run one after another on the same command,
                                            // each within the 60-second CommandTimeout.
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        Console.WriteLine("            success");

                                        // procedures
                                        Console.WriteLine("        stored procedures...");
                                        // Procedures are created after the tables because they
                                        // refer to them.
                                        cmds = Resources.CreateProcedures.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        Console.WriteLine("            success");

                                        // create codes
                                        if (createItems)
                                        {
                                            // Seed data is loaded only when createItems is true;
                                            // otherwise version 1 gets tables and procedures but
                                            // no codes.
                                            Console.WriteLine("    creating fundamental data");
                                            createObjects(csbAdmin.ConnectionString);
                                            Console.WriteLine("        success");
                                        }

                                        break;
                                    }
                                case 1:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        // The version-2 step is schema only; no seed data is
                                        // appended.
                                        var cmds = Resources.UpdateToVersion2.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 2:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion3.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        // Here appendNewCodes is not wrapped in a try, so an error
                                        // in the version-3 data ends install with false, unlike
                                        // the steps to versions 5, 8, 11, 12 and 14, which ignore
                                        // append errors.
                                        if (createItems)
                                        {
                                            appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                        }
                                        break;
                                    }
                                case 3:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion4.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }

                                        // energy meters
                                        const string energyMetersCmdText = "[dbo].obis_CreateEnergyMetersFromXml";
                                        // The version-4 step loads the energy meters and their
                                        // cultures from the XML resources whether or not
                                        // createItems is set.
                                        using (var cmdEnergyMeters = new SqlCommand(energyMetersCmdText, cnAdmin)
                                        {
                                            CommandTimeout = 120,
                                            CommandType = CommandType.StoredProcedure
                                        })
                                        {
                                            cmdEnergyMeters.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.EnergyMeters;
                                            cmdEnergyMeters.ExecuteNonQuery();
                                        }

                                        const string energyMeterCulturesCmdText = "[dbo].obis_CreateEnergyMeterCulturesFromXml";
                                        using (var cmdEnergyMeterCultures = new SqlCommand(energyMeterCulturesCmdText, cnAdmin)
                                        {
                                            CommandTimeout = 120,
                                            CommandType = CommandType.StoredProcedure
                                        })
                                        {
                                            cmdEnergyMeterCultures.Parameters.Add(new SqlParameter("xml", SqlDbType.NVarChar)).Value = Resources.EnergyMeterCultures;
                                            cmdEnergyMeterCultures.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 4:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        // The version-5 script and data run only with createItems;
                                        // without it this step only logs and advances the version
                                        // number. The steps to versions 6, 8, 11, 12 and 14 follow
                                        // the same pattern.
                                        if (createItems)
                                        {
                                            string[] cmds = Resources.UpdateToVersion5.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (var t in cmds)
                                            {
                                                cmdAdmin.CommandText = t;
                                                cmdAdmin.ExecuteNonQuery();
                                            }
                                            // An error while appending the version-5 codes is
                                            // ignored, so the obsolete mappings below are still
                                            // written.
                                            try
                                            {
                                                appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                            }
                                            catch { }
                                            // Obsolete mappings added in version 5 are parsed here
                                            // and inserted row by row on the install connection.
                                            var doc = new XmlDocument();
                                            doc.LoadXml(Resources.NewObsoleteCodesV05);
                                            appendObsoleteCodes(cnAdmin, doc);
                                        }
                                        break;
                                    }
                                case 5:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        if (createItems)
                                        {
                                            var cmds = Resources.UpdateToVersion6.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (var t in cmds)
                                            {
                                                cmdAdmin.CommandText = t;
                                                cmdAdmin.ExecuteNonQuery();
                                            }
                                        }
                                        break;
                                    }
                                case 6:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion7.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 7:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        if (createItems)
                                        {
                                            var cmds = Resources.UpdateToVersion8.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (var t in cmds)
                                            {
                                                cmdAdmin.CommandText = t;
                                                cmdAdmin.ExecuteNonQuery();
                                            }
                                            // Append errors for version 8 are ignored, as in the
                                            // version-5 step.
                                            try
                                            {
                                                appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                            }
                                            catch
                                            { }
                                        }
                                        break;
                                    }
                                case 8:
                                    {
                                        // Nothing to run for version 9; the loop just records it.
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        break;
                                    }
                                // The version-10 script runs regardless of createItems.
                                case 9:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion10.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 10:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        if (createItems)
                                        {
                                            var cmds = Resources.UpdateToVersion11.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (var t in cmds)
                                            {
                                                cmdAdmin.CommandText = t;
                                                cmdAdmin.ExecuteNonQuery();
                                            }
                                            try
                                            {
                                                appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                            }
                                            catch
                                            { }
                                        }
                                        break;
                                    }
                                case 11:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        if (createItems)
                                        {
                                            var cmds = Resources.UpdateToVersion12.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (var t in cmds)
                                            {
                                                cmdAdmin.CommandText = t;
                                                cmdAdmin.ExecuteNonQuery();
                                            }
                                            try
                                            {
                                                appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                            }
                                            catch
                                            { }
                                        }
                                        break;
                                    }
                                case 12:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion13.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 13:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        if (createItems)
                                        {
                                            var cmds = Resources.UpdateToVersion14.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (var t in cmds)
                                            {
                                                cmdAdmin.CommandText = t;
                                                cmdAdmin.ExecuteNonQuery();
                                            }
                                            try
                                            {
                                                appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                            }
                                            catch
                                            { }
                                        }
                                        break;
                                    }
                                case 14:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion15.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 15:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion16.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 16:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion17.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        // From the version-17 step on, appendNewCodes is again
                                        // called outside a try, so a data error ends install with
                                        // false.
                                        if (createItems)
                                        {
                                            appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                        }
                                        break;
                                    }
                                case 17:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion18.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        if (createItems)
                                        {
                                            appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                        }
                                        break;
                                    }
                                case 18:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion19.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        if (createItems)
                                        {
                                            appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                        }
                                        break;
                                    }
                                case 19:
                                    {
                                        // The version-20 step has no seed data.
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion20.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 20:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion21.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        break;
                                    }
                                case 21:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion22.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        if (createItems)
                                        {
                                            // appendNewCodes maps version 22 to the V19 resources,
                                            // so this sends the same XML as the version-19 step.
                                            appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                        }
                                        break;
                                    }
                                case 22:
                                    {
                                        Console.WriteLine("    updating to version {0}", currentVersion + 1);
                                        var cmds = Resources.UpdateToVersion23.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (var t in cmds)
                                        {
                                            cmdAdmin.CommandText = t;
                                            cmdAdmin.ExecuteNonQuery();
                                        }
                                        if (createItems)
                                        {
                                            // Version 23 sends its own V23 resources.
                                            appendNewCodes(csbAdmin.ConnectionString, currentVersion + 1);
                                        }
                                        break;
                                    }
                            }
                            // The counter moves on only after the step finished without an
                            // exception.
                            currentVersion++;
                            // Records the new version with the user name of this process;
                            // getVersion reads it back on the next run.
                            setVersion(cnAdmin, currentVersion, Environment.UserName);
                        }
                    }
                }
                Console.WriteLine("    done");
                // Resets the shared admin catalog to Master before reporting success.
                csbAdmin.InitialCatalog = "Master";
                return true;
            }
            catch (Exception)
            {
            }
            // Reached after an exception in any of the steps above; the cause is not reported,
            // only the console progress shows where the run stopped.
            return false;
        }

        /// <summary>
        /// Asks SQL Server whether the connected login belongs to the given database role. The
        /// batch selects 0 when IS_MEMBER gives NULL, 1 for a member and 2 otherwise, and the
        /// method returns true only for 1. The role name is placed into the batch text as given;
        /// the callers here pass the literal db_owner.
        /// </summary>
        private static bool isMember(SqlConnection sqlConnection, string databaseRole)
        {
            var cmdText = new StringBuilder();
            cmdText.AppendLine("DECLARE @result tinyint;");
            cmdText.AppendLine(String.Format("IF IS_MEMBER(N'{0}') = NULL BEGIN", databaseRole));
            cmdText.AppendLine("  SELECT @result = 0;");
            cmdText.AppendLine("END ELSE BEGIN");
            cmdText.AppendLine("  DECLARE @is_rolemember bit;");
            cmdText.AppendLine(String.Format("  SELECT @is_rolemember = ISNULL(IS_MEMBER(N'{0}'), 0);", databaseRole));
            cmdText.AppendLine("  IF @is_rolemember = 1 BEGIN");
            cmdText.AppendLine("    SELECT @result = 1;");
            cmdText.AppendLine("  END ELSE BEGIN");
            cmdText.AppendLine("    SELECT @result = 2;");
            cmdText.AppendLine("  END");
            cmdText.AppendLine("END");
            cmdText.AppendLine("SELECT @result AS Result;");

            using (var cmd = new SqlCommand(cmdText.ToString(), sqlConnection))
            {
                // A tinyint comes back as a boxed byte, so it is unboxed as byte? first and then
                // widened to int? for the comparison.
                var r = (int?)(byte?)cmd.ExecuteScalar();
                // 0: db role not found
                // 1: is member
                // 2: is NOT a member
                return r == 1;
            }
        }

        /// <summary>
        /// Doubles each ] so the value can sit inside [ ] brackets: a]b becomes a]]b. Null stays
        /// null.
        /// </summary>
        private static string quoteIdentifier(string value)
        {
            return value?.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside N'...': O'Neil becomes O''Neil.
        /// Null stays null.
        /// </summary>
        private static string quoteLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Maps one code row onto an existing object by column name. The typed getters throw on
        /// DBNull, so these columns must be non-null; only PeriodLength is null-checked.
        /// Type-specific fields are set only for their types and otherwise left as they were, which
        /// matters when ReloadCode reuses an existing object.
        /// </summary>
        private static void readCode(IDataReader r, ObisCode obisCode)
        {
            obisCode.GroupA = r.GetByte(r.GetOrdinal("GroupA"));
            obisCode.GroupB = r.GetByte(r.GetOrdinal("GroupB"));
            obisCode.GroupC = r.GetByte(r.GetOrdinal("GroupC"));
            obisCode.GroupD = r.GetByte(r.GetOrdinal("GroupD"));
            obisCode.GroupE = r.GetByte(r.GetOrdinal("GroupE"));
            obisCode.GroupF = r.GetByte(r.GetOrdinal("GroupF"));
            obisCode.Function = (AggregateFunction)r.GetByte(r.GetOrdinal("Function"));
            obisCode.CalculateData = r.GetBoolean(r.GetOrdinal("CalculateData"));
            obisCode.AllowReporting = r.GetBoolean(r.GetOrdinal("AllowReporting"));
            obisCode.Format = (ObisCodeFormat)r.GetByte(r.GetOrdinal("Format"));
            obisCode.Rating = r.GetInt32(r.GetOrdinal("Rating"));
            obisCode.Tariff = r.GetByte(r.GetOrdinal("Tariff"));
            obisCode.Type = (ObisCodeType)r.GetByte(r.GetOrdinal("Type"));
            obisCode.Unit = r.GetString(r.GetOrdinal("Unit"));
            obisCode.IsSystemObject = r.GetBoolean(r.GetOrdinal("IsSystemObject"));
            switch (obisCode.Type)
            {
                case ObisCodeType.LoadProfile:
                case ObisCodeType.CumulatedPeriodMax:
                    // A null PeriodLength falls back to ObisCode.GetDefaultPeriodLength for the
                    // code's group A, the same default saveCode applies when the length is 0.
                    obisCode.PeriodLength = r.IsDBNull(r.GetOrdinal("PeriodLength")) ? ObisCode.GetDefaultPeriodLength((ObisGroupA)obisCode.GroupA) : r.GetInt16(r.GetOrdinal("PeriodLength"));
                    break;
                case ObisCodeType.EnergyFeed:
                    // Interval is read only for energy-feed codes.
                    obisCode.Interval = (ObisIntervals)r.GetByte(r.GetOrdinal("Interval"));
                    break;
                case ObisCodeType.EnergyCounter:
                case ObisCodeType.InstantValue:
                    break;
            }
        }

        /// <summary>
        /// Maps a meter row; the Name column becomes Key, and each string column read here must be
        /// non-null because GetString throws on DBNull.
        /// </summary>
        private static void readEnergyMeter(IDataRecord r, EnergyMeter energyMeter)
        {
            energyMeter.Id = r.GetInt64(r.GetOrdinal("ID"));
            energyMeter.Key = r.GetString(r.GetOrdinal("Name"));
            energyMeter.LoadProfile = r.GetString(r.GetOrdinal("LoadProfile"));
            energyMeter.EnergyCounterT0 = r.GetString(r.GetOrdinal("EnergyCounterT0"));
            energyMeter.EnergyCounterT1 = r.GetString(r.GetOrdinal("EnergyCounterT1"));
            energyMeter.EnergyCounterT2 = r.GetString(r.GetOrdinal("EnergyCounterT2"));
            energyMeter.EnergyCounterT3 = r.GetString(r.GetOrdinal("EnergyCounterT3"));
            energyMeter.EnergyCounterT4 = r.GetString(r.GetOrdinal("EnergyCounterT4"));
            energyMeter.IsSystemObject = r.GetBoolean(r.GetOrdinal("IsSystemObject"));
            energyMeter.PowerUnit = r.GetString(r.GetOrdinal("PowerUnit"));
            energyMeter.WorkUnit = r.GetString(r.GetOrdinal("WorkUnit"));
        }

        /// <summary>
        /// Maps a meter culture row and returns the same object, so the single-row readers can
        /// return it directly.
        /// </summary>
        private static EnergyMeterCulture readEnergyMeterCulture(IDataRecord r, EnergyMeterCulture culture)
        {
            culture.Id = r.GetInt64(r.GetOrdinal("ID"));
            culture.Name = r.GetString(r.GetOrdinal("Name"));
            // Trim strips surrounding whitespace from the stored culture name, so a stored 'de '
            // is read as 'de'.
            culture.Culture = r.GetString(r.GetOrdinal("Culture")).Trim();
            culture.EnergyMeterId = r.GetInt64(r.GetOrdinal("EnergyMeterID"));
            culture.IsSystemObject = r.GetBoolean(r.GetOrdinal("IsSystemObject"));
            return culture;
        }

        /// <summary>
        /// Maps a code culture row and returns the same object; the culture name is trimmed as in
        /// the meter variant.
        /// </summary>
        private static ObisCodeCulture readObisCodeCulture(IDataRecord r, ObisCodeCulture culture)
        {
            culture.Code = r.GetString(r.GetOrdinal("Code"));
            culture.Culture = r.GetString(r.GetOrdinal("Culture")).Trim();
            culture.ShortName = r.GetString(r.GetOrdinal("ShortName"));
            culture.Name = r.GetString(r.GetOrdinal("Name"));
            culture.Description = r.GetString(r.GetOrdinal("Description"));
            culture.IsSystemObject = r.GetBoolean(r.GetOrdinal("IsSystemObject"));
            return culture;
        }

        /// <summary>
        /// Maps an obsolete-code row and returns the same object.
        /// </summary>
        private static ObsoleteObisCode readObsoleteCode(IDataRecord r, ObsoleteObisCode obsoleteCode)
        {
            obsoleteCode.Id = r.GetInt64(r.GetOrdinal("ID"));
            obsoleteCode.OldCode = r.GetString(r.GetOrdinal("OldCode"));
            obsoleteCode.NewCode = r.GetString(r.GetOrdinal("NewCode"));
            obsoleteCode.IsSystemObject = r.GetBoolean(r.GetOrdinal("IsSystemObject"));
            return obsoleteCode;
        }

        /// <summary>
        /// Maps a transformation row. Sources 2 to 5 may be NULL and are then left unchanged on the
        /// object; source 1 and the target are read as non-null strings.
        /// </summary>
        private static Transformation readTransformation(IDataRecord r, Transformation trans)
        {
            trans.Id = r.GetInt64(r.GetOrdinal("ID"));
            trans.Type = (TransformationType)r.GetByte(r.GetOrdinal("Type"));
            trans.SourceCode1 = r.GetString(r.GetOrdinal("SourceCode1"));
            if (!r.IsDBNull(r.GetOrdinal("SourceCode2")))
            {
                trans.SourceCode2 = r.GetString(r.GetOrdinal("SourceCode2"));
            }
            if (!r.IsDBNull(r.GetOrdinal("SourceCode3")))
            {
                trans.SourceCode3 = r.GetString(r.GetOrdinal("SourceCode3"));
            }
            if (!r.IsDBNull(r.GetOrdinal("SourceCode4")))
            {
                trans.SourceCode4 = r.GetString(r.GetOrdinal("SourceCode4"));
            }
            if (!r.IsDBNull(r.GetOrdinal("SourceCode5")))
            {
                trans.SourceCode5 = r.GetString(r.GetOrdinal("SourceCode5"));
            }
            trans.TargetCode = r.GetString(r.GetOrdinal("TargetCode"));
            trans.IsSystemObject = r.GetBoolean(r.GetOrdinal("IsSystemObject"));
            return trans;
        }

        /// <summary>
        /// Writes a code through obis_UpdateCode, keyed by its code text rather than by an id.
        /// Unlike the other save helpers it does not catch, so database errors reach the caller,
        /// where CreateCodes reports them per code; it returns true once the command has run.
        /// </summary>
        private static bool saveCode(ObisCode obisCode, SqlConnection cn)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "obis_UpdateCode";
            cmd.Parameters.Add(new SqlParameter("Code", obisCode.Code));
            cmd.Parameters.Add(new SqlParameter("GroupA", obisCode.GroupA));
            cmd.Parameters.Add(new SqlParameter("GroupB", obisCode.GroupB));
            cmd.Parameters.Add(new SqlParameter("GroupC", obisCode.GroupC));
            cmd.Parameters.Add(new SqlParameter("GroupD", obisCode.GroupD));
            cmd.Parameters.Add(new SqlParameter("GroupE", obisCode.GroupE));
            cmd.Parameters.Add(new SqlParameter("GroupF", obisCode.GroupF));
            cmd.Parameters.Add(new SqlParameter("Function", (byte)obisCode.Function));
            cmd.Parameters.Add(new SqlParameter("CalculateData", obisCode.CalculateData));
            cmd.Parameters.Add(new SqlParameter("AllowReporting", obisCode.AllowReporting));
            cmd.Parameters.Add(new SqlParameter("Format", (byte)obisCode.Format));
            cmd.Parameters.Add(new SqlParameter("Rating", obisCode.Rating));
            cmd.Parameters.Add(new SqlParameter("Tariff", obisCode.Tariff));
            cmd.Parameters.Add(new SqlParameter("Type", (byte)obisCode.Type));
            // Null or empty units are sent as an empty string rather than as NULL.
            cmd.Parameters.Add(new SqlParameter("Unit", (String.IsNullOrEmpty(obisCode.Unit) ? "" : obisCode.Unit)));
            cmd.Parameters.Add(new SqlParameter("IsSystemObject", obisCode.IsSystemObject));
            // Only load profiles and cumulated period maxima carry a period length; a length of 0
            // is replaced by the group-A default and written back to the object before it is sent.
            if (obisCode.IsOfType(ObisCodeType.LoadProfile) || obisCode.IsOfType(ObisCodeType.CumulatedPeriodMax))
            {
                if (obisCode.PeriodLength == 0)
                {
                    obisCode.PeriodLength = ObisCode.GetDefaultPeriodLength((ObisGroupA)obisCode.GroupA);
                }
                cmd.Parameters.Add(new SqlParameter("PeriodLength", obisCode.PeriodLength));
            }
            else
            {
                // Other types send 0. The parameter is typed explicitly because new
                // SqlParameter(name, 0) would bind the literal 0 to the SqlDbType constructor
                // overload instead of treating it as the value.
                cmd.Parameters.Add(new SqlParameter("PeriodLength", SqlDbType.SmallInt));
                cmd.Parameters["PeriodLength"].Value = (short)0;
            }
            // Interval is sent for every type, with whatever value the object holds.
            cmd.Parameters.Add(new SqlParameter("Interval", (byte)obisCode.Interval));

            cmd.ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Inserts when Id is below 1 and updates otherwise; after an insert the new id from the
        /// NewID output parameter is stored in the object. Any exception returns false.
        /// </summary>
        private static bool saveEnergyMeter(SqlConnection cn, EnergyMeter energyMeter)
        {
            try
            {
                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                if (energyMeter.Id < 1)
                {
                    cmd.CommandText = "obis_InsertEnergyMeter";
                    cmd.Parameters.Add(new SqlParameter("NewID", SqlDbType.BigInt));
                    cmd.Parameters["NewID"].Direction = ParameterDirection.Output;
                }
                else
                {
                    cmd.CommandText = "obis_UpdateEnergyMeter";
                    cmd.Parameters.Add(new SqlParameter("ID", energyMeter.Id));
                }
                cmd.Parameters.Add(new SqlParameter("Name", energyMeter.Key));
                cmd.Parameters.Add(new SqlParameter("LoadProfile", energyMeter.LoadProfile));
                cmd.Parameters.Add(new SqlParameter("EnergyCounterT0", energyMeter.EnergyCounterT0));
                cmd.Parameters.Add(new SqlParameter("EnergyCounterT1", energyMeter.EnergyCounterT1));
                cmd.Parameters.Add(new SqlParameter("EnergyCounterT2", energyMeter.EnergyCounterT2));
                cmd.Parameters.Add(new SqlParameter("EnergyCounterT3", energyMeter.EnergyCounterT3));
                cmd.Parameters.Add(new SqlParameter("EnergyCounterT4", energyMeter.EnergyCounterT4));
                cmd.Parameters.Add(new SqlParameter("IsSystemObject", energyMeter.IsSystemObject));
                cmd.Parameters.Add(new SqlParameter("PowerUnit", energyMeter.PowerUnit));
                cmd.Parameters.Add(new SqlParameter("WorkUnit", energyMeter.WorkUnit));
                cmd.ExecuteNonQuery();

                if (energyMeter.Id < 1)
                {
                    // Output parameters are filled once ExecuteNonQuery has finished, so the new
                    // id can be read here.
                    var newID = (long)cmd.Parameters["NewID"].Value;
                    energyMeter.Id = newID;
                }

                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Saves one meter culture under the given meter id. For a stored culture it first reads
        /// the stored row and returns false when that row is system data and ignoreSystemObject is
        /// false; a stored row that no longer exists does not block the update. New cultures are
        /// inserted and get their id back from NewID.
        /// </summary>
        private static bool saveEnergyMeterCulture(SqlConnection cn, long energyMeterId, EnergyMeterCulture culture, bool ignoreSystemObject = false)
        {
            try
            {
                // save new one
                SqlCommand cmd;
                if (culture.Id > 0)
                {
                    var culture2 = getEnergyMeterCulture(cn, culture.Id);
                    if (!ignoreSystemObject && (culture2 != null) && culture2.IsSystemObject) return false;
                }
                cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                if (culture.Id < 1)
                {
                    cmd.CommandText = "obis_InsertEnergyMeterCulture";
                    cmd.Parameters.Add(new SqlParameter("NewID", SqlDbType.BigInt));
                    cmd.Parameters["NewID"].Direction = ParameterDirection.Output;
                }
                else
                {
                    cmd.CommandText = "obis_UpdateEnergyMeterCulture";
                    cmd.Parameters.Add(new SqlParameter("ID", culture.Id));
                }
                cmd.Parameters.Add(new SqlParameter("Name", culture.Name));
                cmd.Parameters.Add(new SqlParameter("Culture", culture.Culture));
                // The meter id comes from the parameter, not from the culture object, so the
                // culture is filed under the meter being saved.
                cmd.Parameters.Add(new SqlParameter("EnergyMeterID", energyMeterId));
                cmd.Parameters.Add(new SqlParameter("IsSystemObject", culture.IsSystemObject));

                cmd.ExecuteNonQuery();

                if (culture.Id < 1)
                {
                    // store new id in object
                    var newID = (long)cmd.Parameters["NewID"].Value;
                    culture.Id = newID;
                }

                return true;
            }
            catch (Exception) { }

            return false;
        }

        private static bool saveEnergyMeterCultures(EnergyMeter meter, SqlConnection cn, bool ignoreSystemObject = false)
        {
            // Each deletion is tried even after an earlier one fails, because & does not
            // short-circuit.
            bool ok = meter.DeletedCultures.Aggregate(true, (current, occ) => current & deleteEnergyMeterCulture(cn, occ.Id, ignoreSystemObject));

            // Saves the current cultures under meter.Id, which must already hold the stored meter
            // id.
            ok = meter.Cultures.Aggregate(ok, (current, occ) => current & saveEnergyMeterCulture(cn, meter.Id, occ, ignoreSystemObject));

            // The deleted list is cleared whatever the results were, so a later call does not
            // repeat these deletions.
            meter.ClearDeletedCultures();

            return ok;
        }

        /// <summary>
        /// Writes one code culture through obis_UpdateCulture, keyed by code and culture name,
        /// without a system-object check on this path. Errors return false.
        /// </summary>
        private static bool saveObisCodeCulture(SqlConnection cn, ObisCodeCulture culture)
        {
            try
            {
                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_UpdateCulture";
                cmd.Parameters.Add(new SqlParameter("Code", culture.Code));
                cmd.Parameters.Add(new SqlParameter("Culture", culture.Culture));
                cmd.Parameters.Add(new SqlParameter("ShortName", culture.ShortName));
                cmd.Parameters.Add(new SqlParameter("Name", culture.Name));
                cmd.Parameters.Add(new SqlParameter("Description", culture.Description));
                cmd.Parameters.Add(new SqlParameter("IsSystemObject", culture.IsSystemObject));

                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Same delete-then-save sequence as saveEnergyMeterCultures; here ignoreSystemObject
        /// affects only the deletions.
        /// </summary>
        private static bool saveObisCodeCultures(ObisCode obisCode, SqlConnection cn, bool ignoreSystemObject = false)
        {
            // update cultures
            bool ok = obisCode.DeletedCultures.Aggregate(true, (current, occ) => current & deleteObisCodeCulture(cn, occ, ignoreSystemObject));

            // The & keeps saving after an earlier failure, and ok ends up true only if every
            // deletion and save succeeded.
            ok = obisCode.Cultures.Aggregate(ok, (current, occ) => current & saveObisCodeCulture(cn, occ));

            obisCode.ClearDeletedCultures();

            return ok;
        }

        /// <summary>
        /// Inserts an obsolete mapping when Id is below 1, storing the new id from NewID, or
        /// updates it by id; errors return false.
        /// </summary>
        private static bool saveObsoleteCode(SqlConnection cn, ObsoleteObisCode obsoleteCode)
        {
            try
            {
                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                if (obsoleteCode.Id < 1)
                {
                    cmd.CommandText = "obis_InsertObsoleteCode";
                    cmd.Parameters.Add(new SqlParameter("NewID", SqlDbType.BigInt));
                    cmd.Parameters["NewID"].Direction = ParameterDirection.Output;
                }
                else
                {
                    cmd.CommandText = "obis_UpdateObsoleteCode";
                    cmd.Parameters.Add(new SqlParameter("ID", obsoleteCode.Id));
                }
                cmd.Parameters.Add(new SqlParameter("OldCode", obsoleteCode.OldCode));
                cmd.Parameters.Add(new SqlParameter("NewCode", obsoleteCode.NewCode));
                cmd.Parameters.Add(new SqlParameter("IsSystemObject", obsoleteCode.IsSystemObject));
                cmd.ExecuteNonQuery();

                if (obsoleteCode.Id < 1)
                {
                    var newId = (long)cmd.Parameters["NewID"].Value;
                    obsoleteCode.Id = newId;
                }

                // all done
                return true;
            }
            catch (Exception) { }

            // failed
            return false;
        }

        /// <summary>
        /// Inserts or updates a transformation in the same way as the other save helpers; empty
        /// optional sources are sent as NULL. A failure writes a trace warning naming source 1 and
        /// the target and returns false.
        /// </summary>
        private static bool saveTransformation(SqlConnection cn, Transformation transformation)
        {
            // create/modify command
            try
            {
                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                if (transformation.Id < 1)
                {
                    cmd.CommandText = "obis_InsertTransformation";
                    cmd.Parameters.Add(new SqlParameter("NewID", SqlDbType.BigInt));
                    cmd.Parameters["NewID"].Direction = ParameterDirection.Output;
                }
                else
                {
                    cmd.CommandText = "obis_UpdateTransformation";
                    cmd.Parameters.Add(new SqlParameter("ID", transformation.Id));
                }
                cmd.Parameters.Add(new SqlParameter("Type", (byte)transformation.Type));
                cmd.Parameters.Add(new SqlParameter("SourceCode1", transformation.SourceCode1));
                // A null or empty source is sent as DBNull, so readTransformation later leaves
                // that slot unset.
                if (!String.IsNullOrEmpty(transformation.SourceCode2))
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode2", transformation.SourceCode2));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode2", SqlDbType.BigInt)).Value = DBNull.Value;
                }
                if (!String.IsNullOrEmpty(transformation.SourceCode3))
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode3", transformation.SourceCode3));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode3", SqlDbType.BigInt)).Value = DBNull.Value;
                }
                if (!String.IsNullOrEmpty(transformation.SourceCode4))
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode4", transformation.SourceCode4));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode4", SqlDbType.BigInt)).Value = DBNull.Value;
                }
                if (!String.IsNullOrEmpty(transformation.SourceCode5))
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode5", transformation.SourceCode5));
                }
                else
                {
                    cmd.Parameters.Add(new SqlParameter("SourceCode5", SqlDbType.BigInt)).Value = DBNull.Value;
                }
                cmd.Parameters.Add(new SqlParameter("TargetCode", transformation.TargetCode));
                cmd.Parameters.Add(new SqlParameter("IsSystemObject", transformation.IsSystemObject));
                cmd.ExecuteNonQuery();

                if (transformation.Id < 1)
                {
                    var newID = (long)cmd.Parameters["NewID"].Value;
                    transformation.Id = newID;
                }

                // all done
                return true;
            }
            catch (Exception)
            {
                Trace.TraceWarning("Exception saving tranformation: SourceCode1=" + transformation.SourceCode1 + " TargetCode=" + transformation.TargetCode);
            }

            // failed
            return false;
        }

        /// <summary>
        /// Inserts a version row with the given number and user through obis_InsertVersion.
        /// </summary>
        private static void setVersion(SqlConnection cn, int version, String userName)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = "[obis_InsertVersion]";
            cmd.Parameters.Add(new SqlParameter("Version", version));
            cmd.Parameters.Add(new SqlParameter("CreatedBy", userName));
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops the procedures and then the tables with one batch each; unlike install's scripts
        /// these are not split on GO. The database itself stays, and exceptions propagate.
        /// </summary>
        private static bool uninstall(SqlConnection cn)
        {
            var cmd = cn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = CommandTimeout;

            // Procedures are dropped before the tables they use.
            cmd.CommandText = Resources.DropProcedures;
            cmd.ExecuteNonQuery();

            cmd.CommandText = Resources.DropTables;
            cmd.ExecuteNonQuery();

            return true;
        }

        #endregion

        /// <summary>
        /// Connection definition for MS-SQL client connections (needs database owner rights)
        /// </summary>
        public static void SetClientConnection(String clientConnectionString)
        {
            // Replaces the cached client builder, so checkClientConnection no longer consults the
            // configuration. An invalid connection string throws from the builder.
            csbClient = new SqlConnectionStringBuilder(clientConnectionString);
        }

        /// <summary>
        /// Gets the UID of the last change log info
        /// </summary>
        internal static Guid LastChangeLogInfoGuid
        {
            // Fetched from the database through GetChangeLogGuid on first read and kept in the
            // field below; InsertChangeLogInfo also writes that field.
            get
            {
                if (lastChangeLogInfoGuid == Guid.Empty)
                {
                    lastChangeLogInfoGuid = GetChangeLogGuid();
                }
                return lastChangeLogInfoGuid;
            }
        }

        /// <summary>
        /// Process-wide cache of the latest change-log GUID.
        /// </summary>
        private static Guid lastChangeLogInfoGuid = Guid.Empty;

        /// <summary>
        /// Gets the UID of the last change log info
        /// </summary>
        public static Guid GetChangeLogGuid()
        {
            // Queries the database on each call; only the LastChangeLogInfoGuid property caches
            // the value.
            return GetChangeLogInfo().Guid;
        }

        /// <summary>
        /// Gets the last change log info
        /// </summary>
        public static ChangeLogInfo GetChangeLogInfo()
        {
            // Reads the newest change-log row through obis_GetLastChangeLog; with no row the
            // returned info keeps its default values.
            SqlConnection cn = null;
            try
            {
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetLastChangeLog";

                var info = new ChangeLogInfo();
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        // The Guid column is read as SqlGuid and unwrapped with Value.
                        info.Guid = r.GetSqlGuid(r.GetOrdinal("Guid")).Value;
                        info.CreatedBy = r.GetString(r.GetOrdinal("CreatedBy"));
                    }
                }

                return info;
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Grant access to the OBIS database for the sql client user, this user must have admin rights!
        /// </summary>
        public static void GrantAccessToSqlLogin()
        {
            // check for parameters
            if (csbAdmin == null)
            {
                // Both builders must be set, normally by Install or the Set methods, before a
                // grant can run.
                throw new InvalidOperationException("The admin connection must be set before calling 'GrantAccessToSqlLogin'");
            }

            if (csbClient == null)
            {
                throw new InvalidOperationException("The client connection must be set before calling 'GrantAccessToSqlLogin'");
            }

            if (csbClient.IntegratedSecurity)
            {
                // An SQL login is required because the helper creates the login with the password
                // from the client connection string.
                throw new InvalidOperationException("The client connection must use SQL-Login");
            }

            // create login and add to OBIS database
            grantAccessToSqlLogin(csbAdmin, csbClient);
        }

        /// <summary>
        /// Grant access to the OBIS database
        /// </summary>
        public static void GrantAccessToWindowsLogin()
        {
            // check for parameters
            if (csbAdmin == null)
            {
                throw new InvalidOperationException("The admin connection must be set before calling 'GrantAccessToWindowsLogin'");
            }

            if (csbClient == null)
            {
                throw new InvalidOperationException("The client connection must be set before calling 'GrantAccessToWindowsLogin'");
            }

            // The Windows path grants the account running this process, taken from
            // Environment.UserDomainName and Environment.UserName, not a user named in the
            // connection string.
            if (!csbClient.IntegratedSecurity)
            {
                throw new InvalidOperationException("The client connection must use NT-Login");
            }

            // create login and add to OBIS database
            grantAccessToWindowsLogin(csbAdmin, csbClient, Environment.UserDomainName, Environment.UserName);
        }

        /// <summary>
        /// Inserts a new change log entry for the given database
        /// </summary>
        public static long InsertChangeLogGuid(Guid guid, String userName)
        {
            // Convenience wrapper that packs the two values into a ChangeLogInfo.
            return InsertChangeLogInfo(new ChangeLogInfo { Guid = guid, CreatedBy = userName });
        }

        /// <summary>
        /// Inserts a new change log entry for the given database
        /// </summary>
        public static long InsertChangeLogInfo(ChangeLogInfo info)
        {
            // Inserts a change-log row and returns the new id from the NewID output parameter; the
            // finally block also stores info.Guid as the cached last GUID before closing the
            // connection.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_InsertChangeLog";
                cmd.Parameters.Add(new SqlParameter("Guid", info.Guid));
                cmd.Parameters.Add(new SqlParameter("CreatedBy", info.CreatedBy));
                cmd.Parameters.Add(new SqlParameter("NewID", SqlDbType.BigInt));
                cmd.Parameters["NewID"].Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();

                // all done
                return (long)cmd.Parameters["NewID"].Value;
            }
            finally
            {
                // close connection
                lastChangeLogInfoGuid = info.Guid;
                cn.Dispose();
            }
        }

        /// <summary>
        /// Install OBIS database and create fundamental data
        /// </summary>
        /// <param name="adminConnectionString">Administrative connection string</param>
        /// <param name="clientConnectionString">client connection string</param>
        /// <returns>Flag whether successful</returns>
        public static bool Install(String adminConnectionString, String clientConnectionString)
        {
            // Installs with seed data, that is with createItems set to true.
            return Install(adminConnectionString, clientConnectionString, true);
        }

        /// <summary>
        /// Install OBIS database and create fundamental data
        /// </summary>
        /// <param name="adminConnectionString">Administrative connection string</param>
        /// <param name="clientConnectionString">client connection string</param>
        /// <param name="createItems">if true fundamental data like codes will also be created</param>
        /// <returns>Flag whether successful</returns>
        public static bool Install(String adminConnectionString, String clientConnectionString, bool createItems)
        {
            // get connection parameter
            SetAdminConnection(adminConnectionString);
            // Both builders are replaced before install runs, so earlier settings and the
            // configuration entry no longer apply.
            SetClientConnection(clientConnectionString);

            // create database and all objects
            return install(createItems);
        }

        /// <summary>
        /// Connection definition for MS-SQL connections for administration purpose
        /// </summary>
        /// <param name="adminConnectionString">connection string settings</param>
        public static void SetAdminConnection(String adminConnectionString)
        {
            // Replaces the admin builder used by install and the grant methods.
            csbAdmin = new SqlConnectionStringBuilder(adminConnectionString);
        }

        /// <summary>
        /// Uninstall OBIS database
        /// </summary>
        /// <param name="adminConnectionString">Administrative connection string</param>
        /// <returns>Flag whether successful</returns>
        public static bool Uninstall(String adminConnectionString)
        {
            // Uses the given admin string directly rather than csbAdmin, so SetAdminConnection is
            // not needed; errors propagate after the connection is disposed.
            SqlConnection cn = null;
            try
            {
                cn = new SqlConnection(adminConnectionString);
                cn.Open();
                return uninstall(cn);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Delete the instance with the given code from the database
        /// </summary>
        /// <param name="code">code to delete</param>
        internal static bool DeleteCode(String code, bool deep, bool ignoreSystemObject = false)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create/modify command
                ObisCode oc = getCode(cn, code);
                // A code that does not exist counts as deleted; a stored system code throws unless
                // ignoreSystemObject is set, and deep is passed to the procedure unchanged.
                if (oc == null) return true;
                if (!ignoreSystemObject && oc.IsSystemObject)
                {
                    throw new Exception("The code is a system object and cannot be deleted!");
                }

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_DeleteCode";
                cmd.Parameters.Add(new SqlParameter("Code", oc.Code));
                cmd.Parameters.Add(new SqlParameter("Deep", deep));

                cmd.ExecuteNonQuery();
                return true;
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Delete the instance with the given id from the database
        /// </summary>
        /// <param name="id">id to delete</param>
        internal static bool DeleteEnergyMeter(long id, bool ignoreSystemObject = false)
        {
            // Negative ids return true without touching the database; id 0 is still looked up.
            if (id < 0) return true;

            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create/modify command
                EnergyMeter oc = getEnergyMeter(cn, id);
                // A missing meter counts as deleted; a stored system meter throws unless
                // ignoreSystemObject is set.
                if (oc == null) return true;
                if (!ignoreSystemObject && oc.IsSystemObject)
                {
                    throw new Exception("The energy meter is a system object and cannot be deleted!");
                }

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_DeleteEnergyMeter";
                cmd.Parameters.Add(new SqlParameter("ID", oc.Id));

                cmd.ExecuteNonQuery();
                return true;
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Delete the instance with the given id from the database
        /// </summary>
        /// <param name="id">id to delete</param>
        internal static bool DeleteObsoleteCode(long id, bool ignoreSystemObject = false)
        {
            // Negative ids return true without a database call, as for meters.
            if (id < 0) return true;

            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create/modify command
                ObsoleteObisCode obc = getObsoleteCode(cn, id);
                // A missing mapping counts as deleted; a stored system mapping throws unless
                // ignoreSystemObject is set.
                if (obc == null) return true;
                if (!ignoreSystemObject && obc.IsSystemObject)
                {
                    throw new Exception("The obsolete code is a system object and cannot be deleted!");
                }

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_DeleteObsoleteCode";
                cmd.Parameters.Add(new SqlParameter("ID", obc.Id));

                cmd.ExecuteNonQuery();
                return true;
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Delete the instance with the given id from the database
        /// </summary>
        /// <param name="id">id to delete</param>
        internal static bool DeleteTransformation(long id, bool ignoreSystemObject = false)
        {
            // Negative ids return true without a database call, as for meters.
            if (id < 0) return true;

            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create/modify command
                Transformation oc = getTransformation(cn, id);
                // A missing transformation counts as deleted; a stored system transformation
                // throws unless ignoreSystemObject is set.
                if (oc == null) return true;
                if (!ignoreSystemObject && oc.IsSystemObject)
                {
                    throw new Exception("The transformation is a system object and cannot be deleted!");
                }

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_DeleteTransformation";
                cmd.Parameters.Add(new SqlParameter("ID", oc.Id));

                cmd.ExecuteNonQuery();
                return true;
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get a singel ObisCode by OBIS ID
        /// </summary>
        /// <param name="groupA">OBIS ID group A</param>
        /// <param name="groupB">OBIS ID group B</param>
        /// <param name="groupC">OBIS ID group C</param>
        /// <param name="groupD">OBIS ID group D</param>
        internal static ObisCode GetCode(byte groupA, byte groupB, byte groupC, byte groupD)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                // Four groups select the short-format lookup; the five- and six-group overloads
                // below use the medium and long procedures. getCode maps the first row and its
                // cultures, or returns null.
                cmd.CommandText = "obis_GetShortCodeFormat";
                cmd.Parameters.Add(new SqlParameter("GroupA", groupA));
                cmd.Parameters.Add(new SqlParameter("GroupB", groupB));
                cmd.Parameters.Add(new SqlParameter("GroupC", groupC));
                cmd.Parameters.Add(new SqlParameter("GroupD", groupD));
                return getCode(cn, cmd);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get a singel ObisCode by OBIS ID
        /// </summary>
        /// <param name="groupA">OBIS ID group A</param>
        /// <param name="groupB">OBIS ID group B</param>
        /// <param name="groupC">OBIS ID group C</param>
        /// <param name="groupD">OBIS ID group D</param>
        /// <param name="groupE">OBIS ID group E</param>
        internal static ObisCode GetCode(byte groupA, byte groupB, byte groupC, byte groupD, byte groupE)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                // Five groups select the medium-format lookup.
                cmd.CommandText = "obis_GetMediumCodeFormat";
                cmd.Parameters.Add(new SqlParameter("GroupA", groupA));
                cmd.Parameters.Add(new SqlParameter("GroupB", groupB));
                cmd.Parameters.Add(new SqlParameter("GroupC", groupC));
                cmd.Parameters.Add(new SqlParameter("GroupD", groupD));
                cmd.Parameters.Add(new SqlParameter("GroupE", groupE));
                return getCode(cn, cmd);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get a singel ObisCode by OBIS ID
        /// </summary>
        /// <param name="groupA">OBIS ID group A</param>
        /// <param name="groupB">OBIS ID group B</param>
        /// <param name="groupC">OBIS ID group C</param>
        /// <param name="groupD">OBIS ID group D</param>
        /// <param name="groupE">OBIS ID group E</param>
        /// <param name="groupF">OBIS ID group F</param>
        internal static ObisCode GetCode(byte groupA, byte groupB, byte groupC, byte groupD, byte groupE, byte groupF)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                // Six groups select the long-format lookup.
                cmd.CommandText = "obis_GetLongCodeFormat";
                cmd.Parameters.Add(new SqlParameter("GroupA", groupA));
                cmd.Parameters.Add(new SqlParameter("GroupB", groupB));
                cmd.Parameters.Add(new SqlParameter("GroupC", groupC));
                cmd.Parameters.Add(new SqlParameter("GroupD", groupD));
                cmd.Parameters.Add(new SqlParameter("GroupE", groupE));
                cmd.Parameters.Add(new SqlParameter("GroupF", groupF));
                return getCode(cn, cmd);
            }
            finally
            {
                // close connection
                cn?.Dispose();
            }
        }

        /// <summary>
        /// Get a singel ObisCode by OBIS ID
        /// </summary>
        /// <param name="code">code or shortname</param>
        internal static ObisCode GetCode(String code)
        {
            // Opens a client connection and delegates to getCode with the given text as the Code
            // parameter.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getCode(cn, code);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all ObisCodes in the database
        /// </summary>
        internal static ObisCode[] GetCodes()
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                // Returns the codes with their cultures, one culture query per code.
                cmd.CommandText = "obis_GetCodes";
                return getCodes(cn, cmd);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all ObisCodes of the given type
        /// </summary>
        /// <param name="type">coode type</param>
        internal static ObisCode[] GetCodes(ObisCodeType type)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetCodesByType";
                // The enum is sent as its byte value, matching how saveCode stores Type.
                cmd.Parameters.Add(new SqlParameter("Type", (byte)type));
                return getCodes(cn, cmd);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all ObisCodes within the given OBIS-Group GroupA
        /// </summary>
        /// <param name="obisGroupA">OBIS-Group GroupA</param>
        internal static ObisCode[] GetCodes(ObisGroupA obisGroupA)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetCodesByGroupA";
                // Group A is sent as its byte value.
                cmd.Parameters.Add(new SqlParameter("GroupA", (byte)obisGroupA));
                return getCodes(cn, cmd);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all ObisCodes within the given OBIS-Group GroupA and ObisCode type
        /// </summary>
        /// <param name="obisGroupA">OBIS-Group GroupA</param>
        /// <param name="type">OBIS code type</param>
        internal static ObisCode[] GetCodes(ObisGroupA obisGroupA, ObisCodeType type)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                // Both filters are sent as byte values.
                cmd.CommandText = "obis_GetCodesByGroupAAndType";
                cmd.Parameters.Add(new SqlParameter("GroupA", (byte)obisGroupA));
                cmd.Parameters.Add(new SqlParameter("Type", (byte)type));
                return getCodes(cn, cmd);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get a singel EnergyMeter by ID
        /// </summary>
        /// <param name="id">database id</param>
        internal static EnergyMeter GetEnergyMeter(long id)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getEnergyMeter(cn, id);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all EnergyMeters in the database
        /// </summary>
        internal static EnergyMeter[] GetEnergyMeters()
        {
            // May return null, because getEnergyMeters returns null when its query fails.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getEnergyMeters(cn);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get a singel ObsoleteObisCode
        /// </summary>
        /// <param name="id">database id</param>
        internal static ObsoleteObisCode GetObsoleteCode(long id)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getObsoleteCode(cn, id);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all ObsoleteObisCode in the database
        /// </summary>
        internal static ObsoleteObisCode[] GetObsoleteCodes()
        {
            // May return null, because getObsoleteCodes returns null when its query fails.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getObsoleteCodes(cn);
            }
            finally
            {
                // close connection
                cn?.Dispose();
            }
        }

        /// <summary>
        /// Get a singel Transformation by database ID
        /// </summary>
        /// <param name="id">database id</param>
        internal static Transformation GetTransformation(long id)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getTransformation(cn, id);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all transformations belonging to (or targeting) the given ObisCode
        /// </summary>
        internal static Transformation[] GetTransformations(String code)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // create command
                return getTransformations(cn, code);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Get all transformations in the database
        /// </summary>
        internal static Transformation[] GetTransformations()
        {
            // Delegates with String.Empty as the code.
            return GetTransformations(String.Empty);
        }

        /// <summary>
        /// Reload defined ObisCode data
        /// </summary>
        /// <param name="oc">object code to reload</param>
        internal static void ReloadCode(ObisCode oc)
        {
            // Refreshes an existing object in place: header fields from obis_GetCode when a row
            // exists, then the cultures. Without a row the header stays as it was, but the
            // cultures are still replaced by the query result.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // read new header data
                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_GetCode";
                cmd.Parameters.Add(new SqlParameter("Code", oc.Code));
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        readCode(r, oc);
                    }
                }

                // read new cultures
                oc.SetCultures(getObisCodeCultures(cn, oc.Code));
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Save the given ObisCode to the database
        /// </summary>
        /// <param name="code">object to save</param>
        /// <param name="ignoreSystemObject">flag whether system object should be ignored</param>
        internal static bool SaveCode(ObisCode code, bool ignoreSystemObject = false)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // save code
                ObisCode oc2 = getCode(cn, code.Code);
                if (!ignoreSystemObject && (oc2 != null) && oc2.IsSystemObject)
                {
                    throw new Exception("The code is a system object and cannot be changed!");
                }
                // saveCode throws on database errors, so this either returns true or throws.
                return saveCode(code, cn);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Savel all cultures of the given ObisCode
        /// </summary>
        /// <param name="code">object holding the cultures</param>
        /// <param name="ignoreSystemObject">flag whether system object should be ignored</param>
        internal static bool SaveCodeCultures(ObisCode code, bool ignoreSystemObject = false)
        {
            // Deletes the code's removed cultures and saves its current ones on one connection.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // save cultures
                return saveObisCodeCultures(code, cn, ignoreSystemObject);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Save the given EnergyMeter to the database
        /// </summary>
        /// <param name="energyMeter">object to save</param>
        /// <param name="ignoreSystemObject">flag whether system object should be ignored</param>
        internal static bool SaveEnergyMeter(EnergyMeter energyMeter, bool ignoreSystemObject = false)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // save object
                if (energyMeter.Id > 0)
                {
                    // An existing id without a stored row returns false rather than inserting; ids
                    // below 1 go straight to the insert path.
                    EnergyMeter m2 = getEnergyMeter(cn, energyMeter.Id);
                    if (m2 == null) return false;
                    if (!ignoreSystemObject && m2.IsSystemObject)
                    {
                        throw new Exception("The energy meter is a system object and cannot be changed!");
                    }
                }
                return saveEnergyMeter(cn, energyMeter);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Savel all cultures of the given EnergyMeter
        /// </summary>
        /// <param name="code">object holding the cultures</param>
        /// <param name="ignoreSystemObject">flag whether system object should be ignored</param>
        internal static bool SaveEnergyMeterCultures(EnergyMeter code, bool ignoreSystemObject = false)
        {
            // Deletes the meter's removed cultures and saves its current ones; the meter itself
            // must have been saved so its Id is set.
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // save cultures
                return saveEnergyMeterCultures(code, cn, ignoreSystemObject);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Save the given ObsoleteObisCode to the database
        /// </summary>
        /// <param name="obsoleteCode">object to save</param>
        /// <param name="ignoreSystemObject">flag whether system object should be ignored</param>
        internal static bool SaveObsoleteCode(ObsoleteObisCode obsoleteCode, bool ignoreSystemObject = false)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // save object
                if (obsoleteCode.Id > 0)
                {
                    // As for meters, an id without a stored row returns false and ids below 1 are
                    // inserted.
                    ObsoleteObisCode m2 = getObsoleteCode(cn, obsoleteCode.Id);
                    if (m2 == null) return false;
                    if (!ignoreSystemObject && m2.IsSystemObject)
                    {
                        throw new Exception("The obsolete code is a system object and cannot be changed!");
                    }
                }
                return saveObsoleteCode(cn, obsoleteCode);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Save the given Transformation to the database
        /// </summary>
        /// <param name="transformation">object to save</param>
        /// <param name="ignoreSystemObject">flag whether system object should be ignored</param>
        internal static bool SaveTransformation(Transformation transformation, bool ignoreSystemObject = false)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // save object
                if (transformation.Id > 0)
                {
                    // As for meters, an id without a stored row returns false and ids below 1 are
                    // inserted.
                    Transformation t2 = getTransformation(cn, transformation.Id);
                    if (t2 == null) return false;
                    if (!ignoreSystemObject && t2.IsSystemObject)
                    {
                        throw new Exception("The transformation is a system object and cannot be changed!");
                    }
                }
                return saveTransformation(cn, transformation);
            }
            finally
            {
                // close connection
                cn.Dispose();
            }
        }

        /// <summary>
        /// Change the period length of all load profiles in the database for the given ObisCode group A
        /// </summary>
        /// <param name="obisGroupA">OBIS code group A</param>
        /// <param name="periodLength">period length</param>
        internal static bool ChangePeriodLengthByGroupAAndType(ObisGroupA obisGroupA, short periodLength)
        {
            SqlConnection cn = null;
            try
            {
                // create connection
                cn = new SqlConnection(checkClientConnection().ConnectionString);
                cn.Open();

                // update load profile
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = CommandTimeout;
                cmd.CommandText = "obis_ChangePeriodLengthByGroupAAndType";
                // The GroupA enum value is passed as the parameter value, and the procedure runs
                // twice on the same command: first for load profiles, then for cumulated period
                // maxima.
                cmd.Parameters.Add(new SqlParameter("GroupA", obisGroupA));
                cmd.Parameters.Add(new SqlParameter("PeriodLength", periodLength));
                cmd.Parameters.Add(new SqlParameter("Type", (byte)ObisCodeType.LoadProfile));
                cmd.ExecuteNonQuery();

                // Only Type changes between the two calls; they run as separate statements without
                // a transaction, so the first update stays if the second fails.
                cmd.Parameters["Type"].Value = (byte)ObisCodeType.CumulatedPeriodMax;
                cmd.ExecuteNonQuery();

                // done
                return true;
            }
            finally
            {
                // close connection
                cn?.Dispose();
            }
        }
    }
}
