/*
 * Builds the default authorization entries for one role in one project from a named template. A
 * single static method switches on the template and returns a newly built list of Authorization
 * objects. Each entry pairs one Permissions flag with one AccessLevel on one target. The project
 * GUID is formatted into every target id, and the role id is copied into every entry unchanged.
 * Targets come at three depths, types "P", "L" and "M", whose ids carry zero, one and two extra
 * "|*" segments after the project GUID. Template values with no case yield an empty sequence, and
 * no state is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// A static holder with no fields, so GetTemplateAuthorizations depends only on its three
    /// arguments. Concurrent calls share nothing except the cached empty array returned for
    /// template values that have no case.
    /// </summary>
    public static class PermissionTemplate
    {
        /// <summary>
        /// Template values are implicit, so Projectmanager is 0 and Energymanager is 1, and
        /// default(Templates) is Projectmanager. A member added here without a matching case in the
        /// switch falls through to the empty result instead of raising an error.
        /// </summary>
        public enum Templates
        {
            /// <summary>
            /// The broadest template, with 28 entries. It is the only one with AddLocation or
            /// Multisys entries. Every level it grants is Full except EditLicences, AddLocation and
            /// AddMedium, which are Edit.
            /// </summary>
            Projectmanager,
            /// <summary>
            /// The narrower template, with 26 entries. It drops AddLocation and Multisys and grants
            /// Settings and UsersAndRoles only at Read. Actions stays Full at all three target
            /// types, and Workflows, PerformanceIndicators and Favorites stay Full at "P".
            /// </summary>
            Energymanager
        }

        /// <summary>
        /// Returns the entries for template, scoped to projectGuid and tagged with roleId. The GUID
        /// is interpolated in Guid's default "D" format, 32 hex digits in five hyphenated groups,
        /// so the same GUID always yields the same TargetId text. roleId is neither checked nor
        /// altered, so a null passes into every entry. Each call creates new Authorization objects,
        /// so a caller may change the returned list without affecting later calls. Entries are
        /// never combined: each holds one flag and one level, so granting n flags on one target
        /// takes n entries.
        /// </summary>
        public static IEnumerable<Authorization> GetTemplateAuthorizations(Templates template, Guid projectGuid, string roleId)
        {
            // Each case returns directly, so no break is needed. Any value without a case reaches
            // the fallback after the switch, including an integer cast outside the enum such as
            // (Templates)2.
            switch (template)
            {
                // Entries are grouped by target type: 13 at "P", 8 at "L" and 7 at "M". Within a
                // group the TargetId is identical, so entries differ only in Permission and
                // AccessLevel. No permission appears twice for the same target type, so each pair
                // of target and permission maps to exactly one level.
                case Templates.Projectmanager:
                    // A List<Authorization> satisfies the IEnumerable return type, and the entries
                    // keep the source order below. AccessLevel.Full is stored as the single bit 4.
                    // Its value does not include the Read (1) or Edit (2) bits, so a bitwise test
                    // for Read on a Full entry gives false, while All (7) holds all three bits.
                    return new List<Authorization>
                    {
                        new Authorization
                        {
                            // "P" entries use the bare project GUID as TargetId. The "L" entries
                            // below append "|*" and the "M" entries append "|*|*", so splitting a
                            // TargetId on '|' gives one, two or three segments, and the first
                            // segment is always the project GUID. Settings, Actions, Workflows and
                            // Messages each get a separate entry at all three target types.
                            // PerformanceIndicators appears only at "P" and "L".
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Settings,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,

                            Permission = Permissions.EditLicences,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,

                            Permission = Permissions.AddLocation,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.UsersAndRoles,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Multisys,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Actions,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Workflows,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Documents,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Messages,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.CostCenters,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.EnergyBenefits,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.PerformanceIndicators,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Favorites,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Settings,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.MarketLocations,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Actions,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Workflows,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Messages,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.PerformanceIndicators,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.SwitchGroups,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,

                            Permission = Permissions.AddMedium,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Settings,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.MeteringPoints,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Plants,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Actions,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Workflows,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.Messages,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,

                            Permission = Permissions.ReadSectors,
                            RoleId = roleId
                        },

                    };
                // Entries are grouped as 11 at "P", 8 at "L" and 7 at "M". The "L" and "M" groups
                // name exactly the same permissions as the project manager template. The "P" group
                // leaves out AddLocation and Multisys entirely, so those permissions get no entry
                // at all rather than an entry with AccessLevel.None.
                case Templates.Energymanager:
                    // A new list is built on each call. Compared with the project manager entry
                    // for the same target type and permission, no level here is higher. For
                    // example, MeteringPoints at "M" is Edit (2) against Full (4), and Settings at
                    // "L" is Read (1) against Full (4). AddMedium at "L" and EditLicences at "P"
                    // are Edit in both templates, and Actions is Full in both at every target
                    // type.
                    return new List<Authorization>
                    {
                        new Authorization
                        {
                            // Only the written order of the property assignments differs from the
                            // project manager entries. Settings is Read at all three target types
                            // in this template, while PerformanceIndicators is Full at "P" but
                            // Edit at "L".
                            Permission = Permissions.Settings,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Read,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.EditLicences,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.UsersAndRoles,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Read,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Actions,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Workflows,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Documents,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Messages,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.CostCenters,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.EnergyBenefits,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.PerformanceIndicators,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Favorites,
                            TargetType = "P",
                            TargetId = $"{projectGuid}",
                            AccessLevel = AccessLevel.Full,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Settings,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Read,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.MarketLocations,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Actions,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Full,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Workflows,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Messages,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.PerformanceIndicators,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.SwitchGroups,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.AddMedium,
                            TargetType = "L",
                            TargetId = $"{projectGuid}|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },

                        

                        new Authorization
                        {
                            Permission = Permissions.Settings,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Read,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.MeteringPoints,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Plants,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Actions,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Full,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Workflows,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.Messages,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                        new Authorization
                        {
                            Permission = Permissions.ReadSectors,
                            TargetType = "M",
                            TargetId = $"{projectGuid}|*|*",
                            AccessLevel = AccessLevel.Edit,
                            RoleId = roleId
                        },
                    };
            }
            // This is reached only when template matches no case. Array.Empty returns a shared,
            // cached zero-length array rather than null, so callers can enumerate the result
            // without a null check and get no entries. Because the array has length zero, the
            // shared instance cannot be filled by any caller.
            return Array.Empty<Authorization>();
        }
    }
}
