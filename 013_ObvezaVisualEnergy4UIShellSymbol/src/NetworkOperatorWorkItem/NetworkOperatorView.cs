using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.NetworkOperatorWorkItem
{
    /// <summary>A network operator: its name, number, medium and web address; saved through the symbol library service.</summary>
    public class NetworkOperatorView : EditorView
    {
        private readonly TextBox numberTextBox = new TextBox { Location = new Point(110, 40), Width = 260, Name = "numberTextBox" };
        private readonly ComboBox mediumComboBox = new ComboBox { Location = new Point(110, 68), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, Name = "mediumComboBox" };
        private readonly TextBox urlTextBox = new TextBox { Location = new Point(110, 96), Width = 260, Name = "urlTextBox" };
        private NetworkOperatorController controller;
        private NetworkOperator model;
        private bool binding;

        public NetworkOperatorView()
        {
            Controls.Add(new Label { Text = "Nummer:", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(numberTextBox);
            Controls.Add(new Label { Text = "Medium:", Location = new Point(12, 71), AutoSize = true });
            mediumComboBox.Items.AddRange(Enum.GetValues(typeof(ObisGroupA)).Cast<object>().ToArray());
            ShowEnumTexts(mediumComboBox);
            Controls.Add(mediumComboBox);
            Controls.Add(new Label { Text = "Webadresse:", Location = new Point(12, 99), AutoSize = true });
            Controls.Add(urlTextBox);
            numberTextBox.TextChanged += delegate { Edited(() => model.Number = numberTextBox.Text); };
            mediumComboBox.SelectedIndexChanged += delegate { Edited(() => model.ObisGroupA = (ObisGroupA)mediumComboBox.SelectedItem); };
            urlTextBox.TextChanged += delegate { Edited(() => model.Url = urlTextBox.Text); };
        }

        [CreateNew]
        public NetworkOperatorController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("NetworkOperator")]
        public NetworkOperator Model
        {
            set
            {
                model = value;
                Bind(model);
                if (model == null)
                    return;
                binding = true;
                numberTextBox.Text = model.Number;
                mediumComboBox.SelectedItem = model.ObisGroupA;
                urlTextBox.Text = model.Url;
                binding = false;
            }
        }

        private void Edited(Action change)
        {
            if (binding)
                return;
            change();
            SetDirty(true);
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new NetworkOperatorPrintDocument { NetworkOperator = model };
        }

        /// <summary>Stores the network operator; false (after telling the user) when the name is empty or the store fails.</summary>
        public bool SaveItem()
        {
            if (!ValidateName(true))
                return false;
            return Stored(() => SymbolLibService.UpdateNetworkOperator(model));
        }
    }
}
