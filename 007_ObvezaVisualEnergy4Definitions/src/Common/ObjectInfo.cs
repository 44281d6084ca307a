/*
 * Describes an object by type, name and Guid, optionally with the Guid and type of its parent,
 * plus nullable creation and change dates. The serializable state lives in explicit fields behind
 * the properties.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using Obveza.VisualEnergy4.Definitions.Base;

    [Serializable]
    public class ObjectInfo
    {
        #region Serializable Fields

        private ObjectType objectType;
        private string name;
        private Guid guid;
        private Guid parentGuid;
        private ObjectType parentObjectType;

        #endregion

        /// <summary>
        /// Shows the parent part only when ParentObjectType is not Unknown; a parent Guid set while
        /// its type is Unknown is left out of the text.
        /// </summary>
        public override string ToString() =>
            ParentObjectType != ObjectType.Unknown
                ? $"{this.Name} [{this.ObjectType}], Parent: {this.ParentGuid} [{this.ParentObjectType}]"
                : $"{this.Name} [{this.ObjectType}]";

        /// <summary>
        /// Defaults mean no object: both types Unknown, both Guids empty and the name an empty
        /// string.
        /// </summary>
        public ObjectInfo()
        {
            this.ObjectType = ObjectType.Unknown;
            this.Name = string.Empty;
            this.Guid = Guid.Empty;
            this.ParentGuid = Guid.Empty;
            this.ParentObjectType = ObjectType.Unknown;
        }

        /// <summary>
        /// Leaves the parent at Guid.Empty and Unknown, so ToString shows no parent part.
        /// </summary>
        public ObjectInfo(ObjectType objectType, string name, Guid guid)
        {
            this.ObjectType = objectType;
            this.Name = name;
            this.Guid = guid;
            this.ParentGuid = Guid.Empty;
            this.ParentObjectType = ObjectType.Unknown;
        }

        public ObjectInfo(ObjectType objectType, string name, Guid guid, Guid parentGuid, ObjectType parentObjectType)
        {
            this.ObjectType = objectType;
            this.Name = name;
            this.Guid = guid;
            this.ParentGuid = parentGuid;
            this.ParentObjectType = parentObjectType;
        }

        #region Properties

        public ObjectType ObjectType
        {
            get => this.objectType;
            set => this.objectType = value;
        }


        public string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public Guid Guid
        {
            get => this.guid;
            set => this.guid = value;
        }

        public Guid ParentGuid
        {
            get => this.parentGuid;
            set => this.parentGuid = value;
        }

        public ObjectType ParentObjectType
        {
            get => this.parentObjectType;
            set => this.parentObjectType = value;
        }

        /// <summary>
        /// No constructor sets the dates, so they stay null until assigned.
        /// </summary>
        public DateTime? DateChanged { get; set; }

        public DateTime? DateCreated { get; set; }
        #endregion
    }
}
