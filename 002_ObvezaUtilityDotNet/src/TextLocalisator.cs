/*
 * Replaces markers such as <%Key%> in text, or in a file's contents, with strings looked up by key
 * in resources for a chosen culture. An instance holds the markers, the text put around each
 * inserted value, the culture, and three kinds of sources: resource file paths, designer resource
 * classes and ResourceManager objects. LocalizeText runs these sources in that order, and each
 * pass hands its output to the next. Every pass ends in one scanning routine that looks up each
 * key, expands markers inside the value it finds and substitutes all occurrences. The static
 * helpers build a one-off instance with a single kind of source.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Diagnostics;

namespace Obveza.Utility.DotNet
{


    /// <summary>
    /// Settings persist across calls. The overloads that take a culture store it in Culture, so
    /// later calls made without one keep using it.
    /// </summary>
    public class TextLocalisator
    {
        /// <summary>
        /// Defaults are the current culture, &lt;% and %&gt; as markers, nothing added around
        /// inserted values, and empty source arrays. Until sources are set, text comes back with
        /// its markers still in place.
        /// </summary>
        public TextLocalisator()
        {
            Culture = CultureInfo.CurrentCulture;
            EscapeStart = "<%";
            EscapeEnd = "%>";
            EscapeReplaceStart = "";
            EscapeReplaceEnd = "";

            ResourceTypes = new Type[] { };
            ResourceFiles = new string[] { };
            ResourceManagers = new ResourceManager[] { };

        }

        public TextLocalisator(CultureInfo Culture) : this()
        {
            this.Culture = Culture;
        }


        public TextLocalisator(string CultureName) : this()
        {
            // GetCultureInfo throws for a name it does not know, so a bad name fails here and not
            // at lookup time.
            Culture = CultureInfo.GetCultureInfo(CultureName);
        }



        public CultureInfo Culture { get; set; }
        public string EscapeStart { get; set; }
        public string EscapeEnd { get; set; }
        /// <summary>
        /// Text placed before and after each inserted value. For example, with start "[" and end
        /// "]" the value Bob appears as [Bob].
        /// </summary>
        public string EscapeReplaceStart { get; set; }
        public string EscapeReplaceEnd { get; set; }


        /// <summary>
        /// Lookup sources. LocalizeText searches the files first, then the types, then the
        /// managers; a null array is skipped.
        /// </summary>
        public Type[] ResourceTypes { get; set; }
        public string[] ResourceFiles { get; set; }
        public ResourceManager[] ResourceManagers { get; set; }

        /// <summary>
        /// Raised for each key found through the ResourceManagers sources. The looked-up text is
        /// passed by ref, so a handler can change it before nested markers in it are expanded and
        /// it is inserted.
        /// </summary>
        public delegate void ReplaceTextDelegate(string key, CultureInfo culture, ref string replacement);
        public event ReplaceTextDelegate ReplaceTextCallback;

        /// <summary>
        /// Passes the path on to ResourceFileCompiler.CompilePath. The resource files used by
        /// getLocalizedText are opened through a file-based ResourceManager, which reads compiled
        /// .resources files and not .resx sources.
        /// </summary>
        public static void CompileAllResourceFiles(string path)
        {
            ResourceFileCompiler.CompilePath(path);
        }


        /// <summary>
        /// Stores the culture in Culture before localizing, so it stays in effect for later calls.
        /// </summary>
        public string LocalizeFile(string Filename, bool AutoResource, CultureInfo Culture)
        {
            this.Culture = Culture;
            return LocalizeFile(Filename, AutoResource) ;
        }


        /// <summary>
        /// Loads text from into a string and localizes <% replacements using 
        /// The filename .resx in the same folder as the input file.
        /// </summary>
        /// <param name="Filename"></param>
        /// <returns></returns>
        public string LocalizeFile(string Filename, bool UseResourceManagement)
        {


            // When requested, a resource file named after the input file is put first in
            // ResourceFiles. For example, for pages/home.html the path pages/home.resx is added
            // when pages holds home.resx or home.de.resx.
            if (UseResourceManagement)
            {
                string filename = Path.GetFileNameWithoutExtension(Filename);
                string dirname = Path.GetDirectoryName(Filename);

                List<string> lst = new List<string>(this.ResourceFiles);
                // The * in the pattern also matches culture-specific names. When Filename has no
                // directory part, the current directory is searched.
                if (Directory.GetFiles(string.IsNullOrEmpty(dirname) ? "." : dirname, filename + "*.resx").Length > 0)
                {
                    lst.Insert(0, Path.Combine(dirname, filename + ".resx"));
                }
                // The extended list is stored back into ResourceFiles. Each call with
                // UseResourceManagement therefore adds the entry again, in front of the earlier
                // ones.
                this.ResourceFiles = lst.ToArray();
            }

            return this.LocalizeFile(Filename);
        }

        public string LocalizeFile(string Filename, CultureInfo Culture)
        {
            this.Culture = Culture;
            return LocalizeFile(Filename);
        }

        public string LocalizeFile(string Filename)
        {
            // File.OpenText reads the file as UTF-8 text, and the whole content is localized in
            // one go.
            using (var sr = File.OpenText(Filename))
            {

                var content = sr.ReadToEnd();

                return this.LocalizeText(content);

            }
        }

        public string LocalizeText(string srcText, CultureInfo Culture)
        {
            this.Culture = Culture;
            return this.LocalizeText(srcText);
        }

        public string LocalizeText(string srcText)
        {
            string localized = srcText;

            // Text without any opening marker is returned as it is, and no lookup is made.
            if (!localized.Contains(this.EscapeStart))
                return localized;

            // Each source rewrites the output of the one before it. A marker resolved by an
            // earlier source is already gone, so the first source that holds a key wins, and a key
            // missing from one source stays as a marker for the next.
            if (ResourceFiles != null)
            {
                foreach (string localizationResourceFile in ResourceFiles)
                {
                    localized = TextLocalisator.getLocalizedText(localized,
                        this.Culture, localizationResourceFile, this.EscapeStart, this.EscapeEnd, this.EscapeReplaceStart, this.EscapeReplaceEnd);
                }
            }

            //Resources are executed at last to allow all kinds of classes, overloading the belowed ones
            if (ResourceTypes != null)
            {
                foreach (Type localizationResourceType in ResourceTypes)
                {
                    localized = TextLocalisator.getLocalizedText(localized,
                        this.Culture, localizationResourceType, this.EscapeStart, this.EscapeEnd, this.EscapeReplaceStart, this.EscapeReplaceEnd);
                }
            }


            // Only this pass hands ReplaceTextCallback on to the scan.
            if (ResourceManagers != null)
            {
                foreach (ResourceManager rm in ResourceManagers)
                {
                    localized = TextLocalisator.replaceEscapedStringResources(localized,
                        this.EscapeStart, this.EscapeEnd, rm, this.Culture, this.EscapeReplaceStart, this.EscapeReplaceEnd, ReplaceTextCallback);
                }
            }

            return localized;

        }


        /// <summary>
        /// Substitutes one named placeholder directly, with no resource lookup. With default
        /// settings, ReplaceText("Hi &lt;%Name%&gt;", "Name", "Bob") gives "Hi Bob", and every
        /// occurrence is replaced.
        /// </summary>
        public string ReplaceText(string srcText, string PlaceholderName, string ReplaceText)
        {
            return srcText.Replace(this.EscapeStart + PlaceholderName + this.EscapeEnd, this.EscapeReplaceStart + ReplaceText + this.EscapeReplaceEnd);
        }


        /// <summary>
        /// Static helpers each build a throwaway instance with one kind of source and the given
        /// markers, so they leave no state behind.
        /// </summary>
        public static string LocalizeTextFromFile(string Filename, CultureInfo Culture, string[] ResourceFiles, string escstart, string escend, string rplstart, string rplend)
        {
            return new TextLocalisator()
            {
                Culture = Culture,
                ResourceFiles = ResourceFiles,
                EscapeStart = escstart
                ,
                EscapeEnd = escend
                ,
                EscapeReplaceStart = rplstart
                ,
                EscapeReplaceEnd = rplend
            }.LocalizeFile(Filename);
        }

        public static string LocalizeTextFromFile(string Filename, CultureInfo Culture, Type[] ResourceTypes, string escstart, string escend, string rplstart, string rplend)
        {
            return new TextLocalisator()
            {
                Culture = Culture,
                ResourceTypes = ResourceTypes,
                EscapeStart = escstart
                ,
                EscapeEnd = escend
                ,
                EscapeReplaceStart = rplstart
                ,
                EscapeReplaceEnd = rplend
            }.LocalizeFile(Filename);
        }



        public static string LocalizeText(string SrcText, CultureInfo Culture, string[] ResourceFiles, string escstart, string escend, string rplstart, string rplend)
        {
            return new TextLocalisator()
            {
                Culture = Culture
                ,
                ResourceFiles = ResourceFiles
                ,
                EscapeStart = escstart
                ,
                EscapeEnd = escend
                ,
                EscapeReplaceStart = rplstart
                ,
                EscapeReplaceEnd = rplend
            }.LocalizeText(SrcText);

        }

        public static string LocalizeText(string SrcText, CultureInfo Culture, Type[] ResourceTypes, string escstart, string escend, string rplstart, string rplend)
        {
            return new TextLocalisator()
            {
                Culture = Culture
                ,
                ResourceTypes = ResourceTypes
                ,
                EscapeStart = escstart
                ,
                EscapeEnd = escend
                ,
                EscapeReplaceStart = rplstart
                ,
                EscapeReplaceEnd = rplend
            }.LocalizeText(SrcText);
        }



        /// <summary>
        /// Replace strings within the text with values that are placed as content within Resource file with the same name.
        /// Strings to be replaced are located between "escstart" and "escend"
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="escstart"></param>
        /// <param name="escend"></param>
        /// <param name="ResourceFile"></param>
        /// <returns></returns>
        private static string getLocalizedText(string srcText, CultureInfo Culture, string ResourceFile, string escstart, string escend, string rplstart, string rplend)
        {
            // Returns early when no opening marker remains. This avoids building a file-based
            // ResourceManager for text that earlier sources have already resolved.
            if (!srcText.Contains(escstart))
                return srcText;

            // A null culture falls back to the calling thread's current culture.
            if (Culture == null)
                Culture = Thread.CurrentThread.CurrentCulture;

            string filename = Path.GetFileNameWithoutExtension(ResourceFile);

            string dirname = Path.GetDirectoryName(ResourceFile);

            // The resource path is split into base name and folder. For res/page.resx the manager
            // reads res/page.resources and culture variants such as res/page.de.resources.
            ResourceManager fileResman = ResourceManager.CreateFileBasedResourceManager(filename, dirname, null);

            if (fileResman != null)
            {
                return TextLocalisator.replaceEscapedStringResources(srcText,
                    escstart, escend, fileResman, Culture, rplstart, rplend, null);
            }
            return srcText;
        }

        /// <summary>
        /// Replace strings within the text with values that are placed as content within the destinied resource manager file.
        /// Strings to be replaced are located between "escstart" and "escend"
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="escstart"></param>
        /// <param name="escend"></param>
        /// <param name="ResourceType"></param>
        /// <returns></returns>
        private static string getLocalizedText(string srcText, CultureInfo Culture, Type ResourceType, string escstart, string escend, string rplstart, string rplend, ReplaceTextDelegate ReplaceTextCallback = null)
        {
            if (!srcText.Contains(escstart))
                return srcText;

            if (Culture == null)
                Culture = Thread.CurrentThread.CurrentCulture;

            // A null type leaves the text unchanged.
            if (ResourceType != null)
                return TextLocalisator.replaceEscapedStringResources(srcText, escstart, escend, ResourceType, Culture, rplstart, rplend, ReplaceTextCallback);

            return srcText;
        }


        /// <summary>
        /// Replace strings within the text with values that are placed as content within the destinied resource manager.
        /// Strings to be replaced are located between "escstart" and "escend"
        /// </summary>
        /// <param name="source"></param>
        /// <param name="culture"></param>
        /// <param name="escapeStart"></param>
        /// <param name="escapeEnd"></param>
        /// <param name="ResourceType"></param>
        /// <returns></returns>
        private static string replaceEscapedStringResources(string source, string escapeStart, string escapeEnd, Type ResourceType, CultureInfo culture, string rplstart, string rplend, ReplaceTextDelegate ReplaceTextCallback = null)
        {
            // Get the ResourceManager and cultureInfo type properties of the designer class
            ResourceManager resman = (ResourceManager)ResourceType.InvokeMember("ResourceManager", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });

            // The ResourceManager above is read through the static non-public property that
            // designer classes generate, so a type without one makes InvokeMember throw. The
            // class's own Culture property is read only when no culture was given, and the caller
            // in this class always passes one.
            if (culture == null)
                culture = (CultureInfo)ResourceType.InvokeMember("Culture", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });

            //Simply return the replaced string
            return replaceEscapedStringResources(source, escapeStart, escapeEnd, resman, culture, rplstart, rplend);
        }


        /// <summary>
        /// Replace strings within the text with values that are placed as content within the destinied resource manager file.
        /// Strings to be replaced are located between "escstart" and "escend"
        /// </summary>
        /// <param name="source"></param>
        /// <param name="escapeStart"></param>
        /// <param name="escapeEnd"></param>
        /// <param name="resman"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        /// <param name="expanding">Keys whose values are being expanded around this text; they are left as they are.</param>
        private static string replaceEscapedStringResources(string source, string escapeStart, string escapeEnd, ResourceManager resman, CultureInfo culture, string rplstart, string rplend, ReplaceTextDelegate ReplaceTextCallback = null, List<string> expanding = null)
        {
            // Scans left to right from pos. Worked example with the defaults: in "Hi <%Name%>!"
            // start is 3, end is 9, length is 9-3-2 = 4 and the key is Name. If the lookup gives
            // Bob, the text becomes "Hi Bob!" and pos moves to 3+3 = 6, where no further opening
            // marker is found.
            String tmp = source;
            Int32 pos = 0;

            while (pos < tmp.Length)
            {
                try
                {
                    Int32 start = tmp.IndexOf(escapeStart, pos);
                    if (start < 0)
                        break;
                    // The closing marker is searched from one past the opening one. If none is
                    // found, IndexOf gives -1 and the scan ends, leaving the unmatched opening
                    // marker in place.
                    Int32 end = tmp.IndexOf(escapeEnd, start + 1);
                    if (end <= start)
                        break;
                    try
                    {
                        Int32 length = end - start - escapeStart.Length;
                        // An empty key, as in <%%>, is skipped by moving pos to the closing
                        // marker.
                        if (length > 0)
                        {
                            String key = tmp.Substring(start + escapeStart.Length, length);
                            String value = null;
                            try
                            {
                                // Lookups lock on the ResourceManager itself, so concurrent scans
                                // that share one manager do not query it at the same time.
                                lock (resman)
                                {
                                    object o = resman.GetObject(key, culture);

                                    // A key already being expanded around this text is treated
                                    // like a missing one, so its marker stays.
                                    if (o != null && (expanding == null || !expanding.Contains(key)))
                                    {
                                        value = o.ToString();

                                        if (ReplaceTextCallback != null)
                                            ReplaceTextCallback(key, culture, ref value);
                                    }
                                    else
                                    {
                                        tmp.Replace(escapeStart + key + escapeEnd, '?' + key + '?');
                                    }
                                }
                            }
                            catch
                            {
                                tmp.Replace(escapeStart + key + escapeEnd, '?' + key + '?');
                            }

                            if (value != null)
                            {
                                // Markers inside the value are expanded first, with this key among
                                // the expanding ones, so a value that leads back to its own key
                                // keeps that marker. Every occurrence of this placeholder is then
                                // replaced at once and scanning goes on after the inserted value.
                                value = replaceEscapedStringResources(value, escapeStart, escapeEnd, resman, culture, rplstart, rplend, ReplaceTextCallback, new List<string>(expanding ?? new List<string>()) { key });
                                value = rplstart + value + rplend;
                                tmp = tmp.Replace(escapeStart + key + escapeEnd, value);
                                // pos lands just after the inserted value, wrappers included. The
                                // value, and any markers left inside it, is not scanned again.
                                pos = start + value.Length;
                            }
                            else
                            {
                                // Keys that are missing or already being expanded, or whose lookup
                                // throws, are logged and left in the text as they were. Scanning
                                // resumes at the closing marker.
                                Trace.TraceError("'{0}' => Resource not found in {1}", key, resman.BaseName);
                                pos = end;
                            }
                        }
                        else
                            pos = end;
                    }
                    catch
                    {
                        // An error while handling this marker skips past it instead of ending the
                        // scan.
                        pos = end;
                    }
                }
                catch
                {
                    // An error while locating markers ends the scan and returns the text as
                    // processed so far.
                    break;
                }
            }
            return tmp;
        }
    }

}
