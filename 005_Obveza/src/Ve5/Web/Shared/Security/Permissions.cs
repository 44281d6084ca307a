using System;

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// Single-bit flags stored as long, so grants can be combined with OR and tested with HasFlag.
    /// Bits 16, 32 and 64 are unused. New flags need an unused single bit, or existing grants would
    /// match them.
    /// </summary>
    [Flags]
    public enum Permissions : long
    {
        /// <summary>
        /// no access
        /// </summary>
        None = 0,
        /// <summary>
        /// Settings access some parts may not be visible
        /// </summary>
        Settings = 1,
        /// <summary>
        /// has access to edit PDF License
        /// </summary>
        EditLicences = 2,
        /// <summary>
        /// has access to add a BuildingLocation
        /// </summary>
        AddLocation = 4,
        /// <summary>
        /// has access to add a MediumDisplay
        /// </summary>
        AddMedium = 8,
        /// <summary>
        /// ManageUrsAndRoles.ShowEditUserDialog 
        /// </summary>
        UsersAndRoles = 128,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Orgs.SwitchGroupsMultisys
        /// </summary>
        Multisys = 256,
        /// <summary>
        /// accessing readings for meteringpoints in switchgroups will be allowed
        /// </summary>
        Actions = 512,
        /// <summary>
        /// access for Global and LokalWorkflow
        /// </summary>
        Workflows = 1024,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Actions.StoredDocuments
        /// </summary>
        Documents = 2048,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Orgs2.TmpPower2.JsonForm
        /// </summary>
        Messages = 4096,
        /// <summary>
        /// Access to CostCenter
        /// </summary>
        CostCenters = 8192,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Orgs.DetailErpSharedBenefit
        /// </summary>
        EnergyBenefits = 16384,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Orgs.TmpPwr2MarketLocations
        /// </summary>
        MarketLocations = 32768,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Orgs.TmpPower.OrgUnitMediumPage
        /// </summary>
        MeteringPoints = 65536,
        /// <summary>
        /// Access to the plant page
        /// </summary>
        Plants = 131072,
        /// <summary>
        /// Obveza.VisualEnergy4.Web4.Plants.PlantViewMap
        /// </summary>
        ReadSectors = 262144,
        /// <summary>
        /// ProjectNode.SwitchGroups
        /// </summary>
        SwitchGroups = 524288,
        /// <summary>
        /// Access to PerformanceIndicators
        /// </summary>
        PerformanceIndicators = 1048576,
        /// <summary>
        /// favorites
        /// </summary>
        Favorites = 2097152,
        /// <summary>
        /// All
        /// </summary>
        All = UInt32.MaxValue
    }
}
