using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Obveza.VisualEnergy4.UI.Shell.Properties;

namespace Obveza.VisualEnergy4.UI.Shell
{
    /// <summary>
    /// Shows the program's name, version and copyright.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            var copyright = (AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            Text = "Info über " + Settings.Default.MainForm_Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(233, 85) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = Settings.Default.MainForm_Text, Location = new Point(12, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) },
                new Label { Text = "Version " + assembly.GetName().Version, Location = new Point(12, 36), AutoSize = true },
                new Label { Text = copyright == null ? "" : copyright.Copyright, Location = new Point(12, 58), AutoSize = true },
                okButton
            });
            AcceptButton = okButton;
            CancelButton = okButton;
        }
    }
}
