/*
 * Lets the user pick one or more network operators from the list the symbol library service
 * returns, narrowed by a search box. The full list is loaded once in the constructor and kept
 * unchanged, and each filter pass rebuilds the ListView from it. Typing restarts a timer, so
 * filtering runs only after the user pauses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.UI.Shell.Services;
using System.Collections.ObjectModel;

namespace Obveza.VisualEnergy4.UI.Shell.Common {
  public class SelectNetworkOperatorsForm : Form {
    private ReadOnlyCollection<NetworkOperator> networkOperators;

    private System.ComponentModel.IContainer components;
    private Button cancelButton;
    private Button okButton;
    private ColumnHeader numberColumn;
    private ListView networkOperatorsListView;
    private ColumnHeader nameColumn;
    private Label label1;
    private TextBox filterTextBox;
    private System.Windows.Forms.Timer changeFilterTimer;

    /// <summary>
    /// Builds a new read-only list on every call, in the ListView's selection order; it is empty
    /// when nothing is selected.
    /// </summary>
    public ReadOnlyCollection<NetworkOperator> SelectedNetworkOperators {
      get {
        List<NetworkOperator> list = new List<NetworkOperator>();
        foreach (var item in networkOperatorsListView.SelectedItems) {
          var no = (item as ListViewItem).Tag as NetworkOperator;
          list.Add(no);
        }
        return list.AsReadOnly();
      }
    }

    /// <summary>
    /// Set before showing the form to allow or forbid picking several operators.
    /// </summary>
    public bool MultiSelect {
      get => networkOperatorsListView.MultiSelect;
      set => networkOperatorsListView.MultiSelect = value;
    }

    public SelectNetworkOperatorsForm(SymbolLibService slm) {
      InitializeComponent();
      networkOperators = slm.GetNetworkOperators();
      showNetworkOperators(networkOperators);
    }

    private void SelectNetworkOperatorsForm_Load(object sender, EventArgs e) {
      updateUI();
    }

    private void networkOperatorsListView_SelectedIndexChanged(object sender, EventArgs e) {
      updateUI();
    }

    private void filterTextBox_TextChanged(object sender, EventArgs e) {
      // Restarting on each keystroke makes the filter run 750 ms after the last change; this
      // replaces the 250 ms set in InitializeComponent.
      changeFilterTimer.Stop();
      changeFilterTimer.Interval = 750;
      changeFilterTimer.Start();
    }

    private void changeFilterTimer_Tick(object sender, EventArgs e) {
      try {
        Cursor = Cursors.WaitCursor;
        System.Windows.Forms.Application.DoEvents();
        // Matches name or number by case-sensitive substring; an empty search text matches every
        // operator and restores the full list.
        var list = networkOperators.Where(n => (n.Name.IndexOf(filterTextBox.Text) >= 0) || ((n.Number.IndexOf(filterTextBox.Text) >= 0)));
        showNetworkOperators(list);
      }
      catch { }
      finally {
        Cursor = Cursors.Default;
        // Disabling the timer makes each Tick fire once until the next keystroke starts it again.
        changeFilterTimer.Enabled = false;
      }
    }

    private void showNetworkOperators(IEnumerable<NetworkOperator> networkOperators) {
      networkOperatorsListView.Items.Clear();

      foreach (var no in networkOperators) {
        ListViewItem lvi = new ListViewItem();
        lvi.Tag = no;
        lvi.Name = no.Guid.ToString("N");
        lvi.Text = no.Name;
        lvi.SubItems.Add(no.Number);

        networkOperatorsListView.Items.Add(lvi);
      }
    }

    private void updateUI() {
      // Runs on Load and on every selection change.
      okButton.Enabled = networkOperatorsListView.SelectedItems.Count > 0;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      cancelButton = new Button();
      okButton = new Button();
      numberColumn = new ColumnHeader();
      networkOperatorsListView = new ListView();
      nameColumn = new ColumnHeader();
      label1 = new Label();
      filterTextBox = new TextBox();
      changeFilterTimer = new System.Windows.Forms.Timer(components);
      SuspendLayout();
      // cancelButton
      cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Location = new System.Drawing.Point(824, 461);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 4;
      cancelButton.Text = "Abbrechen";
      cancelButton.UseVisualStyleBackColor = true;
      // okButton
      okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      okButton.DialogResult = DialogResult.OK;
      okButton.Location = new System.Drawing.Point(743, 461);
      okButton.Name = "okButton";
      okButton.Size = new System.Drawing.Size(75, 23);
      okButton.TabIndex = 3;
      okButton.Text = "OK";
      okButton.UseVisualStyleBackColor = true;
      // numberColumn
      numberColumn.Text = "Nummer";
      numberColumn.Width = 176;
      // networkOperatorsListView
      networkOperatorsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      networkOperatorsListView.Columns.AddRange(new ColumnHeader[] { nameColumn, numberColumn });
      networkOperatorsListView.FullRowSelect = true;
      networkOperatorsListView.HideSelection = false;
      networkOperatorsListView.Location = new System.Drawing.Point(12, 12);
      networkOperatorsListView.Name = "networkOperatorsListView";
      networkOperatorsListView.Size = new System.Drawing.Size(887, 443);
      networkOperatorsListView.TabIndex = 0;
      networkOperatorsListView.UseCompatibleStateImageBehavior = false;
      networkOperatorsListView.View = View.Details;
      networkOperatorsListView.SelectedIndexChanged += new EventHandler(networkOperatorsListView_SelectedIndexChanged);
      // nameColumn
      nameColumn.Text = "Name";
      nameColumn.Width = 231;
      // label1
      label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(12, 464);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(47, 13);
      label1.TabIndex = 1;
      label1.Text = "Suchen:";
      // filterTextBox
      filterTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      filterTextBox.Location = new System.Drawing.Point(63, 461);
      filterTextBox.Name = "filterTextBox";
      filterTextBox.Size = new System.Drawing.Size(135, 20);
      filterTextBox.TabIndex = 2;
      filterTextBox.TextChanged += new EventHandler(filterTextBox_TextChanged);
      // changeFilterTimer
      changeFilterTimer.Interval = 250;
      changeFilterTimer.Tick += new EventHandler(changeFilterTimer_Tick);
      // SelectNetworkOperatorsForm
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = cancelButton;
      ClientSize = new System.Drawing.Size(911, 496);
      Controls.Add(filterTextBox);
      Controls.Add(label1);
      Controls.Add(cancelButton);
      Controls.Add(okButton);
      Controls.Add(networkOperatorsListView);
      MinimizeBox = false;
      Name = "SelectNetworkOperatorsForm";
      ShowIcon = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Auswahl eines Netzbetreibers";
      Load += new EventHandler(SelectNetworkOperatorsForm_Load);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
