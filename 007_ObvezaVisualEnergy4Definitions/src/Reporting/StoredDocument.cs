/*
 * Holds a stored file's metadata, raw bytes, read and edit rules, and optional references to
 * projects, locations, plants, metering points and other objects, each defaulting to Guid.Empty
 * rather than null. Static helpers work together on text. GetPreferredEncoding detects a
 * byte-order mark and returns a name from Encodings, and GetString decodes with such a name and
 * strips the mark. GetBytes encodes text, choosing UTF-8 or UTF-16 from an XML declaration, and
 * can prefix the encoding's preamble.
 */
using Obveza.VisualEnergy4.Definitions.Base;
using System;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    public class StoredDocument : NamedObjectBase
    {
        /// <summary>
        /// These assignments reach subclass overrides of Guid, Name, Description and ContentType
        /// before the subclass constructor runs. Data is assigned after Guid, Name and Description,
        /// so those setters still see null Data.
        /// </summary>
        public StoredDocument()
        {
            this.Guid = System.Guid.NewGuid();
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.ContentType = string.Empty;
            this.ChangedBy = string.Empty;
            this.Owner = string.Empty;
            this.ReadRule = string.Empty;
            this.Data = new byte[0];
            this.FileName = string.Empty;
            this.TargetObjectType = ObjectType.Unknown;
            this.ProjectGuid = System.Guid.Empty;
            this.LocationGuid = Guid.Empty;
            this.DistributionPlanGuid = Guid.Empty;
            this.DistributingPlantGuid = Guid.Empty;
            this.MeteringPointGuid = Guid.Empty;
            this.PaintObjectReferenceGuid = Guid.Empty;
            this.SymbolReferenceGuid = Guid.Empty;
            this.EditRule = string.Empty;
        }

        /// <summary>
        /// The Guid in its default 36-character hyphenated form.
        /// </summary>
        public string ID
        {
            get
            {
                return this.Guid.ToString();
            }
        }
        /// <summary>
        /// Fixed for every stored document; the kind of object the document belongs to is kept in
        /// TargetObjectType instead.
        /// </summary>
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.StoredDocument;
            }
        }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
        public virtual string ContentType { get; set; }
        public DateTime Created { get; set; }
        public byte[] Data { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// Notnull, for compatible usage across variable target objects. (Flexible Foreign Key)
        /// </summary>
        public Guid DistributingPlantGuid { get; set; }
        /// <summary>
        /// Notnull, for compatible usage across variable target objects. (Flexible Foreign Key)
        /// </summary>
        public Guid DistributionPlanGuid { get; set; }
        /// <summary>
        /// Owner has always writable access, Write Access Rule
        /// </summary>
        public string EditRule { get; set; }
        /// <summary>
        /// Filename for the stored data
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// not used yet.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Notnull, for compatible usage across variable target objects .(Flexible Foreign Key)
        /// </summary>
        public Guid LocationGuid { get; set; }
        /// <summary>
        /// Notnull, for compatible usage across variable target objects. (Flexible Foreign Key)
        /// </summary>
        public Guid MeteringPointGuid { get; set; }

        public string Owner { get; set; }
        public Guid PaintObjectReferenceGuid { get; set; }
        public virtual Guid ProjectGuid { get; set; }

        /// <summary>
        /// Read Access Rule
        /// </summary>
        public string ReadRule { get; set; }

        public Guid SymbolReferenceGuid { get; set; }

        /// <summary>
        /// Target Object Type
        /// </summary>
        public ObjectType TargetObjectType { get; set; }

        public WorkSpaces WorkSpace { get; set; }
        public Guid ParentFolderID { get; set; }
        public byte[] PreviewImage { get; set; }
        public DateTime? PreviewImageProcessed { get; set; }

        /// <summary>
        /// GetString and GetBytes compare these names against lowercased input, so callers may pass
        /// any case, such as "UTF-8".
        /// </summary>
        public static class Encodings
        {
            public const string Ansi = "ansi";
            public const string UTF7 = "utf-7";
            public const string UTF8 = "utf-8";
            public const string UTF8_WithBom = "utf-8;bom";
            public const string UTF16_LittleEndian = "utf-16;le";
            public const string UTF16_BigEndian = "utf-16;be";
            public const string Windows1252 = "windows-1252";

            public const string Default = "default";


        }
        /// <summary>
        /// Checks for the UTF-8 mark EF BB BF first, then FF FE for little-endian and FE FF for
        /// big-endian UTF-16; for example FF FE 41 00 gives "utf-16;le". The returned name suits
        /// GetString, which then strips the mark.
        /// </summary>
        public static string GetPreferredEncoding(byte[] data)
        {
            // Inputs under two bytes cannot hold a BOM; they and any input without a BOM are
            // read as UTF-8.
            if (data.Length < 2) {
                return Encodings.UTF8;
            }

            if (data.Length >= 3 && data[0]==0xEF && data[1]==0xBB && data[2] == 0xBF) {
                return "utf-8;bom";
            }

            if (data[0]==0xFF && data[1]==0xFE) {
                return "utf-16;le";
            }
            if (data[0]==0xFE && data[1]==0xFF) {
                return "utf-16;be";
            }
            return Encodings.UTF8;
        }


        /// <summary>
        /// Unknown names and "default" decode with Encoding.Default. The BOM names drop the first 3
        /// or 2 bytes before decoding, so they expect data that starts with the mark; plain "utf-8"
        /// decodes every byte, including any mark present.
        /// </summary>
        public static string GetString(byte[] data, string encoding)
        {

            switch (encoding.ToLower())
            {
                case Encodings.UTF8:
                    return Encoding.UTF8.GetString(data);

                default:
                case Encodings.Default:
                    return Encoding.Default.GetString(data);
                case Encodings.UTF8_WithBom:
                    byte[] utf8 = new byte[data.Length - 3];
                    Array.Copy(data, 3, utf8, 0, data.Length - 3);
                    return Encoding.UTF8.GetString(utf8);
                case Encodings.UTF16_LittleEndian:
                    byte[] utf16 = new byte[data.Length - 2];
                    Array.Copy(data, 2, utf16, 0, data.Length - 2);
                    return Encoding.Unicode.GetString(utf16);
                case Encodings.UTF16_BigEndian:
                    byte[] utf16be = new byte[data.Length - 2];
                    Array.Copy(data, 2, utf16be, 0, data.Length - 2);
                    return Encoding.BigEndianUnicode.GetString(utf16be);
                case Encodings.Ansi:
                    return Encoding.Default.GetString(data);
                case Encodings.UTF7:
                    return Encoding.UTF7.GetString(data);
                case Encodings.Windows1252:
                    return Encoding.GetEncoding(1252).GetString(data);
                    


            }

        }
        /// <summary>
        /// Defaults to UTF-16 in the machine's byte order and switches to UTF-8 only when the text
        /// contains an XML declaration naming utf-8 in any case, such as &lt;?xml version="1.0"
        /// encoding="UTF-8"?&gt;. The pattern needs version 1.0 and double quotes, and a
        /// declaration naming any other encoding still yields UTF-16.
        /// </summary>
        public static byte[] GetBytes(string text, bool withBom)
        {
            string encodingWhenXmlHeader = BitConverter.IsLittleEndian ? Encodings.UTF16_LittleEndian : Encodings.UTF16_BigEndian;

            string regexpattern = @"<\?xml\s+version=\""1\.0\""\s+encoding=\""([\w-]+)\""\s?\?>";
            var m = System.Text.RegularExpressions.Regex.Match(text, regexpattern);
            if (m.Success)
            {
                if (m.Groups[1].Value.ToLower() == Encodings.UTF8)
                {
                    encodingWhenXmlHeader = Encodings.UTF8;
                }
            }

            return StoredDocument.GetBytes(text, encodingWhenXmlHeader, withBom);
        }

        /// <summary>
        /// Unrecognised names keep UTF-16 in the machine's byte order. Whether a preamble is
        /// written depends only on withBom, not on the name: "utf-8;bom" with withBom false gives
        /// no mark.
        /// </summary>
        public static byte[] GetBytes(string text, string encoding, bool withBom)
        {
            Encoding enc = BitConverter.IsLittleEndian ?
               Encoding.Unicode : Encoding.BigEndianUnicode;

            switch (encoding.ToLower())
            {
                case Encodings.UTF8:
                case Encodings.UTF8_WithBom:
                    enc = Encoding.UTF8;
                    break;
                case Encodings.Default:
                    enc = Encoding.Default;
                    break;
                case Encodings.UTF16_LittleEndian:
                    enc = Encoding.Unicode;
                    break;
                case Encodings.UTF16_BigEndian:
                    enc = Encoding.BigEndianUnicode;
                    break;
                case Encodings.Ansi:
                    enc = Encoding.Default;
                    break;
                case Encodings.UTF7:
                    enc = Encoding.UTF7;
                    break;
                case Encodings.Windows1252:
                    enc = Encoding.GetEncoding(1252);
                    break;

            }


            var storedData = enc.GetBytes(text);
            if (!withBom)
            {
                return storedData;
            }
            else
            {
                // The preamble comes from the chosen encoding, such as EF BB BF for UTF-8, so "A"
                // encoded as utf-8 with withBom becomes EF BB BF 41.
                byte[] pre = enc.GetPreamble();
                byte[] n = new byte[storedData.Length + pre.Length];
                pre.CopyTo(n, 0);
                storedData.CopyTo(n, pre.Length);
                return n;
            }
        }
    }
}
