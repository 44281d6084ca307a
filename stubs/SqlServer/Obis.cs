// Stands in for the OBIS catalogue's stored procedures, which 004's install script creates (they answer
// once created), over the tables that its CreateTables script declares; and for the server-level
// statements of that install: database creation, database and procedure lookups, logins, users and role
// memberships; and the Service Broker probe of query notifications (no broker here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        /// <summary>Procedures that the program's own scripts create, served as code once created.</summary>
        static readonly Dictionary<string, Action<Call>> Scripted = new Dictionary<string, Action<Call>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The entity an obis_ procedure names, and its table (longest names first).</summary>
        static readonly string[][] ObisTables =
        {
            new[] { "EnergyMeterCulture", "EnergyMeterCultures" }, new[] { "EnergyMeter", "EnergyMeters" }, new[] { "ObsoleteCode", "ObsoleteCodes" },
            new[] { "Transformation", "Transformations" }, new[] { "Culture", "CodeCultures" }, new[] { "Code", "Codes" },
            new[] { "ChangeLog", "ChangeLog" }, new[] { "Version", "Version" },
        };

        /// <summary>Rows that go with the row they refer to (ON DELETE CASCADE): table, key, referring table, column.</summary>
        static readonly string[][] Cascades =
        {
            new[] { "Codes", "Code", "CodeCultures", "Code" }, new[] { "EnergyMeters", "ID", "EnergyMeterCultures", "EnergyMeterID" },
        };

        static readonly string[] TransformationCodes = { "SourceCode1", "SourceCode2", "SourceCode3", "SourceCode4", "SourceCode5", "TargetCode" };

        static void Obis()
        {
            foreach (var (format, number) in new[] { ("Short", 1), ("Medium", 2), ("Long", 3) })
                Scripted["obis_Get" + format + "CodeFormat"] = c =>
                    Answer(c, Where(c.Db, "Codes", c.Inputs).Where(r => Catalog.Equal(r.Get("Format"), number)), c.Db.Find("Codes"));
            // An empty code stands for all transformations, else those that read or write the code.
            Func<Call, IEnumerable<Row>> transformations = c => c.Db.Rows("Transformations")
                .Where(r => "".Equals(c["Code"]) || TransformationCodes.Any(col => Catalog.Equal(r.Get(col), c["Code"])));
            Scripted["obis_GetTransformations"] = c => Answer(c, transformations(c), c.Db.Find("Transformations"));
            Scripted["obis_DeleteCode"] = c =>
            {
                if (true.Equals(c["Deep"]))
                    Delete(c, "Transformations", transformations(c));
                ObisDelete(c, "Codes", c.Inputs.Where(p => p.Name != "Deep"));
            };
            Scripted["obis_ChangePeriodLengthByGroupAAndType"] = c =>
            {
                foreach (Row r in Where(c.Db, "Codes", c.Inputs.Where(p => p.Name != "PeriodLength")).ToList())
                    Write(c, c.Db.Table("Codes"), r, c.Inputs.Where(p => p.Name == "PeriodLength"));
            };
            Scripted["obis_GetLastChangeLog"] = c => Answer(c, c.Db.Rows("ChangeLog").OrderByDescending(r => r.Get("ID")).Take(1), c.Db.Find("ChangeLog"));
            Scripted["obis_GetVersion"] = c => c.Scalar(typeof(int), c.Db.Rows("Version").Select(r => Convert.ToInt32(r.Get("Version"))).DefaultIfEmpty().Max());
            Scripted["obis_CreateCodesFromXml"] = c => FromXml(c, "Codes", true, "Code");
            Scripted["obis_CreateCodeCulturesFromXml"] = c => FromXml(c, "CodeCultures", true, "Code", "Culture");
            Scripted["obis_CreateEnergyMetersFromXml"] = c => FromXml(c, "EnergyMeters", false, "Name");
            Scripted["obis_CreateEnergyMeterCulturesFromXml"] = c => FromXml(c, "EnergyMeterCultures", false, "EnergyMeterID", "Culture");
            Scripted["obis_CreatTransformationsFromXml"] = c => FromXml(c, "Transformations", false);
        }

        /// <summary>obis_Get/Insert/Update/Delete + entity [+ By...]: filter, insert with @NewID, update (an upsert by
        /// code and culture for codes and their cultures) and delete.</summary>
        static void ObisConvention(Call c, string name)
        {
            Match m = Regex.Match(name, @"^obis_(Get|Insert|Update|Delete)(\w+)$", IgnoreCase);
            string table = ObisTables.FirstOrDefault(e => m.Success && m.Groups[2].Value.StartsWith(e[0], StringComparison.OrdinalIgnoreCase))?[1]
                ?? throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            Table t = c.Db.Table(table);
            switch (m.Groups[1].Value.ToLowerInvariant())
            {
                case "get":
                    Answer(c, Where(c.Db, table, c.Inputs), t);
                    break;
                case "insert":
                    Write(c, t, null, c.Inputs);
                    if (c.Find("NewID") is Param id)
                        id.Value = t.Rows.Last().Get("ID");
                    break;
                case "delete":
                    ObisDelete(c, table, c.Inputs);
                    break;
                default:
                    string[] key = table == "Codes" ? new[] { "Code" } : table == "CodeCultures" ? new[] { "Code", "Culture" } : new[] { "ID" };
                    Row row = Where(c.Db, table, c.Inputs.Where(p => key.Contains(p.Name, StringComparer.OrdinalIgnoreCase))).FirstOrDefault();
                    if (row != null || key[0] != "ID")
                        Write(c, t, row, c.Inputs);
                    break;
            }
        }

        static void ObisDelete(Call c, string table, IEnumerable<Param> filter)
        {
            var rows = Where(c.Db, table, filter).ToList();
            foreach (string[] cascade in Cascades.Where(x => x[0] == table))
                Delete(c, cascade[2], c.Db.Rows(cascade[2]).Where(r => rows.Any(x => Catalog.Equal(x.Get(cascade[1]), r.Get(cascade[3])))));
            Delete(c, table, rows);
        }

        /// <summary>Loads an XML document's rows, one per element under the root, whose attributes name the columns, as
        /// system objects; rows whose key is stored already are kept. Codes and cultures replace all rows unless @append.</summary>
        static void FromXml(Call c, string table, bool replace, params string[] key)
        {
            Table t = c.Db.Table(table);
            if (replace && !true.Equals(c["append"]))
                Delete(c, table, t.Rows);
            foreach (XElement e in XDocument.Parse((string)c["xml"]).Root.Elements())
            {
                var values = e.Attributes().Select(a => new Param { Name = a.Name.LocalName, Type = typeof(string), Value = a.Value }).ToList();
                if (e.Attribute("Meter") != null)
                {
                    // A meter's culture names the meter by its name.
                    object meter = c.Db.Rows("EnergyMeters").FirstOrDefault(r => Catalog.Equal(r.Get("Name"), e.Attribute("Meter").Value))?.Get("ID");
                    if (meter == null)
                        continue;
                    values.Add(new Param { Name = "EnergyMeterID", Type = typeof(long), Value = meter });
                }
                values.Add(new Param { Name = "IsSystemObject", Type = typeof(bool), Value = true });
                values.RemoveAll(p => !t.Types.ContainsKey(p.Name));
                if (key.Length == 0 || !t.Rows.Any(r => key.All(k => Catalog.Equal(r.Get(k), values.Find(p => p.Name == k)?.Value))))
                    Write(c, t, null, values);
            }
        }

        /// <summary>The server-level statements of the OBIS install; false for any other text.</summary>
        static bool ServerStatement(Call c)
        {
            Match m;
            string text = c.Name;
            if ((m = Regex.Match(text, @"^SELECT database_id FROM sys\.databases WHERE name=@(\w+)$", IgnoreCase)).Success)
            {
                int id = c.Store.Id(c[m.Groups[1].Value] as string);
                var rs = new ResultSet().Column("database_id", typeof(int));
                if (id > 0)
                    rs.Rows.Add(new object[] { id });
                c.Results.Add(rs);
            }
            else if ((m = Regex.Match(text, @"^CREATE DATABASE \[(.+)\]$", IgnoreCase)).Success)
            {
                string name = m.Groups[1].Value.Replace("]]", "]");
                if (c.Store.Find(name) != null)
                    throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
                c.Store.Create(name);
            }
            else if (Regex.IsMatch(text, @"^ALTER DATABASE \[.+\] SET AUTO_CLOSE OFF$|^ALTER USER \[.+\] WITH DEFAULT_SCHEMA=\[dbo\]$", IgnoreCase))
            {
            }
            else if ((m = Regex.Match(text, @"^IF NOT EXISTS \(SELECT \* FROM sys\.(server|database)_principals WHERE name = N'((?:[^']|'')*)'\) CREATE (?:LOGIN|USER) \[.+\] "
                         + @"(?:WITH PASSWORD = N'((?:[^']|'')*)', CHECK_POLICY = OFF|FROM WINDOWS|FOR LOGIN \[.+\])$", IgnoreCase)).Success)
            {
                string name = m.Groups[2].Value.Replace("''", "'");
                Table t = c.Db.Table("sys_" + m.Groups[1].Value.ToLowerInvariant() + "_principals");
                // The login that runs the statement exists already.
                if (!t.Rows.Any(r => Catalog.Equal(r.Get("Name"), name)) && !(m.Groups[1].Value == "server" && Catalog.Equal(name, c.User)))
                    Write(c, t, null, new[] { new Param { Name = "Name", Type = typeof(string), Value = name },
                        new Param { Name = "Password", Type = typeof(string), Value = m.Groups[3].Success ? m.Groups[3].Value.Replace("''", "'") : null } });
            }
            else if ((m = Regex.Match(text, @"^EXEC sp_addrolemember N'(\w+)', N'((?:[^']|'')*)'$", IgnoreCase)).Success)
                Write(c, c.Db.Table("sys_role_members"), null, new[] { new Param { Name = "Role", Type = typeof(string), Value = m.Groups[1].Value },
                    new Param { Name = "Member", Type = typeof(string), Value = m.Groups[2].Value.Replace("''", "'") } });
            else if ((m = Regex.Match(text, @"^DECLARE @result tinyint; IF IS_MEMBER\(N'(\w+)'\) = NULL BEGIN .* SELECT @result AS Result$", IgnoreCase)).Success)
            {
                // A login made by CREATE LOGIN belongs to the roles it was added to; the server's own login administers every database.
                string role = m.Groups[1].Value;
                bool member = !c.Master.Rows("sys_server_principals").Any(r => Catalog.Equal(r.Get("Name"), c.User))
                    || c.Db.Rows("sys_role_members").Any(r => Catalog.Equal(r.Get("Role"), role) && Catalog.Equal(r.Get("Member"), c.User));
                c.Scalar(typeof(byte), (byte)(member ? 1 : 2));
            }
            else if ((m = Regex.Match(text, @"^DECLARE @sql nvarchar\(max\) = N'ALTER DATABASE ' \+ QUOTENAME\(@(\w+)\) \+ N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE ' \+ QUOTENAME\(@\1\); EXEC \(@sql\);?$", IgnoreCase)).Success)
            {
                // 006's SqlServices.KillDatabase: the named catalog loses all its tables.
                Catalog db = c.Store.Find(c[m.Groups[1].Value] as string);
                if (db == null || db == c.Master)
                    throw new SqlError(3701, "Cannot drop the database '" + c[m.Groups[1].Value] + "', because it does not exist or you do not have permission.");
                foreach (string table in db.Tables.Select(t => t.Name).ToList())
                    db.Drop(table);
            }
            else if (Regex.IsMatch(text, @"^select is_broker_enabled from sys\.databases where database_id=db_id\(\)$", IgnoreCase))
                c.Scalar(typeof(bool), false, "is_broker_enabled");
            else if ((m = Regex.Match(text, @"^IF EXISTS\(SELECT \* FROM sys\.objects WHERE type = 'P' AND OBJECT_ID = OBJECT_ID\('(?:dbo\.)?(\w+)'\)\) SELECT 1; ELSE SELECT 0$", IgnoreCase)).Success)
            {
                string name = m.Groups[1].Value;
                c.Scalar(typeof(int), c.Db.Rows("sys_procedures").Any(r => Catalog.Equal(r.Get("Name"), name)) ? 1 : 0);
            }
            else
                return false;
            return true;
        }
    }
}
