using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
  public partial class SvgElementControl : UserControl
  {
    /// <summary>
    ///   Event handler for the TextChanged-Event of the Unit-TextBox.
    ///   Moves the changes of the TextBox to the underlying SvgElement
    /// </summary>
    /// <param name="sender">Sender of TextChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void unitTextBox_TextChanged(object sender, EventArgs e)
    {
      // isLoading is set while the panel is filled from the element. Without this guard, loading
      // would write the control values back to the element and report them as changes.
      if (isLoading)
        return;

      // With no element selected there is nothing to write back, and no change is reported.
      if (svgElement == null)
        return;

      // ObjectType picks the branch, and the as-cast must agree with it. If the element's class
      // does not match its type, the handler returns without writing or reporting anything.
      switch (svgElement.ObjectType)
      {
        case ObjectType.SvgAnalog:
          {
            var analog = svgElement as SvgAnalog;
            if (analog == null)
              return;

            // Unchanged text leaves the element untouched and skips the notification.
            if (analog.Unit == unitTextBox.Text)
              return;

            analog.Unit = unitTextBox.Text;
            break;
          }
        case ObjectType.SvgScale:
          {
            var scale = svgElement as SvgScale;
            if (scale == null)
              return;

            if (scale.Unit == unitTextBox.Text)
              return;

            scale.Unit = unitTextBox.Text;
            break;
          }
        // Other object types have no unit, so nothing is written and PropertiesChanged is not
        // raised.
        default:
          return;
      }

      // This is reached only after a property was actually written.
      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    /// <summary>
    /// Event handler for the ValueChanged-Event of the value textbox, form or whatever
    /// </summary>
    /// <param name="sender">Sender of ValueChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void valueUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null )
        return;

      switch (svgElement.ObjectType)
      {
        case ObjectType.SvgAnalog:
          {
            var analog = svgElement as SvgAnalog;
            if (analog == null)
              return;

            // NumericUpDown.Value is a decimal. It is cast to double and compared exactly, so only
            // a different number is written and reported. Setting the same number again raises no
            // PropertiesChanged.
            if (analog.Value == (double)valueUpDown.Value)
              return;

            analog.Value = (double)valueUpDown.Value;
            break;
          }
        case ObjectType.SvgScale:
          {
            var scale = svgElement as SvgScale;
            if (scale == null)
              return;

            if (scale.Value == (double)valueUpDown.Value)
              return;

            scale.Value = (double)valueUpDown.Value;
            break;
          }
        // Other object types have no value, so the change is dropped without notification.
        default:
          return;
      }

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    /// <summary>
    /// Event handler for the ValueChanged-Event of the "Endwert" textbox, form or whatever
    /// </summary>
    /// <param name="sender">Sender of ValueChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void scaleMaxUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null)
        return;

      switch (svgElement.ObjectType)
      {
        case ObjectType.SvgAnalog:
          {
            var analog = svgElement as SvgAnalog;
            if (analog == null)
              return;

            if (analog.ScaleMax == (double)scaleMaxUpDown.Value)
              return;

            analog.ScaleMax = (double)scaleMaxUpDown.Value;
            break;
          }
        case ObjectType.SvgScale:
          {
            var scale = svgElement as SvgScale;
            if (scale == null)
              return;

            if (scale.ScaleMax == (double)scaleMaxUpDown.Value)
              return;

            scale.ScaleMax = (double)scaleMaxUpDown.Value;
            break;
          }
        // Other object types have no scale end value, so the change is dropped without
        // notification.
        default:
          return;
      }

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    /// <summary>
    /// Event handler for the ValueChanged-Event of the "Minor" textbox, form or whatever
    /// </summary>
    /// <param name="sender">Sender of ValueChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void minorScaleUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null)
        return;

      switch (svgElement.ObjectType)
      {
        case ObjectType.SvgAnalog:
          {
            var analog = svgElement as SvgAnalog;
            if (analog == null)
              return;

            // The explicit decimal-to-int cast truncates toward zero, so 3.9 becomes 3. A value
            // outside the int range throws OverflowException.
            if (analog.MinorTicks == (int)minorScaleUpDown.Value)
              return;

            analog.MinorTicks = (int)minorScaleUpDown.Value;
            break;
          }
        case ObjectType.SvgScale:
          {
            var scale = svgElement as SvgScale;
            if (scale == null)
              return;

            if (scale.MinorTicks == (int)minorScaleUpDown.Value)
              return;

            scale.MinorTicks = (int)minorScaleUpDown.Value;
            break;
          }
        default:
          return;
      }

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    /// <summary>
    /// Event handler for the ValueChanged-Event of the "Major" textbox, form or whatever
    /// </summary>
    /// <param name="sender">Sender of ValueChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void majorScaleUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null)
        return;

      switch (svgElement.ObjectType)
      {
        case ObjectType.SvgAnalog:
          {
            var analog = svgElement as SvgAnalog;
            if (analog == null)
              return;

            // As with the minor ticks, the decimal is truncated toward zero, and the same
            // truncated value counts as unchanged.
            if (analog.MajorTicks == (int)majorScaleUpDown.Value)
              return;

            analog.MajorTicks = (int)majorScaleUpDown.Value;
            break;
          }
        case ObjectType.SvgScale:
          {
            var scale = svgElement as SvgScale;
            if (scale == null)
              return;

            if (scale.MajorTicks == (int)majorScaleUpDown.Value)
              return;

            scale.MajorTicks = (int)majorScaleUpDown.Value;
            break;
          }
        default:
          return;
      }

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    #region NumericUpDown

    /// <summary>
    /// Event handler for the valueUpDown_OnKeyDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void valueUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Return only raises PropertiesChanged again. This handler writes no value itself, and it
      // runs even while isLoading is set or no element is selected.
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        // SuppressKeyPress keeps the Return key from reaching the control as a KeyPress. Every
        // other key falls through untouched.
        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the scaleMaxUpDown_OnKeyDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void scaleMaxUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the minorScaleUpDown_OnKeyDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void minorScaleUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the majorScaleUpDown_OnKeyDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void majorScaleUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the translateXUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void translateXUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the rotateUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void rotateUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the scaleUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void scaleUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the translateYUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void translateYUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the strokeWidthUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void strokeWidthUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the strokeOpacityUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void strokeOpacityUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the strokeDashOffsetUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void strokeDashOffsetUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the fillOpacityUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void fillOpacityUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the positionXUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void positionXUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the widthUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void widthUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the positionYUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void positionYUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the heightUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void heightUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the moveValueUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void moveValueUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the sourcePointXUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void sourcePointXUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the destinationPointXUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void destinationPointXUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the sourcePointYUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void sourcePointYUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the destinationPointYUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void destinationPointYUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the centrePointXUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void centrePointXUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the radiusXUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void radiusXUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the centrePointYUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void centrePointYUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    /// <summary>
    /// Event handler for the radiusYUpDown-Event, if user presses RETURN autmotically called
    /// </summary>
    /// <param name="sender">Sender of KeyDown-Event</param>
    /// <param name="e">Argument of the Event</param>
    private void radiusYUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        if (PropertiesChanged != null)
          PropertiesChanged(this);

        e.Handled = true;
        e.SuppressKeyPress = true;
        return;
      }
    }

    #endregion NumericUpDown

    /// <summary>
    /// Event handler for the CheckedChanged-Event of the IsDynamic-Checkbox.
    /// Moves the changes of the Checkbox to the underlying SvgElement
    /// </summary>
    /// <param name="sender">Sender of CheckedChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void isDynamicCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null)
        return;

      switch (svgElement.ObjectType)
      {
        // Only text elements carry IsDynamic. For any other type, a checkbox change is ignored and
        // not reported.
        case ObjectType.SvgText:
          {
            var text = svgElement as SvgText;
            if (text == null)
              return;

            if (text.IsDynamic == isDynamicCheckBox.Checked)
              return;

            text.IsDynamic = isDynamicCheckBox.Checked;
            break;
          }
        default:
          return;
      }

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    /// <summary>
    /// Event handler for the ValueChanged-Event of the miterLimitUpDown-NumericUpDown.
    /// Moves the changes of the NumericUpDown to the underlying SvgElement
    /// </summary>
    /// <param name="sender">Sender of ValueChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void miterLimitUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null)
        return;

      if (svgElement.MiterLimit == Convert.ToDouble(miterLimitUpDown.Value))
        return;

      svgElement.MiterLimit = Convert.ToDouble(miterLimitUpDown.Value);

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    /// <summary>
    /// Event handler for the TextChanged-Event of the animationTextBox
    /// Moves the changes of the TextBox to the underlying SvgElement
    /// </summary>
    /// <param name="sender">Sender of TextChanged-Event</param>
    /// <param name="e">Arguments for the EventHandler</param>
    private void animationTextBox_TextChanged(object sender, EventArgs e)
    {
      if (isLoading)
        return;

      if (svgElement == null)
        return;

      // TextChanged fires on every keystroke, so each typed character is stored and reported as a
      // separate change.
      if (svgElement.Animation == animationTextBox.Text)
        return;

      svgElement.Animation = animationTextBox.Text;

      if (PropertiesChanged != null)
        PropertiesChanged(this);
    }

    #region Helper

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a circle-object
    /// </summary>
    private bool IsCircle()
    {
      // Returns false when nothing is selected, so callers need no null check of their own.
      if (svgElement == null )
        return false;

      return svgElement.ObjectType == ObjectType.SvgCircle;
    }

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a Text-object
    /// </summary>
    private bool IsText()
    {
      if (svgElement == null)
        return false;

      return svgElement.ObjectType == ObjectType.SvgText;
    }

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a rectangle-object
    /// </summary>
    private bool IsRectangle()
    {
      if (svgElement == null)
        return false;

      return svgElement.ObjectType == ObjectType.SvgRectangle;
    }

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a polygon-object
    /// </summary>
    private bool IsPolygon()
    {
      if (svgElement == null)
        return false;

      return svgElement.ObjectType == ObjectType.SvgPolygon;
    }

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a line-object
    /// </summary>
    private bool IsLine()
    {
      if (svgElement == null)
        return false;

      return svgElement.ObjectType == ObjectType.SvgLine;
    }

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a analog-object
    /// </summary>
    private bool IsAnalog()
    {
      if (svgElement == null)
        return false;

      return svgElement.ObjectType == ObjectType.SvgAnalog;
    }

    /// <summary>
    /// This Helper-Function tests if the svgElement of the PropertyWindow is a scale-object
    /// </summary>
    private bool IsScale()
    {
      if (svgElement == null)
        return false;

      return svgElement.ObjectType == ObjectType.SvgScale;
    }

    /// <summary>
    /// This Helper Function shows a Messagebox if a function is not implemented yet
    /// </summary>
    private static void notImplemented()
    {
      // Only shows a fixed message box; nothing else happens.
      MessageBox.Show("Diese Funktion ist noch nicht implementiert!", "Visual Energy 4");
    }

    /// <summary>
    /// This Helper Functions shows the Colordialog and returns the user selection
    /// </summary>
    /// <param name="color">Color which is shown in the dialog</param>
    private Color getColor(Color color)
    {
      // The dialog is declared outside the try so that finally can dispose it. The null check
      // covers a failure in the constructor.
      ColorDialog colorDlg = null;
      try
      {
        colorDlg = new ColorDialog();
        // No custom colors can be defined; the user picks only from the offered solid colors.
        colorDlg.AllowFullOpen = false;
        colorDlg.FullOpen = false;
        colorDlg.SolidColorOnly = true;
        colorDlg.Color = color;

        // If the dialog is cancelled, the color passed in is returned unchanged.
        if (colorDlg.ShowDialog(this) == DialogResult.OK)
          color = colorDlg.Color;

        return color;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry(OandlEvents.App_Exception, ex.ToString(), LogCategories.Exception, TraceEventType.Error);
        // Color.Empty signals a failure and is distinct from the color passed in. Callers must
        // check for it before applying the result.
        return Color.Empty;
      }
      finally
      {
        if(colorDlg != null)
          colorDlg.Dispose();
      }
    }

    #endregion Helper

    /// <summary>
    /// Methods to set the object data information
    /// </summary>
    /// <param name="objectDataTypes">Data types</param>
    public void SetSymbolLibObjectDataTypes(DataTypeCollection objectDataTypes)
    {
      // The collection is kept by reference. UpdateObjectData looks up each GUID in it, so this
      // must run before that method.
      symbolLibObjectDataTypes = objectDataTypes;
    }

    public void SetController(SymbolController controller)
    {
      this.controller = controller;
    }

    /// <summary>
    /// update combo box with current object data types
    /// </summary>
    /// <param name="usedDataTypes">datatypes</param>
    public void UpdateObjectData(List<Guid> usedDataTypes)
    {
      try
      {
        // The list is stored before the items are rebuilt, so it is kept even when the rebuild
        // fails.
        this.usedDataTypes = usedDataTypes;
        // The items are rebuilt from scratch on every call, so entries from the previous element
        // do not remain.
        textComboBox.Items.Clear();

        // The fixed placeholders come first and in this order, each only when its flag is set.
        if (useBmk) textComboBox.Items.Add("[BMK]");
        if (useMaintenance) textComboBox.Items.Add("[MAINTENANCE]");
        if (useMeteringPoint) textComboBox.Items.Add("[METERINGPOINT]");
        foreach (Guid guid in usedDataTypes)
        {
          // symbolLibObjectDataTypes must be set through SetSymbolLibObjectDataTypes first. A null
          // collection, or a null usedDataTypes list, throws here and is logged below. The combo
          // box then keeps only the entries added up to that point.
          DataType dataType = symbolLibObjectDataTypes.Find(guid);
          // show only if found in dict
          if (dataType != null)
          {
            foreach (DataProperty property in dataType.Properties)
            {
              // For example, a type named Meter with a property named Voltage gives
              // "[Meter].[Voltage]". A GUID listed twice adds its entries twice.
              textComboBox.Items.Add(string.Format("[{0}].[{1}]", dataType.Name, property.Name));
            }
          }
        }
      }
      catch(Exception exception)
      {
        // Failures here are only logged; the user sees no message.
        Log.LogEntry(OandlEvents.App_Exception, exception.ToString(), LogCategories.Exception, TraceEventType.Error);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed</param>
    protected override void Dispose(bool disposing)
    {
      // components is disposed only on the Dispose() path. The finalizer path passes false and
      // leaves managed objects alone.
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }
  }
}
