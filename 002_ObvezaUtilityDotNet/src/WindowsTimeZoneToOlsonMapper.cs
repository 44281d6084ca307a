/*
 * Maps Windows time zone IDs to Olson IDs and back, using two dictionaries built once from the
 * WindowsZones XML resource on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Obveza.Utility.DotNet.Properties;

namespace Obveza.Utility.DotNet
{
    public static class WindowsTimeZoneToOlsonMapper
    {
        private static Dictionary<string, string> _timeZoneMapping;
        private static Dictionary<string, string> _olsonTimeZoneMapping;

        public static string Convert(TimeZoneInfo tzi)
        {
            return Convert(tzi.Id);
        }
        public static string Convert(string winTimeZoneID)
        {
            createMapping();

            // An unknown ID throws ArgumentException rather than returning null.
            if (!_timeZoneMapping.ContainsKey(winTimeZoneID))
                throw new ArgumentException("Invalid TimeZoneId Specified", "winTimeZoneID");

            return _timeZoneMapping[winTimeZoneID];
        }

        public static string ConvertFromOlson(string olsonTimeZoneID)
        {
            createMapping();

            if (!_olsonTimeZoneMapping.ContainsKey(olsonTimeZoneID))
                throw new ArgumentException("Invalid TimeZoneId Specified", "olsonTimeZoneID");

            return _olsonTimeZoneMapping[olsonTimeZoneID];
        }

        /// <summary>
        /// Only mapZone entries with territory "001" are kept. ToDictionary throws
        /// ArgumentException if an ID repeats, so each Windows ID and each Olson ID must appear
        /// once among them. Both dictionaries are set together, so checking one is enough.
        /// </summary>
        private static void createMapping()
        {
            if (_timeZoneMapping == null)
                using (var xmlReader = new StringReader(Resources.WindowsZones))
                {
                    var mapping = XElement.Load(xmlReader).XPathSelectElements("*/mapTimezones/mapZone")
                        .Where(m => m.Attribute("territory").Value == "001")
                        .Select(m => new { WindowsId = m.Attribute("other").Value, OlsonTimeZoneId = m.Attribute("type").Value });
                    _timeZoneMapping = mapping.ToDictionary(v => v.WindowsId, v => v.OlsonTimeZoneId);
                    _olsonTimeZoneMapping = mapping.ToDictionary(v => v.OlsonTimeZoneId, v => v.WindowsId);
                }
        }
    }
}
