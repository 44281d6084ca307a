using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml.Serialization;

namespace Obveza.Utility.DotNet
{
    [Serializable]
    public class LocalizedText
    {
        [XmlAttribute]
        public string ResourceName;
        [XmlAttribute]
        public Type ResourceType;
        [XmlIgnore]
        public ResourceManager ResourceManager;
        [XmlArray]
        [XmlArrayItem(DataType = "object", ElementName = "FormatDataItem")]
        public object[] FormatData;

        public LocalizedText() { }

        public LocalizedText(string ResourceName)
        {
            this.ResourceName = ResourceName;
        }

        public LocalizedText(Type ResourceType, string ResourceName)
        {
            this.ResourceName = ResourceName;
            this.ResourceType = ResourceType;
        }

        public LocalizedText(Type ResourceType, string ResourceName, params object[] FormatData) : this(ResourceType, ResourceName)
        {
            this.FormatData = FormatData;
        }

        public LocalizedText(string ResourceName, params object[] FormatData) : this(ResourceName)
        {
            this.FormatData = FormatData;
        }

        [Obsolete("please create a child type and overwrite ToString()", true)]
        public delegate string FormatTextDel(LocalizedText text, CultureInfo ci);

        [Obsolete("please create a child type and overwrite ToString()", true)]
        public event FormatTextDel FormatTextEvent;
        public override string ToString()
        {
            return ToString(System.Threading.Thread.CurrentThread.CurrentCulture, null);
        }
        public string ToString(string culture)
        {
            CultureInfo ci = CultureInfo.CreateSpecificCulture(culture);
            return ToString(ci, null);
        }
        /// <summary>
        /// Resolution order is: each resource manager in resmans in turn, then the ResourceType's
        /// own ResourceManager, then the bare ResourceName. Empty ResourceName gives an empty
        /// string.
        /// </summary>
        public virtual string ToString(CultureInfo ci, ResourceManager[] resmans = null)
        {
            if (string.IsNullOrEmpty(ResourceName))
                return "";
            if (this.FormatTextEvent != null)
                return this.FormatTextEvent(this, ci);


            string basex = null;
            if (resmans != null)
            {

                foreach (var item in resmans)
                {
                    try
                    {
                        // A manager that throws is skipped, so one bad manager does not stop the
                        // search.
                        basex = item.GetString(this.ResourceName, ci);
                        if (!string.IsNullOrEmpty(basex))
                            break;
                    }
                    catch
                    {
                    }
                }
            }
            try
            {
                if (string.IsNullOrEmpty(basex))
                {
                    if (this.ResourceType == null)
                        return this.ResourceName;
                    basex = ((ResourceManager)this.ResourceType.InvokeMember("ResourceManager",
                        BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { })).GetString(this.ResourceName, ci);
                }
                if (FormatData != null && FormatData.Length > 0)
                {
                    // Returns the key instead of formatting an empty template.
                    if (string.IsNullOrWhiteSpace(basex))
                        return this.ResourceName;
                    List<object> list = new List<object>();
                    foreach (object edata in FormatData)
                    {
                        // Arguments are localized in the same culture before formatting: enums
                        // through their resource strings, dates via the culture, nested texts
                        // recursively.
                        if (edata is Enum)
                            list.Add(EnumStringResourceConverter.GetString((Enum)edata, ci));
                        else if (edata is DateTime)
                            list.Add(((DateTime)edata).ToString(ci));
                        else if (edata is LocalizedText)
                            list.Add(((LocalizedText)edata).ToString(ci, null));
                        else
                            list.Add(edata);
                    }



                    return string.Format(basex, list.ToArray());
                }
                else
                    return basex;
            }
            catch (Exception ex)
            {
                // Formatting or lookup errors are returned as text rather than thrown, so callers
                // always get a string.
                return "Localizing error for '" + this.ResourceName + "'. " + ex.Message;
            }
        }

        [XmlIgnore]
        public string Value { get { return ToString(); } }
    }
}
