using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Xml;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 004: OBIS codes, their text forms, defaults, enum texts and the seed catalogue.
    /// </summary>
    [Collection("Console")]
    public class ObisTests
    {
        static ObisTests()
        {
            // No OBIS database here: the first parse of a process loads the obsolete codes from
            // it, fails and leaves the map empty, so later parses run on the text alone.
            ObisCode.CreateCode("0-0:0.0");
        }

        [Fact]
        public void TextIsParsedAndNormalised()
        {
            Assert.Equal("001-001:001.008.000*255", ObisCode.ToFullCode("1-1:1.8.0*255"));
            // A short code gets E 0 and F 255.
            Assert.Equal("001-000:001.008.000*255", ObisCode.ToFullCode("1-0:1.8"));
            Assert.Equal(ObisCodeFormat.Short, ObisCode.GetObisCodeFormat("1-0:1.8"));
            Assert.Equal(ObisCodeFormat.Medium, ObisCode.GetObisCodeFormat("1-0:1.8.2"));
            Assert.Equal(ObisCodeFormat.Long, ObisCode.GetObisCodeFormat("1-0:1.8.2*255"));
            Assert.Equal(ObisCodeFormat.Invalid, ObisCode.GetObisCodeFormat("1.8.0"));

            // Text that is no code, and a group above 255, give Empty.
            Assert.True(ObisCode.CreateCode("1.8.0").IsEmpty());
            Assert.True(ObisCode.CreateCode("1-1:256.8.0*255").IsEmpty());
            Assert.Throws<Exception>(() => new ObisCode { Code = "1.8.0" });
        }

        [Fact]
        public void CodesFormatAndCompareByTheirGroups()
        {
            var code = new ObisCode { Code = "1-1:2.8.1*255" };
            Assert.Equal(new byte[] { 1, 1, 2, 8, 1, 255 }, code.ToByteArray());
            Assert.Equal("001-001:002.008.001*255", code.Code);
            Assert.Equal("1-1:2.8.1*255", code.ToString("f"));
            Assert.Equal("1-1:2.8.1*255", code.ToString("x"));

            var shortCode = new ObisCode { Code = "1-1:2.8" };
            Assert.Equal(ObisCodeFormat.Short, shortCode.Format);
            Assert.Equal("001-001:002.008", shortCode.ToString());
            Assert.Equal("001-001:002.008.000*255", shortCode.ToString("F"));

            var same = new ObisCode { Code = "001-001:002.008.001*255" };
            Assert.True(code.Equals(same));
            Assert.True(code == same);
            Assert.False(code.Equals(shortCode));
            Assert.Contains(same, new HashSet<ObisCode> { code });

            shortCode.Format = ObisCodeFormat.Invalid;
            Assert.Equal("Ungültige OBIS-Kennzahl", shortCode.ToString());
        }

        [Fact]
        public void PeriodLengthsAndArchiveDurationsFollowGroupAndType()
        {
            Assert.Equal(15, ObisCode.GetDefaultPeriodLength(ObisGroupA.MbusMeter));
            Assert.Equal(15, ObisCode.GetDefaultPeriodLength(ObisGroupA.SlaveMbus1));
            Assert.Equal(60, ObisCode.GetDefaultPeriodLength(ObisGroupA.Electricity));
            Assert.Equal(60, new ObisCode { Code = "7-1:3.5.0*255", Type = ObisCodeType.LoadProfile }.PeriodLength);

            Assert.Equal("2y", new ObisCode { Type = ObisCodeType.LoadProfile }.GetDefaultArchiveDuration());
            Assert.Equal("1y", new ObisCode { Type = ObisCodeType.ManufacturerSpecific2 }.GetDefaultArchiveDuration());
            Assert.Equal("3y", new ObisCode { Type = ObisCodeType.CumulatedDayMax }.GetDefaultArchiveDuration());
            Assert.Equal("6m", new ObisCode { Type = ObisCodeType.Prediction }.GetDefaultArchiveDuration());
        }

        [Fact]
        public void EveryEnumMemberHasADisplayText()
        {
            var texts = new ResourceManager("Obveza.Utility.Obis.Properties.Resources", typeof(ObisCode).Assembly);
            foreach (var type in new[] { typeof(AggregateFunction), typeof(ObisCodeType), typeof(ObisGroupA), typeof(ObisIntervals), typeof(ObisMedias) })
            {
                foreach (var name in Enum.GetNames(type))
                {
                    Assert.NotNull(texts.GetString(type.Name + "_" + name));
                }
            }
            Assert.Equal("Prognose", EnumStringResourceConverter.GetString(ObisCodeType.Prediction));
            Assert.Equal(ObisGroupA.Gas, TypeDescriptor.GetConverter(typeof(ObisGroupA)).ConvertFromString("Gas"));
        }

        [Fact]
        public void CodesRoundTripThroughXmlAndJson()
        {
            var code = new ObisCode { Code = "1-1:1.5.0*255", Type = ObisCodeType.LoadProfile, Unit = "kW", Function = AggregateFunction.Avg };

            var fromXml = ObisCode.FromXml(ObisCode.ToXml(code));
            var fromJson = ObisCode.FromJson(ObisCode.ToJson(code));

            foreach (var copy in new[] { fromXml, fromJson })
            {
                Assert.Equal(code, copy);
                Assert.Equal("kW", copy.Unit);
                Assert.Equal(AggregateFunction.Avg, copy.Function);
            }
        }

        [Fact]
        public void MetersRoundTripThroughJson()
        {
            var meter = new EnergyMeter { Key = "Water", LoadProfile = "008-001:001.005.000*255", Cultures = new[] { new EnergyMeterCulture { Culture = "de", Name = "Wasser" } } };

            var copy = EnergyMeter.FromJson(EnergyMeter.ToJson(meter));

            Assert.Equal("Water", copy.Key);
            Assert.Equal("Wasser", copy.GetName(new System.Globalization.CultureInfo("de")));
            Assert.True(copy.RemoveCulture("de"));
            Assert.Equal("Wasser", copy.DeletedCultures.Single().Name);
        }

        [Fact]
        public void TheSeedCatalogueNamesOnlyCodesItDefines()
        {
            var resources = new ResourceManager("Obveza.Utility.Obis.SqlClient.Resources", typeof(ObisCode).Assembly);
            var names = new ResourceManager("Obveza.Utility.Obis.ObisResources", typeof(ObisCode).Assembly);
            var doc = new XmlDocument();
            doc.LoadXml(resources.GetString("SystemCodes"));
            var codes = new HashSet<string>(doc.SelectNodes("//CODE").Cast<XmlElement>().Select(e => e.GetAttribute("id")));

            var meters = doc.SelectNodes("//METER").Cast<XmlElement>().ToList();
            Assert.Equal(22, meters.Count);
            foreach (var meter in meters)
            {
                foreach (var attribute in new[] { "lp", "t0", "t1", "t2", "t3", "t4" })
                    Assert.Contains(meter.GetAttribute(attribute), codes);
                Assert.NotNull(names.GetString("Meter_" + meter.GetAttribute("id") + "_Name"));
            }
            foreach (XmlElement transformation in doc.SelectNodes("//TF"))
            {
                Assert.Contains(transformation.GetAttribute("source-code1"), codes);
                Assert.Contains(transformation.GetAttribute("target-code"), codes);
            }

            // The install splits the scripts on "GO": each piece must be one whole statement.
            var procedures = resources.GetString("CreateProcedures").Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(44, procedures.Length);
            Assert.All(procedures, p => Assert.StartsWith("CREATE PROCEDURE", p.Trim()));
        }
    }
}
