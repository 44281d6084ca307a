using System.Drawing;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule
{
    /// <summary>
    /// Asks for a name (or another single line, the caller sets Label's text); OK is refused while
    /// the text is empty.
    /// </summary>
    public class RenameForm : Form
    {
        private readonly Label label = new Label { Text = "Name:", Location = new Point(12, 15), AutoSize = true };
        private readonly TextBox nameTextBox = new TextBox { Location = new Point(100, 12), Width = 220, Name = "nameTextBox" };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, 46), Name = "okButton" };

        public RenameForm()
        {
            Text = "Umbenennen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(334, 82);
            var cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(245, 46), Name = "cancelButton" };
            Controls.AddRange(new Control[] { label, nameTextBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            nameTextBox.TextChanged += delegate { okButton.Enabled = nameTextBox.Text.Trim().Length > 0; };
            okButton.Enabled = false;
        }

        public Label Label
        {
            get { return label; }
        }

        public string ObjectName
        {
            get { return nameTextBox.Text.Trim(); }
            set { nameTextBox.Text = value; nameTextBox.SelectAll(); }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Enter reaches the accept button even while it is disabled.
            if (DialogResult == DialogResult.OK && ObjectName.Length == 0)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
