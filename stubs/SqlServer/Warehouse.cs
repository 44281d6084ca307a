// Stands in for the data warehouse of SQL Server's VE4 database: one table of measured data per
// metering point (made on first use, as the server makes it with the point), its datawarehouse_*
// procedures, and the bulk copy and MERGE that ReadProfileManager writes the rows with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        const string MeasureDataColumns = "[ID] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, [TimeStamp] datetime NOT NULL, [Value] decimal(19, 3) NOT NULL, "
            + "[Status] char(1) NOT NULL, [ObisGroupA] tinyint NOT NULL, [ObisGroupB] tinyint NOT NULL, [ObisGroupC] tinyint NOT NULL, "
            + "[ObisGroupD] tinyint NOT NULL, [ObisGroupE] tinyint NOT NULL, [ObisGroupF] tinyint NOT NULL, [StartTimeStamp] datetime NULL";

        const string Groups = "ABCDEF";

        static void Warehouse()
        {
            Special["datawarehouse_MeasureData_ReadData"] = c =>
            {
                Func<Row, object> key = r => true.Equals(c["sortByValue"]) ? r.Get("Value") : r.Get("TimeStamp");
                Measures(c, true.Equals(c["sortDescending"]) ? Measured(c).OrderByDescending(key) : Measured(c).OrderBy(key));
            };
            Special["datawarehouse_MeasureData_ReadDataByStatus"] = c => Measures(c, Measured(c).OrderBy(r => r.Get("TimeStamp")));
            Special["datawarehouse_MeasureData_GetDates"] = c => Dates(c);
            Special["datawarehouse_MeasureData_GetDatesByStatus"] = c => Dates(c);
            Special["datawarehouse_MeasureData_GetObisCodes"] = c => One(c, Measured(c).Select(r => string.Format("{0}-{1}:{2}.{3}.{4}*{5}",
                Groups.Select(g => r.Get("ObisGroup" + g)).ToArray())).Distinct().Select(code => new object[] { "obisCode", code }));
            foreach (var (name, aggregate) in new (string, Func<IEnumerable<decimal>, decimal>)[] { ("Sum", Enumerable.Sum), ("Avg", Enumerable.Average),
                         ("Min", Enumerable.Min), ("Max", Enumerable.Max) })
                Special["datawarehouse_MeasureData_Get" + name + "Value"] = c => One(c, new[] { new object[] { name + "Value", Aggregate(c, aggregate), "Status", Status(c) } });
            Special["datawarehouse_MeasureData_GetAggregateValues"] = c => One(c, new[] { new object[] { "RecordCount", Measured(c).Count(),
                "MinValue", Aggregate(c, Enumerable.Min), "MaxValue", Aggregate(c, Enumerable.Max), "AvgValue", Aggregate(c, Enumerable.Average),
                "SumValue", Aggregate(c, Enumerable.Sum) } });
            Special["datawarehouse_MeasureData_GetRecordCount"] = c => One(c, new[] { new object[] { "RecordCount", Measured(c).Count(), "Status", Status(c) } });
            Special["datawarehouse_MeasureData_GetTimeStampOfValue"] = c => One(c, Measured(c).Where(r => Catalog.Equal(r.Get("Value"), c["value"]))
                .OrderBy(r => r.Get("TimeStamp")).Take(1).Select(r => new[] { "TimeStamp", r.Get("TimeStamp") }));
            Special["datawarehouse_MeasureData_DeleteData"] = c => Delete(c, MeasureData(c, c["meteringPointID"]).Name, Measured(c));
            Special["datawarehouse_MeasureData_ChangeData"] = c =>
            {
                foreach (Row r in Measured(c).ToList())
                    Write(c, MeasureData(c, c["meteringPointID"]), r, new[] { new Param { Name = "Value", Type = typeof(decimal),
                        Value = Math.Round((decimal)r.Get("Value") * (decimal)c["factor"], 3) } });
            };
            Special["datawarehouse_DeleteDataByObisCode"] = c =>
            {
                foreach (Table t in c.Db.Tables.Where(t => t.Name.StartsWith("datawarehouse_MeasureData_")).ToList())
                    Delete(c, t.Name, Measured(c, t));
            };
            Special["datawarehouse_DeleteAllData"] = c =>
            {
                if (!Catalog.Equal(c["SecurityCode"], 123456789))
                    throw new SqlError(50000, "Wrong security code.");
                foreach (Table t in c.Db.Tables.Where(t => t.Name.StartsWith("datawarehouse_MeasureData_")).ToList())
                    Delete(c, t.Name, t.Rows);
            };
            Special["datawarehouse_TransferObisCode"] = c =>
            {
                Table t = MeasureData(c, c["guid"]);
                foreach (Row r in t.Rows.Where(r => Groups.All(g => Catalog.Equal(r.Get("ObisGroup" + g), c["old" + g]))).ToList())
                    Write(c, t, r, Groups.Select(g => new Param { Name = "ObisGroup" + g, Type = typeof(byte), Value = c["new" + g] }));
            };
        }

        /// <summary>The measured data of a metering point.</summary>
        static Table MeasureData(Call c, object meteringPoint)
        {
            string name = "datawarehouse_MeasureData_" + meteringPoint;
            return c.Db.Find(name) ?? CreateTable(c, name, MeasureDataColumns);
        }

        /// <summary>The measured rows that the call's parameters choose: OBIS code, time range (inclusive), status list ('V','E').</summary>
        static IEnumerable<Row> Measured(Call c, Table t = null)
        {
            var statuses = Regex.Matches((string)c["status"] ?? "", "'(.)'").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            return (t ?? MeasureData(c, c["meteringPointID"])).Rows.Where(r =>
                (c.Find("obisGroupA") == null || Groups.All(g => Catalog.Equal(r.Get("ObisGroup" + g), c["obisGroup" + g])))
                && (c.Find("firstDate") == null || Catalog.Compare(r.Get("TimeStamp"), c["firstDate"]) >= 0 && Catalog.Compare(r.Get("TimeStamp"), c["lastDate"]) <= 0)
                && (c.Find("status") == null || statuses.Contains((string)r.Get("Status"))));
        }

        static void Measures(Call c, IEnumerable<Row> rows)
        {
            Answer(c, rows, MeasureData(c, c["meteringPointID"]));
            c.Results.Last().Scale = 3;
        }

        static object Aggregate(Call c, Func<IEnumerable<decimal>, decimal> aggregate)
        {
            var values = Measured(c).Select(r => (decimal)r.Get("Value")).ToList();
            return values.Count == 0 ? (object)null : aggregate(values);
        }

        /// <summary>The highest status of the chosen rows (MAX(Status)).</summary>
        static object Status(Call c) => Measured(c).Select(r => (string)r.Get("Status")).OrderByDescending(s => s, StringComparer.Ordinal).FirstOrDefault();

        static void Dates(Call c)
        {
            var dates = Measured(c).Select(r => (DateTime)r.Get("TimeStamp")).ToList();
            One(c, new[] { new object[] { "MinDate", dates.Count == 0 ? (object)null : dates.Min(), "MaxDate", dates.Count == 0 ? (object)null : dates.Max() } });
        }

        /// <summary>datawarehouse_MeasureData_{metering point}_GetMetaData: the range of one OBIS code's values and dates.</summary>
        static void MetaData(Call c, string meteringPoint)
        {
            var rows = Measured(c, MeasureData(c, meteringPoint)).ToList();
            One(c, new[] { new object[] { "MinValue", rows.Count == 0 ? null : rows.Min(r => r.Get("Value")), "MaxValue", rows.Count == 0 ? null : rows.Max(r => r.Get("Value")),
                "RecordCount", (long)rows.Count, "FirstDate", rows.Count == 0 ? null : rows.Min(r => r.Get("TimeStamp")),
                "LastDate", rows.Count == 0 ? null : rows.Max(r => r.Get("TimeStamp")) } });
        }

        /// <summary>Rows of name/value pairs as one result set; a column's type is that of its first non-NULL value (decimal if none).</summary>
        static void One(Call c, IEnumerable<object[]> rows)
        {
            var list = rows.ToList();
            var rs = new ResultSet { Scale = 3 };
            if (list.Count > 0)
                for (int i = 0; i < list[0].Length; i += 2)
                    rs.Column((string)list[0][i], list.Select(r => r[i + 1]).FirstOrDefault(v => v != null)?.GetType() ?? typeof(decimal));
            foreach (object[] r in list)
                rs.Rows.Add(Enumerable.Range(0, r.Length / 2).Select(i => r[2 * i + 1]).ToArray());
            c.Results.Add(rs);
        }

        /// <summary>The statements of SqlBulkCopy and the MERGE of UpdateData; false for any other text.</summary>
        static bool BulkStatement(Call c)
        {
            Match m;
            if ((m = Regex.Match(c.Name, @"^select @@trancount; SET FMTONLY ON select \* from (?:\[?dbo\]?\.)?\[?([\w-]+)\]? SET FMTONLY OFF ?exec \S*sp_tablecollations\w* N'.*'$", IgnoreCase)).Success)
            {
                // The transaction count, the table's columns without rows, and the columns' collations.
                Table t = Target(c, m.Groups[1].Value);
                c.Scalar(typeof(int), c.Db.Undo == null ? 0 : 1);
                Answer(c, Enumerable.Empty<Row>(), t);
                c.Results.Last().Scale = 3;
                var collations = new ResultSet().Column("colid", typeof(int)).Column("name", typeof(string)).Column("tds_collation", typeof(byte[])).Column("collation_name", typeof(string));
                for (int i = 0; i < t.Columns.Count; i++)
                    collations.Rows.Add(new object[] { i + 1, t.Columns[i], null, null });
                c.Results.Add(collations);
            }
            else if ((m = Regex.Match(c.Name, @"^insert bulk (?:\[?dbo\]?\.)?\[?([\w-]+)\]? \(.*\)$", IgnoreCase)).Success)
                c.Bulk = Target(c, m.Groups[1].Value).Name;
            else if ((m = Regex.Match(c.Name, @"^SET NOCOUNT ON; ?MERGE \[([\w-]+)\] AS target USING \[([\w-]+)\] as source ON ?\(target\.(\w+) = source\.(\w+)\) "
                         + @"WHEN MATCHED THEN UPDATE SET (.+?) WHEN NOT MATCHED THEN INSERT ?\(([^)]*)\) VALUES ?\(([^)]*)\)$", IgnoreCase)).Success)
            {
                Table target = Target(c, m.Groups[1].Value), source = Target(c, m.Groups[2].Value);
                var set = Regex.Matches(m.Groups[5].Value, @"(\w+)\s*=\s*source\.(\w+)").Cast<Match>().Select(s => (s.Groups[1].Value, s.Groups[2].Value)).ToList();
                var insert = m.Groups[6].Value.Split(',').Select(col => col.Trim()).Zip(m.Groups[7].Value.Split(',').Select(v => v.Trim().Substring("source.".Length)), (col, from) => (col, from)).ToList();
                foreach (Row s in source.Rows.ToList())
                {
                    Row match = target.Rows.FirstOrDefault(r => Catalog.Equal(r.Get(m.Groups[3].Value), s.Get(m.Groups[4].Value)));
                    var values = (match != null ? set : insert).Select(p => new Param { Name = p.Item1, Type = source.Types[p.Item2], Value = s.Get(p.Item2) });
                    Write(c, target, match, values);
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>A table named in a statement; the measured data of a metering point is made on first use.</summary>
        static Table Target(Call c, string name)
        {
            Match m = Regex.Match(name, "^datawarehouse_MeasureData_([0-9a-fA-F-]{36})$");
            return m.Success ? MeasureData(c, m.Groups[1].Value) : c.Db.Find(name) ?? throw new SqlError(208, "Invalid object name '" + name + "'.");
        }

        /// <summary>The rows of a bulk load into the table that the session's insert bulk named.</summary>
        public static void BulkInsert(Call c, List<List<Param>> rows)
        {
            Table t = c.Db.Find(c.Name) ?? throw new SqlError(208, "Invalid object name '" + c.Name + "'.");
            foreach (List<Param> row in rows)
                Write(c, t, null, row);
            c.RowCount = rows.Count;
        }
    }
}
