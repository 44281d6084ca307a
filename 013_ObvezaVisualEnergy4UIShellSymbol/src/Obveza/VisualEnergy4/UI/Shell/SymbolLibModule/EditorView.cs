using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.UI.Shell.Services;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems
{
    /// <summary>
    /// What the editors' views share: the edited object's name, the dirty flag and its events, the
    /// shell commands' states, and printing through the editor's print document. The derived
    /// views add the object's other fields.
    /// </summary>
    public abstract class EditorView : UserControl
    {
        public delegate void NameChangedHandler(object sender);
        public delegate void DirtyChangedHandler(object sender, bool dirty);

        public event NameChangedHandler NameChanged;
        public event DirtyChangedHandler DirtyChanged;

        protected readonly TextBox nameTextBox = new TextBox { Location = new Point(110, 12), Width = 260, Name = "nameTextBox" };
        private readonly PageSettings pageSettings = new PageSettings();
        private NamedObjectBase model;
        private bool dirty, binding;

        protected EditorView()
        {
            Controls.Add(new Label { Text = "Bezeichnung:", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(nameTextBox);
            nameTextBox.TextChanged += delegate
            {
                if (binding)
                    return;
                model.Name = nameTextBox.Text;
                SetDirty(true);
                if (NameChanged != null)
                    NameChanged(this);
            };
        }

        [ServiceDependency]
        public SymbolLibService SymbolLibService { protected get; set; }

        /// <summary>Shows the combo box's enum values by their texts from the enum's resources.</summary>
        protected static void ShowEnumTexts(ComboBox comboBox)
        {
            comboBox.FormattingEnabled = true;
            comboBox.Format += (sender, e) => { if (e.ListItem is Enum value) e.Value = EnumStringResourceConverter.GetString(value); };
        }

        /// <summary>Shows the object that the work item handed over in its state.</summary>
        protected void Bind(NamedObjectBase namedObjectBase)
        {
            model = namedObjectBase;
            SetNewName(model == null ? "" : model.Name);
        }

        public void SetNewName(string name)
        {
            binding = true;
            nameTextBox.Text = name;
            binding = false;
        }

        /// <summary>Stores the object and clears the dirty flag on success; false (after telling the user) when the store fails.</summary>
        protected bool Stored(Func<bool> store)
        {
            bool success = Attempt(store);
            if (success)
                SetDirty(false);
            return success;
        }

        /// <summary>Runs the action; an exception (a failed store, no printer installed) is shown instead of ending the shell.</summary>
        private bool Attempt(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        protected void SetDirty(bool value)
        {
            if (dirty == value)
                return;
            dirty = value;
            if (DirtyChanged != null)
                DirtyChanged(this, dirty);
            SetShellMenuState();
        }

        public abstract void SetShellMenuState();

        public void SetMenuStates()
        {
            SetShellMenuState();
        }

        protected abstract PrintDocument CreatePrintDocument();

        public void Print()
        {
            Attempt(delegate
            {
                using (PrintDocument document = CreatePrintDocument())
                using (PrintDialog dialog = new PrintDialog { Document = document, UseEXDialog = true })
                {
                    document.DefaultPageSettings = pageSettings;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        document.Print();
                }
                return true;
            });
        }

        public void PrintPreview()
        {
            Attempt(delegate
            {
                using (PrintDocument document = CreatePrintDocument())
                using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
                {
                    document.DefaultPageSettings = pageSettings;
                    dialog.ShowDialog(this);
                }
                return true;
            });
        }

        public void PageSetup()
        {
            Attempt(delegate
            {
                using (PageSetupDialog dialog = new PageSetupDialog { PageSettings = pageSettings })
                    dialog.ShowDialog(this);
                return true;
            });
        }

        public bool CanAdd() { return false; }
        public bool CanOpen() { return false; }
        public bool CanSave() { return dirty; }
        public virtual bool CanSaveAs() { return false; }
        public bool CanSaveAll() { return true; }
        public bool CanPrint() { return true; }
        public bool CanPageSetup() { return true; }
        public bool CanPrintPreview() { return true; }
        public bool CanUndo() { return false; }
        public bool CanRedo() { return false; }
        public bool CanCut() { return false; }
        public bool CanCopy() { return false; }
        public bool CanPaste() { return false; }
        public bool CanDelete() { return false; }
        public bool CanSelectAll() { return false; }
        public bool CanContextHelp() { return true; }
        public bool CanEdit() { return false; }
        public bool CanRename() { return false; }

        /// <summary>The name must not be empty; the message is shown when asked for.</summary>
        protected bool ValidateName(bool showMessage)
        {
            if (nameTextBox.Text.Trim().Length > 0)
                return true;
            if (showMessage)
                MessageBox.Show(this, "Bitte geben Sie eine Bezeichnung ein!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
    }
}
