namespace Obveza.Utility.Obis
{
    internal partial class ObisResources {
        
        internal static string Code_7_1_129_129_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_5_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_6_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_7_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_8_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_9_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_129_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_129_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_129_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_129_130_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_130_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_130_0_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_130_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_130_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_130_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_130_0_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_1_131_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_131_0_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_131_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_131_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_131_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_131_0_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_128_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_128_130_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_128_129_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_128_129_130_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_5_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_6_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_6_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_7_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_7_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_8_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_8_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_9_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_128_130_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_128_130_9_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_129_129_130_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_129_129_130_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_20_99_33_17_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_20_99_33_17_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_20_99_33_17_255_Name {
            get {
                return ResourceManager.GetString("Code_7_20_99_33_17_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_20_99_33_17_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_20_99_33_17_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_7_20_99_36_17_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_20_99_36_17_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_20_99_36_17_255_Name {
            get {
                return ResourceManager.GetString("Code_7_20_99_36_17_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_20_99_36_17_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_20_99_36_17_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_8_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_8_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_8_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_0_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_1_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_1_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_2_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_2_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_3_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_3_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_4_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_4_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_5_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_5_255_ShortName", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_8_1_1_0_6_255_Name {
            get {
                return ResourceManager.GetString("Code_8_1_1_0_6_255_Name", resourceCulture);
            }
        }
    }
}
