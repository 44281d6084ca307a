namespace Obveza.Utility.Obis
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class ObisResources
    {
        internal static string Code_9_1_130_128_0_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_1_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_1_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_1_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_2_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_2_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_2_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_3_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_3_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_3_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_4_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_4_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_4_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_5_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_5_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_5_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_6_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_6_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_6_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_7_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_7_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_7_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_8_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_8_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_8_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_9_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_9_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_128_9_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_128_9_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_0_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_0_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_0_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_1_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_1_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_1_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_2_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_2_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_2_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_3_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_3_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_3_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_4_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_4_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_4_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_5_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_5_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_5_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_6_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_6_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_6_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_7_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_7_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_7_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_8_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_8_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_8_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_9_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_9_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_129_9_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_129_9_255_ShortName", resourceCulture);
            }
        }
        internal static string Code_9_1_130_130_0_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_0_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_0_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_1_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_1_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_1_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_2_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_2_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_2_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_3_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_3_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_3_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_4_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_4_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_4_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_5_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_5_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_5_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_6_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_6_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_6_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_7_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_7_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_7_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_8_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_8_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_8_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_9_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_9_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_130_130_9_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_130_130_9_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_0_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_0_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_0_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_0_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_0_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_0_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_1_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_1_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_1_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_1_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_1_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_1_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_2_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_2_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_2_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_2_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_2_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_2_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_3_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_3_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_3_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_3_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_3_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_3_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_4_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_4_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_4_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_4_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_4_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_4_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_5_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_5_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_5_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_5_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_5_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_5_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_6_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_6_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_6_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_6_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_6_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_6_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_7_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_7_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_7_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_7_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_7_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_7_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_8_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_8_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_8_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_8_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_8_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_8_255_ShortName", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_9_255_Desc
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_9_255_Desc", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_9_255_Name
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_9_255_Name", resourceCulture);
            }
        }

        internal static string Code_9_1_99_1_9_255_ShortName
        {
            get
            {
                return ResourceManager.GetString("Code_9_1_99_1_9_255_ShortName", resourceCulture);
            }
        }

        internal static string Meter_ActiveEnergy_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_ActiveEnergy_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_ActiveEnergyExport_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_ActiveEnergyExport_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_AirPressure_OperatingVolume_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_AirPressure_OperatingVolume_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_AirPressure_StandardVolume_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_AirPressure_StandardVolume_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_ColdWater_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_ColdWater_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Cooling_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Cooling_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_DrinkingWater_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_DrinkingWater_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_HeatCost_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_HeatCost_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Heating_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Heating_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Heating_KG_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Heating_KG_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_HotWater_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_HotWater_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_NaturalGas_OperatingVolume_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_NaturalGas_OperatingVolume_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_NaturalGas_StandardVolume_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_NaturalGas_StandardVolume_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Nitrogen_OperatingVolume_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Nitrogen_OperatingVolume_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Nitrogen_StandardVolume_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Nitrogen_StandardVolume_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Oil_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Oil_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Oil_M3_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Oil_M3_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_PurifiedWater_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_PurifiedWater_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_Quantity_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_Quantity_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_RawWater_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_RawWater_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_ReactiveEnergy_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_ReactiveEnergy_Counter_Name", resourceCulture);
            }
        }

        internal static string Meter_ReactiveEnergyExport_Counter_Name
        {
            get
            {
                return ResourceManager.GetString("Meter_ReactiveEnergyExport_Counter_Name", resourceCulture);
            }
        }
    }
}
