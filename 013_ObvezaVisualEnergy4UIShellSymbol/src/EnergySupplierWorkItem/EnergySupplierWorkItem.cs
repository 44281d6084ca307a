/*
 * Edits a single EnergySupplier in its own tab. Show takes the model from State["EnergySupplier"],
 * creates a view or reuses an existing one, and opens the view as a tab. Edits in the view set a
 * dirty flag, which adds "*" to the tab title and publishes a dirty event. Closing the tab,
 * closing the shell and logging out each ask whether to save when there are changes, and saving
 * goes through the view. Broker events keep the editor in step with other parts: a save of the
 * same Guid clears the flag, and a deletion closes the editor. Commands act only on the active
 * editor, except SaveAll. Menu states are pushed onto the parent main work item's commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.EnergySupplierWorkItem
{
	public class EnergySupplierWorkItem : WorkItem
	{
		#region Fields

		/// <summary>
		/// Change this only through the Dirty setter, which also refreshes the tab title.
		/// </summary>
		private bool dirty;

		private MainWorkItem.MainWorkItem mainWorkItem;
		private EnergySupplier model;
		private EnergySupplierView view;
		private IWorkspace workspace;

		/// <summary>
		/// The tab info is created in Show, and SetTabTitle does nothing while it is still null.
		/// </summary>
		private TabSmartPartInfo tspi;

		private SymbolLibService symbolLibService;
		private IShellExtensionService shellService;

		#endregion

		#region Events

		[EventPublication("topic://DeleteWorkItem")]
		public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;

		/// <summary>
		/// Each Fire method raises its event only when there is a subscriber. The NamedObjectBase
		/// events carry model, which stays null until Show finds an EnergySupplier in State.
		/// </summary>
		internal void FireOnDeleteWorkItem()
		{
			if (DeleteWorkItemEvent != null)
			{
				DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
			}
		}

		[EventPublication("topic://WorkItemTerminating")]
		public event EventHandler<DataEventArgs<WorkItem>> WorkItemTerminatingEvent;

		internal virtual void FireOnWorkItemTerminating()
		{
			if (WorkItemTerminatingEvent != null)
			{
				WorkItemTerminatingEvent(this, new DataEventArgs<WorkItem>(this));
			}
		}

		[EventPublication("topic://NamedObjectBaseClosed")]
		public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseClosedEvent;

		internal virtual void FireOnNamedObjectBaseClosed()
		{
			if (NamedObjectBaseClosedEvent != null)
			{
				NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(model));
			}
		}

		[EventPublication("topic://NamedObjectBaseSaved")]
		public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseSavedEvent;

		internal void FireOnNamedObjectBaseSaved()
		{
			if (NamedObjectBaseSavedEvent != null)
			{
				NamedObjectBaseSavedEvent(this, new DataEventArgs<NamedObjectBase>(model));
			}
		}

		[EventPublication("topic://SelectAddress")]
		public event EventHandler<DataEventArgs<NamedObjectBase>> SelectAddressEvent;

		internal virtual void FireOnSelectAddress()
		{
			if (SelectAddressEvent != null)
			{
				SelectAddressEvent(this, new DataEventArgs<NamedObjectBase>(model));
			}
		}

		[EventPublication("topic://SelectContact")]
		public event EventHandler<DataEventArgs<NamedObjectBase>> SelectContactEvent;

		internal virtual void FireOnSelectContact()
		{
			if (SelectContactEvent != null)
			{
				SelectContactEvent(this, new DataEventArgs<NamedObjectBase>(model));
			}
		}

		[EventPublication("topic://NamedObjectBaseDirty")]
		public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;

		internal void FireOnNamedObjectBaseDirty()
		{
			if (NamedObjectBaseDirtyEvent != null)
			{
				NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(model));
			}
		}

		#endregion

		#region Event Handling

		[EventSubscription("topic://ShellClosing")]
		public void OnShellClosing(object sender, FormClosingEventArgs args)
		{
			// Once terminated, this work item must not prompt again, so a second shell closing
			// event does nothing; once an earlier editor cancelled, this one is kept and not asked.
			if (this.Status == WorkItemStatus.Terminated || args.Cancel)
				return;

			// A true result from querySaveModel cancels the shell close.
			args.Cancel = querySaveModel();
		}

		/// <summary>
		/// Returns true to keep the work item open and false once it has terminated. When nothing
		/// is dirty, it terminates without asking. Cancel keeps it open. No terminates and throws
		/// away the edits. Yes calls view.SaveItem directly instead of SaveModel, so on this path
		/// neither the Dirty setter nor FireOnNamedObjectBaseSaved runs; it terminates only if the
		/// save succeeds.
		/// </summary>
		private bool querySaveModel()
		{
			if (!IsDirty())
			{
				this.Terminate();
				return false;
			}

			switch (MessageBox.Show(view, string.Format(
				"Sollen Ihre Änderungen am Energieversorger '{0}' gespeichert werden?", model.Name),
				System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Cancel:
					return true;

				case DialogResult.No:
					this.Terminate();
					return false;

				case DialogResult.Yes:
					if (view.SaveItem())
					{
						this.Terminate();
						return false;
					}
					return true;

				default:
					return true;
			}
		}

		[EventSubscription("topic://BeforeLogout")]
		public void OnLogout(object sender, System.ComponentModel.CancelEventArgs args)
		{
			// Logout uses the same rule as shell closing: a true result from querySaveModel
			// cancels the logout.
			if (this.Status == WorkItemStatus.Terminated || args.Cancel)
				return;

			args.Cancel = querySaveModel();
		}

		[EventSubscription("topic://NamedObjectBaseSaved")]
		public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
		{
			// A save of any object with this model's Guid clears Dirty, wherever the save event
			// was published. Any exception is shown in a message box and also written to the
			// status bar.
			try
			{
				if (args.Data.Guid.Equals(model.Guid))
				{
					Dirty = false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
			}
		}

		[EventSubscription("topic://LoginChanged")]
		public void LoginChanged(object sender, DataEventArgs<IAppContext> args)
		{
		}

			[EventSubscription("topic://ObjectBaseDeleted")]
		public void ObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
		{
			// Deleting an energy supplier with this Guid terminates the editor at once, without
			// asking to save.
			if (args.Data.ObjectType == ObjectType.EnergySupplier)
			{
				if (args.Data.Guid.Equals(model.Guid))
				{
					this.Terminate();
				}
			}
		}

		[EventSubscription("topic://NamedObjectBaseRenamed")]
		public void ObjectRenamed(object sender, DataEventArgs<NamedObjectBase> args)
		{
			// A rename updates only the name shown in the view; the dirty flag is left as it is.
			if (args.Data.ObjectType == Definitions.Base.ObjectType.EnergySupplier)
			{
				if (args.Data.Guid.Equals(model.Guid))
				{
					view.SetNewName(args.Data.Name);
				}
			}
		}

		#endregion

		#region ServiceDependency

		[ServiceDependency]
		public SymbolLibService SymbolLibService
		{
			internal get { return symbolLibService; }
			set { symbolLibService = value; }
		}

		[ServiceDependency]
		public IShellExtensionService IShellExtensionService
		{
			internal get { return shellService; }
			set { shellService = value; }
		}

		#endregion

		#region public interface

		/// <summary>
		/// SmartPartClosing is subscribed first, so tab closes are caught from then on.
		/// mainWorkItem is also taken from Parent here, and SetShellMenuState depends on it. If
		/// State holds no EnergySupplier, no view is created and nothing is shown. Any exception is
		/// shown in a message box and logged rather than thrown.
		/// </summary>
		public void Show(IWorkspace workspace)
		{
			try
			{
				this.workspace = workspace;
				this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

				mainWorkItem = this.Parent as MainWorkItem.MainWorkItem;

				model = this.State["EnergySupplier"] as EnergySupplier;
				if (model != null)
				{
					// An existing view is reused. Otherwise a new view is registered under the
					// model's Guid string as its item ID.
					view = this.view ?? Items.AddNew<EnergySupplierView>(model.Guid.ToString());
					view.Dock = DockStyle.Fill;
					view.Disposed += new EventHandler(objectDataTypeView_Disposed);

					view.NameChanged += new EnergySupplierView.NameChangedHandler(view_NameChanged);
					view.DirtyChanged += new EnergySupplierView.DirtyChangedHandler(view_DirtyChanged);

					tspi = new TabSmartPartInfo();
					tspi.Title = model.Name;
					tspi.Description = model.Name;
					tspi.Position = TabPosition.End;
					
					workspace.Show(view, tspi);
					shellService.SetTabIcon(view, "Factory", Resources.Factory);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Log.LogEntry(99, ex.ToString(), LogCategories.Application,
					System.Diagnostics.TraceEventType.Error);
			}
		}

		/// <summary>
		/// When the view is disposed, it is removed from SmartParts. Once no smart parts remain,
		/// the work item terminates, and the status check stops it from terminating a second time.
		/// </summary>
		private void objectDataTypeView_Disposed(object sender, EventArgs e)
		{
			if (SmartParts.ContainsObject(sender))
			{
				SmartParts.Remove(sender);
			}

			if (SmartParts.Count == 0 && this.Status != WorkItemStatus.Terminated)
			{
				this.Terminate();
			}
		}


		/// <summary>
		/// This reacts only to the closing of this editor's own view, because the workspace can
		/// hold other smart parts. When the view is dirty: Cancel keeps the tab open; No clears
		/// Dirty, which retitles the tab, and publishes the closed event; Yes closes only if
		/// SaveModel succeeds, and a failed save cancels the close. A view that is not dirty just
		/// publishes the closed event.
		/// </summary>
		private void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
		{
			if (e.SmartPart.Equals(view))
			{
				if (Dirty)
				{
					switch (MessageBox.Show(view, string.Format(
						"Möchten Sie die Änderungen an '{0}' speichern?", model.Name),
						"Energieversorgereditor schliessen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
					{
						case DialogResult.Cancel:
							e.Cancel = true;
							return;

						case DialogResult.No:
							this.Dirty = false;
                            FireOnNamedObjectBaseClosed();
							return;

						case DialogResult.Yes:
							if (!SaveModel())
							{
								e.Cancel = true;
								return;
							}

							FireOnNamedObjectBaseSaved();
							Dirty = false;
							break;
					}
				}

				FireOnNamedObjectBaseClosed();
			}
		}

        /// <summary>
        /// The application title is always set. The status text is set only when there is a model,
        /// and then the view refreshes its own menu states.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();

            shellService.SetApplicationText("Energieversorgereditor");
            if (model != null)
            {
                shellService.SetStatusText(string.Format("Bearbeiten von '{0}'", model.Name));
            }

            view.SetMenuStates();
        }

		protected override void OnDeactivated()
		{
			base.OnDeactivated();
		}

		protected override void OnTerminated()
		{
			base.OnTerminated();
		}

		/// <summary>
		/// The closed and terminating events are published before base.OnTerminating, so
		/// subscribers are told while the work item is still terminating.
		/// </summary>
		protected override void OnTerminating()
		{
            FireOnNamedObjectBaseClosed();
            FireOnWorkItemTerminating();
			base.OnTerminating();
		}

		private void view_DirtyChanged(object sender, bool dirty)
		{
			this.Dirty = dirty;
		}

		private void view_NameChanged(object sender)
		{
			this.Dirty = true;
		}

		/// <summary>
		/// For a model named "North" the title becomes "North*" while dirty and "North" after a
		/// save. The changed tab info is then pushed to the shell for the view.
		/// </summary>
		private void SetTabTitle()
		{
			if (this.tspi == null)
				return;

			if (this.IsDirty())
			{
				tspi.Title = model.Name + "*";
			}
			else
			{
				tspi.Title = model.Name;
			}

            shellService.ApplyTabSmartPartInfo(view, tspi);
		}

		/// <summary>
		/// Only setting the flag to true publishes the dirty event, and clearing it publishes
		/// nothing. Either value refreshes the tab title.
		/// </summary>
		public bool Dirty
		{
			get { return this.dirty; }
			internal set
			{
				this.dirty = value;

				if (this.dirty)
				{
					FireOnNamedObjectBaseDirty();
				}

				SetTabTitle();
			}
		}

		public bool IsDirty()
		{
			return this.dirty;
		}

		#endregion

		#region Commands

		/// <summary>
		/// Save runs only for the active editor and only when there are unsaved changes. The result
		/// of SaveModel is not used here.
		/// </summary>
		[CommandHandler("Save")]
		public void Save(object sender, EventArgs e)
		{
			// Check if Workitem is active
			if (this.Status != WorkItemStatus.Active)
				return;

			if (!IsDirty())
				return;

			this.SaveModel();
		}

		/// <summary>
		/// SaveAll reaches every editor that has not terminated, not just the active one, so
		/// editors in the background save their changes too.
		/// </summary>
		[CommandHandler("SaveAll")]
		public void SaveAll(object sender, EventArgs e)
		{
			// Check if Workitem is terminated.
			if (this.Status == WorkItemStatus.Terminated)
				return;

			if (!IsDirty())
				return;

			this.SaveModel();
		}

		/// <summary>
		/// The print, preview and page-setup commands are shared by all editors, and the active
		/// check makes sure only the editor in front answers them.
		/// </summary>
		[CommandHandler("Print")]
		public void Print(object sender, EventArgs e)
		{
			// Check if Workitem is active
			if (this.Status != WorkItemStatus.Active)
				return;

			view.Print();
		}

		[CommandHandler("PrintPreview")]
		public void PrintPreview(object sender, EventArgs e)
		{
			// Check if Workitem is active
			if (this.Status != WorkItemStatus.Active)
				return;

			view.PrintPreview();
		}

		[CommandHandler("PageSetup")]
		public void PageSetup(object sender, EventArgs e)
		{
			// Check if Workitem is active
			if (this.Status != WorkItemStatus.Active)
				return;

			view.PageSetup();
		}

		/// <summary>
		/// The help opens as a modal floating window of 600 by 400, showing the HTML help from the
		/// resources. The control is disposed right after ShowInWorkspace returns.
		/// </summary>
		[CommandHandler("Help")]
		public void Help(object sender, EventArgs e)
		{
			// Check if Workitem is active
			if (this.Status != WorkItemStatus.Active)
				return;

			ContextHelp helpView = new ContextHelp();
			helpView.Dock = DockStyle.Fill;

			helpView.SetHtmlHelpText(Resources.EnergySupplierEditorHelp);

			WindowSmartPartInfo wspi = new WindowSmartPartInfo();
			wspi.ControlBox = true;
			wspi.Height = 400;
			wspi.MaximizeBox = true;
			wspi.MinimizeBox = true;
			wspi.Modal = true;
			wspi.StartPosition = FormStartPosition.CenterParent;

			wspi.Title = "Hilfe - Eigenschaften von Energieversorger bearbeiten";
			wspi.Width = 600;

			shellService.ShowInWorkspace(helpView, wspi, ShellWorkspaceType.Floating);
            helpView.Dispose();
		}

		#endregion

		#region private methods

		/// <summary>
		/// Each shared command is enabled or disabled from the view's matching Can* query. The New*
		/// creation commands are always disabled by this editor. mainWorkItem must already have
		/// been set by Show.
		/// </summary>
		internal void SetShellMenuState()
		{
			mainWorkItem.Commands["New"].Status = view.CanAdd() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["Open"].Status = view.CanOpen() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["Save"].Status = view.CanSave() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["SaveAs"].Status = view.CanSaveAs() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["SaveAll"].Status = view.CanSaveAll() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["Print"].Status = view.CanPrint() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["PageSetup"].Status = view.CanPageSetup() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["PrintPreview"].Status = view.CanPrintPreview() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["Undo"].Status = view.CanUndo() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["Redo"].Status = view.CanRedo() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["Cut"].Status = view.CanCut() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["Copy"].Status = view.CanCopy() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["Paste"].Status = view.CanPaste() ? CommandStatus.Enabled : CommandStatus.Disabled;
			mainWorkItem.Commands["Delete"].Status = view.CanDelete() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["SelectAll"].Status = view.CanSelectAll() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["ContextHelp"].Status = view.CanContextHelp() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["Edit"].Status = view.CanEdit() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["Rename"].Status = view.CanRename() ? CommandStatus.Enabled : CommandStatus.Disabled;

			mainWorkItem.Commands["NewCountry"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewDataType"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewEnergySupplier"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewFolder"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewNetworkOperator"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewPaintObject"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewRegion"].Status = CommandStatus.Disabled;
			mainWorkItem.Commands["NewSymbol"].Status = CommandStatus.Disabled;
		}

		/// <summary>
		/// When view.SaveItem succeeds, this clears Dirty, refreshes the menu states, publishes the
		/// saved event and returns true. Any exception is swallowed and returns false. In every
		/// case the finally block resets the view's cursor to the default.
		/// </summary>
		private bool SaveModel()
		{
			try
			{
				// When SaveItem returns false, Dirty is left set, the saved event does not fire
				// and the method returns false.
				if (!view.SaveItem())
				{
					return false;
				}

				Dirty = false;

				SetShellMenuState();
				FireOnNamedObjectBaseSaved();

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				view.Cursor = Cursors.Default;
			}
		}
		#endregion
	}
}
