/*
 * Stores a project's dashboard data as a JSON string held in Data as UTF-16 little-endian bytes,
 * and converts it to and from ProjectFolderItems. The content type is derived from the name and
 * cannot be assigned.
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
    public class DashboardProjectData : StoredDocument
    {
        public DashboardProjectData() : base()
        { }
        /// <summary>
        /// The empty-guid references and rules are set here rather than in the parameterless
        /// constructor. A default-constructed instance therefore keeps the base defaults, such as
        /// ObjectType.Unknown as its target type.
        /// </summary>
        public DashboardProjectData(Guid id, Guid projectGuid, string name, string jsonData, string userName) : this()
        {
            this.Guid = id;
            this.Name = name;
            this.FileName = name;
            this.JsonData = jsonData;
            this.ProjectGuid = projectGuid;

            this.MeteringPointGuid = Guid.Empty;
            this.LocationGuid = Guid.Empty;
            this.DistributionPlanGuid = Guid.Empty;
            this.DistributingPlantGuid = Guid.Empty;
            this.TargetObjectType = ObjectType.Project;
            this.WorkSpace = WorkSpaces.None;
            this.Owner = userName;
            this.ChangedBy = userName;

            this.ReadRule = "";
            this.EditRule = "";
            this.Key = "";
            this.PaintObjectReferenceGuid = Guid.Empty;
            this.SymbolReferenceGuid = Guid.Empty;

        }

        /// <summary>
        /// Copies only id, name, file name, data, project, owner and change info; all other fields
        /// keep their base defaults.
        /// </summary>
        public DashboardProjectData(ProjectFolderItems item) : this()
        {
            this.Guid = item.Id;
            this.Name = item.Name;
            this.FileName = item.FileName;
            this.Data = item.Data;
            this.ProjectGuid = item.ProjectId;
            this.Owner = item.Owner;
            this.ChangedBy = item.ChangedBy;
            this.Changed = item.Changed;
        }

        public ProjectFolderItems ToProjectFolderItem()
        {
            return new ProjectFolderItems
            {
                Id = this.Guid,
                Name = this.Name,
                FileName = this.FileName,
                Data = this.Data,
                ProjectId = this.ProjectGuid,
                Owner = this.Owner,
                ChangedBy = this.ChangedBy,
                Changed = this.Changed,
                ContentType = this.ContentType
            };
        }


        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian and no BOM is written, so "{}" becomes 4 bytes.
        /// The empty Data set by the base constructor reads as "".
        /// </summary>
        public string JsonData
        {
            get
            {
                return Encoding.Unicode.GetString(this.Data);
            }
            set
            {
                this.Data = Encoding.Unicode.GetBytes(value);
            }
        }

        /// <summary>
        /// The setter discards its value, including the empty string the base constructor assigns.
        /// The getter builds the type from Name, so Name "layout" gives "custompage/pdata/layout".
        /// </summary>
        public override string ContentType
        {
            get
            {
                return "custompage/pdata/" + this.Name;
            }
            set
            {

            }
        }

    }
}
