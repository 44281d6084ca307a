/*
 * Wraps the ASP.NET Membership and Roles providers to manage users, roles and per-object
 * permissions, and to build and parse the textual access rules used elsewhere. Per-object
 * permissions are plain provider roles whose names join a permission abbreviation, the object type
 * and the object's GUID, and GetObjectRoles is the single place that composes them.
 * CheckApplicationPermission looks a permission up in those composed names and asks the role
 * provider about membership, and GetRoleName parses the same names back into display text. Setup
 * methods create the default roles and users before the default memberships that link them. Rules
 * are strings of I:"user" and R:"role" terms joined by " OR ", which the Build and Split methods
 * turn into strings and back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using System.Diagnostics;
using System.Web;
using System.Web.Security;

using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Security
{
  public static class SecurityManager
  {
    #region Attributes

    // the name of the role for a project manager
    private const string RoleProjectManager = "ProjectManager";
    // the name of the role for a user with a static password
    private const string RoleStaticPassword = "StaticPassword";
    // the name of the system administrator
    public const string RoleSysAdmin = "SysAdmin";
    // the obveza support user
    private const string UserObvezaSupport = "OBVEZA Support";
    /// <summary>
    /// Not among the default roles, so CreateDefaultRoles never creates it and IsDefaultRole
    /// returns false for it.
    /// </summary>
    private const string RoleOBVEZAExpert = "kbrexpert";
    private const string RoleNWR = "nwr";
    /// <summary>
    /// Names that IsSystemUser treats as system users, which DeleteUser refuses to delete; the
    /// comparison is case-sensitive.
    /// </summary>
    private static readonly List<string> defaultUsers = new List<string>(new string[] { UserObvezaSupport });

    /// <summary>
    /// Paired with defaultUsers by position, so the Nth entry is the password CreateDefaultUsers
    /// uses for the Nth default user; both lists must keep the same length and order.
    /// </summary>
    private static readonly string[] Passwords = new string[]{
      "<DEFAULT_USER_PASSWORD>"
    };
    /// <summary>
    /// Roles that CreateDefaultRoles ensures exist and that GetRoleName and GetRoleShortName map to
    /// fixed labels; the static-password role is left out.
    /// </summary>
    private static readonly List<string> defaultRoles = new List<string>(new string[] { RoleSysAdmin, RoleProjectManager });

    /// <summary>
    /// Filled once in the static constructor with one rule string per ApplicationRules value.
    /// </summary>
    private static readonly Dictionary<ApplicationRules, string> defaultRules;
    /// <summary>
    /// Rule strings wrap their terms in parentheses and leave role names unquoted; SplitMixedRule
    /// strips both, so "(R:ProjectManager)" yields the role ProjectManager.
    /// </summary>
    private const string RuleManageAllProjects = "(R:ProjectManager)";
    private const string RuleManageSymbolLibrary = "(R:ProjectManager)";
    private const string RuleManageUsers = "(R:SysAdmin OR R:ProjectManager)";

    /// <summary>
    /// Each entry is a pair of user name at index 0 and role name at index 1, applied by
    /// CreateDefaultRoleMembership.
    /// </summary>
    private static readonly List<string[]> DefaultRoleMemberships = new List<string[]>(new string[][]{
      new string[]{
        UserObvezaSupport,
        RoleSysAdmin
      },
			new string[]{
        UserObvezaSupport,
        RoleProjectManager
      }
    });

    #endregion Attributes


    #region Properties

    /// <summary>
    /// Returns the shared list itself, so any change a caller makes also changes what IsDefaultRole
    /// and CreateDefaultRoles see.
    /// </summary>
    public static List<string> DefaultRoles
    {
      get { return defaultRoles; }
    }

    public static Dictionary<ApplicationRules, string> DefaultRules
    {
      get { return defaultRules; }
    }

    /// <summary>
    /// Returns the shared list itself, so changes a caller makes affect IsSystemUser, DeleteUser
    /// and CreateDefaultUsers.
    /// </summary>
    public static List<string> DefaultUsers
    {
      get
      {
        return defaultUsers;
      }
    }

    public static string ProviderName
    {
      get
      {
        // Name of the Membership provider configured as the default for the application.
        return Membership.Provider.Name;
      }
    }

    #endregion Properties


    #region Constructors and Destructor

    /// <summary>
    /// The exception is logged with event id 99 and rethrown, so a failure here leaves the whole
    /// class unusable, because a static constructor that throws makes every later access fail with
    /// a TypeInitializationException.
    /// </summary>
    static SecurityManager()
    {
      try
      {
        defaultRules = new Dictionary<ApplicationRules, string>();
        defaultRules.Add(ApplicationRules.ManageUsers, RuleManageUsers);
        defaultRules.Add(ApplicationRules.ManageAllProjects, RuleManageAllProjects);
        defaultRules.Add(ApplicationRules.ManageSymbolLibrary, RuleManageSymbolLibrary);
      }
      catch (Exception ex)
      {
        Log.LogEntry(99, ex.ToString(), LogCategories.Troubleshooting | LogCategories.DataAccess, TraceEventType.Warning);
        throw;
      }
    }

    #endregion Constructors and Destructor


    #region public Methods

    public static void AddUserToProjectManagerRole(string userName)
    {
      Roles.AddUserToRole(userName, RoleProjectManager);
    }

    public static void AddUserToNWRRole(string userName)
    {
      Roles.AddUserToRole(userName, RoleNWR);
    }

    public static void AddUserToOBVEZAExpertRole(string userName)
    {
      Roles.AddUserToRole(userName, RoleOBVEZAExpert);
    }

    /// <summary>
    /// Add the user to a Role
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="role"></param>
    public static void AddUserToRole(string userName, string role)
    {
      Roles.AddUserToRole(userName, role);
    }

    /// <summary>
    /// Checks membership first, so a role the user already holds is skipped and not passed again to
    /// the provider; roles that are not held are added one call at a time.
    /// </summary>
    public static void AddUserToRoles(string userName, string[] roles)
    {
      foreach (var role in roles)
      {
        if (!(IsUserInRole(userName, role)))
        {
          Roles.AddUserToRole(userName, role);
        }
      }
    }

    public static void AddUserToStaticPasswordRole(string userName)
    {
      Roles.AddUserToRole(userName, RoleStaticPassword);
    }

    public static void AddUserToSysAdminRole(string userName)
    {
      Roles.AddUserToRole(userName, RoleSysAdmin);
    }

    /// <summary>
    /// Joins the user terms and role terms with " OR ", adding the separator only when both parts
    /// exist. For users ["u1"] and roles ["SysAdmin"] the result is I:"u1" OR R:"SysAdmin"; if both
    /// arrays are empty it returns "". Neither array may be null.
    /// </summary>
    public static string BuildMixedRule(string[] users, string[] roles)
    {
      StringBuilder rule = new StringBuilder();

      if (users.Length > 0)
      {
        rule.Append(BuildRule(users));
      }

      if ((users.Length > 0) && (roles.Length > 0))
      {
        rule.Append(" OR ");
      }

      if (roles.Length > 0)
      {
        rule.Append(BuildRolesRule(roles));
      }

      return rule.ToString();
    }

    /// <summary>
    /// Each role becomes R:"name" and the terms are joined by " OR ", so ["A","B"] gives R:"A" OR
    /// R:"B". No parentheses are added.
    /// </summary>
    public static string BuildRolesRule(string[] roles)
    {
      StringBuilder rule = new StringBuilder();

      foreach (string role in roles)
      {
        if (rule.Length > 0)
        {
          rule.Append(" OR ");
        }
        rule.Append("R:\"" + role + "\"");
      }

      return rule.ToString();
    }

    /// <summary>
    /// Same form as BuildRolesRule, but each entry becomes a user term I:"name".
    /// </summary>
    public static string BuildRule(string[] users)
    {
      StringBuilder rule = new StringBuilder();

      foreach (string user in users)
      {
        if (rule.Length > 0)
        {
          rule.Append(" OR ");
        }
        rule.Append("I:\"" + user + "\"");
      }

      return rule.ToString();
    }

    public static bool ChangePassword(string userName, string oldPassword, string newPassword)
    {
      var user = Membership.GetUser(userName);

      // Returns false both when the user does not exist and when the provider rejects the change.
      return (user != null) && (user.ChangePassword(oldPassword, newPassword));
    }

    /// <summary>
    /// Resolves the requested permission to the role name composed by GetObjectRoles for that
    /// object, then asks the role provider whether the user holds that role. A permission the
    /// object type does not define, such as ProjectManager on a Location, yields false instead of
    /// an error.
    /// </summary>
    public static bool CheckApplicationPermission(string userName, ObjectType objectType, Guid guid, ObjectPermissions permission)
    {
      string role;

      switch (permission)
      {
        case ObjectPermissions.None:
          return false;
        case ObjectPermissions.NetworkManager:
        case ObjectPermissions.EnergyDataManager:
        case ObjectPermissions.NetworkReader:
        case ObjectPermissions.NetworkWriter:
        case ObjectPermissions.EnergyDataReader:
        case ObjectPermissions.Public:
        case ObjectPermissions.ProjectManager:
          // The role dictionary is built again by the lookup below; both calls compose the same
          // names from the same type and GUID.
          if (!GetObjectRoles(objectType, guid).ContainsKey(permission))
          {
            return false;
          }
          role = GetObjectRoles(objectType, guid)[permission];
          return IsUserInRole(userName, role);
        // Any succeeds as soon as the user holds one of the object's roles; an object type without
        // roles gives an empty dictionary and so false.
        case ObjectPermissions.Any:
          foreach (var roleName in GetObjectRoles(objectType, guid).Values)
          {
            if (IsUserInRole(userName, roleName))
            {
              return true;
            }
          }
          break;
      }
      return false;
    }

    /// <summary>
    /// Expects the users and roles to exist already, so it should run after CreateDefaultRoles and
    /// CreateDefaultUsers. Pairs already in place are skipped, which makes repeated runs harmless.
    /// </summary>
    public static void CreateDefaultRoleMembership()
    {
      foreach (var membership in DefaultRoleMemberships)
      {
        if (!(Roles.IsUserInRole(membership[0], membership[1])))
        {
          Roles.AddUserToRole(membership[0], membership[1]);
        }
      }
    }

    public static void CreateDefaultRoles()
    {
      foreach (var role in DefaultRoles)
      {
        if (!(RoleExists(role)))
        {
          CreateRole(role);
        }
      }
    }

    /// <summary>
    /// A user is created only when logging in with its paired password fails; the index i keeps
    /// DefaultUsers and Passwords in step.
    /// </summary>
    public static void CreateDefaultUsers()
    {
      var i = 0;
      foreach (string user in DefaultUsers)
      {
        if (!(Membership.ValidateUser(user, Passwords[i])))
        {
          Membership.CreateUser(user, Passwords[i]);
        }
        i++;
      }
    }

    public static void CreateRole(string roleName)
    {
      Roles.CreateRole(roleName);
    }

    /// <summary>
    /// Creates an approved user through the provider and turns each failure status into a
    /// MembershipCreateUserException with a resource message. On success it sets the last-activity
    /// date, stores the comment if one is given and saves the user before wrapping it in a User.
    /// </summary>
    public static User CreateUser(string name, string email, string password, string comment)
    {
      MembershipCreateStatus status;

      // The password question and answer are passed as fixed values, and the user is created
      // approved.
      MembershipUser membershipUser = Membership.CreateUser(name, password, email, "was is", "nix", true, out status);

      switch (status)
      {
        case MembershipCreateStatus.DuplicateEmail:
          throw new MembershipCreateUserException(string.Format(Resources.Membership_DuplicateEmail_Pattern, email));
        case MembershipCreateStatus.DuplicateProviderUserKey:
          throw new MembershipCreateUserException(Resources.Membership_DuplicateProviderUserKey);
        case MembershipCreateStatus.DuplicateUserName:
          throw new MembershipCreateUserException(string.Format(Resources.Membership_DuplicateUserName_Pattern, name));
        case MembershipCreateStatus.InvalidAnswer:
          throw new MembershipCreateUserException(Resources.Membership_InvalidAnswer);
        case MembershipCreateStatus.InvalidEmail:
          throw new MembershipCreateUserException(string.Format(Resources.Membership_InvalidEmail, email));
        case MembershipCreateStatus.InvalidPassword:
          throw new MembershipCreateUserException(Resources.Membership_InvalidPassword);
        case MembershipCreateStatus.InvalidProviderUserKey:
          throw new MembershipCreateUserException(Resources.Membership_InvalidProviderUserKey);
        case MembershipCreateStatus.InvalidQuestion:
          throw new MembershipCreateUserException(Resources.Membership_InvalidQuestion);
        case MembershipCreateStatus.InvalidUserName:
          throw new MembershipCreateUserException(string.Format(Resources.Membership_InvalidUserName_Pattern, name));
        case MembershipCreateStatus.ProviderError:
          throw new MembershipCreateUserException(string.Format(Resources.Membership_ProviderError, name));
        case MembershipCreateStatus.Success:
          membershipUser.LastActivityDate = new DateTime(2000, 1, 1); // workaround for faulty wizard introducing false last activity date
          if (!string.IsNullOrEmpty(comment))
          {
            membershipUser.Comment = comment;
          }
          // Needed because the date and comment are set on the in-memory object after creation;
          // without this call the provider does not persist them.
          Membership.UpdateUser(membershipUser);

          return new User(membershipUser);
        case MembershipCreateStatus.UserRejected:
          throw new MembershipCreateUserException(string.Format(Resources.Membership_UserRejected_Pattern, name));
        default:
          throw new MembershipCreateUserException(Resources.Membership_UnknownMembershipCreateStatus);
      }
    }

    public static User CreateUser(string name, string email, string password)
    {
      // The empty comment makes the full overload skip setting a comment.
      return CreateUser(name, email, password, "");
    }

    public static bool DeleteUser(string userName)
    {
      // The default users cannot be deleted; this throws a plain Exception instead of returning
      // false.
      if (IsSystemUser(userName))
      {
        throw new Exception(string.Format("Der Anwender {0} kann nicht gelöscht werden!", userName));
      }

      return Membership.DeleteUser(userName);
    }

    public static string[] GetAllRoles()
    {
      return Roles.GetAllRoles();
    }

    /// <summary>
    /// Looks each user up again through GetUser so that every entry carries its role list; users
    /// that can no longer be found are left out.
    /// </summary>
    public static ReadOnlyCollection<User> GetAllUsers()
    {
      var users = new List<User>();

      var membershipUsers = Membership.GetAllUsers();

      foreach (MembershipUser user in membershipUsers)
      {
        var userx = GetUser(user.UserName);

        if (userx != null)
        {
          users.Add(userx);
        }
      }

      return users.AsReadOnly();
    }

    /// <summary>
    /// Composes the role name for each permission an object type supports as abbreviation, type
    /// name and GUID in "N" form, for example "EDR Project " followed by 32 hex digits without
    /// hyphens. Projects get seven roles including ProjectManager; Location and DistributionPlan
    /// get the same set without it; any other type gets an empty dictionary.
    /// </summary>
    public static Dictionary<ObjectPermissions, string> GetObjectRoles(ObjectType objectType, Guid guid)
    {
      var roles = new Dictionary<ObjectPermissions, string>();

      switch (objectType)
      {
        case ObjectType.Project:
          roles.Add(ObjectPermissions.ProjectManager, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.ProjectManager), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.EnergyDataReader, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.EnergyDataReader), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.EnergyDataManager, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.EnergyDataManager), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.NetworkReader, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.NetworkReader), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.NetworkWriter, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.NetworkWriter), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.NetworkManager, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.NetworkManager), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.Public, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.Public), objectType, guid.ToString("N")));
          break;
        case ObjectType.Location:
        case ObjectType.DistributionPlan:
          roles.Add(ObjectPermissions.EnergyDataReader, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.EnergyDataReader), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.EnergyDataManager, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.EnergyDataManager), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.NetworkReader, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.NetworkReader), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.NetworkWriter, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.NetworkWriter), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.NetworkManager, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.NetworkManager), objectType, guid.ToString("N")));
          roles.Add(ObjectPermissions.Public, string.Format("{0} {1} {2}", GetInternalPermissionShortName(ObjectPermissions.Public), objectType, guid.ToString("N")));
          break;
        default:
          return roles;
      }

      return roles;
    }

    /// <summary>
    /// Turns a role name into display text. Default roles get fixed German labels, and composed
    /// object roles are split on spaces and, when they have exactly three parts, mapped by
    /// abbreviation and type name to a resource string. Anything else is returned unchanged. For
    /// example, "NWR Location" followed by a GUID returns Resources.RoleName_Location_NWR.
    /// </summary>
    public static string GetRoleName(string roleName)
    {
      if (IsDefaultRole(roleName))
      {
        switch (roleName)
        {
          case RoleSysAdmin:
            return "Systemadministrator";
          case RoleProjectManager:
            return "Projektmanager";
          // The static-password role is not a default role, so this branch cannot be reached from
          // IsDefaultRole.
          case RoleStaticPassword:
            return "Statisches Passwort";
          default:
            return roleName;
        }
      }

      var array = roleName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

      // Only names of the form abbreviation, type and GUID are treated as object roles; anything
      // else, including custom roles containing spaces, falls through unchanged.
      if (array.Length != 3)
      {
        return roleName;
      }

      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.EnergyDataManager))
      {
        switch (array[1])
        {
          case "Project":
            return Resources.RoleName_Project_EDM;
          case "Location":
            return Resources.RoleName_Location_EDM;
          case "DistributionPlan":
            return Resources.RoleName_DistributionPlan_EDM;
          default:
            return roleName;
        }
      }

      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.EnergyDataReader))
      {
        switch (array[1])
        {
          case "Project":
            return Resources.RoleName_Project_EDR;
          case "Location":
            return Resources.RoleName_Location_EDR;
          case "DistributionPlan":
            return Resources.RoleName_DistributionPlan_EDR;
          default:
            return roleName;
        }
      }

      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.NetworkManager))
      {
        switch (array[1])
        {
          case "Project":
            return Resources.RoleName_Project_NWM;
          case "Location":
            return Resources.RoleName_Location_NWM;
          case "DistributionPlan":
            return Resources.RoleName_DistributionPlan_NWM;
          default:
            return roleName;
        }
      }

      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.NetworkWriter))
      {
        switch (array[1])
        {
          case "Project":
            return Resources.RoleName_Project_NWW;
          case "Location":
            return Resources.RoleName_Location_NWW;
          case "DistributionPlan":
            return Resources.RoleName_DistributionPlan_NWW;
          default:
            return roleName;
        }
      }

      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.NetworkReader))
      {
        switch (array[1])
        {
          case "Project":
            return Resources.RoleName_Project_NWR;
          case "Location":
            return Resources.RoleName_Location_NWR;
          case "DistributionPlan":
            return Resources.RoleName_DistributionPlan_NWR;
          default:
            return roleName;
        }
      }

      // Project-manager roles are composed only for projects, so other type names are returned
      // unchanged.
      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.ProjectManager))
      {
        if (array[1] == "Project")
        {
          return Resources.RoleName_Project_PM;
        }

        return roleName;
      }

      if (array[0] == GetInternalPermissionShortName(ObjectPermissions.Public))
      {
        switch (array[1])
        {
          case "Project":
            return Resources.RoleName_Project_P;
          case "Location":
            return Resources.RoleName_Location_P;
          case "DistributionPlan":
            return Resources.RoleName_DistributionPlan_P;
          default:
            return roleName;
        }
      }

      return roleName;
    }

    public static string[] GetRolesForUser(string userName)
    {
      return Roles.GetRolesForUser(userName);
    }

    /// <summary>
    /// Default roles map to fixed two-letter codes. For three-part object role names the first part
    /// is returned as stored, so a network-manager role yields the internal NWM, not the public
    /// NDF; other names come back unchanged.
    /// </summary>
    public static string GetRoleShortName(string roleName)
    {
      if (IsDefaultRole(roleName))
      {
        switch (roleName)
        {
          case RoleSysAdmin:
            return "SA";
          case RoleProjectManager:
            return "PM";
          case RoleStaticPassword:
            return "SP";
          default:
            return roleName;
        }
      }

      var array = roleName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

      if (array.Length != 3)
      {
        return roleName;
      }

      switch (array[0])
      {
        case "EDM":
          return array[0];
        case "EDR":
          return array[0];
        case "NDF":
          return array[0];
        case "NDW":
          return array[0];
        case "NDR":
          return array[0];
        case "PM":
          return array[0];
        case "P":
          return array[0];
        default:
          return array[0];
      }
    }

    /// <summary>
    /// Returns null for an unknown user; otherwise the wrapper's Roles list is filled from the role
    /// provider.
    /// </summary>
    public static User GetUser(string userName)
    {
      var user = Membership.GetUser(userName);

      if (user == null)
      {
        return null;
      }

      var userx = new User(user)
      {
        Roles = new List<string>(GetRolesForUser(userName))
      };

      return userx;
    }

    public static string[] GetUsersInRole(string roleName)
    {
      return Roles.GetUsersInRole(roleName);
    }

    public static bool IsDefaultRole(string roleName)
    {
      // Exact, case-sensitive match against the default roles list.
      return DefaultRoles.Contains(roleName);
    }

    public static bool IsSystemUser(string userName)
    {
      return DefaultUsers.Contains(userName);
    }

    public static bool IsUserInRole(string userName, string roleName)
    {
      return Roles.IsUserInRole(userName, roleName);
    }

    public static bool IsUserInStaticPasswordRole(string userName)
    {
      return Roles.IsUserInRole(userName, RoleStaticPassword);
    }

    public static bool IsUserProjectManager(string userName)
    {
      return Roles.IsUserInRole(userName, RoleProjectManager);
    }

    public static bool IsUserSysAdmin(string userName)
    {
      return Roles.IsUserInRole(userName, RoleSysAdmin);
    }

    public static bool IsUserOBVEZAExpert(string userName)
    {
      return Roles.IsUserInRole(userName, RoleOBVEZAExpert);
    }

    public static bool IsUserNWR(string userName)
    {
      return Roles.IsUserInRole(userName, RoleNWR);
    }

    public static bool RemoveRole(string roleName)
    {
      // Passing false deletes the role even when users are still assigned to it.
      return Roles.DeleteRole(roleName, false);
    }

    public static bool RemoveRole(string roleName, bool throwOnPopulatedRole)
    {
      return Roles.DeleteRole(roleName, throwOnPopulatedRole);
    }

    public static void RemoveUserFromProjectManagerRole(string userName)
    {
      Roles.RemoveUserFromRole(userName, RoleProjectManager);
    }

    public static void RemoveUserFromNWRRole(string userName)
    {
      Roles.RemoveUserFromRole(userName, RoleNWR);
    }

    public static void RemoveUserFromOBVEZAExpertRole(string userName)
    {
      Roles.RemoveUserFromRole(userName, RoleOBVEZAExpert);
    }

    public static void RemoveUserFromRole(string userName, string roleName)
    {
      Roles.RemoveUserFromRole(userName, roleName);
    }

    public static void RemoveUserFromRoles(string userName, string[] roleNames)
    {
      Roles.RemoveUserFromRoles(userName, roleNames);
    }

    public static void RemoveUserFromStaticPasswordRole(string userName)
    {
      Roles.RemoveUserFromRole(userName, RoleStaticPassword);
    }

    public static void RemoveUserFromSysAdminRole(string userName)
    {
      Roles.RemoveUserFromRole(userName, RoleSysAdmin);
    }

    public static void RemoveUsersFromRole(string[] userNames, string roleName)
    {
      Roles.RemoveUsersFromRole(userNames, roleName);
    }

    public static void RemoveUsersFromRoles(string[] userNames, string[] roleNames)
    {
      Roles.RemoveUsersFromRoles(userNames, roleNames);
    }

    public static bool RoleExists(string roleName)
    {
      return Roles.RoleExists(roleName);
    }

    /// <summary>
    /// Strips every parenthesis, splits on " OR " and sorts each term by its I:/i: or R:/r: prefix,
    /// removing the prefix and quotes and trimming spaces. "(I:\"u1\" OR R:SysAdmin)" gives users
    /// ["u1"] and roles ["SysAdmin"]. Terms with neither prefix are dropped, and a null or empty
    /// rule gives two empty arrays.
    /// </summary>
    public static void SplitMixedRule(string rule, out string[] users, out string[] roles)
    {
      var userList = new List<string>();
      var roleList = new List<string>();

      if (!(string.IsNullOrEmpty(rule)))
      {
        rule = rule.Replace("(", "");
        rule = rule.Replace(")", "");

        foreach (string component in rule.Split(new string[] { " OR " }, StringSplitOptions.RemoveEmptyEntries))
        {
          if (component.Contains("i:"))
          {
            var comp = component.Replace("i:", "");
            comp = comp.Replace("\"", "");
            userList.Add(comp.Trim());
          }
          else if (component.Contains("I:"))
          {
            var comp = component.Replace("I:", "");
            comp = comp.Replace("\"", "");
            userList.Add(comp.Trim());
          }
          else if (component.Contains("r:"))
          {
            var comp = component.Replace("r:", "");
            comp = comp.Replace("\"", "");
            roleList.Add(comp.Trim());
          }
          else if (component.Contains("R:"))
          {
            var comp = component.Replace("R:", "");
            comp = comp.Replace("\"", "");
            roleList.Add(comp.Trim());
          }
        }
      }

      users = userList.ToArray();
      roles = roleList.ToArray();
    }

    /// <summary>
    /// Treats every term as a user: only the I: prefix and quotes are stripped, so an R: term stays
    /// in the output with its prefix.
    /// </summary>
    public static string[] SplitRule(string rule)
    {
      var list = new List<string>();

      if (!(string.IsNullOrEmpty(rule)))
      {
        rule = rule.Replace("(", "");
        rule = rule.Replace(")", "");

        foreach (string user in rule.Split(new string[] { " OR " }, StringSplitOptions.RemoveEmptyEntries))
        {
          var userx = user.Replace("I:", "");
          userx = userx.Replace("\"", "");
          list.Add(userx.Trim());
        }
      }

      return list.ToArray();
    }

    /// <summary>
    /// Copies only the comment and e-mail onto the stored user; returns false when no user of that
    /// name exists.
    /// </summary>
    public static bool UpdateUser(User user)
    {
      try
      {
        var member = Membership.GetUser(user.Name);

        if (member != null)
        {
          member.Comment = user.Comment;
          member.Email = user.Email;

          Membership.UpdateUser(member);

          return true;
        }

        return false;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Merges the default users and roles into an existing rule, comparing names
    /// case-insensitively, and rebuilds it in quoted form without parentheses; an empty rule is
    /// built from the defaults alone. For the rule I:"u1", default users ["u2"] and default roles
    /// ["SysAdmin"] the result is I:"u1" OR I:"u2" OR R:"SysAdmin".
    /// </summary>
    public static string ValidateRule(string rule, string[] defaultUsers, string[] defaultRoles)
    {
      if (defaultUsers == null)
      {
        throw new ArgumentNullException("defaultUsers", Resources.SecurityManager_ValidateRule_The_argument__defaultUsers__may_not_be_null_);
      }

      if (defaultRoles == null)
      {
        throw new ArgumentNullException("defaultRoles", Resources.SecurityManager_ValidateRule_The_argument__defaultUsers__may_not_be_null_);
      }

      if (string.IsNullOrEmpty(rule))
      {
        rule = BuildMixedRule(defaultUsers, defaultRoles);
      }
      else
      {
        string[] users;
        string[] roles;

        SplitMixedRule(rule, out users, out roles);

        // Names parsed from the rule keep their place ahead of any defaults appended after them.
        var userList = new List<string>(users);

        foreach (var userName in defaultUsers)
        {
          if (!(userList.Contains(userName.ToLower(), StringComparer.OrdinalIgnoreCase)))
          {
            userList.Add(userName);
          }
        }

        var roleList = new List<string>(roles);

        foreach (var roleName in defaultRoles)
        {
          if (!(roleList.Contains(roleName.ToLower(), StringComparer.OrdinalIgnoreCase)))
          {
            roleList.Add(roleName);
          }
        }

        rule = BuildMixedRule(userList.ToArray(), roleList.ToArray());
      }

      return rule;
    }

    public static bool ValidateUser(string userName, string password)
    {
      return Membership.ValidateUser(userName, password);
    }

    #endregion public Methods


    #region internal methods

    /// <summary>
    /// Each of the following checks fixes one permission and forwards to
    /// CheckApplicationPermission, taking the object either as type and GUID or as an ObjectInfo.
    /// </summary>
    internal static bool IsEnergyDataManager(string userName, ObjectType objectType, Guid guid)
    {
      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.EnergyDataManager);
    }

    internal static bool IsEnergyDataManager(string userName, ObjectInfo objectInfo)
    {
      return CheckApplicationPermission(userName, objectInfo.ObjectType, objectInfo.Guid, ObjectPermissions.EnergyDataManager);
    }

    internal static bool IsEnergyDataReader(string userName, ObjectType objectType, Guid guid)
    {
      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.EnergyDataReader);
    }

    internal static bool IsEnergyDataReader(string userName, ObjectInfo objectInfo)
    {
      return CheckApplicationPermission(userName, objectInfo.ObjectType, objectInfo.Guid, ObjectPermissions.EnergyDataReader);
    }

    internal static bool IsInAnyRole(string userName, ObjectInfo objectInfo)
    {
      return CheckApplicationPermission(userName, objectInfo.ObjectType, objectInfo.Guid, ObjectPermissions.Any);
    }

    internal static bool IsInAnyRole(string userName, ObjectType objectType, Guid guid)
    {
      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.Any);
    }

    internal static bool IsNetworkManager(string userName, ObjectInfo objectInfo)
    {
      return CheckApplicationPermission(userName, objectInfo.ObjectType, objectInfo.Guid, ObjectPermissions.NetworkManager);
    }

    internal static bool IsNetworkManager(string userName, ObjectType objectType, Guid guid)
    {
      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.NetworkManager);
    }

    internal static bool IsNetworkReader(string userName, ObjectInfo objectInfo)
    {
      return CheckApplicationPermission(userName, objectInfo.ObjectType, objectInfo.Guid, ObjectPermissions.NetworkReader);
    }

    internal static bool IsNetworkReader(string userName, ObjectType objectType, Guid guid)
    {
      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.NetworkReader);
    }

    internal static bool IsNetworkWriter(string userName, ObjectType objectType, Guid guid)
    {
      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.NetworkWriter);
    }

    internal static bool IsNetworkWriter(string userName, ObjectInfo objectInfo)
    {
      return CheckApplicationPermission(userName, objectInfo.ObjectType, objectInfo.Guid, ObjectPermissions.NetworkWriter);
    }

    internal static bool IsProjectManager(string userName, ObjectType objectType, Guid guid)
    {
      // Returns false early for non-project objects, which never have a project-manager role.
      if (objectType != ObjectType.Project)
      {
        return false;
      }

      return CheckApplicationPermission(userName, objectType, guid, ObjectPermissions.ProjectManager);
    }

    internal static bool IsProjectManager(string userName, ObjectInfo objectInfo)
    {
      return IsProjectManager(userName, objectInfo.ObjectType, objectInfo.Guid);
    }

    #endregion internal methods


    #region Helper methods

    /// <summary>
    /// These abbreviations are the first part of every composed object role name, so changing one
    /// orphans the roles already stored under the old name. None and Any have no abbreviation and
    /// throw.
    /// </summary>
    public static string GetInternalPermissionShortName(ObjectPermissions objectPermission)
    {
      switch (objectPermission)
      {
        case ObjectPermissions.NetworkManager:
          return "NWM";
        case ObjectPermissions.EnergyDataManager:
          return "EDM";
        case ObjectPermissions.NetworkReader:
          return "NWR";
        case ObjectPermissions.NetworkWriter:
          return "NWW";
        case ObjectPermissions.EnergyDataReader:
          return "EDR";
        case ObjectPermissions.Public:
          return "P";
        case ObjectPermissions.ProjectManager:
          return "PM";
        default:
          throw new InvalidOperationException(string.Format("Method call to {0} with argument {1} is invalid!", "GetInternalPermissionShortName", objectPermission));
      }
    }

    /// <summary>
    /// Display abbreviations; the three network permissions differ from the internal ones (NDF,
    /// NDR, NDW instead of NWM, NWR, NWW), while the others match. None and Any throw.
    /// </summary>
    public static string GetPublicPermissionShortName(ObjectPermissions objectPermission)
    {
      switch (objectPermission)
      {
        case ObjectPermissions.NetworkManager:
          return "NDF"; // Network Definition      
        case ObjectPermissions.EnergyDataManager:
          return "EDM";
        case ObjectPermissions.NetworkReader:
          return "NDR"; // Network Definition Reader
        case ObjectPermissions.NetworkWriter:
          return "NDW"; // Network Defintion Writer
        case ObjectPermissions.EnergyDataReader:
          return "EDR";
        case ObjectPermissions.Public:
          return "P";
        case ObjectPermissions.ProjectManager:
          return "PM";
        default:
          throw new InvalidOperationException(string.Format("Method call to {0} with argument {1} is invalid!", "GetPublicPermissionShortName", objectPermission));
      }
    }

    #endregion Helper methods
  }
}
