using System;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;

namespace Obveza.VisualEnergy4.UI.Shell.Common {
  public partial class SelectMeteringPointDlg {

    #region CRUD

    /// <summary>
    /// A new metering point of the dialog's location, stored through the project service and
    /// added to the list.
    /// </summary>
    private void addMeteringPoint() {
      MeteringPoint mp = new MeteringPoint();
      if (location != null) {
        mp.LocationID = location.Guid;
        mp.ProjectID = location.ParentGuid;
      }
      if (!editMeteringPoint(mp, "Neuer Zählpunkt")) { return; }
      meteringPoints.Add(mp);
      showMeteringPoints();
      listView.Items[mp.Guid.ToString("N")].Selected = true;
    }

    private void editMeteringPoint() {
      MeteringPoint mp = SelectedMeteringPoint;
      if (mp == null) { return; }
      if (!editMeteringPoint(mp, "Zählpunkt bearbeiten")) { return; }
      showMeteringPoints();
      listView.Items[mp.Guid.ToString("N")].Selected = true;
    }

    /// <summary>
    /// Asks for name and identification until both are given and the identification is free,
    /// then stores the point. It keeps its old values when the user cancels or storing fails.
    /// </summary>
    private bool editMeteringPoint(MeteringPoint mp, string title) {
      using (MeteringPointForm form = new MeteringPointForm(title, mp.Name, mp.Identification)) {
        while (form.ShowDialog(this) == DialogResult.OK) {
          string error = null;
          if (form.MeteringPointName.Length == 0) {
            error = "Bitte geben Sie einen Namen ein.";
          } else if (form.Identification.Length == 0) {
            error = "Bitte geben Sie eine Identifikation ein.";
          } else if (projectService.MeteringPointNumberExists(form.Identification, mp.Guid)) {
            error = string.Format("Die Identifikation '{0}' ist bereits vergeben.", form.Identification);
          }
          if (error != null) {
            MessageBox.Show(this, error, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            continue;
          }

          string oldName = mp.Name, oldIdentification = mp.Identification;
          mp.Name = form.MeteringPointName;
          mp.Identification = form.Identification;
          try {
            if (projectService.SaveMeteringPoint(mp)) { return true; }
          } catch (Exception ex) {
            MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Log.LogEntry(99, ex.ToString(), LogCategories.Data, System.Diagnostics.TraceEventType.Error);
          }
          mp.Name = oldName;
          mp.Identification = oldIdentification;
          return false;
        }
      }
      return false;
    }

    #endregion
  }
}
