/*
 * Defines named SVG style entries and the list that loads and saves them as XML. `AvailableStyles`
 * reads `Resources\SvgStyles.xml` beside the executing assembly if that file exists, otherwise the
 * embedded `Resources.SvgStyles` text. It then parses that text with `FromXml`. `ToXml` writes the
 * same `<styles><style .../></styles>` shape that `FromXml` reads. Both swallow every exception,
 * so bad input yields an empty or partial list rather than an error.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Collections.Generic;

using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// One style entry: a name, a type and a key alongside the `Style` text, identified by its
    /// `Guid`.
    /// </summary>
    [Serializable]
    public class SvgStyle : NamedObjectBase
    {
        private string style = "";
        private string type = "";
        private string key = "";

        public SvgStyle() : base() { }

        private SvgStyle(string name, string key, string style, Guid guid) :
            base()
        {
            this.Name = name;
            this.key = key;
            this.Guid = guid;
            this.style = style;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.SvgStyle; }
        }

        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        public string Type
        {
            get { return type;  }
            set { type = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Equality and hash code use only `Guid`, so two entries with different names or style
        /// text but the same `Guid` count as equal in lists and dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            SvgStyle style = obj as SvgStyle;
            if (style == null) return false;

            return this.Guid.Equals(style.Guid);
        }

        public override int GetHashCode()
        {
            return this.Guid.GetHashCode();
        }

        /// <summary>
        /// Placeholder entry named "---" with empty key and style. Its `Guid` is `Guid.Empty`, so
        /// it equals any other style whose `Guid` is `Guid.Empty`.
        /// </summary>
        public static readonly SvgStyle Empty = new SvgStyle("---", String.Empty, String.Empty, Guid.Empty);
    }

    [Serializable]
    public class SvgStyleCollection : List<SvgStyle>, IObject
    {
        /// <summary>
        /// Reassigned on every read of `AvailableStyles`, so it always holds the result of the
        /// latest load.
        /// </summary>
        private static SvgStyleCollection availableStyles = null;

        public static SvgStyleCollection AvailableStyles
        {
            // Each read starts from an empty list and rereads the file or resource, returning a
            // new collection every time. If loading throws, the empty list is returned.
            get
            {
                availableStyles = new SvgStyleCollection();

                try
                {
                    StringBuilder sb = new StringBuilder();

                    // A file on disk takes precedence over the embedded resource.
                    if (File.Exists(ResourceFileName))
                        using (StreamReader sr = File.OpenText(ResourceFileName))
                            sb.Append(sr.ReadToEnd());
                    else
                        sb.Append(Resources.SvgStyles);

                    availableStyles = SvgStyleCollection.FromXml(sb.ToString());
                }
                catch
                {
                }
                return availableStyles;
            }
        }

        /// <summary>
        /// Evaluated once, when the type is first used, from the directory of the executing
        /// assembly.
        /// </summary>
        private static readonly String ResourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resources\\SvgStyles.xml");

        /// <summary>
        /// Each new collection gets its own random `Guid`, even one built by `FromXml`.
        /// </summary>
        private Guid guid = Guid.NewGuid();

        #region IObject Members

        public ObjectType ObjectType
        {
            get { return ObjectType.SvgStyleCollection; }
        }

        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Reads each direct child `&lt;style&gt;` of the root element. Each needs the `guid`,
        /// `name`, `style`, `type` and `key` attributes.
        /// </summary>
        public static SvgStyleCollection FromXml(String stylesXml)
        {
            SvgStyleCollection styles = new SvgStyleCollection();

            try
            {
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(stylesXml);

                // If an attribute is missing or the `guid` text is not a valid `Guid`, the call
                // throws. The `catch` then stops the loop, and the entries parsed before that
                // point are still returned. Malformed XML gives an empty list.
                foreach (XmlNode styleNode in doc.DocumentElement.SelectNodes("style"))
                {
                    SvgStyle style = new SvgStyle();

                    style.Guid = new Guid(styleNode.Attributes.GetNamedItem("guid").Value);
                    style.Name = styleNode.Attributes.GetNamedItem("name").Value;
                    style.Style = styleNode.Attributes.GetNamedItem("style").Value;
                    style.Type = styleNode.Attributes.GetNamedItem("type").Value;
                    style.Key = styleNode.Attributes.GetNamedItem("key").Value;

                    styles.Add(style);
                }
            }
            catch
            {
            }

            return styles;
        }

        /// <summary>
        /// Writes one `&lt;style&gt;` element per entry, with the same five attributes that
        /// `FromXml` reads, so the output can be read back.
        /// </summary>
        public static String ToXml(SvgStyleCollection svgStyles)
        {
            XmlDocument doc = new XmlDocument();
            // The root element exists before the loop, so even an empty list, or a failure partway
            // through, still returns a well-formed `<styles />` document.
            doc.LoadXml("<?xml version='1.0' encoding='utf-16' standalone='no' ?><styles />");

            try
            {
                foreach (SvgStyle style in svgStyles)
                {
                    XmlNode styleNode = doc.CreateElement("style");
                    doc.DocumentElement.AppendChild(styleNode);

                    // `SetNamedItem` returns the attribute it adds, so its `Value` can be set in
                    // the same statement.
                    styleNode.Attributes.SetNamedItem(doc.CreateAttribute("guid")).Value = style.Guid.ToString();
                    styleNode.Attributes.SetNamedItem(doc.CreateAttribute("name")).Value = style.Name;
                    styleNode.Attributes.SetNamedItem(doc.CreateAttribute("style")).Value = style.Style;
                    styleNode.Attributes.SetNamedItem(doc.CreateAttribute("type")).Value = style.Type;
                    styleNode.Attributes.SetNamedItem(doc.CreateAttribute("key")).Value = style.Key;
                }
            }
            catch
            {
            }

            return doc.OuterXml; 
        }

        #endregion  
    }
}
