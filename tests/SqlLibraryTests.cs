using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Svg;
using StandIn.SqlServer;
using Xunit;
using AppContext = Obveza.VisualEnergy4.Application.SqlLibrary.AppContext;

namespace Obveza.Tests
{
    /// <summary>
    /// 005: the data layer's managers against the database stand-in, started in-process.
    /// </summary>
    public class SqlLibraryTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sqllib-" + Guid.NewGuid().ToString("N"));
        private readonly SqlServerStandIn server;
        private readonly SymbolLibManager symbolLib;

        public SqlLibraryTests()
        {
            server = new SqlServerStandIn(0, folder, "ve4", "secret");
            var user = AppContext.InitializeForUser(new GenericPrincipal(new GenericIdentity("anna"), new string[0]), null);
            symbolLib = new SymbolLibManager(user, ConnectionString);
        }

        private string ConnectionString
        {
            get { return "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=VE4;User ID=ve4;Password=secret"; }
        }

        public void Dispose()
        {
            server.Dispose();
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void VersionCheckAcceptsTheSchemaAndTheManagersSayValid()
        {
            int version = 0, revision = 0;
            Assert.True(DatabaseVersion.DoVersionControlWithConnectionString(ConnectionString, ref version, ref revision));
            Assert.Equal(2, version);
            Assert.Equal(153, revision);
            Assert.Equal(Obveza.VisualEnergy4.Definitions.Data.DatabaseState.Valid, symbolLib.GetState());
        }

        [Fact]
        public void AnotherSchemaRevisionIsReportedAsInvalidVersion()
        {
            string older = Path.Combine(Path.GetTempPath(), "sqllib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(older);
            var catalog = new Catalog("VE4", older);
            Table versions = catalog.Find("system_VersionInfo");
            catalog.Set(versions, versions.Rows[0], "Revision", 152);
            catalog.Save();
            try
            {
                using (var server152 = new SqlServerStandIn(0, older, "ve4", "secret"))
                {
                    string connectionString = "Data Source=127.0.0.1," + server152.Port + ";Initial Catalog=VE4;User ID=ve4;Password=secret";
                    var symbols = new SymbolLibManager(symbolLib.AppContext, connectionString);
                    var projects = new ProjectManager(symbolLib.AppContext, connectionString);
                    // A second call answers the same.
                    for (int i = 0; i < 2; i++)
                    {
                        Assert.Equal(Obveza.VisualEnergy4.Definitions.Data.DatabaseState.InvalidVersion, symbols.GetState());
                        Assert.Equal(Obveza.VisualEnergy4.Definitions.Data.DatabaseState.InvalidVersion, projects.GetState());
                    }
                }
            }
            finally
            {
                System.Data.SqlClient.SqlConnection.ClearAllPools();
                Directory.Delete(older, true);
            }
        }

        [Fact]
        public void FoldersAreStoredRenamedMovedAndDeleted()
        {
            var root = new Folder { Name = "Zähler", FolderObjectType = ObjectType.Symbol };
            var child = new Folder { Name = "Strom", FolderObjectType = ObjectType.Symbol, Parent = root.Guid };
            Assert.True(symbolLib.UpdateFolder(root));
            Assert.True(symbolLib.UpdateFolder(child));

            Assert.Equal(new[] { "Zähler" }, symbolLib.GetRootFolders(ObjectType.Symbol).Select(f => f.Name));
            Assert.Equal(new[] { "Strom" }, symbolLib.GetChildFolders(root.Guid).Select(f => f.Name));

            Assert.True(symbolLib.RenameFolder(child, "Elektro"));
            Assert.True(symbolLib.MoveFolder(child, Guid.Empty));
            Assert.Equal(new[] { "Elektro", "Zähler" }, symbolLib.GetRootFolders(ObjectType.Symbol).Select(f => f.Name).OrderBy(n => n));

            Assert.True(symbolLib.DeleteFolder(root));
            Assert.False(symbolLib.FolderExists(root.Guid));
        }

        [Fact]
        public void SymbolsKeepTheirElementsThroughTheDatabase()
        {
            var symbol = new Symbol("Z-01") { Name = "Zähler", ObisGroupA = ObisGroupA.Gas };
            var layer = symbol.SymbolLayers[0];
            layer.SvgElements.Add(new SvgRectangle(1, 2, 30, 40) { FillColor = System.Drawing.Color.Red });
            layer.SvgElements.Add(new SvgText(5, 25, "kWh", 8));
            Assert.True(symbolLib.UpdateSymbol(symbol));

            var read = symbolLib.GetSymbol(symbol.Guid);
            Assert.Equal("Zähler", read.Name);
            Assert.Equal(ObisGroupA.Gas, read.ObisGroupA);
            var elements = read.SymbolLayers[0].SvgElements;
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((SvgRectangle)elements[0]).FillColor.ToArgb());
            Assert.Equal("kWh", ((SvgText)elements[1]).Text);
            Assert.Single(symbolLib.GetSymbols(ObisGroupA.Gas));
            Assert.Empty(symbolLib.GetSymbols(ObisGroupA.Heat));
        }

        [Fact]
        public void DataTypesAndTheirDefaultsAreStored()
        {
            var property = new DataProperty { Name = "Hersteller", DataType = DataTypes.String, DefaultTextValue = "?" };
            Assert.True(symbolLib.StoreProperty(property));
            var dataType = new DataType { Name = "Zählerdaten" };
            var mapping = property.CreateMapping();
            mapping.FieldName = "Manufacturer";
            dataType.Properties.Add(mapping);
            Assert.True(symbolLib.StoreDataType(dataType));

            var stored = symbolLib.GetDataType(dataType.Guid);
            Assert.Equal("Hersteller", stored.Properties.Single().Name);

            var manufacturer = stored.CreateDefault();
            manufacturer.DefaultProperties.Single().TextValue = "Obveza";
            var defaults = new DefaultCollection(dataType.Guid) { manufacturer };
            Assert.True(symbolLib.StoreDefaults(dataType.Guid, defaults));

            var read = symbolLib.GetDefaults(dataType.Guid).Single();
            Assert.Equal("Obveza", read.DefaultProperties.Single().TextValue);
            Assert.True(symbolLib.CanDeleteDefault(read.Guid));
            Assert.True(symbolLib.DeleteDefault(read.Guid));
            Assert.Empty(symbolLib.GetDefaults(dataType.Guid));

            // A failed save keeps the defaults it would have dropped: a date before 1753 is refused.
            var calibrated = new DataProperty { Name = "Geeicht", DataType = DataTypes.DateTime };
            Assert.True(symbolLib.StoreProperty(calibrated));
            var calibration = new DataType { Name = "Eichung" };
            calibration.Properties.Add(calibrated.CreateMapping());
            calibration.Properties[0].FieldName = "Calibrated";
            Assert.True(symbolLib.StoreDataType(calibration));
            calibration = symbolLib.GetDataType(calibration.Guid);
            var kept = calibration.CreateDefault();
            Assert.True(symbolLib.StoreDefaults(calibration.Guid, new DefaultCollection(calibration.Guid) { kept }));
            var early = calibration.CreateDefault();
            early.DefaultProperties.Single().DateTimeValue = new DateTime(1000, 1, 1);
            Assert.ThrowsAny<Exception>(() => symbolLib.StoreDefaults(calibration.Guid, new DefaultCollection(calibration.Guid) { early }));
            Assert.Equal(kept.Guid, symbolLib.GetDefaults(calibration.Guid).Single().Guid);
        }

        [Fact]
        public void CountriesAndNetworkOperatorsAreMasterData()
        {
            var country = new Country("Deutschland", "DE");
            country.PeriodLengths.Clear();
            foreach (var medium in new[] { ObisGroupA.AbstractObject, ObisGroupA.ColdWater, ObisGroupA.Cooling, ObisGroupA.Electricity, ObisGroupA.Gas,
                         ObisGroupA.Heat, ObisGroupA.HeatCost, ObisGroupA.HotWater, ObisGroupA.Oil, ObisGroupA.AirPressure, ObisGroupA.Nitrogen })
                country.PeriodLengths.Add(medium, (byte)(medium == ObisGroupA.Electricity ? 15 : 60));
            Assert.True(symbolLib.UpdateCountry(country));

            var read = symbolLib.GetCountries().Single();
            Assert.Equal("DE", read.ShortName);
            Assert.Equal(15, read.PeriodLengths[ObisGroupA.Electricity]);
            Assert.Equal(60, read.PeriodLengths[ObisGroupA.Other]);
        }

        [Fact]
        public void DataKeysParseBackWhatTheyBuildAndShortKeysAreRefused()
        {
            var guid = Guid.NewGuid();
            Assert.Throws<ProjectManager.CostCenterDataKey.InvalidCostCenterDataKey>(() =>
                ProjectManager.CostCenterDataKey.ParseCostCenterDataKey("CostCenterData;ObjectId=" + guid, out _, out _, out _, out _, out _, out _));

            string readSectors = ProjectManager.XmlDataKey.GetReadSectorsKey(guid);
            ProjectManager.XmlDataKey.ParseReadSectorsKey(readSectors, out var planGuid);
            Assert.Equal(guid, planGuid);
        }
    }
}
