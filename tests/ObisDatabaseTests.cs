using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Obveza.Utility.Obis;
using Obveza.Utility.Obis.SqlClient;
using StandIn.SqlServer;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 004's OBIS catalogue on the SQL Server stand-in: installed by Database.Install as an administrator
    /// for a client login of its own, seeded by Database.CreateCodes, then used through the catalogue's
    /// classes. The install writes its progress to the console, and the client connection is the
    /// process's, so these tests run with the console tests, which ObisTests joins too.
    /// </summary>
    [Collection("Console")]
    public class ObisDatabaseTests : IClassFixture<ObisDatabaseTests.Catalogue>
    {
        public sealed class Catalogue : IDisposable
        {
            private readonly string folder = Path.Combine(Path.GetTempPath(), "obis-" + Guid.NewGuid().ToString("N"));
            private readonly SqlServerStandIn server;
            public readonly string Admin, Client, Output;
            public readonly bool Installed;
            public readonly ObisCode[] Seeded;

            public Catalogue()
            {
                server = new SqlServerStandIn(0, folder, "sa", "admin");
                Admin = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=master;User ID=sa;Password=admin";
                Client = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=OBIS;User ID=obis;Password=ob'is";
                TextWriter console = Console.Out;
                var output = new StringWriter();
                Console.SetOut(output);
                try
                {
                    Installed = Database.Install(Admin, Client, true);
                    Seeded = Database.CreateCodes();
                }
                finally
                {
                    Console.SetOut(console);
                }
                Output = output.ToString();
            }

            public void Dispose()
            {
                server.Dispose();
                SqlConnection.ClearAllPools();
                Directory.Delete(folder, true);
            }
        }

        private static readonly CultureInfo German = new CultureInfo("de");
        private readonly Catalogue catalogue;

        public ObisDatabaseTests(Catalogue catalogue)
        {
            this.catalogue = catalogue;
            Database.SetClientConnection(catalogue.Client);
        }

        [Fact]
        public void InstallCreatesTheCatalogueForItsLoginAndSeedsIt()
        {
            Assert.True(catalogue.Installed, catalogue.Output);
            Assert.Contains("creating fundamental version 1", catalogue.Output);
            Assert.DoesNotContain("ERROR", catalogue.Output);
            Assert.NotEmpty(catalogue.Seeded);

            // The client login that the install created reads the catalogue: the codes of the script's
            // XML, the seeded ones and their derived profiles, the meters with their names.
            ObisCode[] all = ObisCode.All();
            Assert.True(all.Length > catalogue.Seeded.Length);
            Assert.All(catalogue.Seeded, code => Assert.Contains(code, all));
            EnergyMeter meter = EnergyMeter.Find("ActiveEnergy_Counter");
            Assert.Equal("001-001:001.005.000*255", meter.LoadProfile);
            Assert.Equal("Wirkenergie Bezug", meter.GetName(German));

            // A system meter's names are not changed without force, and the save says so.
            meter.Cultures.Single(culture => culture.Culture == "de").Name = "Zähler";
            Assert.False(meter.Save());
            Assert.Equal("Wirkenergie Bezug", EnergyMeter.Find("ActiveEnergy_Counter").GetName(German));

            // A second install finds the catalogue at its version and changes nothing.
            Assert.True(Database.Install(catalogue.Admin, catalogue.Client, true));
            Assert.Equal(all.Length, ObisCode.All().Length);
        }

        [Fact]
        public void CodesAreFoundByTheirTextInAnyFormat()
        {
            ObisCode counter = ObisCode.FindCode("1-1:1.8.0*255");
            Assert.Equal(ObisCodeType.EnergyCounter, counter.Type);
            Assert.Equal("kWh", counter.Unit);
            Assert.True(counter.IsSystemObject);
            Assert.NotEqual("?", counter.GetName(German));

            // A short text falls back to the long code with E 0 and F 255; a medium one with F 255.
            Assert.Equal(counter, ObisCode.FindCode("1-1:1.8"));
            Assert.Equal(counter, ObisCode.FindCode("1-1:1.8.0"));
            Assert.True(ObisCode.FindCode("1-1:99.8.0*255").IsEmpty());

            ObisCode[] profiles = ObisCode.FindCodes(ObisGroupA.Electricity, ObisCodeType.LoadProfile);
            Assert.Contains(profiles, code => code.Code == "001-001:001.005.000*255");
            Assert.All(profiles, code => Assert.Equal(ObisCodeType.LoadProfile, code.Type));
        }

        [Fact]
        public void CodeIsStoredWithItsCulturesAndDeleted()
        {
            var code = new ObisCode { GroupA = 1, GroupB = 1, GroupC = 96, GroupD = 50, GroupE = 0, GroupF = 255, Type = ObisCodeType.EnergyCounter, Unit = "m³" };
            code.AddCulture("de", "Zähler", "Eigener Zähler", "Ein eigener Zähler");
            code.AddCulture("en", "Counter", "Own counter", "An own counter");
            Assert.True(code.Save());

            ObisCode found = ObisCode.FindCode("1-1:96.50.0*255");
            Assert.Equal("m³", found.Unit);
            Assert.Equal("Eigener Zähler", found.GetName(German));
            Assert.Equal("Own counter", found.GetName(new CultureInfo("en")));

            Assert.True(ObisCode.FromJson(ObisCode.ToJson(found)).RemoveCulture("en"));
            found.RemoveCulture("en");
            found.Save();
            found.Reload();
            Assert.Equal("?", found.GetName(new CultureInfo("en")));

            Assert.True(found.Delete(true, false));
            Assert.True(ObisCode.FindCode("1-1:96.50.0*255").IsEmpty());

            // A system code is kept.
            Assert.Throws<Exception>(() => ObisCode.FindCode("1-1:1.8.0*255").Delete(true, false));
        }

        [Fact]
        public void SystemTransformationChangesOnlyWhenForced()
        {
            Transformation rule = Transformation.Find("001-001:002.008.000*255", TransformationType.EnergyCounterToLoadProfile);
            Assert.True(rule.IsSystemObject);
            Assert.Equal("001-001:002.005.000*255", rule.TargetCode);

            rule.TargetCode = "001-001:002.005.000*001";
            Assert.Throws<Exception>(() => rule.Save());
            Assert.True(rule.Save(true));
            Assert.Equal("001-001:002.005.000*001", Transformation.Find("001-001:002.008.000*255", TransformationType.EnergyCounterToLoadProfile).TargetCode);
            // The code lookup finds a rule by any code it reads or writes.
            Assert.Contains(Transformation.Find("001-001:002.005.000*001"), t => t.Id == rule.Id);
        }

        [Fact]
        public void PeriodLengthsChangeForAMediumAndAreLogged()
        {
            Assert.Equal(60, ObisCode.FindCode("4-1:1.5.0*255").PeriodLength);
            ObisCode.ChangePeriodLengths(ObisGroupA.HeatCost, 30);

            Assert.Equal(30, ObisCode.FindCode("4-1:1.5.0*255").PeriodLength);
            Assert.Equal(ObisCode.GetDefaultPeriodLength(ObisGroupA.Electricity), ObisCode.FindCode("1-1:1.5.0*255").PeriodLength);
            ChangeLogInfo log = ObisCode.GetChangeLogInfo();
            Assert.Equal("System", log.CreatedBy);
            Assert.NotEqual(Guid.Empty, log.Guid);
        }

        [Fact]
        public void UninstallDropsTheProceduresAndTables()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obis-" + Guid.NewGuid().ToString("N"));
            using (var server = new SqlServerStandIn(0, folder, "sa", "admin"))
            {
                string at = "Data Source=127.0.0.1," + server.Port + ";User ID=sa;Password=admin;Initial Catalog=";
                Assert.True(Database.Install(at + "master", at + "OBIS", false));
                Assert.Empty(ObisCode.All());
                Assert.True(Database.Uninstall(at + "OBIS"));
                Assert.ThrowsAny<SqlException>(() => ObisCode.All());
                // A new install finds version 0 and creates the tables again.
                Assert.True(Database.Install(at + "master", at + "OBIS", false));
                Assert.Empty(ObisCode.All());
            }
            SqlConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void InstallCreatesACatalogTheServerKeeps()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obis-" + Guid.NewGuid().ToString("N"));
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                for (int start = 0; start < 2; start++)
                    using (var server = new SqlServerStandIn(0, folder, "sa", "admin"))
                    {
                        string at = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=";
                        Assert.True(Database.Install(at + "master;User ID=sa;Password=admin", at + "OBIS Neu;User ID=neu;Password=neu", false), output.ToString());
                        Assert.Empty(ObisCode.All());
                    }
            }
            finally
            {
                Console.SetOut(console);
                SqlConnection.ClearAllPools();
                Directory.Delete(folder, true);
            }
            // The second start found the catalog in the data folder.
            Assert.Single(output.ToString().Split('\n'), line => line.Contains("not found, creating OBIS database"));
        }

        [Fact]
        public void SeedingWritesEnglishTextsIntoTheEnglishCulture()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obis-" + Guid.NewGuid().ToString("N"));
            using (var server = new SqlServerStandIn(0, folder, "sa", "admin"))
            {
                string at = "Data Source=127.0.0.1," + server.Port + ";User ID=sa;Password=admin;Initial Catalog=";
                Assert.True(Database.Install(at + "master", at + "OBIS", false));
                // The install stores the meters with their names; the seeding writes a meter that is missing.
                Assert.True(EnergyMeter.Find("Quantity_Counter").Delete(true));
                Database.CreateCodes();

                var english = new CultureInfo("en");
                Assert.Equal("Quantity", EnergyMeter.Find("Quantity_Counter").GetName(english));
                Assert.EndsWith(" [Prediction]", ObisCode.FindCode("1-130:1.5.0*255").GetName(english));
            }
            SqlConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ObsoleteCodesAreMappedFromTheFirstParse()
        {
            Assert.Contains(ObsoleteObisCode.Find(), o => o.OldCode == "1-1:1.29.0*255" && o.NewCode == "1-1:1.5.0*255");

            // The first parse of a process loads the map; other tests of this process parsed already.
            typeof(ObisCode).GetField("obsoleteObisCodes", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.Equal("001-001:001.005.000*255", ObisCode.ToFullCode("1-1:1.29.0*255"));
            Assert.Equal(ObisCode.FindCode("1-1:1.5.0*255"), ObisCode.FindCode("1-1:1.29.0*255"));
        }
    }
}
