/*
 * Builds the in-memory SVG element model from an XML element tree by walking the nodes, turning
 * known tags into typed elements and filling their properties from the XML attributes. The public
 * LoadSVGElementsRecursive overloads start the walk, and the private overload recurses through
 * child nodes. LoadSvgElement picks a builder by tag name; each builder checks its required
 * attributes and passes every attribute to ReadTransform or ReadAttributeAndSetValue, which sets
 * properties by reflection on the property's type name. A usetemplate node is replaced by the
 * elements of a matching template in the separate template document, and its setattribute children
 * then override properties on those copies. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Obveza.VisualEnergy4.Definitions.Svg;

namespace Obveza.VisualEnergy4.Definitions.DefaultView
{
    /// <summary>
    /// Static helper shared by the default view loaders; every member works only on the nodes and
    /// elements passed in, so calls can run in any order.
    /// </summary>
    static internal class SvgCreateHelper
    {
        /// <summary>
        /// Returns true only if the node carries every listed attribute; an empty array gives true.
        /// Only presence is checked, so an attribute with an empty value still passes.
        /// </summary>
        private static bool CheckAttributes(XmlNode node, string[] names)
        {
            foreach (var name in names)
            {
                // GetNamedItem matches the attribute name exactly, so "X" would not satisfy a
                // required "x".
                if (node.Attributes.GetNamedItem(name) == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Maps one XML node to a typed element by its exact tag name, or returns null for
        /// templates, comments, text nodes and any unknown tag. A null result tells the caller to
        /// add nothing and to walk the node's children at the current level instead. Most branches
        /// put the prefix in front of the element id with a dot, so prefix "Area" and id "Pump1"
        /// give "Area.Pump1".
        /// </summary>
        private static SvgElement LoadSvgElement(string prefixId, XmlNode node)
        {
            // A script keeps its id exactly as written, with no prefix, and takes the node's inner
            // text as its body.
            if (node.Name == "script")
            {
                return new SvgScript(node.InnerText) {Id = node.Attributes.GetNamedItem("id").Value};
            }
            else if (node.Name == "g")
            {
                SvgContainer svgElement = GetSvgContainerFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "desctext")
            {
                SvgText svgElement = GetSvgTextFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "text")
            {
                SvgText svgElement = GetSvgTextFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "rect")
            {
                SvgRectangle svgElement = GetSvgRectangleFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "analog")
            {
                SvgAnalog svgElement = GetSvgAnalogFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "line")
            {
                SvgLine svgElement = GetSvgLineFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "circle")
            {
                SvgCircle svgElement = GetSvgCircleFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "path")
            {
                SvgPolygon svgElement = GetSvgPolygonFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "scale")
            {
                SvgScale svgElement = GetSvgScaleFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    svgElement.Id = string.Format("{0}.{1}", prefixId, svgElement.Id);
                return svgElement;
            }
            else if (node.Name == "template")
            {
                return null;
            }
            else if (node.Name == "#comment")
            {
                return null;
            }
            else if (node.Name == "trend")
            {
                // Trend elements get the same dotted prefix as the other typed elements.
                var trend = GetSvgTrendFromNode(node);
                if (!string.IsNullOrEmpty(prefixId))
                    trend.Id = string.Format("{0}.{1}", prefixId, trend.Id);
                return trend;
            }
            // Any other tag name, including whitespace text nodes, ends up here, and its children
            // are still walked by the caller.
            return null;
        }


        /// <summary>
        /// Entry point for loading without an id prefix; it passes an empty prefix, so element ids
        /// stay as written in the XML.
        /// </summary>
        public static SvgElements LoadSVGElementsRecursive(XmlNode parentNode, XmlDocument templateDoc)
        {
            return LoadSVGElementsRecursive(string.Empty, parentNode, templateDoc);
        }

        /// <summary>
        /// Creates a fresh collection, fills it from parentNode and its descendants, and returns
        /// it. The prefix is passed down the whole walk unchanged, so nested ids are not chained: a
        /// child "Valve" inside group "Pump1" under prefix "Area" becomes "Area.Valve", not
        /// "Area.Pump1.Valve".
        /// </summary>
        public static SvgElements LoadSVGElementsRecursive(string prefixId, XmlNode parentNode, XmlDocument templateDoc)
        {
            var evs = new SvgElements();
            LoadSVGElementsRecursive(prefixId, evs, parentNode, templateDoc);
            return evs;
        }

        /// <summary>
        /// Recursive worker that adds what it loads into aElements, the collection owned by the
        /// caller. It either expands a usetemplate node or loads one element and then decides where
        /// that node's children go.
        /// </summary>
        private static void LoadSVGElementsRecursive(string prefixId, SvgElements aElements, XmlNode parentNode, 
            XmlDocument templateDoc)
        {
           
            // A usetemplate node is handled completely inside this branch and returns early, so it
            // never reaches LoadSvgElement and produces no element of its own.
            if (parentNode.Name == "usetemplate")
            {
                // Reads the id of the template to expand from the templateid attribute.
                var templateId = parentNode.Attributes.GetNamedItem("templateid").Value;
                var overrideId = parentNode.Attributes.GetNamedItem("id");
                if (overrideId != null)
                    prefixId = overrideId.Value;
                // The XPath selects a template element that is a direct child of the template
                // document's root and whose id attribute equals templateId; for templateid "valve"
                // it reads template[@id='valve'].
                var xpath = string.Format("template[@id='{0}']", templateId);
                var template = templateDoc.DocumentElement.SelectSingleNode(xpath);
                // The template is loaded with an empty prefix into its own collection, so the ids
                // inside it stay as the template defines them.
                var elements = LoadSVGElementsRecursive("", template, templateDoc);
                // The template's elements are appended flat to the caller's collection, next to
                // any siblings that were loaded before this node.
                aElements.AddRange(elements);

                // Only the setattribute children of the usetemplate node are read; any other child
                // is ignored.
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    // Each setattribute names a target element id, a property or attribute name,
                    // and the value to assign to that target.
                    if (node.Name.Equals("setattribute"))
                    {
                        var nodeTargetId = node.Attributes["targetid"].Value;
                        var nodeAttribute = node.Attributes["attribute"].Value;
                        var nodeValue = node.Attributes["value"].Value;
                        // The lookup is passed the whole collection being filled, not only the
                        // elements that came from this template. When no target is found, this
                        // setattribute is skipped and the loop moves on to the next one.
                        var target =  SvgElements.FindElementById(aElements, nodeTargetId);
                        if (target == null)
                        {
                            target = null;
                            continue;
                        }
                        // Stores the element's id from before any override, but only the first
                        // time, so later setattribute nodes that change Id do not overwrite it.
                        if (target.OrgId == null)
                            target.OrgId = target.Id;
                        var type = target.GetType();
                        // This lookup is case-sensitive, unlike the one in
                        // ReadAttributeAndSetValue. It decides whether the name is treated as a
                        // real property or stored as an extra attribute, so "fill" with a setter
                        // named set_Fill would go to SetExtraAttribute.
                        var method = type.GetMethod("set_" + nodeAttribute);
                        if (method == null)
                        {
                            // "ItemID" is rewritten to "ItemId" before a second lookup. If that
                            // setter is also missing, the value is dropped, because this path
                            // never calls SetExtraAttribute.
                            if (nodeAttribute == "ItemID")
                            {
                                nodeAttribute = "ItemId";
                                method = type.GetMethod("set_" + nodeAttribute);
                            }
                            else
                            {
                                // Names with no matching setter are kept on the element as extra
                                // attributes instead of being set as properties.
                                target.SetExtraAttribute(nodeAttribute, nodeValue);
                                continue;
                            }
                           
                                
                        }
                        // A setter was found, so the value is parsed and assigned through the same
                        // type switch that the builders use.
                        if (method != null)
                        {
                            ReadAttributeAndSetValue(nodeAttribute, nodeValue, target);
                        }

                    }
                }
                return;
            }

            // Any node that is not a usetemplate becomes at most one element here; a null result
            // is not added.
            var element = LoadSvgElement(prefixId, parentNode);
            if (element != null)
                aElements.Add(element);

            // Only containers take children. A non-null element that is not a container, such as
            // text, has its child nodes ignored.
            var container = element as SvgContainer;
            if (container != null)
            {
                // Children go into the container's own collection and keep the same prefix that
                // this node received.
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    LoadSVGElementsRecursive(prefixId,container.SvgElements, node, templateDoc);
                }
            }
            // 2017-06-19 Tag-Node wird übergangen
            else if(element == null)
            {
                // When the node produced no element, its children are loaded into the current
                // collection at this same level, so a wrapper node or template disappears and its
                // contents stay.
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    LoadSVGElementsRecursive(prefixId, aElements, node, templateDoc);
                }
            }
        }

        /// <summary>
        /// Builds a group container; no attributes are required. Each attribute is applied on its
        /// own, and an exception from one attribute is swallowed, so the attributes that follow are
        /// still applied.
        /// </summary>
        private static SvgContainer GetSvgContainerFromNode(XmlNode node)
        {
            var returnElement = new SvgContainer();
            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    // The attribute name is compared in lower case, so "Transform" is also parsed
                    // as a transform and not looked up as a property.
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }

        /// <summary>
        /// Builds a text element. It returns null unless both x and y are present; every attribute,
        /// including x and y, then goes through the same per-attribute setter.
        /// </summary>
        private static SvgText GetSvgTextFromNode(XmlNode node)
        {

            var returnElement = new SvgText();
            // The element is created before the check, but it is thrown away when the check fails.
            if (!CheckAttributes(node, new[] {"x", "y"}))
                return null;

            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }

        /// <summary>
        /// Builds a rectangle and needs x, y, height and width. A value that fails to parse for one
        /// of them is skipped silently, and the property keeps its default.
        /// </summary>
        private static SvgRectangle GetSvgRectangleFromNode(XmlNode node)
        {
            var returnElement = new SvgRectangle();
            if (!CheckAttributes(node, new[] {"x", "y", "height", "width"}))
                return null;
            
            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }

        /// <summary>
        /// Builds an analog element and needs x, y and size; the attributes are applied the same
        /// way as for the other shapes.
        /// </summary>
        private static SvgAnalog GetSvgAnalogFromNode(XmlNode node)
        {
            // Knoten Header laden
            var returnElement = new SvgAnalog();
            if (!CheckAttributes(node, new[] { "x", "y", "size" }))
                return null;

            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }
            return returnElement;
        }

        /// <summary>
        /// Builds a scale element and needs x, y, width and height before any attribute is applied.
        /// </summary>
        private static SvgScale GetSvgScaleFromNode(XmlNode node)
        {
            var returnElement = new SvgScale();
            if (!CheckAttributes(node, new[] { "x", "y", "width", "height" }))
                return null;

            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }
            return returnElement;
        }

        /// <summary>
        /// Builds a line from its two end points, so x1, y1, x2 and y2 must all be present.
        /// </summary>
        private static SvgLine GetSvgLineFromNode(XmlNode node)
        {
            var returnElement = new SvgLine();
            if (!CheckAttributes(node, new[] { "x1", "y1", "x2", "y2" }))
                return null;

            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }

        /// <summary>
        /// Builds a circle and needs the centre (cx, cy) and both radii (rx, ry), so a node with
        /// only r does not qualify.
        /// </summary>
        private static SvgCircle GetSvgCircleFromNode(XmlNode node)
        {
            var returnElement = new SvgCircle();
            if (!CheckAttributes(node, new[] { "cx", "cy", "rx", "ry" }))
                return null;

            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }


        /// <summary>
        /// A path node becomes a polygon and needs only its "d" attribute; the path data string is
        /// handed to the element's setter like any other attribute.
        /// </summary>
        private static SvgPolygon GetSvgPolygonFromNode(XmlNode node)
        {
            var returnElement = new SvgPolygon();
            if (!CheckAttributes(node, new[] { "d" }))
                return null;
            
            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }


        /// <summary>
        /// Builds a trend element and needs x, y, width and height before any attribute is applied.
        /// </summary>
        private static SvgTrend GetSvgTrendFromNode(XmlNode node)
        {
            var returnElement = new SvgTrend();
            if (!CheckAttributes(node, new[] { "x", "y", "width", "height" }))
                return null;
            
            foreach (XmlNode attribute in node.Attributes)
                try
                {
                    if (attribute.Name.ToLower().Equals("transform"))
                    {
                        ReadTransform(attribute, returnElement);
                    }
                    else
                    {
                        ReadAttributeAndSetValue(attribute.Name, attribute.Value, returnElement);
                    }
                }
                catch
                {
                }

            return returnElement;
        }



        /// <summary>
        /// Parses a transform attribute into TranslateX/TranslateY, ScaleFactor and Rotation, and
        /// records the order of the operations in TransformOrder. Numbers use the invariant
        /// culture, so a decimal point is expected here, while ReadAttributeAndSetValue parses with
        /// German formatting.
        /// </summary>
        private static bool ReadTransform(XmlNode node, SvgElement element)
        {
            var attribute = (XmlAttribute)node;
            if (attribute == null)
                return false;

            string tF = "";

            // Operations are separated by spaces, so a space inside the parentheses breaks an
            // operation apart: "translate(10, 20)" becomes "translate(10," and "20)", no values
            // are set, but "translate" is still recorded in the order.
            string[] values = attribute.Value.Split(new[] { " "}, StringSplitOptions.RemoveEmptyEntries);

            foreach (var val in values)
            {
                // Ordinal StartsWith matches only the lower-case keywords; a token such as
                // "Translate(1,2)" is ignored.
                if (val.StartsWith("translate", StringComparison.Ordinal))
                {
                    // Translate X Y
                    if (!string.IsNullOrEmpty(tF))
                        tF += ",";

                    tF += "translate";

                    // Removes the keyword and the parentheses and splits on commas:
                    // "translate(10.5,20)" gives "10.5" and "20", so TranslateX = 10.5 and
                    // TranslateY = 20.
                    string[] xy = val.Replace("translate", "").Replace("(", "").Replace(")","")
                       .Split(new[] { ","}, StringSplitOptions.RemoveEmptyEntries);

                    // Translation is applied only when there are exactly two parts; "translate(5)"
                    // sets neither value. Each part that fails to parse leaves its property as it
                    // was.
                    if (xy.Length == 2)
                    {
                        double tVal = 0;
                        if (double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out tVal))
                            element.TranslateX = tVal;

                        if (double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tVal))
                            element.TranslateY = tVal;

                    }
                }
                // A token that starts with "scale" appends "scale" to the order string, and its
                // single number becomes ScaleFactor.
                if (val.StartsWith("scale", StringComparison.Ordinal))
                {
                    // Scale ?
                    if (!string.IsNullOrEmpty(tF))
                        tF += ",";

                    tF += "scale";

                    // "scale(2)" yields "2" and sets ScaleFactor to 2. "scale(2,3)" yields "2,3",
                    // which does not parse as one number, so ScaleFactor is left unchanged.
                    string scale = val.Replace("scale", "").Replace("(", "").Replace(")", "");

                    double tVal = 0;
                    if (double.TryParse(scale, NumberStyles.Float, CultureInfo.InvariantCulture, out tVal))
                        element.ScaleFactor = tVal;

                }
                // "rotate(45)" sets Rotation to 45. Any other text inside the parentheses, such as
                // a centre point, makes parsing fail, and Rotation stays as it was.
                if (val.StartsWith("rotate", StringComparison.Ordinal))
                {
                    if (!string.IsNullOrEmpty(tF))
                        tF += ",";

                    tF += "rotate";

                    string rotate = val.Replace("rotate", "").Replace("(", "").Replace(")", "");

                    double tVal = 0;
                    if (double.TryParse(rotate, NumberStyles.Float, CultureInfo.InvariantCulture, out tVal))
                        element.Rotation = tVal;

                }
            }
            // Operations that did not appear are appended in the fixed order translate, rotate,
            // scale. So "rotate(45) translate(10,20)" ends as "rotate,translate,scale", and an
            // empty attribute gives "translate,rotate,scale".
            if (!tF.Contains("translate"))
            {
                if (!string.IsNullOrEmpty(tF))
                    tF += ",";

                tF += "translate";
            }
            if (!tF.Contains("rotate"))
            {
                if (!string.IsNullOrEmpty(tF))
                    tF += ",";

                tF += "rotate";
            }
            if (!tF.Contains("scale"))
            {
                if (!string.IsNullOrEmpty(tF))
                    tF += ",";

                tF += "scale";
            }
            // The order string is set even if no values parsed, and the method returns true for
            // any attribute passed in.
            element.TransformOrder = tF;
            return true;

        }

        /// <summary>
        /// Sets one property on the element from an attribute name and its string value, and
        /// returns false when it did nothing. The setter is found case-insensitively, the value is
        /// parsed according to the property type's name, and the property is set by reflection.
        /// Parse errors are not caught in this method, so the caller decides whether a bad value
        /// stops the load.
        /// </summary>
        internal static bool ReadAttributeAndSetValue(string propertyName,
                                                     string propertyValue,
                                                     SvgElement svgTargetElement)
        {
            // Hyphens are removed so SVG-style names can map to property names: "stroke-width"
            // becomes "strokewidth", which matches a setter such as set_StrokeWidth.
            propertyName = propertyName.Replace("-", "");
            // editorguid is never applied as a property; the check runs after hyphen removal and
            // is case-sensitive.
            if (propertyName == "editorguid")
                return false;

            Type myElementType = svgTargetElement.GetType();
            // Only public instance setters qualify, and IgnoreCase lets a lower-case XML name
            // match a Pascal-case property.
            MethodInfo info = myElementType.GetMethod("set_" + propertyName, BindingFlags.Public
                                                                             | BindingFlags.IgnoreCase
                                                                             | BindingFlags.Instance);

            
            if (info == null)
                return false;

            // The exact property name is taken back from the setter that was found ("set_" is four
            // characters), because InvokeMember below looks the name up with the correct casing.
            propertyName = info.Name.Substring(4);

            // The setter's first parameter has the property's type, and that type's name drives
            // the switch below.
            var propertyType = info.GetParameters()[0].ParameterType;


            // Most cases match the plain type name; nested enum types also report only their own
            // name, such as "TextDynamicBehaviour".
            var propertyTypeName = propertyType.Name;
            // Generic types get their argument names added: double? has the name "Nullable`1" and
            // the argument "Double", which gives "Nullable`1<Double>".
            if (propertyType.IsGenericType)
            {
                var genericTypes = propertyType.GetGenericArguments().Select(t => t.Name);
                var genericTypeString = string.Join(", ", genericTypes.ToArray());
                propertyTypeName = string.Format("{0}<{1}>", propertyType.Name, genericTypeString);
            }

            // Each case parses the string into the property type and calls the setter. A type name
            // without a case returns false, and the property stays unchanged.
            switch (propertyTypeName)
            {
                // Colours are resolved by name through Color.FromName, such as "Red".
                case "Color":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { System.Drawing.Color.FromName(propertyValue) });
                    // Setting Fill also switches the fill style to a plain colour.
                    if (propertyName.Equals("Fill"))
                        svgTargetElement.FillStyle = SvgFillStyles.Color;
                    break;
                
                case "char":
                case "Char":
                case "String":
                case "string":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { propertyValue });
                    break;
                // Guids are built from their string form; a malformed value throws a
                // FormatException.
                case "Guid":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[]
                                                   {
                                                       new Guid(propertyValue)
                                                   });
                    break;
                // Floating-point values are parsed with German culture, where the comma is the
                // decimal separator, so "2,5" gives 2.5.
                case "float":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[]
                                                   {
                                                       float.Parse(propertyValue,
                                                                   CultureInfo.GetCultureInfo("de-DE"))
                                                   });
                    break;
                case "Single":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[]
                                                   {
                                                       Single.Parse(propertyValue,
                                                                   CultureInfo.GetCultureInfo("de-DE"))
                                                   });
                    break;
                // Doubles also use German culture, so a value written as "12,75" sets 12.75.
                case "double":
                case "Double":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[]
                                                   {
                                                       double.Parse(propertyValue,
                                                                    CultureInfo.GetCultureInfo("de-DE"))
                                                   });
                    break;
                case "decimal":
                case "Decimal":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[]
                                                   {
                                                       decimal.Parse(propertyValue,
                                                                     CultureInfo.GetCultureInfo("de-DE"))
                                                   });
                    break;
                // Integer types are parsed with the current culture and their default number
                // style, so a value outside the type's range, such as "300" for a byte, throws an
                // OverflowException.
                case "byte":
                case "Byte":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { byte.Parse(propertyValue) });
                    break;
                case "sbyte":
                case "SByte":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { sbyte.Parse(propertyValue) });
                    break;
                case "int":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { int.Parse(propertyValue) });
                    break;
                case "short":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { short.Parse(propertyValue) });
                    break;
                case "long":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { long.Parse(propertyValue) });
                    break;
                case "Int16":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { Int16.Parse(propertyValue) });
                    break;
                case "Int32":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { Int32.Parse(propertyValue) });
                    break;
                case "Int64":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { Int64.Parse(propertyValue) });
                    break;
                // bool.Parse accepts "true" or "false" in any letter case, and throws for values
                // such as "1".
                case "bool":
                case "Boolean":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { bool.Parse(propertyValue) });
                    break;
                case "uint":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { UInt32.Parse(propertyValue) });
                    break;
                case "UInt16":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { UInt16.Parse(propertyValue) });
                    break;
                case "UInt32":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { UInt32.Parse(propertyValue) });
                    break;
                case "UInt64":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { UInt64.Parse(propertyValue) });
                    break;
                case "ulong":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { UInt64.Parse(propertyValue) });
                    break;
                case "ushort":
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { ushort.Parse(propertyValue) });
                    break;
                // Enum values are parsed case-insensitively, so "pointer" and "Pointer" give the
                // same member. A numeric string is also accepted as the underlying value.
                case "SvgCursor":
                    var cursor = (SvgCursor)Enum.Parse(typeof(SvgCursor), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { cursor });
                    break;

                case "SvgGradients":
                    var gradients = (SvgGradients)Enum.Parse(typeof(SvgGradients), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { gradients });

                    break;

                case "SvgPatterns":
                    var patterns = (SvgPatterns)Enum.Parse(typeof(SvgPatterns), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { patterns });

                    break;

                case "SvgFillStyles":
                    var fillStyles = (SvgFillStyles)Enum.Parse(typeof(SvgFillStyles), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { fillStyles });

                    break;

                case "SvgLineCaps":
                    var lineCaps = (SvgLineCaps)Enum.Parse(typeof(SvgLineCaps), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { lineCaps });

                    break;

                case "SvgLineJoins":
                    var lineJoins = (SvgLineJoins)Enum.Parse(typeof(SvgLineJoins), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { lineJoins });

                    break;

                case "SvgStrokePatterns":
                    var strokePatterns = (SvgStrokePatterns)Enum.Parse(typeof(SvgStrokePatterns), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { strokePatterns });

                    break;

                case "SvgMarkers":
                    var markers = (SvgMarkers)Enum.Parse(typeof(SvgMarkers), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { markers });

                    break;


                case "SvgFontStyle":
                    var fontStyle = (SvgFontStyle)Enum.Parse(typeof(SvgFontStyle), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { fontStyle });

                    break;

                case "SvgFontWeight":
                    var fontWeight = (SvgFontWeight)Enum.Parse(typeof(SvgFontWeight), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { fontWeight });

                    break;

                case "SvgTextAnchor":
                    var textAnchor = (SvgTextAnchor)Enum.Parse(typeof(SvgTextAnchor), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { textAnchor });

                    break;

                case "SvgTextDecoration":
                    var textDecoration = (SvgTextDecoration)Enum.Parse(typeof(SvgTextDecoration), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { textDecoration });

                    break;
                // This case covers the enum nested in the text type; the matching is by name, not
                // by the declaring type.
                case "TextDynamicBehaviour":
                    var textBehaviour = (SvgText.TextDynamicBehaviour)Enum.Parse(typeof(SvgText.TextDynamicBehaviour), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { textBehaviour });

                    break;
                case "RectangleDynamicBehaviour":
                    var rectangleBehaviour = (SvgRectangle.RectangleDynamicBehaviour)Enum.Parse(typeof(SvgRectangle.RectangleDynamicBehaviour), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { rectangleBehaviour });

                    break;

                // Nullable doubles treat an empty string as no value: "" sets null, and "3,5" sets
                // 3.5 using the German decimal comma.
                case "Nullable`1<Double>":
                    var nullableValue = !string.IsNullOrEmpty(propertyValue) ? (double?)double.Parse(propertyValue, CultureInfo.GetCultureInfo("de-DE")) : null;
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { nullableValue });
                    break;

                // The horizontal bar alignment enum nested in the rectangle type is parsed
                // case-insensitively, like the other enums.
                case "HorizontalBarAlignment":
                    var alignment = (SvgRectangle.HorizontalBarAlignment)Enum.Parse(typeof(SvgRectangle.HorizontalBarAlignment), propertyValue, true);
                    myElementType.InvokeMember(propertyName,
                                               BindingFlags.SetProperty,
                                               null,
                                               svgTargetElement,
                                               new object[] { alignment });
                    break;


                // Property types with no case here, such as other structs or classes, are left
                // unset, and the method reports false.
                default:
                    return false;
            }

            // Reaching here means a setter was invoked with a parsed value.
            return true;
        }
    }
}
