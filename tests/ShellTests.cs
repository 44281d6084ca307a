using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Security;
using Xunit;
using static Obveza.Tests.ShellDriver;

namespace Obveza.Tests
{
    /// <summary>
    /// 011: the shell as ShellApplication.Main builds it, on the program database, driven through
    /// its dialogs and menus by steps that a timer runs inside its message loops.
    /// </summary>
    [Collection("Program database")]
    public class ShellTests
    {
        public ShellTests()
        {
            Assert.NotNull(ProgramDatabase.Login());
        }

        [Fact]
        public void DefaultUsersLogInWithTheirRolesAndLogOut()
        {
            string status = null, refusal = null;
            RunShell(
                Answer("LoginForm", DialogResult.Cancel),
                OnMainForm(Click("sqlServicesCreateDefaultUsersMenuItem")),
                () => SecurityManager.IsUserSysAdmin(Support),
                OnMainForm(Click("fileDoLoginMenuItem")),
                Answer("LoginForm", DialogResult.OK, "userNameTextBox", Support, "passwordTextBox", "falsch"),
                MessageBoxAnswered(DialogResult.OK, text => refusal = text),
                OnMainForm(Click("fileDoLoginMenuItem")),
                Answer("LoginForm", DialogResult.OK, "userNameTextBox", Support, "passwordTextBox", SupportPassword),
                OnMainForm(main => status = UserStatus(main)),
                OnMainForm(Click("fileDoLoginMenuItem")),
                OnMainForm(main => Assert.Equal("nicht angemeldet", UserStatus(main))),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal("Der Benutzer 'OBVEZA Support' konnte nicht validiert werden!", refusal);
            Assert.StartsWith(Support + " (", status);
            Assert.Contains("Systemadministrator", status);
        }
        private static Func<bool> OnServers(Action<UserControl, TreeNode> action)
        {
            return OnMainForm(main =>
            {
                var view = Field<UserControl>(main, "registeredServersView");
                action(view, Field<TreeNode>(view, "commServersNode"));
            });
        }

        private static Action<UserControl, TreeNode> Call(string method)
        {
            return (view, servers) => view.BeginInvoke((Action)(() => view.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(view, null)));
        }

        [Fact]
        public void CommunicationServersAreRegisteredAndRemovedInThePanel()
        {
            string machine = "ve4-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var listed = new List<string>();
            RunShell(
                Answer("LoginForm", DialogResult.OK, "userNameTextBox", Support, "passwordTextBox", SupportPassword),
                OnServers(Call("addCommunicationServer")),
                Answer("RegisterServerForm", DialogResult.OK, "machineNameTextBox", machine, "displayNameTextBox", "Zentrale " + machine),
                OnServers((view, servers) => listed.AddRange(servers.Nodes.Cast<TreeNode>().Select(n => n.Text))),
                OnServers((view, servers) => servers.TreeView.SelectedNode = servers.Nodes.Cast<TreeNode>().Single(n => n.Text == "Zentrale " + machine)),
                OnServers(Call("removeServer")),
                MessageBoxAnswered(DialogResult.Yes),
                OnServers((view, servers) => Assert.DoesNotContain(servers.Nodes.Cast<TreeNode>(), n => n.Text == "Zentrale " + machine)),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Contains("Zentrale " + machine, listed);
        }

        [Fact]
        public void AShellClosingSubscriberMayVetoTheClose()
        {
            int closings = 0;
            RunShell(
                Answer("LoginForm", DialogResult.Cancel),
                OnMainForm(main => main.GetType().GetEvent("ShellClosingEvent").AddEventHandler(main,
                    new EventHandler<FormClosingEventArgs>((sender, e) => e.Cancel = ++closings == 1))),
                OnMainForm(Click("fileExitMenuItem")),
                () => closings == 1 && Open("MainForm") != null,
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal(2, closings);
        }
        private static object OnCatalog(string catalog, string procedure, params object[] parameters)
        {
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(System.Configuration.ConfigurationManager.ConnectionStrings["VE4"].ConnectionString) { InitialCatalog = catalog };
            using (var connection = new System.Data.SqlClient.SqlConnection(builder.ConnectionString))
            using (var command = new System.Data.SqlClient.SqlCommand(procedure, connection) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                connection.Open();
                for (int i = 0; i < parameters.Length; i += 2)
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void TheNamedDatabaseIsDroppedThroughTheSqlServices()
        {
            var folder = Guid.NewGuid();
            OnCatalog("OBIS", "symbollib_Folders_Update", "ID", folder, "Name", "Zähler", "ObjectType", "Symbol");
            Assert.Equal(folder, OnCatalog("OBIS", "symbollib_Folders_GetAll"));
            string message = null;
            RunShell(
                Answer("LoginForm", DialogResult.Cancel),
                OnMainForm(Click("sqlServicesKillDatabaseMenuItem")),
                Answer("QueryConnectionForm", DialogResult.OK, "databaseTextBox", "OBIS"),
                MessageBoxAnswered(DialogResult.OK, text => message = text),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal("Die Datenbank wurde gelöscht!", message);
            Assert.Null(OnCatalog("OBIS", "symbollib_Folders_GetAll"));
        }
    }
}
