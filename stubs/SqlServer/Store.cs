// Stands in for SQL Server's storage: one catalog per database name, tables of schemaless rows (each
// column keeps the CLR type of its last write, unless CREATE TABLE declared it), an undo log per open
// transaction, and a file per catalog in the data folder so that the rows outlive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace StandIn.SqlServer
{
    [Serializable]
    public sealed class Row : Dictionary<string, object>
    {
        public Row() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        Row(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public object Get(string column) => TryGetValue(column, out object v) ? v : null;
    }

    [Serializable]
    public sealed class Table
    {
        public readonly string Name;
        public readonly List<string> Columns = new List<string>();
        public readonly Dictionary<string, Type> Types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        public readonly List<Row> Rows = new List<Row>();

        /// <summary>Declared by CREATE TABLE: values take the columns' types, and the defaults fill what an insert leaves out.</summary>
        [OptionalField] public Dictionary<string, string> Defaults;

        /// <summary>The columns declared PRIMARY KEY or UNIQUE by CREATE TABLE.</summary>
        [OptionalField] public List<string> Unique;

        public Table(string name)
        {
            Name = name;
        }

        public void Declare(string column, Type type)
        {
            if (!Types.ContainsKey(column))
                Columns.Add(column);
            Types[column] = type;
        }
    }

    /// <summary>The tables of one database; every change goes through here, so a transaction can undo it.</summary>
    public sealed class Catalog
    {
        public readonly string Name;
        readonly string file;
        Dictionary<string, Table> tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        bool dirty;

        /// <summary>The undo log of the calling session's transaction; null outside one.</summary>
        public List<Action> Undo;

        public Catalog(string name, string folder)
        {
            Name = name;
            file = Path.Combine(folder, name + ".db");
            if (File.Exists(file))
                using (var s = File.OpenRead(file))
                    tables = (Dictionary<string, Table>)new BinaryFormatter().Deserialize(s);
            else
            {
                // A new catalog gets its file even while it stays empty.
                dirty = true;
                Seed();
            }
        }

        public Table Find(string name) => tables.TryGetValue(name, out Table t) ? t : null;

        public Table Table(string name)
        {
            Table t = Find(name);
            if (t == null)
            {
                tables[name] = t = new Table(name);
                Undo?.Add(() => tables.Remove(name));
            }
            return t;
        }

        public void Drop(string name)
        {
            Table t = Find(name);
            tables.Remove(name);
            Changed(() => tables[name] = t);
        }

        public IEnumerable<Table> Tables => tables.Values;

        public IEnumerable<Row> Rows(string table) => Find(table)?.Rows ?? Enumerable.Empty<Row>();

        public Row Insert(Table t)
        {
            var row = new Row();
            t.Rows.Add(row);
            Changed(() => t.Rows.Remove(row));
            return row;
        }

        public void Delete(Table t, Row row)
        {
            int i = t.Rows.IndexOf(row);
            t.Rows.RemoveAt(i);
            Changed(() => t.Rows.Insert(i, row));
        }

        public void Set(Table t, Row row, string column, Type type, object value)
        {
            t.Declare(column, type);
            bool had = row.TryGetValue(column, out object old);
            row[column] = value is DateTime d ? TdsWriter.Round(d) : value;
            Changed(() => { if (had) row[column] = old; else row.Remove(column); });
        }

        public void Set(Table t, Row row, string column, object value) => Set(t, row, column, value.GetType(), value);

        void Changed(Action undo)
        {
            dirty = true;
            Undo?.Add(() =>
            {
                undo();
                dirty = true;
            });
        }

        /// <summary>Writes the catalog to its file (through a temporary file) if anything changed.</summary>
        public void Save()
        {
            if (!dirty)
                return;
            string tmp = file + ".tmp";
            using (var s = File.Create(tmp))
                new BinaryFormatter().Serialize(s, tables);
            if (File.Exists(file))
                File.Replace(tmp, file, null);
            else
                File.Move(tmp, file);
            dirty = false;
        }

        /// <summary>The rows that no code of the program writes.</summary>
        void Seed()
        {
            if (Name != "VE4")
                return;
            var version = Table("system_VersionInfo");
            Row v = Insert(version);
            Set(version, v, "Version", 2);
            Set(version, v, "Revision", 153);
            foreach (string table in Procedures.SecurityTables.Split('\n'))
                Procedures.Statement(new Call(table, null) { Db = this });
            var currencies = Table("symbollib_Currencies");
            foreach (var c in new[] { "EUR|Euro|Deutschland|€", "CHF|Schweizer Franken|Schweiz|Fr.", "USD|US-Dollar|USA|$" })
            {
                string[] f = c.Split('|');
                Row r = Insert(currencies);
                Set(currencies, r, "ID", Guid.NewGuid());
                Set(currencies, r, "ShortName", f[0]);
                Set(currencies, r, "Name", f[1]);
                Set(currencies, r, "Country", f[2]);
                Set(currencies, r, "Symbol", f[3]);
                Set(currencies, r, "Factor", 1.0);
                Set(currencies, r, "Created", DateTime.Now);
                Set(currencies, r, "Changed", DateTime.Now);
                Set(currencies, r, "ChangedBy", "System");
            }
        }

        /// <summary>Equality as a WHERE clause sees it: NULL matches NULL, text ignores case, numbers by value.</summary>
        public static bool Equal(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null;
            if (a is string || b is string)
                return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            if (IsNumber(a) && IsNumber(b))
                return System.Convert.ToDecimal(a) == System.Convert.ToDecimal(b);
            return a.Equals(b);
        }

        static bool IsNumber(object v) => v is byte || v is short || v is int || v is long || v is decimal || v is double || v is float || v is bool;

        public static int Compare(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (IsNumber(a) && IsNumber(b))
                return System.Convert.ToDecimal(a).CompareTo(System.Convert.ToDecimal(b));
            if (a is string || b is string)
                return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
            return ((IComparable)a).CompareTo(b);
        }
    }

    /// <summary>The catalogs a login may choose, kept in the data folder: written once a second when changed, and at the end.</summary>
    public sealed class Store : IDisposable
    {
        readonly System.Threading.Timer timer;
        readonly string folder;
        bool disposed;

        public static readonly string[] Names = { "master", "VE4", "OBIS", "LocalSqlServer" };
        readonly Dictionary<string, Catalog> catalogs = new Dictionary<string, Catalog>(StringComparer.OrdinalIgnoreCase);

        public Store(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            // The served catalogs, then those that CREATE DATABASE made.
            foreach (string name in Names.Concat(Directory.GetFiles(folder, "*.db").Select(Path.GetFileNameWithoutExtension)))
                if (Find(name) == null)
                    catalogs[name] = new Catalog(name, folder);
            timer = new System.Threading.Timer(_ => Flush(), null, 1000, 1000);
        }

        void Flush()
        {
            lock (this)
                if (!disposed)
                    foreach (Catalog c in catalogs.Values)
                        c.Save();
        }

        /// <summary>Writes what changed; a write the timer starts later finds the store closed.</summary>
        public void Dispose()
        {
            lock (this)
            {
                Flush();
                disposed = true;
            }
            timer.Dispose();
        }

        public Catalog Find(string name) => catalogs.TryGetValue(name ?? "", out Catalog c) ? c : null;

        /// <summary>The catalog's database_id; 0 if there is none.</summary>
        public int Id(string name) => catalogs.Keys.ToList().FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) + 1;

        /// <summary>CREATE DATABASE: a new, empty catalog in the data folder.</summary>
        public void Create(string name) => catalogs[name] = new Catalog(name, folder);

        /// <summary>Converts a stored value to the type a column is sent as.</summary>
        public static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v))
                return v;
            if (t == typeof(Guid))
                return v is byte[] b ? new Guid(b) : new Guid(v.ToString());
            if (t == typeof(bool) && v is string s)
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }
}
