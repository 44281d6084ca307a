using System.Drawing;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell
{
    /// <summary>
    /// Asks for the machine, display name and port of a server to register.
    /// </summary>
    public class RegisterServerForm : Form
    {
        private readonly TextBox machineNameTextBox = new TextBox { Location = new Point(110, 12), Width = 180, Name = "machineNameTextBox" };
        private readonly TextBox displayNameTextBox = new TextBox { Location = new Point(110, 40), Width = 180, Name = "displayNameTextBox" };
        private readonly NumericUpDown portNumericUpDown = new NumericUpDown { Location = new Point(110, 68), Width = 80, Minimum = 1, Maximum = 65535, Name = "portNumericUpDown" };

        public RegisterServerForm()
        {
            Text = "Server registrieren";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(304, 138);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 102), Name = "okButton" };
            var cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(215, 102), Name = "cancelButton" };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Rechner:", Location = new Point(12, 15), AutoSize = true },
                machineNameTextBox,
                new Label { Text = "Anzeigename:", Location = new Point(12, 43), AutoSize = true },
                displayNameTextBox,
                new Label { Text = "Port:", Location = new Point(12, 71), AutoSize = true },
                portNumericUpDown,
                okButton,
                cancelButton
            });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string MachineName
        {
            get { return machineNameTextBox.Text; }
            set { machineNameTextBox.Text = value; }
        }

        public string DisplayName
        {
            get { return displayNameTextBox.Text; }
            set { displayNameTextBox.Text = value; }
        }

        public int Port
        {
            get { return (int)portNumericUpDown.Value; }
            set { portNumericUpDown.Value = value; }
        }
    }
}
