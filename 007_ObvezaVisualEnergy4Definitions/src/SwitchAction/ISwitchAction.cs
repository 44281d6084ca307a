using System;

namespace Obveza.VisualEnergy4.Definitions.SwitchAction
{
    /// <summary>
    /// Das Interface stellt die notwendigen Methoden und Properties eines SwitchAction-Data Objekts zur Verfügung.
    /// </summary>
    public interface ISwitchAction
    {
        /// <summary>
        /// Line and Priority are bytes, so each holds 0 to 255.
        /// </summary>
        DateTime TimeStamp { get; set; }
        bool State { get; set; }
        SwitchActionTypes SwitchType { get; set; }
        SwitchActionSources Source { get; set; }
        SwitchActionCauses Cause { get; set; }
        byte Line { get; set; }
        byte Priority { get; set; }
    }
}
