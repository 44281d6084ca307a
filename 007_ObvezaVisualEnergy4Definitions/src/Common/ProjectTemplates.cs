/*
 * Builds in-memory demo projects from one of two fixed templates, taking symbols and data types
 * from libraries the caller passes in. Create stores those libraries and the chosen template in
 * static fields, then hands off to a template builder. The builder creates the address chain, a
 * location and an electricity distribution plan, then distributing plants, each holding six paint
 * object references looked up by GUID in the paint object library. Every plant then goes through
 * SetPaintObjectData, which attaches metering points, maintenance records and Bmk labels using
 * counters passed by reference, so numbering runs on across all plants of one project. The helpers
 * read the static fields rather than parameters, so they only work after Create has set them, and
 * each Create call replaces the values left by the one before.
 */
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Funktionen zum Erstellen von Demo-Projekten.
    /// </summary>
    public static class ProjectTemplates
    {
        /// <summary>
        /// Paint object library from the latest Create call. Every plant builder looks up its
        /// symbols here by GUID, so this field must be set before any builder runs.
        /// </summary>
        private static PaintObjectCollection symbolLibPaintObjects;
        /// <summary>
        /// Data type library from the latest Create call. SetPaintObjectData looks up each symbol
        /// reference's data type GUIDs in it.
        /// </summary>
        private static DataTypeCollection symbolLibObjectDataTypes;
        private static DefaultCollection symbolLibDefaultValues;
        /// <summary>
        /// Template chosen in the latest Create call. CreateMeteringPoint reads it to pick the
        /// identification prefix, so it must match the builder that is running at that moment.
        /// </summary>
        private static AvailableTemplates templateToCreate;

        #region ---  Public  ---

        /// <summary>
        /// Vorlage für ein neues Projekt.
        /// </summary>
        public enum AvailableTemplates
        {
            /// <summary>
            /// Einfache Vorlage.
            /// </summary>
            SimpleTemplate = 0,
            /// <summary>
            /// Aufwändige Komplettvorlage.
            /// </summary>
            ComplexTemplate = 1,
        }

        /// <summary>
        /// Erstellt ein neues Projekt nach Vorlage.
        /// </summary>
        /// <param name="template">Die gewünschte Vorlage</param>
        public static Project Create(AvailableTemplates template, PaintObjectCollection symbolLibPaintObjects, DataTypeCollection symbolLibObjectDataTypes, DefaultCollection symbolLibDefaultValues)
        {
            // Any exception, whether from the switch below or from inside a builder, is logged and
            // then rethrown, so the caller still receives it after the log entry is written.
            try
            {
                // The libraries are copied into static fields first because the private builders
                // read them from there instead of taking parameters. If these assignments came
                // after the switch, the builders would see the previous call's libraries, or null
                // on the first call, since static reference fields start out null.
                ProjectTemplates.symbolLibPaintObjects = symbolLibPaintObjects;
                ProjectTemplates.symbolLibObjectDataTypes = symbolLibObjectDataTypes;
                ProjectTemplates.symbolLibDefaultValues = symbolLibDefaultValues;
                // The template is stored as well, so CreateMeteringPoint can choose its
                // identification prefix without the template being passed through every builder
                // and into SetPaintObjectData.
                ProjectTemplates.templateToCreate = template;
                // Each named template returns a project built from scratch. Every call constructs
                // a new Project and a new object graph below it, so two calls never hand out the
                // same instances.
                switch (template)
                {
                    case AvailableTemplates.SimpleTemplate:
                        return CreateSimpleTemplate();
                    case AvailableTemplates.ComplexTemplate:
                        return CreateNorvivioTemplate();
                    default:
                        // Reached for any integer cast to the enum that has no named member, for
                        // example (AvailableTemplates)2. The exception passes through the catch
                        // below and is logged like any other failure before it reaches the caller.
                        throw new ArgumentOutOfRangeException("template", string.Format("Die Projektvorlage '{0}' existiert nicht!", template));
                }
            }
            catch (Exception ex)
            {
                // ToString includes the exception type, message and stack trace. It is written as
                // an Error entry in both the Troubleshooting and General categories, with 3 as the
                // first argument.
                Log.LogEntry(3, ex.ToString(), LogCategories.Troubleshooting | LogCategories.General, TraceEventType.Error);
                // A bare throw rethrows the same exception object with its original stack trace
                // intact. Writing throw ex here would reset the trace to this line.
                throw;
            }
        }

        #endregion ---  Public  ---

        #region ---  Gemeinsame Methoden  ---

        /// <summary>
        /// Completes one plant after its paint object references are in place. First it gives a
        /// metering point to each reference that asks for one, then it gives maintenance records
        /// and Bmk labels to the symbol references gathered from all of them. The counters are ref
        /// parameters, so the caller's variables advance; builders pass the same variables for
        /// every plant, so numbering continues instead of restarting. Example: with
        /// meteringPointCount at 1 and two references that have metering points, they get numbers 1
        /// and 2, and the caller's counter ends at 3.
        /// </summary>
        private static void SetPaintObjectData(DistributingPlant distributingPlant, ref int bmkCount, ref int meteringPointCount, ref int maintenanceCount, ref int objectPropertyCount)
        {
            // Gathers the symbol references of every paint object reference into one list, so the
            // second loop numbers maintenance and Bmk across the whole plant in one pass rather
            // than per reference.
            SymbolReferenceCollection symbolReferences = new SymbolReferenceCollection();
            // References are visited in collection order, which is the order the builders add
            // them, so an earlier field gets a lower metering point number within the plant than a
            // later one.
            foreach (PaintObjectReference paintObjectReference in distributingPlant.PaintObjectReferences)
            {
                symbolReferences.AddRange(paintObjectReference.GetSymbolReferences());
                // Only references flagged for a metering point get one. The others leave the
                // counter unchanged, so the numbers handed out stay consecutive.
                if (paintObjectReference.HasMeteringPoint)
                {
                    MeteringPoint meteringPoint = CreateMeteringPoint(meteringPointCount);
                    paintObjectReference.MeteringPoint = meteringPoint;
                    // Incremented after use, so the counter always holds the next free number,
                    // both here and in the caller once this method returns.
                    meteringPointCount++;
                }
            }
            // Runs only after every metering point of the plant is assigned. Maintenance and Bmk
            // numbers therefore depend only on the order of the symbol references, not on how many
            // metering points were given.
            foreach (SymbolReference symbolReference in symbolReferences)
            {
                if (symbolReference.HasMaintenance)
                {
                    // A new maintenance record is created for each flagged symbol reference. Its
                    // name and state data point share one counter value; for example, counter 4
                    // gives 'Instandhaltung 4' and '*.ADR001.DP4'.
                    Maintenance maintenance = new Maintenance();
                    maintenance.MaintenanceType = MaintenanceType.Once;
                    maintenance.Name = "Instandhaltung " + maintenanceCount;
                    maintenance.StateDataPoint = "*.ADR001.DP" + maintenanceCount;
                    maintenance.TriggerPeriod = "D";
                    symbolReference.Maintenance = maintenance;
                    maintenanceCount++;
                }
                // A symbol reference flagged for a Bmk gets the counter followed by 'P1', so the
                // first ones become '1P1', '2P1' and so on. The counter only grows when a label is
                // given.
                if (symbolReference.HasBmk)
                {
                    symbolReference.Bmk = bmkCount + "P1";
                    bmkCount++;
                }
                for (int i = 0; i < symbolReference.DataTypeGuids.Count; i++)
                {
                    ObjectData.DataType dataType = symbolLibObjectDataTypes.Find(symbolReference.DataTypeGuids[i]);
                }
            }
        }

        /// <summary>
        /// Builds one metering point whose name and identification end in the counter padded to
        /// three digits by the '000' format; for example, 7 gives 'Messpunkt 007'. A counter of
        /// 1000 or more keeps all its digits, so the suffix then grows to four characters. The
        /// prefix depends on the static templateToCreate, so this must only run inside a Create
        /// call.
        /// </summary>
        private static MeteringPoint CreateMeteringPoint(int meteringPointCount)
        {
            MeteringPoint meteringPoint = new MeteringPoint();
            meteringPoint.Name = "Messpunkt " + meteringPointCount.ToString("000");
            // With the simple template, counter 1 yields 'DE001001'. With the complex template it
            // yields 'DE002001'. Identifications from the two templates always differ in their
            // five-character prefix.
            switch (templateToCreate)
            {
                case AvailableTemplates.SimpleTemplate:
                    meteringPoint.Identification = "DE001" + meteringPointCount.ToString("000");
                    break;
                case AvailableTemplates.ComplexTemplate:
                    meteringPoint.Identification = "DE002" + meteringPointCount.ToString("000");
                    break;
                // Not reached through Create, which throws for unknown templates before any
                // builder runs. On this branch the identification is left as the MeteringPoint
                // constructor set it.
                default:
                    break;
            }
            return meteringPoint;
        }

        #endregion ---  Gemeinsame Methoden  ---

        #region ---  Standard  ---

        /// <summary>
        /// Builds the simple project: one location with one electricity distribution plan holding a
        /// single plant. The project GUID is a constant, so every call yields a project with the
        /// same identifier.
        /// </summary>
        private static Project CreateSimpleTemplate()
        {
            Project project = new Project();
            project.Guid = new Guid("F399A8D1-0BD8-4958-8197-A9352BBE6321");
            project.Name = "Borman Industries";
            // Locations are added one at a time through AddLocation rather than by assigning the
            // collection.
            foreach (Location location in CreateLocations_Simple())
            {
                project.AddLocation(location);
            }
            return project;
        }

        /// <summary>
        /// Builds the chain country, region, city, address, with each child pointing to its parent
        /// by GUID. The city receives a fresh GUID from Guid.NewGuid on every call. The address,
        /// location and distribution plan use constant GUIDs, so those identifiers repeat from call
        /// to call.
        /// </summary>
        private static LocationCollection CreateLocations_Simple()
        {
            Country triberg = new Country("Deutschland", "DE");
            Region bawueBw = new Region("Baden-Würrtemberg", "BW", triberg.Guid);
            City stadt = new City(Guid.NewGuid(), "Titisee-Neustadt", bawueBw.Guid);
            stadt.Zip = "79822";
            Address address = new Address(new Guid("C6C1C585-F45F-406f-9FCF-ED12F68BBCA9"), "Nirwana 1", stadt);
            Location location = new Location();
            location.Guid = new Guid("C1C838B3-B691-4374-9971-0C04AB65B0EB");
            location.Address = address;
            location.Name = "Schwärzenbach";
            DistributionPlan strom = new DistributionPlan();
            strom.Guid = new Guid("BD476014-F9C8-4bcd-AE9F-F49A995485F9");
            strom.Name = "Strom";
            // Sets OBIS value group A, the group that names the medium, to electricity for this
            // plan.
            strom.ObisGroupA = ObisGroupA.Electricity;
            // The plan must exist before its plants are added. Plants go in in array order.
            foreach (DistributingPlant distributingPlant in CreateDistributingPlants_Simple())
            {
                strom.AddDistributingPlant(distributingPlant);
            }
            // The plan is attached to the location only after it has been filled with its plant.
            location.AddDistributionPlan(strom);
            return new LocationCollection { location };
        }

        /// <summary>
        /// Creates the single plant of the simple template. All four counters start at 1, so this
        /// plant receives metering point 1, maintenance 1 and Bmk '1P1' for its first flagged
        /// items.
        /// </summary>
        private static DistributingPlant[] CreateDistributingPlants_Simple()
        {
            int bmkCount = 1;
            int meteringPointCount = 1;
            int maintenanceCount = 1;
            int objectPropertyCount = 1;

            DistributingPlant distributingPlant = new DistributingPlant();
            distributingPlant.Guid = new Guid("2498588D-8F46-4c43-8895-649661FCE58D");
            distributingPlant.Name = "NSHVT";
            // Six references, listed in field order. Entries that repeat a GUID become separate
            // PaintObjectReference objects wrapping the same library symbol, so each still gets
            // its own field number, remark and metering point.
            distributingPlant.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("b862673f-6cd2-4077-a779-1faf21553be5"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("4ed1ff9d-09a6-4cbc-9db1-353cacfaea06")))
                }
            );
            // The index-based assignments below assume exactly the six entries just added, in that
            // order. Adding, removing or reordering an entry means updating every index in this
            // block.
            distributingPlant.PaintObjectReferences[0].FieldNumber = "Feld 1";
            distributingPlant.PaintObjectReferences[1].FieldNumber = "Feld 2";
            distributingPlant.PaintObjectReferences[2].FieldNumber = "Feld 3";
            distributingPlant.PaintObjectReferences[3].FieldNumber = "Feld 4";
            distributingPlant.PaintObjectReferences[4].FieldNumber = "Feld 5";
            distributingPlant.PaintObjectReferences[5].FieldNumber = "Feld 6";
            // The first remark holds two SVG tspan elements. The second is shifted down by dy 14
            // and drawn with font-weight 800, so the remark renders as two lines. The other
            // remarks are plain text.
            distributingPlant.PaintObjectReferences[0].Remark = "<tspan fill='black' dx='4' dy='0'>Einspeisung</tspan><tspan fill='black' x='.' dx='4' dy='14' font-weight='800'>ENBW</tspan>";
            distributingPlant.PaintObjectReferences[1].Remark = "";
            distributingPlant.PaintObjectReferences[2].Remark = "";
            distributingPlant.PaintObjectReferences[3].Remark = "Halle 1";
            distributingPlant.PaintObjectReferences[4].Remark = "Halle 2";
            distributingPlant.PaintObjectReferences[5].Remark = "Halle 3";
            // Ordinal equals each entry's position, 0 to 5, matching field numbers 1 to 6.
            distributingPlant.PaintObjectReferences[0].Ordinal = 0;
            distributingPlant.PaintObjectReferences[1].Ordinal = 1;
            distributingPlant.PaintObjectReferences[2].Ordinal = 2;
            distributingPlant.PaintObjectReferences[3].Ordinal = 3;
            distributingPlant.PaintObjectReferences[4].Ordinal = 4;
            distributingPlant.PaintObjectReferences[5].Ordinal = 5;
            // Must come after all references are added and configured, because SetPaintObjectData
            // only sees the references that are in the collection when it runs.
            SetPaintObjectData(distributingPlant, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            return new DistributingPlant[] { distributingPlant };
        }

        #endregion ---  Standard  ---

        #region ---  Norvivio Singen  ---

        /// <summary>
        /// Builds the complex project. Only the project receives a constant GUID in this builder;
        /// the location, plan and plants are created without one being set here.
        /// </summary>
        private static Project CreateNorvivioTemplate()
        {
            Project project = new Project();
            project.Guid = new Guid("{D9AFEE20-1485-4af4-A939-6F12B89946FA}");
            project.Name = "NORVIVIO Singen GmbH";

            foreach (Location location in CreateLocations_Norvivio())
            {
                project.AddLocation(location);
            }
            return project;
        }

        /// <summary>
        /// Uses the same country, region and city chain as the simple template, but the address is
        /// built without an explicit GUID, and the location and plan get none assigned here. The
        /// city again receives a new GUID on each call.
        /// </summary>
        private static LocationCollection CreateLocations_Norvivio()
        {
            Country triberg = new Country("Deutschland", "DE");
            Region bawueBw = new Region("Baden-Würrtemberg", "BW", triberg.Guid);
            City stadt = new City(Guid.NewGuid(), "Singen", bawueBw.Guid);
            stadt.Zip = "78224";
            Address address = new Address("Werkstraße 1", stadt);
            Location location = new Location();
            location.Address = address;
            location.Name = "Singen";
            DistributionPlan strom = new DistributionPlan();
            strom.Name = "Strom";
            strom.ObisGroupA = ObisGroupA.Electricity;
            // The plants come back in creation order, twelve in all, and are added to the single
            // plan in that order.
            foreach (DistributingPlant distributingPlant in CreateNorvivioSingenDistributingPlants())
            {
                strom.AddDistributingPlant(distributingPlant);
            }
            location.AddDistributionPlan(strom);
            return new LocationCollection { location };
        }

        /// <summary>
        /// Builds the twelve plants of the complex template: three switch houses, each followed by
        /// its three stations. The order is Schalthaus 1, Stations 11 to 13, Schalthaus 2, Stations
        /// 21 to 23, Schalthaus 3, Stations 31 to 33. The four counters are declared once and
        /// passed by reference to every plant, so numbers continue across all twelve. Reordering
        /// these steps renumbers every metering point, maintenance record and Bmk from that point
        /// on.
        /// </summary>
        private static DistributingPlant[] CreateNorvivioSingenDistributingPlants()
        {
            // Collects the plants in creation order before turning them into the returned array.
            DistributingPlantCollection dpc = new DistributingPlantCollection();
            int bmkCount = 1;
            int meteringPointCount = 1;
            int maintenanceCount = 1;
            int objectPropertyCount = 1;

            // The first switch house has one symbol at field 1, two entries sharing a second
            // symbol, and three entries sharing a third symbol. The remarks on those last three
            // name Stations 11 to 13, which are built right after it.
            DistributingPlant sh1 = new DistributingPlant();
            sh1.Name = "Schalthaus 1";
            sh1.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            // As in the simple template, these indexes assume the six entries just added, in
            // order.
            sh1.PaintObjectReferences[0].FieldNumber = "Feld 1";
            sh1.PaintObjectReferences[1].FieldNumber = "Feld 2";
            sh1.PaintObjectReferences[2].FieldNumber = "Feld 3";
            sh1.PaintObjectReferences[3].FieldNumber = "Feld 4";
            sh1.PaintObjectReferences[4].FieldNumber = "Feld 5";
            sh1.PaintObjectReferences[5].FieldNumber = "Feld 6";
            sh1.PaintObjectReferences[0].Remark = "Ltg. 1 Energiedienst";
            sh1.PaintObjectReferences[1].Remark = "";
            sh1.PaintObjectReferences[2].Remark = "";
            sh1.PaintObjectReferences[3].Remark = "Station 11";
            sh1.PaintObjectReferences[4].Remark = "Station 12";
            sh1.PaintObjectReferences[5].Remark = "Station 13";
            sh1.PaintObjectReferences[0].Ordinal = 0;
            sh1.PaintObjectReferences[1].Ordinal = 1;
            sh1.PaintObjectReferences[2].Ordinal = 2;
            sh1.PaintObjectReferences[3].Ordinal = 3;
            sh1.PaintObjectReferences[4].Ordinal = 4;
            sh1.PaintObjectReferences[5].Ordinal = 5;
            // Runs while the counters are still at 1, so this switch house receives the lowest
            // numbers of the whole project.
            SetPaintObjectData(sh1, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            dpc.Add(sh1);

            // The stations of switch house 1 are built immediately after it, so their numbers
            // continue from where switch house 1 stopped and come before those of switch house 2.
            foreach (DistributingPlant distributingPlant in CreateNorvivioSingenDistributingPlantsForSh1(ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount))
            {
                dpc.Add(distributingPlant);
            }

            // Switch house 2 uses the same symbol layout as switch house 1. Only its name and
            // remarks differ.
            DistributingPlant sh2 = new DistributingPlant();
            sh2.Name = "Schalthaus 2";
            sh2.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            sh2.PaintObjectReferences[0].FieldNumber = "Feld 1";
            sh2.PaintObjectReferences[1].FieldNumber = "Feld 2";
            sh2.PaintObjectReferences[2].FieldNumber = "Feld 3";
            sh2.PaintObjectReferences[3].FieldNumber = "Feld 4";
            sh2.PaintObjectReferences[4].FieldNumber = "Feld 5";
            sh2.PaintObjectReferences[5].FieldNumber = "Feld 6";
            sh2.PaintObjectReferences[0].Remark = "Ltg. 2 Energiedienst";
            sh2.PaintObjectReferences[1].Remark = "";
            sh2.PaintObjectReferences[2].Remark = "";
            sh2.PaintObjectReferences[3].Remark = "Station 21";
            sh2.PaintObjectReferences[4].Remark = "Station 22";
            sh2.PaintObjectReferences[5].Remark = "Station 23";
            sh2.PaintObjectReferences[0].Ordinal = 0;
            sh2.PaintObjectReferences[1].Ordinal = 1;
            sh2.PaintObjectReferences[2].Ordinal = 2;
            sh2.PaintObjectReferences[3].Ordinal = 3;
            sh2.PaintObjectReferences[4].Ordinal = 4;
            sh2.PaintObjectReferences[5].Ordinal = 5;
            // The counters now continue after Station 13, the last plant processed before this
            // one.
            SetPaintObjectData(sh2, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            dpc.Add(sh2);

            // Stations 21 to 23 follow switch house 2 both in numbering and in collection order.
            foreach (DistributingPlant distributingPlant in CreateNorvivioSingenDistributingPlantsForSh2(ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount))
            {
                dpc.Add(distributingPlant);
            }

            // Switch house 3 repeats the same layout with its own name and remarks.
            DistributingPlant sh3 = new DistributingPlant();
            sh3.Name = "Schalthaus 3";
            sh3.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            sh3.PaintObjectReferences[0].FieldNumber = "Feld 1";
            sh3.PaintObjectReferences[1].FieldNumber = "Feld 2";
            sh3.PaintObjectReferences[2].FieldNumber = "Feld 3";
            sh3.PaintObjectReferences[3].FieldNumber = "Feld 4";
            sh3.PaintObjectReferences[4].FieldNumber = "Feld 5";
            sh3.PaintObjectReferences[5].FieldNumber = "Feld 6";
            sh3.PaintObjectReferences[0].Remark = "Ltg. 3 Energiedienst";
            sh3.PaintObjectReferences[1].Remark = "";
            sh3.PaintObjectReferences[2].Remark = "";
            sh3.PaintObjectReferences[3].Remark = "Station 31";
            sh3.PaintObjectReferences[4].Remark = "Station 32";
            sh3.PaintObjectReferences[5].Remark = "Station 33";
            sh3.PaintObjectReferences[0].Ordinal = 0;
            sh3.PaintObjectReferences[1].Ordinal = 1;
            sh3.PaintObjectReferences[2].Ordinal = 2;
            sh3.PaintObjectReferences[3].Ordinal = 3;
            sh3.PaintObjectReferences[4].Ordinal = 4;
            sh3.PaintObjectReferences[5].Ordinal = 5;
            // Numbering continues after Station 23.
            SetPaintObjectData(sh3, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            dpc.Add(sh3);

            // The last three plants. Their numbering ends the project's sequences.
            foreach (DistributingPlant distributingPlant in CreateNorvivioSingenDistributingPlantsForSh3(ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount))
            {
                dpc.Add(distributingPlant);
            }
            // The array keeps the order in which the plants were added.
            return dpc.ToArray();
        }

        /// <summary>
        /// Builds Stations 11 to 13. They belong to switch house 1 only through the remark 'von SH
        /// 1' on their first field; this code creates no object link between a switch house and its
        /// stations. The ref counters come from the caller and advance in place, one station after
        /// another.
        /// </summary>
        private static DistributingPlant[] CreateNorvivioSingenDistributingPlantsForSh1(ref int bmkCount, ref int meteringPointCount, ref int maintenanceCount, ref int objectPropertyCount)
        {
            DistributingPlant station11 = new DistributingPlant();
            station11.Name = "Station 11";
            // Unlike the other eight stations, Station 11 uses, for fields 4 to 6, the symbol GUID
            // that field 4 of the simple template uses. Its remarks name transformers rather than
            // machines.
            station11.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("b862673f-6cd2-4077-a779-1faf21553be5"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("b862673f-6cd2-4077-a779-1faf21553be5"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("b862673f-6cd2-4077-a779-1faf21553be5")))
                }
            );
            // These indexes assume the six entries above, in order.
            station11.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station11.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station11.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station11.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station11.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station11.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station11.PaintObjectReferences[0].Remark = "von SH 1";
            station11.PaintObjectReferences[1].Remark = "";
            station11.PaintObjectReferences[2].Remark = "";
            station11.PaintObjectReferences[3].Remark = "Trafo 11.1";
            station11.PaintObjectReferences[4].Remark = "Trafo 11.2";
            station11.PaintObjectReferences[5].Remark = "Trafo 11.3";
            station11.PaintObjectReferences[0].Ordinal = 0;
            station11.PaintObjectReferences[1].Ordinal = 1;
            station11.PaintObjectReferences[2].Ordinal = 2;
            station11.PaintObjectReferences[3].Ordinal = 3;
            station11.PaintObjectReferences[4].Ordinal = 4;
            station11.PaintObjectReferences[5].Ordinal = 5;
            // Station 11 is processed first, so its numbers come before those of Stations 12 and
            // 13.
            SetPaintObjectData(station11, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);

            // Station 12 uses the switch-house layout for fields 4 to 6, the same symbol as the
            // outgoing fields of the three switch houses.
            DistributingPlant station12 = new DistributingPlant();
            station12.Name = "Station 12";
            station12.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station12.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station12.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station12.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station12.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station12.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station12.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station12.PaintObjectReferences[0].Remark = "von SH 1";
            station12.PaintObjectReferences[1].Remark = "";
            station12.PaintObjectReferences[2].Remark = "";
            station12.PaintObjectReferences[3].Remark = "Maschine 12.1";
            station12.PaintObjectReferences[4].Remark = "Maschine 12.2";
            station12.PaintObjectReferences[5].Remark = "Maschine 12.3";
            station12.PaintObjectReferences[0].Ordinal = 0;
            station12.PaintObjectReferences[1].Ordinal = 1;
            station12.PaintObjectReferences[2].Ordinal = 2;
            station12.PaintObjectReferences[3].Ordinal = 3;
            station12.PaintObjectReferences[4].Ordinal = 4;
            station12.PaintObjectReferences[5].Ordinal = 5;
            // Numbering continues after Station 11.
            SetPaintObjectData(station12, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);

            // Station 13 has the same layout as Station 12.
            DistributingPlant station13 = new DistributingPlant();
            station13.Name = "Station 13";
            station13.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station13.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station13.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station13.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station13.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station13.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station13.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station13.PaintObjectReferences[0].Remark = "von SH 1";
            station13.PaintObjectReferences[1].Remark = "";
            station13.PaintObjectReferences[2].Remark = "";
            station13.PaintObjectReferences[3].Remark = "Maschine 13.1";
            station13.PaintObjectReferences[4].Remark = "Maschine 13.2";
            station13.PaintObjectReferences[5].Remark = "Maschine 13.3";
            station13.PaintObjectReferences[0].Ordinal = 0;
            station13.PaintObjectReferences[1].Ordinal = 1;
            station13.PaintObjectReferences[2].Ordinal = 2;
            station13.PaintObjectReferences[3].Ordinal = 3;
            station13.PaintObjectReferences[4].Ordinal = 4;
            station13.PaintObjectReferences[5].Ordinal = 5;
            // Numbering continues after Station 12. This call leaves the counters ready for switch
            // house 2.
            SetPaintObjectData(station13, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            // Returned in creation order, which the caller keeps when it adds them to its
            // collection.
            return new DistributingPlant[] { station11, station12, station13 };
        }

        /// <summary>
        /// Builds Stations 21 to 23 with the layout of Stations 12 and 13. Their first-field remark
        /// points back to switch house 2, and the shared counters continue from switch house 2.
        /// </summary>
        private static DistributingPlant[] CreateNorvivioSingenDistributingPlantsForSh2(ref int bmkCount, ref int meteringPointCount, ref int maintenanceCount, ref int objectPropertyCount)
        {
            DistributingPlant station21 = new DistributingPlant();
            station21.Name = "Station 21";
            station21.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station21.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station21.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station21.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station21.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station21.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station21.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station21.PaintObjectReferences[0].Remark = "von SH 2";
            station21.PaintObjectReferences[1].Remark = "";
            station21.PaintObjectReferences[2].Remark = "";
            station21.PaintObjectReferences[3].Remark = "Maschine 21.1";
            station21.PaintObjectReferences[4].Remark = "Maschine 21.2";
            station21.PaintObjectReferences[5].Remark = "Maschine 21.3";
            station21.PaintObjectReferences[0].Ordinal = 0;
            station21.PaintObjectReferences[1].Ordinal = 1;
            station21.PaintObjectReferences[2].Ordinal = 2;
            station21.PaintObjectReferences[3].Ordinal = 3;
            station21.PaintObjectReferences[4].Ordinal = 4;
            station21.PaintObjectReferences[5].Ordinal = 5;
            // Station 21 takes the next numbers after switch house 2.
            SetPaintObjectData(station21, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);

            DistributingPlant station22 = new DistributingPlant();
            station22.Name = "Station 22";
            station22.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station22.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station22.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station22.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station22.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station22.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station22.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station22.PaintObjectReferences[0].Remark = "von SH 2";
            station22.PaintObjectReferences[1].Remark = "";
            station22.PaintObjectReferences[2].Remark = "";
            station22.PaintObjectReferences[3].Remark = "Maschine 22.1";
            station22.PaintObjectReferences[4].Remark = "Maschine 22.2";
            station22.PaintObjectReferences[5].Remark = "Maschine 22.3";
            station22.PaintObjectReferences[0].Ordinal = 0;
            station22.PaintObjectReferences[1].Ordinal = 1;
            station22.PaintObjectReferences[2].Ordinal = 2;
            station22.PaintObjectReferences[3].Ordinal = 3;
            station22.PaintObjectReferences[4].Ordinal = 4;
            station22.PaintObjectReferences[5].Ordinal = 5;
            // Station 22 continues after Station 21.
            SetPaintObjectData(station22, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);

            DistributingPlant station23 = new DistributingPlant();
            station23.Name = "Station 23";
            station23.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station23.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station23.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station23.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station23.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station23.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station23.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station23.PaintObjectReferences[0].Remark = "von SH 2";
            station23.PaintObjectReferences[1].Remark = "";
            station23.PaintObjectReferences[2].Remark = "";
            station23.PaintObjectReferences[3].Remark = "Maschine 23.1";
            station23.PaintObjectReferences[4].Remark = "Maschine 23.2";
            station23.PaintObjectReferences[5].Remark = "Maschine 23.3";
            station23.PaintObjectReferences[0].Ordinal = 0;
            station23.PaintObjectReferences[1].Ordinal = 1;
            station23.PaintObjectReferences[2].Ordinal = 2;
            station23.PaintObjectReferences[3].Ordinal = 3;
            station23.PaintObjectReferences[4].Ordinal = 4;
            station23.PaintObjectReferences[5].Ordinal = 5;
            // Station 23 continues after Station 22. This leaves the counters ready for switch
            // house 3.
            SetPaintObjectData(station23, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            return new DistributingPlant[] { station21, station22, station23 };
        }

        /// <summary>
        /// Builds Stations 31 to 33, again with the layout of Stations 12 and 13. Their first-field
        /// remark points back to switch house 3. These are the last plants numbered in the complex
        /// template.
        /// </summary>
        private static DistributingPlant[] CreateNorvivioSingenDistributingPlantsForSh3(ref int bmkCount, ref int meteringPointCount, ref int maintenanceCount, ref int objectPropertyCount)
        {
            DistributingPlant station31 = new DistributingPlant();
            station31.Name = "Station 31";
            station31.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station31.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station31.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station31.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station31.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station31.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station31.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station31.PaintObjectReferences[0].Remark = "von SH 3";
            station31.PaintObjectReferences[1].Remark = "";
            station31.PaintObjectReferences[2].Remark = "";
            station31.PaintObjectReferences[3].Remark = "Maschine 31.1";
            station31.PaintObjectReferences[4].Remark = "Maschine 31.2";
            station31.PaintObjectReferences[5].Remark = "Maschine 31.3";
            station31.PaintObjectReferences[0].Ordinal = 0;
            station31.PaintObjectReferences[1].Ordinal = 1;
            station31.PaintObjectReferences[2].Ordinal = 2;
            station31.PaintObjectReferences[3].Ordinal = 3;
            station31.PaintObjectReferences[4].Ordinal = 4;
            station31.PaintObjectReferences[5].Ordinal = 5;
            // Station 31 takes the next numbers after switch house 3.
            SetPaintObjectData(station31, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);

            DistributingPlant station32 = new DistributingPlant();
            station32.Name = "Station 32";
            station32.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station32.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station32.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station32.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station32.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station32.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station32.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station32.PaintObjectReferences[0].Remark = "von SH 3";
            station32.PaintObjectReferences[1].Remark = "";
            station32.PaintObjectReferences[2].Remark = "";
            station32.PaintObjectReferences[3].Remark = "Maschine 32.1";
            station32.PaintObjectReferences[4].Remark = "Maschine 32.2";
            station32.PaintObjectReferences[5].Remark = "Maschine 32.3";
            station32.PaintObjectReferences[0].Ordinal = 0;
            station32.PaintObjectReferences[1].Ordinal = 1;
            station32.PaintObjectReferences[2].Ordinal = 2;
            station32.PaintObjectReferences[3].Ordinal = 3;
            station32.PaintObjectReferences[4].Ordinal = 4;
            station32.PaintObjectReferences[5].Ordinal = 5;
            // Station 32 continues after Station 31.
            SetPaintObjectData(station32, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);

            DistributingPlant station33 = new DistributingPlant();
            station33.Name = "Station 33";
            station33.PaintObjectReferences.AddRange(
                new PaintObjectReference[]
                {
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("1FF97A68-7035-4328-B809-52B7E4CD5FD1"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("981d395d-3df2-4158-ab64-6719f25871cd"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb"))),
                    new PaintObjectReference(symbolLibPaintObjects.Find(new Guid("8c9d16b3-d0a0-4991-9800-f5ec7b44a0fb")))
                }
            );
            station33.PaintObjectReferences[0].FieldNumber = "Feld 1";
            station33.PaintObjectReferences[1].FieldNumber = "Feld 2";
            station33.PaintObjectReferences[2].FieldNumber = "Feld 3";
            station33.PaintObjectReferences[3].FieldNumber = "Feld 4";
            station33.PaintObjectReferences[4].FieldNumber = "Feld 5";
            station33.PaintObjectReferences[5].FieldNumber = "Feld 6";
            station33.PaintObjectReferences[0].Remark = "von SH 3";
            station33.PaintObjectReferences[1].Remark = "";
            station33.PaintObjectReferences[2].Remark = "";
            station33.PaintObjectReferences[3].Remark = "Maschine 33.1";
            station33.PaintObjectReferences[4].Remark = "Maschine 33.2";
            station33.PaintObjectReferences[5].Remark = "Maschine 33.3";
            station33.PaintObjectReferences[0].Ordinal = 0;
            station33.PaintObjectReferences[1].Ordinal = 1;
            station33.PaintObjectReferences[2].Ordinal = 2;
            station33.PaintObjectReferences[3].Ordinal = 3;
            station33.PaintObjectReferences[4].Ordinal = 4;
            station33.PaintObjectReferences[5].Ordinal = 5;
            // Station 33 is processed last. It receives the highest metering point, maintenance
            // and Bmk numbers of the whole project.
            SetPaintObjectData(station33, ref bmkCount, ref meteringPointCount, ref maintenanceCount, ref objectPropertyCount);
            return new DistributingPlant[] { station31, station32, station33 };
        }

        #endregion ---  Norvivio Singen  ---
    }
}
