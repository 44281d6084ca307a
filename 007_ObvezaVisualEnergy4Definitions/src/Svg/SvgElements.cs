using System;
using System.Collections.Generic;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// The elements of a symbol layer, a container or a default view. ToString gives the SVG
    /// markup of all elements.
    /// </summary>
    [Serializable]
    public class SvgElements : List<SvgElement>
    {
        public bool Exists(Guid guid)
        {
            return Find(guid) != null;
        }

        /// <summary>
        /// The element with the Guid, searched in containers too; null if there is none.
        /// </summary>
        public SvgElement Find(Guid guid)
        {
            foreach (var element in this)
            {
                if (element.Guid.Equals(guid)) return element;

                var container = element as SvgContainer;
                var found = container != null ? container.SvgElements.Find(guid) : null;
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The element whose Id (or original id) matches, searched in containers too. The search
        /// runs from the end, so the elements of the template used last are found first.
        /// </summary>
        public static SvgElement FindElementById(SvgElements elements, string id)
        {
            for (var i = elements.Count - 1; i >= 0; i--)
            {
                var element = elements[i];
                var container = element as SvgContainer;
                var found = container != null ? FindElementById(container.SvgElements, id) : null;
                if (found != null) return found;

                if (element.Id == id || element.OrgId == id) return element;
            }
            return null;
        }

        /// <summary>
        /// The script elements, in containers too, in document order.
        /// </summary>
        public IEnumerable<SvgScript> ScriptCodes()
        {
            foreach (var element in this)
            {
                var script = element as SvgScript;
                if (script != null) yield return script;

                var container = element as SvgContainer;
                if (container == null) continue;
                foreach (var inner in container.SvgElements.ScriptCodes())
                {
                    yield return inner;
                }
            }
        }

        public string ToSvg()
        {
            var sb = new StringBuilder();
            foreach (var element in this)
            {
                sb.Append(element.ToSvg());
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return ToSvg();
        }
    }
}
