namespace Obveza.Utility.Obis {
    internal partial class ObisResources {
        
        internal static string Code_1_0_71_6_9_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_71_6_9_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_71_6_9_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_71_6_9_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_71_6_9_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_71_6_9_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_3_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_3_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_3_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_3_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_3_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_3_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_11_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_11_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_11_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_11_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_11_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_11_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_124_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_124_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_124_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_124_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_124_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_124_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_13_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_13_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_13_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_13_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_13_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_13_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_15_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_15_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_15_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_15_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_15_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_15_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_3_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_3_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_3_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_3_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_3_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_3_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_5_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_5_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_5_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_5_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_5_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_5_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_7_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_7_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_7_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_7_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_7_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_7_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_9_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_9_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_9_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_9_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_72_6_9_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_72_6_9_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_73_3_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_73_3_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_73_3_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_73_3_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_73_3_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_73_3_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_73_6_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_73_6_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_73_6_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_73_6_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_73_6_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_73_6_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_10_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_10_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_10_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_10_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_10_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_10_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_2_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_2_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_2_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_2_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_2_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_2_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_21_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_21_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_21_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_21_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_3_21_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_3_21_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_10_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_10_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_10_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_10_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_10_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_10_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_2_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_2_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_2_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_2_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_2_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_2_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_21_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_21_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_21_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_21_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_81_6_21_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_81_6_21_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_9_3_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_9_3_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_9_3_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_9_3_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_9_3_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_9_3_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_9_6_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_9_6_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_9_6_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_9_6_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_9_6_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_9_6_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_3_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_3_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_3_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_3_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_3_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_3_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_3_0_1_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_3_0_1_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_3_0_1_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_3_0_1_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_3_0_1_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_3_0_1_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_6_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_6_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_6_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_6_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_6_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_6_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_6_0_1_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_6_0_1_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_6_0_1_Name { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_6_0_1_Name", resourceCulture);
            } 
        }


        internal static string Code_1_0_91_6_0_1_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_0_91_6_0_1_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_1_0_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_1_0_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_1_0_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_1_0_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_1_0_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_1_0_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_1_1_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_1_1_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_1_1_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_1_1_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_1_1_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_1_1_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_8_4_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_8_4_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_8_4_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_8_4_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_0_8_4_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_0_8_4_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_0_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_0_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_0_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_0_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_0_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_0_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_1_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_1_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_1_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_1_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_1_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_1_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_2_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_2_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_2_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_2_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_2_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_2_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_3_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_3_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_3_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_3_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_3_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_3_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_4_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_4_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_4_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_4_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_4_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_4_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_5_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_5_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_5_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_5_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_5_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_5_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_6_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_6_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_6_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_6_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_6_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_6_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_7_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_7_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_7_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_7_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_7_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_7_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_8_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_8_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_8_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_8_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_8_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_8_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_9_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_9_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_9_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_9_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_12_9_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_12_9_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_0_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_0_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_0_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_0_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_0_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_0_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_1_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_1_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_1_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_1_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_1_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_1_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_2_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_2_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_2_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_2_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_2_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_2_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_3_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_3_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_3_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_3_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_3_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_3_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_4_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_4_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_4_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_4_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_4_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_4_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_5_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_5_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_5_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_5_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_5_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_5_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_6_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_6_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_6_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_6_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_6_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_6_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_7_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_7_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_7_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_7_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_7_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_7_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_8_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_8_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_8_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_8_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_8_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_8_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_9_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_9_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_9_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_9_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_2_9_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_2_9_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_0_0_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_0_0_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_0_0_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_0_0_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_0_0_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_0_0_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_0_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_0_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_0_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_0_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_0_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_0_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_1_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_1_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_1_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_1_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_1_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_1_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_2_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_2_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_2_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_2_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_2_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_2_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_3_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_3_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_3_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_3_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_3_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_3_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_4_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_4_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_4_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_4_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_4_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_4_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_5_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_5_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_5_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_5_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_5_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_5_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_6_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_6_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_6_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_6_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_6_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_6_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_7_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_7_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_7_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_7_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_7_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_7_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_8_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_8_255_Desc", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_8_255_Name { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_8_255_Name", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_8_255_ShortName { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_8_255_ShortName", resourceCulture);
            } 
        }


        internal static string Code_1_1_1_29_9_255_Desc { 
            get { 
                return ResourceManager.GetString("Code_1_1_1_29_9_255_Desc", resourceCulture);
            } 
        }
    }
}
