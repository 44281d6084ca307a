using System;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [Serializable]
    public class SvgRectangle : SvgElement, ISvgWithItemId
    {
        /// <summary>
        /// How a rectangle bound to a data point behaves in a default view.
        /// </summary>
        public enum RectangleDynamicBehaviour
        {
            None = 0,
            HorizontalBar = 1,
            Button = 2
        }

        /// <summary>
        /// The side a horizontal bar grows from.
        /// </summary>
        public enum HorizontalBarAlignment
        {
            Left = 0,
            Center = 1,
            Right = 2
        }

        public SvgRectangle()
        {
        }

        public SvgRectangle(double x, double y, double width, double height)
        {
            PositionX = x;
            PositionY = y;
            Width = width;
            Height = height;
        }

        public SvgRectangle(double x, double y, double width, double height, string cssClass)
            : this(x, y, width, height)
        {
            Style = cssClass;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgRectangle; }
        }

        public double PositionX { get; set; }
        public double PositionY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>
        /// PositionX under its SVG name, for the default views.
        /// </summary>
        [XmlIgnore]
        public double X
        {
            get { return PositionX; }
            set { PositionX = value; }
        }

        [XmlIgnore]
        public double Y
        {
            get { return PositionY; }
            set { PositionY = value; }
        }

        public string ItemId { get; set; }
        public RectangleDynamicBehaviour DynamicBehaviour { get; set; }
        public HorizontalBarAlignment BarAlignment { get; set; }

        public override string ToSvg(string id)
        {
            return Element("rect", id, Attr("x", PositionX) + Attr("y", PositionY) + Attr("width", Width)
                + Attr("height", Height) + Attr("itemid", ItemId), "");
        }
    }
}
