/*
 * Keeps a bounded, newest-first log of items in an XML file. Each item writes itself as a <log>
 * element with time, title, text and action attributes, plus an optional XML-serialized Data
 * child, and can be rebuilt from such an element. The logbook loads the file once at construction
 * into a sorted set ordered by XmlFifoLogBookLogItemComparer. Each AddLog then adds to the set,
 * trims the oldest items once MaxFifoCount is exceeded and rewrites the whole file from the set,
 * all under one lock. An unreadable file is moved to a backup name and replaced by a fresh logbook
 * that records the error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// base class for a LogItem to be used within a XmlFifologbook
    /// </summary>
    [Serializable]
	public class XmlFifoLogBookLogItem
	{
        [DataMember]
        public DateTime Time = DateTime.UtcNow;

        public XmlFifoLogBookLogItem()
        {
            this.Text = "";
            this.Title = "";
        }

        public XmlFifoLogBookLogItem(XElement node)
        {
            // Reads the round-trip "o" form written by CreateXElement, keeping the UTC kind. A
            // missing time attribute gives DateTime.MinValue.
            this.Time = (node.Attribute("time") != null) ? DateTime.Parse(node.Attribute("time").Value, null, System.Globalization.DateTimeStyles.RoundtripKind) : new DateTime();
            this.Text = (node.Attribute("text") == null) ? "" : node.Attribute("text").Value;
            this.Title = (node.Attribute("title") == null) ? "" : node.Attribute("title").Value;
            // The action attribute holds the 32-digit "N" form, which the Guid string constructor
            // accepts. A missing attribute gives Guid.Empty.
            this.ActionGuid = (node.Attribute("action") == null) ? Guid.Empty : new Guid(node.Attribute("action").Value);
            // Data is restored from the child element written by CreateXElement, as the type that
            // the datatype attribute names; any failure (such as the ToString text) leaves Data null.
            if (node.Attribute("datatype") != null)
                if (node.HasElements)
                    try
                    {
                        // The stored assembly-qualified name lets Type.GetType find types from
                        // other assemblies. Only the first child element is read.
                        XmlSerializer xs = new XmlSerializer(Type.GetType(node.Attribute("datatype").Value));
                        using (System.Xml.XmlReader reader = node.Elements().First().CreateReader())
                            this.Data = xs.Deserialize(reader);
                    }
                    catch { /* Error while converting from XML to Data table! */}
        }
        [DataMember]
        public virtual object Data { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public Guid ActionGuid { get; set; }

        public virtual XElement CreateXElement()
        {
            var node = new XElement("log");
            // Written in the round-trip "o" format so the XElement constructor can restore the
            // exact time and kind.
            node.SetAttributeValue("time", Time.ToString("o"));
            node.SetAttributeValue("title", Title);
            node.SetAttributeValue("text", Text);
            node.SetAttributeValue("action", ActionGuid.ToString("N"));
            if (Data != null)
                try
                {
                    // The assembly-qualified type name lets the XElement constructor find the type
                    // again.
                    node.SetAttributeValue("datatype", Data.GetType().AssemblyQualifiedName);
                    XmlSerializer xs = new XmlSerializer(Data.GetType());
                    using (StringWriter sw = new StringWriter())
                    {
                        xs.Serialize(sw, Data);
                        // The serializer output is parsed, and only its root element is added as
                        // the child of <log>.
                        node.Add(System.Xml.Linq.XDocument.Parse(sw.ToString()).Root);
                    }
                }
                catch
                {
                    try
                    {
                        // Fallback when serialization fails: the ToString text becomes the element
                        // value and datatype becomes String. Setting Value replaces any child
                        // content.
                        var datastring = this.Data.ToString();
                        node.SetAttributeValue("datatype", datastring.GetType().Name);
                        node.Value = datastring;
                    }
                    catch 
                    { 
                        /*error while converting data to XML*/ 
                    }
                }
            return node;
        }

    }

    /// <summary>
    /// Collects events within a XML logbook, linked in a ringbuffer style.
    /// </summary>
    [Serializable]
    public abstract class XmlFifoLogbookBase<LOG_ITEM_TYPE> where LOG_ITEM_TYPE : XmlFifoLogBookLogItem
    {
        /// <summary>
        /// The single XDocument used for every save. Its root is emptied and refilled from elements
        /// each time.
        /// </summary>
        private XDocument boundDoc;

        private SortedSet<LOG_ITEM_TYPE> _elements;
        /// <summary>
        /// Created on first use with the newest-first comparer. Items that the comparer finds equal
        /// (same Time and Text) are kept only once.
        /// </summary>
        private SortedSet<LOG_ITEM_TYPE> elements
        {
            get
            {
                if (_elements == null)
                    _elements = new SortedSet<LOG_ITEM_TYPE>(new XmlFifoLogBookLogItemComparer());
                return _elements;
            }
        }
        /// <summary>
        /// Number of items kept after trimming. It is fixed at construction and does not follow
        /// later changes to MaxFifoCount.
        /// </summary>
        private int reducedFifoCount;

        public bool Enabled = true;

        /// <summary>
        /// create a new xml logbook
        /// </summary>
        /// <param name="Filename">Filepath of the logbook</param>
        /// <param name="MaxFifoCount">max count of logbook items, the older items will be removed.</param>
        public XmlFifoLogbookBase(string Filename, int MaxFifoCount, bool Enabled = true)
        {
            if (MaxFifoCount < 1)
                throw new ArgumentException("param MaxFifoCount must be larger or equal to 1", "MaxFifoCount");
            this.MaxFifoCount = MaxFifoCount;
            // The kept count is 80% of the maximum, truncated and clamped to at least 1. For
            // example, 10 gives 8, and 1 gives 0.8, which truncates to 0 and is raised to 1.
            this.reducedFifoCount = (int)(MaxFifoCount * 0.8);
            if (this.reducedFifoCount <= 0) reducedFifoCount = 1;
            if (this.reducedFifoCount > MaxFifoCount) reducedFifoCount = MaxFifoCount;

            this.Filename = Filename;
            this.LogFilePath = System.IO.Path.GetDirectoryName(Filename);
            this.Enabled = Enabled;

            // Errors while creating the directory are ignored. A later save into a missing folder
            // then fails silently in InternalSaveDoc.
            if (!System.IO.Directory.Exists(LogFilePath))
            {
                try { System.IO.Directory.CreateDirectory(LogFilePath); }
                catch { }
            }
            // Reading Doc may rewrite the file when it cannot be loaded. The items in the
            // resulting document then fill the sorted set through OnCreateNewLogItem.
            boundDoc = this.Doc;

            foreach (LOG_ITEM_TYPE item in this.ConvertElementsFromDocument(boundDoc))
                this.elements.Add(item);
        }
        private string LogFilePath { get; set; }
        /// <summary>
        /// File path of the logfile
        /// </summary>
        public string Filename { get; set; }
        /// <summary>
        /// max fifo items
        /// </summary>
        public int MaxFifoCount { get; set; }

        /// <summary>
        /// Empties the logbook and then records the given item as its only entry.
        /// </summary>
        public void Destroy(LOG_ITEM_TYPE DeleteLogItem)
        {
            this.DeleteLogfile();
            this.AddLog(DeleteLogItem);
        }
        readonly private object XmlLocker = new object();
        /// <summary>
        /// Clears all items and writes an empty logbook root. With Enabled false the set is cleared
        /// but the file is left as it was.
        /// </summary>
        public void DeleteLogfile()
        {
            lock (XmlLocker)
            {
                this.elements.Clear();
                this.InternalSaveDoc(boundDoc, Filename);
            }
        }

        /// <summary>
        /// gets the saved xdocument or creates it anew.
        /// </summary>
        private XDocument Doc
        {
            get
            {
                XDocument doc = null;
                try
                {
                    //check if file existis, else create
                    if (!File.Exists(Filename))
                    {
                        // A missing file gives an empty in-memory document. Nothing is written
                        // until the first save.
                        return CreateNew(this.Filename);
                    }

                    //load from file.
                    doc = XDocument.Load(this.Filename);
                }
                catch (Exception ex)
                {
                    string backupfile = "";
                    //backup file
                    if (System.IO.File.Exists(Filename))
                    {
                        // The unreadable file is moved aside, not deleted, under a name from
                        // GetTempFilename.
                        backupfile = GetTempFilename(Filename);
                        System.IO.File.Move(Filename, backupfile);
                    }

                    doc = CreateNew(this.Filename);
                    // The error note needs LOG_ITEM_TYPE to have a public parameterless
                    // constructor. InternalAddLog stores the note in elements and saves it at
                    // once.
                    LOG_ITEM_TYPE logitem = Activator.CreateInstance<LOG_ITEM_TYPE>();
                    logitem.Title = "Logfile exception";
                    logitem.Text = @"Exception:'" + ex.Message + "'" +
                         (!string.IsNullOrWhiteSpace(backupfile) ? "<br/>File was saved as " + System.IO.Path.GetFileName(backupfile) : "")
                         ;

                    this.InternalAddLog(doc, logitem);
                }
                return doc;

            }
        }

        private static string GetTempFilename(string Filename)
        {
            string backupfile = "";
            do
            {
                DateTime now = DateTime.Now;
                string filename1 = System.IO.Path.GetFileName(Filename);
                // Builds names such as yyyy-MM-ddTHH_mm_ss_ffff_log.xml in the logbook's folder,
                // with every ':' replaced by '_'. The loop repeats until the name is not taken.
                backupfile = now.ToString("s") + "_" + now.ToString("ffff") + "_" + filename1;
                backupfile = backupfile.Replace(":", "_");
                backupfile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Filename), backupfile);

            } while (System.IO.File.Exists(backupfile));
            return backupfile;
        }

        private XDocument CreateNew(string Filename)
        {
            // Builds only an in-memory document with an empty logbook root.
            XDocument newDoc = new XDocument();
            XElement root = new XElement("logbook");
            newDoc.Add(root);
            return newDoc;
        }

        public virtual void OnExtendNewLogItem(LOG_ITEM_TYPE logitem, XElement logelement)
        {
        }
        /// <summary>
        /// Append a new log entry to FIFO logbook
        /// </summary>
        public void AddLog(LOG_ITEM_TYPE item)
        {
            // Errors from adding or saving are swallowed, so AddLog does not throw to the caller.
            try
            {
                this.InternalAddLog(boundDoc, item);
            }
            catch
            {
            }
        }
        private void InternalAddLog(XDocument doc, LOG_ITEM_TYPE item)
        {
            if (!this.Enabled) return;

            lock (XmlLocker)
            {
                // Add, trim and save all run under XmlLocker, so one call's steps do not
                // interleave with another's.
                this.elements.Add(item);

                EnsureFifoSize(doc);
                InternalSaveDoc(doc, this.Filename);
            }
        }

        private void InternalSaveDoc(XDocument doc, string filename)
        {
            if (!this.Enabled) return;

            try
            {
                // The file is rebuilt from the set each time: the root is emptied, refilled in set
                // order (newest first) and the whole document saved. Save errors are ignored.
                doc.Root.RemoveAll();

                foreach (LOG_ITEM_TYPE elem in elements)
                    doc.Root.Add(elem.CreateXElement());

                doc.Save(filename);

            }
            catch { }

        }

        private void EnsureFifoSize(XDocument doc)
        {
            if (!this.Enabled) return;
            // Example: with MaxFifoCount 10 and a kept count of 8, the 11th item triggers
            // trimming, and Skip(8) removes the 3 oldest, leaving the 8 newest. The items are
            // copied to an array first because the set cannot change while it is enumerated.
            if (this.elements.Count <= MaxFifoCount) return;
            foreach (var item in elements.Skip(this.reducedFifoCount).ToArray())
            {
                this.elements.Remove(item);
            }
        }

        public virtual LOG_ITEM_TYPE OnCreateNewLogItem(XElement node)
        {
            // Needs LOG_ITEM_TYPE to have a public constructor taking an XElement. Without one,
            // loading fails in the logbook constructor.
            return (LOG_ITEM_TYPE)Activator.CreateInstance(typeof(LOG_ITEM_TYPE), node);
        }

        /// <summary>
        /// returns a list of all logbook entries as an IListCollection.
        /// </summary>
        public LOG_ITEM_TYPE[] Items
        {
            get
            {
                lock (XmlLocker)
                {
                    // Returns a copy, made under the lock and ordered newest first, so callers can
                    // enumerate it while logging goes on.
                    return this.elements.ToArray();
                }
            }
        }

        private IEnumerable<LOG_ITEM_TYPE> ConvertElementsFromDocument(XDocument doc)
        {
            // Each child of the root becomes one item. The conversion is lazy and runs when the
            // constructor enumerates it.
            return doc.Root.Elements().Select(item => OnCreateNewLogItem(item));
        }
    }

    [Serializable]
    public class XmlFifoLogbook : XmlFifoLogbookBase<XmlFifoLogBookLogItem>
    {
        /// <summary>
        /// Logbook for the base item type, which has the XElement constructor that
        /// OnCreateNewLogItem needs.
        /// </summary>
        public XmlFifoLogbook(string Filename, int MaxFifoCount, bool Enabled = true)
            : base(Filename, MaxFifoCount, Enabled)
        { }
    }
}
