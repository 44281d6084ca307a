// Stands in for the stored procedures of the symbol library, localisation and registered servers that
// don't follow the naming convention: general rename/move/delete by object type, link-table joins,
// prefix search, the master-index scalars and the check for a metering-point number taken by another point.
using System;
using System.Linq;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        static void SymbolLibrary()
        {
            Special["symbollib_General_Rename"] = c => SetOfType(c, _ => "Name", typeof(string), c["NewName"]);
            Special["symbollib_General_Move"] = c =>
            {
                SetOfType(c, type => type == "Region" ? "CountryID" : type == "City" ? "RegionID" : "Parent", typeof(Guid), c["NewParent"]);
                string table = TypeTable(c, out _).Name;
                CarryDown(c, table, ById(c, table));
            };
            Special["project_General_Delete"] = c =>
            {
                Table t = TypeTable(c, out _);
                Delete(c, t.Name, t.Rows.Where(r => Catalog.Equal(r.Get("ID"), c["ID"])));
            };
            foreach (char field in "BCDEFGI")
                Special["symbollib_Symbols_GetForField" + field + "ByObisGroupA"] = c =>
                    Answer(c, Where(c.Db, "symbollib_Symbols", c.Inputs).Where(r => Equals(r.Get("Field" + field + "IsValid"), true)), c.Db.Find("symbollib_Symbols"));
            Special["symbollib_PaintObjects_GetUsage"] = c =>
                Answer(c, c.Db.Rows("project_PaintObjectReferences").Where(r => Catalog.Equal(r.Get("PaintObjectID"), c["ID"]))
                    .Select(r => Join(new Row(), "Name", r.Get("Name"))));
            Special["symbollib_ObjectData_PropertyMappings_GetByObjectDataTypeID"] = c =>
                Answer(c, from m in Where(c.Db, "symbollib_ObjectData_PropertyMappings", c.Inputs)
                          join p in c.Db.Rows("symbollib_ObjectData_Properties") on m.Get("ObjectDataPropertyID") equals p.Get("ID")
                          orderby m.Get("Ordinal")
                          select Join(p, "MappingID", m.Get("ID"), "Required", m.Get("Required"), "MappingIsSystemObject", m.Get("IsSystemObject"),
                              "FieldName", m.Get("FieldName"), "Ordinal", m.Get("Ordinal")),
                    c.Db.Find("symbollib_ObjectData_Properties"));
            foreach (string owner in new[] { "Country", "Region", "City" })
                Special["project_Localization_Holidays_GetBy" + owner] = c =>
                {
                    string links = HolidayLinks(TypeTables[owner]);
                    var ids = Where(c.Db, links, c.Inputs).Select(r => r.Get("HolidayID")).ToList();
                    Answer(c, c.Db.Rows("project_Localization_Holidays").Where(h => ids.Any(id => Catalog.Equal(id, h.Get("ID")))),
                        c.Db.Find("project_Localization_Holidays"));
                };
            Special["project_Localization_NetworkOperators_GetByStartLetters"] = c =>
                Answer(c, c.Db.Rows("project_Localization_NetworkOperators")
                    .Where(r => (r.Get("Name") as string ?? "").StartsWith((string)c["startLetters"] ?? "", StringComparison.OrdinalIgnoreCase)),
                    c.Db.Find("project_Localization_NetworkOperators"));
            Special["project_Addresses_Get"] = c => Addresses(c, Where(c.Db, "project_Addresses", c.Inputs));
            Special["project_Addresses_GetAll"] = c => Addresses(c, c.Db.Rows("project_Addresses"));
            Special["project_RegisteredServers_GetChanged"] = c =>
                Answer(c, c.Db.Rows("project_RegisteredServers").Where(r => Catalog.Compare(r.Get("Changed"), c["Changed"]) > 0),
                    c.Db.Find("project_RegisteredServers"));
            Special["project_RegisteredServers_GetNextMasterIndex"] = c =>
            {
                var indexes = c.Db.Rows("project_RegisteredServers").Select(r => r.Get("MasterIndex")).Where(i => i != null).Select(Convert.ToInt32).ToList();
                c.Scalar(typeof(int), indexes.Count == 0 ? (object)null : indexes.Max() + 1);
            };
            Special["project_RegisteredServers_ValidateMasterIndex"] = c =>
                c.Scalar(typeof(int), Where(c.Db, "project_RegisteredServers", c.Inputs).Count());
            Special["project_MeteringPoints_Exists"] = c => c.Params.First(p => p.Output).Value = c.Db.Rows("project_MeteringPoints")
                .Any(r => string.Equals(r.Get("Identification") as string, (string)c["Identification"], StringComparison.OrdinalIgnoreCase) && !Catalog.Equal(r.Get("ID"), c["MeteringPointID"]));
        }

        /// <summary>The table of the object type named in @objectType (folder kinds all live in the folder table).</summary>
        static Table TypeTable(Call c, out string type)
        {
            type = (string)c["objectType"] ?? "";
            if (type.StartsWith("Folder", StringComparison.OrdinalIgnoreCase))
                type = "Folder";
            if (!TypeTables.TryGetValue(type, out string table))
                throw new SqlError(50000, "Unknown object type '" + type + "'.");
            return c.Db.Table(table);
        }

        /// <summary>Sets one column of the object named by @ID and @objectType, as an UPDATE does (no row, no change).</summary>
        static void SetOfType(Call c, Func<string, string> column, Type type, object value)
        {
            Table t = TypeTable(c, out string objectType);
            Row row = ById(c, t.Name);
            if (row != null)
                Write(c, t, row, new[] { new Param { Name = column(objectType), Type = type, Value = value } });
        }

        /// <summary>Addresses with the names of their city, region and country.</summary>
        static void Addresses(Call c, System.Collections.Generic.IEnumerable<Row> addresses)
        {
            Answer(c, from a in addresses
                      join city in c.Db.Rows("project_Localization_Cities") on a.Get("CityID") equals city.Get("ID")
                      join region in c.Db.Rows("project_Localization_Regions") on city.Get("RegionID") equals region.Get("ID")
                      join country in c.Db.Rows("project_Localization_Countries") on region.Get("CountryID") equals country.Get("ID")
                      select Join(a, "CityName", city.Get("Name"), "Community", city.Get("Community"), "County", city.Get("County"),
                          "District", city.Get("District"), "DepartmentFederation", city.Get("DepartmentFederation"),
                          "GovernmentRegion", city.Get("GovernmentRegion"), "Zip", city.Get("Zip"),
                          "RegionID", region.Get("ID"), "RegionName", region.Get("Name"), "RegionShortName", region.Get("ShortName"),
                          "CountryID", country.Get("ID"), "CountryName", country.Get("Name"), "CountryShortName", country.Get("ShortName"),
                          "RegExMeteringPointID", country.Get("RegExMeteringPointID")),
                c.Db.Find("project_Addresses"));
        }
    }
}
