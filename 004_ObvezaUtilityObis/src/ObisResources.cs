/*
 * Exposes a set of text entries, each as a read-only static string property that fetches its value
 * on demand from the class's ResourceManager using resourceCulture. Every key follows one pattern:
 * "Code_", six underscore-separated numbers, then one of the suffixes Desc, Name or ShortName.
 * Each property name matches the literal key it passes. No getter keeps a value between calls, so
 * every read performs a fresh lookup with whatever culture resourceCulture holds at that moment.
 * The getters do not depend on one another, need no call order, and differ only in the key they
 * pass.
 */
namespace Obveza.Utility.Obis {
    internal partial class ObisResources {

        /// <summary>
        /// internal limits use to this assembly, and static lets callers write
        /// ObisResources.Code_16_1_129_129_6_255_ShortName with no instance. With only a get
        /// accessor, callers can read the property but cannot assign it.
        /// </summary>
        internal static string Code_16_1_129_129_6_255_ShortName {
            // The getter has no backing field and no null check, so the property is exactly as
            // available as the lookup below; whatever GetString returns or throws reaches the
            // caller unchanged.
            get {
                // The literal passed to GetString is the lookup key, and it is what must match the
                // resource entry. The property name is only the C# identifier, so renaming the
                // property leaves the key unchanged, while editing the literal alone changes which
                // text comes back. With the standard .NET ResourceManager the match is
                // case-sensitive unless its IgnoreCase flag is set.
                return ResourceManager.GetString("Code_16_1_129_129_6_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// Accessors come in groups that share the same six numbers, ordered Desc, Name, ShortName.
        /// For 16_1_129_129_7_255 all three suffixes are present, and each passes its own key.
        /// </summary>
        internal static string Code_16_1_129_129_7_255_Desc {
            get {
                // resourceCulture is read on each call rather than captured once, so assigning it
                // elsewhere changes the language of the very next read here. With the standard
                // ResourceManager, a null culture means the current thread's UI culture. An entry
                // missing from a specific culture falls back to that culture's parent and then to
                // the neutral resources.
                return ResourceManager.GetString("Code_16_1_129_129_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_129_7_255_Name {
            get {
                // With the standard ResourceManager, a key that exists in no resource set,
                // including the neutral one, makes GetString return null. A caller that calls a
                // method on the result, such as Trim, would then throw NullReferenceException,
                // whereas string concatenation treats null as empty.
                return ResourceManager.GetString("Code_16_1_129_129_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_129_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_7_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// Within this run only the fifth number steps: 129_129_6, 7, 8 and 9. The numbers are
        /// never computed; each key is a fixed literal, so adding a code means adding its own
        /// accessors, each with its own literal.
        /// </summary>
        internal static string Code_16_1_129_129_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_129_8_255_Name {
            // Because the getter stores nothing, two reads of Code_16_1_129_129_8_255_Name both go
            // through ResourceManager. A caller that reads one entry many times, for example in a
            // loop, can hold the result in a local to avoid repeated lookups.
            get {
                return ResourceManager.GetString("Code_16_1_129_129_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_129_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_129_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_9_255_Desc", resourceCulture);
            }
        }

        /// <summary>
        /// Strings are immutable, so a caller cannot alter the returned value in a way that affects
        /// later reads; each read returns whatever the resource set currently holds for the key.
        /// </summary>
        internal static string Code_16_1_129_129_9_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_129_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_9_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// After 16_1_129_129_9_255 the fourth number goes from 129 to 130 and the fifth restarts
        /// at 0, giving the ten codes 130_0 through 130_9 below, each with all three suffixes.
        /// </summary>
        internal static string Code_16_1_129_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_4_255_Desc", resourceCulture);
            }
        }

        /// <summary>
        /// Desc, Name and ShortName are separate entries, and nothing here derives one from
        /// another. If the resource set lacks one of them for a code, only that accessor is
        /// affected; the other two still return their own text.
        /// </summary>
        internal static string Code_16_1_129_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_8_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// 16_1_129_130_9_255 is the last 16_1_129 code here. The next code, 16_1_99_1_0_255,
        /// follows it even though 99 is numerically smaller than 129.
        /// </summary>
        internal static string Code_16_1_129_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_129_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_130_9_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// The listing is ordered by comparing key text character by character, not by numeric
        /// value. After "Code_16_1_" the next character is "1" in "129" and "9" in "99", and since
        /// "1" sorts before "9", every 16_1_129 key comes first. Placing a new accessor by the same
        /// rule keeps related codes together.
        /// </summary>
        internal static string Code_16_1_99_1_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_99_1_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_16_1_99_1_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_99_1_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_16_1_99_1_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_99_1_0_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// Code_17_0_0_0_0_0 is the only code in this listing whose last number is 0 rather than
        /// 255, and all of its numbers after the first are 0. It still has the full Desc, Name and
        /// ShortName set.
        /// </summary>
        internal static string Code_17_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_17_0_0_0_0_0_Desc", resourceCulture);
            }
        }

        internal static string Code_17_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_17_0_0_0_0_0_Name", resourceCulture);
            }
        }

        internal static string Code_17_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_17_0_0_0_0_0_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// From here through 17_1_128_130_9_255 every code starts with 17_1_128. The fourth number
        /// takes 128, 129 and 130, each with a fifth number of 0 through 9, giving thirty codes and
        /// ninety accessors. The 16_1 codes above have 129 or 99 in the third place, so the first
        /// and third numbers are what separate these runs.
        /// </summary>
        internal static string Code_17_1_128_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_2_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_3_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_3_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// Nothing ties an accessor to its neighbours. Deleting one, such as this Desc for
        /// 17_1_128_128_4_255, affects only callers that read that property, and the compiler
        /// reports each such use as an error because the member no longer exists.
        /// </summary>
        internal static string Code_17_1_128_128_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_4_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_5_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_6_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_7_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_8_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_9_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_128_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_128_9_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// The fourth number steps to 129 here and the fifth restarts at 0; the key shape and
        /// getter body stay the same as in the 128 run.
        /// </summary>
        internal static string Code_17_1_128_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_3_255_Desc {
            get {
                // With the standard ResourceManager, if no usable resources are found for the
                // requested culture or the neutral fallback, GetString throws
                // MissingManifestResourceException. Since every accessor calls it, the first read
                // of any one of them surfaces that failure.
                return ResourceManager.GetString("Code_17_1_128_129_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_3_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_4_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_5_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_6_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_7_255_Desc", resourceCulture);
            }
        }

        /// <summary>
        /// With the standard ResourceManager, if the entry stored under this key is not a string,
        /// GetString throws InvalidOperationException instead of returning null. The property type
        /// is string, so no conversion happens here.
        /// </summary>
        internal static string Code_17_1_128_129_7_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_8_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_9_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_129_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_129_9_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// The last ten codes of the 17_1_128 run begin here, with the fourth number at 130 and the
        /// fifth going from 0 to 9.
        /// </summary>
        internal static string Code_17_1_128_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_128_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_128_130_9_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// The third number changes to 129 and the fourth restarts at 128. These keys differ from
        /// the 17_1_128_128 ones by a single "8" versus "9", so a typo in such a literal reads the
        /// other code's text if that key exists, rather than failing.
        /// </summary>
        internal static string Code_17_1_129_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_2_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_3_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_4_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_4_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// Each accessor reaches ResourceManager through the class's static member. Replacing that
        /// member changes where every getter in this listing reads from, since none of them holds
        /// its own reference.
        /// </summary>
        internal static string Code_17_1_129_128_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_5_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_6_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_7_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_8_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_9_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_128_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_128_9_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// The fourth number moves to 129 again, now under third number 129. This listing carries
        /// codes 17_1_129_129_0 through 2 only.
        /// </summary>
        internal static string Code_17_1_129_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_17_1_129_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_17_1_129_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_1_255_ShortName", resourceCulture);
            }
        }

        /// <summary>
        /// 17_1_129_129_2_255 is the final code here, and it is complete with Desc, Name and
        /// ShortName like the codes before it.
        /// </summary>
        internal static string Code_17_1_129_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_17_1_129_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_2_255_Name", resourceCulture);
            }
        }

        /// <summary>
        /// The last accessor ends the run in the same order: by code, then by suffix Desc, Name,
        /// ShortName.
        /// </summary>
        internal static string Code_17_1_129_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_17_1_129_129_2_255_ShortName", resourceCulture);
            }
        }
    }
}
