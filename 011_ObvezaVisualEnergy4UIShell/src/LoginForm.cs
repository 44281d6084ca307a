using System.Drawing;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell
{
    /// <summary>
    /// Asks for user name and password; the caller validates them.
    /// </summary>
    public class LoginForm : Form
    {
        private readonly TextBox userNameTextBox = new TextBox { Location = new Point(110, 12), Width = 180, Name = "userNameTextBox" };
        private readonly TextBox passwordTextBox = new TextBox { Location = new Point(110, 40), Width = 180, PasswordChar = '*', Name = "passwordTextBox" };

        public LoginForm(string userName)
        {
            Text = "Anmelden";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(304, 110);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 74), Name = "okButton" };
            var cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(215, 74), Name = "cancelButton" };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Benutzername:", Location = new Point(12, 15), AutoSize = true },
                userNameTextBox,
                new Label { Text = "Kennwort:", Location = new Point(12, 43), AutoSize = true },
                passwordTextBox,
                okButton,
                cancelButton
            });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            userNameTextBox.Text = userName;
            ActiveControl = userName == "" ? userNameTextBox : passwordTextBox;
        }

        public string UserName
        {
            get { return userNameTextBox.Text; }
        }

        public string Password
        {
            get { return passwordTextBox.Text; }
        }
    }
}
