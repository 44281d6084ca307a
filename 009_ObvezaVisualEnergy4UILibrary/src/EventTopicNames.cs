namespace Obveza.VisualEnergy4.UI.Library
{
    public class EventTopicNames
    {
        /// <summary>
        /// Topics for the life cycle of named and plain object bases: renamed, dirty, saved,
        /// closed, deleted, added and moved.
        /// </summary>
        public const string NamedObjectBaseRenamed = "topic://NamedObjectBaseRenamed";
        public const string NamedObjectBaseDirty = "topic://NamedObjectBaseDirty";
        public const string NamedObjectBaseSaved = "topic://NamedObjectBaseSaved";
        public const string NamedObjectBaseClosed = "topic://NamedObjectBaseClosed";
        public const string ObjectBaseDeleted = "topic://ObjectBaseDeleted";
        public const string ObjectBaseAdded = "topic://ObjectBaseAdded";
        public const string ObjectBaseMoved = "topic://ObjectBaseMoved";
        public const string ShellClosing = "topic://ShellClosing";
        public const string BeforeLogout = "topic://BeforeLogout";
        public const string AfterLogout = "topic://AfterLogout";
        public const string LoginChanged = "topic://LoginChanged";
        public const string RegisteredServerAdded = "topic://RegisteredServerAdded";
        public const string RegisteredServerDeleted = "topic://RegisteredServerDeleted";
        public const string StatusTextUpdate = "topic://StatusTextUpdate";
        public const string ApplicationTextUpdate = "topic://ApplicationTextUpdate";
        public const string DeleteWorkItem = "topic://DeleteWorkItem";
        public const string WorkItemTerminating = "topic://WorkItemTerminating";
        /// <summary>
        /// Address and contact topics are named in pairs, one Select topic and one Selected topic
        /// each.
        /// </summary>
        public const string SelectAddress = "topic://SelectAddress";
        public const string AddressSelected = "topic://AddressSelected";
        public const string SelectContact = "topic://SelectContact";
        public const string ContactSelected = "topic://ContactSelected";
        public const string DefaultCollectionSaved = "topic://DefaultCollectionSaved";
        public const string EditDataTypeDefaults = "topic://EditDataTypeDefaults";
        public const string ObjectDataPropertiesChanged = "topic://ObjectDataPropertiesChanged";
        public const string ObjectDataTypeSaved = "topic://ObjectDataTypeSaved";
    }
}
