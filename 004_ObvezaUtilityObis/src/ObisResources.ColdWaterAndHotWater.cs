/*
 * Exposes localized text for a set of numeric codes as read-only static string properties, and
 * each one fetches a single entry from the class's ResourceManager every time it is read. Each
 * code has up to three properties, ending in _Desc, _Name and _ShortName. Each getter passes a
 * resource key spelled exactly like its own property name, together with resourceCulture. Nothing
 * is stored or cached in this part of the class: the shared ResourceManager and resourceCulture
 * are read at the moment of each call, so whatever culture value is current then decides which
 * text comes back. Members are mostly grouped in runs in which only the fifth of the six numbers
 * in the key changes, and the runs are not arranged in numeric order.
 */
namespace Obveza.Utility.Obis {
    internal partial class ObisResources {
        
        /// <summary>
        /// Reading this property performs a lookup with the key Code_8_1_129_130_5_255_Desc. The
        /// returned string reaches the caller unchanged: the getter applies no check, trimming or
        /// default value, so callers must cope with whatever value comes back.
        /// </summary>
        internal static string Code_8_1_129_130_5_255_Desc {
            get {
                // The key is written as a string literal, not derived from the property name, so
                // the two are linked only by matching spelling. Renaming the property leaves the
                // lookup untouched. Editing only the literal makes the getter ask for a key that
                // must then exist in the resources under the new spelling.
                return ResourceManager.GetString("Code_8_1_129_130_5_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        /// This has the same six-number code as the Desc member above, with the suffix _Name. The
        /// three suffixes differ only in the last segment of the key, so a caller choosing between
        /// description, name and short name is choosing which resource entry is read, not any
        /// formatting done here.
        /// </summary>
        internal static string Code_8_1_129_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_5_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Third member of the trio for the code ending 5_255. The getter applies no length limit
        /// or shortening, so any difference between this text and the _Name text lies entirely in
        /// the stored resource values.
        /// </summary>
        internal static string Code_8_1_129_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_5_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The next trio differs from the previous one only in its fifth number, 6 instead of 5.
        /// For example, Code_8_1_129_130_6_255_Desc and Code_8_1_129_130_5_255_Desc are separate
        /// keys with independent resource entries, and the full key text decides which entry is
        /// returned.
        /// </summary>
        internal static string Code_8_1_129_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_6_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 7 in the 129_130 run. None of these properties has a setter, so the text
        /// can only be changed by editing the resource entries themselves, never through this
        /// class.
        /// </summary>
        internal static string Code_8_1_129_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_7_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 8. Like every member here, the property is internal and static, so code in
        /// the same assembly reads it as ObisResources.Code_8_1_129_130_8_255_Desc without creating
        /// an instance.
        /// </summary>
        internal static string Code_8_1_129_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_8_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 9, the last value in this run. The run covers fifth numbers 5 through 9:
        /// five trios, fifteen properties.
        /// </summary>
        internal static string Code_8_1_129_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_129_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_9_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Closes the 129_130 run. Each getter is independent, so adding or removing one trio only
        /// affects callers that name those particular properties; nothing here iterates over the
        /// members or depends on how many there are.
        /// </summary>
        internal static string Code_8_1_129_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_129_130_9_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// A new run starts here, with third and fourth numbers 130 and 128. Its fifth number steps
        /// from 0 up to 9, giving ten trios and thirty properties, each fetching its own key.
        /// </summary>
        internal static string Code_8_1_130_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 1. Tracing a read: ObisResources.Code_8_1_130_128_1_255_Desc calls
        /// ResourceManager.GetString with the text Code_8_1_130_128_1_255_Desc and the current
        /// resourceCulture, then returns that call's result directly.
        /// </summary>
        internal static string Code_8_1_130_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 2. Desc, Name and ShortName for one code are three independent lookups. A
        /// caller that wants all three makes three GetString calls, and the presence of one entry
        /// says nothing about the other two.
        /// </summary>
        internal static string Code_8_1_130_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_2_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_3_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_3_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 4 in the 130_128 run. A wrong digit in a key literal would not be caught at
        /// compile time, because the literal is just text; only reading the property at run time
        /// shows whether the resources hold a matching entry.
        /// </summary>
        internal static string Code_8_1_130_128_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_4_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_4_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 5. Each read repeats the lookup rather than keeping a copy, so callers that
        /// need the text many times can hold the returned string themselves. A later read may
        /// return different text if resourceCulture has changed in between.
        /// </summary>
        internal static string Code_8_1_130_128_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_5_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_6_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_7_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_8_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_8_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 9 ends the 130_128 run, after exactly ten Desc, Name and ShortName trios
        /// numbered 0 to 9.
        /// </summary>
        internal static string Code_8_1_130_128_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_128_9_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_9_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last member of the 130_128 run. Every member here keeps the property name and the key
        /// literal identical, so searching for either spelling finds both the accessor and the
        /// resource entry.
        /// </summary>
        internal static string Code_8_1_130_128_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_128_9_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the 130_129 run. The fourth number moves from 128 to 129 and the fifth number
        /// starts again at 0, following the same ten-trio layout as the run before it.
        /// </summary>
        internal static string Code_8_1_130_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 1 of the 130_129 run. Keys such as Code_8_1_130_129_1_255_Desc and
        /// Code_8_1_130_128_1_255_Desc differ in one digit only. When copying a getter to make a
        /// new one, update both the property name and the literal, or the new property will
        /// silently read the old entry.
        /// </summary>
        internal static string Code_8_1_130_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 2. The layout repeats exactly from run to run, so the 130_129 trio for 2
        /// sits in the same relative place (the seventh to ninth members of its run) as the 130_128
        /// trio for 2.
        /// </summary>
        internal static string Code_8_1_130_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_3_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_3_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 4. The culture argument is passed through as is; the getter does not choose
        /// or adjust a culture of its own.
        /// </summary>
        internal static string Code_8_1_130_129_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_4_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_5_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_6_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_7_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_8_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_8_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 9 closes the 130_129 run.
        /// </summary>
        internal static string Code_8_1_130_129_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_129_9_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_9_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Final member of the 130_129 run; the next run raises the fourth number to 130.
        /// </summary>
        internal static string Code_8_1_130_129_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_129_9_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the 130_130 run, again with fifth numbers 0 through 9 and the same three
        /// suffixes for each number.
        /// </summary>
        internal static string Code_8_1_130_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 1 in the 130_130 run. The getters contain no branching, so each returns the
        /// text of one fixed key. A caller that knows a code only at run time must select the
        /// matching property in its own code, because nothing here maps a numeric code to its
        /// member.
        /// </summary>
        internal static string Code_8_1_130_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 2 of the 130_130 run: members seven to nine of the run, counting from its 0
        /// trio.
        /// </summary>
        internal static string Code_8_1_130_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_4_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 5 of the 130_130 run. Like its neighbours, it returns the lookup result
        /// without caching, so it reflects the resources and culture in effect at the time of the
        /// read.
        /// </summary>
        internal static string Code_8_1_130_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_8_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 9, the last trio of the 130_130 run.
        /// </summary>
        internal static string Code_8_1_130_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_130_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_9_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ends the 130_130 run and, with it, the runs whose third number is 130.
        /// </summary>
        internal static string Code_8_1_130_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_130_130_9_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 99_1 run follows the 130 runs even though 99 is numerically smaller. A member's
        /// place in this file does not follow the numeric value of its code, so find members by
        /// their full name rather than by expected position.
        /// </summary>
        internal static string Code_8_1_99_1_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_0_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 1 of the 99_1 run. The fourth number in this run is 1, not 128 or higher as
        /// in the runs above, yet the getter works identically: the numbers matter only as part of
        /// the key text.
        /// </summary>
        internal static string Code_8_1_99_1_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_1_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 2 of the 99_1 run. These keys are one digit shorter than those in the 130
        /// runs, which has no effect on the lookup: the key is passed as one whole string, not
        /// split into numbers.
        /// </summary>
        internal static string Code_8_1_99_1_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_2_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_3_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_3_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 4. Tracing a read: Code_8_1_99_1_4_255_Name is looked up under exactly that
        /// text with resourceCulture. A caller asking for the short name instead gets the separate
        /// Code_8_1_99_1_4_255_ShortName entry.
        /// </summary>
        internal static string Code_8_1_99_1_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_4_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_5_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_6_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_7_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_8_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_8_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 9, the last trio of the 99_1 run and the last trio whose key begins with
        /// Code_8.
        /// </summary>
        internal static string Code_8_1_99_1_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_99_1_9_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_9_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ends the block of keys starting with Code_8_1; every member that follows begins with
        /// Code_9.
        /// </summary>
        internal static string Code_8_1_99_1_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_99_1_9_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the only code here whose last number is 0 rather than 255, and whose second
        /// number is 0 rather than 1. Because the key is passed as exact text,
        /// Code_9_0_0_0_0_0_Desc and any key ending in _255_Desc are unrelated entries.
        /// </summary>
        internal static string Code_9_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_9_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_9_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short name for the 9_0_0_0_0_0 code. That code stands alone, with no run of neighbouring
        /// fifth numbers.
        /// </summary>
        internal static string Code_9_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_9_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the 9_1_1_0 run, which repeats the 0-to-9 layout of fifth numbers, with Desc,
        /// Name and ShortName for each.
        /// </summary>
        internal static string Code_9_1_1_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 1 of the 9_1_1_0 run. The third and fourth numbers, 1 and 0, match none of
        /// the runs beginning with 8, so each of these keys still maps to its own resource entry.
        /// </summary>
        internal static string Code_9_1_1_0_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_1_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 2 of the 9_1_1_0 run. Any code that builds one of these key strings at run
        /// time and calls the ResourceManager directly must produce exactly the same
        /// underscore-separated text, including the trailing _255 and the suffix, to reach the same
        /// entry.
        /// </summary>
        internal static string Code_9_1_1_0_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_2_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_3_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_4_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_4_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 5 of the 9_1_1_0 run. The property has no setter, so any attempt to assign
        /// it fails at compile time rather than at run time.
        /// </summary>
        internal static string Code_9_1_1_0_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_5_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_6_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_7_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_8_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_8_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 9, the last trio of the 9_1_1_0 run.
        /// </summary>
        internal static string Code_9_1_1_0_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_1_0_9_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_9_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Closes the 9_1_1_0 run; the next run uses 128 for both its third and fourth numbers.
        /// </summary>
        internal static string Code_9_1_1_0_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_1_0_9_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the 9_1_128_128 run, with fifth numbers counting up from 0 as in the other
        /// runs.
        /// </summary>
        internal static string Code_9_1_128_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_9_1_128_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_128_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifth number 1 of the 9_1_128_128 run; the key literal again matches the property name
        /// character for character.
        /// </summary>
        internal static string Code_9_1_128_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_1_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Name member for the 9_1_128_128 code with fifth number 1, which is the last complete
        /// Desc, Name and ShortName trio in this file.
        /// </summary>
        internal static string Code_9_1_128_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_9_1_128_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Desc member for fifth number 2 and the last accessor in this file. It fetches
        /// Code_9_1_128_128_2_255_Desc the same way as every getter above, using resourceCulture as
        /// it stands at the time of the read.
        /// </summary>
        internal static string Code_9_1_128_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_9_1_128_128_2_255_Desc", resourceCulture);
            }
        }
    }
}
