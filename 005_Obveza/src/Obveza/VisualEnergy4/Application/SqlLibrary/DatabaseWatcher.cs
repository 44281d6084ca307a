using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Security.Permissions;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Keeps one query notification per watched table and raises OnTableChanged with the table that
    /// changed. All state is static, so there is one watcher per process and Start should run only
    /// once.
    /// </summary>
    public static class DatabaseWatcher
    {
        /// <summary>
        /// Set only by Start and read by every Start* method and by Stop. It stays null when the
        /// "VE4" connection string is missing, and then Stop does nothing.
        /// </summary>
        private static string connectionstring;

        /// <summary>
        /// Returns false when the caller lacks unrestricted SqlClient permission. Start then
        /// returns early without subscribing, and IsListening stays false.
        /// </summary>
        private static bool canRequestNotifications() {
            try
            {
                // The demand checks for unrestricted permission, so a partial grant also counts as
                // no permission.
                SqlClientPermission perm = new SqlClientPermission(PermissionState.Unrestricted);
                perm.Demand();//test the Demand method - I am not sure if this is necessary
                return true;
            }
            catch { return false; }// We can't use notifications, exit and don't try again
        }

        /// <summary>
        /// This is UTC and is reset on Start and on every change notification. Callers can compare
        /// it with their own load time to find stale caches.
        /// </summary>
        public static DateTime CacheDate { get; private set; }

        /// <summary>
        /// Set to true only after every subscription succeeded. A throw part way through leaves it
        /// false, while the subscriptions made before the throw stay active. A table that cannot
        /// be subscribed again after a notification sets it back to false.
        /// </summary>
        public static bool IsListening { get; private set; }

        /// <summary>
        /// Holds only the message of the last exception caught in Start. Notification handlers
        /// never write to it.
        /// </summary>
        public static string LastError { get; private set; }

        public static void ClearLastError()
        {
            LastError = string.Empty;
        }

        /// <summary>
        /// Reads the "VE4" connection string, starts the SqlDependency listener and subscribes to
        /// each table. Failures are not thrown; they are stored in LastError.
        /// </summary>
        public static void Start()
        {

            try
            {
                // The stamp is set before the permission check, so it moves even when no
                // subscription follows.
                CacheDate = DateTime.UtcNow;

                if (!canRequestNotifications())
                {
                    return;
                }

                var settings = ConfigurationManager.ConnectionStrings["VE4"];
                // When the "VE4" entry is missing, Start returns quietly with no error, and
                // IsListening stays false.
                if (settings != null)
                {
                    connectionstring = settings.ConnectionString;
                    // SqlDependency.Start must run for this connection string before any
                    // SqlDependency is created on a command. If it does not, those constructors or
                    // executions fail.
                    SqlDependency.Start(connectionstring);

                    // Each Start* method opens its own connection and registers one notification.
                    // The calls follow in order, so the first throw stops all the subscriptions
                    // after it.
                    StartProjects();
                    StartNetworkOperators();
                    StartUserMediums();
                    StartLocations();
                    StartLocationMediums();
                    StartPlants();
                    StartCostCenters();
                    StartEnergyBenefits();
                    StartRegisteredServers();
                    StartMeteringPoints();
                    StartSystemMeteringPointsOfPlans();
                    StartSystemMeteringPointsOfPlants();
                    StartObisCodes_Of_MeteringPoint();
                    StartBMNamespaces();
                    StartDashboards();
                    // StartNetworkOperators already ran above, so a second notification is
                    // registered for the same query. One change can then raise NetworkOperators
                    // twice, and each handler subscribes again on its own.
                    StartNetworkOperators();
                    StartSymbols();
                    StartPaintObjects();
                    StartDataTypes();
                    StartDefaults();
                    StartSymbollibFolders();
                    StartCustomFolders();
                    StartExcelTokens();
                    // Reached only if no Start* call threw.
                    IsListening = true;
                }


            }
            catch (Exception ex)
            {
                // Only the message is kept; the stack and inner exceptions are dropped.
                LastError = ex.Message;
            }
        }


        /// <summary>
        /// Stops the SqlDependency listener for the stored connection string. IsListening is not
        /// reset and handlers stay attached.
        /// </summary>
        public static void Stop()
        {
            if (!string.IsNullOrEmpty(connectionstring))
            {
                SqlDependency.Stop(connectionstring);
            }
        }

        /// <summary>
        /// Each value is passed to OnTableChanged to name the table that changed. All and ObisCodes
        /// are never raised in this class.
        /// </summary>
        public enum Tables
        {
            All, Projects, Locations, LocationMediums, Plants, CostCenters, EnergyBenefits, RegisteredServers, MeteringPoints, ObisCodes_Of_MeteringPoint, BMNamespaces, Dashboards, UserMediums, NetworkOperators,
            SystemMeteringPointsOfLocationMediums, SystemMeteringPointsOfPlants, ObisCodes,Symbols,PaintObjects,DataTypes,Defaults,SymbollibFolders,CustomFolders,ExcelTokens
        }

        public delegate void OnTableChangedEvent(Tables table);
        /// <summary>
        /// Raised on a SqlDependency notification thread, not on the thread that called Start. It
        /// fires for every notification type, including invalid-query and error notifications, not
        /// only for data changes.
        /// </summary>
        public static event OnTableChangedEvent OnTableChanged;

        /// <summary>
        /// Records the time of the change and forwards it to subscribers. A subscriber that throws
        /// stops the resubscription that follows in the calling handler.
        /// </summary>
        private static void TableChanged(Tables table)
        {
            CacheDate = DateTime.UtcNow;
            if (OnTableChanged != null)
                OnTableChanged(table);
        }

        /// <summary>
        /// Subscribes a table again after its notification. A notification that reports no change
        /// (the subscription failed) or a subscription that throws (connection lost, or Stop was
        /// called) ends the watching of that table and clears IsListening; Start subscribes again.
        /// </summary>
        private static void Resubscribe(SqlNotificationEventArgs e, Action start)
        {
            if (e.Type != SqlNotificationType.Change)
            {
                IsListening = false;
                return;
            }
            try
            {
                start();
            }
            catch (Exception)
            {
                IsListening = false;
            }
        }



        #region Projects

        /// <summary>
        /// Registers a one-time notification for dbo.project_Projects. Query notifications need an
        /// explicit column list and a two-part table name, so SELECT * or an unqualified table
        /// would not register.
        /// </summary>
        private static void StartProjects()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[project_Projects]", conn))
                {
                    // With Notification null, the SqlDependency created next builds and attaches
                    // the notification request itself.
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    // Only notifications for this command reach this handler.
                    dependency.OnChange += new OnChangeEventHandler(Project_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    // The notification is registered when the command runs. The reader is never
                    // read and is closed when the connection is disposed.
                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        /// <summary>
        /// A SqlDependency fires at most once, so each handler detaches itself and calls its Start*
        /// method again to keep watching.
        /// </summary>
        private static void Project_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= Project_OnChange;
            // A change made between this notification and the resubscription below produces no
            // event of its own.
            TableChanged(Tables.Projects);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartProjects);
        }
        #endregion

        #region UserMedium

        private static void StartUserMediums()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,ObisGroupA FROM dbo.[project_UserMediums]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(UserMedium_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void UserMedium_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= UserMedium_OnChange;
            TableChanged(Tables.UserMediums);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartUserMediums);
        }

        #endregion

        #region Dashboards

        private static void StartDashboards()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                // The LIKE filter limits the notification to rows whose ContentType starts with
                // "custompage".
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Changed FROM dbo.[project_Documents] WHERE ContentType like 'custompage%'", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(Dashboards_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void Dashboards_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= Dashboards_OnChange;
            TableChanged(Tables.Dashboards);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartDashboards);
        }

        #endregion

        #region Locations

        private static void StartLocations()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[project_Locations]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(Location_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void Location_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= Location_OnChange;
            TableChanged(Tables.Locations);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartLocations);
        }
        #endregion

        #region Locations and meters

        /// <summary>
        /// The table is project_DistributionPlans, but the event raised is Tables.LocationMediums.
        /// </summary>
        private static void StartLocationMediums()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[project_DistributionPlans]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(LocationMediums_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void LocationMediums_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= LocationMediums_OnChange;
            TableChanged(Tables.LocationMediums);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartLocationMediums);
        }

        #endregion

        #region CostCenters

        private static void StartCostCenters()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,[Rule],[Owner],Number,Changed FROM dbo.[project_CostCenters]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(CostCenters_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void CostCenters_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= CostCenters_OnChange;
            TableChanged(Tables.CostCenters);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartCostCenters);
        }
        #endregion

        #region EnergyBenefits

        private static void StartEnergyBenefits()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,[Rule],[Owner],Number,Changed FROM dbo.[project_EnergyBenefits]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(EnergyBenefits_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void EnergyBenefits_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= EnergyBenefits_OnChange;
            TableChanged(Tables.EnergyBenefits);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartEnergyBenefits);
        }
        #endregion

        #region RegisteredObjects

        private static void StartRegisteredServers()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,MachineInstanceName,DisplayName,Port,RegistrationID,MsmqName,Protocol,MasterIndex,Changed FROM dbo.[project_RegisteredServers]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(RegisteredServers_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void RegisteredServers_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= RegisteredServers_OnChange;
            TableChanged(Tables.RegisteredServers);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartRegisteredServers);
        }
        #endregion

        #region Plants

        /// <summary>
        /// The table is project_DistributingPlants, but the event raised is Tables.Plants.
        /// </summary>
        private static void StartPlants()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[project_DistributingPlants]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(Plants_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void Plants_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= Plants_OnChange;
            TableChanged(Tables.Plants);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartPlants);
        }
        #endregion

        #region MeteringPoints

        private static void StartMeteringPoints()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Identification,Changed FROM dbo.[project_MeteringPoints]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(MeteringPoints_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void MeteringPoints_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= MeteringPoints_OnChange;
            TableChanged(Tables.MeteringPoints);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartMeteringPoints);
        }
        #endregion

        #region Plans and meters

        /// <summary>
        /// The table is system_MeteringPoints_Of_DistributionPlans, but the event raised is
        /// Tables.SystemMeteringPointsOfLocationMediums.
        /// </summary>
        private static void StartSystemMeteringPointsOfPlans()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Identification FROM dbo.[system_MeteringPoints_Of_DistributionPlans]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(SystemMeteringPointsOfPlans_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void SystemMeteringPointsOfPlans_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= SystemMeteringPointsOfPlans_OnChange;
            TableChanged(Tables.SystemMeteringPointsOfLocationMediums);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartSystemMeteringPointsOfPlans);
        }
        #endregion

        #region Plants and meters

        private static void StartSystemMeteringPointsOfPlants()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Identification FROM dbo.[system_MeteringPoints_Of_DistributingPlants]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(SystemMeteringPointsOfPlants_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void SystemMeteringPointsOfPlants_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= SystemMeteringPointsOfPlants_OnChange;
            TableChanged(Tables.SystemMeteringPointsOfPlants);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartSystemMeteringPointsOfPlants);
        }
        #endregion

        #region OBIS codes of meter

        private static void StartObisCodes_Of_MeteringPoint()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,ObisCode FROM dbo.[project_ObisCodes_Of_MeteringPoint]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(ObisCodes_Of_MeteringPoint_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void ObisCodes_Of_MeteringPoint_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= ObisCodes_Of_MeteringPoint_OnChange;
            TableChanged(Tables.ObisCodes_Of_MeteringPoint);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartObisCodes_Of_MeteringPoint);
        }
        #endregion

        #region BMNamespaces

        /// <summary>
        /// This watches project_XmlData through a LIKE filter. Rows whose ObjectType starts with
        /// the given prefix raise BMNamespaces.
        /// </summary>
        private static void StartBMNamespaces()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,ObjectType,Changed FROM dbo.[project_XmlData] WHERE [ObjectType] like 'Namespace;Type=DeviceList%'", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(BMNamespaces_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void BMNamespaces_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= BMNamespaces_OnChange;
            TableChanged(Tables.BMNamespaces);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartBMNamespaces);
        }
        #endregion

        #region NetworkOperators

        private static void StartNetworkOperators()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Number,ObisGroupA,Changed FROM dbo.[project_Localization_NetworkOperators]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(NetworkOperators_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void NetworkOperators_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= NetworkOperators_OnChange;
            TableChanged(Tables.NetworkOperators);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartNetworkOperators);
        }
        #endregion

        #region Symbols

        private static void StartSymbols()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[symbollib_Symbols]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(Symbols_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void Symbols_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= Symbols_OnChange;
            TableChanged(Tables.Symbols);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartSymbols);
        }
        #endregion

        #region PaintObjects

        private static void StartPaintObjects()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[symbollib_PaintObjects]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(PaintObjects_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void PaintObjects_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= PaintObjects_OnChange;
            TableChanged(Tables.PaintObjects);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartPaintObjects);
        }
        #endregion

        #region DataTypes

        private static void StartDataTypes()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[symbollib_ObjectData_Types]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(DataTypes_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void DataTypes_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= DataTypes_OnChange;
            TableChanged(Tables.DataTypes);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartDataTypes);
        }
        #endregion

        #region Defaults

        private static void StartDefaults()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Changed FROM dbo.[symbollib_ObjectData_Defaults]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(Defaults_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void Defaults_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= Defaults_OnChange;
            TableChanged(Tables.Defaults);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartDefaults);
        }
        #endregion

        #region SymbollibFolders

        private static void StartSymbollibFolders()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Parent,ObjectType FROM dbo.[symbollib_Folders]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(SymbollibFolders_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void SymbollibFolders_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= SymbollibFolders_OnChange;
            TableChanged(Tables.SymbollibFolders);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartSymbollibFolders);
        }
        #endregion

        #region CustomFolders

        private static void StartCustomFolders()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT ID,Name,Changed FROM dbo.[project_CustomFolders]", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(CustomFolders_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void CustomFolders_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= CustomFolders_OnChange;
            TableChanged(Tables.CustomFolders);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartCustomFolders);
        }
        #endregion

        #region ExcelAddInTokens

        private static void StartExcelTokens()
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                // This shares project_XmlData with StartBMNamespaces but uses its own prefix
                // filter, so each query gets its own notification.
                using (SqlCommand cmd = new SqlCommand("SELECT ID,ObjectType,Changed FROM dbo.[project_XmlData] WHERE [ObjectType] like 'excel-user-token-%'", conn))
                {
                    cmd.Notification = null; // Should not use specific notification, like if we would say Cmd.NotificationAutoEnlist = true;
                                             // Create and bind the SqlDependency object to the command object.
                    SqlDependency dependency = new SqlDependency(cmd);
                    dependency.OnChange += new OnChangeEventHandler(ExcelTokens_OnChange);


                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }


                    SqlDataReader reader = cmd.ExecuteReader();
                }
            }
        }

        private static void ExcelTokens_OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Remove the handler, since it is only good for a single notification
            (sender as SqlDependency).OnChange -= ExcelTokens_OnChange;
            TableChanged(Tables.ExcelTokens);
            //after a notification occurred, cause the dependency to start listening again
            Resubscribe(e, StartExcelTokens);
        }
        #endregion

    }
}
