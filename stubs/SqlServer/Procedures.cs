// Stands in for the program's stored procedures: the naming convention <table>_<verb> over the row
// store for the names listed in procs.txt, and the procedures that need their own logic as code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn.SqlServer
{
    /// <summary>One procedure call or text statement with its parameters, and what it answers.</summary>
    public sealed class Call
    {
        public readonly string Name;
        public readonly List<Param> Params;
        public Catalog Db;
        public string User;
        public Catalog Master;
        public Store Store;

        /// <summary>The table that an insert bulk statement names for the session's bulk load.</summary>
        public string Bulk;
        public bool IsText;
        public readonly List<ResultSet> Results = new List<ResultSet>();
        public int Status;
        public int RowCount = -1;

        public Call(string name, List<Param> parameters)
        {
            Name = name;
            Params = parameters;
        }

        public Param Find(string name) => Params?.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public object this[string name] => Find(name)?.Value;

        public IEnumerable<Param> Inputs => Params.Where(p => !p.Output);

        public void Scalar(Type type, object value, string name = "") => Results.Add(new ResultSet { Rows = { new[] { value } } }.Column(name, type));
    }

    static partial class Procedures
    {
        static readonly HashSet<string> Conventional = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Action<Call>> Special = new Dictionary<string, Action<Call>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Parameters whose name differs from the column they filter or write ("table.parameter" for one table only).</summary>
        static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ParentGuid", "Parent" }, { "FolderType", "ObjectType" }, { "LinkedItemGuid", "LinkedItem" }, { "SymbolIGuid", "SymbolI" },
            { "project_CustomFolders.Row", "TinyInt1" }, { "project_CustomFolders.Column", "TinyInt2" },
            { "project_CustomFolders.ProjectGuid", "ParentObjectGuid" }, { "project_CustomFolders.UserName", "ChangedBy" }, { "project_Folders.ParentFolderGuid", "ParentFolderID" },
            { "project_CostCenters.CostCenterID", "ParentID" }, { "project_EnergyBenefits.EnergyBenefitID", "ParentID" },
        };

        /// <summary>Parameters that choose what to answer rather than filter rows.</summary>
        static readonly HashSet<string> Options = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "LoadData", "LoadChilds" };

        /// <summary>Rows that other tables still point at: deleting them fails with error 547.</summary>
        static readonly string[][] References =
        {
            new[] { "symbollib_ObjectData_Defaults", "project_ObjectData", "ObjectDataDefaultID" },
            new[] { "project_CostCenters", "project_CostCenters_Of_MeteringPoint", "CostCenterID" },
            new[] { "project_EnergyBenefits", "project_EnergyBenefits_Of_MeteringPoint", "EnergyBenefitID" },
            new[] { "project_Contracts", "project_ContractAssignments", "ContractID" },
            new[] { "project_TariffModels", "project_Tariffs", "TariffModelID" },
            new[] { "project_TariffModels", "project_Contracts", "TariffModelID" },
            new[] { "project_LoadProfileModels", "project_LoadProfileModelAssignments", "LoadProfileModelID" },
            new[] { "project_Projects", "project_Locations", "ProjectID" },
            new[] { "project_Locations", "project_DistributionPlans", "LocationID" },
            new[] { "project_Localization_Countries", "project_Localization_Regions", "CountryID" },
            new[] { "symbollib_PaintObjects", "project_PaintObjectReferences", "PaintObjectID" },
        };

        /// <summary>The table behind each object type name that the general procedures receive.</summary>
        static readonly Dictionary<string, string> TypeTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Folder", "symbollib_Folders" }, { "Symbol", "symbollib_Symbols" }, { "PaintObject", "symbollib_PaintObjects" },
            { "DataType", "symbollib_ObjectData_Types" }, { "Default", "symbollib_ObjectData_Defaults" },
            { "Property", "symbollib_ObjectData_Properties" }, { "Template", "symbollib_Templates" },
            { "Country", "project_Localization_Countries" }, { "Region", "project_Localization_Regions" },
            { "City", "project_Localization_Cities" }, { "Holiday", "project_Localization_Holidays" },
            { "NetworkOperator", "project_Localization_NetworkOperators" }, { "EnergySupplier", "project_Localization_EnergySuppliers" },
            { "Tariff", "project_Localization_Tariffs" }, { "Address", "project_Addresses" }, { "Contact", "project_Contacts" },
        };

        static Procedures()
        {
            using (var r = new StreamReader(typeof(Procedures).Assembly.GetManifestResourceStream("procs.txt")))
                for (string line; (line = r.ReadLine()) != null;)
                    if (line.Trim().Length > 0 && !line.StartsWith("#"))
                        Conventional.Add(line.Trim());
            SymbolLibrary();
            AspNet();
            Projects();
            Obis();
            Warehouse();
        }

        public static void Run(Call c)
        {
            string name = c.Name.Trim();
            if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) || name.StartsWith("[dbo].", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(name.IndexOf('.') + 1);
            name = name.Trim('[', ']');
            if (Special.TryGetValue(name, out Action<Call> run))
                run(c);
            else if (c.Db.Find("sys_procedures")?.Rows.Find(r => Catalog.Equal(r.Get("Name"), name)) is Row created)
            {
                if (Scripted.TryGetValue(name, out run))
                    run(c);
                else if (name.StartsWith("obis_", StringComparison.OrdinalIgnoreCase))
                    ObisConvention(c, name);
                else
                    RunCreated(c, (string)created.Get("Text"));
            }
            else if (Regex.Match(name, "^datawarehouse_MeasureData_([0-9a-fA-F-]{36})_GetMetaData$", RegexOptions.IgnoreCase) is Match m && m.Success)
                MetaData(c, m.Groups[1].Value);
            else if (Conventional.Contains(name))
                Convention(c, name);
            else
                throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
        }

        static void Convention(Call c, string name)
        {
            int i = name.LastIndexOf('_');
            string table = name.Substring(0, i), verb = name.Substring(i + 1);
            if (verb == "Update")
                Upsert(c, table, c.Inputs);
            else if (verb == "Add" || verb == "Insert")
                Write(c, c.Db.Table(table), null, c.Inputs);
            else if (verb == "AddHoliday")
                Write(c, c.Db.Table(HolidayLinks(table)), null, c.Inputs.Concat(new[] { new Param { Name = "ID", Type = typeof(Guid), Value = Guid.NewGuid() } }));
            else if (verb == "RemoveHoliday")
                Delete(c, HolidayLinks(table), Where(c.Db, HolidayLinks(table), c.Inputs));
            else if (verb == "Move")
            {
                Write(c, c.Db.Table(table), ById(c, table), c.Inputs.Where(p => p.Name != "ID"));
                CarryDown(c, table, ById(c, table));
            }
            else if (verb.StartsWith("Update"))
            {
                // Update<Column>: the first parameter names the row (ID or <Entity>ID), the others are set.
                Row row = c.Db.Rows(table).FirstOrDefault(r => Catalog.Equal(r.Get("ID"), c.Params[0].Value));
                if (row != null)
                    Write(c, c.Db.Table(table), row, c.Inputs.Skip(1));
            }
            else if (verb == "Exists")
                c.Params.First(p => p.Output).Value = Where(c.Db, table, c.Inputs).Any();
            else if (verb.StartsWith("Delete"))
                Delete(c, table, Where(c.Db, table, c.Inputs));
            else if (verb == "GetRootFolders")
                Answer(c, Where(c.Db, table, c.Inputs).Where(r => new[] { "Parent", "ParentFolderGuid", "ParentFolderID" }.All(p => r.Get(p) == null)), c.Db.Find(table));
            else if (verb.StartsWith("Get") || verb.StartsWith("Find"))
                Answer(c, Filter(Derived(c.Db, table, c.Db.Rows(table)), table, c.Inputs), c.Db.Find(table));
            else
                throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
        }

        /// <summary>Rows whose columns equal every given parameter (NULL matches NULL).</summary>
        static IEnumerable<Row> Where(Catalog db, string table, IEnumerable<Param> filter) => Filter(db.Rows(table), table, filter);

        /// <summary>Options and a NULL @Condition filter nothing.</summary>
        static IEnumerable<Row> Filter(IEnumerable<Row> rows, string table, IEnumerable<Param> filter)
        {
            var used = filter.Where(p => !Options.Contains(p.Name) && !(p.Name == "Condition" && p.Value == null)).ToList();
            return rows.Where(r => used.All(p => Catalog.Equal(r.Get(Column(table, p.Name)), p.Value)));
        }

        /// <summary>The column a parameter names: a table's own alias, then a general one, then the name itself.</summary>
        static string Column(string table, string parameter) =>
            Aliases.TryGetValue(table + "." + parameter, out string col) || Aliases.TryGetValue(parameter, out col) ? col : parameter;

        static Row ById(Call c, string table) => c.Db.Rows(table).FirstOrDefault(r => Catalog.Equal(r.Get("ID"), c["ID"]));

        static string HolidayLinks(string table) => "project_Localization_HolidaysOf" + table.Substring("project_Localization_".Length);

        /// <summary>Insert or update by ID; keeps Created, sets Changed (server local time). Writes and deletes count as rows affected.</summary>
        static void Upsert(Call c, string table, IEnumerable<Param> values)
        {
            Row row = ById(c, table);
            Write(c, c.Db.Table(table), row, values);
        }

        static void Write(Call c, Table t, Row row, IEnumerable<Param> values)
        {
            DateTime now = DateTime.Now;
            bool created = row == null;
            values = values.ToList();
            foreach (Param p in values.Where(p => t.Unique?.Contains(Column(t.Name, p.Name), StringComparer.OrdinalIgnoreCase) == true))
                if (t.Rows.Any(r => r != row && Catalog.Equal(r.Get(Column(t.Name, p.Name)), p.Value)))
                    throw new SqlError(2627, "Violation of UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo." + t.Name + "'. The duplicate key value is (" + p.Value + ").");
            row = row ?? c.Db.Insert(t);
            foreach (Param p in values)
            {
                string column = Column(t.Name, p.Name);
                if (Declared.TryGetValue(t.Name + "." + column, out Type type) || t.Defaults != null && t.Types.TryGetValue(column, out type))
                    c.Db.Set(t, row, column, type, Store.Convert(p.Value, type));
                else
                    c.Db.Set(t, row, column, p.Type, p.Value);
            }
            if (created && t.Defaults != null)
                foreach (var d in t.Defaults.Where(d => !row.ContainsKey(d.Key)))
                    c.Db.Set(t, row, d.Key, t.Types[d.Key], d.Value == "GETDATE()" ? now : Store.Convert(d.Value, t.Types[d.Key]));
            // A table declared by CREATE TABLE gets only its own columns.
            bool stamped = t.Defaults == null;
            if (created && stamped)
                c.Db.Set(t, row, "Created", now);
            if (stamped)
                c.Db.Set(t, row, "Changed", now);
            Stamp(c, t, row, created);
            c.RowCount = Math.Max(0, c.RowCount) + 1;
        }

        static void Delete(Call c, string table, IEnumerable<Row> rows)
        {
            Table t = c.Db.Find(table);
            c.RowCount = Math.Max(c.RowCount, 0);
            foreach (Row row in rows.ToList())
            {
                c.RowCount++;
                foreach (string[] reference in References.Where(x => x[0] == t.Name))
                    if (c.Db.Rows(reference[1]).Any(r => Catalog.Equal(r.Get(reference[2]), row.Get("ID"))))
                        throw new SqlError(547, "The DELETE statement conflicted with the REFERENCE constraint \"FK_" + reference[1] + "_" + table
                            + "\". The conflict occurred in database \"" + c.Db.Name + "\", table \"dbo." + reference[1] + "\", column '" + reference[2] + "'.");
                c.Db.Delete(t, row);
            }
        }

        /// <summary>Answers rows with the columns of the given tables first, then any other columns the rows hold.</summary>
        static void Answer(Call c, IEnumerable<Row> rows, params Table[] schemas)
        {
            var rs = new ResultSet();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<Row> list = rows.ToList();
            foreach (Table t in schemas.Where(t => t != null))
                foreach (string col in t.Columns)
                    if (names.Add(col))
                        rs.Column(col, t.Types[col]);
            foreach (Row r in list)
                foreach (var kv in r)
                    if (names.Add(kv.Key))
                        rs.Column(kv.Key, kv.Value?.GetType() ?? typeof(string));
            foreach (Row r in list)
                rs.Rows.Add(rs.Names.Select(n => r.Get(n)).ToArray());
            for (int i = 0; i < rs.Names.Count; i++)
            {
                // A column whose answered rows all hold one type is sent as that type (dynamic columns of defaults).
                var types = rs.Rows.Where(r => r[i] != null).Select(r => r[i].GetType()).Distinct().ToList();
                if (types.Count == 1)
                    rs.Types[i] = types[0];
            }
            c.Results.Add(rs);
        }

        /// <summary>A row joined with columns of another, under new names (pairs of name, value).</summary>
        static Row Join(Row row, params object[] pairs)
        {
            var r = new Row();
            foreach (var kv in row)
                r[kv.Key] = kv.Value;
            for (int i = 0; i < pairs.Length; i += 2)
                r[(string)pairs[i]] = pairs[i + 1];
            return r;
        }
    }
}
