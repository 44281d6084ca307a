/*
 * Holds the connection settings and user context shared by manager classes. The constructors fill
 * a SqlConnectionStringBuilder, first from the VE4 entry in the application configuration and
 * then, if one is given, from an explicit connection string. The read-only properties derive the
 * server, database and connection text from that builder, and derived classes such as
 * EventDataManager read ConnectionString to create their database object.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Obveza.VisualEnergy4.Definitions;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// base class for all managers
    /// </summary>
    public abstract class ManagerBase
    {
        public const string DefaultConnectionName = "VE4";

        /// <summary>
        /// Set only by the constructors; it stays null after the parameterless one, and UserName
        /// handles that case.
        /// </summary>
        public IAppContext AppContext { get; private set; }

        /// <summary>
        /// When no VE4 entry exists, the builder stays null, and ServerName, DatabaseName and
        /// ConnectionString then throw NullReferenceException.
        /// </summary>
        public ManagerBase()
        {
            // try to get a connection setting
            var settings = System.Configuration.ConfigurationManager.ConnectionStrings[DefaultConnectionName];

            // if found, create the sql string builder
            if (settings != null)
                sqlConnectionStringBuilder = new SqlConnectionStringBuilder(settings.ConnectionString);

        }

        public ManagerBase(IAppContext appContext)
            : this()
        {
           AppContext = appContext;
        }

        /// <summary>
        /// Runs the configuration lookup first through the chained constructors, so the explicit
        /// string replaces any configured one.
        /// </summary>
        public ManagerBase(IAppContext appContext, String connectionString) : this(appContext)
        {
            sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
        }


        #region other stuff
        public String ServerName
        {
            get
            {
                // Example: DataSource "(local)\SQLEXPRESS" splits into "(local)" and "SQLEXPRESS";
                // the first part becomes the machine name and the parts are rejoined with a
                // backslash. RemoveEmptyEntries drops doubled backslashes, and an empty DataSource
                // yields no parts, so sa[0] throws.
                string[] sa = this.sqlConnectionStringBuilder.DataSource.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // simple rules to replace some configurations...
                if (sa[0].Equals("."))
                {
                    sa[0] = Environment.MachineName;
                }
                else if (sa[0].ToLower().StartsWith("(local)"))
                {
                    sa[0] = Environment.MachineName;
                }
                else if (sa[0].ToLower().StartsWith("localhost"))
                {
                    sa[0] = Environment.MachineName;
                }

                return String.Join("\\", sa);

            }
        }

        public String DatabaseName
        {
            get
            {
                return this.sqlConnectionStringBuilder.InitialCatalog;
            }
        }

        public String ConnectionString
        {
            get
            {
                return this.sqlConnectionStringBuilder.ConnectionString;
            }
        }

        #endregion

        #region common Members

        internal SqlConnectionStringBuilder sqlConnectionStringBuilder;

        public String UserName
        {
            get
            {
                // Returns an empty string rather than null when no context exists.
                if (AppContext == null)
                {
                    return "";
                }
                else
                {
                    return AppContext.UserName;
                }
            }
        }

        #endregion
    }
}
