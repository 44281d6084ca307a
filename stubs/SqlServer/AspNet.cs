// Stands in for the ASP.NET membership and role schema (aspnet_* procedures) that Mono's
// SqlMembershipProvider and SqlRoleProvider call, over the tables aspnet_Applications, aspnet_Users,
// aspnet_Membership, aspnet_Roles and aspnet_UsersInRoles of the LocalSqlServer catalog. Passwords are
// hashed by the provider; they are stored as given. Answers use the schema's return codes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn.SqlServer
{
    static partial class Procedures
    {
        static readonly DateTime Never = new DateTime(1754, 1, 1);
        static readonly string[] MemberColumns = { "Email", "PasswordQuestion", "Comment", "IsApproved", "CreateDate", "LastLoginDate",
            "LastActivityDate", "LastPasswordChangedDate", "UserId", "IsLockedOut", "LastLockoutDate" };

        static void AspNet()
        {
            Special["aspnet_CheckSchemaVersion"] = c => c.Status = (string)c["CompatibleSchemaVersion"] == "1" ? 0 : 1;
            Special["aspnet_Membership_CreateUser"] = c =>
            {
                Row app = Application(c, true), user = User(c, (string)c["UserName"]);
                if (user != null && Member(c, user) != null)
                {
                    c.Status = 6;
                    return;
                }
                if (DuplicateEmail(c, app, null))
                {
                    c.Status = 7;
                    return;
                }
                user = user ?? NewUser(c, app, (string)c["UserName"], (DateTime)c["CreateDate"]);
                Put(c, "aspnet_Membership", null, "UserId", user.Get("UserId"), "ApplicationId", app.Get("ApplicationId"),
                    "Password", c["Password"], "PasswordSalt", c["PasswordSalt"], "PasswordFormat", c["PasswordFormat"],
                    "Email", c["Email"], "PasswordQuestion", c["PasswordQuestion"], "PasswordAnswer", c["PasswordAnswer"],
                    "IsApproved", c["IsApproved"], "IsLockedOut", false, "CreateDate", c["CreateDate"], "LastLoginDate", c["CreateDate"],
                    "LastPasswordChangedDate", c["CreateDate"], "LastLockoutDate", Never, "FailedPasswordAttemptCount", 0,
                    "FailedPasswordAttemptWindowStart", Never, "FailedPasswordAnswerAttemptCount", 0, "Comment", null);
                c.Find("UserId").Value = user.Get("UserId");
            };
            Special["aspnet_Membership_GetPasswordWithFormat"] = c => WithMember(c, (user, member) =>
            {
                var rs = new ResultSet();
                foreach (string col in new[] { "Password", "PasswordFormat", "PasswordSalt", "FailedPasswordAttemptCount",
                    "FailedPasswordAnswerAttemptCount", "IsApproved", "LastLoginDate" })
                    rs.Column(col, c.Db.Table("aspnet_Membership").Types[col]);
                rs.Column("LastActivityDate", typeof(DateTime));
                rs.Rows.Add(rs.Names.Take(7).Select(member.Get).Concat(new[] { user.Get("LastActivityDate") }).ToArray());
                c.Results.Add(rs);
                if (Equals(c["UpdateLastLoginActivityDate"], true) && Equals(member.Get("IsApproved"), true))
                {
                    Put(c, "aspnet_Membership", member, "LastLoginDate", c["CurrentTimeUtc"]);
                    Put(c, "aspnet_Users", user, "LastActivityDate", c["CurrentTimeUtc"]);
                }
            });
            Special["aspnet_Membership_UpdateUserInfo"] = c => WithMember(c, (user, member) =>
            {
                var now = (DateTime)c["CurrentTimeUtc"];
                if (Equals(c["IsPasswordCorrect"], true))
                {
                    Put(c, "aspnet_Membership", member, "FailedPasswordAttemptCount", 0, "FailedPasswordAttemptWindowStart", Never);
                    if (Equals(c["UpdateLastLoginActivityDate"], true))
                    {
                        Put(c, "aspnet_Membership", member, "LastLoginDate", c["LastLoginDate"]);
                        Put(c, "aspnet_Users", user, "LastActivityDate", c["LastActivityDate"]);
                    }
                    return;
                }
                int failed = (int)member.Get("FailedPasswordAttemptCount");
                bool inWindow = now <= ((DateTime)member.Get("FailedPasswordAttemptWindowStart")).AddMinutes((int)c["PasswordAttemptWindow"]);
                failed = inWindow ? failed + 1 : 1;
                Put(c, "aspnet_Membership", member, "FailedPasswordAttemptCount", failed);
                if (!inWindow)
                    Put(c, "aspnet_Membership", member, "FailedPasswordAttemptWindowStart", now);
                if (failed >= (int)c["MaxInvalidPasswordAttempts"])
                    Put(c, "aspnet_Membership", member, "IsLockedOut", true, "LastLockoutDate", now);
            });
            Special["aspnet_Membership_GetUserByName"] = c =>
            {
                Row user = User(c, (string)c["UserName"]), member = user == null ? null : Member(c, user);
                if (member == null)
                {
                    c.Status = -1;
                    return;
                }
                if (Equals(c["UpdateLastActivity"], true))
                    Put(c, "aspnet_Users", user, "LastActivityDate", c["CurrentTimeUtc"]);
                Users(c, new[] { user }, MemberColumns);
            };
            Special["aspnet_Membership_GetAllUsers"] = c =>
            {
                var all = UsersOf(c).Where(u => Member(c, u) != null).OrderBy(u => (string)u.Get("UserName"), StringComparer.OrdinalIgnoreCase).ToList();
                int size = (int)c["PageSize"];
                Users(c, all.Skip((int)c["PageIndex"] * size).Take(size), new[] { "UserName" }.Concat(MemberColumns).ToArray());
                c.Status = all.Count;
            };
            Special["aspnet_Membership_SetPassword"] = c => WithMember(c, (user, member) =>
                Put(c, "aspnet_Membership", member, "Password", c["NewPassword"], "PasswordSalt", c["PasswordSalt"],
                    "PasswordFormat", c["PasswordFormat"], "LastPasswordChangedDate", c["CurrentTimeUtc"]), true);
            Special["aspnet_Membership_UpdateUser"] = c => WithMember(c, (user, member) =>
            {
                if (DuplicateEmail(c, Application(c, false), user.Get("UserId")))
                {
                    c.Status = 7;
                    return;
                }
                Put(c, "aspnet_Membership", member, "Email", c["Email"], "Comment", c["Comment"], "IsApproved", c["IsApproved"],
                    "LastLoginDate", c["LastLoginDate"]);
                Put(c, "aspnet_Users", user, "LastActivityDate", c["LastActivityDate"]);
            }, true);
            Special["aspnet_Users_DeleteUser"] = c =>
            {
                Row user = User(c, (string)c["UserName"]);
                int tables = (int)c["TablesToDeleteFrom"], deleted = 0;
                if (user != null)
                {
                    object id = user.Get("UserId");
                    if ((tables & 1) != 0 && Remove(c, "aspnet_Membership", r => Catalog.Equal(r.Get("UserId"), id)))
                        deleted++;
                    if ((tables & 2) != 0 && Remove(c, "aspnet_UsersInRoles", r => Catalog.Equal(r.Get("UserId"), id)))
                        deleted++;
                    if (Member(c, user) == null && !c.Db.Rows("aspnet_UsersInRoles").Any(r => Catalog.Equal(r.Get("UserId"), id))
                        && Remove(c, "aspnet_Users", r => r == user))
                        deleted++;
                }
                c.Params.First(p => p.Output).Value = deleted;
            };
            Special["aspnet_Roles_CreateRole"] = c =>
            {
                Row app = Application(c, true);
                if (Role(c, (string)c["RoleName"]) != null)
                    c.Status = 1;
                else
                    Put(c, "aspnet_Roles", null, "RoleId", Guid.NewGuid(), "ApplicationId", app.Get("ApplicationId"), "RoleName", c["RoleName"]);
            };
            Special["aspnet_Roles_DeleteRole"] = c =>
            {
                Row role = Role(c, (string)c["RoleName"]);
                Func<Row, bool> members = r => role != null && Catalog.Equal(r.Get("RoleId"), role.Get("RoleId"));
                if (role == null)
                    c.Status = 1;
                else if (Equals(c["DeleteOnlyIfRoleIsEmpty"], true) && c.Db.Rows("aspnet_UsersInRoles").Any(members))
                    c.Status = 2;
                else
                {
                    Remove(c, "aspnet_UsersInRoles", members);
                    Remove(c, "aspnet_Roles", r => r == role);
                }
            };
            Special["aspnet_Roles_RoleExists"] = c => c.Status = Role(c, (string)c["RoleName"]) != null ? 1 : 0;
            Special["aspnet_Roles_GetAllRoles"] = c => Names(c, RolesOf(c).Select(r => (string)r.Get("RoleName")));
            Special["aspnet_UsersInRoles_GetRolesForUser"] = c =>
            {
                Row user = User(c, (string)c["UserName"]);
                if (user == null)
                    c.Status = 1;
                else
                    Names(c, RolesOf(c).Where(r => InRole(c, user, r)).Select(r => (string)r.Get("RoleName")));
            };
            Special["aspnet_UsersInRoles_IsUserInRole"] = c =>
            {
                Row user = User(c, (string)c["UserName"]), role = Role(c, (string)c["RoleName"]);
                c.Status = user == null ? 2 : role == null ? 3 : InRole(c, user, role) ? 1 : 0;
            };
            Special["aspnet_UsersInRoles_GetUsersInRoles"] = c =>
            {
                Row role = Role(c, (string)c["RoleName"]);
                if (role == null)
                    c.Status = 1;
                else
                    Names(c, UsersOf(c).Where(u => InRole(c, u, role)).Select(u => (string)u.Get("UserName")));
            };
            Special["aspnet_UsersInRoles_AddUsersToRoles"] = c =>
            {
                Row app = Application(c, true);
                List<Row> roles = List(c, "RoleNames").Select(n => Role(c, n)).ToList();
                string missing = List(c, "RoleNames").Where((n, i) => roles[i] == null).FirstOrDefault();
                if (missing != null)
                {
                    Names(c, new[] { missing });
                    c.Status = 2;
                    return;
                }
                List<Row> users = List(c, "UserNames").Select(n => User(c, n) ?? NewUser(c, app, n, (DateTime)c["CurrentTimeUtc"])).ToList();
                var held = users.SelectMany(u => roles.Where(r => InRole(c, u, r)).Select(r => (string)u.Get("UserName"))).FirstOrDefault();
                if (held != null)
                {
                    Names(c, new[] { held });
                    c.Status = 3;
                    return;
                }
                foreach (Row u in users)
                    foreach (Row r in roles)
                        Put(c, "aspnet_UsersInRoles", null, "UserId", u.Get("UserId"), "RoleId", r.Get("RoleId"));
            };
            Special["aspnet_UsersInRoles_RemoveUsersFromRoles"] = c =>
            {
                List<Row> users = List(c, "UserNames").Select(n => User(c, n)).ToList(), roles = List(c, "RoleNames").Select(n => Role(c, n)).ToList();
                if (users.Contains(null))
                    c.Status = 1;
                else if (roles.Contains(null))
                    c.Status = 2;
                else if (users.Any(u => roles.Any(r => !InRole(c, u, r))))
                    c.Status = 3;
                else
                    Remove(c, "aspnet_UsersInRoles", l => users.Any(u => Catalog.Equal(u.Get("UserId"), l.Get("UserId")))
                        && roles.Any(r => Catalog.Equal(r.Get("RoleId"), l.Get("RoleId"))));
            };
        }

        static Row Application(Call c, bool create)
        {
            string name = (string)c["ApplicationName"];
            Row app = c.Db.Rows("aspnet_Applications").FirstOrDefault(r => Catalog.Equal(r.Get("ApplicationName"), name));
            return app ?? (create ? Put(c, "aspnet_Applications", null, "ApplicationId", Guid.NewGuid(), "ApplicationName", name) : null);
        }

        static IEnumerable<Row> Of(Call c, string table)
        {
            object app = Application(c, false)?.Get("ApplicationId");
            return c.Db.Rows(table).Where(r => app != null && Catalog.Equal(r.Get("ApplicationId"), app));
        }

        static IEnumerable<Row> UsersOf(Call c) => Of(c, "aspnet_Users");
        static IEnumerable<Row> RolesOf(Call c) => Of(c, "aspnet_Roles").OrderBy(r => (string)r.Get("RoleName"), StringComparer.OrdinalIgnoreCase);
        static Row User(Call c, string name) => UsersOf(c).FirstOrDefault(r => Catalog.Equal(r.Get("UserName"), name));
        static Row Role(Call c, string name) => RolesOf(c).FirstOrDefault(r => Catalog.Equal(r.Get("RoleName"), name));
        static Row Member(Call c, Row user) => c.Db.Rows("aspnet_Membership").FirstOrDefault(r => Catalog.Equal(r.Get("UserId"), user.Get("UserId")));

        static bool InRole(Call c, Row user, Row role) => c.Db.Rows("aspnet_UsersInRoles")
            .Any(r => Catalog.Equal(r.Get("UserId"), user.Get("UserId")) && Catalog.Equal(r.Get("RoleId"), role.Get("RoleId")));

        static IEnumerable<string> List(Call c, string name) => ((string)c[name] ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);

        static Row NewUser(Call c, Row app, string name, DateTime activity) =>
            Put(c, "aspnet_Users", null, "UserId", c.Find("UserId")?.Value ?? Guid.NewGuid(), "ApplicationId", app.Get("ApplicationId"),
                "UserName", name, "LastActivityDate", activity);

        static bool DuplicateEmail(Call c, Row app, object userId) => Equals(c["UniqueEmail"], 1) && app != null
            && c.Db.Rows("aspnet_Membership").Any(m => Catalog.Equal(m.Get("ApplicationId"), app.Get("ApplicationId"))
                && !Catalog.Equal(m.Get("UserId"), userId) && Catalog.Equal(m.Get("Email"), c["Email"]));

        /// <summary>Runs the action for the named member; return code 1 for an unknown user, 99 for a locked one.</summary>
        static void WithMember(Call c, Action<Row, Row> action, bool evenIfLocked = false)
        {
            Row user = User(c, (string)c["UserName"]), member = user == null ? null : Member(c, user);
            if (member == null)
                c.Status = 1;
            else if (!evenIfLocked && Equals(member.Get("IsLockedOut"), true))
                c.Status = 99;
            else
                action(user, member);
        }

        /// <summary>Writes name/value pairs into the row (a new one if null); null values keep the column's type.</summary>
        static Row Put(Call c, string table, Row row, params object[] pairs)
        {
            Table t = c.Db.Table(table);
            row = row ?? c.Db.Insert(t);
            for (int i = 0; i < pairs.Length; i += 2)
            {
                string col = (string)pairs[i];
                object v = pairs[i + 1];
                c.Db.Set(t, row, col, v?.GetType() ?? c.Find(col)?.Type ?? (t.Types.TryGetValue(col, out Type known) ? known : typeof(string)), v);
            }
            return row;
        }

        static bool Remove(Call c, string table, Func<Row, bool> which)
        {
            List<Row> rows = c.Db.Rows(table).Where(which).ToList();
            foreach (Row r in rows)
                c.Db.Delete(c.Db.Find(table), r);
            return rows.Count > 0;
        }

        static void Users(Call c, IEnumerable<Row> users, string[] columns)
        {
            Table u = c.Db.Table("aspnet_Users"), m = c.Db.Table("aspnet_Membership");
            var rs = new ResultSet();
            foreach (string col in columns)
                rs.Column(col, m.Types.TryGetValue(col, out Type t) ? t : u.Types[col]);
            foreach (Row user in users)
            {
                Row member = Member(c, user);
                rs.Rows.Add(columns.Select(col => member.ContainsKey(col) ? member.Get(col) : user.Get(col)).ToArray());
            }
            c.Results.Add(rs);
        }

        static void Names(Call c, IEnumerable<string> names)
        {
            var rs = new ResultSet().Column("Name", typeof(string));
            rs.Rows.AddRange(names.Select(n => new object[] { n }));
            c.Results.Add(rs);
        }
    }
}
