namespace Obveza.Utility.Obis {
    using System;
    
    
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class ObisResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ObisResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obveza.Utility.Obis.ObisResources", typeof(ObisResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ResourceClass со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная энергия , {HES.Param_Watt};L;P( /
        /// h)..
        /// </summary>
        internal static string ActiveEnergy_Counter {
            get {
                return ResourceManager.GetString("ActiveEnergy_Counter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активная энергия (экспорт) , {HES.Param_Watt};G;P( /
        /// h)..
        /// </summary>
        internal static string ActiveEnergyExport_Counter {
            get {
                return ResourceManager.GetString("ActiveEnergyExport_Counter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение объема газа при рабочих условиях , 
        ///{HES.Param_Volume};L;P( /h)..
        /// </summary>
        internal static string AirPressure_OperatingVolume_Counter {
            get {
                return ResourceManager.GetString("AirPressure_OperatingVolume_Counter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение объема газа при стандартных условиях , 
        ///{HES.Param_Volume};L;P( /h)..
        /// </summary>
        internal static string AirPressure_StandardVolume_Counter {
            get {
                return ResourceManager.GetString("AirPressure_StandardVolume_Counter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Абстрактный код ; [HARDWARE_LEVEL];DEFAULT..
        /// </summary>
        internal static string Code_0_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код ; Код ; Код ; Код ; Код ; Код .
        /// </summary>
        internal static string Code_0_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_0_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код.
        /// </summary>
        internal static string Code_0_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 1).
        /// </summary>
        internal static string Code_0_0_128_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_128_128_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 1) ; 
        ///MarkItem.Code ; Код области данных ; FixedMark.
        /// </summary>
        internal static string Code_0_0_128_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_128_128_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_128_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_128_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 2).
        /// </summary>
        internal static string Code_0_0_128_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_128_129_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; LimitedParamInfo.Type.Code
        ///LimitedParamInfo.Class.Code
        ///LimitedParamInfo.Type.CodeRadix
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 2) ; 
        ///MarkItem.Code ; Код области данных ; LimitedMark.
        /// </summary>
        internal static string Code_0_0_128_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_128_129_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_128_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_128_129_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 3).
        /// </summary>
        internal static string Code_0_0_128_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_128_130_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; LimitedParamInfo.Type.Code
        ///LimitedParamInfo.Class.Code
        ///LimitedParamInfo.Type.CodeRadix
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 3) ; 
        ///MarkItem.Code ; Код области данных ; LimitedMark.
        /// </summary>
        internal static string Code_0_0_128_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_128_130_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_128_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_128_130_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код разряда контролируемого параметра.
        /// </summary>
        internal static string Code_0_0_129_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_129_128_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Radix.Code ; Код разряда контролируемого параметра ; 
        ///PotentialMark.Radix.Code ; Код разряда контролируемого параметра.
        /// </summary>
        internal static string Code_0_0_129_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_129_128_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_129_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_129_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код канала контролируемого параметра.
        /// </summary>
        internal static string Code_0_0_130_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_130_128_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Distributor.Code ; Код канала контролируемого параметра ; 
        ///PotentialMark.Channel.Code ; Код канала контролируемого параметра.
        /// </summary>
        internal static string Code_0_0_130_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_130_128_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_130_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_130_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код разряда контролируемого параметра
        ///Код канала контролируемого параметра
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 1)..
        /// </summary>
        internal static string Code_0_0_130_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_130_129_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Radix.Code
        ///PotentialMark.ItemInfo.Distributor.Code
        ///PotentialMark.ItemInfo.Class.Code ; 
        ///PotentialMark.ItemInfo.Type.Code ; 
        ///PotentialMark.ItemInfo.Type.CodeRadix ; BackItem.Code ; 
        ///[Local].Code ; Код области данных ; PotentialMark.ItemInfo.
        /// </summary>
        internal static string Code_0_0_130_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_130_129_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_130_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_130_129_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код канала контролируемого параметра
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 2).
        /// </summary>
        internal static string Code_0_0_130_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_130_130_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Distributor.Code
        ///PotentialMark.ItemInfo.Class.Code ; 
        ///PotentialMark.ItemInfo.Type.Code ; 
        ///PotentialMark.ItemInfo.Type.CodeRadix ; BackItem.Code ; 
        ///[Local].Code ; Код области данных ; PotentialMark.ItemInfo.
        /// </summary>
        internal static string Code_0_0_130_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_130_130_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_130_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_130_130_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 1)..
        /// </summary>
        internal static string Code_0_0_131_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_131_128_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Class.Code ; 
        ///PotentialMark.ItemInfo.Type.Code ; 
        ///PotentialMark.ItemInfo.Type.CodeRadix ; BackItem.Code ; 
        ///[Local].Code ; Код области данных ; PotentialMark.ItemInfo.
        /// </summary>
        internal static string Code_0_0_131_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_131_128_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_131_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_131_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 2).
        /// </summary>
        internal static string Code_0_0_131_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_131_129_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Class.Code ; 
        ///PotentialMark.ItemInfo.Type.Code ; 
        ///PotentialMark.ItemInfo.Type.CodeRadix ; BackItem.Code ; 
        ///MiddleItem.Code ; Код области данных ; PotentialMark.ItemInfo.
        /// </summary>
        internal static string Code_0_0_131_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_131_129_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_131_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_131_129_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код класса контролируемого параметра
        ///Код типа контролируемого параметра
        ///Код элемента учета (подключения объекта учета 3).
        /// </summary>
        internal static string Code_0_0_131_130_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_131_130_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///PotentialMark.ItemInfo.Class.Code ; 
        ///PotentialMark.ItemInfo.Type.Code ; 
        ///PotentialMark.ItemInfo.Type.CodeRadix ; BackItem.Code ; 
        ///BackItem.InnerItem.Code ; Код области данных ; PotentialMark.ItemInfo.
        /// </summary>
        internal static string Code_0_0_131_130_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_131_130_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_131_130_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_131_130_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 1)..
        /// </summary>
        internal static string Code_0_0_132_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_132_128_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 1) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_132_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_132_128_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_132_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_132_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 2)..
        /// </summary>
        internal static string Code_0_0_132_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 2) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_132_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_132_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 1)..
        /// </summary>
        internal static string Code_0_0_132_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_1_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 1) ; 
        ///MiddleItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_132_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_1_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_132_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 2)..
        /// </summary>
        internal static string Code_0_0_132_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_2_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 2) ; 
        ///BackItem.InnerItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_132_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_2_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_132_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_132_129_2_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 1)..
        /// </summary>
        internal static string Code_0_0_133_128_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 1) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_128_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_128_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 2)..
        /// </summary>
        internal static string Code_0_0_133_128_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_1_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 2) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_128_1_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_1_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_128_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 3)..
        /// </summary>
        internal static string Code_0_0_133_128_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_2_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 3) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_128_2_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_2_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_128_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_2_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 4)..
        /// </summary>
        internal static string Code_0_0_133_128_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_3_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 4) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_128_3_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_3_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_128_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_3_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 5)..
        /// </summary>
        internal static string Code_0_0_133_128_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_4_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 5) ; 
        ///[Local].Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_128_4_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_4_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_128_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_128_4_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 1)..
        /// </summary>
        internal static string Code_0_0_133_129_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 1) ; 
        ///MiddleItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_129_0_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_129_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 2)..
        /// </summary>
        internal static string Code_0_0_133_129_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_1_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 2) ; 
        ///MiddleItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_129_1_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_1_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_129_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 3)..
        /// </summary>
        internal static string Code_0_0_133_129_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_2_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 3) ; 
        ///MiddleItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_129_2_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_2_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_129_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_2_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 4)..
        /// </summary>
        internal static string Code_0_0_133_129_3_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_3_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 4) ; 
        ///MiddleItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_129_3_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_3_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_129_3_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_3_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории объекта учета
        ///Код элемента учета (подключения объекта учета 5)..
        /// </summary>
        internal static string Code_0_0_133_129_4_255_Desc {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_4_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории ; 
        ///BackItem.Code ; Код элемента учета (подключения объекта учета 5) ; 
        ///MiddleItem.Code ; Код области данных ; BackItem.
        /// </summary>
        internal static string Code_0_0_133_129_4_255_Name {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_4_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код категории.
        /// </summary>
        internal static string Code_0_0_133_129_4_255_ShortName {
            get {
                return ResourceManager.GetString("Code_0_0_133_129_4_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Область данных абстрактного параметра ; [HARDWARE_LEVEL];DEFAULTPARAM..
        /// </summary>
        internal static string Code_1_0_0_0_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_0_0_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр .
        /// </summary>
        internal static string Code_1_0_0_0_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_0_0_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Парам.
        /// </summary>
        internal static string Code_1_0_0_0_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_0_0_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; [HARDWARE_LEVEL];3..
        /// </summary>
        internal static string Code_1_0_1_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_1_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория.
        /// </summary>
        internal static string Code_1_0_1_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_1_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_1_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_1_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ; [HARDWARE_LEVEL];6..
        /// </summary>
        internal static string Code_1_0_1_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_1_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала.
        /// </summary>
        internal static string Code_1_0_1_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_1_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз.
        /// </summary>
        internal static string Code_1_0_1_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_1_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение значений параметра в течение интервала интегрирования 29; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 255..
        /// </summary>
        internal static string Code_1_0_13_29_0_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_0_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение значений параметра ; интервал интегрирования ; Цикл интегрирования ; Значения текущего архива.
        /// </summary>
        internal static string Code_1_0_13_29_0_255_Name {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_0_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращ..
        /// </summary>
        internal static string Code_1_0_13_29_0_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_0_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение значений параметра в течение интервала интегрирования 29; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_13_29_1_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_1_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение значений параметра ; интервал интегрирования ; Цикл интегрирования ; Значения фиксации массива i.
        /// </summary>
        internal static string Code_1_0_13_29_1_255_Name {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_1_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращ..
        /// </summary>
        internal static string Code_1_0_13_29_1_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_1_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение значений параметра в течение интервала интегрирования 29; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 1..
        /// </summary>
        internal static string Code_1_0_13_29_2_255_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_2_255_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращение значений параметра ; интервал интегрирования ; Цикл интегрирования ; Значения архива 1.
        /// </summary>
        internal static string Code_1_0_13_29_2_255_Name {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_2_255_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приращ..
        /// </summary>
        internal static string Code_1_0_13_29_2_255_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_13_29_2_255_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория контролируемого параметра в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_13_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_13_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория контролируемого параметра.
        /// </summary>
        internal static string Code_1_0_13_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_13_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_13_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_13_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала контролируемого параметра в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_13_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_13_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала контролируемого параметра.
        /// </summary>
        internal static string Code_1_0_13_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_13_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_13_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_13_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ;  в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_14_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_14_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; .
        /// </summary>
        internal static string Code_1_0_14_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_14_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_14_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_14_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_14_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_14_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ; .
        /// </summary>
        internal static string Code_1_0_14_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_14_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_14_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_14_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; 
        ///в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_21_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_21_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_21_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_21_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_21_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_21_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала 
        ///в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_21_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_21_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_21_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_21_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_21_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_21_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория 
        ///в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_23_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_23_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; .
        /// </summary>
        internal static string Code_1_0_23_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_23_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_23_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_23_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала , в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_23_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_23_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ; .
        /// </summary>
        internal static string Code_1_0_23_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_23_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_23_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_23_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория анализатора ; в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_29_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_29_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_29_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_29_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_29_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_29_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала анализатора в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_29_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_29_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_29_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_29_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_29_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_29_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; 
        ///в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_3_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_3_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_3_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_3_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_3_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_3_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала , 
        ///в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_3_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_3_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_3_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_3_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_3_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_3_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория  в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; .
        /// </summary>
        internal static string Code_1_0_31_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_3_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_31_3_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_3_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория  в течение интервала интегрирования 3; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 1..
        /// </summary>
        internal static string Code_1_0_31_3_0_1_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_3_0_1_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; .
        /// </summary>
        internal static string Code_1_0_31_3_0_1_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_3_0_1_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Катег..
        /// </summary>
        internal static string Code_1_0_31_3_0_1_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_3_0_1_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ; .
        /// </summary>
        internal static string Code_1_0_31_6_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_0_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_0_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_0_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 1..
        /// </summary>
        internal static string Code_1_0_31_6_0_1_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_0_1_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ; .
        /// </summary>
        internal static string Code_1_0_31_6_0_1_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_0_1_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_0_1_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_0_1_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала 
        ///в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 11; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_11_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_11_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ;   ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_11_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_11_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_11_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_11_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ударяющей волны в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 124; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_124_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_124_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ; ударяющей волны ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_124_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_124_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_124_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_124_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 13; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_13_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_13_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_13_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_13_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_13_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_13_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 15; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_15_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_15_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_15_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_15_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_15_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_15_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 3; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_3_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_3_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_3_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_3_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_3_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_3_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 5; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_5_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_5_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_5_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_5_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_5_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_5_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 7; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_7_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_7_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_7_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_7_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_7_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_7_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала  в течение интервала интегрирования 6; [HARDWARE_LEVEL];цикл интегрирования 9; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_31_6_9_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_9_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение канала ;  ;  ; 
        ///.
        /// </summary>
        internal static string Code_1_0_31_6_9_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_9_0_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоз..
        /// </summary>
        internal static string Code_1_0_31_6_9_0_ShortName {
            get {
                return ResourceManager.GetString("Code_1_0_31_6_9_0_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория цифровое представление кода состояния измерений в течение интервала интегрирования 32; [HARDWARE_LEVEL];цикл интегрирования 0 ; [HARDWARE_LEVEL];архивный период 0..
        /// </summary>
        internal static string Code_1_0_32_3_0_0_Desc {
            get {
                return ResourceManager.GetString("Code_1_0_32_3_0_0_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория ; цифровое представление кода состояния измерений ; интервал интегрирования ; Цикл интегрирования ; Значения текущего архива.
        /// </summary>
        internal static string Code_1_0_32_3_0_0_Name {
            get {
                return ResourceManager.GetString("Code_1_0_32_3_0_0_Name", resourceCulture);
            }
        }
    }
}
