using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem
{
    /// <summary>
    /// The paint object editor: name, medium, type, transmission, metering point and the symbols of
    /// the rows B to G, chosen from the library's symbols that fit the medium. A preview shows the
    /// symbols' images one below the other; CreateImage stores it in the object.
    /// </summary>
    public class PaintObjectView : EditorView
    {
        /// <summary>One symbol choice; the empty one reads "&lt;kein Symbol&gt;" as in the printout.</summary>
        private sealed class SymbolItem
        {
            internal readonly Symbol Symbol;

            internal SymbolItem(Symbol symbol) { Symbol = symbol; }

            public override string ToString() { return Symbol == null ? "<kein Symbol>" : Symbol.SymbolIndicator; }
        }

        private readonly ComboBox mediumComboBox;
        private readonly ComboBox typeComboBox;
        private readonly ComboBox potentialAssociationComboBox;
        private readonly CheckBox meteringPointCheckBox = new CheckBox { Text = "Zählpunkt", Location = new Point(110, 124), AutoSize = true, Name = "meteringPointCheckBox" };
        private readonly ComboBox[] symbolComboBoxes = new ComboBox[6];
        private readonly PictureBox previewPictureBox = new PictureBox { Location = new Point(400, 12), Size = new Size(200, 300), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom, Name = "previewPictureBox" };
        private readonly List<Symbol> symbols = new List<Symbol>();
        private PaintObjectController controller;
        private PaintObject model;
        private bool binding;

        public PaintObjectView()
        {
            mediumComboBox = AddComboBox("Medium:", "mediumComboBox", 40, Enum.GetValues(typeof(ObisGroupA)));
            typeComboBox = AddComboBox("Typ:", "typeComboBox", 68, Enum.GetValues(typeof(PaintObjectType)));
            potentialAssociationComboBox = AddComboBox("Übertragung:", "potentialAssociationComboBox", 96, Enum.GetValues(typeof(PotentialAssociation)));
            Controls.Add(meteringPointCheckBox);
            for (int i = 0; i < symbolComboBoxes.Length; i++)
            {
                char row = (char)('B' + i);
                symbolComboBoxes[i] = AddComboBox(string.Format("Symbol {0}:", row), string.Format("symbol{0}ComboBox", row), 152 + i * 28, new object[0]);
            }
            Controls.Add(previewPictureBox);

            mediumComboBox.SelectedIndexChanged += delegate
            {
                if (binding)
                    return;
                model.ObisGroupA = (ObisGroupA)mediumComboBox.SelectedItem;
                // Symbols of another medium don't fit any more (the object's setters refuse them).
                SymbolReference[] slots = Slots();
                for (int i = 0; i < slots.Length; i++)
                {
                    if (slots[i] != null && !Fits(slots[i]))
                        SetSlot(i, null);
                }
                FillSymbols();
                Changed();
            };
            typeComboBox.SelectedIndexChanged += delegate
            {
                if (binding)
                    return;
                model.Type = (PaintObjectType)typeComboBox.SelectedItem;
                Changed();
            };
            potentialAssociationComboBox.SelectedIndexChanged += delegate
            {
                if (binding)
                    return;
                model.PotentialAssociation = (PotentialAssociation)potentialAssociationComboBox.SelectedItem;
                Changed();
            };
            meteringPointCheckBox.CheckedChanged += delegate
            {
                if (binding)
                    return;
                model.HasMeteringPoint = meteringPointCheckBox.Checked;
                Changed();
            };
            for (int i = 0; i < symbolComboBoxes.Length; i++)
            {
                int row = i;
                symbolComboBoxes[i].SelectedIndexChanged += delegate
                {
                    if (binding)
                        return;
                    SetSlot(row, ((SymbolItem)symbolComboBoxes[row].SelectedItem).Symbol);
                    ShowPreview(DrawImage());
                    Changed();
                };
            }
        }

        private ComboBox AddComboBox(string label, string name, int top, System.Collections.IEnumerable items)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            ComboBox comboBox = new ComboBox { Location = new Point(110, top), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, Name = name };
            ShowEnumTexts(comboBox);
            foreach (object item in items)
                comboBox.Items.Add(item);
            Controls.Add(comboBox);
            return comboBox;
        }

        [CreateNew]
        public PaintObjectController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("PaintObject")]
        public PaintObject Model
        {
            set
            {
                model = value;
                Bind(model);
                binding = true;
                mediumComboBox.SelectedItem = model.ObisGroupA;
                typeComboBox.SelectedItem = model.Type;
                potentialAssociationComboBox.SelectedItem = model.PotentialAssociation;
                meteringPointCheckBox.Checked = model.HasMeteringPoint;
                binding = false;
                FillSymbols();
                ShowPreview(model.GetImage());
            }
        }

        /// <summary>The library's symbols, as the main work item read them for this editor.</summary>
        [State("SymbolList")]
        public SymbolCollection SymbolList
        {
            set
            {
                symbols.Clear();
                if (value != null)
                    symbols.AddRange(value);
                FillSymbols();
            }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new PaintObjectPrintDocument { Paintobject = model };
        }

        public override bool CanSaveAs() { return true; }

        /// <summary>The work item saves the object and keeps its dirty flag.</summary>
        public new bool CanSave() { return controller.IsDirty(); }

        /// <summary>The name must not be empty; the work item stores the paint object once it is valid.</summary>
        public bool ValidateItem(bool showMessage)
        {
            return ValidateName(showMessage);
        }

        /// <summary>A renamed object keeps its new name when it is saved again.</summary>
        public new void SetNewName(string name)
        {
            model.Name = name;
            base.SetNewName(name);
        }

        /// <summary>Stores the preview (the symbols' images one below the other, as PNG) in the object.</summary>
        public void CreateImage()
        {
            using (Image image = DrawImage())
                model.SetImage(image);
            ShowPreview(model.GetImage());
        }

        public void SymbolAdded(Symbol symbol)
        {
            if (symbol == null)
                return;
            symbols.Add(symbol);
            FillSymbols();
        }

        public void SymbolChanged(Symbol symbol)
        {
            if (symbol == null)
                return;
            symbols.RemoveAll(s => s.Guid == symbol.Guid);
            symbols.Add(symbol);
            FillSymbols();
        }

        /// <summary>A deleted symbol leaves the choices and the rows that held it.</summary>
        public void SymbolDeleted(Symbol symbol)
        {
            if (symbol == null)
                return;
            symbols.RemoveAll(s => s.Guid == symbol.Guid);
            SymbolReference[] slots = Slots();
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] != null && slots[i].SymbolGuid == symbol.Guid)
                {
                    SetSlot(i, null);
                    Changed();
                }
            }
            FillSymbols();
        }

        /// <summary>
        /// Reports a change to the work item. After it saved the object, the view's own flag is
        /// still set and is cleared first, so that the change is reported again.
        /// </summary>
        private void Changed()
        {
            if (!controller.IsDirty())
                SetDirty(false);
            SetDirty(true);
        }

        private bool Fits(Symbol symbol)
        {
            return symbol.ObisGroupA == model.ObisGroupA || symbol.ObisGroupA == ObisGroupA.AbstractObject;
        }

        private SymbolReference[] Slots()
        {
            return new[] { model.SymbolB, model.SymbolC, model.SymbolD, model.SymbolE, model.SymbolF, model.SymbolG };
        }

        private void SetSlot(int row, Symbol symbol)
        {
            SymbolReference reference = symbol == null ? null : symbol.CreateReference();
            switch (row)
            {
                case 0: model.SymbolB = reference; break;
                case 1: model.SymbolC = reference; break;
                case 2: model.SymbolD = reference; break;
                case 3: model.SymbolE = reference; break;
                case 4: model.SymbolF = reference; break;
                default: model.SymbolG = reference; break;
            }
        }

        /// <summary>Each row offers no symbol and the symbols of the object's medium; the row's symbol is selected.</summary>
        private void FillSymbols()
        {
            if (model == null)
                return;
            binding = true;
            SymbolReference[] slots = Slots();
            List<Symbol> choices = symbols.Where(Fits).OrderBy(s => s.SymbolIndicator).ToList();
            for (int i = 0; i < symbolComboBoxes.Length; i++)
            {
                ComboBox comboBox = symbolComboBoxes[i];
                comboBox.Items.Clear();
                comboBox.Items.Add(new SymbolItem(null));
                comboBox.SelectedIndex = 0;
                foreach (Symbol symbol in choices)
                {
                    comboBox.Items.Add(new SymbolItem(symbol));
                    if (slots[i] != null && slots[i].SymbolGuid == symbol.Guid)
                        comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
            }
            binding = false;
        }

        /// <summary>The images of the object's symbols, row B on top; null when none has an image.</summary>
        private Image DrawImage()
        {
            List<Image> images = new List<Image>();
            foreach (SymbolReference reference in model.GetSymbolReferences())
            {
                Symbol symbol = controller.getSymbol(reference.SymbolGuid);
                Image image = symbol == null ? null : symbol.GetImage();
                if (image != null)
                    images.Add(image);
            }
            if (images.Count == 0)
                return null;
            Bitmap bitmap = new Bitmap(images.Max(i => i.Width), images.Sum(i => i.Height));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                int top = 0;
                foreach (Image image in images)
                {
                    g.DrawImage(image, 0, top, image.Width, image.Height);
                    top += image.Height;
                    image.Dispose();
                }
            }
            return bitmap;
        }

        private void ShowPreview(Image image)
        {
            Image old = previewPictureBox.Image;
            previewPictureBox.Image = image;
            if (old != null)
                old.Dispose();
        }
    }
}
