using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// An IZipFile on the built-in System.IO.Compression. The entries are held in memory, and the
    /// archive is written anew on Save and GetBytes, so both show every change.
    /// </summary>
    public class BuiltInZipFile : IZipFile
    {
        private readonly List<BuiltInZipEntry> entries = new List<BuiltInZipEntry>();

        /// <summary>
        /// Reads the archive held in data; an empty array starts a new, empty archive.
        /// </summary>
        public BuiltInZipFile(byte[] data)
        {
            if (data == null || data.Length == 0)
                return;
            using (ZipArchive archive = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    using (Stream s = entry.Open())
                        entries.Add(new BuiltInZipEntry(entry.FullName, ReadAll(s)));
                }
            }
        }

        public long Count { get { return entries.Count; } }

        public IZipEntry this[int index] { get { return entries[index]; } }

        /// <summary>
        /// The entry of that name, or null when there is none.
        /// </summary>
        public IZipEntry this[string entryName] { get { return entries.FirstOrDefault(e => e.FullName == entryName); } }

        public List<string> EntryFilenames { get { return entries.Select(e => e.FullName).ToList(); } }

        public string Comment { get; set; }

        public Stream GetInputStream(IZipEntry entry)
        {
            return new MemoryStream(entry.ExtractBytes(), false);
        }

        public IZipEntry AddFileStream(string entryName, string directoryPathInArchive, Stream stream)
        {
            string name = EntryName(entryName, directoryPathInArchive);
            if (this[name] != null)
                throw new ArgumentException("The archive already holds an entry " + name + ".", "entryName");
            BuiltInZipEntry entry = new BuiltInZipEntry(name, ReadAll(stream));
            entries.Add(entry);
            return entry;
        }

        public IZipEntry UpdateFileStream(string entryName, string directoryPathInArchive, Stream stream)
        {
            RemoveEntry(EntryName(entryName, directoryPathInArchive));
            return AddFileStream(entryName, directoryPathInArchive, stream);
        }

        public IZipEntry AddStringAsFile(string content, string fileName, string directoryPathInArchive)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(content)))
                return AddFileStream(fileName, directoryPathInArchive, ms);
        }

        public void RemoveEntry(IZipEntry entry)
        {
            RemoveEntry(entry.FullName);
        }

        public void RemoveEntry(string entryName)
        {
            entries.RemoveAll(e => e.FullName == entryName);
        }

        public void Save(string ZipFileName)
        {
            File.WriteAllBytes(ZipFileName, GetBytes());
        }

        public void Save(Stream s)
        {
            using (ZipArchive archive = new ZipArchive(s, ZipArchiveMode.Create, true))
            {
                foreach (BuiltInZipEntry entry in entries)
                {
                    using (Stream es = archive.CreateEntry(entry.FullName).Open())
                        entry.Extract(es);
                }
            }
        }

        public byte[] GetBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Save(ms);
                return ms.ToArray();
            }
        }

        public void ExtractAll(string path)
        {
            foreach (BuiltInZipEntry entry in entries)
                entry.Extract(path, true);
        }

        public IEnumerator<IZipEntry> GetEnumerator()
        {
            return entries.Cast<IZipEntry>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            entries.Clear();
        }

        private static string EntryName(string entryName, string directoryPathInArchive)
        {
            if (string.IsNullOrEmpty(directoryPathInArchive))
                return entryName;
            return directoryPathInArchive.Replace('\\', '/').TrimEnd('/') + "/" + entryName;
        }

        private static byte[] ReadAll(Stream s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        private class BuiltInZipEntry : IZipEntry
        {
            private readonly byte[] data;

            public BuiltInZipEntry(string fullName, byte[] data)
            {
                FullName = fullName;
                this.data = data;
            }

            public string FullName { get; private set; }

            public long Length { get { return data.Length; } }

            /// <summary>
            /// Space saved by compression in percent of the length.
            /// </summary>
            public double CompressionRatio
            {
                get
                {
                    if (data.Length == 0)
                        return 0;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress, true))
                            deflate.Write(data, 0, data.Length);
                        return 100.0 * (1.0 - (double)ms.Length / data.Length);
                    }
                }
            }

            public void Extract(string BaseDirectory, bool Overwrite)
            {
                string path = Path.Combine(BaseDirectory, FullName);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream fs = new FileStream(path, Overwrite ? FileMode.Create : FileMode.CreateNew))
                    Extract(fs);
            }

            public void Extract(Stream s)
            {
                s.Write(data, 0, data.Length);
            }

            public byte[] ExtractBytes()
            {
                return (byte[])data.Clone();
            }

            public string ExtractAsString()
            {
                return Encoding.UTF8.GetString(data);
            }
        }
    }
}
