// Stands in for SQL Server as Entity Framework 6 reaches it for the Ve5 permission classes: the start-up
// probes (engine edition, database and model tables, migration history), the SELECTs of its sets (one
// table, or one joined to another for an Include) and its INSERTs, on the security tables of the VE5
// web application that live in the VE4 database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        /// <summary>The VE5 web application's security tables, which no code here creates.</summary>
        public const string SecurityTables =
            "CREATE TABLE [AspNetRoles] ([Id] nvarchar(450) NOT NULL PRIMARY KEY, [Name] nvarchar(256) NULL, [NormalizedName] nvarchar(256) NOT NULL)\n"
            + "CREATE TABLE [AspNetUsers] ([Id] nvarchar(450) NOT NULL PRIMARY KEY, [UserName] nvarchar(256) NULL, [NormalizedUserName] nvarchar(256) NOT NULL, "
            + "[Email] nvarchar(256) NULL, [NormalizedEmail] nvarchar(256) NULL, [SecurityStamp] nvarchar(max) NULL)\n"
            + "CREATE TABLE [AspNetUserRoles] ([UserId] nvarchar(450) NOT NULL, [RoleId] nvarchar(450) NOT NULL)\n"
            + "CREATE TABLE [AspNetUserClaims] ([Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY, [UserId] nvarchar(450) NOT NULL)\n"
            + "CREATE TABLE [AspNetUserProjects] ([UserId] nvarchar(450) NOT NULL, [ProjectId] uniqueidentifier NOT NULL)\n"
            + "CREATE TABLE [auth_global] ([ID] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, [RoleId] nvarchar(450) NOT NULL, [AccessLevel] int NOT NULL, [Permission] bigint NOT NULL)\n"
            + "CREATE TABLE [auth_project] ([ID] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, [RoleId] nvarchar(450) NOT NULL, [AccessLevel] int NOT NULL, "
            + "[Permission] bigint NOT NULL, [TargetType] char(1) NOT NULL, [TargetId] char(110) NOT NULL)";

        /// <summary>Entity Framework's statements; false for any other text.</summary>
        static bool EntityStatement(Call c)
        {
            Match m;
            string text = c.Name;
            if (Regex.IsMatch(text, @"^select cast\(serverproperty\('EngineEdition'\) as int\)$", IgnoreCase))
                c.Scalar(typeof(int), 3);
            else if ((m = Regex.Match(text, @"^IF db_id\(N'(.+)'\) IS NOT NULL SELECT 1 ELSE SELECT Count\(\*\) FROM sys\.databases WHERE \[name\]=N'.+'$", IgnoreCase)).Success)
                c.Scalar(typeof(int), c.Store.Find(m.Groups[1].Value) != null ? 1 : 0);
            else if ((m = Regex.Match(text, @"^SELECT Count\(\*\) FROM INFORMATION_SCHEMA\.TABLES AS t WHERE t\.TABLE_SCHEMA \+ '\.' \+ t\.TABLE_NAME IN \((.+)\) OR t\.TABLE_NAME = 'EdmMetadata'$", IgnoreCase)).Success)
                c.Scalar(typeof(int), Regex.Matches(m.Groups[1].Value, @"'dbo\.(\w+)'").Cast<Match>().Count(t => c.Db.Find(t.Groups[1].Value)?.Defaults != null)
                    + (c.Db.Find("EdmMetadata") != null ? 1 : 0));
            else if ((m = Regex.Match(text, @"^INSERT \[dbo\]\.\[(\w+)\]\(([^)]*)\) VALUES \(([^)]*)\)(?: SELECT \[(\w+)\] FROM \[dbo\]\.\[\w+\] WHERE @@ROWCOUNT > 0 AND \[\w+\] = scope_identity\(\))?$", IgnoreCase)).Success)
            {
                Table t = Existing(c, m.Groups[1].Value);
                // A value is a parameter or NULL.
                var values = m.Groups[3].Value.Split(',').Select(v => c.Find(v.Trim().TrimStart('@'))).ToList();
                Write(c, t, null, m.Groups[2].Value.Split(',').Select((col, i) => new Param { Name = col.Trim().Trim('[', ']'), Type = values[i]?.Type ?? typeof(string), Value = values[i]?.Value }));
                if (m.Groups[4].Success)
                    c.Scalar(t.Types[m.Groups[4].Value], t.Rows.Last().Get(m.Groups[4].Value), m.Groups[4].Value);
            }
            else if ((m = Regex.Match(text, @"^SELECT .* FROM \[dbo\]\.\[(\w+)\] AS \[Extent1\]", IgnoreCase)).Success && c.Db.Find(m.Groups[1].Value) == null)
                Existing(c, m.Groups[1].Value);
            else if ((m = Regex.Match(text, @"^(?:SELECT (.+) FROM \( )?SELECT (.+?) FROM \[dbo\]\.\[(\w+)\] AS \[Extent1\](?: LEFT OUTER JOIN \[dbo\]\.\[(\w+)\] AS \[Extent2\] ON \[Extent1\]\.\[(\w+)\] = \[Extent2\]\.\[(\w+)\])?"
                         + @"(?: \) AS \[Project1\] ORDER BY (.+))?$", IgnoreCase)).Success)
                EntitySelect(c, m);
            else
                return false;
            return true;
        }

        static Table Existing(Call c, string name) => c.Db.Find(name) ?? throw new SqlError(208, "Invalid object name 'dbo." + name + "'.");

        /// <summary>A SELECT of Entity Framework: columns, constants and null tests of one table or of two joined
        /// (LEFT OUTER JOIN), projected again and ordered when wrapped in [Project1].</summary>
        static void EntitySelect(Call c, Match m)
        {
            Table left = Existing(c, m.Groups[3].Value), right = m.Groups[4].Success ? Existing(c, m.Groups[4].Value) : null;
            var rows = left.Rows.SelectMany(l => right == null ? new[] { new[] { l, null } }
                : right.Rows.Where(r => Catalog.Equal(l.Get(m.Groups[5].Value), r.Get(m.Groups[6].Value))).Select(r => new[] { l, r }).DefaultIfEmpty(new[] { l, null }));
            var columns = new List<(string Alias, Type Type, Func<Row[], object> Value)>();
            foreach (Match item in Regex.Matches(m.Groups[2].Value, @"(?:\[Extent(\d)\]\.\[(\w+)\]|(\d+)|CASE WHEN \(\[Extent(\d)\]\.\[(\w+)\] IS NULL\) THEN CAST\(NULL AS int\) ELSE (\d+) END) AS \[(\w+)\]"))
            {
                if (item.Groups[1].Success)
                {
                    int side = int.Parse(item.Groups[1].Value) - 1;
                    string column = item.Groups[2].Value;
                    columns.Add((item.Groups[7].Value, (side == 0 ? left : right).Types[column], r => r[side]?.Get(column)));
                }
                else if (item.Groups[3].Success)
                    columns.Add((item.Groups[7].Value, typeof(int), r => int.Parse(item.Groups[3].Value)));
                else
                    columns.Add((item.Groups[7].Value, typeof(int), r => r[int.Parse(item.Groups[4].Value) - 1]?.Get(item.Groups[5].Value) == null ? null : (object)int.Parse(item.Groups[6].Value)));
            }
            var inner = rows.Select(r => columns.ToDictionary(col => col.Alias, col => col.Value(r), StringComparer.OrdinalIgnoreCase)).ToList();
            var rs = new ResultSet();
            var outer = m.Groups[1].Success ? Regex.Matches(m.Groups[1].Value, @"\[Project1\]\.\[(\w+)\] AS \[(\w+)\]").Cast<Match>().Select(o => o.Groups[1].Value).ToList()
                : columns.Select(col => col.Alias).ToList();
            foreach (string alias in outer)
                rs.Column(alias, columns.First(col => col.Alias == alias).Type);
            IEnumerable<Dictionary<string, object>> ordered = inner;
            if (m.Groups[7].Success)
                foreach (Match order in Regex.Matches(m.Groups[7].Value, @"\[Project1\]\.\[(\w+)\] (ASC|DESC)").Cast<Match>().Reverse())
                    ordered = order.Groups[2].Value == "ASC" ? ordered.OrderBy(r => r[order.Groups[1].Value], Comparer<object>.Create(Catalog.Compare))
                        : ordered.OrderByDescending(r => r[order.Groups[1].Value], Comparer<object>.Create(Catalog.Compare));
            foreach (var r in ordered)
                rs.Rows.Add(outer.Select(alias => r[alias]).ToArray());
            c.Results.Add(rs);
        }
    }
}
