using System;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// A group (&lt;g&gt;) of elements, placed by its translation.
    /// </summary>
    [Serializable]
    public class SvgContainer : SvgElement
    {
        private readonly SvgElements svgElements = new SvgElements();

        public SvgContainer()
        {
        }

        public SvgContainer(double x, double y)
        {
            TranslateX = x;
            TranslateY = y;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgContainer; }
        }

        public SvgElements SvgElements
        {
            get { return svgElements; }
        }

        public void AddSvgElement(SvgElement svgElement)
        {
            svgElements.Add(svgElement);
        }

        public override string ToSvg(string id)
        {
            return Element("g", id, "", svgElements.ToSvg(), false);
        }
    }
}
