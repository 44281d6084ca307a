/*
 * Holds the settings of a performance indicator (aggregate function, formula, target OBIS code)
 * and converts them to and from JSON with DataContractJsonSerializer. Both directions use the
 * system default text encoding.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Linq;
    using Utility.Obis;

    public class PerformanceIndicatorProperties
    {
        #region Properties
        public AggregateFunction Function { get; set; }

        public String Formula { get; set; }

        public ObisCode TargetObis { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns null for null or empty text. Otherwise it deserializes and, if the target OBIS
        /// code came back with an Invalid format, rebuilds that code from the raw text.
        /// </summary>
        public static PerformanceIndicatorProperties FromJson(String jsonText)
        {
            if (String.IsNullOrEmpty(jsonText))
            {
                return null;
            }
            var encoding = System.Text.Encoding.Default;
            PerformanceIndicatorProperties pip = null;
            using (var ms = new System.IO.MemoryStream(encoding.GetBytes(jsonText)))
            {
                var ds = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(PerformanceIndicatorProperties));
                pip = ds.ReadObject(ms) as PerformanceIndicatorProperties;
            }

            // The fallback splits the JSON on commas and takes the first segment starting with
            // "Code". It then splits that segment on :" and " and keeps the second piece, so
            // "Code":"X" yields X. ObisCode.FindCode turns that piece into the code.
            if (pip.TargetObis.Format == ObisCodeFormat.Invalid)
            {
                // Hier muss ein Fehler passiert sein,
                // weil die Enum ObisCodeFormat nicht deserialisiert werden konnte,
                // weswegen das Obis nicht deserialisiert werden kann.

                var split = jsonText.Split(',');
                var line = split.Where(x => x.StartsWith(@"""Code""")).ToArray()[0];
                var value = line.Split(new String[] { @":""", @"""" }, StringSplitOptions.RemoveEmptyEntries)[1];
                if (value != null || value != "")
                {
                    var obisCode = ObisCode.FindCode(value);
                    pip.TargetObis = obisCode;
                }
            }

            return pip;
        }

        /// <summary>
        /// Returns an empty string for null. Otherwise it writes the object to a memory stream and
        /// decodes the bytes with the same default encoding that FromJson uses to encode.
        /// </summary>
        public static String ToJson(PerformanceIndicatorProperties pip)
        {
            if (pip == null)
            {
                return String.Empty;
            }
            var encoding = System.Text.Encoding.Default;
            string json = String.Empty;
            using (var ms = new System.IO.MemoryStream())
            {
                var ds = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(PerformanceIndicatorProperties));
                ds.WriteObject(ms, pip);
                json = encoding.GetString(ms.ToArray());
            }
            return json;
        }
        #endregion Methods
    }
}
