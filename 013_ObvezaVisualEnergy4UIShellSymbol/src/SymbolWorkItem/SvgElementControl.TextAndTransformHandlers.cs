/*
 * Event handlers of a partial WinForms user control that copy values edited in its controls into
 * the element held in svgElement, then raise PropertiesChanged with the control itself. All
 * handlers but the transform order list's selection handler return at once while isLoading is set,
 * so values the control writes into its own editors are not sent back to the element. Text style
 * handlers act only when ObjectType is SvgText, and they return without raising the event for any
 * other type. Transform, hyperlink, line join and line cap handlers apply to every element type.
 * The move buttons shift coordinates by the step in moveValueUpDown and echo the result into the
 * matching position editors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Obis;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Logging;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    public partial class SvgElementControl : UserControl
    {
		/// <summary>
		/// Writes the combo box text into the SvgText element when an entry is picked; the
		/// TextChanged handler below does the same for typed text, so one pick may raise
		/// PropertiesChanged twice.
		/// </summary>
		private void textComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).Text = textComboBox.Text;
					break;
				// Non-text elements are left alone, and returning here rather than breaking keeps
				// PropertiesChanged from firing when nothing changed.
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void textComboBox_TextChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).Text = textComboBox.Text;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fontStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).FontStyle = (SvgFontStyle)fontStyleComboBox.SelectedItem;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void selectFontColorButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			// ObjectType is read with no null check, so svgElement must be set before this button
			// can be pressed.
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					SvgText item = (svgElement as SvgText);
					// getColor receives the current stroke color; an empty Color result leaves the
					// element unchanged and returns without raising PropertiesChanged.
					Color c = getColor(item.StrokeColor);
					if (!c.IsEmpty)
					{
						// Fill and stroke get the same color, so the glyphs' interior and outline
						// match.
						item.FillColor = c;
						item.StrokeColor = c;
					}
					else
						return;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fontSizeUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).FontSize = (double)fontSizeUpDown.Value;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fontWeightComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).FontWeight = (SvgFontWeight)fontWeightComboBox.SelectedItem;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void textAnchorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).TextAnchor = (SvgTextAnchor)textAnchorComboBox.SelectedItem;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void textDecorationComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgText:
					(svgElement as SvgText).TextDecoration = (SvgTextDecoration)textDecorationComboBox.SelectedItem;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void translateXUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			// Translation is stored on the base element, so unlike the text handlers this works
			// for every ObjectType.
			svgElement.TranslateX = (double)translateXUpDown.Value;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void translateYUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			svgElement.TranslateY = (double)translateYUpDown.Value;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void rotateUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			// Rotation and, below, ScaleFactor are copied straight from their editors with no type
			// check, like the translation handlers.
			svgElement.Rotation = (double)rotateUpDown.Value;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void scaleUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			svgElement.ScaleFactor = (double)scaleUpDown.Value;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		/// <summary>
		/// Moves the selected transform one place earlier by rebuilding the list as strings,
		/// storing it on the element as a comma-joined string and refilling the list box. With
		/// items A,B,C and C selected (index 2), removing gives A,B, inserting at 1 gives A,C,B,
		/// and TransformOrder becomes "A,C,B".
		/// </summary>
		private void transformOrderUpButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			try
			{
				List<String> items = new List<string>();
				foreach (object o in transformOrderListBox.Items)
					items.Add(o.ToString());
				int index = transformOrderListBox.SelectedIndex;
				// With no selection SelectedIndex is -1 and this indexer throws; the catch below
				// logs it and no event is raised.
				String sel = items[index];
				// Remove deletes the first string equal to sel, so if two entries had the same
				// text, the earlier one would be removed rather than the one at index.
				items.Remove(sel);
				// At index 0 the insert position is -1 and Insert throws; the selection handler
				// disables this button at index 0 so that path is not normally reached.
				items.Insert((int)(index - 1), sel);
				svgElement.TransformOrder = String.Join(",", items.ToArray());
				// The list box is refilled from items so its order matches the string just stored
				// on the element.
				transformOrderListBox.Items.Clear();
				foreach (string item in items)
					transformOrderListBox.Items.Add(item);
				// Reselecting the moved entry runs the selection handler again, which re-enables
				// the up and down buttons for the new position.
				transformOrderListBox.SelectedIndex = index - 1;
				if (PropertiesChanged != null)
					PropertiesChanged(this);
			}
			catch(Exception ex)
			{
				// Any exception in the reorder is logged as an error under the UI category and
				// swallowed, and PropertiesChanged is not raised.
				Log.LogEntry(OandlEvents.App_Exception, ex.ToString(), LogCategories.UICategory, 
					System.Diagnostics.TraceEventType.Error);
			}
		}

		/// <summary>
		/// Mirror of the up button, moving the selection one place later; there is no svgElement
		/// null check, so with no element shown the TransformOrder assignment throws and is caught
		/// and logged.
		/// </summary>
		private void transformOrderDownButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			try
			{
				List<String> items = new List<string>();
				foreach (object o in transformOrderListBox.Items)
					items.Add(o.ToString());
				int index = transformOrderListBox.SelectedIndex;
				String sel = items[index];
				items.Remove(sel);
				// On the last entry the insert position exceeds the shortened list: with three
				// items and index 2, two remain after removal and inserting at 3 throws.
				items.Insert((int)(index + 1), sel);
				svgElement.TransformOrder = String.Join(",", items.ToArray());
				transformOrderListBox.Items.Clear();
				foreach (string item in items)
					transformOrderListBox.Items.Add(item);
				transformOrderListBox.SelectedIndex = index + 1;
				if (PropertiesChanged != null)
					PropertiesChanged(this);
			}
			catch (Exception ex)
			{
				Log.LogEntry(OandlEvents.App_Exception, ex.ToString(), LogCategories.UICategory,
					System.Diagnostics.TraceEventType.Error);
			}
		}

		private void transformOrderListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Down is enabled unless the last entry is selected; with no selection (-1) and a
			// non-empty list it stays enabled. With three items and index 2, down is disabled and
			// up enabled.
			transformOrderDownButton.Enabled = transformOrderListBox.SelectedIndex < transformOrderListBox.Items.Count - 1;
			transformOrderUpButton.Enabled = transformOrderListBox.SelectedIndex > 0;
		}

		private void hyperlinkTextBox_TextChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			// Skipping an unchanged value keeps text written into the box with the element's
			// current link from raising PropertiesChanged.
			if (svgElement.Hyperlink == hyperlinkTextBox.Text)
				return;
			svgElement.Hyperlink = hyperlinkTextBox.Text;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		/// <summary>
		/// Subtracts the step from the vertical coordinate, since SVG y values grow downwards, then
		/// echoes the new value into the editor for that shape type.
		/// </summary>
		private void moveUpButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgAnalog:
					SvgAnalog analog = (svgElement as SvgAnalog);
					analog.Y = analog.Y - (double)moveValueUpDown.Value;
					// isLoading is raised around the write so handlers guarded by it, as all in
					// this file, ignore the resulting ValueChanged; the editor's Minimum and
					// Maximum must contain the new value, because assigning a NumericUpDown Value
					// outside them throws.
					isLoading = true;
					positionYUpDown.Value = (decimal)analog.Y;
					isLoading = false;
					break;
				// Both endpoints move by the same step, keeping the line's length and direction:
				// Y1=10, Y2=40 and a step of 5 give 5 and 35.
				case ObjectType.SvgLine:
					SvgLine line = (svgElement as SvgLine);
					line.Y1 = line.Y1 - (double)moveValueUpDown.Value;
					line.Y2 = line.Y2 - (double)moveValueUpDown.Value;
					isLoading = true;
					sourcePointYUpDown.Value = (decimal)line.Y1;
					destinationPointYUpDown.Value = (decimal)line.Y2;
					isLoading = false;
					break;
				case ObjectType.SvgRectangle:
					SvgRectangle rect = (svgElement as SvgRectangle);
					rect.PositionY = rect.PositionY - (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)rect.PositionY;
					isLoading = false;
					break;
				case ObjectType.SvgText:
					SvgText text = (svgElement as SvgText);
					text.PositionY = text.PositionY - (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)text.PositionY;
					isLoading = false;
					break;
				// Circles move by their centre, shown in the centre point editors rather than the
				// position editors.
				case ObjectType.SvgCircle:
					SvgCircle cir = (svgElement as SvgCircle);
					cir.CenterY = cir.CenterY - (double)moveValueUpDown.Value;
					isLoading = true;
					centrePointYUpDown.Value = (decimal)cir.CenterY;
					isLoading = false;
					break;
				case ObjectType.SvgScale:
					SvgScale scale = (svgElement as SvgScale);
					scale.Y = scale.Y - (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)scale.Y;
					isLoading = false;
					break;
				// Other element types have no position handled here and return without raising the
				// event.
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		/// <summary>
		/// Adds the step to the vertical coordinate, moving the element down in SVG space, with the
		/// same per-type editors as the up button.
		/// </summary>
		private void moveDownButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgAnalog:
					SvgAnalog analog = (svgElement as SvgAnalog);
					analog.Y = analog.Y + (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)analog.Y;
					isLoading = false;
					break;
				case ObjectType.SvgLine:
					SvgLine line = (svgElement as SvgLine);
					// Both endpoints are shifted alike, as in the up button, so the line keeps its
					// shape.
					line.Y1 = line.Y1 + (double)moveValueUpDown.Value;
					line.Y2 = line.Y2 + (double)moveValueUpDown.Value;
					isLoading = true;
					sourcePointYUpDown.Value = (decimal)line.Y1;
					destinationPointYUpDown.Value = (decimal)line.Y2;
					isLoading = false;
					break;
				case ObjectType.SvgRectangle:
					SvgRectangle rect = (svgElement as SvgRectangle);
					rect.PositionY = rect.PositionY + (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)rect.PositionY;
					isLoading = false;
					break;
				case ObjectType.SvgText:
					SvgText text = (svgElement as SvgText);
					text.PositionY = text.PositionY + (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)text.PositionY;
					isLoading = false;
					break;
				case ObjectType.SvgCircle:
					SvgCircle cir = (svgElement as SvgCircle);
					cir.CenterY = cir.CenterY + (double)moveValueUpDown.Value;
					isLoading = true;
					centrePointYUpDown.Value = (decimal)cir.CenterY;
					isLoading = false;
					break;
				case ObjectType.SvgScale:
					SvgScale scale = (svgElement as SvgScale);
					scale.Y = scale.Y + (double)moveValueUpDown.Value;
					isLoading = true;
					positionYUpDown.Value = (decimal)scale.Y;
					isLoading = false;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		/// <summary>
		/// Adds the step to the horizontal coordinate; x values grow to the right, and each shape
		/// type echoes into its own X editors.
		/// </summary>
		private void moveRightButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgAnalog:
					SvgAnalog analog = (svgElement as SvgAnalog);
					analog.X = analog.X + (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)analog.X;
					isLoading = false;
					break;
				case ObjectType.SvgLine:
					SvgLine line = (svgElement as SvgLine);
					line.X1 = line.X1 + (double)moveValueUpDown.Value;
					line.X2 = line.X2 + (double)moveValueUpDown.Value;
					isLoading = true;
					sourcePointXUpDown.Value = (decimal)line.X1;
					destinationPointXUpDown.Value = (decimal)line.X2;
					isLoading = false;
					break;
				case ObjectType.SvgRectangle:
					SvgRectangle rect = (svgElement as SvgRectangle);
					rect.PositionX = rect.PositionX + (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)rect.PositionX;
					isLoading = false;
					break;
				case ObjectType.SvgText:
					SvgText text = (svgElement as SvgText);
					text.PositionX = text.PositionX + (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)text.PositionX;
					isLoading = false;
					break;
				case ObjectType.SvgCircle:
					SvgCircle cir = (svgElement as SvgCircle);
					cir.CenterX = cir.CenterX + (double)moveValueUpDown.Value;
					isLoading = true;
					centrePointXUpDown.Value = (decimal)cir.CenterX;
					isLoading = false;
					break;
				case ObjectType.SvgScale:
					SvgScale scale = (svgElement as SvgScale);
					scale.X = scale.X + (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)scale.X;
					isLoading = false;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		/// <summary>
		/// Subtracts the step from the horizontal coordinate, mirroring the right button case for
		/// case.
		/// </summary>
		private void moveLeftButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			switch (svgElement.ObjectType)
			{
				case ObjectType.SvgAnalog:
					SvgAnalog analog = (svgElement as SvgAnalog);
					analog.X = analog.X - (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)analog.X;
					isLoading = false;
					break;
				case ObjectType.SvgLine:
					SvgLine line = (svgElement as SvgLine);
					// Line endpoints move together: X1=20, X2=50 and a step of 5 give 15 and 45.
					line.X1 = line.X1 - (double)moveValueUpDown.Value;
					line.X2 = line.X2 - (double)moveValueUpDown.Value;
					isLoading = true;
					sourcePointXUpDown.Value = (decimal)line.X1;
					destinationPointXUpDown.Value = (decimal)line.X2;
					isLoading = false;
					break;
				case ObjectType.SvgRectangle:
					SvgRectangle rect = (svgElement as SvgRectangle);
					rect.PositionX = rect.PositionX - (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)rect.PositionX;
					isLoading = false;
					break;
				case ObjectType.SvgText:
					SvgText text = (svgElement as SvgText);
					text.PositionX = text.PositionX - (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)text.PositionX;
					isLoading = false;
					break;
				case ObjectType.SvgCircle:
					SvgCircle cir = (svgElement as SvgCircle);
					cir.CenterX = cir.CenterX - (double)moveValueUpDown.Value;
					isLoading = true;
					centrePointXUpDown.Value = (decimal)cir.CenterX;
					isLoading = false;
					break;
				case ObjectType.SvgScale:
					SvgScale scale = (svgElement as SvgScale);
					scale.X = scale.X - (double)moveValueUpDown.Value;
					isLoading = true;
					positionXUpDown.Value = (decimal)scale.X;
					isLoading = false;
					break;
				default:
					return;
			}
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void lineJoinComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			// Applied to any element type; SelectedItem must be a boxed SvgLineJoins value for the
			// cast to work.
			svgElement.LineJoin = (SvgLineJoins)lineJoinComboBox.SelectedItem;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void lineCapComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			if (svgElement == null)
				return;
			// As with line join, this applies to every element type and needs SelectedItem to hold
			// an SvgLineCaps value.
			svgElement.LineCap = (SvgLineCaps)lineCapComboBox.SelectedItem;
			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}
    }
}
