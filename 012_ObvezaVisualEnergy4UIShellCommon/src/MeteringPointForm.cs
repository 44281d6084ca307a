using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell.Common {
  /// <summary>
  /// Asks for the name and the identification of a metering point (SelectMeteringPointDlg's Neu...
  /// and Bearbeiten...). It only collects the texts; the dialog checks and stores them.
  /// </summary>
  public class MeteringPointForm : Form {
    private Label nameLabel;
    private TextBox nameTextBox;
    private Label identificationLabel;
    private TextBox identificationTextBox;
    private Button okButton;
    private Button cancelButton;

    public string MeteringPointName { get => nameTextBox.Text.Trim(); }

    public string Identification { get => identificationTextBox.Text.Trim(); }

    public MeteringPointForm(string title, string name, string identification) {
      InitializeComponent();
      Text = title;
      nameTextBox.Text = name;
      identificationTextBox.Text = identification;
    }

    private void InitializeComponent() {
      nameLabel = new Label();
      nameTextBox = new TextBox();
      identificationLabel = new Label();
      identificationTextBox = new TextBox();
      okButton = new Button();
      cancelButton = new Button();
      SuspendLayout();
      // nameLabel
      nameLabel.AutoSize = true;
      nameLabel.Location = new System.Drawing.Point(12, 15);
      nameLabel.Name = "nameLabel";
      nameLabel.Text = "Name:";
      // nameTextBox
      nameTextBox.Location = new System.Drawing.Point(100, 12);
      nameTextBox.Name = "nameTextBox";
      nameTextBox.Size = new System.Drawing.Size(280, 20);
      nameTextBox.TabIndex = 0;
      // identificationLabel
      identificationLabel.AutoSize = true;
      identificationLabel.Location = new System.Drawing.Point(12, 41);
      identificationLabel.Name = "identificationLabel";
      identificationLabel.Text = "Identifikation:";
      // identificationTextBox
      identificationTextBox.Location = new System.Drawing.Point(100, 38);
      identificationTextBox.Name = "identificationTextBox";
      identificationTextBox.Size = new System.Drawing.Size(280, 20);
      identificationTextBox.TabIndex = 1;
      // okButton
      okButton.DialogResult = DialogResult.OK;
      okButton.Location = new System.Drawing.Point(224, 70);
      okButton.Name = "okButton";
      okButton.Size = new System.Drawing.Size(75, 23);
      okButton.TabIndex = 2;
      okButton.Text = "OK";
      // cancelButton
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Location = new System.Drawing.Point(305, 70);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 3;
      cancelButton.Text = "Abbrechen";
      // MeteringPointForm
      AcceptButton = okButton;
      CancelButton = cancelButton;
      ClientSize = new System.Drawing.Size(392, 105);
      Controls.AddRange(new Control[] { nameLabel, nameTextBox, identificationLabel, identificationTextBox, okButton, cancelButton });
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "MeteringPointForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
