/*
 * Defines two persisted models, energy meters and code transformation rules. Each can be read from
 * and written to JSON through data contracts and to XML through XmlSerializer, and each is loaded,
 * saved and deleted through Database. EnergyMeter keeps localized names in a dictionary keyed by
 * culture name and tracks removals separately until ClearDeletedCultures. GetCulture resolves a
 * name by exact culture, then parent, then English. Overwrite on both types merges an incoming
 * object into the stored one and writes only the parts that changed. Several operations refuse
 * system objects unless the caller passes an override flag.
 */
namespace Obveza.Utility.Obis
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Xml.Serialization;

    using Obveza.Utility.Obis.SqlClient;

    [DataContract]
    public class EnergyMeter : IObjectWithObisCodeReferences, IOverwriteable<EnergyMeter>
    {
        /// <summary>
        /// Cultures taken out by RemoveCulture, keyed by culture name, until ClearDeletedCultures
        /// empties it. Removing a key already listed here makes Add throw, because the dictionary
        /// rejects duplicates.
        /// </summary>
        private Dictionary<string, EnergyMeterCulture> deletedCultures = new Dictionary<string, EnergyMeterCulture>();

        /// <summary>
        /// Localized names keyed by each EnergyMeterCulture's Culture string. Every path that fills
        /// it uses Add, so a duplicate culture throws.
        /// </summary>
        private Dictionary<string, EnergyMeterCulture> cultures = new Dictionary<string, EnergyMeterCulture>();

        /// <summary>
        /// Taken from the creating thread's culture and used by Name. It is neither an XML
        /// attribute nor a data member.
        /// </summary>
        private CultureInfo currentCulture = CultureInfo.CurrentCulture;

        public EnergyMeterCulture[] DeletedCultures
        {
            get
            {
                // Exposes cultures removed since the last ClearDeletedCultures so a save can
                // delete them. It is not serialized.
                return this.deletedCultures.Values.ToArray();
            }
        }

        /// <summary>
        /// Resolved on every read from the stored code string, so it follows later changes to
        /// EnergyCounterT0. The same holds for the other ObisCode-returning properties below.
        /// </summary>
        [XmlIgnore]
        public ObisCode EnergyCounterT0ObisCode
        {
            get
            {
                return ObisCode.FindCode(this.EnergyCounterT0);
            }
        }

        [XmlIgnore]
        public ObisCode EnergyCounterT1ObisCode
        {
            get
            {
                return ObisCode.FindCode(this.EnergyCounterT1);
            }
        }

        [XmlIgnore]
        public ObisCode EnergyCounterT2ObisCode
        {
            get
            {
                return ObisCode.FindCode(this.EnergyCounterT2);
            }
        }

        [XmlIgnore]
        public ObisCode EnergyCounterT3ObisCode
        {
            get
            {
                return ObisCode.FindCode(this.EnergyCounterT3);
            }
        }

        [XmlIgnore]
        public ObisCode EnergyCounterT4ObisCode
        {
            get
            {
                return ObisCode.FindCode(this.EnergyCounterT4);
            }
        }

        [XmlIgnore]
        public ObisCode LoadProfileObisCode
        {
            get
            {
                return ObisCode.FindCode(this.LoadProfile);
            }
        }

        /// <summary>
        /// Falls back the way GetCulture does and yields "?" when neither the culture, its parent
        /// nor English is stored.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get
            {
                return this.GetName(this.CurrentCulture);
            }
        }

        /// <summary>
        /// Serialized form of the culture dictionary. The getter builds a new array on each call,
        /// so changing that array does not change the meter.
        /// </summary>
        [DataMember]
        public EnergyMeterCulture[] Cultures
        {
            get
            {
                return this.cultures.Values.ToArray();
            }

            set
            {
                // The field can be null when this setter runs during data-contract
                // deserialization. Otherwise the old entries are dropped before refilling.
                if (this.cultures == null)
                {
                    this.cultures = new Dictionary<string, EnergyMeterCulture>();
                }
                else
                {
                    this.cultures.Clear();
                }

                // Two entries with the same Culture make Add throw after the earlier entries have
                // already been added.
                foreach (var element in value)
                {
                    this.cultures.Add(element.Culture, element);
                }
            }
        }

        [XmlIgnore]
        public CultureInfo CurrentCulture
        {
            get
            {
                return this.currentCulture;
            }

            set
            {
                this.currentCulture = value;
            }
        }

        /// <summary>
        /// These short attribute names are the wire names in both XML and JSON, so renaming them
        /// changes the stored format.
        /// </summary>
        [XmlAttribute("t0")]
        [DataMember(Name = "t0")]
        public string EnergyCounterT0 { get; set; }

        [XmlAttribute("t1")]
        [DataMember(Name = "t1")]
        public string EnergyCounterT1 { get; set; }

        [XmlAttribute("t2")]
        [DataMember(Name = "t2")]
        public string EnergyCounterT2 { get; set; }

        [XmlAttribute("t3")]
        [DataMember(Name = "t3")]
        public string EnergyCounterT3 { get; set; }

        [XmlAttribute("t4")]
        [DataMember(Name = "t4")]
        public string EnergyCounterT4 { get; set; }

        [XmlAttribute("id")]
        [DataMember(Name = "id")]
        public long Id { get; set; }

        /// <summary>
        /// Save skips the meter row of a system meter unless ignoreSystemObject is passed.
        /// </summary>
        [XmlAttribute("is-so")]
        [DataMember(Name = "is-so")]
        public bool IsSystemObject { get; set; }

        [XmlAttribute("ky")]
        [DataMember(Name = "ky")]
        public string Key { get; set; }

        [XmlAttribute("lp")]
        [DataMember(Name = "lp")]
        public string LoadProfile { get; set; }

        [XmlAttribute("pu")]
        [DataMember(Name = "pu")]
        public string PowerUnit { get; set; }

        [XmlAttribute("wu")]
        [DataMember(Name = "wu")]
        public string WorkUnit { get; set; }

        /// <summary>
        /// Loads every meter from the database on each call and sorts the list by Key. Find and
        /// both FindNearest overloads start from this full list.
        /// </summary>
        public static EnergyMeter[] All()
        {
            return Database.GetEnergyMeters()
                .OrderBy(item => item.Key)
                .ToArray();
        }

        public static EnergyMeter Find(string key)
        {
            // SingleOrDefault returns null when no meter has the key and throws if two meters
            // share it.
            return All().SingleOrDefault(item => item.Key == key);
        }

        public static EnergyMeter[] FindNearest(ObisCode code)
        {
            // Compares the raw LoadProfile string with code.Code by ordinal string equality.
            return All().Where(item => item.LoadProfile == code.Code)
                .ToArray();
        }

        public static EnergyMeter[] FindNearest(byte groupA)
        {
            // A meter whose LoadProfile is empty or matches no known code gets the empty code
            // (group A 0) from FindCode, so it is left out.
            return All().Where(item => item.LoadProfileObisCode.GroupA == groupA)
                .ToArray();
        }

        public static EnergyMeter FromJson(string json)
        {
            var serializer = new DataContractJsonSerializer(typeof(EnergyMeter));
            var data = Encoding.Unicode.GetBytes(json);
            using (var memoryStream = new MemoryStream(data))
            {
                return (EnergyMeter)serializer.ReadObject(memoryStream);
            }
        }

        public static EnergyMeter FromXml(string xml)
        {
            EnergyMeter result;
            // XmlSerializer builds the object through its constructor and public setters, so field
            // initializers run and the Cultures setter refills the dictionary.
            var serializer = new XmlSerializer(typeof(EnergyMeter));
            using (var s = new StringReader(xml))
            {
                result = (EnergyMeter)serializer.Deserialize(s);
            }

            return result;
        }

        public static string ToJson(EnergyMeter item)
        {
            var serializer = new DataContractJsonSerializer(typeof(EnergyMeter));
            using (var memoryStream = new MemoryStream())
            {
                serializer.WriteObject(memoryStream, item);
                // After writing, the stream position sits at the end, so it is rewound before its
                // whole length is copied into the buffer. The serializer writes UTF-8 by default,
                // which matches the decoding here.
                memoryStream.Seek(0, SeekOrigin.Begin);
                var data = new byte[memoryStream.Length];
                memoryStream.Read(data, 0, (int)memoryStream.Length);
                return Encoding.UTF8.GetString(data, 0, data.Length);
            }
        }

        public static string ToXml(EnergyMeter item)
        {
            var result = new StringBuilder();
            // The invariant culture keeps value formatting independent of the current thread.
            // Because a StringWriter reports UTF-16, the XML declaration names that encoding.
            using (var s = new StringWriter(result, CultureInfo.InvariantCulture))
            {
                var serializer = new XmlSerializer(typeof(EnergyMeter));
                serializer.Serialize(s, item);
            }

            return result.ToString();
        }

        public bool Delete(bool ignoreSystemObject = false)
        {
            // The flag is only passed through; this method does not check IsSystemObject itself.
            return Database.DeleteEnergyMeter(this.Id, ignoreSystemObject);
        }

        public string GetName(CultureInfo ci)
        {
            var nameCulture = this.GetCulture(ci);
            if (nameCulture == null)
            {
                return "?";
            }

            return nameCulture.Name;
        }

        /// <summary>
        /// Merges source into this stored meter in two phases, cultures first and then key and
        /// units. Each phase writes to the database only if it changed something, with the
        /// system-object flag set to true. LoadProfile, the counter codes and Id are not taken from
        /// source.
        /// </summary>
        public bool Overwrite(EnergyMeter source)
        {
            var overwrittenCultures = false;

            // Removes the cultures that source lacks. this.Cultures returns an array snapshot, so
            // removing from the dictionary while this lazy Except query runs does not disturb it.
            // A system culture here makes RemoveCulture throw, because its flag defaults to false.
            foreach (var removedCulture in this.Cultures.Select(item => item.Culture)
                                                  .Except(source.Cultures.Select(item => item.Culture)))
            {
                overwrittenCultures = true;
                this.RemoveCulture(removedCulture);
            }

            foreach (var sourceCulture in source.cultures)
            {
                if (this.cultures.ContainsKey(sourceCulture.Key) == false)
                {
                    // The source's culture object itself is adopted rather than copied. Its Id is
                    // reset to 0 and it is pointed at this meter, which also changes it inside
                    // source.
                    sourceCulture.Value.Id = 0;
                    sourceCulture.Value.EnergyMeterId = this.Id;
                    this.cultures.Add(sourceCulture.Key, sourceCulture.Value);
                    overwrittenCultures = true;
                }
                else
                {
                    // For a culture that both sides hold, the existing object's own Overwrite
                    // reports whether anything changed.
                    if (this.cultures[sourceCulture.Key].Overwrite(sourceCulture.Value))
                    {
                        overwrittenCultures = true;
                    }
                }
            }

            if (overwrittenCultures)
            {
                // Runs after both loops, so the removals collected in deletedCultures and the
                // additions are already in place when the cultures are saved.
                Database.SaveEnergyMeterCultures(this, true);
            }

            // Example: a source that differs only in WorkUnit, with no culture changes, skips the
            // culture save. Key, WorkUnit and PowerUnit are copied, the meter row is saved, and
            // the method returns true.
            var overwrittenMeterInfo =
                this.Key != source.Key || this.WorkUnit != source.WorkUnit || this.PowerUnit != source.PowerUnit;
            if (overwrittenMeterInfo)
            {
                this.Key = source.Key;
                this.WorkUnit = source.WorkUnit;
                this.PowerUnit = source.PowerUnit;
                Database.SaveEnergyMeter(this, true);
            }

            return overwrittenCultures || overwrittenMeterInfo;
        }

        public bool RemoveCulture(CultureInfo ci)
        {
            return this.RemoveCulture(ci.Name, false);
        }

        /// <summary>
        /// The key is checked before the system-object guard, so an unknown culture throws even
        /// when ignoreSystemObject is true. Nothing is written to the database; the removal stays
        /// in memory until a save.
        /// </summary>
        public bool RemoveCulture(string culture, bool ignoreSystemObject = false)
        {
            if (this.cultures.ContainsKey(culture) == false)
            {
                throw new InvalidOperationException(
                    string.Format("There's no culture info for culture '{0}'", culture));
            }

            // GetCulture goes through a new CultureInfo, which throws for a name .NET does not
            // know. For a key that is already a culture's Name, the exact-match step returns that
            // entry.
            var existingCulture = this.GetCulture(culture);
            if (ignoreSystemObject == false && existingCulture.IsSystemObject)
            {
                throw new InvalidOperationException(
                    string.Format("The culture '{0}' is a system object and may not be deleted", culture));
            }

            this.deletedCultures.Add(culture, existingCulture);
            this.cultures.Remove(culture);
            return true;
        }

        /// <summary>
        /// The meter row is saved only for a non-system meter or when the guard is bypassed, but
        /// the cultures are saved in every case with the same flag. The |= evaluates both sides, so
        /// the result is true if either call reports true.
        /// </summary>
        public bool Save(bool ignoreSystemObject = false)
        {
            var save = false;
            if (ignoreSystemObject || IsSystemObject == false)
            {
                save = Database.SaveEnergyMeter(this, ignoreSystemObject);
            }

            save |= Database.SaveEnergyMeterCultures(this, ignoreSystemObject);
            return save;
        }

        /// <summary>
        /// Data-contract deserialization runs no field initializers, so the removal list is made
        /// here.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.deletedCultures = new Dictionary<string, EnergyMeterCulture>();
        }

        internal void ClearDeletedCultures()
        {
            // Guards against a null list; OnDeserializing makes it for data-contract
            // deserialization.
            if (this.deletedCultures == null)
            {
                return;
            }

            this.deletedCultures.Clear();
        }

        /// <summary>
        /// Replaces the dictionary contents without touching deletedCultures. Unlike the Cultures
        /// setter it assumes the dictionary exists, and a duplicate Culture makes Add throw after
        /// earlier entries were kept.
        /// </summary>
        internal void SetCultures(IEnumerable<EnergyMeterCulture> energyMeterCulturesCultures)
        {
            this.cultures.Clear();

            foreach (var element in energyMeterCulturesCultures)
            {
                this.cultures.Add(element.Culture, element);
            }
        }

        private EnergyMeterCulture GetCulture(string culture)
        {
            return this.GetCulture(new CultureInfo(culture));
        }

        /// <summary>
        /// Lookup order is exact name, then parent name, then "en". Example: for de-AT with only
        /// "de" and "en" stored, the first check misses and the parent step returns "de". For ja-JP
        /// with only "en" stored, the English entry is returned, and with no "en" either, the
        /// result is null.
        /// </summary>
        private EnergyMeterCulture GetCulture(CultureInfo ci)
        {
            if (this.cultures.ContainsKey(ci.Name))
            {
                return this.cultures[ci.Name];
            }

            // A neutral culture's parent is the invariant culture, whose Name is empty, so this
            // step only hits for a culture stored under an empty key.
            if (ci.Parent != null && this.cultures.ContainsKey(ci.Parent.Name))
            {
                return this.cultures[ci.Parent.Name];
            }

            if (this.cultures.ContainsKey("en"))
            {
                return this.cultures["en"];
            }

            return null;
        }
    }

    /// <summary>
    /// Persisted rule holding five source code strings, one target code and a type. Like
    /// EnergyMeter, it uses short wire names for both XML and JSON.
    /// </summary>
    [DataContract]
    public class Transformation : IObjectWithObisCodeReferences, IOverwriteable<Transformation>
    {
        [XmlAttribute("id")]
        [DataMember(Name = "id")]
        public long Id { get; set; }

        [XmlAttribute("is-so")]
        [DataMember(Name = "is-so")]
        public bool IsSystemObject { get; set; }

        /// <summary>
        /// source ObisCode which is associated with the type
        /// </summary>
        [XmlAttribute("s1")]
        [DataMember(Name = "s1")]
        public string SourceCode1 { get; set; }

        /// <summary>
        /// source ObisCode which is associated with the type
        /// </summary>
        [XmlAttribute("s2")]
        [DataMember(Name = "s2")]
        public string SourceCode2 { get; set; }

        /// <summary>
        /// source ObisCode which is associated with the type
        /// </summary>
        [XmlAttribute("s3")]
        [DataMember(Name = "s3")]
        public string SourceCode3 { get; set; }

        /// <summary>
        /// source ObisCode which is associated with the type
        /// </summary>
        [XmlAttribute("si4")]
        [DataMember(Name = "si4")]
        public string SourceCode4 { get; set; }

        /// <summary>
        /// source ObisCode which is associated with the type
        /// </summary>
        [XmlAttribute("sid5")]
        [DataMember(Name = "sid5")]
        public string SourceCode5 { get; set; }

        /// <summary>
        /// target ObisCode to which the source ObisCode is transformed to
        /// </summary>
        [XmlAttribute("t")]
        [DataMember(Name = "t")]
        public string TargetCode { get; set; }

        [XmlAttribute("type")]
        [DataMember(Name = "type")]
        public TransformationType Type { get; set; }

        /// <summary>
        /// Returns the database result as is, with no sorting here, unlike EnergyMeter.All.
        /// </summary>
        public static Transformation[] All()
        {
            return Database.GetTransformations();
        }

        public static Transformation[] Find(string code)
        {
            return Database.GetTransformations(code);
        }

        public static Transformation Find(string sourceCode, TransformationType type)
        {
            // Narrows the database result to rules whose Type matches and whose first source code
            // equals sourceCode exactly, returning the first match or null. A rule that matches
            // only on SourceCode2 to SourceCode5 is never chosen.
            return Find(sourceCode).FirstOrDefault(x => x.Type == type && x.SourceCode1 == sourceCode);
        }

        public static Transformation FromJson(string json)
        {
            var serializer = new DataContractJsonSerializer(typeof(Transformation));
            var data = Encoding.Unicode.GetBytes(json);
            using (var memoryStream = new MemoryStream(data))
            {
                return (Transformation)serializer.ReadObject(memoryStream);
            }
        }

        public static Transformation FromXml(string xml)
        {
            Transformation result;
            var serializer = new XmlSerializer(typeof(Transformation));
            using (var s = new StringReader(xml))
            {
                result = (Transformation)serializer.Deserialize(s);
            }

            return result;
        }

        public static string ToJson(Transformation item)
        {
            var serializer = new DataContractJsonSerializer(typeof(Transformation));
            using (var memoryStream = new MemoryStream())
            {
                serializer.WriteObject(memoryStream, item);
                memoryStream.Seek(0, SeekOrigin.Begin);
                var data = new byte[memoryStream.Length];
                memoryStream.Read(data, 0, (int)memoryStream.Length);
                return Encoding.UTF8.GetString(data, 0, data.Length);
            }
        }

        public static string ToXml(Transformation item)
        {
            var result = new StringBuilder();
            using (var s = new StringWriter(result, CultureInfo.InvariantCulture))
            {
                var serializer = new XmlSerializer(typeof(Transformation));
                serializer.Serialize(s, item);
            }

            return result.ToString();
        }

        public bool Delete()
        {
            // A system rule throws before any database call; otherwise false is passed on as the
            // flag.
            if (this.IsSystemObject)
            {
                throw new Exception(Properties.Resources.The_transformation_is_a_system_object_and_cannot_be_deleted_);
            }

            return Database.DeleteTransformation(this.Id, false);
        }

        /// <summary>
        /// Only Type is taken from source, and the codes are left alone. A change goes straight to
        /// the database with the force flag, so the IsSystemObject check in Save does not apply and
        /// system rules can be updated this way.
        /// </summary>
        public bool Overwrite(Transformation source)
        {
            if (this.Type != source.Type)
            {
                this.Type = source.Type;
                Database.SaveTransformation(this, true);
                return true;
            }

            return false;
        }

        public bool Save()
        {
            return this.Save(false);
        }

        /// <summary>
        /// Blocks system rules unless forced.
        /// </summary>
        public bool Save(bool forceUpdate)
        {
            if (this.IsSystemObject && forceUpdate == false)
            {
                throw new Exception(Properties.Resources.The_transformation_is_a_system_object_and_cannot_be_changed_);
            }

            return Database.SaveTransformation(this, forceUpdate);
        }
    }
}
