/*
 * A Windows Forms user control that edits the drawing properties of one SvgElement. setSvgElement
 * stores the element, then enableValidControls shows or enables the controls that fit the
 * element's kind, using IsPolygon, IsCircle, IsLine, IsText, IsAnalog, IsScale and IsRectangle.
 * Then showProperties copies the element's values into those controls. Several show methods clamp
 * an out-of-range value and write it back into the element, so loading an element can change it.
 * isLoading is true only while the constructor fills the combo boxes and while setSvgElement runs.
 * The Use* setters store a flag and re-run UpdateObjectData on the stored data type list when that
 * list is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Svg;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
	public partial class SvgElementControl : UserControl
	{
		#region Class and Delegate Definitions

		public event PropertiesChangedHandler PropertiesChanged;

		#endregion

		#region Protected and Private Properties and Fields

		/// <summary>
		/// The element being edited; it stays null until setSvgElement is called, and most show
		/// methods return at once while it is null.
		/// </summary>
		private SvgElement svgElement = null;
		private Definitions.ObjectData.DataTypeCollection symbolLibObjectDataTypes = null;
		private SymbolController controller;

		/// <summary>
		/// True only during the constructor's fillCombos call and during setSvgElement, which
		/// brackets enableValidControls and showProperties.
		/// </summary>
		private bool isLoading = false;
		/// <summary>
		/// These three flags are written only through the write-only UseBmk, UseMeteringPoint and
		/// UseMaintenance properties.
		/// </summary>
		private bool useBmk = false;
		private bool useMeteringPoint = false;
		private bool useMaintenance = false;

		/// <summary>
		/// While this is null, setting UseBmk, UseMeteringPoint or UseMaintenance only stores the
		/// flag and skips UpdateObjectData.
		/// </summary>
		private System.Collections.Generic.List<Guid> usedDataTypes = null;

		#endregion

		#region Designer Controls

		private IContainer components;
		private GroupBox lineGroupBox;
		private Label label2;
		private NumericUpDown strokeWidthUpDown;
		private Button selectStrokeColorButton;
		private Panel strokeColorPanel;
		private Label label1;
		private ComboBox strokeDashArrayComboBox;
		private Label label3;
		private NumericUpDown strokeOpacityUpDown;
		private Label label5;
		private Label label4;
		private NumericUpDown strokeDashOffsetUpDown;
		private Label label7;
		private Label label6;
		private ComboBox markerEndComboBox;
		private ComboBox markerStartComboBox;
		private GroupBox transformGroupBox;
		private Label label11;
		private NumericUpDown scaleUpDown;
		private Label label12;
		private NumericUpDown rotateUpDown;
		private Label label10;
		private NumericUpDown translateYUpDown;
		private Label label9;
		private Label label8;
		private NumericUpDown translateXUpDown;
		private TabControl tabControl;
		private TabPage lineTabPage;
		private TabPage positionTabPage;
		private TabPage fontTabPage;
		private TabPage transformTabPage;
		private GroupBox positionGroupBox;
		private Label label34;
		private NumericUpDown positionYUpDown;
		private Label label38;
		private Label label39;
		private NumericUpDown positionXUpDown;
		private GroupBox fontGroupBox;
		private ComboBox textDecorationComboBox;
		private Label label32;
		private ComboBox textAnchorComboBox;
		private ComboBox fontWeightComboBox;
		private Label label31;
		private Label label33;
		private ComboBox fontStyleComboBox;
		private Label label35;
		private Label label36;
		private NumericUpDown fontSizeUpDown;
		private Button selectFontColorButton;
		private Panel fontColorPanel;
		private Label label37;
		private ComboBox comboBox1;
		private ComboBox comboBox2;
		private Label label24;
		private Label label25;
		private NumericUpDown numericUpDown10;
		private Label label26;
		private Label label27;
		private NumericUpDown numericUpDown11;
		private ComboBox comboBox3;
		private Label label28;
		private Label label29;
		private NumericUpDown numericUpDown12;
		private Button button6;
		private Panel panel2;
		private Label label30;
		private GroupBox pathGroupBox;
		private Button removePathItemButton;
		private ListView pathListView;
		private ColumnHeader typeColumn;
		private ColumnHeader valueColumn;
		private Button addPathItemButton;
		private Label label51;
		private Label label48;
		private NumericUpDown destinationPointYUpDown;
		private Label label49;
		private Label label50;
		private NumericUpDown destinationPointXUpDown;
		private Label label45;
		private NumericUpDown sourcePointYUpDown;
		private Label label46;
		private Label label47;
		private NumericUpDown sourcePointXUpDown;
		private Label label42;
		private NumericUpDown centrePointYUpDown;
		private Label label43;
		private Label label44;
		private NumericUpDown centrePointXUpDown;
		private Label label41;
		private NumericUpDown heightUpDown;
		private Label label40;
		private NumericUpDown widthUpDown;
		private ListBox transformOrderListBox;
		private Label label52;
		private Button transformOrderDownButton;
		private Button transformOrderUpButton;
		private Label label53;
		private NumericUpDown radiusYUpDown;
		private Label label54;
		private Label label55;
		private NumericUpDown radiusXUpDown;
		private ComboBox textComboBox;
		private Label elementPathLabel;
		private TextBox pathTextBox;
		private Button pathSetButton;
		private Panel rectangleTextPositionPanel;
		private Panel circlePositionPanel;
		private Panel linePositionPanel;
		private GroupBox moveGroupBox;
		private Button moveUpButton;
		private ImageList buttonsImageList;
		private Button moveDownButton;
		private Button moveRightButton;
		private Button moveLeftButton;
		private NumericUpDown moveValueUpDown;
		private ComboBox lineJoinComboBox;
		private Label label17;
		private TextBox hyperlinkTextBox;
		private Label label16;
		private GroupBox generalGroupBox;
		private TabPage specialTabPage;
		private GroupBox analogPropertiesGroupBox;
		private NumericUpDown valueUpDown;
		private Label label20;
		private TextBox unitTextBox;
		private Label label19;
		private Label noSpecialPropertiesLabel;
		private NumericUpDown scaleMaxUpDown;
		private Label label21;
		private GroupBox ticksGroupBox;
		private Label label23;
		private Label label22;
		private NumericUpDown minorScaleUpDown;
		private NumericUpDown majorScaleUpDown;
		private CheckBox isDynamicCheckBox;
		private ComboBox lineCapComboBox;
		private Label label57;
		private GroupBox groupBox1;
		private Label label58;
		private NumericUpDown miterLimitUpDown;
		private TextBox animationTextBox;
		private Label animationLabel;
		private TabPage fillTabPage;
		private GroupBox fillGroupBox;
		private GroupBox fillPatternGroupBox;
		private Label label15;
		private ComboBox fillPatternComboBox;
		private RadioButton fillPatternRadioButton;
		private RadioButton fillNoneRadioButton;
		private GroupBox fillGradientGoupBox;
		private Label label14;
		private ComboBox fillGradientComboBox;
		private GroupBox fillColorGroupBox;
		private Button selectFillColorButton;
		private Panel fillColorPanel;
		private Label label13;
		private RadioButton fillGradientRadioButton;
		private RadioButton fillColorRadioButton;
		private NumericUpDown fillOpacityUpDown;
		private Label label18;

		#endregion

		#region Public Properties

		/// <summary>
		/// Write-only; it stores the flag first, then rebuilds through UpdateObjectData with the
		/// last stored type list. An exception there is logged as an error and not rethrown, so the
		/// new flag value stays stored even when the update fails.
		/// </summary>
		public bool UseBmk
		{
			set
			{
				try
				{
					useBmk = value;
					if (this.usedDataTypes != null)
					{
						UpdateObjectData(this.usedDataTypes);
					}
				}
				catch (Exception ex)
				{
					Log.LogEntry(OandlEvents.App_Exception, ex.ToString(), LogCategories.ErrorsAll, TraceEventType.Error);
				}
			}
		}

		/// <summary>
		/// Same pattern as UseBmk: the flag is stored, and UpdateObjectData re-runs only when a
		/// type list is present; failures are logged and swallowed.
		/// </summary>
		public bool UseMeteringPoint
		{
			set
			{
				try
				{
					useMeteringPoint = value;
					if (this.usedDataTypes != null)
					{
						UpdateObjectData(this.usedDataTypes);
					}
				}
				catch (Exception ex)
				{
					Log.LogEntry(OandlEvents.App_Exception, ex.ToString(), LogCategories.ErrorsAll, TraceEventType.Error);
				}
			}
		}

		/// <summary>
		/// Same pattern as UseBmk and UseMeteringPoint, applied to the maintenance flag.
		/// </summary>
		public bool UseMaintenance
		{
			set
			{
				try
				{
					useMaintenance = value;
					if (this.usedDataTypes != null)
					{
						UpdateObjectData(this.usedDataTypes);
					}
				}
				catch (Exception ex)
				{
					Log.LogEntry(OandlEvents.App_Exception, ex.ToString(), LogCategories.ErrorsAll, TraceEventType.Error);
				}
			}
		}

		#endregion

		#region Constructors And Destructors

		public SvgElementControl()   // Default constructor
		{
			#region Call the InitializeComponent part of the partial form class

			// This must come first, because every designer control field below stays null until
			// InitializeComponent creates it.
			InitializeComponent();

			// BoundsSpecified.Y changes only the top edge, so all three position panels sit at Y
			// 17 in the same spot. enableValidControls makes at most one of them visible at a
			// time.
			rectangleTextPositionPanel.SetBounds(0, 17, 0, 0, BoundsSpecified.Y);
			linePositionPanel.SetBounds(0, 17, 0, 0, BoundsSpecified.Y);
			circlePositionPanel.SetBounds(0, 17, 0, 0, BoundsSpecified.Y);

			// fillCombos selects index 0 in each combo box, and the flag is true around that
			// selection.
			isLoading = true;
			fillCombos();
			isLoading = false;

			// Assigning a NumericUpDown Value outside Minimum..Maximum throws
			// ArgumentOutOfRangeException, so the ranges are widened here before any show method
			// assigns element values.
			valueUpDown.Maximum = Decimal.MaxValue;

			// Position and point coordinates take the full decimal range, so negative coordinates
			// are accepted.
			positionXUpDown.Minimum = Decimal.MinValue;
			positionXUpDown.Maximum = Decimal.MaxValue;
			positionYUpDown.Minimum = Decimal.MinValue;
			positionYUpDown.Maximum = Decimal.MaxValue;

			// Width and height accept any value from 0 upward, with no negative sizes.
			widthUpDown.Minimum = Convert.ToDecimal(0);
			widthUpDown.Maximum = Decimal.MaxValue;
			heightUpDown.Minimum = Convert.ToDecimal(0);
			heightUpDown.Maximum = Decimal.MaxValue;

			centrePointXUpDown.Minimum = Decimal.MinValue;
			centrePointXUpDown.Maximum = Decimal.MaxValue;
			centrePointYUpDown.Minimum = Decimal.MinValue;
			centrePointYUpDown.Maximum = Decimal.MaxValue;

			sourcePointXUpDown.Minimum = Decimal.MinValue;
			sourcePointXUpDown.Maximum = Decimal.MaxValue;
			sourcePointYUpDown.Minimum = Decimal.MinValue;
			sourcePointYUpDown.Maximum = Decimal.MaxValue;

			destinationPointXUpDown.Minimum = Decimal.MinValue;
			destinationPointXUpDown.Maximum = Decimal.MaxValue;
			destinationPointYUpDown.Minimum = Decimal.MinValue;
			destinationPointYUpDown.Maximum = Decimal.MaxValue;

			#endregion
		}

		#endregion

		#region Public and Private Functions

		/// <summary>
		/// For each enum-backed combo box, the values from Enum.GetValues are bound as the
		/// DataSource and index 0 is selected. Index 0 is the member with the lowest underlying
		/// value, because GetValues returns the values sorted. Each box is disabled while it is
		/// bound and then enabled again; enableValidControls later decides the final enabled state
		/// for each element kind.
		/// </summary>
		private void fillCombos()
		{
			// Markers
			Array enumArray = Enum.GetValues(typeof(SvgMarkers));

			markerStartComboBox.Items.Clear();
			markerStartComboBox.Enabled = false;
			markerStartComboBox.DataSource = enumArray;
			markerStartComboBox.SelectedIndex = 0;
			markerStartComboBox.Enabled = true;

			// A second GetValues call gives the end marker box its own array. Combo boxes bound to
			// the same list object under one BindingContext share a current position, so selecting
			// a start marker would otherwise move the end marker too.
			enumArray = Enum.GetValues(typeof(SvgMarkers));

			markerEndComboBox.Items.Clear();
			markerEndComboBox.Enabled = false;
			markerEndComboBox.DataSource = enumArray;
			markerEndComboBox.SelectedIndex = 0;
			markerEndComboBox.Enabled = true;

			// Stroke pattern
			strokeDashArrayComboBox.Items.Clear();
			enumArray = Enum.GetValues(typeof(SvgStrokePatterns));

			strokeDashArrayComboBox.Enabled = false;
			strokeDashArrayComboBox.DataSource = enumArray;
			strokeDashArrayComboBox.SelectedIndex = 0;
			strokeDashArrayComboBox.Enabled = true;

			// Font combo's
			fontStyleComboBox.Items.Clear();
			enumArray = Enum.GetValues(typeof(SvgFontStyle));

			fontStyleComboBox.Enabled = false;
			fontStyleComboBox.DataSource = enumArray;
			fontStyleComboBox.SelectedIndex = 0;
			fontStyleComboBox.Enabled = true;

			fontWeightComboBox.Items.Clear();
			enumArray = Enum.GetValues(typeof(SvgFontWeight));

			fontWeightComboBox.Enabled = false;
			fontWeightComboBox.DataSource = enumArray;
			fontWeightComboBox.SelectedIndex = 0;
			fontWeightComboBox.Enabled = true;

			textAnchorComboBox.Items.Clear();
			enumArray = Enum.GetValues(typeof(SvgTextAnchor));

			textAnchorComboBox.Enabled = false;
			textAnchorComboBox.DataSource = enumArray;
			textAnchorComboBox.SelectedIndex = 0;
			textAnchorComboBox.Enabled = true;

			textDecorationComboBox.Items.Clear();
			enumArray = Enum.GetValues(typeof(SvgTextDecoration));

			textDecorationComboBox.Enabled = false;
			textDecorationComboBox.DataSource = enumArray;
			textDecorationComboBox.SelectedIndex = 0;
			textDecorationComboBox.Enabled = true;

			// Gradients and Fill Patterns
			enumArray = Enum.GetValues(typeof(SvgGradients));

			fillGradientComboBox.Enabled = false;
			fillGradientComboBox.DataSource = enumArray;
			fillGradientComboBox.SelectedIndex = 0;
			fillGradientComboBox.Enabled = true;

			enumArray = Enum.GetValues(typeof(SvgPatterns));

			fillPatternComboBox.Enabled = false;
			fillPatternComboBox.DataSource = enumArray;
			fillPatternComboBox.SelectedIndex = 0;
			fillPatternComboBox.Enabled = true;

			// Line Joins and Line Caps
			enumArray = Enum.GetValues(typeof(SvgLineJoins));

			lineJoinComboBox.Enabled = false;
			lineJoinComboBox.DataSource = enumArray;
			lineJoinComboBox.SelectedIndex = 0;
			lineJoinComboBox.Enabled = true;

			enumArray = Enum.GetValues(typeof(SvgLineCaps));

			lineCapComboBox.Enabled = false;
			lineCapComboBox.DataSource = enumArray;
			lineCapComboBox.SelectedIndex = 0;
			lineCapComboBox.Enabled = true;
		}

		/// <summary>
		/// The order matters: the element is stored first, because enableValidControls and
		/// showProperties both read the field. Controls are enabled before values are shown, and
		/// isLoading stays true across both steps.
		/// </summary>
		public void setSvgElement(SvgElement svgElement)
		{
			isLoading = true;

			this.svgElement = svgElement;

			enableValidControls();
			showProperties();

			isLoading = false;
		}

		/// <summary>
		/// The controls depend only on the element kind. A polygon gets the path group, while every
		/// other kind gets the position group with exactly one panel: circle, line, or the panel
		/// shared by rectangle, text, analog and scale. Boolean | evaluates every predicate, with
		/// no short-circuit.
		/// </summary>
		private void enableValidControls()
		{
			#region Path and Position

			pathGroupBox.Visible = IsPolygon();
			positionGroupBox.Visible = !IsPolygon();
			circlePositionPanel.Visible = IsCircle();
			linePositionPanel.Visible = IsLine();
			rectangleTextPositionPanel.Visible = (IsRectangle() | IsText() | IsAnalog() | IsScale());

			positionGroupBox.Enabled = true;

			pathGroupBox.Enabled = IsPolygon();
			addPathItemButton.Enabled = IsPolygon();

			centrePointXUpDown.Enabled = IsCircle();
			centrePointYUpDown.Enabled = IsCircle();
			destinationPointXUpDown.Enabled = IsLine();
			destinationPointYUpDown.Enabled = IsLine();
			sourcePointXUpDown.Enabled = IsLine();
			sourcePointYUpDown.Enabled = IsLine();
			pathListView.Enabled = IsPolygon();
			positionXUpDown.Enabled = (IsRectangle() | IsText() | IsAnalog() | IsScale());
			positionYUpDown.Enabled = (IsRectangle() | IsText() | IsAnalog() | IsScale());
			radiusXUpDown.Enabled = IsCircle();
			radiusYUpDown.Enabled = IsCircle();
			removePathItemButton.Enabled = IsPolygon();
			// Height applies to rectangles and scales only. Width also covers analog elements,
			// whose Size is shown in the width box.
			heightUpDown.Enabled = (IsRectangle() | IsScale());
			widthUpDown.Enabled = (IsRectangle() | IsScale() | IsAnalog());
			pathTextBox.Enabled = IsPolygon();
			pathSetButton.Enabled = IsPolygon();

			#endregion

			#region Line

			// For text the whole line group is disabled. The true assignments below do not
			// re-activate its child controls, because a disabled container makes its children
			// inactive too.
			lineGroupBox.Enabled = !IsText();
			selectStrokeColorButton.Enabled = true;
			strokeColorPanel.Enabled = true;
			// Dash pattern and dash offset stay available only for circle, line, rectangle and
			// polygon elements.
			strokeDashArrayComboBox.Enabled = (!IsText() && !IsAnalog() && !IsScale());
			strokeDashOffsetUpDown.Enabled = (!IsText() && !IsAnalog() && !IsScale());
			strokeOpacityUpDown.Enabled = true;
			strokeWidthUpDown.Enabled = true;

			#endregion

			#region Line endings

			// Start and end markers are offered only for lines; showLineProperties fills them only
			// in that case.
			markerEndComboBox.Enabled = IsLine();
			markerStartComboBox.Enabled = IsLine();

			#endregion

			#region Fill

			// Every fill control is off for lines, analog elements and scales, and on for the
			// other kinds.
			fillGroupBox.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillNoneRadioButton.Enabled = (!IsLine() && !IsAnalog() && !IsScale());

			fillColorGroupBox.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillColorPanel.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillColorRadioButton.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			selectFillColorButton.Enabled = (!IsLine() && !IsAnalog() && !IsScale());

			fillGradientComboBox.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillGradientGoupBox.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillGradientRadioButton.Enabled = (!IsLine() && !IsAnalog() && !IsScale());

			fillPatternComboBox.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillPatternGroupBox.Enabled = (!IsLine() && !IsAnalog() && !IsScale());
			fillPatternRadioButton.Enabled = (!IsLine() && !IsAnalog() && !IsScale());

			fillOpacityUpDown.Enabled = (!IsLine() && !IsAnalog() && !IsScale());

			#endregion

			#region Font

			// The font controls and the text box apply only to text elements.
			fontGroupBox.Enabled = IsText();
			fontSizeUpDown.Enabled = IsText();
			fontStyleComboBox.Enabled = IsText();
			fontWeightComboBox.Enabled = IsText();
			textAnchorComboBox.Enabled = IsText();
			textDecorationComboBox.Enabled = IsText();
			selectFontColorButton.Enabled = IsText();
			textComboBox.Enabled = IsText();

			#endregion

			#region Transformation

			transformGroupBox.Enabled = true;

			#endregion

			#region Analog properties

			// The analog properties group is shown for both analog and scale elements.
			analogPropertiesGroupBox.Visible = (IsAnalog() || IsScale());

			#endregion
		}

		/// <summary>
		/// Each show method reads svgElement on its own, so the order changes nothing but the order
		/// in which clamped values are written back. The move buttons are hidden for polygons and
		/// scales.
		/// </summary>
		private void showProperties()
		{
			showPositionProperties();
			showLineProperties();
			showFillProperties();
			showFontProperties();
			showTransformationProperties();
			showHyperlinkProperties();
			showAnimationProperties();
			showAnalogProperties();
			showScaleProperties();

			moveGroupBox.Visible = (IsLine() | IsText() | IsRectangle() | IsCircle() | IsAnalog());
		}

		/// <summary>
		/// Stroke values that fall outside the control ranges are clamped in the element itself
		/// before display. Negative width becomes 0, dash offset is held between 0 and 100, opacity
		/// between 0 and 1, and miter limit is at least 1.
		/// </summary>
		private void showLineProperties()
		{
			if (svgElement == null) { return; }

			#region Stroke

			strokeColorPanel.BackColor = svgElement.StrokeColor;

			if (svgElement.StrokeWidth < 0) { svgElement.StrokeWidth = 0; }

			strokeWidthUpDown.Value = Convert.ToDecimal(svgElement.StrokeWidth);
			strokeDashArrayComboBox.SelectedItem = svgElement.StrokePattern;

			if (svgElement.StrokeDashOffset < 0) { svgElement.StrokeDashOffset = 0; }
			if (svgElement.StrokeDashOffset > 100) { svgElement.StrokeDashOffset = 100; }

			strokeDashOffsetUpDown.Value = Convert.ToDecimal(svgElement.StrokeDashOffset);
			if (svgElement.StrokeOpacity < 0) { svgElement.StrokeOpacity = 0; }
			if (svgElement.StrokeOpacity > 1) { svgElement.StrokeOpacity = 1; }

			// The box shows transparency as a percentage, not opacity. For example, StrokeOpacity
			// 0.25 gives (1 - 0.25) * 100 = 75, and opacity 1 gives 0.
			Double value = (1 - svgElement.StrokeOpacity) * 100;
			strokeOpacityUpDown.Value = Convert.ToDecimal(value);

			// SelectedItem is matched against the enum values bound in fillCombos, so the
			// element's enum value selects the matching entry.
			lineJoinComboBox.SelectedItem = svgElement.LineJoin;
			lineCapComboBox.SelectedItem = svgElement.LineCap;

			if (svgElement.MiterLimit < 1) { svgElement.MiterLimit = 1; }

			miterLimitUpDown.Value = Convert.ToDecimal(svgElement.MiterLimit);

			#endregion

			// The dynamic flag exists only on SvgText. For every other kind the box is cleared and
			// disabled, so a value left from an earlier text element does not stay checked.
			if (IsText())
			{
				SvgText text = svgElement as SvgText;
				isDynamicCheckBox.Checked = text.IsDynamic;
				isDynamicCheckBox.Enabled = true;
			}
			else
			{
				isDynamicCheckBox.Checked = false;
				isDynamicCheckBox.Enabled = false;
			}

			#region Markers

			if (IsLine())
			{
				SvgLine line = svgElement as SvgLine;

				markerStartComboBox.SelectedItem = line.MarkerStart;
				markerEndComboBox.SelectedItem = line.MarkerEnd;
			}

			#endregion
		}

		/// <summary>
		/// The switch on ObjectType picks which controls receive values. Analog elements show Size
		/// in the width box, text has no size, and a polygon shows its path string. A kind not
		/// listed leaves every control holding its previous values.
		/// </summary>
		private void showPositionProperties()
		{
			#region Position

			if (svgElement == null) { return; }

			switch (svgElement.ObjectType)
			{
				case Definitions.Base.ObjectType.SvgAnalog:

					SvgAnalog svgAnalog = svgElement as SvgAnalog;
					positionXUpDown.Value = Convert.ToDecimal(svgAnalog.X);
					positionYUpDown.Value = Convert.ToDecimal(svgAnalog.Y);
					widthUpDown.Value = Convert.ToDecimal(svgAnalog.Size);

					break;
				case Definitions.Base.ObjectType.SvgRectangle:

					SvgRectangle svgRectangle = svgElement as SvgRectangle;
					positionXUpDown.Value = Convert.ToDecimal(svgRectangle.PositionX);
					positionYUpDown.Value = Convert.ToDecimal(svgRectangle.PositionY);
					widthUpDown.Value = Convert.ToDecimal(svgRectangle.Width);
					heightUpDown.Value = Convert.ToDecimal(svgRectangle.Height);

					break;
				case Definitions.Base.ObjectType.SvgText:

					SvgText svgText = svgElement as SvgText;
					positionXUpDown.Value = Convert.ToDecimal(svgText.PositionX);
					positionYUpDown.Value = Convert.ToDecimal(svgText.PositionY);

					break;
				case Definitions.Base.ObjectType.SvgCircle:

					SvgCircle svgCircle = svgElement as SvgCircle;
					centrePointXUpDown.Value = Convert.ToDecimal(svgCircle.CenterX);
					centrePointYUpDown.Value = Convert.ToDecimal(svgCircle.CenterY);
					radiusXUpDown.Value = Convert.ToDecimal(svgCircle.RadiusX);
					radiusYUpDown.Value = Convert.ToDecimal(svgCircle.RadiusY);

					break;
				case Definitions.Base.ObjectType.SvgPolygon:

					SvgPolygon svgPolygon = svgElement as SvgPolygon;
					pathTextBox.Text = svgPolygon.Path;

					break;
				case Definitions.Base.ObjectType.SvgLine:

					SvgLine svgLine = svgElement as SvgLine;
					sourcePointXUpDown.Value = Convert.ToDecimal(svgLine.X1);
					sourcePointYUpDown.Value = Convert.ToDecimal(svgLine.Y1);
					destinationPointXUpDown.Value = Convert.ToDecimal(svgLine.X2);
					destinationPointYUpDown.Value = Convert.ToDecimal(svgLine.Y2);

					break;
				case Definitions.Base.ObjectType.SvgScale:

					SvgScale svgScale = svgElement as SvgScale;
					positionXUpDown.Value = Convert.ToDecimal(svgScale.X);
					positionYUpDown.Value = Convert.ToDecimal(svgScale.Y);
					widthUpDown.Value = Convert.ToDecimal(svgScale.Width);
					heightUpDown.Value = Convert.ToDecimal(svgScale.Height);

					break;
			}

			#endregion
		}

		/// <summary>
		/// The list is cleared before the null check, so a null element leaves the transform order
		/// empty. TransformOrder is split on commas with no trimming: "a, b" gives the items "a"
		/// and " b".
		/// </summary>
		private void showTransformationProperties()
		{
			transformOrderListBox.Items.Clear();

			if (svgElement == null) { return; }

			#region TransformOrder

			String[] strArray = svgElement.TransformOrder.Split(',');

			foreach (String str in strArray)
			{
				transformOrderListBox.Items.Add(str);
			}

			// Split always returns at least one element, even for an empty string, so index 0
			// always exists here.
			transformOrderListBox.SelectedIndex = 0;

			#endregion

			#region Transformation

			// Rotation is held between -360 and 360, the scale factor between 0 and 10000, and
			// each translation between -10000 and 10000. Each value is written back into the
			// element before it is shown.
			if (svgElement.Rotation < -360) { svgElement.Rotation = -360; }
			if (svgElement.Rotation > 360) { svgElement.Rotation = 360; }

			rotateUpDown.Value = Convert.ToDecimal(svgElement.Rotation);

			if (svgElement.ScaleFactor < 0) { svgElement.ScaleFactor = 0; }
			if (svgElement.ScaleFactor > 10000) { svgElement.ScaleFactor = 10000; }

			scaleUpDown.Value = Convert.ToDecimal(svgElement.ScaleFactor);

			if (svgElement.TranslateX < -10000) { svgElement.TranslateX = -10000; }
			if (svgElement.TranslateX > 10000) { svgElement.TranslateX = 10000; }

			translateXUpDown.Value = Convert.ToDecimal(svgElement.TranslateX);

			if (svgElement.TranslateY < -10000) { svgElement.TranslateY = -10000; }
			if (svgElement.TranslateY > 10000) { svgElement.TranslateY = 10000; }

			translateYUpDown.Value = Convert.ToDecimal(svgElement.TranslateY);

			#endregion
		}

		/// <summary>
		/// Only text elements reach the body. The IsText check comes before the null check, so the
		/// kind predicate is called even while svgElement is null.
		/// </summary>
		private void showFontProperties()
		{
			if (!IsText()) { return; }
			if (svgElement == null) { return; }

			SvgText svgText = svgElement as SvgText;

			#region Styling

			// The font colour panel shows the element's StrokeColor; text has no separate text
			// colour property here.
			fontColorPanel.BackColor = svgElement.StrokeColor;

			textComboBox.Text = svgText.Text;

			// Font size is clamped into 0..10000 in the element, then shown.
			if (svgText.FontSize < 0) { svgText.FontSize = 0; }
			if (svgText.FontSize > 10000) { svgText.FontSize = 10000; }

			fontSizeUpDown.Value = Convert.ToDecimal(svgText.FontSize);

			fontStyleComboBox.SelectedItem = svgText.FontStyle;
			fontWeightComboBox.SelectedItem = svgText.FontWeight;
			textAnchorComboBox.SelectedItem = svgText.TextAnchor;
			textDecorationComboBox.SelectedItem = svgText.TextDecoration;

			#endregion
		}

		/// <summary>
		/// Exactly one fill radio button is checked for each style; any value not listed falls back
		/// to None. Fill opacity is not clamped, unlike stroke opacity.
		/// </summary>
		private void showFillProperties()
		{
			if (svgElement == null) { return; }

			#region Fill Style

			switch (svgElement.FillStyle)
			{
				case SvgFillStyles.None:
					fillNoneRadioButton.Checked = true;
					break;
				case SvgFillStyles.Color:
					fillColorRadioButton.Checked = true;
					break;
				case SvgFillStyles.Gradient:
					fillGradientRadioButton.Checked = true;
					break;
				case SvgFillStyles.Pattern:
					fillPatternRadioButton.Checked = true;
					break;
				default:
					fillNoneRadioButton.Checked = true;
					break;
			}

			fillColorPanel.BackColor = svgElement.FillColor;

			// Same transparency mapping as stroke: FillOpacity 0.4 shows as (1 - 0.4) * 100 = 60.
			Double value = (1 - svgElement.FillOpacity) * 100;
			fillOpacityUpDown.Value = Convert.ToDecimal(value);

			fillGradientComboBox.SelectedItem = svgElement.FillGradient;
			fillPatternComboBox.SelectedItem = svgElement.FillPattern;

			#endregion
		}

		/// <summary>
		/// The hyperlink text is copied unchanged into its text box.
		/// </summary>
		private void showHyperlinkProperties()
		{
			if (svgElement == null) { return; }

			hyperlinkTextBox.Text = svgElement.Hyperlink;
		}

		/// <summary>
		/// The animation string is copied unchanged into its text box.
		/// </summary>
		private void showAnimationProperties()
		{
			if (svgElement == null) { return; }

			animationTextBox.Text = svgElement.Animation;
		}

		#endregion
	}
}
