/*
 * Classifies the Windows machine it runs on and runs a few maintenance commands on it. IsMultisys
 * and IsEmbedded combine several sources: the OEMInformation registry value mapped by GetQrigType,
 * the vendor prefixes of the network adapters' MAC addresses, the Windows serial number from
 * WMIHelper, the OS version and a ProductSuite registry entry. Write-filter state, commit, reboot
 * and time zone changes are done by starting ewfmgr, fbwfmgr, WMIC, shutdown or tzutil as child
 * processes and parsing their lowercased text output. The MAC list, the MAC match flag, the EWF
 * state and the OS info are filled into static fields on first use and never reset. Commit, reboot
 * and crash events go through WriteOBVEZAEventLog, which reaches its own log only when
 * InstallOBVEZAEventLog registered the source earlier, and otherwise falls back to the Application
 * log.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Text;
using System.Diagnostics;
using System.ServiceProcess;
using System.IO;
using System.Windows.Forms;

namespace Obveza.Utility.DotNet
{
    public static class ObvezaSystemInformation
    {
        #region Constants

        private const String MAC_Advansus = "00190F";
        private const String MAC_AxiomTec = "0060E0";
        private const String MAC_Calmo = "901B0E";
        private const String MAC_Exone = "0CC47A";
        private const String MAC_Exone2 = "AC1F6B";
        /// <summary>
        /// Six-hex-digit adapter prefixes compared by IsMultisysMACAddress against the first six
        /// characters of each adapter's physical address; a single match anywhere is enough.
        /// </summary>
        private static String[] MAC_Multisys = { MAC_Advansus, MAC_AxiomTec, MAC_Calmo, MAC_Exone, MAC_Exone2 };

        #endregion Constants

        #region Members

        /// <summary>
        /// Uppercased six-character prefixes of all adapters, built once by SystemMacAddresses;
        /// adapters added later are not seen.
        /// </summary>
        private static string[] _SystemMacAddresses = null;
        /// <summary>
        /// Null until IsMultisysMACAddress first runs, then holds the cached true or false result.
        /// </summary>
        private static bool? _ContainsMultisysMacAddress = null;
        /// <summary>
        /// Filled by HasWriteFilter on first access; a failed query is cached too, with Enabled
        /// false.
        /// </summary>
        private static EWFState __HWFEwfState = null;
        /// <summary>
        /// WMI operating system info cached by GetWindowsSerialNumber; it stays null after a failed
        /// query, so the query is retried on the next call.
        /// </summary>
        private static WMIHelper.Win32_OperatingSystem g_osinfo = null;
        #endregion

        #region Types

        /// <summary>
        /// MultisysType yields NO_MSYS when the OEMInformation key is missing or reading it fails,
        /// and UNKNOWN when the key exists but OrigType is absent or does not match a known
        /// pattern.
        /// </summary>
        [TypeConverterAttribute(typeof(EnumStringResourceConverter))]
        [EnumStringResourceConverter(typeof(Obveza.Utility.DotNet.Properties.Resources))]
        public enum OrigTypes
        {
            NO_MSYS,
            UNKNOWN,
            MSYS_2M132_ET_16_BM,
            MSYS_3D8_2M_IB2_BM,
            MSYS_3D8_ET_32_BM,
            MSYS_3R1_BM100,
            MSYS_3R1_BM300,
            MSYS_3D8_ET_32_AIO20_DE,
            MSYS_3D8_ET_32_AIO20_EN,
            MSYS_3R1_AIO300_DE,
            MSYS_3R1_AIO300_EN,
            MSYS_3R1_EMB,
            MSYS_3R1_SVR,
            MSYS_4R1_EMB,
            MSYS_6R1_EMB,
        }

        /// <summary>
        /// Result of GetEWFState, serializable as a data contract; Exception holds the error
        /// message when the query or parsing failed and stays null on success.
        /// </summary>
        [DataContract(Namespace = "ObvezaSystemInformation", Name = "ewfstate")]
        public class EWFState
        {
            [DataMember]
            public Boolean Enabled;

            /// <summary>
            /// Member names are lowercase so that a lowercased last token of ewfmgr's boot command
            /// line parses directly with Enum.Parse.
            /// </summary>
            public enum BootCommands { disable, enable, commit, setlevel, restore, checkpoint, description, no_cmd };

            [DataMember]
            public BootCommands BootCmd;

            [DataMember]
            public String Exception;

            public override string ToString()
            {
                var buf = new StringBuilder();
                buf.AppendFormat("Enabled:{0}\n", this.Enabled);
                buf.AppendFormat("BootCmd:{0}\n", this.BootCmd);
                buf.AppendFormat("Exception:{0}\n", this.Exception);
                return buf.ToString();
            }
        }

        /// <summary>
        /// Result of GetFBWFState: filter state for the current session and for the next boot, plus
        /// the error message when the query failed.
        /// </summary>
        [DataContract(Namespace = "ObvezaSystemInformation", Name = "fbwfstate")]
        public class FBWFState
        {
            [DataMember]
            public Boolean CurrentState;

            [DataMember]
            public Boolean NextState;

            [DataMember]
            public String Exception;

            public override string ToString()
            {
                var buf = new StringBuilder();
                buf.AppendFormat("CurrentState:{0}\n", CurrentState);
                buf.AppendFormat("NextState:{0}\n", NextState);
                buf.AppendFormat("Exception:{0}\n", Exception);
                return buf.ToString();
            }
        }

        #endregion Types

        #region Interface

        /// <summary>
        /// Compared by IsMultisys against the serial number read through WMI; the first is a
        /// prefix, and the others are exact full serials.
        /// </summary>
        public const string MULTISYS_W7_SERIAL_NUMBER_STARTWITH = "55041-001-5407417-";
        public const string MULTISYS_W7_SERIAL_NUMBER_REL_4_5_3 = "55041-001-5407417-75945";
        public const string MULTISYS_W7_SERIAL_NUMBER_REL_4_4 = "55041-001-5407417-75524";
        public const string MULTISYS_WXP_SERIAL_NUMBER = "82503-OEM-0094001-05756";
        public const string MULTISYS_19INCHES_W7_SERIAL_NUMBER = "55041-001-5407417-75916";


        /// <summary>
        /// SetLastError is required so SaveAndFlushFile can read the Win32 error code through
        /// Marshal.GetLastWin32Error after a failed flush.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool FlushFileBuffers(IntPtr handle);
        
        /// <summary>
        /// Exact matches are tried first and are case-sensitive; the embedded models are then
        /// matched by a case-insensitive prefix, so "3r1-emb xyz" gives MSYS_3R1_EMB. A null
        /// argument throws, because the default branch calls ToUpper on it.
        /// </summary>
        public static OrigTypes GetQrigType(String OEMInfoEntry)
        {
            switch (OEMInfoEntry)
            {
                case "3D8-ET-32-BM":
                    return OrigTypes.MSYS_3D8_ET_32_BM;
                case "3R1-BM100":
                    return OrigTypes.MSYS_3R1_BM100;
                case "3R1-BM300":
                    return OrigTypes.MSYS_3R1_BM300;
                case "2M132-ET-16-BM":
                    return OrigTypes.MSYS_2M132_ET_16_BM;
                case "3D8-ET-32-AIO20 [de]":
                    return OrigTypes.MSYS_3D8_ET_32_AIO20_DE;
                case "3D8-ET-32-AIO20 [en]":
                    return OrigTypes.MSYS_3D8_ET_32_AIO20_EN;
                case "3R1-AIO300 [de]":
                    return OrigTypes.MSYS_3R1_AIO300_DE;
                case "3R1-AIO300 [en]":
                    return OrigTypes.MSYS_3R1_AIO300_EN;
                default:
                    if (OEMInfoEntry.ToUpper().StartsWith("3R1-EMB"))
                        return OrigTypes.MSYS_3R1_EMB;
                    if (OEMInfoEntry.ToUpper().StartsWith("4R1-EMB"))
                        return OrigTypes.MSYS_4R1_EMB;
                    if (OEMInfoEntry.ToUpper().StartsWith("6R1-EMB"))
                        return OrigTypes.MSYS_6R1_EMB;
                    return OrigTypes.UNKNOWN;
            }
        }

        /// <summary>
        /// Reads OrigType from OEMInformation on every access, with no caching. OpenSubKey runs
        /// outside the try, so an access error from it reaches the caller, but IsMultisys and the
        /// other callers catch it.
        /// </summary>
        public static OrigTypes MultisysType
        {
            get
            {
                using (var k = HKLM.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\OEMInformation", false))
                {
                    if (k != null)
                    {
                        try
                        {
                            object o = k.GetValue("OrigType");
                            if (o != null)
                            {
                                return GetQrigType(o.ToString());
                            }
                            // The key exists but has no OrigType value, which is told apart from a
                            // machine with no OEMInformation key at all.
                            return OrigTypes.UNKNOWN;
                        }
                        catch { }
                    }
                }
                // Reached when the key is missing and also when GetValue throws, because the empty
                // catch falls through to here.
                return OrigTypes.NO_MSYS;
            }
        }

        /// <summary>
        /// Adapters are read only on the first access and the result is kept for the life of the
        /// process.
        /// </summary>
        private static String[] SystemMacAddresses
        {
            get
            {
                if (_SystemMacAddresses == null)
                {
                    List<String> macs = new List<String>();

                    NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                    String mac = String.Empty;
                    foreach (NetworkInterface adapter in adapters)
                    {
                        try
                        {
                            IPInterfaceProperties ip_properties = adapter.GetIPProperties();
                            // PhysicalAddress.ToString gives hex digits without separators, e.g.
                            // "001A2B3C4D5E", so the first six characters are the vendor prefix
                            // "001A2B".
                            mac = adapter.GetPhysicalAddress().ToString();
                            if (String.IsNullOrEmpty(mac))
                                continue;
                            // An address shorter than six characters makes Substring throw; the
                            // catch then skips only that adapter.
                            mac = mac.ToUpper().Substring(0, 6);
                            // All-zero prefixes from virtual or loopback adapters are left out so
                            // they cannot be compared.
                            if (mac != "000000")
                                macs.Add(mac);
                        }
                        catch { }
                    }
                    _SystemMacAddresses = macs.ToArray();
                }
                return _SystemMacAddresses;
            }
        }

        private static Boolean IsMultisysMACAddress
        {
            get
            {
                if (_ContainsMultisysMacAddress == null)
                {
                    // Set to false before the loop so that the cached value is a real answer even
                    // when no adapter is found.
                    _ContainsMultisysMacAddress = false;
                    foreach (String mac in ObvezaSystemInformation.SystemMacAddresses)
                    {
                        if (MAC_Multisys.Contains(mac))
                        {
                            _ContainsMultisysMacAddress = true;
                            break;
                        }
                    }
                }
                return _ContainsMultisysMacAddress.Value;
            }
        }

        /// <summary>
        /// Machines reporting a known model type must also carry a matching MAC prefix. For NO_MSYS
        /// and UNKNOWN, the Windows serial is checked instead, and on XP the IsEmbedded answer
        /// decides. Any exception gives false.
        /// </summary>
        public static Boolean IsMultisys
        {
            get
            {
                try
                {
                    switch (MultisysType)
                    {
                        case OrigTypes.MSYS_2M132_ET_16_BM:
                        case OrigTypes.MSYS_3D8_2M_IB2_BM:
                        case OrigTypes.MSYS_3D8_ET_32_BM:
                        case OrigTypes.MSYS_3R1_BM100:
                        case OrigTypes.MSYS_3R1_BM300:
                        case OrigTypes.MSYS_3D8_ET_32_AIO20_DE:
                        case OrigTypes.MSYS_3D8_ET_32_AIO20_EN:
                        case OrigTypes.MSYS_3R1_AIO300_DE:
                        case OrigTypes.MSYS_3R1_AIO300_EN:
                        case OrigTypes.MSYS_3R1_EMB:
                        case OrigTypes.MSYS_4R1_EMB:
                        case OrigTypes.MSYS_6R1_EMB:
                            {
                                return IsMultisysMACAddress;
                            }
                        default:
                            {
                                // On a WMI failure this returns an "ERR:" text, which matches none
                                // of the serial constants, so the checks simply fail. A null
                                // serial makes StartsWith throw, and the outer catch turns that
                                // into false.
                                string serial = GetWindowsSerialNumber();
                                if (serial.StartsWith(MULTISYS_W7_SERIAL_NUMBER_STARTWITH))
                                {
                                    return true;
                                }
                                if (MULTISYS_W7_SERIAL_NUMBER_REL_4_5_3 == serial)
                                {
                                    return true;
                                }
                                if (MULTISYS_W7_SERIAL_NUMBER_REL_4_4 == serial)
                                {
                                    return true;
                                }
                                if (MULTISYS_WXP_SERIAL_NUMBER == serial)
                                {
                                    return true;
                                }
                                if (MULTISYS_19INCHES_W7_SERIAL_NUMBER == serial)
                                {
                                    return true;
                                }
                                if (IsWinXP)
                                {
                                    return IsEmbedded;
                                }
                                // A non-XP system with no matching serial ends here and the
                                // property returns false.
                                break;
                            }
                    }
                }
                catch{ }
                
                return false;
            }
        }

        /// <summary>
        /// Always opens the 64-bit registry view, so a 32-bit process reads the same keys as a
        /// 64-bit one instead of the WOW6432Node copy. Each access returns a new base key object.
        /// </summary>
        public static RegistryKey HKLM
        {
            get
            {
                return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }
        }

        public static RegistryKey HKCU
        {
            get
            {
                return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
            }
        }

        /// <summary>
        /// Runs ewfmgr only once per process. Because GetEWFState catches its own errors, a failed
        /// query leaves Enabled false and that false result is cached.
        /// </summary>
        public static Boolean HasWriteFilter
        {
            get
            {
                try
                {
                    if (__HWFEwfState == null)
                    {
                        __HWFEwfState = GetEWFState();
                    }
                    return __HWFEwfState.Enabled;
                }
                catch
                {
                    return false;
                }
            }
        }

        public static Boolean IsEmbedded
        {
            get
            {
                try
                {
                    // The listed models count as embedded without any further check. For all other
                    // types, a OBVEZA "IsMultisys" registry override wins over the Windows
                    // product suite.
                    OrigTypes type = MultisysType;
                    // For example, MSYS_3R1_AIO300_DE is not listed here, so it falls to the
                    // registry checks below.
                    switch (type)
                    {
                        case OrigTypes.MSYS_2M132_ET_16_BM:
                        case OrigTypes.MSYS_3D8_ET_32_BM:
                        case OrigTypes.MSYS_3R1_BM100:
                        case OrigTypes.MSYS_3R1_BM300:
                        case OrigTypes.MSYS_3R1_EMB:
                        case OrigTypes.MSYS_4R1_EMB:
                        case OrigTypes.MSYS_6R1_EMB:
                            {
                                return true;
                            }
                        default:
                            {
                                using (var k = HKLM.OpenSubKey("SOFTWARE\\OBVEZA", false))
                                {
                                    if (k != null)
                                    {
                                        try
                                        {
                                            object o = k.GetValue("IsMultisys");
                                            if (o != null)
                                            {
                                                // Boolean.Parse accepts "True" or "False" in any
                                                // case; any other text throws, and the inner catch
                                                // then lets the ProductSuite check decide.
                                                return Boolean.Parse(o.ToString());
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                using (var k = HKLM.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\ProductOptions", false))
                                {
                                    if (k == null)
                                    {
                                        return false;
                                    }
                                    var keyvalue = k.GetValue("ProductSuite");
                                    if (keyvalue != null)
                                    {
                                        // ProductSuite is a multi-string value and reads as a
                                        // string array; a value of another type becomes null here
                                        // and counts as not embedded.
                                        String[] names = keyvalue as String[];
                                        if (names != null)
                                        {
                                            foreach (var name in names)
                                            {
                                                // Case-insensitive substring test, so any suite name
                                                // containing "Embedded" makes the machine count as
                                                // embedded.
                                                if (name.ToLower().Contains("embedded") == true)
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// The comparison with ServiceName is exact and case-sensitive; enumeration errors, such as
        /// missing rights, give false.
        /// </summary>
        public static Boolean IsServiceInstalled(String servicename)
        {
            try
            {
                return ServiceController.GetServices().Where(a => a.ServiceName == servicename).FirstOrDefault() != null;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Only the Running status gives true. StartPending, Paused or a service that does not
        /// exist give false, because reading Status for an unknown name throws and the catch
        /// swallows it.
        /// </summary>
        public static Boolean IsServiceRunning(String servicename)
        {
            try
            {
                using (var sc = new ServiceController(servicename))
                {
                    return (sc.Status == ServiceControllerStatus.Running);
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// True only for the listed model types on which IsAIO also finds both services installed;
        /// all other types give false.
        /// </summary>
        public static Boolean IsAIO20
        {
            get
            {
                try
                {
                    OrigTypes type = MultisysType;
                    switch (type)
                    {
                        case OrigTypes.MSYS_2M132_ET_16_BM:
                        case OrigTypes.MSYS_3D8_2M_IB2_BM:
                        case OrigTypes.MSYS_3D8_ET_32_BM:
                        case OrigTypes.MSYS_3D8_ET_32_AIO20_DE:
                        case OrigTypes.MSYS_3D8_ET_32_AIO20_EN:
                            {
                                return ObvezaSystemInformation.IsAIO;

                            }
                    }
                }
                catch{}
                return false;
            }
        }

        /// <summary>
        /// Same two-step test as IsAIO20, limited to the two AIO300 language variants.
        /// </summary>
        public static Boolean IsAIO300
        {
            get
            {
                try
                {
                    OrigTypes type = MultisysType;
                    switch (type)
                    {
                        case OrigTypes.MSYS_3R1_AIO300_DE:
                        case OrigTypes.MSYS_3R1_AIO300_EN:
                            {
                                return ObvezaSystemInformation.IsAIO;
                            }

                    }
                }
                catch { }
                return false;
            }
        }
        
        /// <summary>
        /// Both named services must be installed; the property does not check whether they are
        /// running.
        /// </summary>
        public static Boolean IsAIO
        {
            get
            {
                Boolean exone_installed = false;
                Boolean readmgr_installed = false;

                exone_installed = IsServiceInstalled("Obveza.VisualEnergy4.Services.Automation.Service");
                readmgr_installed = IsServiceInstalled("OBVEZA.EBUSMaster");
                return exone_installed && readmgr_installed;
            }
        }

        /// <summary>
        /// Uses Environment.OSVersion, so the result depends on the version the runtime reports to
        /// the process, which can be lower than the real one without a compatibility manifest.
        /// </summary>
        public static Boolean IsWin7
        {
            get
            {
                try
                {
                    OperatingSystem os = Environment.OSVersion;
                    return os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor > 0;
                }
                catch
                {
                }
                return false;
            }
        }
        
        /// <summary>
        /// Version 6.2 or higher counts, e.g. 6.1 gives false, while 6.2 and 10.0 give true. Unlike
        /// the neighbouring checks, this property has no try/catch.
        /// </summary>
        public static Boolean IsWin8_OrNewer
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && ((os.Version.Major > 6) || (os.Version.Major == 6 && os.Version.Minor >= 2));
            }
        }
        
        /// <summary>
        /// Only major version 5 with a minor version above 0 gives true; version 5.0 is excluded.
        /// </summary>
        public static Boolean IsWinXP
        {
            get
            {
                try
                {
                    OperatingSystem os = Environment.OSVersion;
                    return os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor > 0;
                }
                catch
                {
                }
                return false;
            }
        }

        public static String GetCommonObvezaApplicationDataPath()
        {
            using (var k = HKLM.OpenSubKey("SOFTWARE\\OBVEZA", false))
            {
                if (k != null)
                {
                    // The "" default keeps ToString from failing on a missing value. The general
                    // OBVEZA entry takes precedence over the EbusMasterService entry, and the
                    // common application data folder is the last fallback.
                    String path = k.GetValue("CommonAppDataPath", "").ToString();
                    if (String.IsNullOrEmpty(path) == false)
                    {
                        return path;
                    }
                }
            }
            using (var k = HKLM.OpenSubKey("SOFTWARE\\OBVEZA\\EbusMasterService", false))
            {
                if (k != null)
                {
                    String path = k.GetValue("CommonAppDataPath", "").ToString();
                    if (String.IsNullOrEmpty(path) == false)
                    {
                        return path;
                    }
                }
            }
            // Last fallback under the machine-wide application data folder; the folder is not
            // created or checked for existence.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "OBVEZA");
        }

        /// <summary>
        /// A success is cached in g_osinfo. A failure returns "ERR:" plus the message and caches
        /// nothing, so each later call queries WMI again.
        /// </summary>
        public static string GetWindowsSerialNumber()
        {
            try
            {
                if (null == g_osinfo)
                {
                    WMIHelper helper = new WMIHelper();
                    g_osinfo = helper.GetOperatingSystemInfo();
                }

                return g_osinfo.SerialNumber;
            }
            catch (Exception ex)
            {
                return "ERR:" + ex.Message;
            }
        }

        /// <summary>
        /// Registering a new source usually needs administrator rights; that failure is ignored,
        /// and an EventLog with the source set is still returned, so later writes may fail instead.
        /// Null is returned only when building the object itself throws.
        /// </summary>
        public static EventLog Multisys_CreateEventSource()
        {
            try
            {
                String source = "multisys";
                String loggroup = "msyslog";
                try
                {
                    if (!EventLog.SourceExists(source))
                    {
                        EventLog.CreateEventSource(source, loggroup);
                    }
                }
                catch { }
                return new EventLog { Source = source };
            }
            catch { }
            return null;
        }

        /// <summary>
        /// ewfmgr commits the overlay of volume C: only when HasWriteFilter reports an enabled
        /// filter. Without a filter and without reboot the method returns "". With reboot, Reboot
        /// follows the commit and "" is returned. Every failure is logged and then thrown again to
        /// the caller.
        /// </summary>
        public static String Multisys_CommitChanges(Int32 timeout_msec, Boolean reboot)
        {
            Process p = null;
            try
            {
                if (HasWriteFilter)
                {
                    WriteOBVEZAEventLog("Process commit-changes", 0, EventLogEntryType.Information, "");
                    p = new Process();
                    p.StartInfo = new ProcessStartInfo("ewfmgr.exe", "C: -commit")
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    };

                    if (p.Start() == false)
                    {
                        throw new Exception("Error starting 'commit changes' process");
                    }
                    // The same timeout_msec limits both the commit here and the later Reboot call,
                    // so the total wait can reach twice its value.
                    if (p.WaitForExit(timeout_msec) == false)
                    {
                        throw new Exception("Timeout in 'commit changes' process");
                    }
                    String std_output = p.StandardOutput.ReadToEnd();
                    // A zero exit code is not enough: output containing "FAILED" in any case is
                    // also treated as an error, and the full output goes into the exception text.
                    if (p.ExitCode != 0 || std_output.ToUpper().Contains("FAILED"))
                    {
                        throw new Exception(String.Format("ExitCode={0}, Output={1}", p.ExitCode, std_output));
                    }
                    WriteOBVEZAEventLog("Commit changes succeeded", 0, EventLogEntryType.Information, String.Format("ExitCode={0}, Output={1}", p.ExitCode, std_output));

                    if (reboot == false)
                    {
                        return std_output;
                    }
                }
                if (reboot == true)
                {
                    Reboot(timeout_msec);
                }
            }
            catch (Exception ex)
            {
                WriteOBVEZAEventLog("Commit changes failed", 0, EventLogEntryType.Error, ex.Message);
                throw ex;
            }
            finally
            {
                if (p != null) p.Dispose();
            }
            return "";
        }

        /// <summary>
        /// shutdown -r -t schedules the restart and returns at once, so WaitForExit without a
        /// timeout only waits for the command, not for the reboot. With the default of 5 the
        /// argument becomes "/C shutdown -r -t 5".
        /// </summary>
        public static void RebootAsync(Int32 release_seconds = 5)
        {
            Process p = new Process();
            try
            {
                WriteOBVEZAEventLog("Process reboot", 0, EventLogEntryType.Information, "");
                p.StartInfo = new ProcessStartInfo("cmd.exe", String.Format("/C shutdown -r -t {00:0}", release_seconds))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                if (p.Start() == false)
                {
                    throw new Exception("Error starting 'reboot' process");
                }
                
                p.WaitForExit();

                String std_output = p.StandardOutput.ReadToEnd();
                WriteOBVEZAEventLog("Reboot processed", 0, EventLogEntryType.Information, String.Format("ExitCode={0}, Output={1}", p.ExitCode, std_output));

                return;
            }
            catch (Exception ex)
            {
                WriteOBVEZAEventLog("Reboot failed", 0, EventLogEntryType.Error, ex.Message);
                throw ex;
            }
            finally
            {
                if (p != null) p.Dispose();
            }
        }

        /// <summary>
        /// Asks WMI to reboot the primary operating system instance through WMIC. A WMIC run
        /// lasting longer than timeout_msec throws, and that error is logged and thrown again.
        /// </summary>
        public static void Reboot(Int32 timeout_msec)
        {
            Process p = new Process();
            try
            {
                WriteOBVEZAEventLog("Process reboot", 0, EventLogEntryType.Information, "");
                p.StartInfo = new ProcessStartInfo("WMIC.exe", "OS WHERE Primary=True CALL Reboot")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                if (p.Start() == false)
                {
                    throw new Exception("Error starting 'reboot' process");
                }
                if (p.WaitForExit(timeout_msec) == false)
                {
                    throw new Exception("Timeout in 'reboot' process");
                }
                String std_output = p.StandardOutput.ReadToEnd();
                WriteOBVEZAEventLog("Reboot processed", 0, EventLogEntryType.Information, String.Format("ExitCode={0}, Output={1}", p.ExitCode, std_output));

                return;
            }
            catch (Exception ex)
            {
                WriteOBVEZAEventLog("Reboot failed", 0, EventLogEntryType.Error, ex.Message);
                throw ex;
            }
            finally
            {
                if (p != null) p.Dispose();
            }
        }

        /// <summary>
        /// Returns "" when the key or the Model value is missing or cannot be read, never null.
        /// </summary>
        public static String GetOEMModel()
        {
            using (var k = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\OEMInformation", false))
            {
                if (k != null)
                {
                    try
                    {
                        object o = k.GetValue("Model");
                        if (o != null)
                        {
                            return o.ToString();
                        }
                    }
                    catch { }
                }
            }
            return "";
        }

        /// <summary>
        /// Raw OrigType text, or "" when it is absent; MultisysType maps the same value through
        /// GetQrigType. Registry paths are case-insensitive, so "SOFTWARE" and "Software" name the
        /// same key.
        /// </summary>
        public static String GetOrigType()
        {
            using (var k = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\OEMInformation", false))
            {
                if (k != null)
                {
                    try
                    {
                        object o = k.GetValue("OrigType");
                        if (o != null)
                        {
                            return o.ToString();
                        }
                    }
                    catch { }
                }
            }
            return "";
        }

        /// <summary>
        /// Does nothing unless IsMultisys is true. The file must already exist, because
        /// FileMode.Open throws otherwise. Nothing is written: opening the file and calling
        /// FlushFileBuffers forces data already written by others out to the disk.
        /// </summary>
        public static void SaveAndFlushFile(String filename)
        {
            if (IsMultisys == false)
            {
                return;
            }

            const UInt32 FILE_FLAG_NOBUFFERING = 0x20000000;
            const UInt32 FILE_FLAG_WRITE_THROUGH = 0x80000000;
            // The raw Win32 write-through and no-buffering flags are cast into FileOptions and
            // passed on to CreateFile; unchecked is needed because 0xA0000000 does not fit in the
            // signed int behind FileOptions.
            using (var f = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 64 * 1024,
                                          unchecked((FileOptions)(FILE_FLAG_WRITE_THROUGH | FILE_FLAG_NOBUFFERING))))
            {
                if (FlushFileBuffers(f.Handle) == false)
                {
                    // The error code must be read right after the failed call, before another
                    // Win32 call overwrites it.
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(),
                                                                   "Win32 FlushFileBuffers returned error for " + f.Name);
                }
            }
        }

        /// <summary>
        /// The source name is the product name of the running application, so each program
        /// registers its own source under the shared custom log. Registration usually needs
        /// administrator rights, and every failure is ignored.
        /// </summary>
        public static void InstallOBVEZAEventLog()
        {
            try
            {
                String source = System.Windows.Forms.Application.ProductName;
                String loggroup = "OBVEZA";
                try
                {
                    if (!EventLog.SourceExists(source))
                    {
                        EventLog.CreateEventSource(source, loggroup);
                    }
                }
                catch { }
            }
            catch { }
        }

        public static void WriteOBVEZAEventLog(String message, Int32 id = 0, EventLogEntryType type = EventLogEntryType.Information, String hints = null)
        {
            EventLog e = null;
            try
            {
                // The name of the current Windows account is appended to each message, e.g.
                // "Commit changes succeeded(User:DOMAIN\name)".
                message += "(User:" + WindowsIdentity.GetCurrent().Name + ")";
                e = new EventLog("OBVEZA");
                e.Source = System.Windows.Forms.Application.ProductName;
                // Hints are stored as the entry's binary data in ASCII, so non-ASCII characters
                // become '?'; a null hint gives empty data.
                e.WriteEntry(message, type, id, 0, Encoding.ASCII.GetBytes(hints == null ? "" : hints));
            }
            catch
            {
                EventLog e2 = null;
                try
                {
                    // Used when the OBVEZA log cannot be written, e.g. when the source is not
                    // registered or registered to another log. Errors here are swallowed, so
                    // logging never throws to the caller.
                    e2 = new EventLog("Application");
                    e2.Source = System.Windows.Forms.Application.ProductName;
                    e2.WriteEntry(message, type, id, 0, Encoding.ASCII.GetBytes(hints == null ? "" : hints));
                }
                catch { }
                finally
                {
                    if (e2 != null) e2.Dispose();
                }
            }
            finally
            {
                if (e != null) e.Dispose();
            }
            
        }

        /// <summary>
        /// Adds one unhandled-exception handler and one assembly resolver to the current domain;
        /// calling it twice registers both twice.
        /// </summary>
        public static void RegisterUnhandledDomainException()
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledDomainException;
            AppDomain.CurrentDomain.AssemblyResolve += (sender2, e2) =>
            {
                AssemblyName requestedAssemblyName = new AssemblyName(e2.Name);
                var dll_name = requestedAssemblyName.Name;
                // Satellite resource requests return null so the runtime falls back to its default
                // resources instead of looking for a file.
                if (dll_name.EndsWith(".resources"))
                {   // ignore resource assembly requests
                    return null;
                }
                string log_name = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), dll_name) + ".dll";
                if (File.Exists(log_name))
                    return Assembly.LoadFrom(log_name);
                return null;
            };
        }

        private static void UnhandledDomainException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, so when it is not, its ToString output is
            // used instead.
            var x = e.ExceptionObject as Exception;
            String msg = "";
            if (x != null)
            {
                msg = "UnhandledException: " + x.ToString();
            }
            else
            {
                msg = "UnhandledException: " + e.ExceptionObject.ToString();
            }
            Console.WriteLine(msg);
            ObvezaSystemInformation.WriteOBVEZAEventLog(msg, 0, EventLogEntryType.Error, null);
        }

        #endregion Interface

        /// <summary>
        /// Runs "ewfmgr.exe C:" and reads the State and Boot Command lines from its lowercased
        /// output. Every failure, including a non-zero exit code, ends up as a message in
        /// state.Exception instead of being thrown.
        /// </summary>
        public static EWFState GetEWFState()
        {
            EWFState state = new EWFState();
            Process p = null;
            try
            {
                p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.Arguments = "C:";
                p.StartInfo.FileName = "ewfmgr.exe";
                p.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                p.Start();
                // If the tool is still running after 10 seconds, reading ExitCode below throws;
                // the catch then records that error.
                p.WaitForExit(10000);
                if (p.ExitCode != 0)
                {
                    throw new Exception(String.Format("ewfmgr.exe returns {0}", p.ExitCode));
                }
                if (p.StandardOutput != null)
                {
                    String alloutput = p.StandardOutput.ReadToEnd().ToLower();
                    // SingleOrDefault needs exactly one line containing "state": no line gives
                    // null and the "not found" error, and two such lines throw, which also lands
                    // in state.Exception.
                    String searchitem = alloutput.Split(new Char[] { '\n' }).SingleOrDefault(item => item.Contains("state"));
                    if (String.IsNullOrEmpty(searchitem) == false)
                    {
                        // Trim removes the trailing carriage return of CRLF output before the
                        // split on spaces, so "state  enabled\r" gives the token "enabled".
                        var item2 = searchitem.Trim().Split(new Char[] { ' ' }).Where(item => String.IsNullOrWhiteSpace(item) == false).Last();
                        if (String.IsNullOrEmpty(item2) == false)
                        {
                            // "disabled" does not contain "enabled", so a disabled filter reads as
                            // false.
                            state.Enabled = item2.Contains("enabled");
                        }
                        else
                        {
                            throw new Exception("EWF-State not found:\n" + alloutput);
                        }
                    }
                    else
                    {
                        throw new Exception("EWF-State not found:\n" + alloutput);
                    }
                    searchitem = alloutput.Split(new Char[] { '\n' }).SingleOrDefault(item => item.Contains("boot command"));
                    if (String.IsNullOrEmpty(searchitem) == false)
                    {
                        searchitem.Replace("boot command", "bc");
                        var item2 = searchitem.Trim().Split(new Char[] { ' ' }).Where(item => String.IsNullOrWhiteSpace(item) == false).Last();
                        if (String.IsNullOrEmpty(item2) == false)
                        {
                            // Enum.Parse is case-sensitive, but the lowercased token matches the
                            // lowercase members, e.g. "no_cmd" gives BootCommands.no_cmd; an
                            // unknown token throws and is recorded.
                            state.BootCmd = (EWFState.BootCommands)Enum.Parse(typeof(EWFState.BootCommands), item2);
                        }
                        else
                        {
                            throw new Exception("EWF-Boot command not found:\n" + alloutput);
                        }
                    }
                    else
                    {
                        throw new Exception("EWF-Boot command not found:\n" + alloutput);
                    }
                }
            }
            catch (Exception ex)
            {
                state.Exception = ex.Message;
            }
            finally
            {
                p.Dispose();
            }
            return state;
        }

        /// <summary>
        /// Only runs fbwfmgr on machines that IsEmbedded accepts; on all others state.Exception
        /// holds "No embedded system". Unlike GetEWFState, the exit code is not checked.
        /// </summary>
        public static FBWFState GetFBWFState()
        {
            FBWFState state = new FBWFState();
            Process p = null;
            try
            {
                if (IsEmbedded == false)
                {
                    throw new Exception("No embedded system");
                }
                p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.Arguments = "";
                p.StartInfo.FileName = "fbwfmgr.exe";
                p.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                p.Start();
                p.WaitForExit(10000);
                if (p.StandardOutput != null)
                {
                    String alloutput = p.StandardOutput.ReadToEnd().ToLower();
                    // fbwfmgr prints a filter state line for the current session and one for the
                    // next session, so the first match is used for CurrentState and the last for
                    // NextState. With only one such line, both read the same value.
                    var searchitems = alloutput.Split(new Char[] { '\n' }).Where(item => item.Contains("filter state"));
                    if (searchitems.Count() > 0)
                    {
                        // The last space-separated token decides, e.g. "filter state: enabled."
                        // gives true because the token contains "enabled".
                        var item = searchitems.First().Trim().Split(new Char[] { ' ' }).Where(i => String.IsNullOrWhiteSpace(i) == false).Last();
                        if (String.IsNullOrEmpty(item) == false)
                        {
                            state.CurrentState = item.Contains("enabled");
                        }
                        else
                        {
                            throw new Exception("FBWF-Filter state 1 not found:\n" + alloutput);
                        }
                        item = searchitems.Last().Trim().Split(new Char[] { ' ' }).Where(i => String.IsNullOrWhiteSpace(i) == false).Last();
                        if (String.IsNullOrEmpty(item) == false)
                        {
                            state.NextState = item.Contains("enabled");
                        }
                        else
                        {
                            throw new Exception("FBWF-Filter state 2 not found:\n" + alloutput);
                        }

                    }
                    else
                    {
                        throw new Exception("FBWF-Filter states not found:\n" + alloutput);
                    }

                }
            }
            catch (Exception ex)
            {
                state.Exception = ex.Message;
            }
            finally
            {
                if (p != null) p.Dispose();
            }
            return state;
        }

        /// <summary>
        /// Only on machines that IsEmbedded accepts, the time zone is set to UTC with daylight
        /// saving turned off by tzutil. The wait is capped at 10 seconds, and every error is
        /// ignored.
        /// </summary>
        public static void SetMultisysSystemTimeUTC()
        {
            if (IsEmbedded)
            {
                try
                {
                    using (Process p = new Process())
                    {
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.RedirectStandardOutput = true;
                        p.StartInfo.CreateNoWindow = true;
                        p.StartInfo.Arguments = "/C tzutil /s UTC_dstoff";
                        p.StartInfo.FileName = "cmd.exe";
                        p.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                        p.Start();
                        p.WaitForExit(10000);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
