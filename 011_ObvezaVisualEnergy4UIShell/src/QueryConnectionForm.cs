using System.Drawing;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions;

namespace Obveza.VisualEnergy4.UI.Shell
{
    /// <summary>
    /// Asks for a database server, a database and the login to use. The registered servers of the
    /// logged-in user are offered in the server list.
    /// </summary>
    public class QueryConnectionForm : Form
    {
        internal readonly ComboBox serverComboBox = new ComboBox { Location = new Point(110, 12), Width = 180, Name = "serverComboBox" };
        internal readonly TextBox databaseTextBox = new TextBox { Location = new Point(110, 40), Width = 180, Name = "databaseTextBox" };
        internal readonly RadioButton ntLoginRadioButton = new RadioButton { Text = "Windows-Anmeldung", Location = new Point(12, 70), AutoSize = true, Name = "ntLoginRadioButton" };
        internal readonly RadioButton sqlLoginRadioButton = new RadioButton { Text = "SQL-Server-Anmeldung", Location = new Point(12, 94), AutoSize = true, Checked = true, Name = "sqlLoginRadioButton" };
        internal readonly TextBox userTextBox = new TextBox { Location = new Point(110, 120), Width = 180, Name = "userTextBox" };
        internal readonly TextBox passwortTextBox = new TextBox { Location = new Point(110, 148), Width = 180, PasswordChar = '*', Name = "passwortTextBox" };

        public QueryConnectionForm(IAppContext appContext)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(304, 218);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 182), Name = "okButton" };
            var cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(215, 182), Name = "cancelButton" };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Server:", Location = new Point(12, 15), AutoSize = true },
                serverComboBox,
                new Label { Text = "Datenbank:", Location = new Point(12, 43), AutoSize = true },
                databaseTextBox,
                ntLoginRadioButton,
                sqlLoginRadioButton,
                new Label { Text = "Benutzer:", Location = new Point(12, 123), AutoSize = true },
                userTextBox,
                new Label { Text = "Kennwort:", Location = new Point(12, 151), AutoSize = true },
                passwortTextBox,
                okButton,
                cancelButton
            });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // User and password belong to the SQL Server login only.
            ntLoginRadioButton.CheckedChanged += (sender, e) => userTextBox.Enabled = passwortTextBox.Enabled = !ntLoginRadioButton.Checked;
            if (appContext != null)
            {
                foreach (var server in new ProjectManager(appContext).GetRegisteredServers())
                    serverComboBox.Items.Add(server);
            }
        }
    }
}
