// Stands in for the stored procedures of the project data that don't follow the naming convention: the
// project tree's derived columns, the general procedures by object type, ordinal shifts, licence
// assignments, joins with cost centers and energy benefits, scalars, the log, and the procedures that
// the program creates at run time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        /// <summary>The project tree: a table, its parent column and the parent's table (first match = main child).</summary>
        static readonly string[][] Parents =
        {
            new[] { "project_Locations", "ProjectID", "project_Projects" },
            new[] { "project_DistributionPlans", "LocationID", "project_Locations" },
            new[] { "project_DistributingPlants", "DistributionPlanID", "project_DistributionPlans" },
            new[] { "project_PaintObjectReferences", "DistributingPlantID", "project_DistributingPlants" },
            new[] { "project_SymbolReferences", "PaintObjectReferenceID", "project_PaintObjectReferences" },
            new[] { "system_MeteringPoints_Of_DistributingPlants", "DistributingPlantID", "project_DistributingPlants" },
            new[] { "system_MeteringPoints_Of_DistributionPlans", "DistributionPlanID", "project_DistributionPlans" },
        };

        /// <summary>Tables whose rows are answered with the IDs and names of the objects above them.</summary>
        static readonly HashSet<string> TreeTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "project_Locations", "project_DistributionPlans", "project_DistributingPlants", "project_PaintObjectReferences",
            "project_SymbolReferences", "project_MeteringPoints", "system_MeteringPoints_Of_DistributingPlants",
            "system_MeteringPoints_Of_DistributionPlans",
        };

        /// <summary>Columns read back that not every writer sends (NULL until written), by type.</summary>
        static readonly Dictionary<string, (Type, string[])[]> Nullable = new Dictionary<string, (Type, string[])[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "project_CostCenters", new[] { (typeof(string), new[] { "ReadRule", "EditRule", "DeleteRule" }) } },
            { "project_EnergyBenefits", new[] { (typeof(string), new[] { "ReadRule", "EditRule", "DeleteRule" }) } },
            { "project_FolderItems", new[] { (typeof(byte[]), new[] { "PreviewImage" }) } },
            { "project_Messaging_Messages", new[] { (typeof(DateTime), new[] { "FirstDateUtc", "LastDateUtc", "AcknowledgedDateUtc" }),
                (typeof(string), new[] { "AcknowledgedBy" }), (typeof(Guid), new[] { "LocationID", "DistributionPlanID" }) } },
            { "project_Messaging_Actions", new[] { (typeof(DateTime), new[] { "StartDateUtc", "TargetDateUtc" }),
                (typeof(string), new[] { "Description", "AssignedTo", "PerformanceReview", "ChancesAndRisks" }),
                (typeof(Guid), new[] { "LocationID", "DistributionPlanID", "AuditID", "TargetID", "ChanceID", "RiskID" }) } },
        };

        /// <summary>Columns whose type differs from what some writer sends.</summary>
        static readonly Dictionary<string, Type> Declared = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "project_PaintObjectReferences.Ordinal", typeof(short) }, { "project_ObisOfUserMediumRules.Ordinal", typeof(int) },
            { "project_AreaMarks.V1", typeof(decimal) }, { "project_AreaMarks.V2", typeof(decimal) }, { "project_FolderItems.Size", typeof(long) },
        };

        /// <summary>The tables that the text statements of the data layer read and write.</summary>
        static readonly HashSet<string> TextTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "project_Documents", "project_FolderItems", "project_Folders", "project_ObisOfUserMediumRules", "project_ObisCodes_Of_MeteringPoint",
            "project_PaintObjectReferences",
        };

        /// <summary>The rows that project_Log_LimitLog and system_LoginAttempts_Limit keep, the newest.</summary>
        const int LogLimit = 1000, LoginAttemptsLimit = 100;

        static void Projects()
        {
            foreach (var type in new[] { "Project", "Location", "DistributionPlan", "DistributingPlant", "PaintObjectReference", "SymbolReference",
                         "MeteringPoint", "CostCenter", "EnergyBenefit", "Document", "CustomFolder", "Maintenance", "Potential", "UserMedium",
                         "Contract", "TariffModel", "LoadProfile", "LoadProfileModel", "Link", "Info", "Timetable" })
                if (!TypeTables.ContainsKey(type))
                    TypeTables[type] = "project_" + type + "s";

            Special["project_General_GetInfo"] = c => Answer(c, Derived(c.Db, TypeTable(c, out _).Name, Rows(c, "ID")));
            Special["project_General_GetInfos"] = c => Answer(c, Derived(c.Db, TypeTable(c, out _).Name, TypeTable(c, out _).Rows));
            Special["project_General_GetChildInfos"] = c =>
            {
                string child = TypeTables.TryGetValue((string)c["childObjectType"], out string t) ? t : throw new SqlError(50000, "Unknown object type.");
                string[] link = Parents.First(p => p[0] == child);
                string parentType = TypeTables.First(kv => kv.Value == link[2]).Key;
                Answer(c, c.Db.Rows(child).Where(r => Catalog.Equal(r.Get(link[1]), c["parentID"]))
                    .Select(r => Join(r, "ParentObjectType", parentType, "ParentFolderID", r.Get("ParentFolderID"))), c.Db.Find(child));
            };
            Special["project_General_Exists"] = c => c.Params.First(p => p.Output).Value = Rows(c, "ID").Any();
            Special["project_General_Rename"] = c => SetOfType(c, _ => "Name", typeof(string), c["Name"]);
            Special["project_General_SetChanged"] = c =>
            {
                Table t = TypeTable(c, out _);
                foreach (Row r in Rows(c, "ID").ToList())
                    c.Db.Set(t, r, "Changed", c["Changed"]);
            };
            Special["project_General_NameIsValid"] = c =>
            {
                // The type named is that of the siblings whose names are compared, the ID that of their parent.
                string[] link = Parents.First(p => p[0] == TypeTables[(string)c["parentObjectType"]]);
                c.Params.First(p => p.Output).Value = !c.Db.Rows(link[0]).Any(r => Catalog.Equal(r.Get(link[1]), c["parentID"])
                    && !Catalog.Equal(r.Get("ID"), c["ID"]) && Catalog.Equal(r.Get("Name"), c["name"]));
            };
            Special["project_General_GetItemsOfUser"] = c => Answer(c,
                from type in new[] { "Project", "Location", "DistributingPlant", "CostCenter", "EnergyBenefit" }
                from r in c.Db.Rows(TypeTables[type])
                let owner = r.Get("Owner") ?? r.Get("UserName")
                where Catalog.Equal(owner, c["userName"])
                select Join(new Row(), "ID", r.Get("ID"), "ObjectType", type, "Name", r.Get("Name"), "Owner", owner,
                    "ReadRule", r.Get("ReadRule") ?? "", "EditRule", r.Get("EditRule") ?? ""));
            Special["project_CheckOwnershipOfUser"] = c =>
            {
                foreach (var (output, type) in new[] { ("projectCount", "Project"), ("locationCount", "Location"), ("plantCount", "DistributingPlant"),
                             ("balanceCount", "DistributionPlan"), ("costCenterCount", "CostCenter"), ("energyBenefitCount", "EnergyBenefit") })
                    c.Find(output).Value = (long)c.Db.Rows(TypeTables[type]).Count(r => Catalog.Equal(r.Get("Owner") ?? r.Get("UserName"), c["userName"]));
            };
            Special["project_GetSecuredObjects"] = c => Answer(c,
                from l in c.Db.Rows("project_Locations").Where(r => Catalog.Equal(r.Get("ProjectID"), c["ProjectID"]))
                from d in c.Db.Rows("project_DistributionPlans").Where(r => Catalog.Equal(r.Get("LocationID"), l.Get("ID"))).DefaultIfEmpty()
                select Join(new Row(), "L.ID", l.Get("ID"), "D.ID", d?.Get("ID")));

            foreach (string table in new[] { "Locations", "DistributionPlans", "DistributingPlants", "PaintObjectReferences" })
                Special["project_" + table + "_GetAllEx"] = c => Answer(c, c.Db.Rows("project_" + table), c.Db.Find("project_" + table));
            Special["project_DistributingPlants_GetChanged"] = c =>
                Answer(c, c.Db.Rows("project_DistributingPlants").Where(r => Catalog.Compare(r.Get("Changed"), c["Changed"]) > 0), c.Db.Find("project_DistributingPlants"));
            Special["project_DistributingPlants_GetComponents"] = c =>
                Answer(c, c.Db.Rows("project_PaintObjectReferences").Where(r => Catalog.Equal(r.Get("DistributingPlantID"), c["DistributingPlantID"])));
            Special["project_DistributionPlans_GetUserMedium"] = c => UserMedium(c, Rows(c, "ID").Select(r => r.Get("UserMediumID")));
            Special["project_MeteringPoints_GetUserMedium"] = c =>
            {
                string table = Equals(c["SystemMeteringPoint"], true) ? "system_MeteringPoints_Of_DistributionPlans" : "project_MeteringPoints";
                var plans = Derived(c.Db, table, c.Db.Rows(table).Where(r => Catalog.Equal(r.Get("ID"), c["ID"])))
                    .Concat(Derived(c.Db, "system_MeteringPoints_Of_DistributingPlants", c.Db.Rows("system_MeteringPoints_Of_DistributingPlants").Where(r => Catalog.Equal(r.Get("ID"), c["ID"]))))
                    .Select(r => r.Get("DistributionPlanID"));
                UserMedium(c, c.Db.Rows("project_DistributionPlans").Where(p => plans.Any(id => Catalog.Equal(id, p.Get("ID")))).Select(p => p.Get("UserMediumID")));
            };
            Special["project_DistributionPlans_GetByUserMediumID"] = c => Answer(c, Derived(c.Db, "project_DistributionPlans",
                Where(c.Db, "project_DistributionPlans", c.Inputs)).Select(r => Join(r, "DistributionPlanID", r.Get("ID"), "DistributingPlantID", Guid.Empty,
                "PaintObjectReferenceID", Guid.Empty)));
            Special["project_DistributionPlans_GetAssociatedMeteringPointIds"] = c => Answer(c,
                Derived(c.Db, "project_MeteringPoints", c.Db.Rows("project_MeteringPoints")).Where(r => Catalog.Equal(r.Get("DistributionPlanID"), c["distributionplanid"]))
                    .Select(r => Join(new Row(), "ID", r.Get("ID"))));

            Special["project_MeteringPoints_FindByName"] = c => Like(c, "project_MeteringPoints");
            Special["system_MeteringPoints_Of_DistributingPlants_FindByName"] = c => Like(c, "system_MeteringPoints_Of_DistributingPlants");
            Special["system_MeteringPoints_Of_DistributionPlans_FindByName"] = c => Like(c, "system_MeteringPoints_Of_DistributionPlans");
            // The structure of the metering points (the IDs and names of the objects above them) is answered from the tree
            // when they are read, and a move carries it down to the points' own columns: nothing is left to recompute.
            Special["system_MeteringPoints_UpdateStructureProperties"] = c => { };
            Special["project_MeteringPoints_Exists"] = c => c.Params.First(p => p.Output).Value = c.Db.Rows("project_MeteringPoints")
                .Any(r => Catalog.Equal(r.Get("Identification"), c["Identification"]) && !Catalog.Equal(r.Get("ID"), c["MeteringPointID"]));
            Special["project_MeteringPoints_GetCount"] = c => c.Scalar(typeof(int), c.Db.Rows("project_MeteringPoints")
                .Count(r => Catalog.Equal(r.Get("DataSourceType") ?? "", c["DataSourceType"] ?? "")));
            Special["project_MeteringPoints_GetIdentifications"] = c => Answer(c, c.Db.Rows("project_MeteringPoints")
                .Select(r => Join(new Row(), "Identification", r.Get("Identification"))).Take(Convert.ToInt32(c["Max"])));
            Special["project_MeteringPoints_GetUsingDefault"] = c =>
            {
                var symbols = c.Db.Rows("project_ObjectData").Where(r => Catalog.Equal(r.Get("ObjectDataDefaultID"), c["DefaultID"])).Select(r => r.Get("SymbolReferenceID"));
                var pors = c.Db.Rows("project_SymbolReferences").Where(r => symbols.Any(s => Catalog.Equal(s, r.Get("ID")))).Select(r => r.Get("PaintObjectReferenceID"));
                var points = c.Db.Rows("project_PaintObjectReferences").Where(r => pors.Any(p => Catalog.Equal(p, r.Get("ID")))).Select(r => r.Get("MeteringPointID"));
                Answer(c, Derived(c.Db, "project_MeteringPoints", c.Db.Rows("project_MeteringPoints").Where(r => points.Any(p => Catalog.Equal(p, r.Get("ID"))))),
                    c.Db.Find("project_MeteringPoints"));
            };

            Special["project_PaintObjectReferences_GetOrdinal"] = c =>
                c.Scalar(typeof(short), Rows(c, "project_PaintObjectReferences", "ID", "PaintObjectReferenceID").Select(r => r.Get("Ordinal")).FirstOrDefault());
            Special["project_PaintObjectReferences_ChangeOrdinals"] = c =>
            {
                Table t = c.Db.Table("project_PaintObjectReferences");
                foreach (Row r in t.Rows.Where(r => Catalog.Equal(r.Get("DistributingPlantID"), c["DistributingPlantID"])
                             && Catalog.Compare(r.Get("Ordinal"), c["MinimalOrdinal"]) >= 0 && Catalog.Compare(r.Get("Ordinal"), c["MaximalOrdinal"]) <= 0).ToList())
                    Write(c, t, r, new[] { new Param { Name = "Ordinal", Type = typeof(short), Value = (short)(Convert.ToInt32(r.Get("Ordinal")) + Convert.ToInt32(c["Offset"])) } });
            };
            Special["project_PaintObjectReferences_GetAvailableLinks"] = c =>
            {
                var plants = c.Db.Rows("project_DistributingPlants").Where(p => Catalog.Equal(p.Get("DistributionPlanID"), c["DistributionPlanID"])).Select(p => p.Get("ID")).ToList();
                bool linked = Equals(c["GetLinkedItems"], true);
                Answer(c, c.Db.Rows("project_PaintObjectReferences").Where(r => plants.Any(p => Catalog.Equal(p, r.Get("DistributingPlantID")))
                    && Catalog.Equal(r.Get("ConnectorType"), c["Type"])
                    && (linked ? Catalog.Equal(r.Get("LinkedItem"), c["LinkedPaintObjectReferenceID"]) : r.Get("LinkedItem") == null)), c.Db.Find("project_PaintObjectReferences"));
            };
            Special["project_OnlineDataSources_GetAll"] = c => OnlineDataSources(c, c.Db.Rows("project_OnlineDataSources"));
            Special["project_OnlineDataSources_GetBySymbolReferenceID"] = c => OnlineDataSources(c, Where(c.Db, "project_OnlineDataSources", c.Inputs));
            Special["project_OnlineDataSources_GetByDistributingPlantID"] = c =>
                OnlineDataSources(c, c.Db.Rows("project_OnlineDataSources"), r => Catalog.Equal(r.Get("DistributingPlantID"), c["DistributingPlantID"])
                    && Catalog.Compare(r.Get("POR.Ordinal"), c["MinOrdinal"]) >= 0 && Catalog.Compare(r.Get("POR.Ordinal"), c["MaxOrdinal"]) <= 0);
            Special["project_OnlineDataSources_UpdatePartial"] = c =>
                Write(c, c.Db.Table("project_OnlineDataSources"), Rows(c, "project_OnlineDataSources", "ID", "OnlineDataSourceID").First(), c.Inputs.Skip(1));
            Special["project_OnlineDataSources_ChangeServer"] = c =>
                Write(c, c.Db.Table("project_OnlineDataSources"), Rows(c, "project_OnlineDataSources", "ID", "ID").First(), c.Inputs.Skip(1));

            foreach (string kind in new[] { "CostCenter", "EnergyBenefit" })
            {
                string table = "project_" + kind + "s", links = table + "_Of_MeteringPoint";
                Special[links + "_Get"] = c => Assigned(c, kind, Where(c.Db, links, c.Inputs));
                Special[links + "_GetByMeteringPointID"] = c => Assigned(c, kind, Where(c.Db, links, c.Inputs));
                Special[table + "_GetUsage"] = c => Answer(c,
                    from a in c.Db.Rows(links).Where(r => Catalog.Equal(r.Get(kind + "ID"), c["ID"]))
                    let system = Equals(a.Get("SystemMeteringPoint"), true)
                    from p in system ? Derived(c.Db, "system_MeteringPoints_Of_DistributingPlants", c.Db.Rows("system_MeteringPoints_Of_DistributingPlants"))
                            .Concat(Derived(c.Db, "system_MeteringPoints_Of_DistributionPlans", c.Db.Rows("system_MeteringPoints_Of_DistributionPlans")))
                        : Derived(c.Db, "project_MeteringPoints", c.Db.Rows("project_MeteringPoints"))
                    where Catalog.Equal(p.Get("ID"), a.Get("MeteringPointID"))
                    let owner = c.Db.Rows(table).First(r => Catalog.Equal(r.Get("ID"), a.Get(kind + "ID")))
                    let por = c.Db.Rows("project_PaintObjectReferences").FirstOrDefault(r => Catalog.Equal(r.Get("MeteringPointID"), p.Get("ID")))
                    select Join(new Row(), "DistributingPlantID", p.Get("DistributingPlantID") ?? Guid.Empty, "DistributingPlantName", p.Get("DistributingPlantName"),
                        "DistributionPlanID", p.Get("DistributionPlanID"), "DistributionPlanName", p.Get("DistributionPlanName"), kind + "AssignmentID", a.Get("ID"),
                        "LocationID", p.Get("LocationID"), "LocationName", p.Get("LocationName"), "MeteringPointID", p.Get("ID"),
                        "MeteringPointIdentification", p.Get("Identification"), "MeteringPointName", p.Get("Name"), "IsSystemObject", system,
                        "ObisGroupA", p.Get("ObisGroupA"), "PaintObjectReferenceID", por?.Get("ID"), "PaintObjectReferenceName", por?.Get("Name"),
                        "ProjectName", p.Get("ProjectName"), "Quantity", a.Get("Quantity"), kind + "ID", owner.Get("ID"), kind + "Name", owner.Get("Name"),
                        kind + "Number", owner.Get("Number"), "MeteringPointNumber", p.Get("Number")));
            }

            Special["project_Documents_GetByProjectIDAndContentType"] = c => Documents(c);
            Special["project_Documents_GetByFolder"] = c => Documents(c);
            Special["project_Documents_GetOutdatedThumbnails"] = c => Answer(c,
                from d in c.Db.Rows("project_Documents")
                where d.Get("PreviewImageProcessed") == null || Catalog.Compare(d.Get("PreviewImageProcessed"), d.Get("Changed")) < 0
                let project = c.Db.Rows("project_Projects").FirstOrDefault(p => Catalog.Equal(p.Get("ID"), d.Get("ProjectID")))
                where project != null && (d.Get("ContentType") as string ?? "").StartsWith("custompage", StringComparison.OrdinalIgnoreCase)
                select Join(new Row(), "ID", d.Get("ID"), "Culture", project.Get("Culture") ?? ""));
            Special["project_WorkingDays_DeleteByObjectTypeAndObjectID"] = c =>
                Delete(c, "project_WorkingDays", c.Db.Rows("project_WorkingDays").Where(r => Catalog.Equal(r.Get(c["ObjectType"] + "ID"), c["ObjectID"])));

            Special["project_XmlData_GetChanged"] = c => c.Scalar(typeof(DateTime), Rows(c, "project_XmlData", "ID", "ID").Select(r => r.Get("Changed")).FirstOrDefault());
            Special["project_StoredReportTasks_GetChanged"] = c =>
                c.Scalar(typeof(DateTime), Rows(c, "project_StoredReportTasks", "ID", "ID").Select(r => r.Get("Changed")).FirstOrDefault());
            Special["project_XmlData_GetChangedByObjectType"] = c =>
                c.Scalar(typeof(DateTime), Where(c.Db, "project_XmlData", c.Inputs).Select(r => r.Get("Changed")).OrderByDescending(d => d).FirstOrDefault());
            Special["project_XmlData_GetByObjectNameFilter"] = c => Answer(c, c.Db.Rows("project_XmlData")
                .Where(r => Like(r.Get("ObjectType"), c["querystring"])).Select(r => Join(new Row(), "ObjectType", r.Get("ObjectType"))));
            Special["project_XmlData_UpdateByObjectType"] = c =>
            {
                Table t = c.Db.Table("project_XmlData");
                Row row = Where(c.Db, t.Name, c.Inputs.Where(p => p.Name == "ObjectType")).FirstOrDefault();
                Write(c, t, row, row == null ? c.Inputs.Concat(new[] { new Param { Name = "ID", Type = typeof(Guid), Value = Guid.NewGuid() } }) : c.Inputs);
            };
            Special["project_XmlData_ChangeObjectType"] = c =>
            {
                Table t = c.Db.Table("project_XmlData");
                foreach (Row r in t.Rows.Where(r => Catalog.Equal(r.Get("ObjectType"), c["OldObjectType"])).ToList())
                    Write(c, t, r, new[] { new Param { Name = "ObjectType", Type = typeof(string), Value = c["NewObjectType"] },
                        new Param { Name = "Name", Type = typeof(string), Value = c["NewName"] } });
            };
            Special["project_XmlData_DeleteByObjectTypeAndChanged"] = c => Delete(c, "project_XmlData", c.Db.Rows("project_XmlData")
                .Where(r => Catalog.Equal(r.Get("ObjectType"), c["ObjectType"]) && Catalog.Compare(r.Get("Changed"), c["MinDate"]) < 0));

            Special["project_ObisCodes_Of_MeteringPoint_GetByMeteringPointIDAndObisGroups"] = c =>
            {
                // The code is stored as text, with or without leading zeros.
                var groups = "ABCDEF".Select(g => Convert.ToInt32(c["group" + g])).ToArray();
                Answer(c, c.Db.Rows("project_ObisCodes_Of_MeteringPoint").Where(r => Catalog.Equal(r.Get("MeteringPointID"), c["MeteringPointID"])
                    && Regex.Matches((string)r.Get("ObisCode") ?? "", @"\d+").Cast<Match>().Select(m => int.Parse(m.Value)).SequenceEqual(groups)),
                    c.Db.Find("project_ObisCodes_Of_MeteringPoint"));
            };
            Special["project_ObisCodes_Of_MeteringPoint_GetExportObisCodes"] = c => Answer(c, ObisCodesOfProject(c)
                .Where(r => Equals(r.Get("CsvExport"), true) || Equals(r.Get("MsconsExport"), true)), c.Db.Find("project_ObisCodes_Of_MeteringPoint"));
            Special["project_GetUsedObisCodes"] = c => Answer(c, ObisCodesOfProject(c).Select(r => r.Get("ObisCode")).Distinct()
                .Select(code => Join(new Row(), "ObisCode", code)));
            foreach (var (kind, column) in new[] { ("Real", "MeteringPointID"), ("Medium", "PlanMeteringPointID"), ("Plant", "PlantMeteringPointID") })
                Special["project_GetAllObisCodesOf" + kind + "MeteringPoints"] = c =>
                    Answer(c, c.Db.Rows("project_ObisCodes_Of_MeteringPoint").Where(r => r.Get(column) != null), c.Db.Find("project_ObisCodes_Of_MeteringPoint"));
            Special["project_MarketLocations_IdentificationIsUnique"] = c =>
            {
                var plans = Derived(c.Db, "project_DistributionPlans", c.Db.Rows("project_DistributionPlans"))
                    .Where(p => Catalog.Equal(p.Get("ProjectID"), c["ProjectID"])).Select(p => p.Get("ID")).ToList();
                c.Status = c.Db.Rows("project_MarketLocations").Any(r => plans.Any(p => Catalog.Equal(p, r.Get("DistributionPlanID")))
                    && Catalog.Equal(r.Get("Identification"), c["Identification"]) && !Catalog.Equal(r.Get("ID"), c["ID"])) ? 0 : 1;
            };

            Special["project_Log_ReadData"] = c => Log(c, int.MaxValue, _ => true);
            Special["project_Log_ReadDataPart"] = c => Log(c, Convert.ToInt32(c["rowCount"]), _ => true);
            Special["project_Log_ReadDataByTraceEventType"] = c =>
                Log(c, Convert.ToInt32(c["rowCount"]), r => Catalog.Equal(r.Get("TraceEventType"), c["traceEventType"]));
            Special["project_Log_ReadDataEx"] = c => Log(c, int.MaxValue, r => (Convert.ToInt32(r.Get("TraceEventType")) & Convert.ToInt32(c["traceEventTypes"])) != 0
                && Catalog.Compare(r.Get("Priority"), c["minPriority"]) >= 0 && Catalog.Compare(r.Get("Priority"), c["maxPriority"]) <= 0
                && Catalog.Compare(r.Get("TimeStamp"), c["firstDateUtc"]) >= 0 && Catalog.Compare(r.Get("TimeStamp"), c["lastDateUtc"]) <= 0);
            Special["project_Log_DeleteAll"] = c => Delete(c, "project_Log", c.Db.Rows("project_Log"));
            Special["project_Log_DeleteByTimeStamp"] = c =>
                Delete(c, "project_Log", c.Db.Rows("project_Log").Where(r => Catalog.Compare(r.Get("TimeStamp"), c["minimalDate"]) < 0));
            Special["project_Log_LimitLog"] = c => c.Scalar(typeof(long), (long)Limit(c, "project_Log", LogLimit));
            // The event's ID is always sent as 0; the table numbers its rows.
            Special["project_EventStorage_Insert"] = c => Write(c, c.Db.Table("project_EventStorage"), null, c.Inputs.Where(p => p.Name != "ID"));
            Special["project_EventStorage_DeleteByTimeStamp"] = c =>
                Delete(c, "project_EventStorage", c.Db.Rows("project_EventStorage").Where(r => Catalog.Compare(r.Get("TimeStamp"), c["minimalDate"]) < 0));
            Special["system_LoginAttempts_Limit"] = c => Limit(c, "system_LoginAttempts", LoginAttemptsLimit);

            Special["system_GetLicenceAssignments"] = c =>
            {
                var rs = new ResultSet().Column("ObjectType", typeof(string)).Column("ID", typeof(Guid)).Column("Name", typeof(string))
                    .Column("AssignedLicences", typeof(int)).Column("ParentID", typeof(Guid)).Column("UsedLicences", typeof(int)).Column("ObisGroupA", typeof(byte));
                var points = Derived(c.Db, "project_MeteringPoints", c.Db.Rows("project_MeteringPoints")).ToList();
                foreach (var (type, table, parent) in new[] { ("Project", "project_Projects", ""), ("Location", "project_Locations", "ProjectID"),
                             ("DistributionPlan", "project_DistributionPlans", "LocationID") })
                    foreach (Row r in c.Db.Rows(table))
                        rs.Rows.Add(new[] { type, r.Get("ID"), r.Get("Name") ?? "", Convert.ToInt32(r.Get("AssignedLicences") ?? 0), r.Get(parent),
                            points.Count(p => Catalog.Equal(p.Get("DistributionPlanID"), r.Get("ID"))), Convert.ToByte(r.Get("ObisGroupA") ?? 0) });
                c.Results.Add(rs);
            };
            Special["system_SaveLicenceAssignments"] = c =>
            {
                foreach (XElement licence in XDocument.Parse((string)c["Data"]).Root.Elements("licence"))
                {
                    string type = (string)licence.Element("objectType");
                    Table t = c.Db.Table(TypeTables[type]);
                    Row row = t.Rows.FirstOrDefault(r => Catalog.Equal(r.Get("ID"), new Guid((string)licence.Element("id"))));
                    if (row != null)
                        c.Db.Set(t, row, "AssignedLicences", (int)licence.Element("assignedLicences"));
                }
            };
        }

        /// <summary>After a write: identities, numbers and UTC dates that the real tables fill themselves.</summary>
        static void Stamp(Call c, Table t, Row row, bool created)
        {
            if (created && row.Get("ID") == null && (t.Defaults == null || t.Types.ContainsKey("ID")))
                c.Db.Set(t, row, "ID", t.Rows.Select(r => r.Get("ID")).OfType<long>().DefaultIfEmpty().Max() + 1);
            if (created && t.Name == "project_Projects")
            {
                c.Db.Set(t, row, "Index", (long)t.Rows.Count);
                c.Db.Set(t, row, "AssignedKpiLicences", 0);
            }
            if (t.Name.StartsWith("project_Messaging_"))
            {
                if (created)
                {
                    c.Db.Set(t, row, "Number", (long)t.Rows.Count);
                    c.Db.Set(t, row, "CreatedDateUtc", DateTime.UtcNow);
                    c.Db.Set(t, row, "CreatedBy", typeof(string), row.Get("CreatedOrChangedBy"));
                }
                c.Db.Set(t, row, "ChangedDateUtc", DateTime.UtcNow);
                c.Db.Set(t, row, "ChangedBy", typeof(string), row.Get("CreatedOrChangedBy"));
            }
            if (created && Nullable.TryGetValue(t.Name, out var columns))
                foreach (var (type, names) in columns)
                    foreach (string column in names.Where(col => !row.ContainsKey(col)))
                        c.Db.Set(t, row, column, type, null);
        }

        /// <summary>The rows of the called type's table whose column equals the parameter.</summary>
        static IEnumerable<Row> Rows(Call c, string parameter) => TypeTable(c, out _).Rows.Where(r => Catalog.Equal(r.Get("ID"), c[parameter]));

        static IEnumerable<Row> Rows(Call c, string table, string column, string parameter) =>
            c.Db.Rows(table).Where(r => Catalog.Equal(r.Get(column), c[parameter]));

        /// <summary>Rows of the project tree with the IDs and names of every object above them.</summary>
        static IEnumerable<Row> Derived(Catalog db, string table, IEnumerable<Row> rows)
        {
            if (!TreeTables.Contains(table))
                return rows;
            return rows.Select(row =>
            {
                var r = Join(row);
                for (string t = table; Parents.FirstOrDefault(p => p[0] == t) is string[] link;)
                {
                    Row parent = db.Rows(link[2]).FirstOrDefault(p => Catalog.Equal(p.Get("ID"), r.Get(link[1])));
                    if (parent == null)
                        break;
                    string next = Parents.FirstOrDefault(p => p[0] == link[2])?[1];
                    if (next != null && r.Get(next) == null)
                        r[next] = parent.Get(next);
                    t = link[2];
                }
                foreach (string type in new[] { "Project", "Location", "DistributionPlan", "DistributingPlant", "ReadSector" })
                    if (r.Get(type + "ID") != null)
                        r[type + "Name"] = db.Rows(TypeTables.TryGetValue(type, out string tt) ? tt : "project_ReadSectors")
                            .FirstOrDefault(p => Catalog.Equal(p.Get("ID"), r.Get(type + "ID")))?.Get("Name");
                if (r.Get("RegisteredServerID") != null)
                    r["RegisteredServerName"] = db.Rows("project_RegisteredServers").FirstOrDefault(p => Catalog.Equal(p.Get("ID"), r.Get("RegisteredServerID")))?.Get("DisplayName");
                return r;
            });
        }

        /// <summary>After a move: the rows below the moved one that store the IDs of the objects above it get the new ones.</summary>
        static void CarryDown(Call c, string table, Row moved)
        {
            string id = Parents.FirstOrDefault(p => p[2] == table)?[1];
            if (id == null || moved == null)
                return;
            Row above = Derived(c.Db, table, new[] { moved }).Single();
            var columns = Parents.Select(p => p[1]).Distinct().Where(col => col != id && above.Get(col) is Guid g && g != Guid.Empty).ToList();
            foreach (Table t in c.Db.Tables.Where(t => t.Types.ContainsKey(id)).ToList())
                foreach (Row r in t.Rows.Where(r => Catalog.Equal(r.Get(id), moved.Get("ID"))))
                    foreach (string col in columns.Where(r.ContainsKey))
                        c.Db.Set(t, r, col, above.Get(col));
        }

        static void Like(Call c, string table) => Answer(c, Derived(c.Db, table, c.Db.Rows(table))
            .Where(r => Catalog.Equal(r.Get("ProjectID"), c["ProjectID"]) && Like(r.Get("Name"), c["NamePattern"])), c.Db.Find(table));

        /// <summary>SQL's LIKE with % and _, ignoring case.</summary>
        static bool Like(object value, object pattern) => value != null && pattern != null && Regex.IsMatch(value.ToString(),
            "^" + Regex.Escape(pattern.ToString()).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static void UserMedium(Call c, IEnumerable<object> ids) =>
            Answer(c, c.Db.Rows("project_UserMediums").Where(m => ids.Any(id => Catalog.Equal(id, m.Get("ID")))), c.Db.Find("project_UserMediums"));

        /// <summary>Online data sources with their symbol's position, their paint object's ordinal and plant, and the server's registration.</summary>
        static void OnlineDataSources(Call c, IEnumerable<Row> rows, Func<Row, bool> where = null) => Answer(c,
            (from o in rows
             let sr = c.Db.Rows("project_SymbolReferences").FirstOrDefault(r => Catalog.Equal(r.Get("ID"), o.Get("SymbolReferenceID")))
             let por = c.Db.Rows("project_PaintObjectReferences").FirstOrDefault(r => Catalog.Equal(r.Get("ID"), sr?.Get("PaintObjectReferenceID")))
             let server = c.Db.Rows("project_RegisteredServers").FirstOrDefault(r => Catalog.Equal(r.Get("ID"), o.Get("RegisteredServerID")))
             select Join(o, "POR.Ordinal", por?.Get("Ordinal") == null ? null : (object)Convert.ToInt16(por.Get("Ordinal")),
                 "SR.Position", sr?.Get("SymbolPosition"), "RegistrationID", server?.Get("RegistrationID"), "DistributingPlantID", por?.Get("DistributingPlantID")))
            .Where(where ?? (_ => true)), c.Db.Find("project_OnlineDataSources"));

        /// <summary>Assignments of cost centers or energy benefits with the assigned object's columns.</summary>
        static void Assigned(Call c, string kind, IEnumerable<Row> links) => Answer(c,
            from a in links
            join o in c.Db.Rows("project_" + kind + "s") on a.Get(kind + "ID") equals o.Get("ID")
            select Join(a, "Name", o.Get("Name"), "Description", o.Get("Description"), "Number", o.Get("Number"), "Export", o.Get("Export"),
                "Owner", o.Get("Owner"), "ParentID", o.Get("ParentID"), "ProjectID", o.Get("ProjectID"), "Rule", o.Get("Rule")),
            c.Db.Find("project_" + kind + "s_Of_MeteringPoint"));

        static void Documents(Call c) => Answer(c, Filter(c.Db.Rows("project_Documents"), "project_Documents", c.Inputs.Where(p => p.Name != "ContentTypeQuery"))
            .Where(r => Like(r.Get("ContentType"), c["ContentTypeQuery"])), c.Db.Find("project_Documents"));

        /// <summary>The OBIS codes of the project's metering points.</summary>
        static IEnumerable<Row> ObisCodesOfProject(Call c)
        {
            var points = Derived(c.Db, "project_MeteringPoints", c.Db.Rows("project_MeteringPoints"))
                .Where(p => Catalog.Equal(p.Get("ProjectID"), c["ProjectID"])).Select(p => p.Get("ID")).ToList();
            return c.Db.Rows("project_ObisCodes_Of_MeteringPoint").Where(r => points.Any(p => Catalog.Equal(p, r.Get("MeteringPointID"))));
        }

        /// <summary>The newest log entries first, as a DataTable of the inserted columns.</summary>
        static void Log(Call c, int count, Func<Row, bool> where) =>
            Answer(c, c.Db.Rows("project_Log").Where(where).OrderByDescending(r => r.Get("ID")).Take(count), c.Db.Find("project_Log"));

        /// <summary>Deletes all but the newest rows (by their number) of a table; answers the count deleted.</summary>
        static int Limit(Call c, string table, int keep)
        {
            Delete(c, table, c.Db.Rows(table).OrderByDescending(r => r.Get("ID")).Skip(keep));
            return c.RowCount;
        }

        /// <summary>A procedure created by CREATE PROCEDURE: answers the rows of the measured-data tables its text reads.</summary>
        static void RunCreated(Call c, string text)
        {
            var tables = Regex.Matches(text, @"datawarehouse_MeasureData_[0-9A-Fa-f-]{36}").Cast<Match>().Select(m => m.Value).Distinct();
            var rs = new ResultSet().Column("TimeStamp", typeof(DateTime)).Column("Value", typeof(decimal)).Column("Status", typeof(string));
            foreach (Row r in tables.SelectMany(c.Db.Rows))
                rs.Rows.Add(new[] { r.Get("TimeStamp"), r.Get("Value"), r.Get("Status") });
            c.Results.Add(rs);
        }
    }
}
