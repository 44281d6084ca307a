namespace Obveza.Utility.Obis {
    internal partial class ObisResources {
        
        internal static string Code_1_129_1_29_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_3_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_4_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_5_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_6_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_7_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_8_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_9_255_Name {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_1_129_1_29_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_129_1_29_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_16_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_16_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_16_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_1_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_1_0_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_1_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_1_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_1_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_1_0_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_2_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_3_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_4_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_5_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_6_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_7_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_8_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_9_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_128_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_128_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_3_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_4_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_5_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_6_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_7_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_8_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_9_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_129_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_129_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_128_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_128_130_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_2_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_3_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_4_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_5_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_6_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_7_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_8_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_9_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_128_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_128_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_3_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_4_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_5_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_16_1_129_129_6_255_Name {
            get {
                return ResourceManager.GetString("Code_16_1_129_129_6_255_Name", resourceCulture);
            }
        }
    }
}
