/*
 * A serializable style sheet record whose XML text can be filled in by placeholder substitution.
 * The parameterless constructor assigns a new Guid, while the other two take identity and content
 * from the caller. Replace then rewrites Xml in place.
 */
using System;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    [Serializable]
    public class StyleSheet
    {
        #region Constructors

        public StyleSheet()
        {
            this.Guid = System.Guid.NewGuid();
        }
        public StyleSheet(Guid guid, string name, string contentType, string xml)
        {
            this.Guid = guid;
            this.Name = name;
            this.ContentType = contentType;
            this.Xml = xml;
        }
        public StyleSheet(Guid projectGuid, Guid guid, string name, string contentType, string xml)
        {
            this.ProjectGuid = projectGuid;
            this.Guid = guid;
            this.Name = name;
            this.ContentType = contentType;
            this.Xml = xml;
        }

        #endregion

        #region Public Properties

        public string ContentType { get; set; }
        public string Description { get; set; }
        public Guid Guid { get; set; }
        public byte[] ImageData { get; set; }
        public string Name { get; set; }
        public Guid ProjectGuid { get; set; }
        public int[] TargetReports { get; set; }
        public string Xml { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces every %Key% token in Xml with its value, one pair at a time in array order, so
        /// a value that itself holds a later pair's token is also replaced. Example: Xml "a%x%b"
        /// with x=1 gives "a1b".
        /// </summary>
        public void Replace(System.Collections.Generic.KeyValuePair<string, string>[] args)
        {
            StringBuilder _builder = new StringBuilder(this.Xml);
            foreach (System.Collections.Generic.KeyValuePair<string, string> item in args)
            {
                _builder = _builder.Replace("%" + item.Key + "%", item.Value);
            }
            this.Xml = _builder.ToString();
        }

        #endregion
    }
}
