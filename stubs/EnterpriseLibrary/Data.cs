// Stands in for the Enterprise Library Data Access Application Block
// (Microsoft.Practices.EnterpriseLibrary.Data and .Data.Sql): the members that 005's data layer
// calls, over System.Data.SqlClient. Every call without a transaction opens a connection of its
// own, so a second command can run while a reader is still open.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Commands, parameters and their execution against one connection string.
    /// </summary>
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        protected Database(string connectionString, DbProviderFactory factory)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("The connection string may not be empty.", "connectionString");
            this.connectionString = connectionString;
            this.factory = factory;
        }

        /// <summary>
        /// A new, unopened connection; the caller opens and closes it.
        /// </summary>
        public DbConnection CreateConnection()
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CreateCommand(CommandType.StoredProcedure, storedProcedureName);
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(CommandType.Text, query);
        }

        #region Parameters

        public void AddInParameter(DbCommand command, string name, DbType dbType)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, string.Empty, DataRowVersion.Default, null);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, string.Empty, DataRowVersion.Default, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            DbParameter parameter = AddParameter(command, name, dbType, ParameterDirection.Output, string.Empty, DataRowVersion.Default, DBNull.Value);
            parameter.Size = size;
        }

        public DbParameter AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = ParameterName(name);
            parameter.DbType = dbType;
            parameter.Direction = direction;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[ParameterName(name)].Value;
        }

        public void SetParameterValue(DbCommand command, string name, object value)
        {
            command.Parameters[ParameterName(name)].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// The callers mostly write names without the '@' that SQL Server needs.
        /// </summary>
        private static string ParameterName(string name)
        {
            return name.StartsWith("@") ? name : "@" + name;
        }

        #endregion

        #region Execution

        /// <summary>
        /// The reader closes its connection when it is disposed.
        /// </summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = OpenConnection(command);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (OpenConnection(command))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs on the transaction's connection, inside the transaction; the caller commits.
        /// </summary>
        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return command.ExecuteNonQuery();
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommand(commandType, commandText))
            {
                return ExecuteNonQuery(command);
            }
        }

        public object ExecuteScalar(DbCommand command)
        {
            using (OpenConnection(command))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Result sets become the tables "Table", "Table1", ...
        /// </summary>
        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (OpenConnection(command))
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private DbConnection OpenConnection(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            connection.Open();
            command.Connection = connection;
            return connection;
        }

        private DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            DbCommand command = factory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        #endregion
    }

    public static class DatabaseFactory
    {
        /// <summary>
        /// A SqlDatabase over the connection string of that name in the program's config.
        /// </summary>
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("The config names no connection string \"" + name + "\".");
            return new Sql.SqlDatabase(settings.ConnectionString);
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }
    }
}
