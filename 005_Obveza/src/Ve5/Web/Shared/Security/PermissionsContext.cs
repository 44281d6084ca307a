/*
 * Maps the identity and authorization tables with Entity Framework 6 and answers permission
 * questions from an in-memory copy of those tables. The first query loads every user, role,
 * user-role link, global and object authorization and user-project row into private fields; all
 * later checks read only that copy until ResetCache clears it. The project, location and medium
 * checks validate the permission, resolve role ids from either a user or a single role, build
 * target-id patterns and pass them to GetPermission, which returns the highest matching access
 * level. Rule-based checks instead match a caller against user and role lists taken from a rule
 * string, and static helpers supply the selectable permissions, access levels and display names.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Obveza.Utility.DotNet;
using System.Data.Entity;

namespace Ve5.Web.Shared.Security
{
    public class PermissionsContext : DbContext
    {
        /// <summary>
        /// Tells the permission methods whether their id argument is a user id, whose roles are
        /// looked up, or a role id, which is used on its own.
        /// </summary>
        public enum AuthorizingObject
        {
            User = 1,
            Role = 2
        }

        /// <summary>
        /// Set by InitializeCache once all cache fields are filled and cleared by ResetCache; every
        /// cached query depends on it to avoid reloading.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Cache of users keyed by Id, with their role links included; stays null until the first
        /// cached query runs.
        /// </summary>
        private IDictionary<string, AspNetUser> users;
        /// <summary>
        /// Cache of roles keyed by Id. Loading them into the same context lets EF fix up the Role
        /// navigation on the cached user-role links.
        /// </summary>
        private IDictionary<string, AspNetRole> roles;
        private List<AspNetUserRoles> userRoles;
        /// <summary>
        /// Cached global and object-level authorization rows. GetGlobalPermission reads the first
        /// list and GetPermission reads the second.
        /// </summary>
        private List<GlobalAuthorization> globalAuthorizations;
        private List<Authorization> authorizations;
        private List<AspNetUserProjects> userProjects;

        /// <summary>
        /// Kept only so the constructors can store the connection string; the context itself reads
        /// it from Database.Connection.
        /// </summary>
        private readonly string connectionString = "";

        /// <summary>
        /// Uses the "VE4" entry from the application configuration and stops with an exception when
        /// it is empty, so a context never runs against a blank connection.
        /// </summary>
        public PermissionsContext()
        {
            connectionString = ConfigurationManager.ConnectionStrings[@"VE4"].ConnectionString;
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new Exception(string.Format("The connection string must be set before calling initDatabase()"));
            }
            this.Database.Connection.ConnectionString = connectionString;
        }

        /// <summary>
        /// Hands the string to the DbContext base constructor, which Entity Framework accepts as
        /// either a connection string or a connection-string name.
        /// </summary>
        public PermissionsContext(string connectionString) : base(connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Query roots for the mapped tables. InitializeCache reads all of them except
        /// AspNetUserClaims, which is mapped but not cached.
        /// </summary>
        public virtual DbSet<AspNetRole> AspNetRoles { get; set; }
        public virtual DbSet<AspNetUserRoles> AspNetUserRoles { get; set; }
        public virtual DbSet<AspNetUser> AspNetUsers { get; set; }
        public virtual DbSet<GlobalAuthorization> GlobalAuthorizations { get; set; }
        public virtual DbSet<Authorization> Authorizations { get; set; }
        public virtual DbSet<AspNetUserClaims> AspNetUserClaims { get; set; }
        public virtual DbSet<AspNetUserProjects> AspNetUserProjects { get; set; }


        /// <summary>
        /// Called once per model by Entity Framework. It sets composite keys for the link tables,
        /// unique indexes on normalized names, column sizes, and the required role and user
        /// relationships that the cached navigations rely on.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            var roleEntity = modelBuilder.Entity<AspNetRole>();
            roleEntity.HasKey(e => e.Id);
            roleEntity.HasIndex(e => e.NormalizedName)
                .HasName("RoleNameIndex")
                .IsUnique();
            roleEntity.Property(e => e.NormalizedName)
                .IsRequired()
                .HasMaxLength(256);
            roleEntity.Property(e => e.Name).HasMaxLength(256);

            var userRoleEntity = modelBuilder.Entity<AspNetUserRoles>();
            // The pair (UserId, RoleId) is the key, so one user can hold a given role only once.
            userRoleEntity.HasKey(e => new { e.UserId, e.RoleId });
            userRoleEntity.HasIndex(e => e.RoleId);
            userRoleEntity.HasRequired(e => e.Role)
                .WithMany(p => p.AspNetUserRoles)
                .HasForeignKey(d => d.RoleId);
            userRoleEntity.HasRequired(d => d.User)
                .WithMany(p => p.AspNetUserRoles)
                .HasForeignKey(d => d.UserId);

            var userEntity = modelBuilder.Entity<AspNetUser>();
            userEntity.HasKey(e => e.Id);
            userEntity.HasIndex(e => e.NormalizedEmail)
                .HasName("EmailIndex");
            userEntity.HasIndex(e => e.NormalizedUserName)
                .HasName("UserNameIndex")
                .IsUnique();
            userEntity.Property(e => e.NormalizedUserName)
                .IsRequired()
                .HasMaxLength(256);
            userEntity.Property(e => e.NormalizedEmail)
                .HasMaxLength(256);
            userEntity.Property(e => e.UserName)
                .HasMaxLength(256);
            userEntity.Property(e => e.Email)
                .HasMaxLength(256);

            var globalAuthorizationEntity = modelBuilder.Entity<GlobalAuthorization>();
            // Global authorizations live in table auth_global, with the Id property stored in
            // column ID.
            globalAuthorizationEntity.ToTable("auth_global");
            globalAuthorizationEntity.HasIndex(e => e.RoleId);
            globalAuthorizationEntity.Property(e => e.Id)
                .HasColumnName("ID");
            globalAuthorizationEntity.Property(e => e.RoleId).IsRequired();
            globalAuthorizationEntity.HasRequired(d => d.Role)
                .WithMany(p => p.GlobalAuthorizations)
                .HasForeignKey(d => d.RoleId);

            var authorizationEntity = modelBuilder.Entity<Authorization>();
            // Project, location and medium authorizations share table auth_project and are told
            // apart by the one-character TargetType ("P", "L" or "M" in the permission methods
            // below).
            authorizationEntity.ToTable("auth_project");
            authorizationEntity.HasIndex(e => e.RoleId);
            authorizationEntity.Property(e => e.Id)
                .HasColumnName("ID");
            authorizationEntity.Property(e => e.RoleId).IsRequired();
            // TargetId holds either a project Guid or a "|"-joined path with optional "*" parts,
            // stored as fixed-length non-Unicode text of up to 110 characters.
            authorizationEntity.Property(e => e.TargetId)
                .IsRequired()
                .HasMaxLength(110)
                .IsUnicode(false)
                .IsFixedLength();
            authorizationEntity.Property(e => e.TargetType)
                .IsRequired()
                .HasMaxLength(1)
                .IsUnicode(false)
                .IsFixedLength();
            authorizationEntity.HasRequired(d => d.Role)
                .WithMany(p => p.Authorizations)
                .HasForeignKey(d => d.RoleId);

            var userClaimEntity = modelBuilder.Entity<AspNetUserClaims>();
            userClaimEntity.HasKey(e => new { e.Id });
            userClaimEntity.HasIndex(e => e.UserId)
                .HasName("IX_AspNetUserClaims_UserId");
            userClaimEntity.HasRequired(d => d.User)
                .WithMany(p => p.AspNetUserClaims)
                .HasForeignKey(d => d.UserId);

            var userProjectEntity = modelBuilder.Entity<AspNetUserProjects>();
            // A user is linked to a project at most once because (UserId, ProjectId) is the key.
            userProjectEntity.HasKey(e => new { e.UserId, e.ProjectId });
            userProjectEntity.HasIndex(e => e.ProjectId);
            userProjectEntity.HasRequired(e => e.User)
                .WithMany(p => p.AspNetUserProjects)
                .HasForeignKey(d => d.UserId);
        }

        /// <summary>
        /// Reads every row of the cached tables in one pass and keeps them until ResetCache.
        /// Changes made to the database after this call are not seen by the permission checks.
        /// ToDictionary would throw on a repeated Id, which the primary keys prevent.
        /// </summary>
        private void InitializeCache()
        {
            if (initialized) return;

            users = AspNetUsers
                .Include(x => x.AspNetUserRoles)
                .ToDictionary(x => x.Id);
            roles = AspNetRoles
                .ToDictionary(x => x.Id);
            userRoles = AspNetUserRoles
                .ToList();
            globalAuthorizations = GlobalAuthorizations
                .ToList();
            authorizations = Authorizations
                .ToList();
            userProjects = AspNetUserProjects
                .ToList();

            initialized = true;
        }

        /// <summary>
        /// Drops all cached rows so that the next permission query reloads them from the database.
        /// </summary>
        public void ResetCache()
        {
            initialized = false;
            users = null;
            roles = null;
            userRoles = null;
            globalAuthorizations = null;
            authorizations = null;
            userProjects = null;
        }

        /// <summary>
        /// Loads the cache if needed and returns the role links whose UserId matches
        /// case-insensitively, using invariant lowercasing. An unknown user gets an empty list, and
        /// a null userId throws.
        /// </summary>
        public List<AspNetUserRoles> GetAspNetUserRoles(string userId)
        {
            InitializeCache();
            return userRoles.Where(x => x.UserId.ToLower(CultureInfo.InvariantCulture) == userId.ToLower(CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>
        /// Finds a role by its Id, ignoring case, and returns null when no role matches. This is a
        /// linear scan over the cached roles, not a dictionary lookup.
        /// </summary>
        public AspNetRole GetAspNetRole(string role)
        {
            InitializeCache();
            return roles.Values.FirstOrDefault(x => x.Id.ToLower(CultureInfo.InvariantCulture) == role.ToLower(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns true only when some cached user's dictionary key, which is the user Id, matches
        /// username ignoring case and that user's SecurityStamp equals userKey exactly, including
        /// case.
        /// </summary>
        public bool CheckAuthentification(string username, string userKey)
        {
            InitializeCache();

            // FirstOrDefault on the dictionary yields a default pair with a null Value when
            // nothing matches, and the next check relies on that.
            var tmp = users.FirstOrDefault(x => x.Key.ToLowerInvariant() == username.ToLowerInvariant() && x.Value.SecurityStamp == userKey);
            if (tmp.Value != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares userKey with the user Id exactly, case included, and returns that user's
        /// UserName, or an empty string when no user matches.
        /// </summary>
        public string GetVe5UserName(string userKey)
        {
            InitializeCache();
            var tmp = users.FirstOrDefault(x => x.Key == userKey).Value;
            if (tmp != null)
            {
                return tmp.UserName;
            }
            return "";
        }

        /// <summary>
        /// Looks up a user by UserName ignoring case and returns the Id, or an empty string when
        /// none matches.
        /// </summary>
        public string GetVe5UserId(string userName)
        {
            InitializeCache();
            var tmp = users.FirstOrDefault(x => x.Value.UserName.ToLowerInvariant() == userName.ToLowerInvariant()).Value;
            if (tmp != null)
            {
                return tmp.Id;
            }
            return "";
        }

        /// <summary>
        /// Grants access when the rule lists the user id, or lists either the name or the Id of any
        /// of the user's roles, all compared ignoring case. An empty rule denies access here,
        /// unlike CheckRulePermission, where an empty rule grants it.
        /// </summary>
        public bool CheckProjectFolderPermission(string userid, string rule)
        {
            if (rule == "")
            {
                return false;
            }
            InitializeCache();
            var ruleUsers = AccessRule.SplitUsers(rule);
            var ruleRoles = AccessRule.SplitRoles(rule);
            if (ruleUsers.Any(x => string.Equals(x, userid, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
            // role.Role is reachable because the roles were loaded into this context during
            // InitializeCache.
            List<AspNetUserRoles> roles = GetAspNetUserRoles(userid);
            foreach (var role in roles)
            {
                if (ruleRoles.Any(x => string.Equals(x, role.Role.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
                if (ruleRoles.Any(x => string.Equals(x, role.RoleId, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the highest global access level granted to any of the user's roles for this
        /// permission, or (AccessLevel)0 when none is granted. For example, if one role has rows
        /// cast to 1 and another a row cast to 2, the result is (AccessLevel)2.
        /// </summary>
        public AccessLevel GetGlobalPermission(string userId, GlobalPermissions permission)
        {
            InitializeCache();
            // Deferred query: it is evaluated on each pass of the loop below, but always against
            // the cached lists.
            var roleIds = userRoles.Where(x => x.UserId.ToLower(CultureInfo.InvariantCulture) == userId.ToLower(CultureInfo.InvariantCulture)).Select(x => x.RoleId);
            var authorizations = globalAuthorizations.Where(x => x.Permission == permission).ToArray();
            int level = 0;
            foreach (var roleId in roleIds)
            {
                var auths = authorizations.Where(x => x.RoleId.ToLower(CultureInfo.InvariantCulture) == roleId.ToLower(CultureInfo.InvariantCulture));
                if (auths.Count() > 0)
                {
                    level = Math.Max(level, auths.Max(x => (int)x.AccessLevel));
                }
            }
            return (AccessLevel)level;
        }

        /// <summary>
        /// Accepts only the permissions handled at project level and throws
        /// ArgumentOutOfRangeException for any other. It gathers the role ids of the user, or the
        /// single role when authorizingObject is Role, and looks for "P" rows whose TargetId equals
        /// the project Guid.
        /// </summary>
        public AccessLevel GetProjectPermission(string id, Permissions permission, Guid projectId, AuthorizingObject authorizingObject = AuthorizingObject.User)
        {
            switch (permission)
            {
                case Permissions.Settings:
                case Permissions.EditLicences:
                case Permissions.AddLocation:
                case Permissions.UsersAndRoles:
                case Permissions.Multisys:
                case Permissions.Actions:
                case Permissions.Workflows:
                case Permissions.Documents:
                case Permissions.Messages:
                case Permissions.CostCenters:
                case Permissions.EnergyBenefits:
                case Permissions.PerformanceIndicators:
                case Permissions.Favorites:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Invalid value {0} of argument {1} calling method {2}.", permission, "permission", "GetProjectPermission"));
            }

            InitializeCache();
            IEnumerable<string> roles ;
            if (authorizingObject == AuthorizingObject.User)
                roles = GetAspNetUserRoles(id).Select(x => x.RoleId);
            else
            {
                // An unknown role id gives an empty role list, so GetPermission returns
                // (AccessLevel)0 instead of throwing.
                var role = GetAspNetRole(id);
                if (role != null)
                    roles = new[] { role.Id };
                else
                    roles = Array.Empty<string>();
            }

            // The Guid is formatted with hyphens and no braces. GetPermission lowercases both
            // sides, so the stored Guid may use any case.
            return GetPermission(roles, "P", permission, new string[]
            {
                $"{projectId}"
            });
        }

        /// <summary>
        /// Location checks use "L" rows and accept two patterns: "projectId|*" applies to every
        /// location of the project, and "projectId|locationId" to this location only. The higher of
        /// the two matching levels wins.
        /// </summary>
        public AccessLevel GetLocationPermission(string id, Permissions permission, Guid projectId, Guid locationId, AuthorizingObject authorizingObject = AuthorizingObject.User)
        {
            switch (permission)
            {
                case Permissions.Settings:
                case Permissions.MarketLocations:
                case Permissions.Actions:
                case Permissions.Workflows:
                case Permissions.Messages:
                case Permissions.SwitchGroups:
                case Permissions.AddMedium:
                case Permissions.PerformanceIndicators:
                case Permissions.Favorites:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Invalid value {0} of argument {1} calling method {2}.", permission, "permission", "GetLocationPermission"));
            }

            InitializeCache();
            IEnumerable<string> roles;
            if (authorizingObject == AuthorizingObject.User)
                roles = GetAspNetUserRoles(id).Select(x => x.RoleId);
            else
            {
                var role = GetAspNetRole(id);
                if (role != null)
                    roles = new[] { role.Id };
                else
                    roles = Array.Empty<string>();
            }


            return GetPermission(roles, "L", permission, new string[]
            {
                $"{projectId}|*",
                $"{projectId}|{locationId}"
            });
        }

        /// <summary>
        /// Medium checks use "M" rows with three patterns, from a project-wide wildcard through a
        /// location-wide wildcard to the exact medium. With project p, location l and medium m they
        /// are "p|*|*", "p|l|*" and "p|l|m", and the highest matching level is returned.
        /// </summary>
        public AccessLevel GetMediumPermission(string id, Permissions permission, Guid projectId, Guid locationId, Guid mediumId, AuthorizingObject authorizingObject = AuthorizingObject.User)
        {
            switch (permission)
            {
                case Permissions.Settings:
                case Permissions.MeteringPoints:
                case Permissions.Plants:
                case Permissions.Actions:
                case Permissions.Workflows:
                case Permissions.Messages:
                case Permissions.ReadSectors:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Invalid value {0} of argument {1} calling method {2}.", permission, "permission", "GetMediumPermission"));
            }

            InitializeCache();
            IEnumerable<string> roles;
            if (authorizingObject == AuthorizingObject.User)
                roles = GetAspNetUserRoles(id).Select(x => x.RoleId);
            else
            {
                var role = GetAspNetRole(id);
                if (role != null)
                    roles = new[] { role.Id };
                else
                    roles = Array.Empty<string>();
            }

            return GetPermission(roles, "M", permission, new string[]
            {
                $"{projectId}|*|*",
                $"{projectId}|{locationId}|*",
                $"{projectId}|{locationId}|{mediumId}"
            });
        }

        /// <summary>
        /// Each of these static lists returns a new array on every call, so callers may change the
        /// result without affecting later calls.
        /// </summary>
        public static GlobalPermissions[] GetGlobalPermissions()
        {
            return new GlobalPermissions[]
            {
                GlobalPermissions.Administration,
            };
        }

        public static Permissions[] GetProjectPermissions()
        {
            return new Permissions[]
            {
                Permissions.Settings,
                Permissions.EditLicences,
                Permissions.AddLocation,
                Permissions.UsersAndRoles,
                Permissions.Multisys,
                Permissions.Actions,
                Permissions.Workflows,
                Permissions.Documents,
                Permissions.Messages,
                Permissions.CostCenters,
                Permissions.EnergyBenefits,
                Permissions.PerformanceIndicators,
                Permissions.Favorites,
            };
        }

        public static Permissions[] GetLocationPermissions()
        {
            return new Permissions[]
            {
                Permissions.Settings,
                Permissions.MarketLocations,
                Permissions.Actions,
                Permissions.Workflows,
                Permissions.Messages,
                Permissions.SwitchGroups,
                Permissions.AddMedium,
            };
        }

        public static Permissions[] GetMediumPermissions()
        {
            return new Permissions[]
            {
                Permissions.Settings,
                Permissions.MeteringPoints,
                Permissions.Plants,
                Permissions.Actions,
                Permissions.Workflows,
                Permissions.Messages,
                Permissions.ReadSectors,
            };
        }

        /// <summary>
        /// Edit is the only level offered for any global permission.
        /// </summary>
        public static AccessLevel[] GetAccessLevels(GlobalPermissions permission)
        {
            return new AccessLevel[]
            {
                AccessLevel.Edit,
            };
        }

        /// <summary>
        /// Lists the levels selectable for a permission: the full Read, Edit and Full set for most
        /// permissions, Edit alone for the three "add or edit" permissions, and Read alone for any
        /// value not listed, such as None or All.
        /// </summary>
        public static AccessLevel[] GetAccessLevels(Permissions permission)
        {
            switch (permission)
            {
                case Permissions.Settings:
                    return new AccessLevel[]
                    {
                        AccessLevel.Read,
                        AccessLevel.Edit,
                        AccessLevel.Full
                    };

                case Permissions.EditLicences:
                case Permissions.AddLocation:
                case Permissions.AddMedium:
                    return new AccessLevel[]
                    {
                        AccessLevel.Edit
                    };

                case Permissions.UsersAndRoles:
                case Permissions.Multisys:
                case Permissions.Actions:
                case Permissions.Workflows:
                case Permissions.Documents:
                case Permissions.Messages:
                case Permissions.CostCenters:
                case Permissions.EnergyBenefits:
                case Permissions.MarketLocations:
                case Permissions.SwitchGroups:
                case Permissions.MeteringPoints:
                case Permissions.Plants:
                case Permissions.ReadSectors:
                case Permissions.PerformanceIndicators:
                case Permissions.Favorites:
                    return new AccessLevel[]
                    {
                        AccessLevel.Read,
                        AccessLevel.Edit,
                        AccessLevel.Full
                    };

                default:
                    return new AccessLevel[]
                    {
                        AccessLevel.Read,
                    };
            }
        }

        /// <summary>
        /// Maps the object type to its project permission and throws InvalidOperationException for
        /// any other type. It then combines the project level with the object's own read, edit and
        /// delete rules.
        /// </summary>
        public Dictionary<AccessLevel, bool> GetObjectPermissions(Obveza.VisualEnergy4.Definitions.Base.ObjectType objectType, Guid projectGuid, string id, string readRule, string editRule, string deleteRule, AuthorizingObject authorizingObject = AuthorizingObject.User)
        {
            Permissions permission;
            switch (objectType)
            {
                case Obveza.VisualEnergy4.Definitions.Base.ObjectType.CostCenter:
                    permission = Permissions.CostCenters;
                    break;
                case Obveza.VisualEnergy4.Definitions.Base.ObjectType.EnergyBenefit:
                    permission = Permissions.EnergyBenefits;
                    break;
                case Obveza.VisualEnergy4.Definitions.Base.ObjectType.LegalDocument:
                    permission = Permissions.Documents;
                    break;
                default:
                    throw new InvalidOperationException($"Invalid call of method GetObjectPermissions(...) for object type '{objectType}'");
            }

            var projectPermission = GetProjectPermission(id, permission, projectGuid, authorizingObject);

            // The three flags are cumulative: delete implies edit and edit implies read. For
            // example, with project level Edit and empty rules, Full is false, Edit is true and
            // Read is true.
            var canDelete = (projectPermission == AccessLevel.Full || MayDelete(id, deleteRule));
            var canEdit = (canDelete || projectPermission == AccessLevel.Edit || MayEdit(id, editRule));
            // Because MayRead treats an empty rule as open, canRead is true whenever readRule is
            // empty, whatever the project level.
            var canRead = (canEdit || projectPermission == AccessLevel.Read || MayRead(id, readRule));

            return new Dictionary<AccessLevel, bool>()
            {
                {AccessLevel.Full, canDelete},
                {AccessLevel.Edit, canEdit},
                {AccessLevel.Read, canRead},
            };
        }

        /// <summary>
        /// An empty read rule grants read access, because CheckRulePermission returns true for it.
        /// </summary>
        public bool MayRead(string userId, string rule)
        {
            return CheckRulePermission(userId, rule);
        }

        /// <summary>
        /// Unlike MayRead, an empty edit rule grants nothing, so edit rights must be stated
        /// explicitly.
        /// </summary>
        public bool MayEdit(string userId, string rule)
        {
            if (string.IsNullOrEmpty(rule))
            {
                return false;
            }
            return CheckRulePermission(userId, rule);
        }

        /// <summary>
        /// An empty delete rule grants nothing, the same as for editing.
        /// </summary>
        public bool MayDelete(string userId, string rule)
        {
            if (string.IsNullOrEmpty(rule))
            {
                return false;
            }
            return CheckRulePermission(userId, rule);
        }

        /// <summary>
        /// Returns true for an empty rule. Otherwise it grants access when the rule lists the user
        /// id or the Id of one of the user's roles, ignoring case. Role names are not matched here,
        /// unlike CheckProjectFolderPermission. The cache is loaded through GetAspNetUserRoles, and
        /// only when the user id is not listed.
        /// </summary>
        private bool CheckRulePermission(string userId, string rule)
        {
            if (string.IsNullOrEmpty(rule))
            {
                return true;
            }

            var users = AccessRule.SplitUsers(rule);
            var roles = AccessRule.SplitRoles(rule);

            var isUser = users.Any(x => x.Equals(userId, StringComparison.OrdinalIgnoreCase));
            if (isUser)
            {
                return true;
            }

            var userRoles = GetAspNetUserRoles(userId);
            foreach (var role in roles)
            {
                var isRole = userRoles.Any(x => x.RoleId.Equals(role, StringComparison.OrdinalIgnoreCase));
                if (isRole)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the display text for a global permission, with a fixed fallback text for values
        /// the switch does not name.
        /// </summary>
        public static string GetNameOfPermission(GlobalPermissions permission)
        {
            switch (permission)
            {
                case GlobalPermissions.None: return "Kein Zugriff";
                case GlobalPermissions.Administration: return "Administration";
                case GlobalPermissions.All: return "Vollzugriff";
            }
            return "(unbekannt)";
        }

        /// <summary>
        /// Display text for each project, location or medium permission; values not named fall
        /// through to the fallback text.
        /// </summary>
        public static string GetNameOfPermission(Permissions permission)
        {
            switch (permission)
            {
                case Permissions.None: return "Kein Zugriff";
                case Permissions.Settings: return "Eigenschaften";
                case Permissions.EditLicences: return "Lizenzen bearbeiten";
                case Permissions.AddLocation: return "Standort hinzufügen";
                case Permissions.AddMedium: return "Medium hinzufügen";
                case Permissions.UsersAndRoles: return "Benutzer, Rollen";
                case Permissions.MarketLocations: return "Marktlokationen";
                case Permissions.SwitchGroups: return "Schaltgruppen";
                case Permissions.Multisys: return "multisys-BM";
                case Permissions.Actions: return "Maßnahmen";
                case Permissions.Workflows: return "Workflows, Zeitpläne, Trigger";
                case Permissions.Documents: return "Dokumente";
                case Permissions.Messages: return "Meldungen";
                case Permissions.CostCenters: return "Kostenstellen";
                case Permissions.EnergyBenefits: return "Energienutzen";
                case Permissions.MeteringPoints: return "Zählpunkte";
                case Permissions.Plants: return "Verteilungen";
                case Permissions.ReadSectors: return "Ablesebereiche";
                case Permissions.PerformanceIndicators: return "Kennzahlen";
                case Permissions.Favorites: return "Favoriten";
                case Permissions.All: return "Vollzugriff";
            }
            return "(unbekannt)";
        }

        /// <summary>
        /// Display text for access levels, with the same fallback for values not named.
        /// </summary>
        public static string GetNameOfAccessLevel(AccessLevel accessLevel)
        {
            switch (accessLevel)
            {
                case AccessLevel.None: return "Kein Zugriff";
                case AccessLevel.Read: return "Lesen";
                case AccessLevel.Edit: return "Bearbeiten";
                case AccessLevel.Full: return "Vollständig";
                case AccessLevel.All: return "(alle)";
            }
            return "(unbekannt)";
        }

        /// <summary>
        /// Expects the cache to be filled already; every caller runs InitializeCache first. It
        /// keeps the rows for this permission and target type, then for each role compares TargetId
        /// with each pattern ignoring case and keeps the highest AccessLevel, cast to int, across
        /// all matches.
        /// </summary>
        private AccessLevel GetPermission(IEnumerable<string> roles, string targetType, Permissions permission, string[] patterns)
        {
            // The local variable shadows the field, so this.authorizations is needed to read the
            // cached list.
            var authorizations = this.authorizations.Where(x => x.Permission == permission && x.TargetType == targetType).ToArray();
            int level = 0;

            foreach (var role in roles)
            {
                var auths = authorizations.Where(x => x.RoleId.ToLower(CultureInfo.InvariantCulture) == role.ToLower(CultureInfo.InvariantCulture));
                if (auths.Count() > 0)
                {
                    foreach (var pattern in patterns)
                    {
                        var auth = auths.Where(x => x.TargetId.ToLower(CultureInfo.InvariantCulture) == pattern.ToLower(CultureInfo.InvariantCulture));
                        if (auth.Count() > 0)
                        {
                            level = Math.Max(level, auth.Max(x => (int)x.AccessLevel));
                            // Once the level reaches 4, both loops stop and the remaining patterns
                            // and roles are not checked.
                            if (level >= 4) break;
                        }
                    }
                    if (level >= 4) break;
                }
            }
            return (AccessLevel)level;
        }
    }
}
