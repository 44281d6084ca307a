/*
 * Declares, nested in the partial SvgElementControl class, a delegate type for property-change
 * callbacks that carry only the sender.
 */
using Obveza.VisualEnergy4.Definitions.Svg;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    public partial class SvgElementControl : UserControl
    {
        public delegate void PropertiesChangedHandler(object sender);
    }
}
