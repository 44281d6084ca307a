using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Svg;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    /// <summary>
    /// The symbol editor: the symbol's own fields, its layers and their SVG elements, the selected
    /// element's properties (SvgElementControl) and a preview drawn from the elements. It edits the
    /// symbol that the work item put into State["Symbol"].
    /// </summary>
    public class SymbolView : EditorView
    {
        #region Private Variables

        private static readonly string[] ElementKinds = { "Rechteck", "Ellipse", "Linie", "Pfad", "Text", "Analoganzeige", "Skala" };
        private static readonly XmlSerializer ElementSerializer = new XmlSerializer(typeof(SvgElement));
        private static readonly Regex PathToken = new Regex(@"[A-DF-Za-df-z]|[-+]?(?:[0-9]+\.?[0-9]*|\.[0-9]+)(?:[eE][-+]?[0-9]+)?");

        private SymbolController controller;
        private Symbol model;
        private SvgElement elementToPaste;
        private bool loading;

        private readonly TextBox symbolIdTextBox = new TextBox { Location = new Point(470, 12), Width = 120, Name = "symbolIdTextBox" };
        private readonly ComboBox mediumComboBox = new ComboBox { Location = new Point(110, 40), Width = 160, DropDownStyle = ComboBoxStyle.DropDownList, Name = "mediumComboBox" };
        private readonly ComboBox groupComboBox = new ComboBox { Location = new Point(470, 40), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList, Name = "groupComboBox" };
        private readonly CheckBox[] fieldCheckBoxes = new CheckBox[7];
        private readonly CheckBox bmkCheckBox = new CheckBox { Text = "BMK", Location = new Point(430, 68), Width = 55, Name = "bmkCheckBox" };
        private readonly CheckBox maintenanceCheckBox = new CheckBox { Text = "Instandhaltung", Location = new Point(490, 68), Width = 110, Name = "maintenanceCheckBox" };
        private readonly CheckedListBox dataTypesListBox = new CheckedListBox { Location = new Point(110, 96), Size = new Size(480, 64), CheckOnClick = true, Name = "dataTypesListBox" };
        private readonly ListBox layersListBox = new ListBox { Location = new Point(12, 188), Size = new Size(250, 56), Name = "layersListBox" };
        private readonly ListBox elementsListBox = new ListBox { Location = new Point(12, 268), Size = new Size(250, 160), Name = "elementsListBox" };
        private readonly ComboBox elementKindComboBox = new ComboBox { Location = new Point(12, 434), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList, Name = "elementKindComboBox" };
        private readonly Button addElementButton = new Button { Text = "Hinzufügen", Location = new Point(167, 433), Width = 95, Name = "addElementButton" };
        private readonly Button removeElementButton = new Button { Text = "Entfernen", Location = new Point(12, 463), Width = 80, Name = "removeElementButton" };
        private readonly Button copyElementButton = new Button { Text = "Kopieren", Location = new Point(97, 463), Width = 80, Name = "copyElementButton" };
        private readonly Button pasteElementButton = new Button { Text = "Einfügen", Location = new Point(182, 463), Width = 80, Enabled = false, Name = "pasteElementButton" };
        private readonly PictureBox previewPictureBox = new PictureBox { Location = new Point(12, 516), Size = new Size(120, 120), BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom, Name = "previewPictureBox" };
        private readonly SvgElementControl svgElementControl = new SvgElementControl { Location = new Point(275, 170), Name = "svgElementControl" };

        #endregion

        #region Constructors

        public SymbolView()
        {
            AutoScroll = true;

            Controls.Add(new Label { Text = "Symbol-ID:", Location = new Point(390, 15), AutoSize = true });
            Controls.Add(symbolIdTextBox);
            Controls.Add(new Label { Text = "Medium:", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(mediumComboBox);
            Controls.Add(new Label { Text = "Gruppe:", Location = new Point(390, 43), AutoSize = true });
            Controls.Add(groupComboBox);
            Controls.Add(new Label { Text = "Gültigkeit:", Location = new Point(12, 71), AutoSize = true });
            string[] fields = { "B", "C", "D", "E", "F", "G", "I" };
            for (int i = 0; i < fields.Length; i++)
            {
                fieldCheckBoxes[i] = new CheckBox { Text = fields[i], Location = new Point(110 + i * 44, 68), Width = 40, Name = "field" + fields[i] + "CheckBox" };
                fieldCheckBoxes[i].CheckedChanged += delegate { FieldsChanged(); };
                Controls.Add(fieldCheckBoxes[i]);
            }
            Controls.Add(bmkCheckBox);
            Controls.Add(maintenanceCheckBox);
            Controls.Add(new Label { Text = "Datentypen:", Location = new Point(12, 99), AutoSize = true });
            Controls.Add(dataTypesListBox);
            Controls.Add(new Label { Text = "Ebenen:", Location = new Point(12, 170), AutoSize = true });
            Controls.Add(layersListBox);
            Controls.Add(new Label { Text = "Elemente:", Location = new Point(12, 250), AutoSize = true });
            Controls.Add(elementsListBox);
            Controls.Add(elementKindComboBox);
            Controls.Add(addElementButton);
            Controls.Add(removeElementButton);
            Controls.Add(copyElementButton);
            Controls.Add(pasteElementButton);
            Controls.Add(new Label { Text = "Vorschau:", Location = new Point(12, 498), AutoSize = true });
            Controls.Add(previewPictureBox);
            Controls.Add(svgElementControl);

            foreach (Enum value in Enum.GetValues(typeof(ObisGroupA)))
            {
                mediumComboBox.Items.Add(new EnumItem(value));
            }
            foreach (Enum value in Enum.GetValues(typeof(SymbolLibGroup)))
            {
                groupComboBox.Items.Add(new EnumItem(value));
            }
            elementKindComboBox.Items.AddRange(ElementKinds);
            elementKindComboBox.SelectedIndex = 0;

            symbolIdTextBox.TextChanged += delegate { FieldsChanged(); };
            mediumComboBox.SelectedIndexChanged += delegate { FieldsChanged(); };
            groupComboBox.SelectedIndexChanged += delegate { FieldsChanged(); };
            bmkCheckBox.CheckedChanged += delegate { FieldsChanged(); };
            maintenanceCheckBox.CheckedChanged += delegate { FieldsChanged(); };
            dataTypesListBox.ItemCheck += dataTypesListBox_ItemCheck;
            layersListBox.SelectedIndexChanged += delegate { ShowElements(null); };
            elementsListBox.SelectedIndexChanged += delegate { if (!loading) ShowSelectedElement(); };
            addElementButton.Click += delegate { AddElement(); };
            removeElementButton.Click += delegate { RemoveElement(); };
            copyElementButton.Click += delegate { CopyElement(); };
            pasteElementButton.Click += delegate { PasteElement(); };
            svgElementControl.PropertiesChanged += delegate { ElementChanged(); };
        }

        #endregion

        #region Injection

        [CreateNew]
        public SymbolController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("Symbol")]
        public Symbol Model
        {
            set { model = value; Bind(model); }
        }

        #endregion

        #region Public Properties and Methods

        /// <summary>An element copied in a symbol editor (this one or another), to paste here.</summary>
        public SvgElement ElementToPaste
        {
            get { return elementToPaste; }
            set
            {
                elementToPaste = value;
                pasteElementButton.Enabled = value != null;
            }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        public override bool CanSaveAs() { return true; }

        /// <summary>The work item's flag: it clears it after a save.</summary>
        public new bool CanSave() { return controller.IsDirty(); }

        /// <summary>The symbol needs a name and a Symbol-ID; the message is shown when asked for.</summary>
        public bool ValidateItem(bool showMessage)
        {
            if (!ValidateName(showMessage))
            {
                return false;
            }
            if (String.IsNullOrEmpty(model.SymbolLibId) || model.SymbolLibId.Trim().Length == 0)
            {
                if (showMessage)
                {
                    MessageBox.Show(this, "Bitte geben Sie eine Symbol-ID ein!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }
            return true;
        }

        /// <summary>Draws the symbol's elements and stores the picture in the symbol (PNG bytes).</summary>
        public void CreateImage()
        {
            using (Bitmap image = DrawSymbol(model))
            {
                model.SetImage(image);
            }
            UpdatePreview();
        }

        #endregion

        #region Showing the symbol

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (model == null)
            {
                return;
            }

            loading = true;
            try
            {
                symbolIdTextBox.Text = model.SymbolLibId;
                EnumItem.Select(mediumComboBox, model.ObisGroupA);
                EnumItem.Select(groupComboBox, model.SymbolLibGroup);
                bool[] valid = { model.FieldBIsValid, model.FieldCIsValid, model.FieldDIsValid, model.FieldEIsValid, model.FieldFIsValid, model.FieldGIsValid, model.FieldIIsValid };
                for (int i = 0; i < valid.Length; i++)
                {
                    fieldCheckBoxes[i].Checked = valid[i];
                }
                bmkCheckBox.Checked = model.HasBmk;
                maintenanceCheckBox.Checked = model.HasMaintenance;

                if (model.DataTypeGuids == null)
                {
                    model.DataTypeGuids = new List<Guid>();
                }
                DataTypeCollection dataTypes = new DataTypeCollection();
                try
                {
                    dataTypes = controller.GetObjectTypes();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                foreach (DataType dataType in dataTypes)
                {
                    dataTypesListBox.Items.Add(new DataTypeItem(dataType), model.DataTypeGuids.Contains(dataType.Guid));
                }

                svgElementControl.SetController(controller);
                svgElementControl.SetSymbolLibObjectDataTypes(dataTypes);
                svgElementControl.UseBmk = model.HasBmk;
                svgElementControl.UseMaintenance = model.HasMaintenance;
                // A symbol's texts know no metering point; SvgManager fills in only [BMK] and
                // [MAINTENANCE] for symbol references.
                svgElementControl.UseMeteringPoint = false;
                svgElementControl.UpdateObjectData(model.DataTypeGuids);

                foreach (SymbolLayer layer in model.SymbolLayers)
                {
                    layersListBox.Items.Add(layer);
                }
                if (layersListBox.Items.Count > 0)
                {
                    layersListBox.SelectedIndex = 0;
                }
                ShowElements(null);
            }
            finally
            {
                loading = false;
            }
            UpdatePreview();
        }

        /// <summary>Lists the selected layer's elements and selects the given one (else the first).</summary>
        private void ShowElements(SvgElement select)
        {
            elementsListBox.Items.Clear();
            SymbolLayer layer = layersListBox.SelectedItem as SymbolLayer;
            if (layer != null)
            {
                foreach (SvgElement element in layer.SvgElements)
                {
                    ElementItem item = new ElementItem(element);
                    elementsListBox.Items.Add(item);
                    if (element == select)
                    {
                        elementsListBox.SelectedItem = item;
                    }
                }
            }
            if (elementsListBox.SelectedIndex < 0 && elementsListBox.Items.Count > 0)
            {
                elementsListBox.SelectedIndex = 0;
            }
            ShowSelectedElement();
        }

        private SvgElement SelectedElement
        {
            get
            {
                ElementItem item = elementsListBox.SelectedItem as ElementItem;
                return item == null ? null : item.Element;
            }
        }

        private void ShowSelectedElement()
        {
            SvgElement element = SelectedElement;
            svgElementControl.setSvgElement(element);
            removeElementButton.Enabled = element != null;
            copyElementButton.Enabled = element != null;
        }

        private void UpdatePreview()
        {
            Image old = previewPictureBox.Image;
            previewPictureBox.Image = DrawSymbol(model);
            if (old != null)
            {
                old.Dispose();
            }
        }

        #endregion

        #region Editing

        /// <summary>Writes the symbol's own fields from the controls.</summary>
        private void FieldsChanged()
        {
            if (loading || model == null)
            {
                return;
            }
            model.SymbolLibId = symbolIdTextBox.Text.Trim();
            if (mediumComboBox.SelectedItem != null)
            {
                model.ObisGroupA = (ObisGroupA)((EnumItem)mediumComboBox.SelectedItem).Value;
            }
            if (groupComboBox.SelectedItem != null)
            {
                model.SymbolLibGroup = (SymbolLibGroup)((EnumItem)groupComboBox.SelectedItem).Value;
            }
            model.FieldBIsValid = fieldCheckBoxes[0].Checked;
            model.FieldCIsValid = fieldCheckBoxes[1].Checked;
            model.FieldDIsValid = fieldCheckBoxes[2].Checked;
            model.FieldEIsValid = fieldCheckBoxes[3].Checked;
            model.FieldFIsValid = fieldCheckBoxes[4].Checked;
            model.FieldGIsValid = fieldCheckBoxes[5].Checked;
            model.FieldIIsValid = fieldCheckBoxes[6].Checked;
            if (model.HasBmk != bmkCheckBox.Checked || model.HasMaintenance != maintenanceCheckBox.Checked)
            {
                model.HasBmk = bmkCheckBox.Checked;
                model.HasMaintenance = maintenanceCheckBox.Checked;
                svgElementControl.UseBmk = model.HasBmk;
                svgElementControl.UseMaintenance = model.HasMaintenance;
                svgElementControl.UpdateObjectData(model.DataTypeGuids);
            }
            Changed();
        }

        private void dataTypesListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (loading)
            {
                return;
            }
            Guid guid = ((DataTypeItem)dataTypesListBox.Items[e.Index]).DataType.Guid;
            model.DataTypeGuids.Remove(guid);
            if (e.NewValue == CheckState.Checked)
            {
                model.DataTypeGuids.Add(guid);
            }
            svgElementControl.UpdateObjectData(model.DataTypeGuids);
            Changed();
        }

        /// <summary>The selected element's properties changed in SvgElementControl.</summary>
        private void ElementChanged()
        {
            int index = elementsListBox.SelectedIndex;
            if (index >= 0)
            {
                // A new item makes the list show the element's new text.
                loading = true;
                elementsListBox.Items[index] = new ElementItem(SelectedElement);
                elementsListBox.SelectedIndex = index;
                loading = false;
            }
            Changed();
            UpdatePreview();
        }

        /// <summary>
        /// Marks the symbol changed. The work item clears its own flag after a save; the view's
        /// flag follows it first, so that the next change is reported again.
        /// </summary>
        private void Changed()
        {
            if (loading)
            {
                return;
            }
            if (!controller.IsDirty())
            {
                SetDirty(false);
            }
            SetDirty(true);
        }

        /// <summary>The layer that new and pasted elements go into; a symbol without one gets "Standard".</summary>
        private SymbolLayer CurrentLayer()
        {
            if (layersListBox.SelectedItem == null)
            {
                if (model.SymbolLayers.Count == 0)
                {
                    model.SymbolLayers.Add(new SymbolLayer(SymbolLayerType.Default) { Name = "Standard" });
                    layersListBox.Items.Add(model.SymbolLayers[0]);
                }
                layersListBox.SelectedIndex = 0;
            }
            return (SymbolLayer)layersListBox.SelectedItem;
        }

        private void AddElement()
        {
            SvgElement element;
            switch (elementKindComboBox.SelectedIndex)
            {
                case 1:
                    element = new SvgCircle(30, 30, 20, 20);
                    break;
                case 2:
                    element = new SvgLine(10, 30, 50, 30);
                    break;
                case 3:
                    element = new SvgPolygon("M 10,50 L 30,10 L 50,50 Z");
                    break;
                case 4:
                    element = new SvgText(10, 35, "Text", 12);
                    break;
                case 5:
                    element = new SvgAnalog { X = 5, Y = 5, Size = 50 };
                    break;
                case 6:
                    element = new SvgScale { X = 20, Y = 5, Width = 20, Height = 50 };
                    break;
                default:
                    element = new SvgRectangle(10, 10, 40, 40);
                    break;
            }
            InsertElement(element);
        }

        private void InsertElement(SvgElement element)
        {
            CurrentLayer().SvgElements.Add(element);
            ShowElements(element);
            Changed();
            UpdatePreview();
        }

        private void RemoveElement()
        {
            SvgElement element = SelectedElement;
            if (element == null)
            {
                return;
            }
            CurrentLayer().SvgElements.Remove(element);
            ShowElements(null);
            Changed();
            UpdatePreview();
        }

        /// <summary>Offers a copy of the selected element to every symbol editor (topic SvgElementCopied).</summary>
        private void CopyElement()
        {
            SvgElement element = SelectedElement;
            if (element != null)
            {
                controller.FireOnSvgElementCopied(CloneElement(element));
            }
        }

        /// <summary>Adds a copy of the copied element, with a Guid of its own, to the current layer.</summary>
        private void PasteElement()
        {
            if (elementToPaste == null)
            {
                return;
            }
            SvgElement element = CloneElement(elementToPaste);
            element.Guid = Guid.NewGuid();
            InsertElement(element);
        }

        private static SvgElement CloneElement(SvgElement element)
        {
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                ElementSerializer.Serialize(writer, element);
                using (StringReader reader = new StringReader(writer.ToString()))
                {
                    return (SvgElement)ElementSerializer.Deserialize(reader);
                }
            }
        }

        #endregion

        #region Printing

        protected override PrintDocument CreatePrintDocument()
        {
            // The print document prints the stored picture; it is drawn afresh first.
            CreateImage();
            return new SymbolPrintDocument { Symbol = model };
        }

        #endregion

        #region Drawing

        /// <summary>
        /// The symbol's elements, all layers in order, on a transparent picture of the symbol size
        /// (SvgManager.SymbolWidth x SymbolHeight). Plain shapes only: rectangles, ellipses, lines,
        /// paths (M, L, H, V, C, Q, Z), texts and groups; gauges and scripts are left out, gradients
        /// and patterns are filled with the fill colour.
        /// </summary>
        internal static Bitmap DrawSymbol(Symbol symbol)
        {
            Bitmap bitmap = new Bitmap((int)Math.Max(1, SvgManager.SymbolWidth), (int)Math.Max(1, SvgManager.SymbolHeight));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.Transparent);
                if (symbol != null)
                {
                    foreach (SymbolLayer layer in symbol.SymbolLayers)
                    {
                        DrawElements(g, layer.SvgElements);
                    }
                }
            }
            return bitmap;
        }

        private static void DrawElements(Graphics g, SvgElements elements)
        {
            foreach (SvgElement element in elements)
            {
                if (element.ScaleFactor == 0)
                {
                    continue;
                }
                GraphicsState state = g.Save();
                foreach (string step in (element.TransformOrder ?? "translate,rotate,scale").Split(','))
                {
                    switch (step.Trim().ToLowerInvariant())
                    {
                        case "translate":
                            g.TranslateTransform((float)element.TranslateX, (float)element.TranslateY);
                            break;
                        case "rotate":
                            g.RotateTransform((float)element.Rotation);
                            break;
                        case "scale":
                            g.ScaleTransform((float)element.ScaleFactor, (float)element.ScaleFactor);
                            break;
                    }
                }
                try
                {
                    DrawElement(g, element);
                }
                finally
                {
                    g.Restore(state);
                }
            }
        }

        private static void DrawElement(Graphics g, SvgElement element)
        {
            using (Pen pen = element.StrokeWidth > 0 ? new Pen(Paint(element.StrokeColor, element.StrokeOpacity), (float)element.StrokeWidth) : null)
            using (Brush brush = element.FillStyle == SvgFillStyles.None ? null : new SolidBrush(Paint(element.FillColor, element.FillOpacity)))
            {
                SvgStrokePattern dash = SvgStrokePattern.GetStrokePattern(element.StrokePattern);
                if (pen != null && dash != null)
                {
                    List<float> pattern = new List<float>();
                    foreach (string part in dash.StrokePattern.Split(','))
                    {
                        // Pen dashes count in pen widths, SVG dashes in user units.
                        pattern.Add(Math.Max(0.1f, float.Parse(part, CultureInfo.InvariantCulture) / pen.Width));
                    }
                    pen.DashPattern = pattern.ToArray();
                }

                if (element is SvgRectangle rectangle)
                {
                    RectangleF bounds = new RectangleF((float)rectangle.PositionX, (float)rectangle.PositionY, (float)rectangle.Width, (float)rectangle.Height);
                    if (brush != null) g.FillRectangle(brush, bounds);
                    if (pen != null) g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
                else if (element is SvgCircle circle)
                {
                    RectangleF bounds = new RectangleF((float)(circle.CenterX - circle.RadiusX), (float)(circle.CenterY - circle.RadiusY), (float)(2 * circle.RadiusX), (float)(2 * circle.RadiusY));
                    if (brush != null) g.FillEllipse(brush, bounds);
                    if (pen != null) g.DrawEllipse(pen, bounds);
                }
                else if (element is SvgLine line)
                {
                    if (pen != null) g.DrawLine(pen, (float)line.X1, (float)line.Y1, (float)line.X2, (float)line.Y2);
                }
                else if (element is SvgPolygon polygon)
                {
                    using (GraphicsPath path = ParsePath(polygon.Path))
                    {
                        if (brush != null) g.FillPath(brush, path);
                        if (pen != null) g.DrawPath(pen, path);
                    }
                }
                else if (element is SvgText text)
                {
                    DrawText(g, text, brush);
                }
                else if (element is SvgContainer container)
                {
                    DrawElements(g, container.SvgElements);
                }
                else if (element is SvgAnalog analog)
                {
                    // Gauges show their frame; the scale and needle come from the live value.
                    if (pen != null) g.DrawEllipse(pen, (float)analog.X, (float)analog.Y, (float)analog.Size, (float)analog.Size);
                }
                else if (element is SvgScale scale)
                {
                    if (pen != null) g.DrawRectangle(pen, (float)scale.X, (float)scale.Y, (float)scale.Width, (float)scale.Height);
                }
            }
        }

        /// <summary>SVG places a text by its baseline; the anchor moves it left by its width or half.</summary>
        private static void DrawText(Graphics g, SvgText text, Brush brush)
        {
            if (String.IsNullOrEmpty(text.Text) || text.FontSize <= 0)
            {
                return;
            }
            FontStyle style = FontStyle.Regular;
            if (text.FontStyle != SvgFontStyle.Normal) style |= FontStyle.Italic;
            if (text.FontWeight == SvgFontWeight.Xl || text.FontWeight == SvgFontWeight.Xxl) style |= FontStyle.Bold;
            if (text.TextDecoration == SvgTextDecoration.Underline) style |= FontStyle.Underline;

            using (Font font = new Font(FontFamily.GenericSansSerif, (float)text.FontSize, style, GraphicsUnit.Pixel))
            using (Brush own = brush == null ? new SolidBrush(text.StrokeColor) : null)
            {
                SizeF size = g.MeasureString(text.Text, font, PointF.Empty, StringFormat.GenericTypographic);
                float x = (float)text.PositionX;
                if (text.TextAnchor == SvgTextAnchor.Middle) x -= size.Width / 2;
                if (text.TextAnchor == SvgTextAnchor.End) x -= size.Width;
                float ascent = font.Size * font.FontFamily.GetCellAscent(style) / font.FontFamily.GetEmHeight(style);
                g.DrawString(text.Text, font, brush ?? own, x, (float)text.PositionY - ascent, StringFormat.GenericTypographic);
            }
        }

        private static Color Paint(Color color, double opacity)
        {
            return Color.FromArgb((int)(Math.Max(0, Math.Min(1, opacity)) * 255), color);
        }

        /// <summary>
        /// The path data's moves, lines, curves and closes (absolute and relative); it stops at a
        /// command it does not know (S, T, A) and keeps what it read.
        /// </summary>
        internal static GraphicsPath ParsePath(string data)
        {
            GraphicsPath path = new GraphicsPath();
            MatchCollection tokens = PathToken.Matches(data ?? "");
            int i = 0;
            Func<float> next = () => float.Parse(tokens[i++].Value, CultureInfo.InvariantCulture);
            PointF current = PointF.Empty, start = PointF.Empty;
            char command = 'M';
            try
            {
                while (i < tokens.Count)
                {
                    if (Char.IsLetter(tokens[i].Value[0]))
                    {
                        command = tokens[i++].Value[0];
                    }
                    float dx = Char.IsLower(command) ? current.X : 0;
                    float dy = Char.IsLower(command) ? current.Y : 0;
                    switch (Char.ToUpperInvariant(command))
                    {
                        case 'M':
                            current = start = new PointF(dx + next(), dy + next());
                            path.StartFigure();
                            // Further pairs after a move are lines.
                            command = Char.IsLower(command) ? 'l' : 'L';
                            break;
                        case 'L':
                            current = LineTo(path, current, new PointF(dx + next(), dy + next()));
                            break;
                        case 'H':
                            current = LineTo(path, current, new PointF(dx + next(), current.Y));
                            break;
                        case 'V':
                            current = LineTo(path, current, new PointF(current.X, dy + next()));
                            break;
                        case 'C':
                            PointF c1 = new PointF(dx + next(), dy + next());
                            PointF c2 = new PointF(dx + next(), dy + next());
                            PointF end = new PointF(dx + next(), dy + next());
                            path.AddBezier(current, c1, c2, end);
                            current = end;
                            break;
                        case 'Q':
                            PointF q = new PointF(dx + next(), dy + next());
                            PointF to = new PointF(dx + next(), dy + next());
                            path.AddBezier(current,
                                new PointF(current.X + 2f / 3 * (q.X - current.X), current.Y + 2f / 3 * (q.Y - current.Y)),
                                new PointF(to.X + 2f / 3 * (q.X - to.X), to.Y + 2f / 3 * (q.Y - to.Y)),
                                to);
                            current = to;
                            break;
                        case 'Z':
                            path.CloseFigure();
                            current = start;
                            if (i < tokens.Count && !Char.IsLetter(tokens[i].Value[0]))
                            {
                                return path;
                            }
                            break;
                        default:
                            return path;
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // The data ended inside a command: what was read stays.
            }
            return path;
        }

        private static PointF LineTo(GraphicsPath path, PointF from, PointF to)
        {
            path.AddLine(from, to);
            return to;
        }

        #endregion

        #region List items

        /// <summary>An element in the list, shown by its kind and its text or position.</summary>
        private class ElementItem
        {
            public ElementItem(SvgElement element)
            {
                Element = element;
            }

            public SvgElement Element { get; private set; }

            public override string ToString()
            {
                if (Element is SvgRectangle r) return String.Format(CultureInfo.CurrentCulture, "Rechteck ({0}; {1})", r.PositionX, r.PositionY);
                if (Element is SvgCircle c) return String.Format(CultureInfo.CurrentCulture, "Ellipse ({0}; {1})", c.CenterX, c.CenterY);
                if (Element is SvgLine l) return String.Format(CultureInfo.CurrentCulture, "Linie ({0}; {1})", l.X1, l.Y1);
                if (Element is SvgPolygon) return "Pfad";
                if (Element is SvgText t) return "Text '" + t.Text + "'";
                if (Element is SvgContainer) return "Gruppe";
                return Element.ObjectType.ToString();
            }
        }

        /// <summary>An enum value, shown by its text from the enum's resources.</summary>
        private class EnumItem
        {
            public EnumItem(Enum value)
            {
                Value = value;
            }

            public Enum Value { get; private set; }

            public static void Select(ComboBox comboBox, Enum value)
            {
                foreach (EnumItem item in comboBox.Items)
                {
                    if (item.Value.Equals(value))
                    {
                        comboBox.SelectedItem = item;
                    }
                }
            }

            public override string ToString()
            {
                return EnumStringResourceConverter.GetString(Value);
            }
        }

        private class DataTypeItem
        {
            public DataTypeItem(DataType dataType)
            {
                DataType = dataType;
            }

            public DataType DataType { get; private set; }

            public override string ToString()
            {
                return DataType.Name;
            }
        }

        #endregion
    }
}
