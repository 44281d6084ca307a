using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
	public partial class SvgElementControl : System.Windows.Forms.UserControl
	{
		#region Private Methods

		private void showAnalogProperties()
		{
			if (svgElement == null)
				return;

			if (!IsAnalog())
				return;

			Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog analog = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog;
			if (analog == null)
				return;

			unitTextBox.Text = analog.Unit;
			valueUpDown.Value = (Decimal) analog.Value;
			scaleMaxUpDown.Value = (Decimal) analog.ScaleMax;

			if (analog.MinorTicks < 1)
				analog.MinorTicks = 1;
			if (analog.MinorTicks > 10)
				analog.MinorTicks = 10;

			minorScaleUpDown.Value = analog.MinorTicks;

			if (analog.MajorTicks < 1)
				analog.MajorTicks = 1;
			if (analog.MajorTicks > 10)
				analog.MajorTicks = 10;

			majorScaleUpDown.Value = analog.MajorTicks;
		}

		private void showScaleProperties()
		{
			if (svgElement == null)
				return;

			if (!IsScale())
				return;

			Obveza.VisualEnergy4.Definitions.Svg.SvgScale scale = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgScale;
			if (scale == null)
				return;

			unitTextBox.Text = scale.Unit;
			valueUpDown.Value = (Decimal) scale.Value;
			scaleMaxUpDown.Value = (Decimal) scale.ScaleMax;

			if (scale.MinorTicks < 1)
				scale.MinorTicks = 1;
			if (scale.MinorTicks > 10)
				scale.MinorTicks = 10;

			minorScaleUpDown.Value = scale.MinorTicks;

			if (scale.MajorTicks < 1)
				scale.MajorTicks = 1;
			if (scale.MajorTicks > 10)
				scale.MajorTicks = 10;

			majorScaleUpDown.Value = scale.MajorTicks;
		}


		private void positionXUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgAnalog:
					Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog analog = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog;
					if (analog == null)
						break;
					analog.X = (Double) positionXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
					Obveza.VisualEnergy4.Definitions.Svg.SvgRectangle rectangle = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgRectangle;
					if (rectangle == null)
						break;
					rectangle.PositionX = (Double) positionXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
					Obveza.VisualEnergy4.Definitions.Svg.SvgText text = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgText;
					if (text == null)
						break;
					text.PositionX = (Double) positionXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgScale:
					Obveza.VisualEnergy4.Definitions.Svg.SvgScale scale = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgScale;
					if (scale == null)
						break;
					scale.X = (Double) positionXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
				default:
					return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void positionYUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgAnalog:
					Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog analog = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog;
					if (analog == null)
						break;
					analog.Y = (Double) positionYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgRectangle).PositionY = (Double) positionYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgText).PositionY = (Double) positionYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgScale:
					Obveza.VisualEnergy4.Definitions.Svg.SvgScale scale = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgScale;
					if (scale == null)
						break;
					scale.Y = (Double) positionYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
					return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void sourcePointXUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgLine).X1 = (Double) sourcePointXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void sourcePointYUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgLine).Y1 = (Double) sourcePointYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void destinationPointXUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgLine).X2 = (Double) destinationPointXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
            }

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void destinationPointYUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgLine).Y2 = (Double) destinationPointYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void widthUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgRectangle).Width = (Double) widthUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgAnalog:
					Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog analog = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgAnalog;
					if (analog == null)
						break;
					analog.Size = (Double)widthUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgScale:
					Obveza.VisualEnergy4.Definitions.Svg.SvgScale scale = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgScale;
					if (scale == null)
						break;
					scale.Width = (Double)widthUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void heightUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgRectangle).Height = (Double) heightUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgScale:
					Obveza.VisualEnergy4.Definitions.Svg.SvgScale scale = svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgScale;
					if (scale == null)
						break;
					scale.Height = (Double) heightUpDown.Value;
					break;
		
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
            }

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void centrePointXUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgCircle).CenterX = (Double) centrePointXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void centrePointYUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgCircle).CenterY = (Double) centrePointYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}


		private void radiusXUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgCircle).RadiusX = (Double) radiusXUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void radiusYUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgCircle).RadiusY = (Double) radiusYUpDown.Value;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void pathSetButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgPolygon).Path = pathTextBox.Text;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}


		private void selectStrokeColorButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			Color color = getColor(svgElement.StrokeColor);
			if (color.IsEmpty)
				return;

			strokeColorPanel.BackColor = color;
			svgElement.StrokeColor = color;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void strokeColorPanel_DoubleClick(object sender, EventArgs e)
		{
			selectStrokeColorButton.PerformClick();
		}

		private void strokeWidthUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			svgElement.StrokeWidth = (Double)strokeWidthUpDown.Value;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void strokeDashArrayComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			svgElement.StrokePattern = (Obveza.VisualEnergy4.Definitions.Svg.SvgStrokePatterns) strokeDashArrayComboBox.SelectedItem;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void strokeDashOffsetUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			svgElement.StrokeDashOffset = (Double)strokeDashOffsetUpDown.Value;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void strokeOpacityUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			Double opacity = (100d - (Double) strokeOpacityUpDown.Value)/100d;
			svgElement.StrokeOpacity = opacity;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}


		private void markerStartComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgLine).MarkerStart = (Obveza.VisualEnergy4.Definitions.Svg.SvgMarkers) markerStartComboBox.SelectedItem;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void markerEndComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			switch (svgElement.ObjectType)
			{
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgLine:
					(svgElement as Obveza.VisualEnergy4.Definitions.Svg.SvgLine).MarkerEnd = (Obveza.VisualEnergy4.Definitions.Svg.SvgMarkers) markerEndComboBox.SelectedItem;
					break;
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgRectangle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgText:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgCircle:
				case Obveza.VisualEnergy4.Definitions.Base.ObjectType.SvgPolygon:
                default:
                    return;
			}

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}


		private void addPathItemButton_Click(object sender, EventArgs e)
		{
			notImplemented();
		}

		private void removePathItemButton_Click(object sender, EventArgs e)
		{
			notImplemented();
		}


		private void fillNoneRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (!fillNoneRadioButton.Checked)
				return;

			if (svgElement == null)
				return;

			svgElement.FillStyle = Obveza.VisualEnergy4.Definitions.Svg.SvgFillStyles.None;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillColorRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (!fillColorRadioButton.Checked)
				return;

			if (svgElement == null)
				return;

			svgElement.FillStyle = Obveza.VisualEnergy4.Definitions.Svg.SvgFillStyles.Color;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillColorPanel_DoubleClick(object sender, EventArgs e)
		{
			fillColorRadioButton.PerformClick();
		}

		private void selectFillColorButton_Click(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			Color color = getColor(svgElement.FillColor);
			if (color.IsEmpty)
				return;

			fillColorPanel.BackColor = color;
			svgElement.FillColor = color;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillGradientRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (!fillGradientRadioButton.Checked)
				return;

			if (svgElement == null)
				return;

			svgElement.FillStyle = Obveza.VisualEnergy4.Definitions.Svg.SvgFillStyles.Gradient;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillGradientComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			if (svgElement == null)
				return;

			svgElement.FillGradient = (Obveza.VisualEnergy4.Definitions.Svg.SvgGradients) fillGradientComboBox.SelectedItem;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillPatternRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (!fillPatternRadioButton.Checked)
				return;

			if (svgElement == null)
				return;

			svgElement.FillStyle = Obveza.VisualEnergy4.Definitions.Svg.SvgFillStyles.Pattern;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillPatternComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			svgElement.FillPattern = (Obveza.VisualEnergy4.Definitions.Svg.SvgPatterns) fillPatternComboBox.SelectedItem;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}

		private void fillOpacityUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			if (svgElement == null)
				return;

			Double opacity = (100d - (Double) fillOpacityUpDown.Value)/100d;
			svgElement.FillOpacity = opacity;

			if (PropertiesChanged != null)
				PropertiesChanged(this);
		}
		#endregion
	}
}
