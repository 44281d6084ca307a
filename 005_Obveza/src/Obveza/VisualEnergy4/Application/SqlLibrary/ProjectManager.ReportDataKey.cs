/*
 * Builds and parses the text keys for energy data reports: a key starts with the word
 * EnergyDataReport, followed by semicolon-separated Name=Value pairs. GetEnergyDataReportKey
 * formats the values with the invariant culture. ParseEnergyDataReportKey reverses this: property
 * names may come in any order and in any letter case. It throws InvalidEnergyDataReportKey when
 * the layout is wrong or a required value is missing. GetDataFormat and GetUserMediumGuid run the
 * full parse and return one field, so any key they accept has passed the same checks.
 */
using System;
using System.Globalization;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {
        public static class ReportDataKey
        {
            #region "Classes"
            /// <summary>
            /// Thrown by the parser when the section count, the key name or a property name is
            /// wrong, or when a required value is missing; failures inside Guid, int.Parse,
            /// Enum.Parse or Substring reach the caller as their own exception types instead.
            /// </summary>
            public class InvalidEnergyDataReportKey : Exception
            {
                public InvalidEnergyDataReportKey()
                {
                }

                public InvalidEnergyDataReportKey(string message)
                    : base(message)
                {
                }
            }


            #endregion //"Classes"

            /// <summary>
            /// Eleven placeholders, the name plus ten properties; the closing ';' leaves an empty
            /// section, which the parser drops with RemoveEmptyEntries. Both dates lose their
            /// seconds, so two times within the same minute give the same key.
            /// </summary>
            private const string EnergyDataReportKeyPattern = "EnergyDataReport;ObjectId={0};ObjectType={1};ReportType={2};ObisGroupA={3};ObisCode={4};FirstDate={5:yyyyMMdd-HHmm};LastDate={6:yyyyMMdd-HHmm};Culture={7};UICulture={8};Dataformat={9};UserMediumId={10};";

            /// <summary>
            /// Written into the key by member name and read back with Enum.Parse, so renaming a
            /// member stops keys that carry the old name from parsing.
            /// </summary>
            public enum DataFormat
            {
                PDF,
                CSV,
                TSV,
                Text,
                HTML,
                XML
            }

            public static string GetEnergyDataReportKey(Guid objectGuid, ObjectType objectType, int reportType, ObisGroupA obisGroupA, ObisCode obisCode, DateTime firstDate, DateTime lastDate, string culture, string uiCulture, DataFormat dataFormat, Guid userMediumGuid)
            {
                // objectType and dataFormat are formatted by enum name, while obisGroupA is cast
                // to int; Enum.Parse and int.Parse in the parser accept these forms. obisCode is
                // written through string formatting and is read back through ObisCode.FindCode.
                return string.Format(CultureInfo.InvariantCulture, EnergyDataReportKeyPattern, objectGuid, objectType, reportType, (int)obisGroupA, obisCode, firstDate, lastDate, culture, uiCulture, dataFormat, userMediumGuid);
            }




            /// <summary>
            /// ParseEnergyDataReportKey
            /// </summary>
            /// <param name="key"></param>
            /// <param name="objectGuid"></param>
            /// <param name="objectType"></param>
            /// <param name="reportType"></param>
            /// <param name="obisGroupA"></param>
            /// <param name="obisCode"></param>
            /// <param name="firstDate"></param>
            /// <param name="lastDate"></param>
            /// <param name="culture"></param>
            /// <param name="uiCulture"></param>
            /// <param name="dataFormat"></param>
            /// <param name="userMediumGuid"></param>
            public static void ParseEnergyDataReportKey(string key, out Guid objectGuid, out ObjectType objectType, out int reportType, out ObisGroupA obisGroupA, out ObisCode obisCode, out DateTime firstDate, out DateTime lastDate, out string culture, out string uiCulture, out DataFormat dataFormat, out Guid userMediumGuid)
            {
                // A full key gives 11 non-empty sections; the check needs only 10, so a key
                // lacking one property still passes this step and is judged by the checks after
                // the loop.
                string[] sections = key.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (sections.Length < 10)
                {
                    throw new InvalidEnergyDataReportKey(string.Format("Invalid datakey, at least 10 sections expected, {0} sections found", sections.Length));
                }

                // These defaults double as markers for a missing value at the final check.
                // objectType, obisGroupA, dataFormat and userMediumGuid are not checked there, so
                // when their property is absent they silently keep these values.
                objectGuid = Guid.Empty;
                reportType = -1;
                obisGroupA = (ObisGroupA)0;
                obisCode = ObisCode.Empty;
                firstDate = DateTime.MinValue;
                lastDate = DateTime.MinValue;
                objectType = ObjectType.All;
                culture = "";
                uiCulture = "";
                dataFormat = DataFormat.PDF;
                userMediumGuid = Guid.Empty;

                foreach (string section in sections)
                {
                    // Only the key-name section has no '='; any section of that kind must read
                    // EnergyDataReport, compared case-insensitively. A value holding a further '='
                    // is cut at it, because only settings[1] is read.
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLowerInvariant() != "energydatareport")
                            throw new InvalidEnergyDataReportKey(string.Format("Invalid name of datakey: '{0}', expected 'EnergyDataReport'", settings[0]));
                    }
                    else
                    {
                        // Names match case-insensitively; if a property appears twice, its last
                        // value wins, and any name not listed throws.
                        switch (settings[0].ToLowerInvariant())
                        {
                            case "objectid":
                                objectGuid = new Guid(settings[1]);
                                break;
                            case "objecttype":
                                // Enum.Parse here accepts either a member name or a number, but
                                // the name must match its case exactly.
                                objectType = (ObjectType)Enum.Parse(typeof(ObjectType), settings[1]);
                                break;
                            case "reporttype":
                                reportType = int.Parse(settings[1]);
                                break;
                            case "obisgroupa":
                                obisGroupA = (ObisGroupA)int.Parse(settings[1]);
                                break;
                            case "obiscode":
                                obisCode = ObisCode.FindCode(settings[1]);
                                break;
                            case "firstdate":
                                // The yyyyMMdd-HHmm text is read by position: year at 0-3, month
                                // 4-5, day 6-7, the '-' at 8 is skipped, hour 9-10, minutes 11-12,
                                // seconds set to 0; e.g. a time part of 1545 becomes 15:45:00. A
                                // value shorter than 13 characters makes Substring throw.
                                firstDate = new DateTime(
                                   int.Parse(settings[1].Substring(0, 4)),
                                   int.Parse(settings[1].Substring(4, 2)),
                                   int.Parse(settings[1].Substring(6, 2)),
                                   int.Parse(settings[1].Substring(9, 2)),
                                   int.Parse(settings[1].Substring(11, 2)),
                                   0);
                                break;
                            case "lastdate":
                                lastDate = new DateTime(
                                   int.Parse(settings[1].Substring(0, 4)),
                                   int.Parse(settings[1].Substring(4, 2)),
                                   int.Parse(settings[1].Substring(6, 2)),
                                   int.Parse(settings[1].Substring(9, 2)),
                                   int.Parse(settings[1].Substring(11, 2)),
                                   0);
                                break;
                            case "culture":
                                culture = settings[1];
                                break;
                            case "uiculture":
                                uiCulture = settings[1];
                                break;
                            case "dataformat":
                                dataFormat = (DataFormat)Enum.Parse(typeof(DataFormat), settings[1]);
                                break;
                            case "usermediumid":
                                userMediumGuid = new Guid(settings[1]);
                                break;
                            default:
                                throw new InvalidEnergyDataReportKey(string.Format("Invalid property: {0}, expected 'ObjectId | ObjectType | ReportType | ObisGroupA | ObisCode | FirstDate | LastDate | Culture | UICulture'", settings[0]));
                        }
                    }
                }
                // Required are ObjectId, ReportType, ObisCode, both dates, Culture and UICulture;
                // a key that sets ReportType=-1 is also rejected, since -1 is the missing marker.
                if (objectGuid.Equals(Guid.Empty) || reportType == -1 || obisCode == ObisCode.Empty || firstDate == DateTime.MinValue || lastDate == DateTime.MinValue || culture == "" || uiCulture == "")
                {
                    throw new InvalidEnergyDataReportKey(string.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Only dataFormat is returned, yet the whole key is validated, so an otherwise broken
            /// key throws here too; without a Dataformat property the result is PDF.
            /// </summary>
            public static DataFormat GetDataFormat(string key)
            {
                Guid objectGuid;
                ObjectType objectType;
                int reportType;
                ObisGroupA obisGroupA;
                ObisCode obisCode;
                DateTime firstDate, lastDate;
                string culture;
                string uiCulture;
                DataFormat dataFormat;
                Guid userMediumGuid;

                objectGuid = Guid.Empty;
                reportType = -1;
                obisGroupA = (ObisGroupA)0;
                obisCode = ObisCode.Empty;
                firstDate = DateTime.MinValue;
                lastDate = DateTime.MinValue;
                objectType = ObjectType.All;
                culture = "";
                uiCulture = "";
                dataFormat = DataFormat.PDF;
                userMediumGuid = Guid.Empty;

                ParseEnergyDataReportKey(key,
                    out objectGuid, out objectType, out reportType,
                    out obisGroupA, out obisCode,
                    out firstDate, out lastDate,
                    out culture, out uiCulture, out dataFormat, out userMediumGuid);

                return dataFormat;
            }

            /// <summary>
            /// Returns Guid.Empty when the key has no UserMediumId property, because that field is
            /// not among the required ones.
            /// </summary>
            public static Guid GetUserMediumGuid(string key)
            {
                Guid objectGuid;
                ObjectType objectType;
                int reportType;
                ObisGroupA obisGroupA;
                ObisCode obisCode;
                DateTime firstDate, lastDate;
                string culture;
                string uiCulture;
                DataFormat dataFormat;
                Guid userMediumGuid;

                objectGuid = Guid.Empty;
                reportType = -1;
                obisGroupA = (ObisGroupA)0;
                obisCode = ObisCode.Empty;
                firstDate = DateTime.MinValue;
                lastDate = DateTime.MinValue;
                objectType = ObjectType.All;
                culture = "";
                uiCulture = "";
                dataFormat = DataFormat.PDF;
                userMediumGuid = Guid.Empty;

                ParseEnergyDataReportKey(key,
                    out objectGuid, out objectType, out reportType,
                    out obisGroupA, out obisCode,
                    out firstDate, out lastDate,
                    out culture, out uiCulture, out dataFormat, out userMediumGuid);

                return userMediumGuid;
            }
        }



    }
}
