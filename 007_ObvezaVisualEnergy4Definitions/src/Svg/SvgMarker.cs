/*
 * Builds the SVG `<marker>` definitions used to decorate line ends. `GetMarker` turns an
 * `SvgMarkers` value into a fixed `<marker>` element wrapped in an `SvgMarker`, and callers read
 * the markup back through `XmlText`. The markup keeps the literal `%ID%` token as its id, and
 * nothing here replaces it. `None`, and any value without a case, give null rather than an empty
 * marker.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
	[Serializable]
    public class SvgMarker 
	{
        private readonly string xmlText = "";

        /// <summary>
        /// Internal, so outside the assembly a marker can only come from `GetMarker`.
        /// </summary>
        internal SvgMarker(string xmlText)
        {
            this.xmlText = xmlText;
        }

        public string XmlText { get { return xmlText; } }

        /// <summary>
        /// Picks one hard-coded element per enum value and wraps it. Each call returns a new
        /// instance even for the same value.
        /// </summary>
        public static SvgMarker GetMarker(SvgMarkers svgMarkerType)
        {
            String xmlText = "";

            switch (svgMarkerType)
            {
                // Null, not an object with empty text, so callers must check before reading
                // `XmlText`.
                case SvgMarkers.None:
                    return null;
                // The four arrows share one triangle path, `M 0 0 L 10 5 L 0 10 z`, whose tip is
                // at (10,5), and differ only in `orient`. For example, `orient="180"` turns the
                // tip to point left and 270 turns it up. `refX=0`, `refY=5` put the middle of the
                // triangle's base on the line's end point. Because of `markerUnits="strokeWidth"`,
                // the 10×10 marker box grows with the stroke: a 2-unit stroke draws it 20 units
                // wide.
                case SvgMarkers.ArrowLeft:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 10 10\" refX=\"0\" refY=\"5\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"180\"><path d=\"M 0 0 L 10 5 L 0 10 z\" /></marker>"; break;
                case SvgMarkers.ArrowRight:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 10 10\" refX=\"0\" refY=\"5\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><path d=\"M 0 0 L 10 5 L 0 10 z\" /></marker>"; break;
                case SvgMarkers.ArrowUp:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 10 10\" refX=\"0\" refY=\"5\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"270\"><path d=\"M 0 0 L 10 5 L 0 10 z\" /></marker>"; break;
                case SvgMarkers.ArrowDown:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 10 10\" refX=\"0\" refY=\"5\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"90\"><path d=\"M 0 0 L 10 5 L 0 10 z\" /></marker>"; break;
                // The symmetric shapes use a 12×12 `viewBox` with `refX`/`refY` at 6,6, so the
                // shape is centred on the end point instead of starting at it.
                case SvgMarkers.Star:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 12 12\" refX=\"6\" refY=\"6\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><path d=\"M 6 1 l 1 2.5 l 2.5 -1 l -1 2.5 l 2.5 1 l -2.5 1 l 1 2.5 l -2.5 -1 l -1 2.5 l -1 -2.5 l -2.5 1 l 1 -2.5 l -2.5 -1 l 2.5 -1 l -1 -2.5 l 2.5 1 z\" /></marker>"; break;
                case SvgMarkers.Diamond:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 12 12\" refX=\"6\" refY=\"6\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><path d=\"M 6 2 l 3 4 l -3 4 l -3 -4 z\" /></marker>"; break;
                // The three outline circles differ only in radius (1, 3 and 5 in a 12-unit box),
                // drawn white-filled with a black stroke.
                case SvgMarkers.CircleSmall:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 12 12\" refX=\"6\" refY=\"6\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><circle cx=\"6\" cy=\"6\" r=\"1\" fill=\"white\" stroke=\"black\" /></marker>"; break;
                case SvgMarkers.CircleMedium:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 12 12\" refX=\"6\" refY=\"6\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><circle cx=\"6\" cy=\"6\" r=\"3\" fill=\"white\" stroke=\"black\" /></marker>"; break;
                case SvgMarkers.CircleLarge:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 12 12\" refX=\"6\" refY=\"6\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><circle cx=\"6\" cy=\"6\" r=\"5\" fill=\"white\" stroke=\"black\" /></marker>"; break;
                // Same size as `CircleMedium` (r=3), but filled black so it reads as a solid dot.
                case SvgMarkers.Connector:
                    xmlText = "<marker id=\"%ID%\" viewBox=\"0 0 12 12\" refX=\"6\" refY=\"6\" markerUnits=\"strokeWidth\" markerWidth=\"10\" markerHeight=\"10\" orient=\"0\"><circle cx=\"6\" cy=\"6\" r=\"3\" fill=\"black\" stroke=\"black\" /></marker>"; break;
                default:
                    return null;
            }

            return new SvgMarker(xmlText);
        }
	}
}
