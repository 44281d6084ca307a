/*
 * Models a displayable view built from SVG elements, together with ViewInfo, a lightweight
 * descriptor of one. A View is filled through its internal constructor and AddSvgElement. It then
 * exposes its elements, their combined SVG markup, script code merged from all elements, and a
 * recursive list of data-bound elements. Both types identify themselves by device id plus item id.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Svg;

namespace Obveza.VisualEnergy4.Definitions.DefaultView
{
    [Serializable]
    public class View : NamedObjectBase
    {
        /// <summary>
        /// Private collection behind SvgElements, SvgCode, ScriptCode and Datapoints; within this
        /// class only AddSvgElement adds to it.
        /// </summary>
        private readonly SvgElements svgElements = new SvgElements();

        public View()
        {
        }

        internal View(string name, string deviceId, string itemId)
        {
            Name = name;
            DeviceId = deviceId;
            ItemId = itemId;
        }

        public override ObjectType ObjectType { get { return ObjectType.DefaultView; } }

        public SvgElement[] SvgElements
        {
            get { return svgElements.ToArray(); }
        }

        public string SvgCode
        {
            get { return svgElements.ToString(); }
        }

        public string ScriptCode
        {
            get
            {
                var scriptCodes = svgElements.ScriptCodes();
                var sb = new System.Text.StringBuilder();

                // Keeps the first code seen for each script id, so elements that share a script
                // emit it once. Later entries with the same id are ignored even if their code
                // differs.
                var scripts = new System.Collections.Generic.Dictionary<string, string>();

                foreach (var scriptCode in scriptCodes)
                {
                    if (!scripts.ContainsKey(scriptCode.Id)) scripts.Add(scriptCode.Id, scriptCode.Code);
                }

                foreach (var code in scripts.Values)
                {
                    sb.Append(code);
                }

                return sb.ToString();
            }
        }

        public string ItemId { get; internal set; }
        /// <summary>
        /// Joins the two ids without a separator, unlike ViewInfo.UniqueItemId, which inserts "@".
        /// Device "D1" with item "7" gives "D17" here and "D1@7" there.
        /// </summary>
        public string UniqueItemId { get { return DeviceId + ItemId; } }
        public string DeviceId { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }
        public string Xml { get; internal set; }

        /// <summary>
        /// Walks the element tree depth-first. It descends into every SvgContainer instead of
        /// returning the container, and collects leaf elements that implement ISvgWithItemId.
        /// </summary>
        private ISvgWithItemId[] GetDatapoints(SvgElements elements)
        {
            var datapoints = new System.Collections.Generic.List<ISvgWithItemId>();

            foreach (var element in elements)
            {
                var container = element as SvgContainer;
                if (container != null)
                {
                    datapoints.AddRange(GetDatapoints(container.SvgElements));
                }
                else
                {
                    var svgWithItemId = element as ISvgWithItemId;
                    if (svgWithItemId != null)
                    {
                        // Text and rectangle elements set up as buttons are skipped even though
                        // they carry an item id.
                        var text = element as SvgText;
                        if (text != null)
                        {
                            if (text.DynamicBehaviour == SvgText.TextDynamicBehaviour.Button)
                                continue;
                        }
                        else
                        {
                            var rectangle = element as SvgRectangle;
                            if (rectangle != null)
                            {
                                if (rectangle.DynamicBehaviour == SvgRectangle.RectangleDynamicBehaviour.Button)
                                    continue;
                            }
                        }

                        // Elements with a null or empty ItemId are left out of the result.
                        if (string.IsNullOrEmpty(svgWithItemId.ItemId))
                            continue;

                        datapoints.Add(svgWithItemId);
                    }
                }
            }

            return datapoints.ToArray();
        }

        public ISvgWithItemId[] Datapoints()
        {
            return GetDatapoints(svgElements);
        }

        internal void AddSvgElement(SvgElement element)
        {
            svgElements.Add(element);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, base.ToString());
        }
    }

    public class ViewInfo : ObjectBase
    {
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, base.ToString());
        }
        public ViewInfo()
        {
        }
        public override ObjectType ObjectType { get { return ObjectType.DefaultViewInfo; } }

        /// <summary>
        /// Sets only the identifiers; Name, the sizes, the child count and Xml keep their defaults.
        /// </summary>
        internal ViewInfo(string deviceId, string itemId)
        {
            DeviceId = deviceId;
            ItemId = itemId;
        }
        public string Name { get; internal set; }
        public string ItemId { get; internal set; }
        public string DeviceId { get; internal set; }
        public string UniqueItemId { get { return DeviceId + "@" + ItemId; } }
        public int ChildNodeCount { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }
        public string Xml { get; internal set; }

        public string V2Replacement { get; set; }
    }
}
