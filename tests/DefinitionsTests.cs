using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Mobile;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.OnlineData;
using Obveza.VisualEnergy4.Definitions.Reporting;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Definitions.Validation;
using Obveza.VisualEnergy4.Definitions.Workflow;
using Xunit;
using EnergyMeter = Obveza.VisualEnergy4.Definitions.Mobile.EnergyMeter;
using Region = Obveza.VisualEnergy4.Definitions.Common.Region;

namespace Obveza.Tests
{
    /// <summary>
    /// 007 Definitions, the domain model, through its own code as the program uses it. Some paths
    /// log through the Enterprise Library stand-in, so this class shares EnterpriseLibraryTests'
    /// collection and log file.
    /// </summary>
    [Collection("Program database")]
    public class DefinitionsTests
    {
        static DefinitionsTests()
        {
            // No OBIS database here: the first parse fails to load the obsolete codes and leaves
            // later parses to the text alone.
            ObisCode.CreateCode("0-0:0.0");
        }

        #region Symbol library

        /// <summary>
        /// A switch symbol: a framed layer with a dynamic text, then the open and the closed layer
        /// of its switch.
        /// </summary>
        private static Symbol SwitchSymbol()
        {
            var symbol = new Symbol("Schalter", Guid.NewGuid(), "S1") { ObisGroupA = ObisGroupA.Electricity, HasBmk = true };
            symbol.SymbolLayers[0].SvgElements.Add(new SvgRectangle(0, 0, 60, 60, "frame"));
            symbol.SymbolLayers[0].SvgElements.Add(new SvgText(5, 30, "A & B") { IsDynamic = true });
            symbol.Switches.Add(new Switch(SwitchingStates.Open, "Q1"));
            foreach (var y2 in new[] { 30, 0 })
            {
                var layer = new SymbolLayer(SymbolLayerType.Switching) { Name = y2 == 0 ? "ein" : "aus" };
                layer.SvgElements.Add(new SvgLine(0, 0, 60, y2));
                symbol.SymbolLayers.Add(layer);
            }
            return symbol;
        }

        private static PaintObject Outgoing(Symbol symbol)
        {
            var paintObject = new PaintObject { Name = "Abgang", ObisGroupA = ObisGroupA.Electricity, Type = PaintObjectType.Output, HasMeteringPoint = true };
            paintObject.SymbolB = symbol.CreateReference();
            paintObject.FieldNumber = "F1";
            return paintObject;
        }

        private static void SetCaches(params PaintObject[] paintObjects)
        {
            SvgManager.SymbolLibPaintObjects = paintObjects;
            SvgManager.SymbolLibDefaults = new Default[0];
        }

        #endregion

        #region SVG

        [Fact]
        public void SymbolPaintObjectAndPlantBecomeWellFormedSvgDocuments()
        {
            Symbol symbol = SwitchSymbol();
            PaintObject paintObject = Outgoing(symbol);
            SetCaches(paintObject);
            var plant = new DistributingPlant { Name = "NSHV <1>" };
            plant.PaintObjectReferences.Add(paintObject.CreateReference());

            XDocument symbolSvg = XDocument.Parse(SvgManager.CreateCode(symbol, 0, 0, 1, true).ToString());
            XDocument paintObjectSvg = XDocument.Parse(SvgManager.CreateCode(paintObject, 0, 0, 1, 60, 500, true, true).ToString());
            XDocument plantSvg = XDocument.Parse(SvgManager.CreateCode(plant, plant.PaintObjectReferences, "Projekt", "Werk", TimeZoneInfo.Utc, "anna", 1, 0, 0, 1, false, false, false).ToString());

            Assert.All(new[] { symbolSvg, paintObjectSvg, plantSvg }, svg => Assert.Equal("svg", svg.Root.Name.LocalName));
            string switchId = "ID" + symbol.Guid.ToString("N") + "_Switch_" + symbol.Switches[0].Guid.ToString("N");
            XElement open = symbolSvg.Descendants().Single(e => (string)e.Attribute("id") == switchId + "_OFF");
            XElement closed = symbolSvg.Descendants().Single(e => (string)e.Attribute("id") == switchId + "_ON");
            Assert.Equal(new[] { "visible", "hidden" }, new[] { (string)open.Attribute("visibility"), (string)closed.Attribute("visibility") });
            Assert.Equal("0.1", (string)closed.Descendants().Single(e => e.Name.LocalName == "line").Attribute("stroke-opacity"));
            Assert.Equal(1, symbol.SymbolLayers[2].SvgElements[0].StrokeOpacity);
            Assert.Contains(paintObjectSvg.Descendants(), e => e.Value == "F1");
            string texts = string.Join("|", plantSvg.Descendants().Where(e => e.Name.LocalName == "text" && !e.HasElements).Select(e => e.Value));
            Assert.Contains("|A|B|C|D|E|F|G|H|I|J|", texts);
            Assert.Contains("Projekt, Werk", texts);
            Assert.Contains("NSHV <1>", texts);
            Assert.Contains("anna", texts);

            // A metered feeding on a plan while no metering point click script is set.
            PaintObject feeding = Outgoing(symbol);
            feeding.Type = PaintObjectType.Input;
            PaintObjectReference feedingReference = feeding.CreateReference();
            feedingReference.ConnectorType = ConnectorType.Feeding;
            feedingReference.MeteringPoint = new MeteringPoint { Name = "Zähler 1", Identification = "DE0001" };
            string planSvg = SvgManager.CreateDistributionPlanCode(new DistributionPlan { Name = "Strom" }, new Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> { { new DistributingPlant { Name = "UV" }, new[] { feedingReference } } },
                null, new DistributionPlanFolder[0], 0, 0, 1).ToString();
            Assert.Contains("Zähler 1", planSvg);

            // Page 2 of ten fields a page holds the eleventh field only.
            for (int i = 1; i < 11; i++)
                plant.PaintObjectReferences.Add(paintObject.CreateReference());
            string page2 = SvgManager.CreateSvg(plant, plant.PaintObjectReferences, false, 2);
            Assert.Equal(new[] { plant.PaintObjectReferences[10].Guid.ToString("N") },
                plant.PaintObjectReferences.Select(r => r.Guid.ToString("N")).Where(id => page2.Contains("PaintObjectReference_" + id)));
        }

