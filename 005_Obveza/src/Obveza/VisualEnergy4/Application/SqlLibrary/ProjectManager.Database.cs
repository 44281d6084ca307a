using System;
using System.Collections.Generic;
using System.Linq;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions.Security;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase,
        IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        #region database methods

        /// <summary>
        /// Database initialize
        /// </summary>
        private void initDatabase()
        {
            try
            {
                // Initialisation runs only once per instance. After a failure, db is reset to
                // null, so the next call retries.
                if(db == null)
                {
                    if(string.IsNullOrEmpty(ConnectionString))
                        throw new Exception("The connection string must be set before calling initDatabase()");

                    // db must be assigned before checkDatabaseVersion runs. That method calls
                    // initDatabase again, and the non-null db is what stops the recursion.
                    db = new SqlDatabase(ConnectionString);

                    if(!checkDatabaseVersion())
                        throw new Exception(string.Format("The database for visual energy 4 has the wrong format! Expected: {0}.{1}", DatabaseVersion.RequiredVersion, DatabaseVersion.RequiredRevision));
                }
            }
            catch(Exception ex)
            {
                // Clearing db ensures a database with the wrong version is never left in place for
                // later calls.
                db = null;
                Log.LogEntry(99, ex.ToString(), LogCategories.RemoteSystemMonitoring, System.Diagnostics.TraceEventType.Error);
                throw;
            }
        }

        /// <summary>
        /// Check if the database has the current version
        /// </summary>
        /// <returns></returns>
        private bool checkDatabaseVersion()
        {
            // Lets the check be called on its own, as GetState does. Inside initDatabase this call
            // returns at once because db is already set.
            initDatabase();

            using(DbCommand cmd = db.GetStoredProcCommand("system_VersionInfo_GetAll"))
            {
                int version = 0;
                int revision = 0;
                using(IDataReader reader = ExecuteReader(db, cmd))
                {
                    // If the procedure returns several rows, the last row read wins. If it returns
                    // none, both values stay 0 and the check fails.
                    while(reader.Read())
                    {
                        version = (int)reader["Version"];
                        revision = (int)reader["Revision"];
                    }
                }

                // Only version 2, revision 153 is accepted, with an exact match in both
                // directions. A newer database fails just like an older one.
                if(version != DatabaseVersion.RequiredVersion || revision != DatabaseVersion.RequiredRevision)
                    return false;

                return true;
            }
        }
        #endregion



        #region public methods
        /// <summary>
        /// Gets the current database state.
        /// </summary>
        /// <returns>The current database state</returns>
        public DatabaseState GetState()
        {
            try
            {
                // A version mismatch is reported as InvalidVersion. Any exception, such as a
                // missing connection string or an unreachable server, is logged and reported as
                // NoConnection instead. When db is still null it is created here, as initDatabase
                // would throw on the mismatch; if the check fails it is cleared again.
                Microsoft.Practices.EnterpriseLibrary.Data.Database existing = db;
                if(db == null)
                    db = new SqlDatabase(ConnectionString);
                bool supported = false;
                try
                {
                    supported = checkDatabaseVersion();
                }
                finally
                {
                    if(!supported && existing == null)
                        db = null;
                }
                if(!supported)
                    return DatabaseState.InvalidVersion;

                return DatabaseState.Valid;
            }
            catch(Exception ex)
            {
                Log.LogEntry(99, ex.ToString(), LogCategories.RemoteSystemMonitoring, System.Diagnostics.TraceEventType.Error);
                return DatabaseState.NoConnection;
            }
        }

        /// <summary>
        /// Create database users roles
        /// </summary>
        /// <param name="user"></param>
        /// <param name="roles"></param>
        private void createRoles(User user, Dictionary<ObjectPermissions, String> roles)
        {
            // Roles are created first so that AddUserToRoles below only ever names roles that
            // exist.
            foreach(ObjectPermissions op in roles.Keys)
            {
                // create roles if not exists
                String role = roles[op];
                if(!SecurityManager.RoleExists(role))
                    SecurityManager.CreateRole(role);
            }

            // assign roles to user(s)
            List<String> rolesToAssign = new List<String>();
            foreach(String roleName in roles.Values)
            {
                rolesToAssign.Add(roleName);
            }

            List<String> usersToAssign = new List<string>();
            // always assign the current user
            if(!String.IsNullOrEmpty(AppContext.UserName))
                usersToAssign.Add(AppContext.UserName);

            // The duplicate check keeps the current user from being assigned twice when user is
            // that same account.
            if(user != null && !usersToAssign.Contains(user.Name))
                usersToAssign.Add(user.Name);

            foreach(String userToAssign in usersToAssign)
            {
                SecurityManager.AddUserToRoles(userToAssign, rolesToAssign.ToArray());
            }
        }

        /// <summary>
        /// Delete database users roles
        /// </summary>
        /// <param name="roles"></param>
        private void deleteRoles(Dictionary<ObjectPermissions, String> roles)
        {
            foreach(String r in roles.Values)
            {
                // Existence is checked first, so deleting roles that are already gone is a no-op.
                // The false argument is passed through to RemoveRole.
                if(SecurityManager.RoleExists(r))
                    SecurityManager.RemoveRole(r, false);
            }
        }
        #endregion
    }
}
