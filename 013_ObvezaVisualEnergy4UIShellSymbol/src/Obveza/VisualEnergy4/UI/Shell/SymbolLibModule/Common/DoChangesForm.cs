/*
 * Shows a dialog that lists pending changes to object data types, object properties and defaults,
 * then writes them through the symbol library service when OK is pressed. The caller fills nine
 * internal collections and sets the service before the form is shown. On Load, one list row is
 * built per entry, keyed by its Guid. On OK, each entry is stored or deleted in a fixed group
 * order, and its row is updated to show running, success or error. Entries that succeed are
 * removed from their collection, so the dialog closes with OK only once every collection is empty;
 * otherwise it stays open and a second OK retries only what is left.
 */
namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obveza.VisualEnergy4.Definitions;
    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.ObjectData;

    /// <summary>
    /// Both the rows and the actions come from the same internal collections, so those collections
    /// must be complete before the form loads; entries added after Load get no row.
    /// </summary>
    public class DoChangesForm : Form
    {
        #region member variables

        internal IAppContext appContext;

        /// <summary>
        /// Every store and delete call in doChanges goes through this service, so it must be
        /// assigned before the user can press OK.
        /// </summary>
        internal Services.SymbolLibService symbolLibService;

        private IContainer components;

        private Label label1;

        /// <summary>
        /// Holds one row per pending change. Each row's Name is the entry's Guid in "N" format, and
        /// that key is how doChanges finds the row again. Sub-item 3 holds the status and sub-item
        /// 4 the error text, following the column order set in InitializeComponent.
        /// </summary>
        private ListView propertiesListView;

        private ColumnHeader nameColumn;

        private ColumnHeader typeColumn;

        private RadioButton continueRadioButton;

        /// <summary>
        /// When checked, the first failure in a group ends the whole run; continueRadioButton is
        /// checked by default, so processing goes on past errors unless the user switches.
        /// </summary>
        private RadioButton stopRadioButton;

        private GroupBox groupBox1;

        private ColumnHeader actionColumn;

        private ColumnHeader stateColumn;

        private ColumnHeader messageColumn;

        private Button okButton;

        private Button cancelButton;

        /// <summary>
        /// Image positions carry meaning in this class: 0 add, 1 update, 2 delete (set by
        /// showItems), and 3 running, 4 failure, 5 success (set by doChanges). The order of
        /// SetKeyName calls in InitializeComponent fixes these positions.
        /// </summary>
        private ImageList imageList;

        #region changedtypes, addedtypes etc.

        /// <summary>
        /// The caller fills these nine collections. doChanges removes each entry once its service
        /// call succeeds, so after a partial run they hold only the changes that are still
        /// outstanding.
        /// </summary>
        internal DataTypeCollection changedTypes = new DataTypeCollection();

        internal DataTypeCollection addedTypes = new DataTypeCollection();

        internal DataTypeCollection deletedTypes = new DataTypeCollection();

        internal DataPropertyCollection changedProperties = new DataPropertyCollection();

        internal DataPropertyCollection addedProperties = new DataPropertyCollection();

        internal DataPropertyCollection deletedProperties = new DataPropertyCollection();

        /// <summary>
        /// The three defaults collections are enumerated with DataType as the element type in both
        /// showItems and doChanges. They are cleaned up by matching Guid with RemoveAll rather than
        /// with Exists/Find/Remove.
        /// </summary>
        internal DefaultCollection changedDefaults = new DefaultCollection(Guid.Empty);

        internal DefaultCollection addedDefaults = new DefaultCollection(Guid.Empty);

        internal DefaultCollection deletedDefaults = new DefaultCollection(Guid.Empty);

        /// <summary>
        /// True while any of the nine collections still holds an entry; okButton_Click uses it to
        /// decide whether the dialog may close. Example: with 3 added types of which 2 succeed,
        /// addedTypes keeps 1 entry, so this stays true and the form stays open. The
        /// non-short-circuit | evaluates all nine counts, which gives the same boolean result as ||
        /// here.
        /// </summary>
        private bool HasChanges
        {
            get
            {
                return this.changedTypes.Count > 0 |
                             this.addedTypes.Count > 0 |
                             this.deletedTypes.Count > 0 |
                             this.changedProperties.Count > 0 |
                             this.addedProperties.Count > 0 |
                             this.deletedProperties.Count > 0 |
                             this.changedDefaults.Count > 0 |
                             this.addedDefaults.Count > 0 |
                             this.deletedDefaults.Count > 0;
            }
        }

        #endregion changedtypes, addedtypes etc.
        #endregion member variables

        #region constructors

        /// <summary>
        /// Only builds the controls; rows are not added until the Load event fires.
        /// </summary>
        public DoChangesForm()
        {
            this.InitializeComponent();
        }

        #endregion constructors

        #region event handlers
        /// <summary>
        /// Rows are built once, on Load, from whatever the collections hold at that moment.
        /// </summary>
        private void DoChangesForm_Load(object sender, EventArgs e)
        {
            this.showItems();
        }

        /// <summary>
        /// Runs all pending changes synchronously on the UI thread. The dialog is closed only if
        /// nothing remains afterwards; otherwise the rows show which entries failed, and a second
        /// click runs only the entries still in the collections.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {

            // A wait cursor is shown during the run because doChanges blocks the UI thread apart
            // from its Application.DoEvents calls.
            this.Cursor = Cursors.WaitCursor;
            this.doChanges();
            this.Cursor = Cursors.Default;

            // If even one entry failed, its collection is not empty and the form stays visible
            // with the error text in the Meldung column.
            if (!this.HasChanges)
            {
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }

        }

        #endregion event handlers

        #region placeholder doChanges
        /// <summary>
        /// Adds rows group by group in the same order that doChanges processes them. Each row gets
        /// the action text, name, object kind, and two empty cells for status and message. The
        /// row's Name is the Guid in "N" format (32 hex digits, no hyphens), which getListViewItem
        /// uses to look it up.
        /// </summary>
        private void showItems()
        {
            ListViewItem item = null;

            // ImageIndex 0 marks an add, 1 an update and 2 a delete; doChanges later replaces
            // these with the state icons 3 to 5.
            foreach (var type in this.addedTypes)
            {
                item = new ListViewItem("Hinzufügen") { Name = type.Guid.ToString("N"), Tag = type, ImageIndex = 0 };
                item.SubItems.Add(type.Name);
                item.SubItems.Add("Objektdatentyp");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
            foreach (var type in this.changedTypes)
            {
                item = new ListViewItem("Aktualisieren") { Name = type.Guid.ToString("N"), Tag = type, ImageIndex = 1 };
                item.SubItems.Add(type.Name);
                item.SubItems.Add("Objektdatentyp");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
            foreach (var type in this.deletedTypes)
            {
                item = new ListViewItem("Löschen") { Name = type.Guid.ToString("N"), Tag = type, ImageIndex = 2 };
                item.SubItems.Add(type.Name);
                item.SubItems.Add("Objektdatentyp");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }

            // Properties get the same three-way layout as types, with the kind column reading
            // Objekteigenschaft.
            foreach (var property in this.addedProperties)
            {
                item = new ListViewItem("Hinzufügen") { Name = property.Guid.ToString("N"), Tag = property, ImageIndex = 0 };
                item.SubItems.Add(property.Name);
                item.SubItems.Add("Objekteigenschaft");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
            foreach (var property in this.changedProperties)
            {
                item = new ListViewItem("Aktualisieren") { Name = property.Guid.ToString("N"), Tag = property, ImageIndex = 1 };
                item.SubItems.Add(property.Name);
                item.SubItems.Add("Objekteigenschaft");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
            foreach (var property in this.deletedProperties)
            {
                item = new ListViewItem("Löschen") { Name = property.Guid.ToString("N"), Tag = property, ImageIndex = 2 };
                item.SubItems.Add(property.Name);
                item.SubItems.Add("Objekteigenschaft");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }

            // Entries of the defaults collections are enumerated as DataType, so their Guid and
            // Name come from DataType.
            foreach (DataType type in this.addedDefaults)
            {
                item = new ListViewItem("Hinzufügen") { Name = type.Guid.ToString("N"), Tag = type, ImageIndex = 0 };
                item.SubItems.Add(type.Name);
                item.SubItems.Add("Objektstandard");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
            foreach (DataType type in this.changedDefaults)
            {
                item = new ListViewItem("Aktualisieren") { Name = type.Guid.ToString("N"), Tag = type, ImageIndex = 1 };
                item.SubItems.Add(type.Name);
                item.SubItems.Add("Objektdatentyp");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
            foreach (DataType type in this.deletedDefaults)
            {
                item = new ListViewItem("Löschen") { Name = type.Guid.ToString("N"), Tag = type, ImageIndex = 2 };
                item.SubItems.Add(type.Name);
                item.SubItems.Add("Objektdatentyp");
                item.SubItems.Add("");
                item.SubItems.Add("");
                this.propertiesListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Looks up a row by Guid key through the ListView's item indexer, which returns null when
        /// no row has that key. When the same Guid appears in more than one collection, the row
        /// added first by showItems is the one returned.
        /// </summary>
        private ListViewItem getListViewItem(DataType type)
        {
            return this.propertiesListView.Items[type.Guid.ToString("N")];
        }

        /// <summary>
        /// Property counterpart of the DataType lookup, using the same "N"-format Guid key.
        /// </summary>
        private ListViewItem getListViewItem(DataProperty property)
        {
            return this.propertiesListView.Items[property.Guid.ToString("N")];
        }

        /// <summary>
        /// Works through nine groups in a fixed order: added, changed, then deleted types; then
        /// properties in the same order; then defaults. Each item marks its row as running, calls
        /// the service, then marks the row as success or error. With stopRadioButton checked, the
        /// first error ends its group, the items of that group that succeeded are removed, and the
        /// method returns; no later item or group is touched. Otherwise processing
        /// moves on to the next item.
        /// </summary>
        private void doChanges()
        {
            // Collects the Guids that succeeded in the current group. It is reused for all nine
            // groups and cleared after each group's cleanup, so the Guids of one group never reach
            // the next.
            List<Guid> completedItemGuids = new List<Guid>();
            // Set when stop-on-error mode ends a group, so the cleanup after that loop still runs
            // before the method returns.
            bool stopped = false;
            ListViewItem item;

            foreach (var dataType in this.addedTypes)
            {
                // The row can be null when no row carries this Guid. The service call is still
                // made; only the status display is skipped.
                item = this.getListViewItem(dataType);
                try
                {
                    if (item != null)
                    {
                        // Status goes into sub-item 3 and the icon switches to index 3 (running)
                        // before the call.
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        // Pumps pending messages so the running state is painted before the
                        // service call blocks the UI thread.
                        Application.DoEvents();
                    }
                    // Added types are written with StoreDataType, the same call used for changed
                    // types and for added and changed defaults.
                    this.symbolLibService.StoreDataType(dataType, false);
                    if (item != null)
                    {
                        // The Guid is recorded only after the call returns without throwing, so
                        // only successful entries are removed from addedTypes later.
                        completedItemGuids.Add(dataType.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        // On failure the row shows icon 4, the status Fehler and the full
                        // exception text. The entry stays in addedTypes, so the next OK retries
                        // it.
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        // With no row to show the error, the exception text is shown in a message
                        // box instead. The run then continues or stops according to the radio
                        // buttons, as it does when a row exists.
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    // In stop mode the break leaves only this loop; the flag makes the method
                    // return after the cleanup below.
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                // Pumps messages after every entry, whether it succeeded or failed, so the row
                // changes are drawn before the next entry starts.
                Application.DoEvents();
            }
            // Removal waits until the loop has finished, so addedTypes is not changed while
            // foreach is enumerating it.
            foreach (var guid in completedItemGuids)
            {
                if (this.addedTypes.Exists(guid)) this.addedTypes.Remove(this.addedTypes.Find(guid));
            }
            completedItemGuids.Clear();
            // In stop mode, returning here leaves all later groups untouched. Example: if the
            // second of three changed types fails, the first is removed from changedTypes, the
            // other two stay, and no deletions run.
            if (stopped) return;

            foreach (var dataType in this.changedTypes)
            {
                // Changed types follow the same per-entry steps as added types, with the same
                // StoreDataType call.
                item = this.getListViewItem(dataType);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    this.symbolLibService.StoreDataType(dataType, false);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataType.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                if (this.changedTypes.Exists(guid)) this.changedTypes.Remove(this.changedTypes.Find(guid));
            }
            completedItemGuids.Clear();
            if (stopped) return;

            // Deleted types are processed only after all additions and updates of types, and
            // before any property work.
            foreach (var dataType in this.deletedTypes)
            {
                item = this.getListViewItem(dataType);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    // Deletion passes only the Guid to the service, not the whole object.
                    this.symbolLibService.DeleteDataType(dataType.Guid);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataType.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                if (this.deletedTypes.Exists(guid)) this.deletedTypes.Remove(this.deletedTypes.Find(guid));
            }
            completedItemGuids.Clear();
            if (stopped) return;

            // properties
            foreach (var dataProperty in this.addedProperties)
            {
                item = this.getListViewItem(dataProperty);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    // Added and changed properties are both written with StoreObjectDataProperty.
                    this.symbolLibService.StoreObjectDataProperty(dataProperty);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataProperty.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                // Same deferred cleanup as for types: a Guid is removed only if addedProperties
                // still contains it.
                if (this.addedProperties.Exists(guid)) this.addedProperties.Remove(this.addedProperties.Find(guid));
            }
            completedItemGuids.Clear();
            if (stopped) return;

            foreach (var dataProperty in this.changedProperties)
            {
                item = this.getListViewItem(dataProperty);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    this.symbolLibService.StoreObjectDataProperty(dataProperty);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataProperty.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                if (this.changedProperties.Exists(guid)) this.changedProperties.Remove(this.changedProperties.Find(guid));
            }
            completedItemGuids.Clear();
            if (stopped) return;

            foreach (var dataProperty in this.deletedProperties)
            {
                item = this.getListViewItem(dataProperty);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    // Deleted properties are removed at the service by Guid.
                    this.symbolLibService.DeleteObjectDataProperty(dataProperty.Guid);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataProperty.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                        "Fehler",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                if (this.deletedProperties.Exists(guid)) this.deletedProperties.Remove(this.deletedProperties.Find(guid));
            }
            completedItemGuids.Clear();
            if (stopped) return;

            #region defaults
            // Defaults are handled last. Each entry is treated as a DataType and passed to the
            // same service calls used for types.
            foreach (DataType defaultObject in this.addedDefaults)
            {
                item = this.getListViewItem(defaultObject);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    // Added defaults are stored with the same StoreDataType call as types.
                    this.symbolLibService.StoreDataType(defaultObject, false);
                    if (item != null)
                    {
                        completedItemGuids.Add(defaultObject.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                // RemoveAll drops every defaults entry with this Guid, so duplicate entries that
                // share a Guid all disappear once one of them succeeds.
                this.addedDefaults.RemoveAll(d => d.Guid == guid);
            }
            completedItemGuids.Clear();
            if (stopped) return;

            foreach (DataType dataType in this.changedDefaults)
            {
                // Changed defaults reuse the DataType row lookup; their rows were created by the
                // changedDefaults loop in showItems.
                item = getListViewItem(dataType);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    this.symbolLibService.StoreDataType(dataType, false);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataType.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                this.changedDefaults.RemoveAll(d => d.Guid == guid);
            }
            completedItemGuids.Clear();
            if (stopped) return;

            foreach (DataType dataType in this.deletedDefaults)
            {
                item = this.getListViewItem(dataType);
                try
                {
                    if (item != null)
                    {
                        item.SubItems[3].Text = "wird ausgeführt";
                        item.ImageIndex = 3;
                        Application.DoEvents();
                    }
                    // Deleted defaults are removed at the service with DeleteDataType, the same
                    // call used for deleted types.
                    this.symbolLibService.DeleteDataType(dataType.Guid);
                    if (item != null)
                    {
                        completedItemGuids.Add(dataType.Guid);
                        item.SubItems[3].Text = "Erfolg";
                        item.SubItems[4].Text = "";
                        item.ImageIndex = 5;
                    }
                }
                catch (Exception error)
                {
                    if (item != null)
                    {
                        item.ImageIndex = 4;
                        item.SubItems[3].Text = "Fehler";
                        item.SubItems[4].Text = error.ToString();
                    }
                    else
                    {
                        MessageBox.Show(this, error.ToString(),
                                            "Fehler",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }
                    if (this.stopRadioButton.Checked) { stopped = true; break; }
                }
                Application.DoEvents();
            }
            foreach (var guid in completedItemGuids)
            {
                // This is the last group, so no stopped check follows. Either way, the method ends
                // after this cleanup.
                this.deletedDefaults.RemoveAll(d => d.Guid == guid);
            }
            completedItemGuids.Clear();
            #endregion defaults
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the component container, which owns imageList because that list was created
        /// with the container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the dialog: a five-column details list whose column order fixes the sub-item
        /// indices used elsewhere; two radio buttons in one group box, so exactly one error mode is
        /// active; OK wired to okButton_Click; and Cancel carrying DialogResult.Cancel. The image
        /// list loads its images from the form's resources, and its key order defines image indices
        /// 0 to 5. Magenta is treated as transparent in those images. The list and the group box
        /// are anchored so that they resize with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DoChangesForm));
            this.label1 = new Label();
            this.propertiesListView = new ListView();
            this.actionColumn = new ColumnHeader();
            this.nameColumn = new ColumnHeader();
            this.typeColumn = new ColumnHeader();
            this.stateColumn = new ColumnHeader();
            this.messageColumn = new ColumnHeader();
            this.continueRadioButton = new RadioButton();
            this.stopRadioButton = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.imageList = new ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(127, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "anstehende Änderungen:";
            // 
            // propertiesListView
            // 
            this.propertiesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertiesListView.Columns.AddRange(new ColumnHeader[] {
                this.actionColumn,
                this.nameColumn,
                this.typeColumn,
                this.stateColumn,
                this.messageColumn});
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.HideSelection = false;
            this.propertiesListView.Location = new Point(15, 25);
            this.propertiesListView.MultiSelect = false;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.ShowItemToolTips = true;
            this.propertiesListView.Size = new Size(707, 244);
            this.propertiesListView.SmallImageList = this.imageList;
            this.propertiesListView.TabIndex = 1;
            this.propertiesListView.UseCompatibleStateImageBehavior = false;
            this.propertiesListView.View = View.Details;
            // 
            // actionColumn
            // 
            this.actionColumn.Text = "Aktion";
            this.actionColumn.Width = 120;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Objektname";
            this.nameColumn.Width = 120;
            // 
            // typeColumn
            // 
            this.typeColumn.Text = "Objekttyp";
            this.typeColumn.Width = 102;
            // 
            // stateColumn
            // 
            this.stateColumn.Text = "Status";
            this.stateColumn.Width = 120;
            // 
            // messageColumn
            // 
            this.messageColumn.Text = "Meldung";
            this.messageColumn.Width = 120;
            // 
            // continueRadioButton
            // 
            this.continueRadioButton.AutoSize = true;
            this.continueRadioButton.Checked = true;
            this.continueRadioButton.Location = new Point(25, 19);
            this.continueRadioButton.Name = "continueRadioButton";
            this.continueRadioButton.Size = new Size(251, 17);
            this.continueRadioButton.TabIndex = 0;
            this.continueRadioButton.TabStop = true;
            this.continueRadioButton.Text = "Aktionen nach einem Fehler weiterhin fortsetzen";
            this.continueRadioButton.UseVisualStyleBackColor = true;
            // 
            // stopRadioButton
            // 
            this.stopRadioButton.AutoSize = true;
            this.stopRadioButton.Location = new Point(25, 42);
            this.stopRadioButton.Name = "stopRadioButton";
            this.stopRadioButton.Size = new Size(226, 17);
            this.stopRadioButton.TabIndex = 1;
            this.stopRadioButton.TabStop = true;
            this.stopRadioButton.Text = "Aktionen nach dem ersten Fehler beenden";
            this.stopRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.continueRadioButton);
            this.groupBox1.Controls.Add(this.stopRadioButton);
            this.groupBox1.Location = new Point(15, 275);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(707, 74);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fehleroptionen";
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(566, 359);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(647, 360);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Abbrechen";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Magenta;
            this.imageList.Images.SetKeyName(0, "NewDocument.bmp");
            this.imageList.Images.SetKeyName(1, "Save.bmp");
            this.imageList.Images.SetKeyName(2, "Delete.bmp");
            this.imageList.Images.SetKeyName(3, "running.ico");
            this.imageList.Images.SetKeyName(4, "failure.ico");
            this.imageList.Images.SetKeyName(5, "success.ico");
            // 
            // DoChangesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(734, 395);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.propertiesListView);
            this.Controls.Add(this.label1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "DoChangesForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Änderungen in Datenbank übernehmen";
            this.Load += new EventHandler(this.DoChangesForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