        [Fact]
        public void SvgNumbersStayInvariantUnderTheGermanCulture()
        {
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                Symbol symbol = SwitchSymbol();
                symbol.X = 1.5;
                Assert.Contains("transform=\"translate(1.5,0)\"", SvgManager.CreateSvg(symbol, false));
                var plan = new DistributionPlan { Name = "Strom" };
                var plant = new DistributingPlant { Name = "NSHV" };
                string planSvg = SvgManager.CreateDistributionPlanCode(plan, new Dictionary<DistributingPlant, IEnumerable<PaintObjectReference>> { { plant, new PaintObjectReference[0] } },
                    null, new DistributionPlanFolder[0], 0.5, 0, 1).ToString();
                Assert.Equal("80.25", (string)XDocument.Parse(planSvg).Descendants().Single(e => (string)e.Attribute("id") == "infoLabel").Attribute("x"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PotentialsColourGroupedElementsByTheClosedSwitchesAndColoursComeBack()
        {
            Symbol symbol = SwitchSymbol();
            SvgElement frame = symbol.SymbolLayers[0].SvgElements[0];
            var grouping = new SvgGrouping { PotentialArray = { "L1", "L2" } };
            grouping.SvgElements.Add(frame.Guid);
            symbol.Groupings.Add(grouping);
            var potentials = new Dictionary<string, Potential>
            {
                { "L1", new Potential("L1", 230, Color.Red) }, { "L2", new Potential("L2", 230, Color.Blue) },
            };

            Assert.Contains("stroke=\"#ff0000\"", SvgManager.CreateSvg(symbol, potentials));
            symbol.Switches[0].State = SwitchingStates.Closed;
            string closed = SvgManager.CreateSvg(symbol, potentials);
            Assert.Contains("stroke=\"#0000ff\"", closed);
            Assert.Contains("y2=\"0\"", closed);
            Assert.DoesNotContain("y2=\"30\"", closed);
            Assert.Equal(Color.Black.ToArgb(), frame.StrokeColor.ToArgb());
        }

        [Fact]
        public void ElementsWriteTheirMarkup()
        {
            var rect = new SvgRectangle(1, 2, 3, 4) { Rotation = 90, TranslateX = 5, TransformOrder = "rotate,translate", Hyperlink = "a?b=1&c=2", Cursor = SvgCursor.Pointer, FillStyle = SvgFillStyles.Gradient, FillGradient = SvgGradients.LinearGradient001 };
            Assert.Equal("<a xlink:href=\"a?b=1&amp;c=2\"><rect id=\"r\" x=\"1\" y=\"2\" width=\"3\" height=\"4\" transform=\"rotate(90) translate(5,0)\" fill=\"url(#LinearGradient001)\" stroke=\"#000000\" stroke-width=\"1\" cursor=\"pointer\"></rect></a>", rect.ToSvg("r"));
            var text = new SvgText(0, 10, "x<y", 12) { FontWeight = SvgFontWeight.Xl, TextAnchor = SvgTextAnchor.Middle, Style = "fill:red" };
            Assert.Equal("<text x=\"0\" y=\"10\" font-size=\"12\" font-weight=\"700\" text-anchor=\"middle\" style=\"fill:red\" fill=\"#000000\" stroke=\"#000000\" stroke-width=\"0\">x&lt;y</text>", text.ToSvg());
            Assert.Equal("<ellipse cx=\"1\" cy=\"2\" rx=\"3\" ry=\"4\" fill=\"none\" stroke=\"#000000\" stroke-width=\"1\"></ellipse>", new SvgCircle(1, 2, 3, 4).ToSvg());
            Assert.Contains("marker-end=\"url(#ArrowRight)\"", new SvgLine(0, 0, 1, 1) { MarkerEnd = SvgMarkers.ArrowRight }.ToSvg());
            Assert.Contains("fill=\"url(#hatch)\"", new SvgPolygon("M 0,0 l 1,1 z") { FillStyle = SvgFillStyles.Extended, ExtendedFillPattern = "<pattern id='hatch'/>" }.ToSvg());

            var analog = new SvgAnalog { Size = 100, Value = 50, Unit = "kW", ItemId = "dp1" };
            var scale = new SvgScale { Value = 25, ScaleMax = 100 };
            var container = new SvgContainer(10, 20) { Id = "g1" };
            container.AddSvgElement(analog);
            container.AddSvgElement(new SvgScript("init();") { Id = "s1" });
            XElement gauge = XElement.Parse(analog.ToSvg("a"));
            Assert.Equal("50 kW", gauge.Elements("text").Single(e => (string)e.Attribute("id") == "a.value").Value);
            Assert.Equal(new[] { "0", "20", "40", "60", "80", "100" }, gauge.Elements("text").Where(e => e.Attribute("id") == null).Select(e => e.Value));
            Assert.Equal("25", (string)XElement.Parse(scale.ToSvg("s")).Elements("rect").Single(e => (string)e.Attribute("id") == "s.bar").Attribute("height"));
            Assert.StartsWith("<g id=\"g1\" transform=\"translate(10,20)\"><g itemid=\"dp1\">", container.ToSvg());

            var elements = new SvgElements { container, rect };
            Assert.Same(analog, elements.Find(analog.Guid));
            Assert.Equal("s1", SvgElements.FindElementById(elements, "s1").Id);
            Assert.Equal("init();", elements.ScriptCodes().Single().Code);
            Assert.Equal(elements.ToSvg(), elements.ToString());
        }

        [Fact]
        public void StylesComeFromTheResourceAndRoundTripThroughXml()
        {
            SvgStyleCollection styles = SvgStyleCollection.AvailableStyles;
            Assert.NotEmpty(styles);
            SvgStyleCollection back = SvgStyleCollection.FromXml(SvgStyleCollection.ToXml(styles));
            Assert.Equal(styles.Select(s => s.Guid + s.Name + s.Style + s.Type + s.Key), back.Select(s => s.Guid + s.Name + s.Style + s.Type + s.Key));
            string broken = "<styles><style guid='" + Guid.NewGuid() + "' name='a' style='fill:red' type='rect' key='a'/><style name='b'/><style guid='" + Guid.NewGuid() + "' name='c' style='' type='' key=''/></styles>";
            Assert.Equal(new[] { "a" }, SvgStyleCollection.FromXml(broken).Select(s => s.Name));
        }

        #endregion

        #region XML persistence and copies

        /// <summary>
        /// A symbol holding an element of every Svg type, a container with a child, a grouping
        /// and a switch.
        /// </summary>
        private static Symbol SymbolOfEveryElement()
        {
            Symbol symbol = SwitchSymbol();
            var container = new SvgContainer(1, 2);
            container.AddSvgElement(new SvgCircle(1, 2, 3, 4) { FillStyle = SvgFillStyles.Color, FillColor = Color.FromArgb(128, 10, 20, 30) });
            symbol.SymbolLayers[0].SvgElements.AddRange(new SvgElement[]
            {
                container, new SvgPolygon("M 0,0 z", "p"), new SvgAnalog { Unit = "kW", ValueLabelFontStyle = SvgFontStyle.Italic },
                new SvgScale { Width = 10 }, new SvgTrend { Width = 5 }, new SvgScript("go();"),
                new SvgText(1, 2, "t") { FontWeight = SvgFontWeight.Xxl, FontStyle = SvgFontStyle.Italic, StrokeColor = Color.Green },
            });
            symbol.Groupings.Add(new SvgGrouping { Name = "#Group1", PotentialArray = { "L1" }, SvgElements = { container.Guid } });
            return symbol;
        }

        [Fact]
        public void SymbolXmlRoundTripsEveryElementTypeAndReadsOldFontStyles()
        {
            Symbol symbol = SymbolOfEveryElement();
            string xml = Symbol.Serialize(symbol);

            Symbol back = Symbol.Deserialize(xml);
            Assert.Equal(xml, Symbol.Serialize(back));
            Assert.Equal(symbol.SymbolLayers[0].SvgElements.Select(e => e.GetType()), back.SymbolLayers[0].SvgElements.Select(e => e.GetType()));
            var circle = (SvgCircle)((SvgContainer)back.SymbolLayers[0].SvgElements[2]).SvgElements[0];
            Assert.Equal(Color.FromArgb(128, 10, 20, 30).ToArgb(), circle.FillColor.ToArgb());
            Assert.Equal(symbol.Switches[0].Guid, back.Switches[0].Guid);

            Symbol old = Symbol.Deserialize(xml.Replace("<FontStyle>Italic</FontStyle>", "<FontStyle>Standard</FontStyle>").Replace("<ValueLabelFontStyle>Italic</ValueLabelFontStyle>", "<ValueLabelFontStyle>Standard</ValueLabelFontStyle>"));
            Assert.Equal(SvgFontStyle.Normal, old.SymbolLayers[0].SvgElements.OfType<SvgText>().Last().FontStyle);
            Assert.Equal(SvgFontStyle.Normal, old.SymbolLayers[0].SvgElements.OfType<SvgAnalog>().Single().ValueLabelFontStyle);

            Symbol copy = symbol.Copy();
            Assert.NotEqual(symbol.Guid, copy.Guid);
            Assert.Equal(xml.Replace(symbol.Guid.ToString(), copy.Guid.ToString()), Symbol.Serialize(copy));
        }

        [Fact]
        public void ReferencesAndPlantCopiesAreDeepAndGetNewGuids()
        {
            Symbol symbol = SymbolOfEveryElement();
            PaintObject paintObject = Outgoing(symbol);
            Assert.Equal(2, paintObject.SymbolB.OnlineDataSources.Count);
            Assert.Throws<ArgumentException>(() => new PaintObject { ObisGroupA = ObisGroupA.Gas }.SymbolB = symbol.CreateReference());

            PaintObject clone = paintObject.Clone();
            Assert.Equal(paintObject.Guid, clone.Guid);
            Assert.Equal("F1", clone.FieldNumber);
            Assert.Equal(paintObject.SymbolB.OnlineDataSources.Select(s => s.TargetID), clone.SymbolB.OnlineDataSources.Select(s => s.TargetID));

            PaintObjectReference reference = paintObject.CreateReference();
            Assert.Equal(paintObject.Guid, reference.PaintObjectGuid);
            Assert.Equal(ConnectorType.Consumption, reference.ConnectorType);
            Assert.NotEqual(paintObject.SymbolB.Guid, reference.SymbolB.Guid);
            Assert.All(reference.SymbolB.OnlineDataSources, source => Assert.Equal(reference.SymbolB.Guid, source.SymbolReferenceID));
            Assert.Equal(reference.SymbolB.Guid, reference.Clone().SymbolB.Guid);

            var plant = new DistributingPlant { Name = "NSHV", Color = Color.Red };
            plant.PaintObjectReferences.Add(reference);
            DistributingPlant copy = plant.Copy();
            Assert.Equal(Color.Red.ToArgb(), copy.Color.ToArgb());
            Assert.NotEqual(plant.Guid, copy.Guid);
            Assert.NotEqual(reference.Guid, copy.PaintObjectReferences[0].Guid);
            Assert.NotEqual(reference.SymbolB.Guid, copy.PaintObjectReferences[0].SymbolB.Guid);
            copy.PaintObjectReferences[0].FieldNumber = "F2";
            Assert.Equal("F1", reference.FieldNumber);

            var plan = new DistributionPlan { Name = "Plan" };
            plan.AddDistributingPlant(plant);
            DistributingPlant planCopyPlant = plan.Copy().DistributingPlants.Single();
            Assert.NotEqual(plant.Guid, planCopyPlant.Guid);
            Assert.Equal(new object[] { "NSHV", Color.Red.ToArgb() }, new object[] { planCopyPlant.Name, planCopyPlant.Color.ToArgb() });

            Location location = Location();
            location.AddDistributionPlan(plan);
            Location locationCopy = location.Copy();
            DistributionPlan locationCopyPlan = locationCopy.DistributionPlans.Single();
            Assert.Equal(new object[] { "Plan", "NSHV", locationCopy.Guid }, new object[] { locationCopyPlan.Name, locationCopyPlan.DistributingPlants.Single().Name, locationCopyPlan.ParentGuid });
            Assert.NotEqual(plan.Guid, locationCopyPlan.Guid);
            Assert.Equal(Color.Red.ToArgb(), locationCopyPlan.DistributingPlants.Single().Color.ToArgb());
            Assert.Same(location.Address, locationCopy.Address);
        }

        #endregion

        #region JSON persistence

        [Fact]
        public void FoldersAndPropertiesRoundTripThroughJson()
        {
            var folder = new CustomFolder { Name = "Diagramme", ParentObjectGuid = Guid.NewGuid(), ChildObjectType = Obveza.VisualEnergy4.Definitions.Base.ObjectType.Chart, Path = "/a/b" };
            CustomFolder folderBack = CustomFolder.Deserialize(CustomFolder.Serialize(folder));
            Assert.Equal(new object[] { folder.Guid, "Diagramme", folder.ParentObjectGuid, folder.ChildObjectType, "/a/b" },
                new object[] { folderBack.Guid, folderBack.Name, folderBack.ParentObjectGuid, folderBack.ChildObjectType, folderBack.Path });
            Assert.Null(CustomFolder.Deserialize(""));

            var projectFolder = new ProjectFolders { Id = Guid.NewGuid(), Name = "Berichte" };
            projectFolder.ChildFolders.Add(new ProjectFolders { Id = Guid.NewGuid(), Name = "2026" });
            projectFolder.FolderItems.Add(new ProjectFolderItems { Id = Guid.NewGuid(), Name = "Monat", Data = new byte[] { 1, 2 } });
            ProjectFolders projectFolderBack = ProjectFolders.Deserialize(ProjectFolders.Serialize(projectFolder));
            Assert.Equal("2026", projectFolderBack.ChildFolders.Single().Name);
            Assert.Equal(new byte[] { 1, 2 }, projectFolderBack.FolderItems.Single().Data);

            var workflow = Guid.NewGuid();
            Assert.Equal(workflow, DocumentPropertys.Deserialize(DocumentPropertys.Serialize(new DocumentPropertys { WorkflowId = workflow })).WorkflowId);
            var indicator = new PerformanceIndicatorProperties { Function = AggregateFunction.Max, Formula = "a/b", TargetObis = new ObisCode { Code = "1-0:1.8.0*255" } };
            PerformanceIndicatorProperties indicatorBack = PerformanceIndicatorProperties.FromJson(PerformanceIndicatorProperties.ToJson(indicator));
            Assert.Equal(new object[] { AggregateFunction.Max, "a/b", indicator.TargetObis.ToString("F") },
                new object[] { indicatorBack.Function, indicatorBack.Formula, indicatorBack.TargetObis.ToString("F") });
        }

        #endregion

        #region Demo projects

        [Fact]
        public void DemoProjectsNumberTheirFieldsMeteringPointsAndLabels()
        {
            var library = new PaintObjectCollection();
            foreach (var guid in new[] { "1FF97A68-7035-4328-B809-52B7E4CD5FD1", "981d395d-3df2-4158-ab64-6719f25871cd", "b862673f-6cd2-4077-a779-1faf21553be5", "8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb", "4ed1ff9d-09a6-4cbc-9db1-353cacfaea06" })
            {
                PaintObject paintObject = Outgoing(SwitchSymbol());
                paintObject.Guid = new Guid(guid);
                library.Add(paintObject);
            }

            Project project = ProjectTemplates.Create(ProjectTemplates.AvailableTemplates.SimpleTemplate, library, new DataTypeCollection(), new DefaultCollection(Guid.NewGuid()));

            Assert.Equal(new Guid("F399A8D1-0BD8-4958-8197-A9352BBE6321"), project.Guid);
            DistributingPlant plant = project.Locations.Single().DistributionPlans.Single().DistributingPlants.Single();
            Assert.Equal(new[] { "Feld 1", "Feld 2", "Feld 3", "Feld 4", "Feld 5", "Feld 6" }, plant.PaintObjectReferences.Select(r => r.FieldNumber));
            Assert.Equal(new[] { "DE001001", "DE001002", "DE001003", "DE001004", "DE001005", "DE001006" }, plant.PaintObjectReferences.Select(r => r.MeteringPoint.Identification));
            Assert.Equal(new[] { "1P1", "2P1", "3P1", "4P1", "5P1", "6P1" }, plant.PaintObjectReferences.Select(r => r.SymbolB.Bmk));
            // The complex project numbers on across its twelve plants.
            Project complex = ProjectTemplates.Create(ProjectTemplates.AvailableTemplates.ComplexTemplate, library, new DataTypeCollection(), new DefaultCollection(Guid.NewGuid()));
            DistributingPlant[] plants = complex.Locations.Single().DistributionPlans.Single().DistributingPlants.ToArray();
            Assert.Equal(12, plants.Length);
            PaintObjectReference[] fields = plants.SelectMany(p => p.PaintObjectReferences).ToArray();
            Assert.Equal(Enumerable.Range(1, fields.Length).Select(i => "DE002" + i.ToString("000")), fields.Select(r => r.MeteringPoint.Identification).OrderBy(i => i));
            Assert.Equal(fields.Length, fields.Select(r => r.SymbolB.Bmk).Distinct().Count());
            Assert.Throws<ArgumentOutOfRangeException>(() => ProjectTemplates.Create((ProjectTemplates.AvailableTemplates)7, library, null, null));
        }

        #endregion

        #region Holidays and working days

        [Theory]
        [InlineData(1981, 4, 19)]
        [InlineData(2019, 4, 21)]
        [InlineData(2024, 3, 31)]
        [InlineData(2038, 4, 25)]
        public void HolidaysFollowEasterSunday(int year, int month, int day)
        {
            var easter = new DateTime(year, month, day);
            HolidayCalendar calendar = HolidayCalendar.CreateGregorianCalendar(year);
            Assert.Equal(12, calendar.Count);
            Assert.Equal(new[] { 1, -2, 39, 50, 60 }.Select(d => easter.AddDays(d)), calendar.Take(5).Select(h => h.Date));
            Holiday penance = Holiday.PenanceDay(year);
            Assert.Equal(DayOfWeek.Wednesday, penance.Date.DayOfWeek);
            Assert.InRange(penance.Date, new DateTime(year, 11, 16), new DateTime(year, 11, 22));
        }

        [Fact]
        public void WorkingDayCalendarTakesTheWeekOverridesAndGroupsRuns()
        {
            var project = new Project { WorkingDaysPerWeek = 5 };
            var location = Guid.NewGuid();
            var holiday = new WorkingDay { Guid = Guid.NewGuid(), Year = 2024, Month = 1, Day = 1, IsWorkingDay = false, IsHoliday = true, Description = "Neujahr" };

            WorkingDay[] days = WorkingDayCalendar.CreateCalendar(project, location, 2024, new[] { holiday });
            Assert.Equal(366, days.Length);
            Assert.Equal(holiday.Guid, days[0].Guid);
            Assert.Equal(262 - 1, days.Count(d => d.IsWorkingDay));
            Assert.Equal(52, days.Count(d => d.IsHoliday) - 1);
            project.WorkingDaysPerWeek = 6;
            Assert.Equal(314, WorkingDayCalendar.CreateCalendar(project, location, 2024, new WorkingDay[0]).Count(d => d.IsWorkingDay));

            WorkingDayCalendar.GroupWorkingDays(days.Take(14), out var working, out var nonWorking, out var holidays, out var firstWorking, out var lastWorking, out var firstNonWorking, out var lastNonWorking);
            Assert.Equal(new[] { 2, 8 }, firstWorking.Select(d => (int)d.Day));
            Assert.Equal(new[] { 5, 12 }, lastWorking.Select(d => (int)d.Day));
            Assert.Equal(new[] { 6, 13 }, firstNonWorking.Select(d => (int)d.Day));
            Assert.Equal(new[] { 1, 7 }, lastNonWorking.Select(d => (int)d.Day));
            Assert.Equal(new[] { 1, 7, 14 }, holidays.Select(d => (int)d.Day));
            Assert.Equal(14, working.Length + nonWorking.Length);
        }

        #endregion

        #region Aggregation

        private static DataTable Values(params object[] rows)
        {
            var table = new DataTable();
            table.Columns.Add("TimeStamp", typeof(DateTime));
            table.Columns.Add("StartTimeStamp", typeof(DateTime));
            table.Columns.Add("Value", typeof(decimal));
            table.Columns.Add("Status", typeof(string));
            for (int i = 0; i < rows.Length; i += 3)
                table.Rows.Add(rows[i], DBNull.Value, rows[i + 1], rows[i + 2]);
            return table;
        }

        [Fact]
        public void ValuesAggregateByLocalDayWeekAndTheirExtremes()
        {
            var plusOne = TimeZoneInfo.CreateCustomTimeZone("UTC+1", TimeSpan.FromHours(1), "UTC+1", "UTC+1");
            var culture = CultureInfo.GetCultureInfo("de-DE");
            // 22:00 and 23:00 UTC on Sunday 7 March 2021 are 23:00 Sunday and 00:00 Monday local.
            DataTable table = Values(new DateTime(2021, 3, 7, 22, 0, 0), 10m, "A", new DateTime(2021, 3, 7, 23, 0, 0), 20m, "C",
                new DateTime(2021, 3, 8, 10, 0, 0), 5m, "B");

            AggregatedDataRow[] days = DataManager.CalculateAggregateValues(table, AggregationInterval.Day, AggregateFunction.Sum, plusOne, culture, 60);
            Assert.Equal(new[] { 10m, 25m }, days.Select(d => d.Value));
            Assert.Equal(new[] { 'A', 'C' }, days.Select(d => d.Status));
            Assert.Equal(new DateTime(2021, 3, 8, 11, 0, 0), days[1].EndOfMeasurement);
            AggregatedDataRow[] weeks = DataManager.CalculateAggregateValues(table, AggregationInterval.Week, AggregateFunction.Latest, plusOne, culture, 60);
            Assert.Equal(new[] { 10m, 5m }, weeks.Select(w => w.Value));
            Assert.Equal(new[] { 35m }, DataManager.CalculateAggregateValues(table, AggregationInterval.Quarter, AggregateFunction.Sum, plusOne, culture, 60).Select(q => q.Value));

            AggregatedDataRow max = DataManager.CalculateExtremeValues(table, AggregationInterval.Month, AggregateFunction.Max, plusOne, culture, 60).Single();
            Assert.Equal(20m, max.Value);
            Assert.Equal(new DateTime(2021, 3, 7, 22, 0, 0), max.StartOfMeasurementUtc);
            Assert.Throws<ArgumentOutOfRangeException>(() => DataManager.CalculateExtremeValues(table, AggregationInterval.Day, AggregateFunction.Sum, plusOne, culture, 60));
            Assert.Throws<ArgumentOutOfRangeException>(() => DataManager.CalculateAggregateValues(table, AggregationInterval.Day, AggregateFunction.None, plusOne, culture, 60));
        }

        #endregion

        #region Validation

        private static DataType Counter(out DataProperty number)
        {
            number = new DataProperty { Name = "Zählernummer", DataType = DataTypes.String, RegularExpression = "^[0-9]+$" };
            var type = new DataType { Name = "Zähler" };
            PropertyMapping mapping = number.CreateMapping();
            mapping.Required = true;
            type.Properties.Add(mapping);
            return type;
        }

        [Fact]
        public void DataTypesAndDefaultsValidateTheirProperties()
        {
            DataType type = Counter(out DataProperty number);
            Assert.Equal(ValidationResults.Success, type.Validate().GetOperations().Single().Result);
            number.RegularExpression = "[";
            Assert.Equal(ValidationResults.Error, number.Validate().Result);

            Default standard = type.CreateDefault();
            DefaultProperty value = standard.DefaultProperties.Single();
            Assert.Equal(ValidationResults.Error, value.Validate().Result);
            value.TextValue = "12a";
            Assert.Equal(ValidationResults.Error, value.Validate().Result);
            value.TextValue = "123";
            Assert.Equal(ValidationResults.Success, value.Validate().Result);
            value.TextValue = new string('1', 257);
            Assert.Equal(ValidationResults.Error, value.Validate().Result);
        }

        [Fact]
        public void PlantValidationAsksForLabelsDefaultsLinksAndMeteringPoints()
        {
            DataType type = Counter(out _);
            Symbol symbol = SwitchSymbol();
            symbol.DataTypeGuids.Add(type.Guid);
            PaintObjectReference reference = Outgoing(symbol).CreateReference();
            reference.ConnectorType = ConnectorType.Distribution;
            var plant = new DistributingPlant();
            plant.PaintObjectReferences.Add(reference);
            var types = new DataTypeCollection { type };

            Assert.Equal(new[] { "Error", "Error" }, reference.SymbolB.Validate(types).GetOperations().Select(t => t.Result.ToString()));
            Assert.Contains("(Zähler)", reference.SymbolB.Validate(types).GetOperations()[1].InnerText);
            Assert.Equal(new[] { "Error", "Error" }, plant.Validate(types).GetOperations().Select(t => t.Result.ToString()));

            reference.SymbolB.Bmk = "1P1";
            reference.SymbolB.DefaultReferences.Add(type.CreateDefault().CreateReference());
            reference.LinkedItemGuid = Guid.NewGuid();
            reference.MeteringPoint = new MeteringPoint();
            Assert.All(reference.SymbolB.Validate(types).GetOperations().Concat(plant.Validate(types).GetOperations()), t => Assert.Equal(ValidationResults.Success, t.Result));

            // Only points in the asked condition count.
            var points = new MeteringPointInfoCollection
            {
                new MeteringPoint { PaintObjectType = PaintObjectType.Input, ConnectorType = ConnectorType.Feeding, Condition = MeteringPointCondition.Damaged },
                new MeteringPoint { PaintObjectType = PaintObjectType.Output, ConnectorType = ConnectorType.Feeding, Condition = MeteringPointCondition.Damaged }
            };
            Assert.Equal(new[] { false, false, true, true }, new[] { points.HasInputsOfConnectorType(MeteringPointCondition.Active, ConnectorType.Feeding), points.HasOutputsOfConnectorType(MeteringPointCondition.Active, ConnectorType.Feeding),
                points.HasInputsOfConnectorType(MeteringPointCondition.Damaged, ConnectorType.Feeding), points.HasOutputsOfConnectorType(MeteringPointCondition.Damaged, ConnectorType.Feeding) });
        }

        #endregion

        #region System metering points

        private static Location Location()
        {
            var country = new Country("Deutschland", "DE");
            var city = new City("Titisee-Neustadt", new Region("Baden-Württemberg", "BW", country)) { Zip = " 79822 " };
            return new Location { Name = "Werk", ParentGuid = Guid.NewGuid(), Address = new Address("Hauptstraße 1", city) };
        }

        [Fact]
        public void PlantsAndPlansGetNamedSystemMeteringPointsWithVirtualIdentifications()
        {
            Location location = Location();
            var plan = new DistributionPlan { Name = "Strom", ObisGroupA = ObisGroupA.Electricity };
            var plant = new DistributingPlant { Name = "NSHV", ParentGuid = plan.Guid, ObisGroupA = ObisGroupA.Electricity };
            plant.CreateSystemMeteringPoints(location);
            plan.CreateSystemMeteringPoints(location);

            SystemMeteringPoint[] points = { plant.SumOfInputs, plant.SumOfExternalFeedings, plant.SumOfInternalFeedings, plant.SumOfOutputs, plant.Difference, plant.SumOfConsumptions };
            Assert.Equal(6, points.Select(p => p.Name).Distinct().Count());
            Assert.All(points, p => Assert.Contains("NSHV", p.Name));
            Assert.All(points, p => Assert.Equal(plan.Guid, p.DistributionPlanID));
            Assert.Equal("DE10000079822VIRT07", plant.Difference.Identification.Substring(0, 19));
            Assert.Equal(33, plant.Difference.Identification.Length);
            Assert.Contains("Strom", plan.SumOfConsumptions.Name);
            Assert.StartsWith("DE00000079822VIRT04", plan.SumOfConsumptions.Identification);

            var longer = new SystemMeteringPoint { MeteringPointType = SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs };
            longer.UpdateIdentification("1234567", "DEU", "D-79822");
            Assert.StartsWith("DE123456D-798VIRT08", longer.Identification);
            Assert.Equal(33, longer.Identification.Length);

            string kept = plant.Difference.Identification;
            plant.Difference.UpdateIdentification("1", "AT", "1010");
            Assert.Equal(kept, plant.Difference.Identification);
            Assert.Throws<InvalidOperationException>(() => plant.Difference.UpdateName(plan));
        }

        #endregion

        #region Mobile meter reading

        [Fact]
        public void MeterReadingValidationFlagsTheFirstFault()
        {
            DateTime old = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            EnergyMeter Meter(double valueNew, int minutes) => new EnergyMeter
            {
                NumDigits = 6, NumDecimals = 0, Factor = 1, PeriodLength = 15, AbsoluteInterval = 4, UseAbsoluteValidation = true,
                AbsoluteLowerLimit = 10, AbsoluteUpperLimit = 100, ValueOld = 1000, ValueOldTS = old, ValueNew = valueNew, ValueNewTS = old.AddMinutes(minutes),
            };

            Assert.Equal(MeterReadingStatusFlag.ValidatedErrorMissingValue, new EnergyMeter().Validate());
            Assert.Equal(MeterReadingStatusFlag.ValidatedErrorCounterLimitExceeded, Meter(1000000, 60).Validate());
            Assert.Equal(MeterReadingStatusFlag.ValidatedErrorTimeStamp, Meter(1020, 10).Validate());
            Assert.Equal(MeterReadingStatusFlag.PreviousReadingMissed, Meter(1000, 60).Validate());
            Assert.Equal(MeterReadingStatusFlag.ValidatedInvalidLowerLimitViolation, Meter(1002, 60).Validate());
            Assert.Equal(MeterReadingStatusFlag.ValidatedInvalidUpperLimitViolation, Meter(1200, 60).Validate());
            EnergyMeter meter = Meter(1020, 60);
            Assert.Equal(20m, meter.CalculateIntervalConsumption());
            meter.StatusFlag = (int)(MeterReadingStatusFlag.BothReadingsMissed | MeterReadingStatusFlag.ValidatedErrorTimeStamp);
            Assert.Equal(MeterReadingStatusFlag.BothReadingsMissed | MeterReadingStatusFlag.ValidatedSuccess, meter.Validate());
            Assert.Equal(meter.StatusFlag, (int)meter.Clone().StatusFlag);
        }

        #endregion

        #region Workflow jobs

        /// <summary>
        /// The jobs' constructors name their target by the OBIS code's short name, which only the
        /// OBIS database holds; the terms are the formula's part.
        /// </summary>
        [Fact]
        public void CalculationTermsComeFromTheFormula()
        {
            string a = "{" + Guid.NewGuid() + ";1-0:1.8.0*255}", b = "{" + Guid.NewGuid() + ";1-0:2.8.0*255}";
            var details = new FormulaDetails(a + " + " + b + " - " + a);
            Assert.Equal("p0 + p1 - p0", details.CSharpFormula);
            Assert.Equal(new[] { "1-0:1.8.0*255", "1-0:2.8.0*255" }, details.Terms.Select(t => t.GetObisCode()));
            Assert.Equal(a.Substring(1, 36), details.Terms[0].GetMeteringPointId());
            Assert.Equal("{x;1-0:1.8.0*255} * 2", new FormulaDetails("{x;1-0:1.8.0*255} * 2").CSharpFormula);
        }

        #endregion

        #region Dashboards

        [Fact]
        public void DashboardPageKeepsPageJsonInStepWithItsZip()
        {
            var zip = new BuiltInZipFile(new byte[0]);
            zip.AddStringAsFile("{\"id\":\"x\",\"name\":\"Alt\",\"guid\":\"" + Guid.Empty + "\",\"description\":\"d\"}", "page.json", "");
            var project = Guid.NewGuid();
            DashboardPage page = DashboardPage.CreateFromZip(project, zip, "anna", "bert");
            Assert.Equal("Alt", page.Name);
            Assert.Equal(Guid.Empty, page.Guid);

            page.Name = "Neu";
            page.Guid = project;
            ProjectFolderItems item = DashboardPage.ToProjectFolderItem(page, "bert");
            DashboardPage back = DashboardPage.CreateFromProjectFolderItem(item, "carl");
            Assert.Equal("Neu", back.Name);
            Assert.Contains("\"name\":\"Neu\"", back.JsonPageData);
            Assert.Contains("\"id\":\"" + project + "\"", back.JsonPageData);
            Assert.Contains("\"guid\":\"" + project + "\"", back.JsonPageData);
            Assert.False(back.IsStartPage);

            var guidOnly = new BuiltInZipFile(new byte[0]);
            guidOnly.AddStringAsFile("{\"name\":\"Ohne Id\",\"guid\":\"" + Guid.Empty + "\"}", "page.json", "");
            DashboardPage withoutId = DashboardPage.CreateFromZip(project, guidOnly, "anna", "bert");
            withoutId.Guid = project;
            Assert.Equal(project, DashboardPage.CreateFromZip(project, withoutId.ZipFile, "anna", "bert").Guid);
        }

        [Fact]
        public void StoredDocumentTextFindsItsEncodingByTheMark()
        {
            foreach (string text in new[] { "<?xml version=\"1.0\" encoding=\"utf-8\"?><a>Zähler</a>", "Zähler ∑" })
            {
                byte[] data = StoredDocument.GetBytes(text, true);
                Assert.Equal(text, StoredDocument.GetString(data, StoredDocument.GetPreferredEncoding(data)));
            }
            Assert.Equal("utf-8;bom", StoredDocument.GetPreferredEncoding(StoredDocument.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><a/>", true)));
            byte[] withoutBom = Encoding.UTF8.GetBytes("Zähler");
            Assert.Equal("Zähler", StoredDocument.GetString(withoutBom, StoredDocument.GetPreferredEncoding(withoutBom)));
        }

        #endregion

        #region Hashing and enum texts

        [Fact]
        public void HashIsBase64OfTheAsciiTextWithSalt()
        {
            using (var hash = new Hash(Hash.ServiceProviderEnum.Sha256) { Salt = "pfeffer" })
            using (var sha256 = SHA256.Create())
                Assert.Equal(Convert.ToBase64String(sha256.ComputeHash(Encoding.ASCII.GetBytes("geheimpfeffer"))), hash.Encrypt("geheim"));
            using (var hash = new Hash())
            using (var sha1 = SHA1.Create())
                Assert.Equal(Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes("geheim"))), hash.Encrypt("geheim"));
        }

        [Fact]
        public void EveryMemberOfAResourceConvertedEnumHasAText()
        {
            var missing = new List<string>();
            foreach (Type type in typeof(SvgManager).Assembly.GetTypes().Where(t => t.IsEnum))
            {
                var attribute = (EnumStringResourceConverterAttribute)Attribute.GetCustomAttribute(type, typeof(EnumStringResourceConverterAttribute));
                if (attribute == null)
                    continue;
                var manager = (ResourceManager)attribute.ResourceType.GetProperty("ResourceManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                var texts = new HashSet<object>(manager.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<System.Collections.DictionaryEntry>().Select(e => e.Value));
                foreach (Enum member in Enum.GetValues(type))
                    if (!texts.Contains(EnumStringResourceConverter.GetString(member)))
                        missing.Add(type.Name + "." + member);
            }
            Assert.Empty(missing);
        }

        #endregion
    }
}
