namespace Obveza.Utility.Obis {
    internal partial class ObisResources {

        internal static string Code_1_1_2_8_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_1_1_2_8_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_8_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_8_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_2_9_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_2_9_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_12_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_12_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_2_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_2_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_29_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_29_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_8_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_8_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_1_3_9_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_1_3_9_4_255_ShortName", resourceCulture);
            }
        }
    }
}
