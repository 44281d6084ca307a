/*
 * Reads and writes Windows Time service settings in the local-machine registry through
 * ObvezaSystemInformation.HKLM. It covers the list of configured time servers with the active one,
 * the sync Period, and the sync Type. Period is stored as a number, while Type is stored as an
 * enum name.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace Obveza.Utility.DotNet
{
    // Microsoft Windows Time Service
    //  https://blogs.technet.microsoft.com/askds/2011/10/25/taming-the-flexible-single-master-operations-we-call-fsmo-it-s-time-that-is-part-3-primary-time-source-and-ntp/
    //  https://msdn.microsoft.com/en-us/library/ms725484(v=vs.85).aspx

    public static class W32Time
    {
        /// <summary>
        /// Enum.Parse maps the stored Type text back to these members, whether the text holds a
        /// name such as "NTP" or a number such as "1".
        /// </summary>
        public enum NtpTypeEnum
        {
            NoSync = 0,
            NTP = 1,
            Nt5DS = 2
        }

        public enum NtpPeriodEnum
        {
            Daily = 0,
            BiDaily = 65535,
            TriDaily = 65534,
            Weekly = 65533,
            SpecialSkew = 65532,    // Dynamic clock training with special time skew tables
            DailySpecialSkew = 65531   // Dynamic clock training with special time skew tables
        }

        /// <summary>
        /// The key's default (unnamed) value holds the active index, and every other value name is
        /// a numeric index that maps to a server name. If the key is absent, the result is empty
        /// and ActiveServerIndex keeps its incoming value. A value name that is not numeric throws
        /// FormatException.
        /// </summary>
        public static KeyValuePair<int, string>[] EnumSystemTimeServers (ref int ActiveServerIndex)
        {
            var ret = new List<KeyValuePair<int, string>>();
            using (RegistryKey rk = ObvezaSystemInformation.HKLM.OpenSubKey(@"SOFTWARE\MICROSOFT\WINDOWS\CURRENTVERSION\DATETIME\SERVERS"))
            {
                if (rk != null)
                {
                    var activeIdx = rk.GetValue("").ToString(); // default entry
                    ActiveServerIndex = int.Parse(activeIdx);

                    foreach (var valueName in rk.GetValueNames())
                    {
                        if (valueName == "") continue; // default entry holds the active index
                        var kv = new KeyValuePair<int, string>(int.Parse(valueName), rk.GetValue(valueName).ToString());
                        ret.Add(kv);
                    }
                }
            }

            return ret.ToArray();
        }

        public class W32TimeServers { }

        public static int NtpPeriod
        {
            get
            {
                // If the key or the Period value is missing, or the text does not parse, the
                // exception is caught and the getter falls back to DailySpecialSkew, 65531.
                using (RegistryKey rk = ObvezaSystemInformation.HKLM.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\Parameters", false))
                {
                    try
                    {
                        var value = rk.GetValue("Period").ToString();
                        return int.Parse(value);
                    }
                    catch { }
                }

                return (int)NtpPeriodEnum.DailySpecialSkew;
            }
            set
            {
                using (RegistryKey rk = ObvezaSystemInformation.HKLM.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\Parameters"))
                {
                    // Stored as the number (REG_DWORD) the time service reads, e.g. Weekly as 65533.
                    // CreateSubKey creates the key if it is absent and needs write access to HKLM.
                    rk.SetValue("Period", value, RegistryValueKind.DWord);
                }
            }
        }

        public static NtpTypeEnum NtpType
        {
            get
            {
                // A missing key throws here, but a missing or unrecognised Type value falls back
                // to Nt5DS.
                using (RegistryKey rk = ObvezaSystemInformation.HKLM.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\Parameters", false))
                {
                    if (rk == null) throw new System.Exception("Registry key not found");
                    try
                    {
                        var value = rk.GetValue("Type").ToString();
                        return (NtpTypeEnum)System.Enum.Parse(typeof(NtpTypeEnum), value);
                    }
                    catch { }
                }

                return NtpTypeEnum.Nt5DS;
            }
            set
            {
                using (RegistryKey rk = ObvezaSystemInformation.HKLM.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\Parameters"))
                {
                    // Written as the enum name in a string value, for example "NTP", unlike
                    // Period, which is stored as a DWORD.
                    rk.SetValue("Type", value.ToString());
                }
            }
        }
    }        
}
