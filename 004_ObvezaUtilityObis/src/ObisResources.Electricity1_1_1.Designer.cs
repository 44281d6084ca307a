namespace Obveza.Utility.Obis {
    internal partial class ObisResources {
        
        internal static string Code_1_1_1_29_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_29_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_29_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_29_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_8_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_8_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_1_9_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_1_9_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_3_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_11_3_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_3_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_11_3_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_3_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_11_3_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_5_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_11_5_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_5_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_11_5_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_5_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_11_5_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_6_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_11_6_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_6_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_11_6_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_11_6_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_11_6_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_12_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_12_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_2_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_2_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_29_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_29_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_5_255_Name", resourceCulture);
            }
        }
    }
}
