using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// Script code of a default view. It draws nothing: View.ScriptCode collects the code of all
    /// scripts, once per Id.
    /// </summary>
    [Serializable]
    public class SvgScript : SvgElement
    {
        public SvgScript()
        {
        }

        public SvgScript(string code)
        {
            Code = code;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.JavaScript; }
        }

        public string Code { get; set; }

        public override string ToSvg(string id)
        {
            return String.Empty;
        }
    }
}
