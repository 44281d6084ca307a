using System;
using System.Collections.Generic;
using System.IO;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// An IZipFile reprents the Zip file itself.
    /// </summary>
    public interface IZipFile : IEnumerable<IZipEntry>, IDisposable
    {
        /// <summary>
        /// Returns the number of entries in the ZipFile.
        /// </summary>
        long Count { get; }

        /// <summary>
        /// Indexer to get IZipEntry objects by index.
        /// </summary>
        IZipEntry this[int index] { get; }

        /// <summary>
        /// This method opens a readable stream corresponding to the given ZipArchiveEntry.
        /// </summary>
        Stream GetInputStream(IZipEntry entry);

        /// <summary>
        /// Create an entry within the archive at the given location and 
        /// fills it with the predefined stream.
        /// </summary>
        IZipEntry AddFileStream(string entryName, string directoryPathInArchive, Stream stream);

        /// <summary>
        /// Updates or creates an entry within the archive at the given location with the predefined stream.
        /// </summary>
        IZipEntry UpdateFileStream(string entryName, string directoryPathInArchive, Stream stream);

        /// <summary>
        /// write zip data to a file
        /// </summary>
        /// <param name="ZipFileName">filename to write to</param>
        void Save(string ZipFileName);

        /// <summary>
        /// associates the given Stream in which to save the zip file
        /// </summary>
        /// <param name="s">Stream in which to save the zip archive</param>
        void Save(Stream s);

        /// <summary>
        /// Returns the whole archive as bytes in memory.
        /// </summary>
        byte[] GetBytes();

        /// <summary>
        /// Extracts the entire contents of an archive to the specified 
        /// directory, overwriting the files if they already exist.
        /// </summary>
        /// <param name="path"></param>
        void ExtractAll(string path);

        /// <summary>
        /// Stores content as an entry named fileName under directoryPathInArchive.
        /// </summary>
        IZipEntry AddStringAsFile(string content, string fileName, string directoryPathInArchive);

        void RemoveEntry(IZipEntry entry);

        void RemoveEntry(string entryName);

        /// <summary>
        /// Entry names, usable with the string indexer and RemoveEntry(string).
        /// </summary>
        List<String> EntryFilenames { get; }

        string Comment { get; set; }
        
        /// <summary>
        /// Returns an element in the ZipFile, using a string as the index.
        /// </summary>
        IZipEntry this[String entryName] { get; }

    }

    /// <summary>
    /// ZipEntry represents an entry in the zip archive.
    /// </summary>
    /// <remarks>
    /// <para>
    ///   Instances of this class are passed to
    ///   <see cref="IZipFile.GetInputStream(IZipEntry)"/>
    /// </para>
    /// </remarks>
    public interface IZipEntry
    {
        string FullName { get; }
        double CompressionRatio { get; }
        Int64 Length { get; }
        /// <summary>
        /// Writes the entry below BaseDirectory; Overwrite decides whether an existing file is
        /// replaced.
        /// </summary>
        void Extract(string BaseDirectory, bool Overwrite);
        /// <summary>
        /// Extract the Zip entry as a stream directly.
        /// </summary>
        /// <exception cref="System.Exception">
        ///   Thrown is the entry needs password, or the extraction failed.
        /// </exception>
        void Extract(System.IO.Stream s);

        /// <summary>
        /// Both read the whole entry into memory; the string encoding is up to the implementation.
        /// </summary>
        byte[] ExtractBytes();

        string ExtractAsString();
    }

    /// <summary>
    /// interface to handle zip files
    /// </summary>
    public interface ICompressionProvider
    {
        /// <summary>
        /// extracts a single, specific zipfile into a targetfolder.
        /// </summary>
        void ExtractZip(string zipFileName, string targetDirectory, string fileFilter);
    }

}
