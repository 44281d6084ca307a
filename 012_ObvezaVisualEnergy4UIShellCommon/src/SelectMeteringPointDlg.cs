/*
 * Lists the project's metering points, lets the user pick one or delete one, and routes add and
 * edit through the same buttons and context menu. The list is fetched once in the constructor and
 * cached in meteringPoints. showMeteringPoints rebuilds the ListView from that cache on Load and
 * after each successful delete. In selection mode an OK button appears and a double-click confirms
 * the choice; otherwise a double-click opens the selected point for editing. Each ListViewItem
 * carries its MeteringPoint in Tag, which SelectedMeteringPoint reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.Definitions.Data;
using System.Diagnostics;
using Obveza.Utility.Obis;
using System.Data.SqlClient;

namespace Obveza.VisualEnergy4.UI.Shell.Common {
	public partial class SelectMeteringPointDlg : Form {
		/// <summary>
		/// Cached copy of the project's metering points; a delete removes its entry here so the
		/// view stays in step without a reload.
		/// </summary>
		List<MeteringPoint> meteringPoints;
		ProjectService projectService;
    SymbolLibService symbollibService;
    Location location;
    /// <summary>
    /// Read only while the list is built, so it must be set before the dialog loads; changing it
    /// later does not refresh the view.
    /// </summary>
    private bool showSystemObjects = true;
    private bool selectionMode;

    private System.ComponentModel.IContainer components;
    private ColumnHeader nameColumn;
    private ListView listView;
    private Button cancelButton;
    private Button okButton;
    private ColumnHeader identificationColumn;
    private Button addButton;
    private Button editButton;
    private Button deleteButton;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem addMenuItem;
    private ToolStripMenuItem editMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem deleteMenuItem;
    private ColumnHeader dataSourceColumn;

    /// <summary>
    /// Switches between picking (OK plus Abbrechen) and plain management (Schliessen only); it
    /// touches the buttons, so it works only after InitializeComponent, which the constructor runs.
    /// </summary>
    public bool SelectionMode {
      get { return selectionMode; }
      set {
        selectionMode = value;
        okButton.Visible = selectionMode;
        cancelButton.Text = selectionMode ? "Abbrechen" : "Schliessen";
      }
    }

    /// <summary>
    /// Returns the first selected item's point or null; the list has MultiSelect off, so at most
    /// one item is selected.
    /// </summary>
    public MeteringPoint SelectedMeteringPoint { 
      get {
        if (listView.SelectedItems.Count < 1) { return null; }
        return listView.SelectedItems[0].Tag as MeteringPoint;
      }
    }
		
		public bool ShowSystemObjects { get => showSystemObjects; set => showSystemObjects = value; }

		public SelectMeteringPointDlg(ProjectService projectService,
                                  SymbolLibService symbollibService,
                                  Location location) {
			InitializeComponent();
      this.projectService = projectService;
      this.symbollibService = symbollibService;
      this.location = location;
			// Fetched once here; later changes made elsewhere are not seen until a new dialog is
			// created.
			meteringPoints = projectService.getMeteringPoints();
		}

		private void SelectMeteringPointDlg_Load(object sender, EventArgs e) {
			showMeteringPoints();
		}

		private void defaultsListView_DoubleClick(object sender, EventArgs e) {
			// okButton has DialogResult OK, so PerformClick closes the dialog with OK; a
			// double-click with nothing selected does nothing.
			if (selectionMode) {
				if (listView.SelectedItems.Count > 0) { okButton.PerformClick(); }
			}
			else {
				editMeteringPoint();
			}
		}

		private void addButton_Click(object sender, EventArgs e) {
			addMeteringPoint();
		}

		private void editButton_Click(object sender, EventArgs e) {
      editMeteringPoint();
		}

		private void deleteButton_Click(object sender, EventArgs e) {
			deleteMeteringPoint();
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e) {
			updateUI();
		}

		private void addMenuItem_Click(object sender, EventArgs e) {
			addMeteringPoint();
		}

		private void editMenuItem_Click(object sender, EventArgs e) {
			editMeteringPoint();
		}

		private void deleteMenuItem_Click(object sender, EventArgs e) {
			deleteMeteringPoint();
		}

		private void showMeteringPoints() {
			listView.Items.Clear();

			foreach (var mp in meteringPoints) {
        if (!ShowSystemObjects && mp.IsSytemMeteringPoint()) { continue; }
        
				ListViewItem lvi = new ListViewItem();
				// The Guid in N format (32 hex digits, no hyphens) gives each item a key unique
				// per point.
				lvi.Name = mp.Guid.ToString("N");
				lvi.Tag = mp;
				lvi.Text = mp.Name;
				lvi.SubItems.Add(getDataSourceDescription(mp));
				lvi.SubItems.Add(mp.Identification);

				listView.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Enables edit, delete and OK only while a point is selected; runs on every selection
		/// change.
		/// </summary>
		private void updateUI() {
			bool selected = SelectedMeteringPoint != null;
			deleteButton.Enabled = selected;
			deleteMenuItem.Enabled = selected;

			editButton.Enabled = selected;
			editMenuItem.Enabled = selected;

			okButton.Enabled = selected;
		}

		#region CRUD

		private void deleteMeteringPoint() {
			if (SelectedMeteringPoint == null) { return; }
			if (MessageBox.Show(this, 
                          string.Format("Sind Sie sicher, dass Sie den Zählpunkt '{0}' löschen möchten?", SelectedMeteringPoint.ToString()),
                          "Addresse löschen",
                          MessageBoxButtons.YesNo,
                          MessageBoxIcon.Question) != DialogResult.Yes) {
        return;
      }
      try {
        // The cache and the view change only when DeleteItem reports success; a false return
        // leaves both as they were and shows no message.
        if (projectService.DeleteItem(SelectedMeteringPoint)) {
          meteringPoints.Remove(SelectedMeteringPoint);
          showMeteringPoints();
          try {
            // Selects the first remaining item; when the list is now empty the index throws and
            // the empty catch ignores it.
            listView.Items[0].Selected = true;
          } catch { }
        }
      } catch (SqlException sqlex) {
        // SQL Server raises error 547 when a statement conflicts with a constraint such as a
        // foreign key, so this branch tells the user the point is still in use; other SQL errors
        // show their own message, and both paths log the full exception.
        if (sqlex.Number == 547) {
          MessageBox.Show(this, 
                          string.Format("Der Zählpunkt '{0}' konnte nicht gelöscht werden.\nBitte stellen Sie sicher, dass dieser nicht verwendet wird!", SelectedMeteringPoint.ToString()),
                          "Fehler",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
          Log.LogEntry(99, sqlex.ToString(), LogCategories.Data, System.Diagnostics.TraceEventType.Error);
        } else {
          MessageBox.Show(this, sqlex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Information);
          Log.LogEntry(99, sqlex.ToString(), LogCategories.Data, System.Diagnostics.TraceEventType.Error);
        }
      } catch (Exception ex) {
        MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        Log.LogEntry(99, ex.ToString(), LogCategories.Data, System.Diagnostics.TraceEventType.Error);
      }
		}

    #endregion

    /// <summary>
    /// Maps the data source type to its German column label; None and any unlisted value fall to
    /// Unbekannt, and if reading the type throws the column is left empty.
    /// </summary>
    private string getDataSourceDescription(MeteringPoint mp) {
			try {
				string result = "";
				switch (mp.DataSourceType) {
          case DataSourceType.EbusMaster:
            result = "eBus-Master";
            break;
          case DataSourceType.File:
            result = "Datei";
            break;
          case DataSourceType.Mobile:
            result = "Mobil";
            break;
          case DataSourceType.Calculated:
            result = "Kennzahl";
            break;
          case DataSourceType.None:
          default:
            result = "Unbekannt";
            break;
        }

				return string.Format("{0}", result);
			}
			catch {
				return "";
			}
		}

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      nameColumn = new ColumnHeader();
      listView = new ListView();
      identificationColumn = new ColumnHeader();
      contextMenu = new ContextMenuStrip(components);
      addMenuItem = new ToolStripMenuItem();
      editMenuItem = new ToolStripMenuItem();
      toolStripMenuItem1 = new ToolStripSeparator();
      deleteMenuItem = new ToolStripMenuItem();
      cancelButton = new Button();
      okButton = new Button();
      addButton = new Button();
      editButton = new Button();
      deleteButton = new Button();
      dataSourceColumn = new ColumnHeader();
      contextMenu.SuspendLayout();
      SuspendLayout();
      // nameColumn
      nameColumn.Text = "Name";
      nameColumn.Width = 283;
      // listView
      listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      listView.Columns.AddRange(new ColumnHeader[] { nameColumn, dataSourceColumn, identificationColumn });
      listView.ContextMenuStrip = contextMenu;
      listView.FullRowSelect = true;
      listView.HideSelection = false;
      listView.Location = new System.Drawing.Point(12, 12);
      listView.MultiSelect = false;
      listView.Name = "listView";
      listView.Size = new System.Drawing.Size(864, 470);
      listView.TabIndex = 0;
      listView.UseCompatibleStateImageBehavior = false;
      listView.View = View.Details;
      listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
      listView.DoubleClick += new EventHandler(defaultsListView_DoubleClick);
      // identificationColumn
      identificationColumn.Text = "Identifikation";
      identificationColumn.Width = 202;
      // contextMenu
      contextMenu.Items.AddRange(new ToolStripItem[] { addMenuItem, editMenuItem, toolStripMenuItem1, deleteMenuItem });
      contextMenu.Name = "contextMenu";
      contextMenu.Size = new System.Drawing.Size(150, 76);
      // addMenuItem
      addMenuItem.Name = "addMenuItem";
      addMenuItem.Size = new System.Drawing.Size(149, 22);
      addMenuItem.Text = "Neu...";
      addMenuItem.Click += new EventHandler(addMenuItem_Click);
      // editMenuItem
      editMenuItem.Name = "editMenuItem";
      editMenuItem.Size = new System.Drawing.Size(149, 22);
      editMenuItem.Text = "Bearbeiten...";
      editMenuItem.Click += new EventHandler(editMenuItem_Click);
      // toolStripMenuItem1
      toolStripMenuItem1.Name = "toolStripMenuItem1";
      toolStripMenuItem1.Size = new System.Drawing.Size(146, 6);
      // deleteMenuItem
      deleteMenuItem.Name = "deleteMenuItem";
      deleteMenuItem.Size = new System.Drawing.Size(149, 22);
      deleteMenuItem.Text = "Löschen...";
      deleteMenuItem.Click += new EventHandler(deleteMenuItem_Click);
      // cancelButton
      cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      cancelButton.DialogResult = DialogResult.Cancel;
      cancelButton.Location = new System.Drawing.Point(801, 488);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 5;
      cancelButton.Text = "Abbrechen";
      cancelButton.UseVisualStyleBackColor = true;
      // okButton
      okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      okButton.DialogResult = DialogResult.OK;
      okButton.Location = new System.Drawing.Point(720, 488);
      okButton.Name = "okButton";
      okButton.Size = new System.Drawing.Size(75, 23);
      okButton.TabIndex = 4;
      okButton.Text = "OK";
      okButton.UseVisualStyleBackColor = true;
      // addButton
      addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      addButton.Location = new System.Drawing.Point(13, 489);
      addButton.Name = "addButton";
      addButton.Size = new System.Drawing.Size(75, 23);
      addButton.TabIndex = 1;
      addButton.Text = "Neu...";
      addButton.UseVisualStyleBackColor = true;
      addButton.Click += new EventHandler(addButton_Click);
      // editButton
      editButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      editButton.Location = new System.Drawing.Point(94, 489);
      editButton.Name = "editButton";
      editButton.Size = new System.Drawing.Size(75, 23);
      editButton.TabIndex = 2;
      editButton.Text = "Bearbeiten...";
      editButton.UseVisualStyleBackColor = true;
      editButton.Click += new EventHandler(editButton_Click);
      // deleteButton
      deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      deleteButton.Location = new System.Drawing.Point(184, 488);
      deleteButton.Margin = new Padding(12, 3, 3, 3);
      deleteButton.Name = "deleteButton";
      deleteButton.Size = new System.Drawing.Size(75, 23);
      deleteButton.TabIndex = 3;
      deleteButton.Text = "Löschen...";
      deleteButton.UseVisualStyleBackColor = true;
      deleteButton.Click += new EventHandler(deleteButton_Click);
      // dataSourceColumn
      dataSourceColumn.Text = "Datenquelle";
      dataSourceColumn.Width = 141;
      // SelectMeteringPointDlg
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(888, 523);
      Controls.Add(editButton);
      Controls.Add(addButton);
      Controls.Add(listView);
      Controls.Add(cancelButton);
      Controls.Add(okButton);
      Controls.Add(deleteButton);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "SelectMeteringPointDlg";
      ShowIcon = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Auswahl eines Zählpunkts";
      Load += new EventHandler(SelectMeteringPointDlg_Load);
      contextMenu.ResumeLayout(false);
      ResumeLayout(false);
    }
	}
}
