// Stands in for SQL Server's parser for the few shapes of text statement the data layer sends: SELECT of
// one table or two joined ones with =/LIKE conditions (and a scalar sub-select), UPDATE ... SET ... WHERE,
// INSERT ... VALUES, CREATE/DROP/GRANT of the procedures the program creates at run time, and CREATE/DROP
// TABLE (columns, types, defaults and unique keys of a table declared so).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        const RegexOptions IgnoreCase = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        const string TableName = @"(?:\[?dbo\]?\.)?\[?([\w-]+)\]?";

        /// <summary>Runs a recognised statement; false if its shape is none of these.</summary>
        public static bool Statement(Call c)
        {
            Match m;
            string text = c.Name;
            if (ServerStatement(c) || BulkStatement(c) || EntityStatement(c))
            {
            }
            else if ((m = Regex.Match(text, @"^CREATE PROCEDURE (?:\[?dbo\]?\.)?\[?([^\]\s]+)\]?", IgnoreCase)).Success)
            {
                Table t = c.Db.Table("sys_procedures");
                Delete(c, t.Name, t.Rows.Where(r => Catalog.Equal(r.Get("Name"), m.Groups[1].Value)));
                Write(c, t, null, new[] { new Param { Name = "Name", Type = typeof(string), Value = m.Groups[1].Value },
                    new Param { Name = "Text", Type = typeof(string), Value = text } });
            }
            else if ((m = Regex.Match(text, @"^DROP PROCEDURE \[(.+)\]$", IgnoreCase)).Success)
            {
                string name = m.Groups[1].Value.Replace("]]", "]");
                var rows = c.Db.Rows("sys_procedures").Where(r => Catalog.Equal(r.Get("Name"), name)).ToList();
                if (rows.Count == 0)
                    throw new SqlError(3701, "Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.");
                Delete(c, "sys_procedures", rows);
            }
            else if (Regex.IsMatch(text, @"^GRANT EXECUTE ON ", IgnoreCase))
            {
            }
            else if ((m = Regex.Match(text, "^CREATE TABLE " + TableName + @" ?\((.+)\)(?: ON \[PRIMARY\])?$", IgnoreCase)).Success)
                CreateTable(c, m.Groups[1].Value, m.Groups[2].Value);
            else if ((m = Regex.Match(text, "^DROP TABLE " + TableName + "$", IgnoreCase)).Success)
            {
                if (c.Db.Find(m.Groups[1].Value) == null)
                    throw new SqlError(3701, "Cannot drop the table '" + m.Groups[1].Value + "', because it does not exist or you do not have permission.");
                c.Db.Drop(m.Groups[1].Value);
            }
            else if ((m = Regex.Match(text, @"^IF EXISTS\(SELECT type FROM sys\.tables WHERE name='([\w-]+)' AND type='U'\) BEGIN DROP TABLE \[[\w-]+\]; END$", IgnoreCase)).Success)
            {
                if (c.Db.Find(m.Groups[1].Value) != null)
                    c.Db.Drop(m.Groups[1].Value);
            }
            else if (Regex.IsMatch(text, @"^(?:IF OBJECT_ID\('dbo\.\w+', '[PU]'\) IS NOT NULL DROP (?:PROCEDURE|TABLE) \[dbo\]\.\[\w+\];? ?)+$", IgnoreCase))
                foreach (Match d in Regex.Matches(text, @"OBJECT_ID\('dbo\.(\w+)', '([PU])'\)"))
                {
                    if (d.Groups[2].Value == "P")
                        Delete(c, "sys_procedures", c.Db.Rows("sys_procedures").Where(r => Catalog.Equal(r.Get("Name"), d.Groups[1].Value)));
                    else if (c.Db.Find(d.Groups[1].Value) != null)
                        c.Db.Drop(d.Groups[1].Value);
                }
            else if (!Regex.Match(text, @"^(?:SELECT .+? FROM|UPDATE|INSERT INTO) " + TableName, IgnoreCase).Groups.Cast<Group>().Skip(1).Any(g => TextTables.Contains(g.Value)))
                return false;
            else if ((m = Regex.Match(text, "^SELECT (.+?) FROM " + TableName + @"(?: (\w+) INNER JOIN " + TableName + @" (\w+) ON \w+\.(\w+) = \w+\.(\w+))? WHERE (.+)$", IgnoreCase)).Success)
            {
                string table = m.Groups[2].Value;
                var aliases = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { { m.Groups[3].Value, 0 } };
                IEnumerable<Row[]> rows = c.Db.Rows(table).Select(r => new[] { r });
                if (m.Groups[4].Success)
                {
                    aliases[m.Groups[5].Value] = 1;
                    string right = m.Groups[4].Value, on = m.Groups[6].Value, to = m.Groups[7].Value;
                    rows = rows.SelectMany(r => c.Db.Rows(right).Where(o => Catalog.Equal(r[0].Get(on), o.Get(to))).Select(o => new[] { r[0], o })).ToList();
                }
                var found = rows.Where(r => Conditions(c, m.Groups[8].Value).All(cond => cond(r, aliases))).ToList();
                if (m.Groups[1].Value == "*")
                    Answer(c, found.Select(r => r.Length == 1 ? r[0] : Join(r[1], r[0].SelectMany(kv => new object[] { kv.Key, kv.Value }).ToArray())), c.Db.Find(table));
                else
                {
                    var rs = new ResultSet();
                    var columns = m.Groups[1].Value.Split(',').Select(col => col.Trim().Trim('[', ']')).ToList();
                    foreach (string col in columns)
                        rs.Column(col, c.Db.Find(table)?.Types.TryGetValue(col, out Type type) == true ? type : typeof(string));
                    foreach (Row[] r in found)
                        rs.Rows.Add(columns.Select(col => r[0].Get(col)).ToArray());
                    c.Results.Add(rs);
                }
            }
            else if ((m = Regex.Match(text, "^UPDATE " + TableName + @" SET (.+?) WHERE (.+)$", IgnoreCase)).Success)
            {
                Table t = c.Db.Table(m.Groups[1].Value);
                var values = Regex.Matches(m.Groups[2].Value, @"\[?(\w+)\]?\s*=\s*@(\w+)").Cast<Match>()
                    .Select(s => new Param { Name = s.Groups[1].Value, Type = c.Find(s.Groups[2].Value).Type, Value = c[s.Groups[2].Value] }).ToList();
                var aliases = new Dictionary<string, int>();
                foreach (Row r in t.Rows.Where(r => Conditions(c, m.Groups[3].Value).All(cond => cond(new[] { r }, aliases))).ToList())
                    Write(c, t, r, values);
            }
            else if ((m = Regex.Match(text, "^INSERT INTO " + TableName + @" \(([^)]*)\) VALUES \(([^)]*)\)$", IgnoreCase)).Success)
            {
                var values = m.Groups[3].Value.Split(',').Select(v => c.Find(v.Trim().TrimStart('@'))).ToList();
                Write(c, c.Db.Table(m.Groups[1].Value), null, m.Groups[2].Value.Split(',')
                    .Select((col, i) => new Param { Name = col.Trim(), Type = values[i].Type, Value = values[i].Value }));
            }
            else
                return false;
            return true;
        }

        /// <summary>A table with the columns, types and defaults its definition declares.</summary>
        static Table CreateTable(Call c, string name, string body)
        {
            if (c.Db.Find(name) != null)
                throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
            Table t = c.Db.Table(name);
            t.Defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            t.Unique = new List<string>();
            foreach (Match col in Regex.Matches(body, @"(?:^|,)\s*\[(\w+)\] \[?(\w+)\]?(?:\([^)]*\))?([^,]*)"))
            {
                string type = col.Groups[2].Value.ToLowerInvariant();
                t.Declare(col.Groups[1].Value, type == "tinyint" ? typeof(byte) : type == "smallint" ? typeof(short) : type == "int" ? typeof(int)
                    : type == "bigint" ? typeof(long) : type == "bit" ? typeof(bool) : type == "decimal" ? typeof(decimal) : type == "float" ? typeof(double)
                    : type.StartsWith("date") ? typeof(DateTime) : type == "uniqueidentifier" ? typeof(Guid) : type == "varbinary" ? typeof(byte[]) : typeof(string));
                if (Regex.IsMatch(col.Groups[3].Value, @"\b(?:PRIMARY KEY|UNIQUE)\b", IgnoreCase))
                    t.Unique.Add(col.Groups[1].Value);
                Match d = Regex.Match(col.Groups[3].Value, @"DEFAULT (?:N?'([^']*)'|(\S+))", IgnoreCase);
                if (d.Success)
                    t.Defaults[col.Groups[1].Value] = d.Groups[1].Success ? d.Groups[1].Value : d.Groups[2].Value.ToUpperInvariant();
            }
            return t;
        }

        /// <summary>The conditions joined by AND: [alias.]column = or LIKE a parameter, a literal or a one-value sub-select.</summary>
        static IEnumerable<Func<Row[], Dictionary<string, int>, bool>> Conditions(Call c, string where)
        {
            foreach (Match m in Regex.Matches(where, @"(?:(\w+)\.)?\[?(\w+)\]?\s*(=|like)\s*(@\w+|'[^']*'|\((SELECT .+)\))", IgnoreCase))
            {
                object value;
                if (m.Groups[5].Success)
                {
                    var inner = new Call(m.Groups[5].Value, c.Params) { Db = c.Db, IsText = true };
                    Statement(inner);
                    if (inner.Results[0].Rows.Count > 1)
                        throw new SqlError(512, "Subquery returned more than 1 value.");
                    value = inner.Results[0].Rows.FirstOrDefault()?[0];
                }
                else
                    value = m.Groups[4].Value.StartsWith("@") ? c[m.Groups[4].Value.Substring(1)] : m.Groups[4].Value.Trim('\'');
                string alias = m.Groups[1].Value, column = m.Groups[2].Value;
                bool like = m.Groups[3].Value.Equals("like", StringComparison.OrdinalIgnoreCase);
                yield return (r, aliases) =>
                {
                    object v = r[alias.Length > 0 && aliases.TryGetValue(alias, out int i) ? i : 0].Get(column);
                    return like ? Like(v, value) : Catalog.Equal(v, value);
                };
            }
        }
    }
}
