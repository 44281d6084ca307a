using System.Collections;
using System.IO;
using System.Resources;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Compiles .resx files into the .resources files that a file based ResourceManager reads.
    /// </summary>
    public static class ResourceFileCompiler
    {
        /// <summary>
        /// Writes name.resources beside every name.resx in path.
        /// </summary>
        public static void CompilePath(string path)
        {
            foreach (string resxFile in Directory.GetFiles(path, "*.resx"))
            {
                using (ResXResourceReader reader = new ResXResourceReader(resxFile))
                using (ResourceWriter writer = new ResourceWriter(Path.ChangeExtension(resxFile, ".resources")))
                {
                    foreach (DictionaryEntry entry in reader)
                        writer.AddResource((string)entry.Key, entry.Value);
                }
            }
        }
    }
}
