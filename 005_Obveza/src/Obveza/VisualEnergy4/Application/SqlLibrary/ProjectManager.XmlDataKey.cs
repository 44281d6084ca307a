/*
 * Builds and parses the text keys under which several kinds of stored data are looked up: sector
 * reads, namespaces, device views and templates, device properties and property pages, eBus master
 * backups, web charts and meter reading data. Each key is a name followed by semicolon-separated
 * Name=Value pairs, and each builder is matched by a Parse method that takes it apart. The parsers
 * all follow one scheme: split on ';', require a minimum section count, and require any section
 * without '=' to be the expected name. Sections with '=' go to a case-insensitive property switch,
 * where unknown names throw InvalidDataKeyException. After the loop, required outputs still at
 * their initial value are rejected.
 */
using System;
using System.Globalization;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {
        public static class XmlDataKey
        {
            /// <summary>
            /// Thrown for a wrong section count, key name, namespace or backup type, for an unknown
            /// property, and for missing required values; errors from new Guid, new Version, new
            /// CultureInfo or byte.Parse propagate as their own types.
            /// </summary>
            public class InvalidDataKeyException : Exception
            {
                public InvalidDataKeyException()
                {
                }

                public InvalidDataKeyException(string message)
                    : base(message)
                {
                }
            }

            /// <summary>
            /// A fixed key with no parameters, so it has no Parse method here.
            /// </summary>
            public const string DeviceClassesConfigKey = "DeviceClassesConfig";
            /// <summary>
            /// Unlike the report keys, these patterns have no trailing ';'. The parsers split
            /// without dropping empty entries, so a trailing ';' would give an empty section, and
            /// that section fails the key-name check.
            /// </summary>
            private const string ReadSectorsPattern = "ReadSectors;DistributionPlanGuid={0}";
            /// <summary>
            /// Type is a literal in these patterns; ParseDeviceListNamespaceKey and
            /// ParseDatapointNamespaceKey each accept only their own Type value, so the two
            /// namespace kinds cannot be confused.
            /// </summary>
            private const string DeviceListNamespacePattern = "Namespace;Type=DeviceList;EbusMasterGuid={0};Version={1}";
            private const string DatapointNamespacePattern = "Namespace;Type=Datapoint;ClassGuid={0};Version={1};Culture={2}";

            private const string DeviceViewPattern = "DeviceView;ClassGuid={0};Version={1};Culture={2}";
            private const string DeviceViewTemplatePattern = "DeviceViewTemplate;Version={0};Culture={1}";

            /// <summary>
            /// ChangeSet is written as a decimal byte, 0 to 255; the parser treats 255 as its
            /// missing marker.
            /// </summary>
            private const string DevicePropertiesPattern = "DeviceProperties;DeviceGuid={0};ChangeSet={1}";
            private const string DevicePropertyPagesPattern = "DevicePropertyPages;ClassGuid={0};Version={1};Culture={2}";

            /// <summary>
            /// The Type value eBus-Master contains '-', which the split on '=' and ';' leaves
            /// intact, so the parser can compare it whole.
            /// </summary>
            private const string EbmConfigBackupPattern = "Backup;Type=eBus-Master;EbusMasterGuid={0}";

            /// <summary>
            /// ProjectID and ID are free text; a value containing ';' or '=' changes how the parser
            /// splits the key.
            /// </summary>
            private const string WebChartInfoListPattern = "WebChartInfoList;ProjectID={0}";
            private const string WebChartPattern = "WebChart;ID={0}";

            #region "MeterReadingService"
            private const string MeterReadingDataPattern = "MeterReadingData;UserName={0}";
            private const string MeterReadingDataHashPattern = "MeterReadingDataHash;UserName={0}";
            private const string MeterReadingStatusPattern = "MeterReadingStatus;UserName={0}";
            #endregion //"MeterReadingService"

            /// <summary>
            /// The Guid is written in its default hyphenated form, which new Guid in
            /// ParseReadSectorsKey reads back.
            /// </summary>
            public static string GetReadSectorsKey(Guid distributionPlanGuid)
            {
                return String.Format(ReadSectorsPattern, distributionPlanGuid);
            }
            
            /// <summary>
            /// Expects ReadSectors plus one DistributionPlanGuid property, and sets
            /// distributionPlanGuid, or throws.
            /// </summary>
            public static void ParseReadSectorsKey(string key, out Guid distributionPlanGuid)
            {
                // The split keeps empty entries, so ";;" or a trailing ';' gives an empty section,
                // and that section fails the key-name check below.
                string[] sections = key.Split(";".ToCharArray());
                // A minimum, not an exact count: extra sections pass this step and are then judged
                // one by one in the loop.
                if (sections.Length < 2)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 2 sections expected, {0} sections found", sections.Length));
                }

                // Guid.Empty serves as the missing marker, so a key that states an all-zero guid
                // is rejected at the end just like one without the property.
                distributionPlanGuid = Guid.Empty;
                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    // The name comparison ignores case, so "readsectors;distributionplanguid=..."
                    // parses as well; the name may appear more than once and at any position.
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "readsectors")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'ReadSectors'", settings[0]));
                    }
                    else if (settings[0].ToLower() == "distributionplanguid")
                    {
                        // A malformed guid throws FormatException from the Guid constructor, not
                        // InvalidDataKeyException; if the property is repeated, its last value
                        // wins.
                        distributionPlanGuid = new Guid(settings[1]);
                    }
                    else
                    {
                        throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'DistributionPlanGuid'", settings[0]));
                    }
                }
                if (distributionPlanGuid.Equals(Guid.Empty))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            public static string GetDeviceListNamespaceKey(Guid ebusMasterGuid, Version version)
            {
                return String.Format(DeviceListNamespacePattern, ebusMasterGuid, version);
            }

            /// <summary>
            /// Only the culture name is stored, e.g. de-DE, and it is restored by new CultureInfo;
            /// the invariant culture's name is empty, which would leave "Culture=" with an empty
            /// value.
            /// </summary>
            public static string GetDatapointNamespaceKey(Guid deviceClassGuid, Version version, CultureInfo ci)
            {
                return String.Format(DatapointNamespacePattern, deviceClassGuid, version, ci.Name);
            }

            public static string GetDeviceViewKey(Guid deviceClassGuid, Version version, CultureInfo ci)
            {
                return String.Format(DeviceViewPattern, deviceClassGuid, version, ci.Name);
            }

            public static string GetDeviceViewTemplateKey(Version version, CultureInfo ci)
            {
                return String.Format(DeviceViewTemplatePattern, version, ci.Name);
            }

            /// <summary>
            /// changeSet is written as a plain decimal number, which byte.Parse reads back;
            /// ParseDevicePropertiesKey rejects the value 255.
            /// </summary>
            public static string GetDevicePropertiesKey(Guid deviceGuid, byte changeSet)
            {
                return String.Format(DevicePropertiesPattern, deviceGuid, changeSet);
            }

            /// <summary>
            /// The guid passed in is written under the ClassGuid property, which
            /// ParseDevicePropertyPagesKey returns as classGuid.
            /// </summary>
            public static string GetDevicePropertyPagesKey(Guid deviceGuid, Version version, CultureInfo ci)
            {
                return String.Format(DevicePropertyPagesPattern, deviceGuid, version, ci.Name);
            }

            public static string GetEbmConfigBackupKey(Guid ebusMasterGuid)
            {
                return String.Format(EbmConfigBackupPattern, ebusMasterGuid);
            }

            /// <summary>
            /// projectID is inserted as given; a null value formats as empty text, which
            /// ParseWebChartInfoListKey then rejects as missing.
            /// </summary>
            public static string GetWebChartInfoListKey(string projectID)
            {
                return String.Format(WebChartInfoListPattern, projectID);
            }

            public static string GetWebChartKey(string webChartID)
            {
                return String.Format(WebChartPattern, webChartID);
            }

            #region "MeterReadingService"
            /// <summary>
            /// The user name is inserted verbatim; ParseMeterReadingKey takes it back only if it
            /// holds no ';' and no '='.
            /// </summary>
            public static string GetMeterReadingKey(string userName)
            {
                return String.Format(MeterReadingDataPattern, userName);
            }
            public static string GetMeterReadingHashKey(string userName)
            {
                return String.Format(MeterReadingDataHashPattern, userName);
            }
            /// <summary>
            /// GetMeterReadingStatusKey
            /// </summary>
            /// <param name="userName"></param>
            /// <returns></returns>
            public static string GetMeterReadingStatusKey(string userName)
            {
                return String.Format(MeterReadingStatusPattern, userName);
            }
            #endregion //"MeterReadingService"

            /// <summary>
            /// Needs Namespace, Type=DeviceList (any case), EbusMasterGuid and Version;
            /// namespaceType returns the Type text as written in the key.
            /// </summary>
            public static void ParseDeviceListNamespaceKey(string key, out string namespaceType, out Guid ebusMasterGuid, out Version version)
            {
                string[] sections = key.Split(";".ToCharArray());
                // Namespace plus three properties makes four sections.
                if (sections.Length < 4)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 4 sections expected, {0} sections found", sections.Length));
                }

                // The empty string, Guid.Empty and null mark a missing value for the check after
                // the loop.
                namespaceType = string.Empty;
                ebusMasterGuid = Guid.Empty;
                version = null;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    // Every section without '=' must be the word Namespace; the Type property
                    // tells the namespace kinds apart.
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "namespace")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'Namespace'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "type":
                                // The type test runs before assignment, so a wrong type throws at
                                // once instead of reaching the final check.
                                if (settings[1].ToLower() != "devicelist")
                                    throw new InvalidDataKeyException(String.Format("Invalid type of namespace: {0}, expected 'Datapoint'", settings[1]));
                                namespaceType = settings[1];
                                break;
                            case "ebusmasterguid":
                                ebusMasterGuid = new Guid(settings[1]);
                                break;
                            case "version":
                                // new Version needs two to four numeric components; a bad string
                                // throws from the Version constructor.
                                version = new Version(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'Type | EbusMasterGuid | Version'", settings[0]));
                        }
                    }
                }
                // All three values are required; namespaceType can only be non-empty when the key
                // held an accepted Type value.
                if (String.IsNullOrEmpty(namespaceType) || ebusMasterGuid.Equals(Guid.Empty) || version == null)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Same scheme as the device list parser, with Type=Datapoint and an extra Culture
            /// property, so at least five sections are needed.
            /// </summary>
            public static void ParseDatapointNamespaceKey(string key, out string namespaceType, out Guid classGuid, out Version version, out CultureInfo ci)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 5)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 5 sections expected, {0} sections found", sections.Length));
                }

                namespaceType = string.Empty;
                classGuid = Guid.Empty;
                version = null;
                // null marks a missing culture; new CultureInfo below throws for an unknown
                // culture name.
                ci = null;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "namespace")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'Namespace'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "type":
                                // The value is compared case-insensitively but returned as
                                // written, e.g. "datapoint" stays lower case in namespaceType.
                                if (settings[1].ToLower() != "datapoint")
                                    throw new InvalidDataKeyException(String.Format("Invalid type of namespace: {0}, expected 'Datapoint'", settings[1]));
                                namespaceType = settings[1];
                                break;
                            case "classguid":
                                classGuid = new Guid(settings[1]);
                                break;
                            case "version":
                                version = new Version(settings[1]);
                                break;
                            case "culture":
                                // The culture is rebuilt from the name alone, so a custom
                                // culture's settings are not carried by the key.
                                ci = new CultureInfo(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'Type | ClassGuid | Version | Culture'", settings[0]));
                        }
                    }
                }
                // All four values must be present; an all-zero ClassGuid counts as missing.
                if (String.IsNullOrEmpty(namespaceType) || classGuid.Equals(Guid.Empty) || version == null || ci == null)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Parses keys from GetDeviceViewKey: name DeviceView, then ClassGuid, Version and
            /// Culture, four sections in all.
            /// </summary>
            public static void ParseDeviceViewKey(string key, out Guid classGuid, out Version version, out CultureInfo ci)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 4)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 4 sections expected, {0} sections found", sections.Length));
                }

                classGuid = Guid.Empty;
                version = null;
                ci = null;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        // Case-insensitive, so DEVICEVIEW is accepted; DeviceViewTemplate is not,
                        // because the whole word must match.
                        if (settings[0].ToLower() != "deviceview")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'DeviceView'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "classguid":
                                classGuid = new Guid(settings[1]);
                                break;
                            case "version":
                                version = new Version(settings[1]);
                                break;
                            case "culture":
                                ci = new CultureInfo(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'ClassGuid | Version | Culture'", settings[0]));
                        }
                    }
                }
                // ClassGuid, Version and Culture are all required.
                if (classGuid.Equals(Guid.Empty) || version == null || ci == null)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// The template key has no guid; only Version and Culture are read, so three sections
            /// are the minimum.
            /// </summary>
            public static void ParseDeviceViewTemplateKey(string key, out Version version, out CultureInfo ci)
            {
                string[] sections = key.Split(";".ToCharArray());
                // DeviceViewTemplate;Version=1.0;Culture=en-US splits into exactly these three
                // sections.
                if (sections.Length < 3)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 3 sections expected, {0} sections found", sections.Length));
                }

                version = null;
                ci = null;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "deviceviewtemplate")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'DeviceViewTemplate'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "version":
                                version = new Version(settings[1]);
                                break;
                            case "culture":
                                ci = new CultureInfo(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'Version | Culture'", settings[0]));
                        }
                    }
                }
                // Both outputs start as null, and either one still null means its property was
                // absent.
                if (version == null || ci == null)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Reads DeviceGuid and ChangeSet from keys built by GetDevicePropertiesKey.
            /// </summary>
            public static void ParseDevicePropertiesKey(string key, out Guid deviceGuid, out byte changeSet)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 3)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 3 sections expected, {0} sections found", sections.Length));
                }

                deviceGuid = Guid.Empty;
                // 255 is the missing marker because every byte value is otherwise possible; a key
                // stating ChangeSet=255 is therefore rejected too.
                changeSet = 255;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "deviceproperties")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'DeviceProperties'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "deviceguid":
                                deviceGuid = new Guid(settings[1]);
                                break;
                            case "changeset":
                                // byte.Parse throws OverflowException above 255 and
                                // FormatException for non-numbers, both outside
                                // InvalidDataKeyException.
                                changeSet = byte.Parse(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'DeviceGuid | ChangeSet'", settings[0]));
                        }
                    }
                }
                // Requires a non-empty device guid and a change set from 0 to 254.
                if (deviceGuid.Equals(Guid.Empty) || changeSet == 255)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Same layout and checks as ParseDeviceViewKey, under the key name
            /// DevicePropertyPages.
            /// </summary>
            public static void ParseDevicePropertyPagesKey(string key, out Guid classGuid, out Version version, out CultureInfo ci)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 4)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 4 sections expected, {0} sections found", sections.Length));
                }

                classGuid = Guid.Empty;
                version = null;
                ci = null;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "devicepropertypages")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'DevicePropertyPages'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "classguid":
                                classGuid = new Guid(settings[1]);
                                break;
                            case "version":
                                version = new Version(settings[1]);
                                break;
                            case "culture":
                                ci = new CultureInfo(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'ClassGuid | Version | Culture'", settings[0]));
                        }
                    }
                }
                if (classGuid.Equals(Guid.Empty) || version == null || ci == null)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Accepts only Backup keys of Type eBus-Master (any case) that carry an
            /// EbusMasterGuid; backupType returns the Type text as written.
            /// </summary>
            public static void ParseEbmConfigBackupKey(string key, out string backupType, out Guid ebusMasterGuid)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 3)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 3 sections expected, {0} sections found", sections.Length));
                }

                backupType = string.Empty;
                ebusMasterGuid = Guid.Empty;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "backup")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'Backup'", settings[0]));
                    }
                    else
                    {
                        switch (settings[0].ToLower())
                        {
                            case "type":
                                // The '-' in eBus-Master survives, since the split uses only '='
                                // and ';'.
                                if (settings[1].ToLower() != "ebus-master")
                                    throw new InvalidDataKeyException(String.Format("Invalid type of backup: {0}, expected 'eBus-Master'", settings[1]));
                                backupType = settings[1];
                                break;
                            case "ebusmasterguid":
                                ebusMasterGuid = new Guid(settings[1]);
                                break;
                            default:
                                throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'Type | EbusMasterGuid'", settings[0]));
                        }
                    }
                }
                // Both the backup type and the master guid must be present.
                if (String.IsNullOrEmpty(backupType) || ebusMasterGuid.Equals(Guid.Empty))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }
            }

            /// <summary>
            /// Reads the free-text ProjectID; leading or trailing spaces are kept as part of the
            /// value.
            /// </summary>
            public static void ParseWebChartInfoListKey(string key, out string projectID)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 2)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 2 sections expected, {0} sections found", sections.Length));
                }

                // The empty string marks absence; "ProjectID=" with nothing after '=' also counts
                // as missing.
                projectID = string.Empty;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLowerInvariant() != "webchartinfolist")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'WebChartInfoList'", settings[0]));
                    }
                    else if (settings[0].ToLowerInvariant() == "projectid")
                    {
                        // Only the text between the first and second '=' is taken, so in
                        // "ProjectID=a=b" the value is "a".
                        projectID = settings[1];
                    }
                    else
                    {
                        throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'ProjectID'", settings[0]));
                    }
                }
                // The only check is that some non-empty ProjectID was found.
                if (String.IsNullOrEmpty(projectID))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }

            }

            /// <summary>
            /// Reads the ID value of a WebChart key; at least the name and one property section
            /// must be present.
            /// </summary>
            public static void ParseWebChartKey(string key, out string webChartID)
            {
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 2)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 2 sections expected, {0} sections found", sections.Length));
                }

                // Starts empty; with no ID section, webChartID stays empty.
                webChartID = string.Empty;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "webchart")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'WebChart'", settings[0]));
                    }
                    else if (settings[0].ToLowerInvariant() == "id")
                    {
                        // The ID text is taken as written, without trimming or conversion.
                        webChartID = settings[1];
                    }
                    else
                    {
                        throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'ID'", settings[0]));
                    }
                }
                if (webChartID.Equals(Guid.Empty))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }

            }

            #region "MeterReadingService"
            /// <summary>
            /// ParseMeterReadingKey
            /// </summary>
            /// <param name="key"></param>
            /// <param name="userName"></param>
            public static void ParseMeterReadingKey(string key, out string userName)
            {
                // A user name containing ';' splits into an extra section, which fails either the
                // key-name check or the property check and throws.
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 2)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 2 sections expected, {0} sections found", sections.Length));
                }

                // Stays empty when the key has no UserName property.
                userName = string.Empty;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        if (settings[0].ToLower() != "meterreadingdata")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'MeterReadingData'", settings[0]));
                    }
                    else if (settings[0].ToLower() == "username")
                    {
                        // The part of the value after a second '=' is dropped, because only
                        // settings[1] is used.
                        userName = settings[1];
                    }
                    else
                    {
                        throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'UserName'", settings[0]));
                    }
                }
                if (userName.Equals(Guid.Empty))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }

            }

            /// <summary>
            /// ParseMeterReadingHashKey
            /// </summary>
            /// <param name="key"></param>
            /// <param name="userName"></param>
            public static void ParseMeterReadingHashKey(string key, out string userName)
            {
                // Same parse as ParseMeterReadingKey, but the name section must be
                // MeterReadingDataHash.
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 2)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 2 sections expected, {0} sections found", sections.Length));
                }

                userName = string.Empty;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        // The whole word must match, so a plain MeterReadingData key is rejected
                        // here even though its properties are identical.
                        if (settings[0].ToLower() != "meterreadingdatahash")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'MeterReadingDataHash'", settings[0]));
                    }
                    else if (settings[0].ToLower() == "username")
                    {
                        userName = settings[1];
                    }
                    else
                    {
                        throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'UserName'", settings[0]));
                    }
                }
                if (userName.Equals(Guid.Empty))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }

            }

            /// <summary>
            /// ParseMeterReadingStatusKey
            /// </summary>
            /// <param name="key"></param>
            /// <param name="userName"></param>
            public static void ParseMeterReadingStatusKey(string key, out string userName)
            {
                // Same parse again, for keys named MeterReadingStatus.
                string[] sections = key.Split(";".ToCharArray());
                if (sections.Length < 2)
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey, 2 sections expected, {0} sections found", sections.Length));
                }

                userName = string.Empty;

                foreach (string section in sections)
                {
                    string[] settings = section.Split("=".ToCharArray());
                    if (settings.Length == 1)
                    {
                        // The expected name is the only difference among the three meter reading
                        // parsers; it keeps the data, hash and status keys of one user apart.
                        if (settings[0].ToLower() != "meterreadingstatus")
                            throw new InvalidDataKeyException(String.Format("Invalid name of datakey: '{0}', expected 'MeterReadingStatus'", settings[0]));
                    }
                    else if (settings[0].ToLower() == "username")
                    {
                        userName = settings[1];
                    }
                    else
                    {
                        throw new InvalidDataKeyException(String.Format("Invalid property: {0}, expected 'UserName'", settings[0]));
                    }
                }
                if (userName.Equals(Guid.Empty))
                {
                    throw new InvalidDataKeyException(String.Format("Invalid datakey: At least one value is null or empty"));
                }

            }
            #endregion //"MeterReadingService"
        }
    }
}
