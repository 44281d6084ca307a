namespace Obveza.Utility.Obis
{
    internal partial class ObisResources {
        
        internal static string Code_5_1_99_1_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_6_255_ShortName", resourceCulture);
            }
        }

        #region "5_1_99_1_7_255"
        internal static string Code_5_1_99_1_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_5_1_99_1_7_255_Name {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_5_1_99_1_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_7_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "5_1_99_1_8_255"

        internal static string Code_5_1_99_1_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_5_1_99_1_8_255_Name {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_5_1_99_1_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_8_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "5_1_99_1_9_255"

        internal static string Code_5_1_99_1_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_9_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_5_1_99_1_9_255_Name {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_5_1_99_1_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_5_1_99_1_9_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_0_0_0_0_0"
        internal static string Code_6_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_6_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        internal static string Code_6_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_6_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_6_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_0_255"

        internal static string Code_6_1_1_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_1_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_0_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_1_255"

        internal static string Code_6_1_1_0_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_1_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_1_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_2_255"

        internal static string Code_6_1_1_0_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_2_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_2_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_3_255"

        internal static string Code_6_1_1_0_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_3_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_3_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_4_255"

        internal static string Code_6_1_1_0_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_4_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_4_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_5_255"

        internal static string Code_6_1_1_0_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_5_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_5_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_6_255"

        internal static string Code_6_1_1_0_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_6_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_6_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_7_255"

        internal static string Code_6_1_1_0_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_7_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_7_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_8_255"

        internal static string Code_6_1_1_0_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_8_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_8_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_1_0_9_255"
        internal static string Code_6_1_1_0_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_1_0_9_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_1_0_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_1_0_9_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_0_255"
        internal static string Code_6_1_3_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_0_255_Desc", resourceCulture);
            }
        }
        internal static string Code_6_1_3_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_0_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_1_255"

        internal static string Code_6_1_3_0_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_1_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_1_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_2_255"

        internal static string Code_6_1_3_0_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_2_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_2_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_2_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_3_255"

        internal static string Code_6_1_3_0_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_3_255_Desc", resourceCulture);
            }
        }
        internal static string Code_6_1_3_0_3_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_3_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_4_255"

        internal static string Code_6_1_3_0_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_4_255_Desc", resourceCulture);
            }
        }
        internal static string Code_6_1_3_0_4_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_4_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_5_255"

        internal static string Code_6_1_3_0_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_5_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_5_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_6_255"

        internal static string Code_6_1_3_0_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_6_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_6_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_7_255"

        internal static string Code_6_1_3_0_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_7_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_7_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_8_255"
        internal static string Code_6_1_3_0_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_3_0_8_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_8_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_0_9_255"
        internal static string Code_6_1_3_0_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_3_0_9_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_0_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_0_9_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_0_255"

        internal static string Code_6_1_3_1_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_0_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_0_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_0_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_1_255"
        internal static string Code_6_1_3_1_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_3_1_1_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_1_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_2_255"

        internal static string Code_6_1_3_1_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_3_1_2_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_2_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_3_255"

        internal static string Code_6_1_3_1_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_3_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_3_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_4_255"

        internal static string Code_6_1_3_1_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_4_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_4_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_4_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_5_255"

        internal static string Code_6_1_3_1_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_5_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_5_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_5_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_6_255"

        internal static string Code_6_1_3_1_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_3_1_6_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_6_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_7_255"

        internal static string Code_6_1_3_1_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_7_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_7_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_7_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_8_255"

        internal static string Code_6_1_3_1_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_8_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_8_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_8_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_3_1_9_255"
        internal static string Code_6_1_3_1_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_3_1_9_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_3_1_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_3_1_9_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_0_255"
        internal static string Code_6_1_99_1_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_99_1_0_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_0_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_1_255"

        internal static string Code_6_1_99_1_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_99_1_1_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_1_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_2_255"

        internal static string Code_6_1_99_1_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_2_255_Desc", resourceCulture);
            }
        }
        internal static string Code_6_1_99_1_2_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_2_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_3_255"

        internal static string Code_6_1_99_1_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_3_255_Desc", resourceCulture);
            }
        }
        internal static string Code_6_1_99_1_3_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_3_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_4_255"
        internal static string Code_6_1_99_1_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_99_1_4_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_4_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_5_255"
        internal static string Code_6_1_99_1_5_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_99_1_5_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_5_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_5_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_5_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_6_255"

        internal static string Code_6_1_99_1_6_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_6_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_6_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_6_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_6_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_6_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_7_255"

        internal static string Code_6_1_99_1_7_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_7_255_Desc", resourceCulture);
            }
        }
        internal static string Code_6_1_99_1_7_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_7_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_7_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_7_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_8_255"
        internal static string Code_6_1_99_1_8_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_99_1_8_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_8_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_8_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_8_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "6_1_99_1_9_255"
        internal static string Code_6_1_99_1_9_255_Desc {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_6_1_99_1_9_255_Name {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_9_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_6_1_99_1_9_255_ShortName {
            get {
                return ResourceManager.GetString("Code_6_1_99_1_9_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_0_0_0_0_0"
        internal static string Code_7_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_7_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        internal static string Code_7_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_7_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_7_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        #endregion
        
        #region "7_0_52_0_16_255"
        internal static string Code_7_0_52_0_16_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_0_52_0_16_255_Desc", resourceCulture);
            }
        }
        internal static string Code_7_0_52_0_16_255_Name {
            get {
                return ResourceManager.GetString("Code_7_0_52_0_16_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_0_52_0_16_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_0_52_0_16_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_0_54_0_16_255"
        internal static string Code_7_0_54_0_16_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_0_54_0_16_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_0_54_0_16_255_Name {
            get {
                return ResourceManager.GetString("Code_7_0_54_0_16_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_0_54_0_16_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_0_54_0_16_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_1_0_0_255"

        internal static string Code_7_1_1_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_1_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_0_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_1_0_1_255"

        internal static string Code_7_1_1_0_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_1_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_1_0_2_255"
        internal static string Code_7_1_1_0_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_1_0_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_2_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_1_0_3_255"

        internal static string Code_7_1_1_0_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_3_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_3_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_1_0_4_255"

        internal static string Code_7_1_1_0_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_1_0_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_1_0_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_1_0_4_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_11_0_0_255"
        internal static string Code_7_1_11_0_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_11_0_0_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_0_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_0_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_11_0_1_255"

        internal static string Code_7_1_11_0_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_1_255_Desc", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_1_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_1_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_1_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_11_0_2_255"

        internal static string Code_7_1_11_0_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_11_0_2_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_2_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_2_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_11_0_3_255"
        internal static string Code_7_1_11_0_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_3_255_Desc", resourceCulture);
            }
        }
        internal static string Code_7_1_11_0_3_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_3_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_3_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_11_0_4_255"

        internal static string Code_7_1_11_0_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_11_0_4_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_4_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_4_255_ShortName", resourceCulture);
            }
        }
        #endregion

        #region "7_1_11_0_71_255"
        internal static string Code_7_1_11_0_71_255_Desc {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_71_255_Desc", resourceCulture);
            }
        }

        internal static string Code_7_1_11_0_71_255_Name {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_71_255_Name", resourceCulture);
            }
        }
        
        internal static string Code_7_1_11_0_71_255_ShortName {
            get {
                return ResourceManager.GetString("Code_7_1_11_0_71_255_ShortName", resourceCulture);
            }
        }
        #endregion
    }
}
