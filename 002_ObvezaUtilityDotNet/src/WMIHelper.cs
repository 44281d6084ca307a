/*
 * Reads system information from a local or remote Windows host through WMI and returns it as plain
 * serializable objects; it can also change network adapter settings and create or remove file
 * shares. Most public methods build a WQL query string and pass it to ExecuteWMIQuery. That method
 * opens a freshly connected ManagementScope from HostAddress, WMINamespace and the optional
 * credentials. The rows are then either read for a few properties directly or handed to
 * ConvertManagementObjectArray, which copies each WMI property into the public field of the same
 * name on a nested DataContract class. The six auto-properties are the only shared state;
 * ReadCPUTemperatures and GetIIsWebServerSettings switch WMINamespace for their query and restore
 * it in a finally block. Callers set the properties, or use the three-argument constructor, before
 * querying; there is no separate connect step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Every public member works through the six auto-properties below. No connection or query
    /// result is kept between calls, so changing HostAddress or the credentials takes effect on the
    /// next call.
    /// </summary>
    public class WMIHelper
    {
        /// <summary>
        /// Memory summary built by GetPhysicalMemoryInfo. The three fields hold whole megabytes,
        /// and the two percentages are computed from them each time they are read rather than
        /// stored.
        /// </summary>
        [DataContract(Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class PhysicalMemoryInfo
        {
            [DataMember]
            public UInt64 TotalMB;
            [DataMember]
            public UInt64 FreeMB;
            [DataMember]
            public UInt64 UsedMB;
            [DataMember]
            public byte PercentFree { get { return Convert.ToByte(((float)FreeMB / (float)TotalMB) * 100d); } set { } }
            /// <summary>
            /// Derived from UsedMB by the same formula; with 12288 of 16384 megabytes used it gives
            /// 75.
            /// </summary>
            [DataMember]
            public byte PercentUsed { get { return Convert.ToByte(((float)UsedMB / (float)TotalMB) * 100d); } set { } }
        }
        #region Constructors

        /// <summary>
        /// Defaults are the local host, the root\CIMV2 namespace, a fixed authority string and the
        /// two-letter language code of the current culture, for example "en" under an English
        /// culture. Username stays null, so WMIScope connects without explicit credentials.
        /// </summary>
        public WMIHelper()
        {
            Authority = "ntlmdomain:DOMAIN";
            WMINamespace = "root\\CIMV2";
            HostAddress = "localhost";
            Locale = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so Authority, WMINamespace and Locale get
        /// their defaults, then overrides the host and credentials. Passing a blank Username still
        /// produces a connection without explicit credentials.
        /// </summary>
        public WMIHelper(string HostAddress, string Username, string Password)
            : this()
        {
            this.Username = Username;
            this.Password = Password;
            this.HostAddress = HostAddress;
        }

        #endregion

        #region Properties

        /// <summary>
        /// When null, empty or whitespace, WMIScope attaches no ConnectionOptions at all, so
        /// Password, Authority and Locale are then ignored as well.
        /// </summary>
        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// Sent only together with a non-blank Username, inside the ConnectionOptions built by
        /// WMIScope.
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Becomes the machine part of the scope path: "localhost" with the default namespace
        /// yields \\localhost\root\CIMV2.
        /// </summary>
        public string HostAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Passed into ConnectionOptions only when credentials are used; the constructor default is
        /// kept unless a caller replaces it.
        /// </summary>
        public string Authority
        {
            get;
            set;
        }

        /// <summary>
        /// Namespace below the host that every query and share operation runs in.
        /// ReadCPUTemperatures and GetIIsWebServerSettings replace it temporarily and put the
        /// previous value back.
        /// </summary>
        public string WMINamespace
        {
            get;
            set;
        }

        /// <summary>
        /// Passed into ConnectionOptions only when credentials are used, alongside Authority.
        /// </summary>
        public string Locale
        {
            get;
            set;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds and connects a new scope on every read, so each query opens its own connection
        /// and reflects the current property values at that moment. Nothing is cached between
        /// calls.
        /// </summary>
        private ManagementScope WMIScope
        {
            get
            {
                var wmiscope = new ManagementScope();
                // Produces two leading backslashes, the host, one backslash and the namespace:
                // HostAddress "server1" with the default namespace gives \\server1\root\CIMV2.
                wmiscope.Path = new ManagementPath(string.Format("\\\\{0}\\{1}", HostAddress, WMINamespace));


                // Without a username the scope keeps its default connection options, so the
                // connection runs under the identity of the calling process.
                if (string.IsNullOrWhiteSpace(Username) == false)
                {

                    //ConnectionOptions
                    wmiscope.Options = new ConnectionOptions()
                    {
                        Username = Username,
                        Password = Password,
                        Authority = Authority,
                        Locale = Locale
                    };
                }

                // Connecting here makes host, namespace and credential errors surface from this
                // getter, before the searcher or ManagementClass that uses the scope is built.
                wmiscope.Connect();

                return wmiscope;
            }
        }

        /// <summary>
        /// Runs one WQL query in a freshly connected scope and returns the rows as an array. An
        /// empty result gives an empty array, not null; callers size their output arrays from its
        /// length or index into it.
        /// </summary>
        private ManagementObject[] ExecuteWMIQuery(string query)
        {
            var oq = new System.Management.ObjectQuery(query);

            using (var searcher = new System.Management.ManagementObjectSearcher(WMIScope, oq))
            {
                // ToArray enumerates the results inside the using block, so every row is fetched
                // before the searcher is disposed. OfType keeps only ManagementObject entries from
                // the returned collection.
                return searcher.Get().OfType<ManagementObject>().ToArray();
            }
        }

        /// <summary>
        /// Prepares a value for insertion between single quotes in a WQL string literal by escaping
        /// backslashes and quotes. A null value passes through as null, which string.Format then
        /// inserts as nothing.
        /// </summary>
        private static string EscapeWqlString(string value)
        {
            if (value == null) return null;
            // Backslashes must be doubled before quotes are escaped, otherwise the backslash added
            // in front of each quote would itself be doubled. a\b'c becomes a\\b\'c; the reverse
            // order would give a\\b\\'c, which ends the literal at the quote.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Fills a caller-allocated array with one new T per WMI row, in the same order, by copying
        /// each row property into the public field of the same name. The array needs at least
        /// mos.Length slots, and every caller here sizes it from the query result. T is a class in
        /// every call in this file, so SetValue writes into the instance stored in the array rather
        /// than into a boxed copy.
        /// </summary>
        private static void ConvertManagementObjectArray<T>(ref T[] result, ManagementObject[] mos)
        {
            Type structType = typeof(T);

            int j = 0;
            foreach (ManagementObject mo in mos)
            {
                // Requires a public parameterless constructor on T. Each slot gets a fresh
                // instance, and its unmatched fields keep their type defaults.
                result[j] = Activator.CreateInstance<T>();
                
                // GetFields without binding flags returns only public fields, so properties such
                // as PercentUsage are never written by this copy.
                foreach (FieldInfo field in structType.GetFields())
                {
                    // Each field is tried on its own. Any failure, such as a type the conversion
                    // cannot handle, an out-of-range number or a malformed date string, is
                    // swallowed. That field keeps its default while the remaining fields are still
                    // copied.
                    try
                    {
                        // A field with no WMI property of that name, for example an extra field on
                        // a subclass passed to GetService<T>, is skipped here instead of throwing.
                        if (mo.Contains(field.Name))
                        {
                            object val = mo.GetPropertyValue(field.Name);
                            // A property that exists but is null in WMI leaves the field at its
                            // default, such as 0, null or DateTime.MinValue.
                            if (val != null)
                            {
                                // WMI hands dates and intervals over as DMTF-formatted strings.
                                // Those two field types therefore go through
                                // ManagementDateTimeConverter instead of Convert.ChangeType, which
                                // cannot parse that format.
                                if (field.FieldType == typeof(DateTime))
                                    field.SetValue(result[j], ManagementDateTimeConverter.ToDateTime(val.ToString()));
                                else if (field.FieldType == typeof(TimeSpan))
                                    field.SetValue(result[j], ManagementDateTimeConverter.ToTimeSpan(val.ToString()));
                                else
                                {
                                    // Converts between numeric widths and to string as needed, for
                                    // example a WMI uint32 into a UInt16 field when the value
                                    // fits. A value outside the target range throws and falls into
                                    // the catch.
                                    object val2 = Convert.ChangeType(val, field.FieldType);
                                    field.SetValue(result[j], val2);
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                // j tracks the slot for the current row, so the output order matches the query
                // result order.
                j++;
            }
        }



        #endregion

        #region Public WMI Query Executers


        /// <summary>
        /// Combines two queries: total memory comes from Win32_ComputerSystem and free memory from
        /// Win32_OperatingSystem, each taken from the first returned row. An empty result makes
        /// result[0] throw IndexOutOfRangeException, which the catch rethrows unchanged.
        /// </summary>
        public PhysicalMemoryInfo GetPhysicalMemoryInfo()
        {
            try
            {
                var pm = new PhysicalMemoryInfo();

                var result = ExecuteWMIQuery(string.Format("select TotalPhysicalMemory from Win32_ComputerSystem"));
                var val = result[0].GetPropertyValue("TotalPhysicalMemory");
                pm.TotalMB = Convert.ToUInt64(val);
                // TotalPhysicalMemory is divided by 1024 twice, turning a byte count into whole
                // megabytes with integer truncation: 17179869184 becomes 16777216 and then 16384.
                pm.TotalMB /= 1024;
                pm.TotalMB /= 1024;

                result = ExecuteWMIQuery(string.Format("select FreePhysicalMemory from Win32_OperatingSystem"));
                val = result[0].GetPropertyValue("FreePhysicalMemory");
                pm.FreeMB = Convert.ToUInt64(val);
                // FreePhysicalMemory gets a single division, so the code treats it as kilobytes:
                // 4194304 becomes 4096 megabytes. Each truncation rounds down on its own.
                pm.FreeMB /= 1024;

                // Used memory is derived, not queried: 16384 minus 4096 gives 12288 for the
                // numbers above.
                pm.UsedMB = pm.TotalMB - pm.FreeMB;

                return pm;
            }
            catch (Exception)
            {
                // throw; rethrows the same exception with its original stack trace, so this catch
                // adds no handling.
                throw;
            }
        }

        /// <summary>
        /// Returns one entry per Win32_PhysicalMemory row, in query order. An empty result gives an
        /// empty array.
        /// </summary>
        public Win32_PhysicalMemory[] GetPhysicalMemory()
        {
            try
            {
                var result = ExecuteWMIQuery(string.Format("select * from Win32_PhysicalMemory"));
                var tmp = new Win32_PhysicalMemory[result.Length];
                ConvertManagementObjectArray<Win32_PhysicalMemory>(ref tmp, result);
                // ToArray returns a new array holding the same element references.
                return tmp.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Target type for Win32_LogicalDisk rows. Each public field is filled from the WMI
        /// property of the same name, so renaming a field stops it from being filled.
        /// </summary>
        [DataContract(Name = "disk", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_LogicalDisk
        {
            [DataMember]
            public UInt16 Access;
            [DataMember]
            public UInt16 Availability;
            [DataMember]
            public UInt64 BlockSize;
            [DataMember]
            public Boolean Compressed;
            [DataMember]
            public UInt32 ConfigManagerErrorCode;
            [DataMember]
            public Boolean ConfigManagerUserConfig;
            [DataMember]
            public String CreationClassName;
            [DataMember]
            public String Description;
            [DataMember]
            public String DeviceID;
            [DataMember]
            public UInt32 DriveType;
            [DataMember]
            public Boolean ErrorCleared;
            [DataMember]
            public String ErrorDescription;
            [DataMember]
            public String ErrorMethodology;
            [DataMember]
            public String FileSystem;
            [DataMember]
            public UInt64 FreeSpace;
            /// <summary>
            /// Filled through ManagementDateTimeConverter from the DMTF string; it stays
            /// DateTime.MinValue when WMI reports no value.
            /// </summary>
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public UInt32 LastErrorCode;
            [DataMember]
            public UInt32 MaximumComponentLength;
            [DataMember]
            public UInt32 MediaType;
            [DataMember]
            public String Name;
            [DataMember]
            public UInt64 NumberOfBlocks;
            [DataMember]
            public String PNPDeviceID;
            /// <summary>
            /// Array properties are assigned as the array object WMI returns. Convert.ChangeType
            /// cannot convert between array types, so an element-type mismatch leaves this field
            /// null.
            /// </summary>
            [DataMember]
            public UInt16[] PowerManagementCapabilities;
            [DataMember]
            public Boolean PowerManagementSupported;
            [DataMember]
            public String ProviderName;
            [DataMember]
            public String Purpose;
            [DataMember]
            public Boolean QuotasDisabled;
            [DataMember]
            public Boolean QuotasIncomplete;
            [DataMember]
            public Boolean QuotasRebuilding;
            [DataMember]
            public UInt64 Size;
            [DataMember]
            public String Status;
            [DataMember]
            public UInt16 StatusInfo;
            [DataMember]
            public Boolean SupportsDiskQuotas;
            [DataMember]
            public Boolean SupportsFileBasedCompression;
            [DataMember]
            public String SystemCreationClassName;
            [DataMember]
            public String SystemName;
            [DataMember]
            public Boolean VolumeDirty;
            [DataMember]
            public String VolumeName;
            [DataMember]
            public String VolumeSerialNumber;
        }

        /// <summary>
        /// Looks up one disk by drive letter and returns the first match. A letter with no disk
        /// gives an empty result, and tmp[0] then throws IndexOutOfRangeException.
        /// </summary>
        public Win32_LogicalDisk GetLogicalDiskInfo(char driveletter)
        {
            try
            {

                // The letter is quoted with a colon appended, so 'D' produces where name='D:'.
                var result = ExecuteWMIQuery(string.Format("select * from Win32_LogicalDisk where name='{0}:'", EscapeWqlString(driveletter.ToString())));
                var tmp = new Win32_LogicalDisk[result.Length];
                ConvertManagementObjectArray<Win32_LogicalDisk>(ref tmp, result);
                return tmp[0];
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns every logical disk row. An empty result gives an empty array.
        /// </summary>
        public Win32_LogicalDisk[] GetLogicalDiskInfo()
        {
            try
            {
                var result = ExecuteWMIQuery("select * from Win32_LogicalDisk");
                var tmp = new Win32_LogicalDisk[result.Length];
                ConvertManagementObjectArray<Win32_LogicalDisk>(ref tmp, result);
                return tmp;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first Win32_OperatingSystem row. With no rows, tmp[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Win32_OperatingSystem GetOperatingSystemInfo()
        {
            try
            {
                var result = ExecuteWMIQuery("select * from Win32_OperatingSystem");
                var tmp = new Win32_OperatingSystem[result.Length];
                ConvertManagementObjectArray<Win32_OperatingSystem>(ref tmp, result);
                return tmp[0];
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Raw processor counter fields named after the WMI properties they hold. PercentUsage is
        /// computed from two of them on read and, having no DataMember, is left out of serialized
        /// output.
        /// </summary>
        [DataContract(Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_PerfRawData_PerfOS_Processor
        {
            public Single PercentUsage
            {
                get
                {
                    // A zero timestamp, for example on a default instance, returns 0 instead of
                    // dividing by zero.
                    if (Timestamp_Sys100NS == 0) return 0;
                    // Computes 100 * (1 - PercentProcessorTime / Timestamp_Sys100NS) in double
                    // from the two fields of this single sample: 250 and 1000 give (1 - 0.25) *
                    // 100 = 75.
                    double tmp = 1d - ((double)PercentProcessorTime / (double)Timestamp_Sys100NS);
                    tmp = tmp * 100d;
                    return (Single)tmp;
                }
            }
            [DataMember]
            public UInt64 C1TransitionsPerSec;
            [DataMember]
            public UInt64 C2TransitionsPerSec;
            [DataMember]
            public UInt64 C3TransitionsPerSec;
            [DataMember]
            public String Caption;
            [DataMember]
            public String Description;
            [DataMember]
            public UInt32 DPCRate;
            [DataMember]
            public UInt32 DPCsQueuedPerSec;
            [DataMember]
            public UInt64 Frequency_Object;
            [DataMember]
            public UInt64 Frequency_PerfTime;
            [DataMember]
            public UInt64 Frequency_Sys100NS;
            [DataMember]
            public UInt32 InterruptsPerSec;
            [DataMember]
            public String Name;
            [DataMember]
            public UInt64 PercentC1Time;
            [DataMember]
            public UInt64 PercentC2Time;
            [DataMember]
            public UInt64 PercentC3Time;
            [DataMember]
            public UInt64 PercentDPCTime;
            [DataMember]
            public UInt64 PercentIdleTime;
            [DataMember]
            public UInt64 PercentInterruptTime;
            [DataMember]
            public UInt64 PercentPrivilegedTime;
            [DataMember]
            public UInt64 PercentProcessorTime;
            [DataMember]
            public UInt64 PercentUserTime;
            [DataMember]
            public UInt64 Timestamp_Object;
            [DataMember]
            public UInt64 Timestamp_PerfTime;
            [DataMember]
            public UInt64 Timestamp_Sys100NS;
        }

        /// <summary>
        /// Formatted disk counter fields named after the WMI properties they hold; filling by name
        /// works the same way as for the other data classes.
        /// </summary>
        [DataContract(Name = "disk", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_PerfFormattedData_PerfDisk_LogicalDisk
        {
            [DataMember]
            public UInt64 AvgDiskBytesPerRead;
            [DataMember]
            public UInt64 AvgDiskBytesPerTransfer;
            [DataMember]
            public UInt64 AvgDiskBytesPerWrite;
            [DataMember]
            public UInt64 AvgDiskQueueLength;
            [DataMember]
            public UInt64 AvgDiskReadQueueLength;
            [DataMember]
            public UInt32 AvgDiskSecPerRead;
            [DataMember]
            public UInt32 AvgDiskSecPerTransfer;
            [DataMember]
            public UInt32 AvgDiskSecPerWrite;
            [DataMember]
            public UInt64 AvgDiskWriteQueueLength;
            [DataMember]
            public String Caption;
            [DataMember]
            public UInt32 CurrentDiskQueueLength;
            [DataMember]
            public String Description;
            [DataMember]
            public UInt64 DiskBytesPerSec;
            [DataMember]
            public UInt64 DiskReadBytesPerSec;
            [DataMember]
            public UInt32 DiskReadsPerSec;
            [DataMember]
            public UInt32 DiskTransfersPerSec;
            [DataMember]
            public UInt64 DiskWriteBytesPerSec;
            [DataMember]
            public UInt32 DiskWritesPerSec;
            [DataMember]
            public UInt32 FreeMegabytes;
            [DataMember]
            public UInt64 Frequency_Object;
            [DataMember]
            public UInt64 Frequency_PerfTime;
            [DataMember]
            public UInt64 Frequency_Sys100NS;
            [DataMember]
            public String Name;
            [DataMember]
            public UInt64 PercentDiskReadTime;
            [DataMember]
            public UInt64 PercentDiskTime;
            [DataMember]
            public UInt64 PercentDiskWriteTime;
            [DataMember]
            public UInt32 PercentFreeSpace;
            [DataMember]
            public UInt64 PercentIdleTime;
            [DataMember]
            public UInt32 SplitIOPerSec;
            [DataMember]
            public UInt64 Timestamp_Object;
            [DataMember]
            public UInt64 Timestamp_PerfTime;
            [DataMember]
            public UInt64 Timestamp_Sys100NS;
        }

        /// <summary>
        /// Target type for Win32_Processor rows, filled by GetProcessorInfo and
        /// GetAllProcessorInfos through the name-matching copy.
        /// </summary>
        [DataContract(Name = "processor", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_Processor
        {
            [DataMember]
            public UInt16 AddressWidth;
            [DataMember]
            public UInt16 Architecture;
            [DataMember]
            public UInt16 Availability;
            [DataMember]
            public String Caption;
            [DataMember]
            public UInt32 ConfigManagerErrorCode;
            [DataMember]
            public Boolean ConfigManagerUserConfig;
            [DataMember]
            public UInt16 CpuStatus;
            [DataMember]
            public String CreationClassName;
            [DataMember]
            public UInt32 CurrentClockSpeed;
            [DataMember]
            public UInt16 CurrentVoltage;
            [DataMember]
            public UInt16 DataWidth;
            [DataMember]
            public String Description;
            [DataMember]
            public String DeviceID;
            [DataMember]
            public Boolean ErrorCleared;
            [DataMember]
            public String ErrorDescription;
            [DataMember]
            public UInt32 ExtClock;
            [DataMember]
            public UInt16 Family;
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public UInt32 L2CacheSize;
            [DataMember]
            public UInt32 L2CacheSpeed;
            [DataMember]
            public UInt32 L3CacheSize;
            [DataMember]
            public UInt32 L3CacheSpeed;
            [DataMember]
            public UInt32 LastErrorCode;
            [DataMember]
            public UInt16 Level;
            [DataMember]
            public UInt16 LoadPercentage;
            [DataMember]
            public String Manufacturer;
            [DataMember]
            public UInt32 MaxClockSpeed;
            [DataMember]
            public String Name;
            [DataMember]
            public UInt32 NumberOfCores;
            [DataMember]
            public UInt32 NumberOfLogicalProcessors;
            [DataMember]
            public String OtherFamilyDescription;
            [DataMember]
            public String PNPDeviceID;
            [DataMember]
            public UInt16[] PowerManagementCapabilities;
            [DataMember]
            public Boolean PowerManagementSupported;
            [DataMember]
            public String ProcessorId;
            [DataMember]
            public UInt16 ProcessorType;
            [DataMember]
            public UInt16 Revision;
            [DataMember]
            public String Role;
            [DataMember]
            public String SocketDesignation;
            [DataMember]
            public String Status;
            [DataMember]
            public UInt16 StatusInfo;
            [DataMember]
            public String Stepping;
            [DataMember]
            public String SystemCreationClassName;
            [DataMember]
            public String SystemName;
            [DataMember]
            public String UniqueId;
            [DataMember]
            public UInt16 UpgradeMethod;
            [DataMember]
            public String Version;
            [DataMember]
            public UInt32 VoltageCaps;
        }

        /// <summary>
        /// Target type for Win32_OperatingSystem rows, filled by GetOperatingSystemInfo. Its
        /// DateTime fields, such as LastBootUpTime, go through the DMTF date conversion.
        /// </summary>
        [DataContract(Name = "os", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_OperatingSystem
        {
            [DataMember]
            public String BootDevice;
            [DataMember]
            public String BuildNumber;
            [DataMember]
            public String BuildType;
            [DataMember]
            public String Caption;
            [DataMember]
            public String CodeSet;
            [DataMember]
            public String CountryCode;
            [DataMember]
            public String CreationClassName;
            [DataMember]
            public String CSCreationClassName;
            [DataMember]
            public String CSDVersion;
            [DataMember]
            public String CSName;
            [DataMember]
            public Int16 CurrentTimeZone;
            [DataMember]
            public Boolean DataExecutionPrevention_Available;
            [DataMember]
            public Boolean DataExecutionPrevention_32BitApplications;
            [DataMember]
            public Boolean DataExecutionPrevention_Drivers;
            [DataMember]
            public SByte DataExecutionPrevention_SupportPolicy;
            [DataMember]
            public Boolean Debug;
            [DataMember]
            public String Description;
            [DataMember]
            public Boolean Distributed;
            [DataMember]
            public UInt32 EncryptionLevel;
            [DataMember]
            public SByte ForegroundApplicationBoost;
            /// <summary>
            /// Copied as WMI reports it, with no unit conversion. GetPhysicalMemoryInfo divides the
            /// same property by 1024 to get megabytes.
            /// </summary>
            [DataMember]
            public UInt64 FreePhysicalMemory;
            [DataMember]
            public UInt64 FreeSpaceInPagingFiles;
            [DataMember]
            public UInt64 FreeVirtualMemory;
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public UInt32 LargeSystemCache;
            [DataMember]
            public DateTime LastBootUpTime;
            [DataMember]
            public DateTime LocalDateTime;
            [DataMember]
            public String Locale;
            [DataMember]
            public String Manufacturer;
            [DataMember]
            public UInt32 MaxNumberOfProcesses;
            [DataMember]
            public UInt64 MaxProcessMemorySize;
            [DataMember]
            public String[] MUILanguages;
            [DataMember]
            public String Name;
            [DataMember]
            public UInt32 NumberOfLicensedUsers;
            [DataMember]
            public UInt32 NumberOfProcesses;
            [DataMember]
            public UInt32 NumberOfUsers;
            [DataMember]
            public UInt32 OperatingSystemSKU;
            [DataMember]
            public String Organization;
            [DataMember]
            public String OSArchitecture;
            [DataMember]
            public UInt32 OSLanguage;
            [DataMember]
            public UInt32 OSProductSuite;
            [DataMember]
            public UInt16 OSType;
            [DataMember]
            public String OtherTypeDescription;
            [DataMember]
            public Boolean PAEEnabled;
            [DataMember]
            public String PlusProductID;
            [DataMember]
            public String PlusVersionNumber;
            [DataMember]
            public Boolean PortableOperatingSystem;
            [DataMember]
            public Boolean Primary;
            [DataMember]
            public UInt32 ProductType;
            [DataMember]
            public String RegisteredUser;
            [DataMember]
            public String SerialNumber;
            [DataMember]
            public UInt16 ServicePackMajorVersion;
            [DataMember]
            public UInt16 ServicePackMinorVersion;
            [DataMember]
            public UInt64 SizeStoredInPagingFiles;
            [DataMember]
            public String Status;
            [DataMember]
            public UInt32 SuiteMask;
            [DataMember]
            public String SystemDevice;
            [DataMember]
            public String SystemDirectory;
            [DataMember]
            public String SystemDrive;
            [DataMember]
            public UInt64 TotalSwapSpaceSize;
            [DataMember]
            public UInt64 TotalVirtualMemorySize;
            [DataMember]
            public UInt64 TotalVisibleMemorySize;
            [DataMember]
            public String Version;
            [DataMember]
            public String WindowsDirectory;
        }

        /// <summary>
        /// Target type for Win32_Service rows. GetService&lt;T&gt; also accepts subclasses, and the
        /// same name matching fills their extra public fields.
        /// </summary>
        [DataContract(Name = "service", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_Service
        {
            [DataMember]
            public Boolean AcceptPause;
            [DataMember]
            public Boolean AcceptStop;
            [DataMember]
            public String Caption;
            [DataMember]
            public UInt32 CheckPoint;
            [DataMember]
            public String CreationClassName;
            [DataMember]
            public String Description;
            [DataMember]
            public Boolean DesktopInteract;
            [DataMember]
            public String DisplayName;
            [DataMember]
            public String ErrorControl;
            [DataMember]
            public UInt32 ExitCode;
            [DataMember]
            private DateTime InstallDate = DateTime.MinValue;
            [DataMember]
            public String Name;
            [DataMember]
            public String PathName;
            [DataMember]
            public UInt32 ProcessId;
            [DataMember]
            public UInt32 ServiceSpecificExitCode;
            [DataMember]
            public String ServiceType;
            [DataMember]
            public Boolean Started;
            [DataMember]
            public String StartMode;
            [DataMember]
            public String StartName;
            [DataMember]
            public String State;
            [DataMember]
            public String Status;
            [DataMember]
            public String SystemCreationClassName;
            [DataMember]
            public String SystemName;
            [DataMember]
            public UInt32 TagId;
            [DataMember]
            public UInt32 WaitHint;

            /// <summary>
            /// Produces a four-line summary with \n line endings, for example "Service: X", "-
            /// State : Running", "- StartMode : Auto" and "- User : LocalSystem". Null fields print
            /// as empty text.
            /// </summary>
            public override string ToString()
            {
                var info = new StringBuilder();
                info.AppendFormat("Service: {0}\n", Name);
                info.AppendFormat("- State : {0}\n", State);
                info.AppendFormat("- StartMode : {0}\n", StartMode);
                info.AppendFormat("- User : {0}\n", StartName);
                return info.ToString();
            }
        }

        /// <summary>
        /// Target type for Win32_PhysicalMemory rows, one per row WMI reports, filled by
        /// GetPhysicalMemory.
        /// </summary>
        [DataContract(Name = "memory", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_PhysicalMemory
        {
            [DataMember]
            public String BankLabel;
            /// <summary>
            /// Copied as the raw WMI number with no unit conversion, unlike the megabyte values in
            /// PhysicalMemoryInfo.
            /// </summary>
            [DataMember]
            public UInt64 Capacity;
            [DataMember]
            public String Caption;
            [DataMember]
            public String CreationClassName;
            [DataMember]
            public UInt16 DataWidth;
            [DataMember]
            public String Description;
            [DataMember]
            public String DeviceLocator;
            [DataMember]
            public UInt16 FormFactor;
            [DataMember]
            public Boolean HotSwappable;
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public UInt16 InterleaveDataDepth;
            [DataMember]
            public UInt32 InterleavePosition;
            [DataMember]
            public String Manufacturer;
            [DataMember]
            public UInt16 MemoryType;
            [DataMember]
            public String Model;
            [DataMember]
            public String Name;
            [DataMember]
            public String OtherIdentifyingInfo;
            [DataMember]
            public String PartNumber;
            [DataMember]
            public UInt32 PositionInRow;
            [DataMember]
            public Boolean PoweredOn;
            [DataMember]
            public Boolean Removable;
            [DataMember]
            public Boolean Replaceable;
            [DataMember]
            public String SerialNumber;
            [DataMember]
            public String SKU;
            [DataMember]
            public UInt32 Speed;
            [DataMember]
            public String Status;
            [DataMember]
            public String Tag;
            [DataMember]
            public UInt16 TotalWidth;
            [DataMember]
            public UInt16 TypeDetail;
            [DataMember]
            public String Version;
        }

        /// <summary>
        /// Returns only the first processor row. On a host reporting several rows the rest are
        /// discarded; with no rows, tmp[0] throws IndexOutOfRangeException.
        /// </summary>
        public Win32_Processor GetProcessorInfo()
        {
            try
            {
                var result = ExecuteWMIQuery("select * from Win32_Processor");
                var tmp = new Win32_Processor[result.Length];
                ConvertManagementObjectArray<Win32_Processor>(ref tmp, result);
                return tmp[0];
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same query as GetProcessorInfo, but returns every row WMI reports, in query order.
        /// </summary>
        public Win32_Processor[] GetAllProcessorInfos()
        {
            try
            {
                var result = ExecuteWMIQuery("select * from Win32_Processor");
                var tmp = new Win32_Processor[result.Length];
                ConvertManagementObjectArray<Win32_Processor>(ref tmp, result);
                return tmp.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns services whose StartMode is Auto and whose State is not Running, using the
        /// filter switch of GetAllServices. Services with other start modes are excluded even when
        /// they are stopped.
        /// </summary>
        public Win32_Service[] GetStoppedServices()
        {
            return GetAllServices(true);
        }

        /// <summary>
        /// Without the flag it returns every service; with it the query gains a filter for
        /// automatic services that are not running. An empty result gives an empty array.
        /// </summary>
        public Win32_Service[] GetAllServices(bool only_missing = false)
        {
            try
            {
                string query = "select * from Win32_Service";
                // The filter is appended as literal WQL text, so the base query must not contain a
                // WHERE clause of its own.
                if (only_missing) query += " WHERE StartMode='Auto' AND State!='Running'";
                var result = ExecuteWMIQuery(query);
                var tmp = new Win32_Service[result.Length];
                ConvertManagementObjectArray<Win32_Service>(ref tmp, result);
                return tmp;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Non-generic shortcut that returns plain Win32_Service objects.
        /// </summary>
        public Win32_Service[] GetService(string servicename)
        {
            return GetService<Win32_Service>(servicename);
        }

        /// <summary>
        /// Matches services with the WQL like operator, so the name may carry wildcards: 'abc%'
        /// returns every service whose name starts with abc. No match gives an empty array. T must
        /// derive from Win32_Service and have a public parameterless constructor, and any extra
        /// public fields it declares are filled by name too.
        /// </summary>
        public T[] GetService<T>(string servicename) where T : Win32_Service
        {
            try
            {
                // Only quotes and backslashes are escaped, so % and _ in servicename keep their
                // wildcard meaning in the pattern.
                var result = ExecuteWMIQuery(string.Format("select * from Win32_Service where Name like '{0}'", EscapeWqlString(servicename)));
                var tmp = new T[result.Length];
                ConvertManagementObjectArray<T>(ref tmp, result);
                return tmp;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Pair of raw WMI values returned by GetMemoryUsage, kept in the units WMI reports them
        /// in.
        /// </summary>
        public struct MemoryUsage
        {
            public Int64 TotalVisibleMemorySize;
            public Int64 FreePhysicalMemory;
        }

        /// <summary>
        /// Reads LoadPercentage from the processor rows and returns it as a float.
        /// </summary>
        public float GetProcessorLoadPercentage()
        {
            try
            {
                var result = ExecuteWMIQuery("select LoadPercentage from Win32_Processor");
                // Single() requires exactly one processor row; zero rows or several rows make it
                // throw InvalidOperationException. A null LoadPercentage becomes 0 through
                // Convert.ToSingle.
                return Convert.ToSingle(result.Single()["LoadPercentage"]);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Reads total visible memory and free physical memory from the single operating system row
        /// in one query.
        /// </summary>
        public MemoryUsage GetMemoryUsage()
        {
            try
            {
                MemoryUsage result = new MemoryUsage();
                var prewmi_result = ExecuteWMIQuery("Select TotalVisibleMemorySize,FreePhysicalMemory from Win32_OPeratingSystem");
                // Single() runs twice over the same array, each time requiring exactly one row.
                // Unlike GetPhysicalMemoryInfo, the values are not rescaled, and a null becomes 0
                // through Convert.ToInt64.
                result.TotalVisibleMemorySize = Convert.ToInt64(prewmi_result.Single()["TotalVisibleMemorySize"]);
                result.FreePhysicalMemory = Convert.ToInt64(prewmi_result.Single()["FreePhysicalMemory"]);
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets totals of currently allocated private bytes for all processes with an instance name. If there are
        /// multiple instances of the process, all private usage for processes with that name are summed.
        /// </summary>
        /// <param name="processname"></param>
        /// <returns></returns>
        public int GetProcessMemoryUsageInKB(string processname)
        {
            try
            {
                // The like operator lets processname carry % and _ wildcards, so one call can
                // cover every instance of a name or several names at once.
                var result = ExecuteWMIQuery(string.Format("select workingsetprivate from Win32_PerfFormattedData_PerfProc_Process where Name like '{0}'", EscapeWqlString(processname)));
                int total = 0;
                // Each value is divided into kilobytes before adding, truncating per process:
                // 2097152 and 1048576 bytes give 2048 + 1024 = 3072. With no matching process the
                // loop never runs and 0 is returned.
                foreach (var pr in result)
                    total += (int)(Convert.ToInt64(pr["workingsetprivate"]) / 1024);
                return total;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Target type for Win32_NetworkAdapterConfiguration rows. Array fields such as IPAddress,
        /// IPSubnet and DefaultIPGateway receive the array objects WMI returns for each adapter.
        /// </summary>
        [DataContract(Name = "nwadapter", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_NetworkAdapterConfiguration
        {
            [DataMember]
            public Boolean ArpAlwaysSourceRoute;
            [DataMember]
            public Boolean ArpUseEtherSNAP;
            [DataMember]
            public String Caption;
            [DataMember]
            public String DatabasePath;
            [DataMember]
            public Boolean DeadGWDetectEnabled;
            [DataMember]
            public String[] DefaultIPGateway;
            [DataMember]
            public Byte DefaultTOS;
            [DataMember]
            public Byte DefaultTTL;
            [DataMember]
            public String Description;
            [DataMember]
            public Boolean DHCPEnabled;
            [DataMember]
            public DateTime DHCPLeaseExpires;
            [DataMember]
            public DateTime DHCPLeaseObtained;
            [DataMember]
            public String DHCPServer;
            [DataMember]
            public String DNSDomain;
            [DataMember]
            public String[] DNSDomainSuffixSearchOrder;
            [DataMember]
            public Boolean DNSEnabledForWINSResolution;
            [DataMember]
            public String DNSHostName;
            [DataMember]
            public String[] DNSServerSearchOrder;
            [DataMember]
            public Boolean DomainDNSRegistrationEnabled;
            [DataMember]
            public UInt32 ForwardBufferMemory;
            [DataMember]
            public Boolean FullDNSRegistrationEnabled;
            [DataMember]
            public UInt16[] GatewayCostMetric;
            [DataMember]
            public Byte IGMPLevel;
            [DataMember]
            public UInt32 Index;
            [DataMember]
            public UInt32 InterfaceIndex;
            [DataMember]
            public String[] IPAddress;
            [DataMember]
            public UInt32 IPConnectionMetric;
            [DataMember]
            public Boolean IPEnabled;
            [DataMember]
            public Boolean IPFilterSecurityEnabled;
            [DataMember]
            public Boolean IPPortSecurityEnabled;
            [DataMember]
            public String[] IPSecPermitIPProtocols;
            [DataMember]
            public String[] IPSecPermitTCPPorts;
            [DataMember]
            public String[] IPSecPermitUDPPorts;
            [DataMember]
            public String[] IPSubnet;
            [DataMember]
            public Boolean IPUseZeroBroadcast;
            [DataMember]
            public String IPXAddress;
            [DataMember]
            public Boolean IPXEnabled;
            [DataMember]
            public UInt32[] IPXFrameType;
            [DataMember]
            public UInt32 IPXMediaType;
            [DataMember]
            public String[] IPXNetworkNumber;
            [DataMember]
            public String IPXVirtualNetNumber;
            [DataMember]
            public UInt32 KeepAliveInterval;
            [DataMember]
            public UInt32 KeepAliveTime;
            [DataMember]
            public String MACAddress;
            [DataMember]
            public UInt32 MTU;
            [DataMember]
            public UInt32 NumForwardPackets;
            [DataMember]
            public Boolean PMTUBHDetectEnabled;
            [DataMember]
            public Boolean PMTUDiscoveryEnabled;
            [DataMember]
            public String ServiceName;
            [DataMember]
            public String SettingID;
            [DataMember]
            public UInt32 TcpipNetbiosOptions;
            [DataMember]
            public UInt32 TcpMaxConnectRetransmissions;
            [DataMember]
            public UInt32 TcpMaxDataRetransmissions;
            [DataMember]
            public UInt32 TcpNumConnections;
            [DataMember]
            public Boolean TcpUseRFC1122UrgentPointer;
            [DataMember]
            public UInt16 TcpWindowSize;
            [DataMember]
            public Boolean WINSEnableLMHostsLookup;
            [DataMember]
            public String WINSHostLookupFile;
            [DataMember]
            public String WINSPrimaryServer;
            [DataMember]
            public String WINSScopeID;
            [DataMember]
            public String WINSSecondaryServer;
        }

        /// <summary>
        /// Returns only adapter configurations whose IPEnabled is true. Their Index values are what
        /// the NetworkAdapter_ methods below take to find an adapter.
        /// </summary>
        public Win32_NetworkAdapterConfiguration[] ReadIPNetworkAdapterConfiguration()
        {
            // IPEnabled is compared with the quoted literal 'True' in the WQL filter.
            var result = ExecuteWMIQuery("select * from Win32_NetworkAdapterConfiguration where IPEnabled='True'");
            var nets = new Win32_NetworkAdapterConfiguration[result.Length];
            ConvertManagementObjectArray<Win32_NetworkAdapterConfiguration>(ref nets, result);
            return nets; ;
        }

        /// <summary>
        /// Finds the adapter configuration by Index and invokes its DisableIPSec method without
        /// input parameters. The method's ReturnValue is mapped so that 0 gives false and 1 gives
        /// true; any other value throws with that value in the message.
        /// </summary>
        public bool NetworkAdapter_DisableIPSec(UInt32 AdapterIndex)
        {
            // The index is appended as an unquoted number, so no escaping is needed.
            var result = ExecuteWMIQuery("select * from Win32_NetworkAdapterConfiguration where Index=" + AdapterIndex.ToString());
            // Zero rows and more than one row are both rejected before any method is invoked, so
            // nothing is changed unless exactly one adapter matches.
            if (result.Length == 0) throw new Exception("Networkadapter with id " + AdapterIndex.ToString() + " not found");
            if (result.Length > 1) throw new Exception("More than one Networkadapter found");

            var objsetting = result[0];
            ManagementBaseObject outParams = objsetting.InvokeMethod("DisableIPSec", null, null);
            // Convert.ToUInt32 accepts the boxed ReturnValue of any numeric type; a null
            // ReturnValue becomes 0 and therefore returns false.
            switch (Convert.ToUInt32(outParams["ReturnValue"]))
            {
                case 0: return false;
                case 1: return true;
                default:
                    throw new Exception("DisableIPSec returns " + outParams["ReturnValue"].ToString());
            }
        }

        /// <summary>
        /// Same lookup and ReturnValue mapping as NetworkAdapter_DisableIPSec, here invoking
        /// EnableDHCP without input parameters.
        /// </summary>
        public bool NetworkAdapter_EnableDHCP(UInt32 AdapterIndex)
        {
            var result = ExecuteWMIQuery("select * from Win32_NetworkAdapterConfiguration where Index=" + AdapterIndex.ToString());
            if (result.Length == 0) throw new Exception("Networkadapter with id " + AdapterIndex.ToString() + " not found");
            if (result.Length > 1) throw new Exception("More than one Networkadapter found");

            var objsetting = result[0];
            ManagementBaseObject outParams = objsetting.InvokeMethod("EnableDHCP", null, null);
            switch (Convert.ToUInt32(outParams["ReturnValue"]))
            {
                case 0: return false;
                case 1: return true;
                default:
                    throw new Exception("EnableDHCP returns " + outParams["ReturnValue"].ToString());
            }
        }

        /// <summary>
        /// Same lookup and ReturnValue mapping, here invoking EnableStatic with the given address
        /// and mask arrays.
        /// </summary>
        public bool NetworkAdapter_EnableStatic(UInt32 AdapterIndex, string[] IPAddress, string[] SubnetMask)
        {
            var result = ExecuteWMIQuery("select * from Win32_NetworkAdapterConfiguration where Index=" + AdapterIndex.ToString());
            if (result.Length == 0) throw new Exception("Networkadapter with id " + AdapterIndex.ToString() + " not found");
            if (result.Length > 1) throw new Exception("More than one Networkadapter found");

            var objsetting = result[0];
            // GetMethodParameters returns the method's input object, whose properties are then set
            // by name. The arrays are passed as given, so their contents and pairing are left to
            // the caller and to WMI.
            ManagementBaseObject inParams = objsetting.GetMethodParameters("EnableStatic");
            inParams["IPAddress"] = IPAddress;
            inParams["SubnetMask"] = SubnetMask;

            ManagementBaseObject outParams = objsetting.InvokeMethod("EnableStatic", inParams, null);
            switch (Convert.ToUInt32(outParams["ReturnValue"]))
            {
                case 0: return false;
                case 1: return true;
                default:
                    throw new Exception("EnableStatic returns " + outParams["ReturnValue"].ToString());
            }
        }

        /// <summary>
        /// Same lookup and ReturnValue mapping, here invoking SetGateways with the gateway
        /// addresses and their metrics.
        /// </summary>
        public bool NetworkAdapter_SetGateways(UInt32 AdapterIndex, string[] DefaultIPGateway, UInt16[] GatewayCostMetric)
        {
            var result = ExecuteWMIQuery("select * from Win32_NetworkAdapterConfiguration where Index=" + AdapterIndex.ToString());
            if (result.Length == 0) throw new Exception("Networkadapter with id " + AdapterIndex.ToString() + " not found");
            if (result.Length > 1) throw new Exception("More than one Networkadapter found");

            var objsetting = result[0];
            // Both arrays are placed into the input object unchanged; their lengths are not
            // compared here.
            ManagementBaseObject inParams = objsetting.GetMethodParameters("SetGateways");
            inParams["DefaultIPGateway"] = DefaultIPGateway;
            inParams["GatewayCostMetric"] = GatewayCostMetric;

            ManagementBaseObject outParams = objsetting.InvokeMethod("SetGateways", inParams, null);
            switch (Convert.ToUInt32(outParams["ReturnValue"]))
            {
                case 0: return false;
                case 1: return true;
                default:
                    throw new Exception("SetGateways returns " + outParams["ReturnValue"].ToString());
            }
        }

        /// <summary>
        /// Same lookup and ReturnValue mapping, here invoking SetDNSServerSearchOrder with the DNS
        /// server list in the given order.
        /// </summary>
        public bool NetworkAdapter_SetDNSServerSearchOrder(UInt32 AdapterIndex, string[] DNSServerSearchOrder)
        {
            var result = ExecuteWMIQuery("select * from Win32_NetworkAdapterConfiguration where Index=" + AdapterIndex.ToString());
            if (result.Length == 0) throw new Exception("Networkadapter with id " + AdapterIndex.ToString() + " not found");
            if (result.Length > 1) throw new Exception("More than one Networkadapter found");

            var objsetting = result[0];
            ManagementBaseObject inParams = objsetting.GetMethodParameters("SetDNSServerSearchOrder");
            inParams["DNSServerSearchOrder"] = DNSServerSearchOrder;

            ManagementBaseObject outParams = objsetting.InvokeMethod("SetDNSServerSearchOrder", inParams, null);
            switch (Convert.ToUInt32(outParams["ReturnValue"]))
            {
                case 0: return false;
                case 1: return true;
                default:
                    throw new Exception("SetDNSServerSearchOrder returns " + outParams["ReturnValue"].ToString());
            }
        }



        /// <summary>
        /// Target type for Win32_NTLogEvent rows. DataMember names such as "cat" and "msg" replace
        /// the field names in serialized output. IgnoreDataMember fields are still filled from WMI,
        /// because ConvertManagementObjectArray looks only at public fields and not at these
        /// attributes, but they are left out of serialization.
        /// </summary>
        [DataContract(Name = "log", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_NTLogEvent
        {
            [DataMember(Name = "cat")]
            public UInt16 Category;
            [IgnoreDataMember]
            public String CategoryString;
            [IgnoreDataMember]
            public String ComputerName;
            [DataMember(Name = "data")]
            public Byte[] Data;
            [DataMember(Name = "code")]
            public UInt16 EventCode;
            [DataMember(Name = "id")]
            public UInt32 EventIdentifier;
            [DataMember(Name = "type")]
            public Byte EventType;
            [IgnoreDataMember]
            public String[] InsertionStrings;
            [IgnoreDataMember]
            public String Logfile;
            [DataMember(Name = "msg")]
            public String Message;
            [IgnoreDataMember]
            public UInt32 RecordNumber;
            [DataMember(Name = "src")]
            public String SourceName;
            /// <summary>
            /// Filled from the DMTF string through ManagementDateTimeConverter, like TimeWritten
            /// below.
            /// </summary>
            [DataMember(Name = "gen")]
            public DateTime TimeGenerated;
            [DataMember(Name = "wri")]
            public DateTime TimeWritten;
            [IgnoreDataMember]
            public String Type;
            [IgnoreDataMember]
            public String User;
        }

        /// <summary>
        /// Reads event log records from one log generated at or after start, optionally restricted
        /// to the given EventType values. Rows are returned in query order, and an empty result
        /// gives an empty array.
        /// </summary>
        public Win32_NTLogEvent[] ReadEventLogEntries(string logfile, DateTime start, int[] logtypes = null)
        {
            try
            {
                // ToUniversalTime treats a start value of Unspecified kind as local time before
                // converting.
                var untime = start.ToUniversalTime();
                // Formats the UTC time as a DMTF timestamp: fourteen digits for year through
                // second, then the literal .000000 fraction and -000 offset. None of those
                // characters are DateTime format specifiers, so they are copied as written.
                var wtime = untime.ToString("yyyyMMddHHmmss.000000-000");
                var query = string.Format("SELECT * FROM Win32_NTLogEvent WHERE Logfile = '{0}' AND TimeGenerated >= '{1}'", EscapeWqlString(logfile), wtime);
                // A null logtypes array adds no type filter at all.
                if (logtypes != null)
                {
                    var sb = new StringBuilder(query + " AND ( ");
                    // first stays false until one term has been written, so " OR " goes only
                    // between terms: [1, 2] appends AND ( EventType=1 OR EventType=2 ).
                    var first = false;
                    foreach (var logtype in logtypes)
                    {
                        if (first) sb.Append(" OR ");
                        sb.AppendFormat("EventType={0}", logtype);
                        first = true;
                    }
                    sb.Append(" )");
                    query = sb.ToString();
                }
                var result = ExecuteWMIQuery(query);
                var tmp = new Win32_NTLogEvent[result.Length];
                ConvertManagementObjectArray<Win32_NTLogEvent>(ref tmp, result);
                return tmp.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Target type for Win32_Process rows, filled by ReadProcesses. CreationDate and
        /// TerminationDate go through the DMTF date conversion and stay DateTime.MinValue when WMI
        /// has no value.
        /// </summary>
        [DataContract(Name = "process", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_Process
        {
            [DataMember]
            public string Caption;
            [DataMember]
            public string CommandLine;
            [DataMember]
            public string CreationClassName;
            [DataMember]
            public DateTime CreationDate;
            [DataMember]
            public string CSCreationClassName;
            [DataMember]
            public string CSName;
            [DataMember]
            public string Description;
            [DataMember]
            public string ExecutablePath;
            [DataMember]
            public ushort ExecutionState;
            [DataMember]
            public string Handle;
            [DataMember]
            public UInt32 HandleCount;
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public UInt64 KernelModeTime;
            [DataMember]
            public UInt32 MaximumWorkingSetSize;
            [DataMember]
            public UInt32 MinimumWorkingSetSize;
            [DataMember]
            public string Name;
            [DataMember]
            public string OSCreationClassName;
            [DataMember]
            public string OSName;
            [DataMember]
            public UInt64 OtherOperationCount;
            [DataMember]
            public UInt64 OtherTransferCount;
            [DataMember]
            public UInt32 PageFaults;
            [DataMember]
            public UInt32 PageFileUsage;
            [DataMember]
            public UInt32 ParentProcessId;
            [DataMember]
            public UInt32 PeakPageFileUsage;
            [DataMember]
            public UInt64 PeakVirtualSize;
            [DataMember]
            public UInt32 PeakWorkingSetSize;
            [DataMember]
            public UInt32 Priority;
            [DataMember]
            public UInt64 PrivatePageCount;
            [DataMember]
            public UInt32 ProcessId;
            [DataMember]
            public UInt32 QuotaNonPagedPoolUsage;
            [DataMember]
            public UInt32 QuotaPagedPoolUsage;
            [DataMember]
            public UInt32 QuotaPeakNonPagedPoolUsage;
            [DataMember]
            public UInt32 QuotaPeakPagedPoolUsage;
            [DataMember]
            public UInt64 ReadOperationCount;
            [DataMember]
            public UInt64 ReadTransferCount;
            [DataMember]
            public UInt32 SessionId;
            [DataMember]
            public string Status;
            [DataMember]
            public DateTime TerminationDate;
            [DataMember]
            public UInt32 ThreadCount;
            [DataMember]
            public UInt64 UserModeTime;
            [DataMember]
            public UInt64 VirtualSize;
            [DataMember]
            public string WindowsVersion;
            [DataMember]
            public UInt64 WorkingSetSize;
            [DataMember]
            public UInt64 WriteOperationCount;
            [DataMember]
            public UInt64 WriteTransferCount;
        }

        /// <summary>
        /// Returns one entry per process row the connection can see, in query order. An empty
        /// result gives an empty array.
        /// </summary>
        public Win32_Process[] ReadProcesses()
        {
            try
            {
                var result = ExecuteWMIQuery("SELECT * FROM Win32_Process");
                var tmp = new Win32_Process[result.Length];
                ConvertManagementObjectArray<Win32_Process>(ref tmp, result);
                return tmp.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Target type for Win32_TemperatureProbe rows, filled by ReadTemperatureProbes. Readings
        /// and thresholds are copied as raw WMI numbers.
        /// </summary>
        [DataContract(Name = "temperature", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class Win32_TemperatureProbe
        {
            [DataMember]
            public Int64 Accuracy;
            [DataMember]
            public UInt16 Availability;
            [DataMember]
            public string Caption;
            [DataMember]
            public UInt64 ConfigManagerErrorCode;
            [DataMember]
            public Boolean ConfigManagerUserConfig;
            [DataMember]
            public string CreationClassName;
            [DataMember]
            public Int64 CurrentReading;
            [DataMember]
            public string Description;
            [DataMember]
            public string DeviceID;
            [DataMember]
            public Boolean ErrorCleared;
            [DataMember]
            public string ErrorDescription;
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public Boolean IsLinear;
            [DataMember]
            public UInt64 LastErrorCode;
            [DataMember]
            public Int64 LowerThresholdCritical;
            [DataMember]
            public Int64 LowerThresholdFatal;
            [DataMember]
            public Int64 LowerThresholdNonCritical;
            [DataMember]
            public Int64 MaxReadable;
            [DataMember]
            public Int64 MinReadable;
            [DataMember]
            public string Name;
            [DataMember]
            public Int64 NominalReading;
            [DataMember]
            public Int64 NormalMax;
            [DataMember]
            public Int64 NormalMin;
            [DataMember]
            public string PNPDeviceID;
            [DataMember]
            public UInt16[] PowerManagementCapabilities;
            [DataMember]
            public Boolean PowerManagementSupported;
            [DataMember]
            public UInt64 Resolution;
            [DataMember]
            public string Status;
            [DataMember]
            public UInt16 StatusInfo;
            [DataMember]
            public string SystemCreationClassName;
            [DataMember]
            public string SystemName;
            [DataMember]
            public Int64 Tolerance;
            [DataMember]
            public Int64 UpperThresholdCritical;
            [DataMember]
            public Int64 UpperThresholdFatal;
            [DataMember]
            public Int64 UpperThresholdNonCritical;
        }

        /// <summary>
        /// Returns every temperature probe row WMI reports, which may be none, as an empty array.
        /// </summary>
        public Win32_TemperatureProbe[] ReadTemperatureProbes()
        {
            try
            {
                var result = ExecuteWMIQuery("SELECT * FROM Win32_TemperatureProbe");
                var tmp = new Win32_TemperatureProbe[result.Length];
                ConvertManagementObjectArray<Win32_TemperatureProbe>(ref tmp, result);
                return tmp.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Result pair produced by ReadCPUTemperatures, one per thermal zone row, holding the same
        /// reading in two units.
        /// </summary>
        [DataContract(Name = "temperature", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class CPUTemperatures
        {
            public double Celsius;
            public double Kelvin;
        }

        /// <summary>
        /// Reads MSAcpi_ThermalZoneTemperature from the root\WMI namespace and converts each row's
        /// CurrentTemperature into kelvin and Celsius.
        /// </summary>
        public CPUTemperatures[] ReadCPUTemperatures()
        {
            // The current namespace is saved because WMIScope reads WMINamespace on every query;
            // the finally block restores it whether the query succeeds or throws.
            var st = WMINamespace;
            try
            {
                WMINamespace = "root\\WMI";
                var result = ExecuteWMIQuery("SELECT * FROM MSAcpi_ThermalZoneTemperature");
                var results = new List<CPUTemperatures>();

                foreach (var current in result)
                {
                    // Null entries are skipped instead of failing the whole read.
                    if (current == null) continue;
                    // The raw value is divided by 10 to get kelvin, and 273.2 is subtracted for
                    // Celsius: 3032 gives 303.2 K and 30.0 °C. The value is turned into a string
                    // and parsed back as a double.
                    var tempKelvin = (Convert.ToDouble(current["CurrentTemperature"].ToString()) / 10);
                    results.Add(new CPUTemperatures
                    {
                        Kelvin = tempKelvin,
                        Celsius = tempKelvin - 273.2
                    });
                }

                return results.ToArray();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Restores the saved namespace even when the query throws, so later calls on this
                // instance run in the original namespace again.
                WMINamespace = st;
            }
        }

        /// <summary>
        /// Target type for IIsWebServerSetting rows read by GetIIsWebServerSettings from the
        /// root/MicrosoftIISv2 namespace. Each public field is filled by name.
        /// </summary>
        [DataContract(Name = "iiswebserversettings", Namespace = "Obveza.Utility.DotNet.WMIHelper")]
        public class IIsWebServerSetting
        {
            [DataMember]
            public Boolean AccessExecute;
            [DataMember]
            public Int32 AccessFlags;
            [DataMember]
            public Boolean AccessNoPhysicalDir;
            [DataMember]
            public Boolean AccessNoRemoteExecute;
            [DataMember]
            public Boolean AccessNoRemoteRead;
            [DataMember]
            public Boolean AccessNoRemoteScript;
            [DataMember]
            public Boolean AccessNoRemoteWrite;
            [DataMember]
            public Boolean AccessRead;
            [DataMember]
            public Boolean AccessScript;
            [DataMember]
            public Boolean AccessSource;
            [DataMember]
            public Boolean AccessSSL;
            [DataMember]
            public Boolean AccessSSL128;
            [DataMember]
            public Int32 AccessSSLFlags;
            [DataMember]
            public Boolean AccessSSLMapCert;
            [DataMember]
            public Boolean AccessSSLNegotiateCert;
            [DataMember]
            public Boolean AccessSSLRequireCert;
            [DataMember]
            public Boolean AccessWrite;
            [DataMember]
            public Byte AdminACLBin;
            [DataMember]
            public Boolean AllowKeepAlive;
            [DataMember]
            public Boolean AllowPathInfoForScriptMappings;
            [DataMember]
            public Boolean AnonymousPasswordSync;
            [DataMember]
            public String AnonymousUserName;
            [DataMember]
            public String AnonymousUserPass;
            [DataMember]
            public Boolean AppAllowClientDebug;
            [DataMember]
            public Boolean AppAllowDebugging;
            [DataMember]
            public String AppFriendlyName;
            [DataMember]
            public Int32 AppOopRecoverLimit;
            [DataMember]
            public String AppPoolId;
            [DataMember]
            public String AppWamClsid;
            [DataMember]
            public Boolean AspAllowOutOfProcComponents;
            [DataMember]
            public Boolean AspAllowSessionState;
            [DataMember]
            public Int32 AspAppServiceFlags;
            [DataMember]
            public Int32 AspBufferingLimit;
            [DataMember]
            public Boolean AspBufferingOn;
            [DataMember]
            public Boolean AspCalcLineNumber;
            [DataMember]
            public Int32 AspCodepage;
            [DataMember]
            public String AspDiskTemplateCacheDirectory;
            [DataMember]
            public Boolean AspEnableApplicationRestart;
            [DataMember]
            public Boolean AspEnableAspHtmlFallback;
            [DataMember]
            public Boolean AspEnableChunkedEncoding;
            [DataMember]
            public Boolean AspEnableParentPaths;
            [DataMember]
            public Boolean AspEnableSxs;
            [DataMember]
            public Boolean AspEnableTracker;
            [DataMember]
            public Boolean AspEnableTypelibCache;
            [DataMember]
            public Boolean AspErrorsToNTLog;
            [DataMember]
            public Boolean AspExceptionCatchEnable;
            [DataMember]
            public Int32 AspExecuteInMTA;
            [DataMember]
            public Int32 AspKeepSessionIDSecure;
            [DataMember]
            public Int32 AspLCID;
            [DataMember]
            public Boolean AspLogErrorRequests;
            [DataMember]
            public Int32 AspMaxDiskTemplateCacheFiles;
            [DataMember]
            public Int32 AspMaxRequestEntityAllowed;
            [DataMember]
            public String AspPartitionID;
            [DataMember]
            public Int32 AspProcessorThreadMax;
            [DataMember]
            public Int32 AspQueueConnectionTestTime;
            [DataMember]
            public Int32 AspQueueTimeout;
            [DataMember]
            public Int32 AspRequestQueueMax;
            [DataMember]
            public Boolean AspRunOnEndAnonymously;
            [DataMember]
            public Int32 AspScriptEngineCacheMax;
            [DataMember]
            public String AspScriptErrorMessage;
            [DataMember]
            public Boolean AspScriptErrorSentToBrowser;
            [DataMember]
            public Int32 AspScriptFileCacheSize;
            [DataMember]
            public String AspScriptLanguage;
            [DataMember]
            public Int32 AspScriptTimeout;
            [DataMember]
            public Int32 AspSessionMax;
            [DataMember]
            public Int32 AspSessionTimeout;
            [DataMember]
            public String AspSxsName;
            [DataMember]
            public Boolean AspTrackThreadingModel;
            [DataMember]
            public Boolean AspUsePartition;
            [DataMember]
            public Boolean AuthAdvNotifyDisable;
            [DataMember]
            public Boolean AuthAnonymous;
            [DataMember]
            public Boolean AuthBasic;
            [DataMember]
            public Boolean AuthChangeDisable;
            [DataMember]
            public Boolean AuthChangeUnsecure;
            [DataMember]
            public Int32 AuthFlags;
            [DataMember]
            public Boolean AuthMD5;
            [DataMember]
            public Boolean AuthNTLM;
            [DataMember]
            public Boolean AuthPassport;
            [DataMember]
            public Int32 AuthPersistence;
            [DataMember]
            public Boolean AuthPersistSingleRequest;
            [DataMember]
            public Boolean AzEnable;
            [DataMember]
            public Int32 AzImpersonationLevel;
            [DataMember]
            public String AzScopeName;
            [DataMember]
            public String AzStoreName;
            [DataMember]
            public String Bindings;
            [DataMember]
            public String CacheControlCustom;
            [DataMember]
            public Int32 CacheControlMaxAge;
            [DataMember]
            public Boolean CacheControlNoCache;
            [DataMember]
            public Boolean CacheISAPI;
            [DataMember]
            public String Caption;
            [DataMember]
            public Int32 CertCheckMode;
            [DataMember]
            public Int32 CGITimeout;
            [DataMember]
            public Boolean ClusterEnabled;
            [DataMember]
            public Int32 ConnectionTimeout;
            [DataMember]
            public Boolean ContentIndexed;
            [DataMember]
            public Boolean CreateCGIWithNewConsole;
            [DataMember]
            public Boolean CreateProcessAsUser;
            [DataMember]
            public String DefaultDoc;
            [DataMember]
            public String DefaultDocFooter;
            [DataMember]
            public String DefaultLogonDomain;
            [DataMember]
            public String Description;
            [DataMember]
            public Int32 DirBrowseFlags;
            [DataMember]
            public Boolean DirBrowseShowDate;
            [DataMember]
            public Boolean DirBrowseShowExtension;
            [DataMember]
            public Boolean DirBrowseShowLongDate;
            [DataMember]
            public Boolean DirBrowseShowSize;
            [DataMember]
            public Boolean DirBrowseShowTime;
            [DataMember]
            public Boolean DisableSocketPooling;
            [DataMember]
            public Boolean DisableStaticFileCache;
            [DataMember]
            public Boolean DoDynamicCompression;
            [DataMember]
            public Boolean DontLog;
            [DataMember]
            public Boolean DoStaticCompression;
            [DataMember]
            public Boolean EnableDefaultDoc;
            [DataMember]
            public Boolean EnableDirBrowsing;
            [DataMember]
            public Boolean EnableDocFooter;
            [DataMember]
            public String EnabledProtocols;
            [DataMember]
            public Boolean EnableReverseDns;
            [DataMember]
            public Boolean FrontPageWeb;
            [DataMember]
            public Int32 HttpErrorsExistingResponse;
            [DataMember]
            public String HttpExpires;
            [DataMember]
            public String[] HttpPics;
            [DataMember]
            public Boolean LogExtFileBytesRecv;
            [DataMember]
            public Boolean LogExtFileBytesSent;
            [DataMember]
            public Boolean LogExtFileClientIp;
            [DataMember]
            public Boolean LogExtFileComputerName;
            [DataMember]
            public Boolean LogExtFileCookie;
            [DataMember]
            public Boolean LogExtFileDate;
            [DataMember]
            public Int32 LogExtFileFlags;
            [DataMember]
            public Boolean LogExtFileHost;
            [DataMember]
            public Boolean LogExtFileHttpStatus;
            [DataMember]
            public Boolean LogExtFileHttpSubStatus;
            [DataMember]
            public Boolean LogExtFileMethod;
            [DataMember]
            public Boolean LogExtFileProtocolVersion;
            [DataMember]
            public Boolean LogExtFileReferer;
            [DataMember]
            public Boolean LogExtFileServerIp;
            [DataMember]
            public Boolean LogExtFileServerPort;
            [DataMember]
            public Boolean LogExtFileSiteName;
            [DataMember]
            public Boolean LogExtFileTime;
            [DataMember]
            public Boolean LogExtFileTimeTaken;
            [DataMember]
            public Boolean LogExtFileUriQuery;
            [DataMember]
            public Boolean LogExtFileUriStem;
            [DataMember]
            public Boolean LogExtFileUserAgent;
            [DataMember]
            public Boolean LogExtFileUserName;
            [DataMember]
            public Boolean LogExtFileWin32Status;
            [DataMember]
            public String LogFileDirectory;
            [DataMember]
            public Boolean LogFileLocaltimeRollover;
            [DataMember]
            public Int32 LogFilePeriod;
            [DataMember]
            public Int32 LogFileTruncateSize;
            [DataMember]
            public String LogOdbcDataSource;
            [DataMember]
            public String LogOdbcPassword;
            [DataMember]
            public String LogOdbcTableName;
            [DataMember]
            public String LogOdbcUserName;
            [DataMember]
            public Int32 LogonMethod;
            [DataMember]
            public String LogPluginClsid;
            [DataMember]
            public Int32 LogType;
            [DataMember]
            public Int32 MaxBandwidth;
            [DataMember]
            public Int32 MaxBandwidthBlocked;
            [DataMember]
            public Int32 MaxConnections;
            [DataMember]
            public Int32 MaxEndpointConnections;
            [DataMember]
            public Int32 MaxRequestEntityAllowed;
            [DataMember]
            public String Name;//example : 'W3SVC/1' for domain http site
            [DataMember]
            public String NTAuthenticationProviders;
            [DataMember]
            public Int32 PassportRequireADMapping;
            [DataMember]
            public Int32 PasswordCacheTTL;
            [DataMember]
            public Int32 PasswordChangeFlags;
            [DataMember]
            public Int32 PasswordExpirePrenotifyDays;
            [DataMember]
            public Int32 PoolIdcTimeout;
            [DataMember]
            public Boolean ProcessNTCRIfLoggedOn;
            [DataMember]
            public String Realm;
            [DataMember]
            public String[] RedirectHeaders;
            [DataMember]
            public Int32 RevocationFreshnessTime;
            [DataMember]
            public Int32 RevocationURLRetrievalTimeout;
            [DataMember]
            public Boolean ServerAutoStart;
            [DataMember]
            public Int32 ServerCommand;
            [DataMember]
            public String ServerComment;
            [DataMember]
            public Int32 ServerListenBacklog;
            [DataMember]
            public Int32 ServerListenTimeout;
            [DataMember]
            public Int32 ServerSize;
            [DataMember]
            public String SetHostName;
            [DataMember]
            public String SettingID;
            [DataMember]
            public Int32 ShutdownTimeLimit;
            [DataMember]
            public Boolean SSIExecDisable;
            [DataMember]
            public Boolean SSLAlwaysNegoClientCert;
            [DataMember]
            public String SslCtlIdentifier;
            [DataMember]
            public String SslCtlStoreName;
            [DataMember]
            public String SSLStoreName;
            [DataMember]
            public String[] TraceUriPrefix;
            [DataMember]
            public Int32 UploadReadAheadSize;
            [DataMember]
            public Boolean UseDigestSSP;
            [DataMember]
            public Boolean UseHostName;
            [DataMember]
            public Int32 Win32Error;
        }

        /// <summary>
        /// Returns every IIsWebServerSetting row from that namespace, with the same
        /// save-and-restore of WMINamespace as ReadCPUTemperatures. Exceptions from the query pass
        /// to the caller after the restore.
        /// </summary>
        public IIsWebServerSetting[] GetIIsWebServerSettings()
        {
            // Saved so that finally can put it back after the temporary switch.
            var st = WMINamespace;
            try
            {
                WMINamespace = "root/MicrosoftIISv2";
                var result = ExecuteWMIQuery("select * from IIsWebServerSetting");
                var tmp = new IIsWebServerSetting[result.Length];
                ConvertManagementObjectArray<IIsWebServerSetting>(ref tmp, result);
                return tmp.ToArray();
            }
            finally
            {
                WMINamespace = st;
            }
        }

        /// <summary>
        /// Target type for SoftwareLicensingProduct rows, filled by GetSoftwareLicensingProducts.
        /// EvaluationEndDate goes through the DMTF date conversion.
        /// </summary>
        [DataContract]
        public class SoftwareLicensingProduct
        {
            [DataMember]
            public string ApplicationID;
            [DataMember]
            public string ID;
            [DataMember]
            public string Name;
            [DataMember]
            public string Description;
            [DataMember]
            public string LicenseFamily;
            [DataMember]
            public uint LicenseStatus;
            [DataMember]
            public string PartialProductKey;
            [DataMember]
            public string ProcessorURL;
            [DataMember]
            public string MachineURL;
            [DataMember]
            public string ProductKeyURL;
            [DataMember]
            public string UseLicenseURL;
            [DataMember]
            public uint LicenseStatusReason;
            [DataMember]
            public uint GracePeriodRemaining;
            [DataMember]
            public DateTime EvaluationEndDate;
            [DataMember]
            public string OfflineInstallationId;
            [DataMember]
            public string ProductKeyID;


        }


        /// <summary>
        /// Queries the current WMINamespace, root\CIMV2 by default, and returns only rows whose
        /// LicenseStatus equals 1. No matching rows gives an empty array.
        /// </summary>
        public SoftwareLicensingProduct[] GetSoftwareLicensingProducts()
        {
            var result = ExecuteWMIQuery(string.Format("select * from SoftwareLicensingProduct where LicenseStatus=1"));
            var products = new SoftwareLicensingProduct[result.Length];
            ConvertManagementObjectArray<SoftwareLicensingProduct>(ref products, result);
            return products;
        }

        /// <summary>
        /// Queue counter fields filled from Win32_PerfRawdata_MSMQ_MSMQQueue rows by name. Fields
        /// whose names do not match a WMI property stay at their defaults.
        /// </summary>
        [DataContract]
        public class MSMQ_PerfData
        {
            [DataMember]
            public UInt64 BytesinJournalQueue;
            [DataMember]
            public UInt64 BytesinQueue;
            [DataMember]
            public UInt64 MessagesinJournalQueue;
            [DataMember]
            public UInt64 MessagesinQueue;
            [DataMember]
            public String Name;
        }

        /// <summary>
        /// Returns one entry per queue counter row WMI reports, in query order. An empty result
        /// gives an empty array.
        /// </summary>
        public MSMQ_PerfData[] Get_MSMQ_PerfData()
        {
            try
            {
                var result = ExecuteWMIQuery(string.Format("SELECT * FROM Win32_PerfRawdata_MSMQ_MSMQQueue"));
                var items = new MSMQ_PerfData[result.Length];
                ConvertManagementObjectArray<MSMQ_PerfData>(ref items, result);
                return items;
            }
            catch
            {
                throw;
            }
        }

        /// <param name="username">Nutzerrechte für die Freigabe, bzw EVERYONE für allgemein </param>
        public void CreateSharedFolder(string FolderPath, string ShareName, string Description, string username = "EVERYONE")
        {
            //Getting ready
            ManagementClass managementClass = null;
            // The helper classes are declared before the try block so the finally block can
            // dispose whichever of them were created before an exception.
            ManagementClass trustee = null;
            ManagementClass ace = null;
            ManagementClass securityDescriptor = null;
            try
            {
                // Created in WMIScope, so the share is created on the host named by HostAddress.
                managementClass = new ManagementClass(WMIScope, new ManagementPath("Win32_Share"), null);
                // The input object for Win32_Share.Create is filled by name. Path is the folder on
                // the target host, and Name is the share name clients see.
                ManagementBaseObject inParams = managementClass.GetMethodParameters("Create");
                inParams["Description"] = Description;
                inParams["Name"] = ShareName;
                inParams["Path"] = FolderPath;
                inParams["Type"] = 0x0; // Disk Drive

                // Receives the binary SID of the account that is granted access, for Everyone and
                // a named user alike.
                byte[] sidEveryone = new byte[] { };
                // A null, empty or "EVERYONE" username, in any letter case, selects the well-known
                // world SID instead of a name lookup.
                if (string.IsNullOrEmpty(username) || username.Equals("EVERYONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    //Windows Everyone  
                    var everyone = new System.Security.Principal.SecurityIdentifier(
                        System.Security.Principal.WellKnownSidType.WorldSid, null);
                    // The SID is copied into a byte array of exactly its binary length, the form
                    // that the trustee's SID property receives below.
                    sidEveryone = new byte[everyone.BinaryLength];
                    everyone.GetBinaryForm(sidEveryone, 0);
                }
                else
                {
                    //Konkreten Windows Nutzer abrufen
                    var user = (System.Security.Principal.SecurityIdentifier)new System.Security.Principal.NTAccount(null, username).Translate(typeof(System.Security.Principal.SecurityIdentifier));
                    // The name is translated on the machine running this code, not on HostAddress.
                    // An unknown account makes Translate throw IdentityNotMappedException before
                    // the share is created.
                    sidEveryone = new byte[user.BinaryLength];
                    user.GetBinaryForm(sidEveryone, 0);
                }

                //Create Trustee
                trustee = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
                // The trustee, ACE and security descriptor are built without WMIScope and serve
                // only as embedded values inside the Create parameters. Name receives username as
                // passed, even when the world SID was chosen.
                trustee["Domain"] = null; //Local
                trustee["Name"] = username;
                trustee["SID"] = sidEveryone;
                //Create ACE
                ace = new ManagementClass(new ManagementPath("Win32_Ace"), null);
                //Generic all
                ace["AccessMask"] = 2032127;
                //CONTAINER_INHERITE_ACE | OBJECT_INHERITE_ACE 
                ace["AceFlags"] = 3;
                //ACCESS_ALLOWED_ACE_TYPE
                ace["AceType"] = 0x0;
                //Bind the Win32_Trustee Object 
                ace["Trustee"] = trustee;
                //Create an security Descriptor 
                securityDescriptor = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
                //SE_DACl_Present = 4
                securityDescriptor["ControlFlags"] = 4; //SE_DACL_PRESENT 
                //Set the DACL 
                securityDescriptor["DACL"] = new object[] { ace };
                //set the Access 
                inParams["Access"] = securityDescriptor;
                //Do create share  
                ManagementBaseObject outParams = managementClass.InvokeMethod("Create", inParams, null);

                // Maps the Create ReturnValue: 0 returns normally, each listed code throws with
                // its own message, and any other code throws a generic message. The cast unboxes
                // the value as uint.
                switch ((uint)(outParams.Properties["ReturnValue"].Value))
                {
                    case (uint)0:
                        return;
                    case (uint)2:
                        throw new Exception("Access Denied");
                    case (uint)8:
                        throw new Exception("Unknown Failure");
                    case (uint)9:
                        throw new Exception("Invalid Name");
                    case (uint)10:
                        throw new Exception("Invalid Level");
                    case (uint)21:
                        throw new Exception("Invalid Parameter");
                    case (uint)22:
                        throw new Exception("Duplicate Share");
                    case (uint)23:
                        throw new Exception("Redirected Path");
                    case (uint)24:
                        throw new Exception("Unknown Device or Directory");
                    case (uint)25:
                        throw new Exception("Net Name Not Found");
                    default:
                        throw new Exception("Folder cannot be shared.");
                }
            }
            finally
            {
                // Disposes in reverse order of creation. The null checks cover an exception thrown
                // before later objects were created.
                if (securityDescriptor != null) securityDescriptor.Dispose();
                if (ace != null) ace.Dispose();
                if (trustee != null) trustee.Dispose();
                if (managementClass != null) managementClass.Dispose();
            }
        }

        /// <summary>
        /// Deletes every share whose name equals ShareName; no match does nothing. The first
        /// nonzero Delete result throws, and any matches handled before it stay deleted.
        /// </summary>
        public void DeleteSharedFolder(string ShareName)
        {
            try
            {
                // The share name is escaped so that quotes or backslashes in it stay inside the
                // WQL literal.
                var shares = ExecuteWMIQuery(string.Format("select * from Win32_Share where name='{0}'", EscapeWqlString(ShareName)));
                foreach (ManagementObject mo in shares)
                {
                    // InvokeMethod with an empty argument array returns the method's ReturnValue,
                    // converted here to an int.
                    var result = Convert.ToInt32(mo.InvokeMethod("Delete", new object[] { }));
                    if (result != 0)
                    {
                        throw new Exception("Unable to unshare directory.");
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Target type for Win32_TimeZone rows, filled by Get_Win32_TimeZone. The bias fields are
        /// signed, and the day, hour and month fields are copied as raw WMI numbers.
        /// </summary>
        [DataContract]
        public class Win32_TimeZone
        {
            [DataMember]
            public string Caption;
            [DataMember]
            public string Description;
            [DataMember]
            public string SettingID;
            [DataMember]
            public Int32 Bias;
            [DataMember]
            public Int32 DaylightBias;
            [DataMember]
            public UInt32 DaylightDay;
            [DataMember]
            public SByte DaylightDayOfWeek;
            [DataMember]
            public UInt32 DaylightHour;
            [DataMember]
            public UInt32 DaylightMillisecond;
            [DataMember]
            public UInt32 DaylightMinute;
            [DataMember]
            public UInt32 DaylightMonth;
            [DataMember]
            public string DaylightName;
            [DataMember]
            public UInt32 DaylightSecond;
            [DataMember]
            public UInt32 DaylightYear;
            [DataMember]
            public Int32 StandardBias;
            [DataMember]
            public UInt32 StandardDay;
            [DataMember]
            public SByte StandardDayOfWeek;
            [DataMember]
            public UInt32 StandardHour;
            [DataMember]
            public UInt32 StandardMillisecond;
            [DataMember]
            public UInt32 StandardMinute;
            [DataMember]
            public UInt32 StandardMonth;
            [DataMember]
            public string StandardName;
            [DataMember]
            public UInt32 StandardSecond;
            [DataMember]
            public UInt32 StandardYear;
        }

        /// <summary>
        /// Returns the first time zone row. With no rows, items[0] throws IndexOutOfRangeException.
        /// </summary>
        public Win32_TimeZone Get_Win32_TimeZone()
        {
            try
            {
                var result = ExecuteWMIQuery(string.Format("SELECT * FROM Win32_TimeZone"));
                var items = new Win32_TimeZone[result.Length];
                ConvertManagementObjectArray<Win32_TimeZone>(ref items, result);
                return items[0];
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Target type for Win32_ComputerSystem rows. TotalPhysicalMemory here is the raw value
        /// that GetPhysicalMemoryInfo reads separately and converts to megabytes.
        /// </summary>
        [DataContract]
        public class Win32_ComputerSystem
        {
            [DataMember]
            public UInt16 AdminPasswordStatus;
            [DataMember]
            public Boolean AutomaticManagedPagefile;
            [DataMember]
            public Boolean AutomaticResetBootOption;
            [DataMember]
            public Boolean AutomaticResetCapability;
            [DataMember]
            public UInt16 BootOptionOnLimit;
            [DataMember]
            public UInt16 BootOptionOnWatchDog;
            [DataMember]
            public Boolean BootROMSupported;
            [DataMember]
            public String BootupState;
            [DataMember]
            public UInt16[] BootStatus;
            [DataMember]
            public String Caption;
            [DataMember]
            public UInt16 ChassisBootupState;
            [DataMember]
            public String ChassisSKUNumber;
            [DataMember]
            public String CreationClassName;
            [DataMember]
            public Int16 CurrentTimeZone;
            [DataMember]
            public Boolean DaylightInEffect;
            [DataMember]
            public String Description;
            [DataMember]
            public String DNSHostName;
            [DataMember]
            public String Domain;
            [DataMember]
            public UInt16 DomainRole;
            [DataMember]
            public Boolean EnableDaylightSavingsTime;
            [DataMember]
            public UInt16 FrontPanelResetStatus;
            [DataMember]
            public Boolean HypervisorPresent;
            [DataMember]
            public Boolean InfraredSupported;
            [DataMember]
            public String[] InitialLoadInfo;
            [DataMember]
            public DateTime InstallDate;
            [DataMember]
            public UInt16 KeyboardPasswordStatus;
            [DataMember]
            public String LastLoadInfo;
            [DataMember]
            public String Manufacturer;
            [DataMember]
            public String Model;
            [DataMember]
            public String Name;
            [DataMember]
            public String NameFormat;
            [DataMember]
            public Boolean NetworkServerModeEnabled;
            [DataMember]
            public UInt32 NumberOfLogicalProcessors;
            [DataMember]
            public UInt32 NumberOfProcessors;
            [DataMember]
            public Byte[] OEMLogoBitmap;
            [DataMember]
            public String[] OEMStringArray;
            [DataMember]
            public Boolean PartOfDomain;
            [DataMember]
            public Int64 PauseAfterReset;
            [DataMember]
            public UInt16 PCSystemType;
            [DataMember]
            public UInt16 PCSystemTypeEx;
            [DataMember]
            public UInt16[] PowerManagementCapabilities;
            [DataMember]
            public Boolean PowerManagementSupported;
            [DataMember]
            public UInt16 PowerOnPasswordStatus;
            [DataMember]
            public UInt16 PowerState;
            [DataMember]
            public UInt16 PowerSupplyState;
            [DataMember]
            public String PrimaryOwnerContact;
            [DataMember]
            public String PrimaryOwnerName;
            [DataMember]
            public UInt16 ResetCapability;
            [DataMember]
            public Int16 ResetCount;
            [DataMember]
            public Int16 ResetLimit;
            [DataMember]
            public String[] Roles;
            [DataMember]
            public String Status;
            [DataMember]
            public String[] SupportContactDescription;
            [DataMember]
            public String SystemFamily;
            [DataMember]
            public String SystemSKUNumber;
            [DataMember]
            public UInt16 SystemStartupDelay;
            [DataMember]
            public String[] SystemStartupOptions;
            [DataMember]
            public Byte SystemStartupSetting;
            [DataMember]
            public String SystemType;
            [DataMember]
            public UInt16 ThermalState;
            [DataMember]
            public UInt64 TotalPhysicalMemory;
            [DataMember]
            public String UserName;
            [DataMember]
            public UInt16 WakeUpType;
            [DataMember]
            public String Workgroup;
        }

        /// <summary>
        /// Returns the first computer system row. With no rows, items[0] throws
        /// IndexOutOfRangeException, which the catch rethrows unchanged.
        /// </summary>
        public Win32_ComputerSystem Get_Win32_ComputerSystem()
        {
            try
            {
                var result = ExecuteWMIQuery(string.Format("SELECT * FROM Win32_ComputerSystem"));
                var items = new Win32_ComputerSystem[result.Length];
                ConvertManagementObjectArray<Win32_ComputerSystem>(ref items, result);
                return items[0];
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
