// The module's images (blank placeholders) and the editors' help texts (Resources.resx).
namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static System.Drawing.Bitmap MetaData {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MetaData", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap XpFolderClosed {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("XpFolderClosed", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Symbol16x14 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Symbol16x14", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap PaintObject16x14 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PaintObject16x14", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap EditTable {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("EditTable", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Flag {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Flag", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Factory {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Factory", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Note16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Note16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Tools {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tools", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Zeichenbobjekt {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Zeichenbobjekt", resourceCulture))); }
        }
        
        internal static string CountryEditorHelp {
            get { return ResourceManager.GetString("CountryEditorHelp", resourceCulture); }
        }
        
        internal static string RegionEditorHelp {
            get { return ResourceManager.GetString("RegionEditorHelp", resourceCulture); }
        }
        
        internal static string NetworkOperatorEditorHelp {
            get { return ResourceManager.GetString("NetworkOperatorEditorHelp", resourceCulture); }
        }
        
        internal static string EnergySupplierEditorHelp {
            get { return ResourceManager.GetString("EnergySupplierEditorHelp", resourceCulture); }
        }
        
        internal static string DataTypeEditorHelp {
            get { return ResourceManager.GetString("DataTypeEditorHelp", resourceCulture); }
        }
        
        internal static string DefaultCollectionEditorHelp {
            get { return ResourceManager.GetString("DefaultCollectionEditorHelp", resourceCulture); }
        }
        
        internal static string PaintObjectEditorHelp {
            get { return ResourceManager.GetString("PaintObjectEditorHelp", resourceCulture); }
        }
        
        internal static string SymbolEditorHelp {
            get { return ResourceManager.GetString("SymbolEditorHelp", resourceCulture); }
        }
    }
}
