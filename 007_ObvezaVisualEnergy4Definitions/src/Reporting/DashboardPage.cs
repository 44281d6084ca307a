/*
 * Represents a dashboard page whose content is a zip archive kept in the inherited Data bytes,
 * with a page.json entry inside it that mirrors the page's id, name and description. ZipFile wraps
 * Data on first use and caches the archive. JsonPageData reads and rewrites page.json through that
 * archive, and writing it back reassigns ZipFile so Data stays in step. The Guid, Name and
 * Description overrides push each change into page.json, while CreateFromZip uses private
 * pass-through properties to take values out of page.json without writing them back. Static
 * helpers convert to and from ProjectFolderItems, carrying the read rule in the item's Text.
 */
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    public class DashboardPage : StoredDocument
    {
        public const string ContentType_ZIPPAGE = "custompage/zippage";

        /// <summary>
        /// The base constructor runs first and assigns Guid, Name, Description and ContentType
        /// through the overrides below. With no zip yet, JsonPageData returns an empty string, so
        /// those setters leave page.json alone, and ContentType becomes ContentType_ZIPPAGE.
        /// </summary>
        public DashboardPage() : base()
        {
            this.MeteringPointGuid = Guid.Empty;
            this.LocationGuid = Guid.Empty;
            this.DistributionPlanGuid = Guid.Empty;
            this.DistributingPlantGuid = Guid.Empty;
            this.TargetObjectType = ObjectType.Project;
            this.WorkSpace = WorkSpaces.None;
            this.ReadRule = "";
            this.EditRule = "";
            this.Key = "";
            this.PaintObjectReferenceGuid = Guid.Empty;
            this.SymbolReferenceGuid = Guid.Empty;
        }

        /// <summary>
        /// Guid, Name and Description are set before ZipFile, so they land only in the base fields
        /// and the zip's page.json is left as it was. FileName starts out equal to the name.
        /// </summary>
        public DashboardPage(Guid id, Guid projectGuid, string name, string description, IZipFile zip, string owner, string userName) : this()
        {
            this.Guid = id;
            this.Name = name;
            this.Description = description;
            this.FileName = name;
            this.ZipFile = zip;
            this.ProjectGuid = projectGuid;
            this.Owner = owner;
            this.ChangedBy = userName;
        }

        /// <summary>
        /// Builds a page from an uploaded zip with a fresh id, a non-public read rule and an edit
        /// rule for the owner. It then takes name, guid and an optional description from page.json
        /// through the _Base properties, so page.json is not rewritten. The guid from page.json
        /// replaces the fresh id; with no page.json the name stays empty and the fresh id is kept.
        /// </summary>
        public static DashboardPage CreateFromZip(Guid projectGuid, IZipFile zipfile, string owner, string userName)
        {
            var t = new DashboardPage(Guid.NewGuid(), projectGuid, "", "", zipfile, owner, userName);
            t.ReadRule = "{\"IsPublic\":false}";
            t.EditRule = SecurityManager.BuildRule(new string[] { owner });
            var json = t.JsonPageData;
            if (!String.IsNullOrEmpty(json))
            {
                var obj = (object)JsonConvert.DeserializeObject(json);
                t._BaseName = ((JObject)obj).Property("name").Value.ToString();
                t._BaseGuid = new Guid(((JObject)obj).Property("guid").Value.ToString());
                if (((JObject)obj).Property("description") != null) {
                    t._BaseDescription = ((JObject)obj).Property("description").Value.ToString();
                }
                
            }

            return t;
        }

        /// <summary>
        /// A null Data becomes an empty array so the zip wrapper always gets bytes. The object
        /// initializer runs after the constructor, so its values win, and the read rule is taken
        /// from the item's Text.
        /// </summary>
        public static DashboardPage CreateFromProjectFolderItem(ProjectFolderItems item, string username)
        {
            if (item.Data == null)
            {
                item.Data = new System.Collections.Generic.List<byte>().ToArray();
            }
            BuiltInZipFile zipfile = new BuiltInZipFile(item.Data);


            DashboardPage page = new DashboardPage(item.Id, item.ProjectId, item.Name, item.Description, zipfile, item.Owner, username)
            {
                Changed = item.Changed,
                ChangedBy = item.ChangedBy,
                ContentType = item.ContentType,
                FileName = item.FileName,
                Created = item.Created,
                ParentFolderID = item.ParentFolderId,
                Description = item.Description,
                ReadRule = item.Text
            };
            return page;
        }

        /// <summary>
        /// Mirrors CreateFromProjectFolderItem: the read rule travels in Text and Size is the zip's
        /// byte length. A FileName that is null or the literal text "null" falls back to the page
        /// name.
        /// </summary>
        public static ProjectFolderItems ToProjectFolderItem(DashboardPage page, string username)
        {
            ProjectFolderItems item = new ProjectFolderItems()
            {
                Id = page.Guid,
                Name = page.Name,
                FileName = (page.FileName != null && page.FileName != "null") ? page.FileName : page.Name,
                Description = page.Description,
                Changed = page.Changed,
                ChangedBy = page.ChangedBy,
                ContentType = page.ContentType,
                Created = page.Created,
                Data = page.Data,
                Owner = page.Owner,
                ParentFolderId = page.ParentFolderID,
                ProjectId = page.ProjectGuid,
                Size = page.Data.Length,
                Text = page.ReadRule
            };
            return item;
        }


        /// <summary>
        /// Pass-through to the base properties that skips the overrides below, which would write
        /// the value back into page.json.
        /// </summary>
        private Guid _BaseGuid { get => base.Guid; set => base.Guid = value; }
        private string _BaseName { get => base.Name; set => base.Name = value; }

        private string _BaseDescription { get => base.Description; set => base.Description = value; }

        /// <summary>
        /// Built from Data on first read and then cached; with empty Data it returns null, which
        /// makes JsonPageData read as empty and write nothing. Once cached, the archive is returned
        /// even if Data is later assigned directly. The setter replaces the cache and refreshes
        /// Data from the archive bytes.
        /// </summary>
        [JsonIgnore]
        public IZipFile ZipFile
        {
            get
            {
                if (_zipcache != null)
                {
                    return _zipcache;
                }
                if (this.Data != null && this.Data.Length > 0)
                {
                    _zipcache = new BuiltInZipFile(this.Data);
                }
                return _zipcache;
            }
            set
            {
                _zipcache = value;
                this.Data = value.GetBytes();
            }
        }
        private IZipFile _zipcache = null;

        /// <summary>
        /// A page counts as a start page when its content type ends in "start", as in
        /// "custompage/zippage/start". Clearing the flag restores ContentType_ZIPPAGE.
        /// </summary>
        public bool IsStartPage
        {
            get
            {
                return this.ContentType.EndsWith("start");
            }
            set
            {
                if (value)
                {
                    this.ContentType = "custompage/zippage/start";
                }
                else
                {
                    this.ContentType = ContentType_ZIPPAGE;
                }
            }
        }

        /// <summary>
        /// Null or empty values become ContentType_ZIPPAGE, so ContentType is never empty and
        /// IsStartPage can call EndsWith on it.
        /// </summary>
        public override string ContentType
        {
            get => base.ContentType;
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    base.ContentType = ContentType_ZIPPAGE;
                }
                else
                {
                    base.ContentType = value;
                }
            }
        }
        public override Guid Guid
        {
            get
            {
                
                return base.Guid;
            }
            set
            {
                base.Guid = value;
                // Reads page.json from the current zip and writes the new id back into its "id"
                // and "guid" (the one CreateFromZip reads), each only where page.json has it,
                // updating the zip bytes as well.
                string json = this.JsonPageData;
                if (!String.IsNullOrEmpty(json))
                {
                    var obj = (object)JsonConvert.DeserializeObject(json);
                    if (((JObject)obj).Property("id") != null) {
                        ((JObject)obj).Property("id").Value = value;
                    }
                    if (((JObject)obj).Property("guid") != null) {
                        ((JObject)obj).Property("guid").Value = value;
                    }
                    this.JsonPageData = JsonConvert.SerializeObject(obj);
                }
            }
        }
        /// <summary>
        /// Writes the new name into page.json's "name" and stores the re-serialized JSON, which
        /// also refreshes Data through JsonPageData.
        /// </summary>
        public override string Name
        {
            get
            {
                
                return base.Name;
            }
            set
            {
                base.Name = value;
                string json = this.JsonPageData;
                if (!String.IsNullOrEmpty(json))
                {
                    var obj = (object)JsonConvert.DeserializeObject(json);
                    ((JObject)obj).Property("name").Value = value;
                    this.JsonPageData = JsonConvert.SerializeObject(obj);
                }
            }
        }
        /// <summary>
        /// Unlike Name, the description is written into page.json only where a "description" key
        /// already exists, though the JSON is re-serialized and stored in both cases.
        /// </summary>
        public override string Description
        {
            get
            {
                
                return base.Description;
            }
            set
            {
                base.Description = value;
                string json = this.JsonPageData;
                if (!String.IsNullOrEmpty(json))
                {
                    var obj = (object)JsonConvert.DeserializeObject(json);
                    if (((JObject)obj).Property("description") != null) {
                        ((JObject)obj).Property("description").Value = value;
                    }
                    this.JsonPageData = JsonConvert.SerializeObject(obj);
                }
            }
        }

        /// <summary>
        /// The user key is read from FileName when FileName holds JSON such as {"userkey":"k1"},
        /// which yields "k1". A FileName that isn't JSON makes the parse throw; the error is
        /// swallowed and the key is read from page.json's "userkey" instead, or "" when neither
        /// holds one.
        /// </summary>
        public string UserKey
        {
            get
            {
                try {
                    if (!String.IsNullOrEmpty(this.FileName)) {
                        return JsonConvert.DeserializeObject<FilenameJSONStructure>(this.FileName).userkey;
                    }
                } catch {
                    
                }
                

                string json = this.JsonPageData;
                if (!String.IsNullOrEmpty(json))
                {
                    var obj = (object)JsonConvert.DeserializeObject(json);
                    if (((JObject)obj).Property("userkey") != null)
                    {
                        return ((JObject)obj).Property("userkey").Value.ToString();
                    }
                }
                return "";
            }
            // Turns FileName into JSON. An existing JSON FileName keeps its other fields and gets
            // the new userkey, while any other FileName, such as "Report", is replaced by
            // {"userkey":value}. Errors are swallowed, leaving FileName unchanged.
            set
            {
                try {
                    FilenameJSONStructure r = new FilenameJSONStructure() { userkey = value };
                    try { var parsed = JsonConvert.DeserializeObject<FilenameJSONStructure>(this.FileName);
                        if (parsed != null) {
                            r = parsed;
                            r.userkey = value;
                        }
                    } catch {
                       } 
                    this.FileName = JsonConvert.SerializeObject(r);
                } catch {
                    }
                
            }
        }

        /// <summary>
        /// Shape of the JSON kept in FileName by UserKey. FromString returns an empty instance when
        /// the text doesn't parse.
        /// </summary>
        public class FilenameJSONStructure { 
            public string userkey;
            public static FilenameJSONStructure FromString(string value)
            {
                try
                {
                    return JsonConvert.DeserializeObject<FilenameJSONStructure>(value);
                }
                catch { }
                return new FilenameJSONStructure();
            }
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
        }

        /// <summary>
        /// Text of the zip's page.json entry. A missing zip, a missing entry or any read error all
        /// yield "", because the thrown exception is swallowed.
        /// </summary>
        public string JsonPageData
        {
            get
            {
                var zip = this.ZipFile;
                if (zip != null)
                {
                    try
                    {
                        var entry = zip["page.json"];
                        if (entry == null)
                        {
                            throw new Exception("Zip doesn't contains page.json");
                        }
                        return entry.ExtractAsString();
                    }
                    catch
                    {

                    }
                }
                return "";
            }
            // Replaces page.json by removing the old entry and adding the new text, then reassigns
            // ZipFile so Data holds the updated archive bytes. Without a zip the value is dropped.
            set
            {
                var zip = this.ZipFile;
                if (zip != null)
                {
                    var entry = zip["page.json"];
                    if (entry != null)
                    {
                        zip.RemoveEntry(entry);
                    }
                    zip.AddStringAsFile(value, "page.json", "");
                    this.ZipFile = zip;
                }

            }
        }

    }
}
