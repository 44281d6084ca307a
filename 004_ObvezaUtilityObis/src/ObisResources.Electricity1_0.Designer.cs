namespace Obveza.Utility.Obis {
    internal partial class ObisResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_11_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_11_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_11_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_11_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_11_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_11_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_124_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_124_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_124_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_124_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_124_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_124_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_13_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_13_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_13_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_13_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_13_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_13_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_15_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_15_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_15_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_15_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_15_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_15_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_3_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_3_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_3_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_3_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_3_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_3_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_5_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_5_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_5_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_5_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_5_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_5_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_7_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_7_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_7_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_7_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_7_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_7_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_9_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_9_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_32_6_9_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_9_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_32_6_9_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_32_6_9_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_33_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_33_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_33_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_33_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_33_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_33_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_33_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_33_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_33_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_33_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_33_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_33_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_41_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_41_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_41_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_41_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_41_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_41_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_41_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_41_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_41_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_41_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_41_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_41_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_43_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_43_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_43_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_43_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_43_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_43_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_43_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_43_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_43_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_43_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_43_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_43_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_49_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_49_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_49_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_49_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_49_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_49_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_49_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_49_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_49_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_49_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_49_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_49_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_3_0_1_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_3_0_1_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_3_0_1_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_3_0_1_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_3_0_1_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_3_0_1_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_0_1_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_0_1_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_0_1_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_0_1_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_0_1_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_0_1_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_11_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_11_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_11_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_11_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_11_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_11_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_124_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_124_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_124_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_124_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_124_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_124_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_13_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_13_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_13_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_13_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_13_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_13_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_15_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_15_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_15_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_15_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_15_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_15_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_3_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_3_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_3_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_3_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_3_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_3_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_5_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_5_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_5_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_5_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_5_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_5_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_7_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_7_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_7_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_7_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_7_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_7_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_9_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_9_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_9_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_9_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_51_6_9_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_51_6_9_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_11_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_11_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_11_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_11_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_11_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_11_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_124_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_124_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_124_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_124_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_124_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_124_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_13_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_13_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_13_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_13_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_13_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_13_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_15_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_15_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_15_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_15_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_15_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_15_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_3_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_3_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_3_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_3_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_3_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_3_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_5_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_5_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_5_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_5_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_5_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_5_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_7_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_7_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_7_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_7_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_7_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_7_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_9_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_9_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_9_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_9_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_52_6_9_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_52_6_9_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_53_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_53_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_53_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_53_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_53_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_53_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_53_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_53_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_53_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_53_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_53_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_53_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_61_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_61_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_61_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_61_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_61_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_61_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_61_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_61_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_61_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_61_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_61_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_61_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_63_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_63_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_63_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_63_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_63_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_63_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_63_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_63_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_63_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_63_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_63_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_63_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_69_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_69_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_69_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_69_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_69_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_69_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_69_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_69_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_69_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_69_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_69_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_69_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_3_0_1_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_3_0_1_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_3_0_1_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_3_0_1_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_3_0_1_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_3_0_1_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_0_1_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_0_1_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_0_1_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_0_1_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_71_6_0_1_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_0_1_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_11_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_11_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_11_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_11_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_11_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_11_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_124_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_124_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_124_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_124_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_124_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_124_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_13_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_13_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_13_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_13_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_13_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_13_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx..
        /// </summary>
        internal static string Code_1_0_71_6_15_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_15_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_15_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_15_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_15_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_15_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_3_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_3_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_3_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_3_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_3_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_3_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_5_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_5_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_5_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_5_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_5_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_5_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_7_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_7_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_7_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_7_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xxxxxxx Xxxxxxx Xxxxxxx.
        /// </summary>
        internal static string Code_1_0_71_6_7_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_71_6_7_0_ShortName", resourceCulture);
            }
        }
    }
}
