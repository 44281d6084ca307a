using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Definitions.Obis;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Definitions.Security;
using StandIn.SqlServer;
using Xunit;
using AppContext = Obveza.VisualEnergy4.Application.SqlLibrary.AppContext;

namespace Obveza.Tests
{
    /// <summary>
    /// 005: the project jobs of ProjectManager against the database stand-in, started in-process
    /// (a fresh VE4 catalog per test; users and roles go to the program database).
    /// </summary>
    [Collection("Program database")]
    public class ProjectManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "projects-" + Guid.NewGuid().ToString("N"));
        private readonly SqlServerStandIn server;
        private readonly ProjectManager projects;

        public ProjectManagerTests()
        {
            // The plants' drawing objects are looked up in the symbol library's lists, which the program loads at start.
            var paintObject = new PaintObject { Name = "Abgang" };
            SvgManager.SymbolLibPaintObjects = new[] { paintObject };
            SvgManager.SymbolLibSymbols = new[] { new Symbol("S-01") { Name = "Zähler" } };
            SvgManager.SymbolLibDefaults = new[] { new Default() };
            Assert.NotNull(ProgramDatabase.Login());
            if (SecurityManager.GetUser("anna") == null)
            {
                SecurityManager.CreateDefaultRoles();
                SecurityManager.CreateUser("anna", "anna@example.org", "eins");
                SecurityManager.AddUserToSysAdminRole("anna");
            }
            server = new SqlServerStandIn(0, folder, "ve4", "secret");
            var user = AppContext.InitializeForUser(new GenericPrincipal(new GenericIdentity("anna"), new string[0]), null);
            projects = new ProjectManager(user, ConnectionString);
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

        private Project NewProject()
        {
            return NewProject(projects, new SymbolLibManager(projects.AppContext, ConnectionString));
        }

        /// <summary>A project with one location in a stored city, one electricity plan of its medium and one plant.</summary>
        internal static Project NewProject(ProjectManager projects, SymbolLibManager symbolLib)
        {
            var country = new Country("Deutschland", "DE");
            country.PeriodLengths.Clear();
            foreach (var group in new[] { ObisGroupA.AbstractObject, ObisGroupA.ColdWater, ObisGroupA.Cooling, ObisGroupA.Electricity, ObisGroupA.Gas,
                         ObisGroupA.Heat, ObisGroupA.HeatCost, ObisGroupA.HotWater, ObisGroupA.Oil, ObisGroupA.AirPressure, ObisGroupA.Nitrogen })
                country.PeriodLengths.Add(group, 15);
            var region = new Region("Hamburg", "HH", country);
            var city = new City("Hamburg", region) { Zip = "20095" };
            Assert.True(symbolLib.UpdateCountry(country) && symbolLib.UpdateRegion(region) && symbolLib.UpdateCity(city));

            var project = new Project { Name = "Werk Nord", Culture = "de-DE", WorkingDaysPerWeek = 5, EvaluationYears = 3, Officer = SecurityManager.GetUser(projects.AppContext.UserName) };
            Assert.True(projects.AddProject(project));
            var medium = new UserMedium { Name = "Strom", ObisGroupA = ObisGroupA.Electricity, ProjectGuid = project.Guid };
            Assert.True(projects.UpdateUserMedium(medium));
            var location = new Location { Name = "Halle 1", TimeZone = "Europe/Berlin", Address = new Address("Hafenstraße 1", city) };
            var plan = new DistributionPlan { ObisGroupA = ObisGroupA.Electricity, UserMediumId = medium.Guid };
            var plant = new DistributingPlant { Name = "Hauptverteilung" };
            plan.AddDistributingPlant(plant);
            location.AddDistributionPlan(plan);
            project.AddLocation(location);
            projects.UpdateProject(project, true);
            return project;
        }

        /// <summary>A metering point stored in the project's plant.</summary>
        private MeteringPoint NewMeteringPoint(Project project)
        {
            var plan = project.Locations.Single().DistributionPlans.Single();
            var meteringPoint = new MeteringPoint { Name = "Zähler 1", Identification = "DE0001", ObisGroupA = ObisGroupA.Electricity,
                ProjectID = project.Guid, LocationID = plan.ParentGuid, DistributionPlanID = plan.Guid, DistributingPlantID = plan.DistributingPlants.Single().Guid };
            projects.StoreItem(meteringPoint, false);
            return meteringPoint;
        }

        [Fact]
        public void AProjectIsStoredWithItsTreeAndReadBack()
        {
            var project = NewProject();
            var read = projects.GetProject(project.Guid, true);
            Assert.Equal("Werk Nord", read.Name);
            var location = read.Locations.Single();
            Assert.Equal("Halle 1", location.Name);
            var plan = location.DistributionPlans.Single();
            Assert.Equal(ObisGroupA.Electricity, plan.ObisGroupA);
            // The plan's reader runs the plants' query but attaches nothing (so commented in 005).
            Assert.Equal("Hauptverteilung", projects.GetDistributingPlants(plan.Guid, false).Single().Name);
            Assert.Single(projects.GetProjects());
        }

        [Fact]
        public void TheSecondProjectIsRefusedWithoutTheCloudFeature()
        {
            NewProject();
            Assert.Throws<InvalidOperationException>(() => projects.AddProject(new Project { Name = "Werk Süd", Culture = "de-DE" }));
            Assert.Single(projects.GetProjects());
        }

        [Fact]
        public void ObjectsAreFoundRenamedAndTouchedByType()
        {
            var project = NewProject();
            var location = project.Locations.Single();
            var info = projects.GetInfo(ObjectType.Location, location.Guid);
            Assert.Equal("Halle 1", info.Name);
            Assert.Equal(new[] { "Strom" }, projects.GetChildInfos(ObjectType.DistributionPlan, location.Guid).Values.Select(i => i.Name));

            Assert.True(projects.RenameItem(location.Guid, ObjectType.Location, "Halle 2"));
            Assert.Equal("Halle 2", projects.GetLocation(location.Guid).Name);
            var changed = new DateTime(2026, 1, 2, 3, 4, 5);
            Assert.True(projects.TouchItem(location.Guid, ObjectType.Location, false, changed));
            Assert.Equal(changed, projects.GetLocation(location.Guid).DateChanged);
            Assert.True(projects.ItemExists(ObjectType.Location, location.Guid));
            Assert.False(projects.ItemExists(ObjectType.Location, Guid.NewGuid()));
            var plant = location.DistributionPlans.Single().DistributingPlants.Single();
            Assert.False(projects.NameIsValid(new DistributingPlant { ParentGuid = plant.ParentGuid }, "Hauptverteilung"));
            Assert.True(projects.NameIsValid(plant, "Hauptverteilung"));
        }

        [Fact]
        public void APlanMovesToAnotherLocation()
        {
            var project = NewProject();
            var first = project.Locations.Single();
            var second = new Location { Name = "Halle 2", Address = first.Address, ParentGuid = project.Guid };
            Assert.True(projects.AddLocation(second));
            var plan = first.DistributionPlans.Single();
            Assert.Single(projects.GetChildInfos(ObjectType.DistributionPlan, first.Guid));
            Assert.Empty(projects.GetChildInfos(ObjectType.DistributionPlan, second.Guid));

            Assert.True(projects.MoveItem(plan, second));
            // The cached child lists follow at once.
            Assert.Empty(projects.GetChildInfos(ObjectType.DistributionPlan, first.Guid));
            Assert.Equal(plan.Guid, projects.GetChildInfos(ObjectType.DistributionPlan, second.Guid).Keys.Single());
            Assert.Equal(2, projects.GetChildInfos(ObjectType.Location, project.Guid).Count);
            Assert.Empty(projects.GetLocation(first.Guid, false).DistributionPlans);
            Assert.Equal(plan.Guid, projects.GetDistributionPlans(false).Single(p => p.ParentGuid == second.Guid).Guid);
        }

        [Fact]
        public void AMovedPlanTakesItsMeteringPointsAlong()
        {
            var project = NewProject();
            var meteringPoint = NewMeteringPoint(project);
            var first = project.Locations.Single();
            var second = new Location { Name = "Halle 2", Address = first.Address, ParentGuid = project.Guid };
            projects.AddLocation(second);
            Assert.True(projects.MoveItem(first.DistributionPlans.Single(), second));

            // Deleting the old, now empty location deletes the metering points that still name it.
            projects.DeleteItem(projects.GetLocation(first.Guid, true));
            Assert.Equal(meteringPoint.Guid, projects.GetMeteringPointsOfLocation(second.Guid, false).Single().Guid);
        }

        [Fact]
        public void APlantWithOnlyInputsHasNoOutputsOfTheirConnectorType()
        {
            var project = NewProject();
            var meteringPoint = NewMeteringPoint(project);
            meteringPoint.PaintObjectType = PaintObjectType.Input;
            meteringPoint.ConnectorType = ConnectorType.Consumption;
            projects.StoreItem(meteringPoint, false);
            var plant = project.Locations.Single().DistributionPlans.Single().DistributingPlants.Single();

            Assert.False(projects.HasOutputsOfConnectorType(plant, meteringPoint.Condition, ConnectorType.Consumption));
            meteringPoint.PaintObjectType = PaintObjectType.Output;
            projects.StoreItem(meteringPoint, false);
            Assert.True(projects.HasOutputsOfConnectorType(plant, meteringPoint.Condition, ConnectorType.Consumption));
        }

        [Fact]
        public void DataKeysWriteGregorianDatesAndParseUnderTurkishCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                var first = new DateTime(2020, 3, 5, 14, 7, 0);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                Assert.Contains("FirstDate=20200305-1407", ProjectManager.ReportDataKey.GetEnergyDataReportKey(Guid.NewGuid(), ObjectType.MeteringPoint, 1,
                    ObisGroupA.Electricity, ObisCode.Empty, first, first, "de-DE", "de-DE", ProjectManager.ReportDataKey.DataFormat.CSV, Guid.Empty));
                Assert.Contains("FirstDate=20200305-1407", ProjectManager.CostCenterDataKey.GetCostCenterDataKey(Guid.NewGuid(), ObjectType.MeteringPoint,
                    ObisGroupA.Electricity, ObisCode.Empty, first, first));

                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
                ProjectManager.XmlDataKey.ParseWebChartInfoListKey(ProjectManager.XmlDataKey.GetWebChartInfoListKey("p-1"), out string projectID);
                Assert.Equal("p-1", projectID);
                ProjectManager.XmlDataKey.ParseWebChartKey(ProjectManager.XmlDataKey.GetWebChartKey("c-1"), out string chartID);
                Assert.Equal("c-1", chartID);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AStoredStartPageKeepsItsTypeAndUserKey()
        {
            var project = NewProject();
            var zip = new Obveza.Utility.DotNet.BuiltInZipFile(new byte[0]);
            zip.AddStringAsFile("{\"id\":\"x\",\"name\":\"Start\",\"guid\":\"" + Guid.NewGuid() + "\"}", "page.json", "");
            var page = Obveza.VisualEnergy4.Definitions.Reporting.DashboardPage.CreateFromZip(project.Guid, zip, "anna", "anna");
            page.IsStartPage = true;
            page.UserKey = "kennzahlen";
            Assert.True(projects.UpdateProjectFolderItem(Obveza.VisualEnergy4.Definitions.Reporting.DashboardPage.ToProjectFolderItem(page, "anna")));

            var back = projects.GetVe5DashboardPage(page.Guid, true);
            Assert.True(back.IsStartPage);
            Assert.Equal("kennzahlen", back.UserKey);
        }

        [Fact]
        public void CostCentersAreAssignedAndNotDeletedWhileAssigned()
        {
            var project = NewProject();
            var meteringPoint = NewMeteringPoint(project);
            var costCenter = new CostCenter { Name = "Fertigung", Number = "4711", ProjectGuid = project.Guid };
            Assert.True(projects.UpdateCostCenter(costCenter));
            var assignment = new CostCenterAssignment { Guid = Guid.NewGuid(), CostCenterId = costCenter.Guid, MeteringPointId = meteringPoint.Guid, Quantity = 0.5m };
            Assert.True(projects.UpdateCostCenterAssignment(assignment));

            Assert.Equal("Fertigung", projects.GetCostCenterAssignments(meteringPoint.Guid).Single().Name);
            Assert.Equal("Zähler 1", projects.GetCostCenterUsage(costCenter.Guid).Single().MeteringPointName);
            Assert.Throws<System.Data.SqlClient.SqlException>(() => projects.DeleteCostCenter(costCenter.Guid));
            Assert.True(projects.DeleteCostCenterAssignment(assignment.Guid));
            Assert.True(projects.DeleteCostCenter(costCenter.Guid));
            Assert.Empty(projects.GetCostCenters(project.Guid));
        }

        [Fact]
        public void XmlDataAndTheLogAreKept()
        {
            Assert.True(projects.UpdateXmlData("Namespace;Type=DeviceList", "Geräte", "<devices />"));
            Assert.Equal("<devices />", projects.GetXmlData("Namespace;Type=DeviceList"));
            Assert.True(projects.UpdateXmlDataObjectType("Namespace;Type=DeviceList", "Namespace;Type=Devices", "Geräte"));
            Assert.Equal("<devices />", projects.GetXmlData("Namespace;Type=Devices"));

            Assert.True(projects.InsertLog(Guid.NewGuid(), "Projekt angelegt", DateTime.UtcNow, (int)System.Diagnostics.TraceEventType.Information, 1, "Test"));
            Assert.Equal("Projekt angelegt", projects.GetLog(10).Rows[0]["Message"]);
            Assert.Equal(1, projects.GetLog(System.Diagnostics.TraceEventType.Information | System.Diagnostics.TraceEventType.Error, 0, 5,
                DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1)).Rows.Count);
            Assert.Equal(0, projects.GetLog(System.Diagnostics.TraceEventType.Error, 0, 5, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1)).Rows.Count);
        }

        [Fact]
        public void TheLogAndTheLoginAttemptsAreCutToTheirNewestRows()
        {
            for (int i = 0; i < 1002; i++)
                projects.InsertLog(Guid.NewGuid(), "Eintrag " + i, DateTime.UtcNow, (int)System.Diagnostics.TraceEventType.Information, 1, "Test");
            Assert.Equal(2L, projects.LimitLog());
            Assert.Equal(1000, projects.GetLog().Rows.Count);
            Assert.Equal("Eintrag 1001", projects.GetLog(1).Rows[0]["Message"]);

            for (int i = 0; i < 101; i++)
                projects.AddLoginAttempt("anna", "Test " + i, true, DateTime.UtcNow);
            Assert.True(projects.LimitLoginAttempts());
            Assert.Equal(100, projects.GetLoginAttempts().Length);
            Assert.DoesNotContain(projects.GetLoginAttempts(), a => a.UserAgent == "Test 0");
        }

        [Fact]
        public void ObisRulesOfUserMediumsGoThroughTextStatements()
        {
            var project = NewProject();
            var plan = project.Locations.Single().DistributionPlans.Single();
            var rule = new ProjectObisOfUserMediumRules { Id = Guid.NewGuid(), ObisCode = "1-1:1.8.0*255", UserMediumId = plan.UserMediumId, CostCenterAssignment = true, Ordinal = 1 };
            Assert.True(projects.UpdateProjectObisOfUserMediumRule(rule));
            rule.EnergyBenefitAssignment = true;
            Assert.True(projects.UpdateProjectObisOfUserMediumRule(rule));

            var read = projects.GetProjectObisOfUserMediumRules(project.Guid, plan.UserMediumId).Single();
            Assert.True(read.CostCenterAssignment && read.EnergyBenefitAssignment);
            Assert.Single(projects.GetProjectObisOfUserMediumRules(ObisGroupA.Electricity, project.Guid));
        }

        [Fact]
        public void CreatedProceduresAreRecordedDroppedAndCallable()
        {
            var plant = NewProject().Locations.Single().DistributionPlans.Single().DistributingPlants.Single();
            var info = projects.GetInfo(ObjectType.DistributingPlant, plant.Guid);
            projects.CreateProceduresOfDistributingPlant(info);
            projects.CreateProceduresOfDistributingPlant(info);

            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
            using (var command = new System.Data.SqlClient.SqlCommand("project_DistributingPlants_" + plant.Guid + "_QueryData", connection) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    Assert.False(reader.Read());
            }
        }

        [Fact]
        public void OrdinalsShiftWhenAPaintObjectReferenceMoves()
        {
            var plant = NewProject().Locations.Single().DistributionPlans.Single().DistributingPlants.Single();
            Assert.True(new SymbolLibManager(projects.AppContext, ConnectionString).UpdatePaintobject(SvgManager.SymbolLibPaintObjects[0]));
            var references = Enumerable.Range(0, 3).Select(i =>
            {
                var reference = SvgManager.SymbolLibPaintObjects[0].CreateReference();
                reference.Name = "Abgang " + i;
                reference.Ordinal = i;
                reference.DistributingPlantGuid = plant.Guid;
                projects.StoreItem(reference, false);
                return reference;
            }).ToList();

            Assert.True(projects.UpdateOrdinal(references[2].Guid, 0));
            Assert.Equal(new[] { "Abgang 2", "Abgang 0", "Abgang 1" },
                projects.GetPaintObjectReferences(plant.Guid, false).OrderBy(r => r.Ordinal).Select(r => r.Name));
        }

        [Fact]
        public void APlantsPageLinksAnEpdsConnectorToThePlantOfItsLinkedReference()
        {
            var plant = NewProject().Locations.Single().DistributionPlans.Single().DistributingPlants.Single();
            SvgManager.SymbolLibDataTypes = new[] { new DataType() };
            Assert.True(new SymbolLibManager(projects.AppContext, ConnectionString).UpdatePaintobject(SvgManager.SymbolLibPaintObjects[0]));
            var linked = SvgManager.SymbolLibPaintObjects[0].CreateReference();
            linked.DistributingPlantGuid = plant.Guid;
            projects.StoreItem(linked, false);
            var connector = SvgManager.SymbolLibPaintObjects[0].CreateReference();
            connector.Name = "Einspeisung";
            connector.Type = PaintObjectType.Connector;
            connector.ConnectorType = ConnectorType.Epds;
            connector.LinkedItemGuid = linked.Guid;
            connector.SvgTextI = new SvgText();

            string page = projects.UpdateSvgData(plant, new[] { connector }, 0, 0, 0, 1, "zeige('{0}', {1}, '{2}')", false);
            Assert.Equal("zeige('" + plant.Guid + "', 0, 'Hauptverteilung')", connector.SvgTextI.OnClick);
            Assert.Contains("Werk Nord", page);
            Assert.Contains("Halle 1", page);
        }

        [Fact]
        public void MeteringPointsAreFoundInTheTreeAndByNumber()
        {
            var project = NewProject();
            var plan = project.Locations.Single().DistributionPlans.Single();
            var meteringPoint = NewMeteringPoint(project);

            Assert.Equal("Zähler 1", projects.GetMeteringPointsOfDistributionPlan(plan.Guid, meteringPoint.Condition).Single().Name);
            Assert.True(projects.MeteringPointNumberExists("DE0001", Guid.NewGuid()));
            Assert.False(projects.MeteringPointNumberExists("DE0001", meteringPoint.Guid));
            Assert.Contains("Zähler 1", projects.FindMeteringPoints(project.Guid, "Zähler%", false).Select(m => m.MeteringPoint.Name));
            // Storing the plan and its plant made their aggregate points: five of the plan, six of the plant.
            Assert.Equal(11, projects.GetSystemMeteringPointsOfDistributionPlan(plan.Guid).Length);
        }

        [Fact]
        public void ADeletedProjectTakesItsTreeAlong()
        {
            var project = NewProject();
            Assert.Equal(547, Assert.Throws<System.Data.SqlClient.SqlException>(() => DeleteRow(project)).Number);
            projects.DeleteItem(projects.GetProject(project.Guid, true));
            Assert.Empty(projects.GetProjects());
            Assert.Empty(projects.GetLocations(false));
        }

        /// <summary>Deletes the project row alone, as a caller that skips the cascade would.</summary>
        private bool DeleteRow(Project project)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
            using (var command = new System.Data.SqlClient.SqlCommand("project_General_Delete", connection) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("objectType", "Project");
                command.Parameters.AddWithValue("ID", project.Guid);
                connection.Open();
                return command.ExecuteNonQuery() > 0;
            }
        }

        [Fact]
        public void LicencesAreAssignedToTheProjectTree()
        {
            var project = NewProject();
            var licences = projects.GetLicenceManager();
            Assert.False(licences.CloudFeature);
            Assert.Equal("Werk Nord", licences.Projects.Single().Name);
            Assert.Equal(ObisGroupA.Electricity, licences.Mediums.Single().ObisGroupA);

            licences.Projects[0].AssignedLicences = 20;
            Assert.True(projects.SaveLicenceAssignments(licences.Projects));
            Assert.Equal(20, projects.GetLicenceManager().Projects.Single().AssignedLicences);
        }

        [Fact]
        public void RegisteredServersNumberTheirMasterIndexes()
        {
            Assert.Equal(1, projects.GetNextMasterIndex());
            projects.UpdateRegisteredServer(new RegisteredServer("ve4-server", "Zentrale", 9080) { Guid = Guid.NewGuid(), MasterIndex = 4 });
            Assert.Equal(5, projects.GetNextMasterIndex());
            Assert.False(projects.ValidateMasterIndex(4));
            Assert.True(projects.ValidateMasterIndex(5));
        }

        [Fact]
        public void TariffModelsAreNotDeletedWhileContractsUseThem()
        {
            var model = new Obveza.VisualEnergy4.Definitions.Tariff.TariffModel { Guid = Guid.NewGuid(), Name = "HT/NT", ObisGroupA = ObisGroupA.Electricity };
            Assert.True(projects.UpdateTariffModel(model));
            var contract = new Obveza.VisualEnergy4.Definitions.Tariff.Contract { Guid = Guid.NewGuid(), Name = "Grundversorgung", ObisGroupA = ObisGroupA.Electricity,
                TariffModelId = model.Guid, MeasurementPrice = 12.5m };
            Assert.True(projects.UpdateContract(contract));

            Assert.Equal(12.5m, projects.GetContractsOfObisGroupA(ObisGroupA.Electricity).Single().MeasurementPrice);
            Assert.Throws<System.Data.SqlClient.SqlException>(() => projects.DeleteTariffModel(model.Guid));
            Assert.True(projects.DeleteContract(contract.Guid));
            Assert.True(projects.DeleteTariffModel(model.Guid));
            Assert.Empty(projects.GetTariffModels());
        }

        [Fact]
        public void MessagesAreNumberedAndLinksFound()
        {
            var project = NewProject();
            var message = new Obveza.VisualEnergy4.Definitions.Messaging.Message { Guid = Guid.NewGuid(), MessageText = "Grenzwert überschritten", Source = "Test",
                ProjectGuid = project.Guid, Priority = 2 };
            Assert.True(projects.UpdateMessage(message));
            var read = projects.GetMessages(project.Guid).Single();
            Assert.Equal(1, read.Number);

            var link = new Link { Guid = Guid.NewGuid(), SourceGuid = project.Guid, SourceType = ObjectType.Project, TargetGuid = message.Guid,
                TargetType = ObjectType.Unknown, Comment = "Meldung" };
            Assert.True(projects.UpdateLink(link));
            Assert.Equal("Meldung", projects.FindLink(project.Guid, ObjectType.Project, message.Guid, ObjectType.Unknown).Comment);
        }

        [Fact]
        public void WorkingDaysAreKeptPerYear()
        {
            var project = NewProject();
            var day = new Obveza.VisualEnergy4.Definitions.Reporting.WorkingDay { Guid = Guid.NewGuid(), ProjectGuid = project.Guid, Year = 2026, Month = 12,
                Day = 24, IsHoliday = true, Description = "Heiligabend" };
            Assert.True(projects.UpdateWorkingDay(day));
            Assert.Equal("Heiligabend", projects.GetWorkingDaysByProject(project.Guid, 2026).Single().Description);
            Assert.Empty(projects.GetWorkingDaysByProject(project.Guid, 2025));
            Assert.True(projects.DeleteWorkingDays(project.Guid, ObjectType.Project));
            Assert.Empty(projects.GetWorkingDaysByProject(project.Guid, 2026));
        }

        [Fact]
        public void DocumentsAndFoldersAreStoredByProject()
        {
            var project = NewProject();
            var folder = new ProjectFolders { Id = Guid.NewGuid(), Name = "Berichte", ProjectId = project.Guid };
            Assert.True(projects.UpdateProjectFolder(folder));
            Assert.True(projects.UpdateProjectFolder(new ProjectFolders { Id = Guid.NewGuid(), Name = "2026", ProjectId = project.Guid, ParentFolderId = folder.Id }));
            Assert.Equal(new[] { "2026" }, projects.GetProjectFolderChilds(folder.Id).Select(f => f.Name));
            Assert.Equal(2, projects.GetAllProjectFolders(project.Guid).Length);

            var document = new Obveza.VisualEnergy4.Definitions.Reporting.StoredDocument { Name = "Jahresbericht", FileName = "bericht.pdf",
                ContentType = "application/pdf", Data = new byte[] { 1, 2, 3 }, ProjectGuid = project.Guid, TargetObjectType = ObjectType.Project, Key = "bericht-2026" };
            Assert.True(projects.UpdateStoredDocument(document));
            Assert.Equal(new byte[] { 1, 2, 3 }, projects.GetStoredDocument("bericht-2026").Data);
            Assert.Equal("Jahresbericht", projects.GetStoredDocuments(ObjectType.Project, project.Guid, true, false).Single().Name);
            Assert.True(projects.DeleteStoredDocument(document.Guid));
            Assert.Empty(projects.GetStoredDocuments(ObjectType.Project, project.Guid, false, false));

            var planFolder = new DistributionPlanFolder { Name = "Netze", ParentObjectGuid = project.Guid, ParentObjectType = ObjectType.Project,
                ChildObjectType = ObjectType.DistributionPlan, Row = 2, Column = 3 };
            Assert.True(projects.UpdateDistributionPlanFolder(planFolder));
            var readFolder = projects.GetDistributionPlanRootFolders(project.Guid).Single();
            Assert.Equal(3, readFolder.Column);
        }

        [Fact]
        public void TimeListsReadSectorsAndStyleSheetsAreKept()
        {
            var project = NewProject();
            var timeList = new Obveza.VisualEnergy4.Definitions.Tariff.TimeList { Guid = Guid.NewGuid(), Name = "Hochtarif" };
            Assert.True(projects.UpdateTimeList(timeList));
            var item = new Obveza.VisualEnergy4.Definitions.Tariff.TimeListItem { Guid = Guid.NewGuid(), Name = "Werktags", TimeListId = timeList.Guid,
                StartTime = TimeSpan.FromHours(6), EndTime = TimeSpan.FromHours(22) };
            Assert.True(projects.UpdateTimeListItem(item));
            Assert.Equal(TimeSpan.FromHours(22), projects.GetTimeListItemsOfTimeList(timeList.Guid).Single().EndTime);

            var plan = project.Locations.Single().DistributionPlans.Single();
            Assert.True(projects.UpdateReadSector(new Obveza.VisualEnergy4.Definitions.Mobile.ReadSector { Guid = Guid.NewGuid(), Name = "Nord", DistributionPlanGuid = plan.Guid }));
            Assert.Equal("Nord", projects.GetReadSectors(plan.Guid).Single().Name);

            var styleSheet = new Obveza.VisualEnergy4.Definitions.Reporting.StyleSheet { Guid = Guid.NewGuid(), Name = "Standard", ProjectGuid = project.Guid,
                Xml = "<xsl:stylesheet xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" version=\"1.0\" />", TargetReports = new[] { 1 } };
            Assert.True(projects.UpdateStyleSheet(styleSheet));
            Assert.Equal("Standard", projects.GetStyleSheetsOfProject(project.Guid).Single().Name);
        }

        [Fact]
        public void OwnershipAndLoginAttemptsAreCounted()
        {
            NewProject();
            projects.CheckOwnershipOfUser("anna", out long projectCount, out long locationCount, out long plantCount, out long balanceCount,
                out long costCenterCount, out long energyBenefitCount);
            Assert.Equal(new[] { 1L, 0L }, new[] { projectCount, locationCount });

            Assert.True(projects.AddLoginAttempt("anna", "Test", false, DateTime.UtcNow));
            Assert.True(projects.AddLoginAttempt("anna", "Test", true, DateTime.UtcNow));
            Assert.Equal(new[] { false, true }, projects.GetLoginAttempts().Select(a => a.Success));
        }

        [Fact]
        public void DrawingObjectsKeepTheirSymbolsPotentialsAndDataSources()
        {
            var plant = NewProject().Locations.Single().DistributionPlans.Single().DistributingPlants.Single();
            var symbolLib = new SymbolLibManager(projects.AppContext, ConnectionString);
            Assert.True(symbolLib.UpdatePaintobject(SvgManager.SymbolLibPaintObjects[0]) && symbolLib.UpdateSymbol(SvgManager.SymbolLibSymbols[0]));
            var reference = SvgManager.SymbolLibPaintObjects[0].CreateReference();
            reference.DistributingPlantGuid = plant.Guid;
            reference.PotentialA = new Potential("L1", 230m);
            reference.SymbolI = SvgManager.SymbolLibSymbols[0].CreateReference();
            reference.SymbolI.Bmk = "-Q1";
            reference.SymbolI.OnlineDataSources = new Obveza.VisualEnergy4.Definitions.OnlineData.OnlineDataSourceCollection
            {
                new Obveza.VisualEnergy4.Definitions.OnlineData.DatabaseOnlineDataSource { Guid = Guid.NewGuid(), SymbolReferenceID = reference.SymbolI.Guid,
                    TargetID = plant.Guid, TargetType = ObjectType.DistributingPlant, CommandText = "SELECT 1" },
            };
            projects.StoreItem(reference, true);
            Assert.Equal(6, projects.GetOnlineDataSources(plant.Guid, 0, 10).Single().SymbolPosition);
            Assert.True(projects.UpdateBmk(reference.SymbolI.Guid, "-Q2"));

            var read = projects.GetPaintObjectReference(reference.Guid, true);
            Assert.Equal("L1", read.PotentialA.Name);
            Assert.Equal("-Q2", read.SymbolI.Bmk);
        }

        [Fact]
        public void APaintObjectThatPlantsUseIsNotDeleted()
        {
            var plant = NewProject().Locations.Single().DistributionPlans.Single().DistributingPlants.Single();
            var symbolLib = new SymbolLibManager(projects.AppContext, ConnectionString);
            Assert.True(symbolLib.UpdatePaintobject(SvgManager.SymbolLibPaintObjects[0]));
            var reference = SvgManager.SymbolLibPaintObjects[0].CreateReference();
            reference.DistributingPlantGuid = plant.Guid;
            projects.StoreItem(reference, true);

            Assert.Equal(547, Assert.Throws<System.Data.SqlClient.SqlException>(() => symbolLib.DeletePaintobject(SvgManager.SymbolLibPaintObjects[0])).Number);
        }

        [Fact]
        public void ChartsLoadProfilesActionsAndMarketLocationsAreKept()
        {
            var project = NewProject();
            var collection = new Obveza.VisualEnergy4.Definitions.Reporting.ChartCollection { Guid = Guid.NewGuid(), Name = "Übersicht", ProjectGuid = project.Guid,
                ObjectGuid = project.Guid, ObjectType = ObjectType.Project };
            Assert.True(projects.UpdateChartCollection(collection));
            Assert.True(projects.UpdateChart(new Obveza.VisualEnergy4.Definitions.Reporting.Chart { Guid = Guid.NewGuid(), ChartId = "c-1", Title = "Verbrauch",
                Json = "{}", ChartCollectionsGuid = collection.Guid }));
            Assert.Equal("Übersicht", projects.GetChartCollectionForObject(ObjectType.Project, project.Guid).Name);
            Assert.Equal("Verbrauch", projects.GetChart("c-1").Title);

            var profile = new Obveza.VisualEnergy4.Definitions.LoadProfile.LoadProfile { Guid = Guid.NewGuid(), Name = "H0", ObisGroupA = ObisGroupA.Electricity,
                PeriodLength = 15, Values = new[] { 1.5m, 2.5m } };
            Assert.True(projects.UpdateLoadProfile(profile));
            Assert.Equal(new[] { 1.5m, 2.5m }, projects.GetLoadProfilesOfObisGroupA(ObisGroupA.Electricity).Single().Values);

            Assert.True(projects.UpdateAction(new Obveza.VisualEnergy4.Definitions.Messaging.Action { Guid = Guid.NewGuid(), Title = "Zähler tauschen", ProjectGuid = project.Guid }));
            Assert.Equal(1, projects.GetActions(project.Guid).Single().Number);

            var plan = project.Locations.Single().DistributionPlans.Single();
            var market = new MarketLocation { Name = "Halle 1", Identification = "51238696781", DistributionPlanID = plan.Guid };
            projects.UpdateMarketLocation(market);
            Assert.True(projects.MarketLocationIdentificationIsUnique(market.Guid, project.Guid, "51238696781"));
            Assert.False(projects.MarketLocationIdentificationIsUnique(Guid.NewGuid(), project.Guid, "51238696781"));
        }

        [Fact]
        public void DashboardsSessionsExportSettingsAndItemsOfUserAreKept()
        {
            var project = NewProject();
            var page = new Obveza.VisualEnergy4.Definitions.Reporting.DashboardPage { Name = "Start", FileName = "start.zip", Data = new byte[] { 7 },
                ProjectGuid = project.Guid, TargetObjectType = ObjectType.Project, Owner = "anna" };
            Assert.True(projects.UpdateStoredDocument(page));
            Assert.Equal("Start", projects.GetDashboardPages(project.Guid, false).Single().Name);
            Assert.Equal(new KeyValuePair<Guid, string>(page.Guid, "de-DE"), projects.GetDashboardsWithOutdatedThumbnails().Single());

            Assert.True(projects.StoreSessionDataStatus("anna", Obveza.VisualEnergy4.Definitions.Mobile.DeviceStatus.Active));
            Assert.Equal(Obveza.VisualEnergy4.Definitions.Mobile.DeviceStatus.Active, projects.ReadSessionDataStatus("anna"));

            projects.UpdateCostCenterExportSettings(new Obveza.VisualEnergy4.Definitions.Export.CostCenterExportSettings { ProjectGuid = project.Guid });
            Assert.Equal(project.Guid, projects.GetCostCenterExportSettings(project.Guid).ProjectGuid);

            Assert.Contains(projects.GetItemsOfUser("anna"), item => item.Guid == project.Guid && item.Name == "Werk Nord");
        }
    }
}
