namespace Melnotro.SimData.DocumentViews.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
		internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melnotro.SimData.DocumentViews.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Command_AddWaveToPlot {
            get {
                return ResourceManager.GetString("Command_AddWaveToPlot", resourceCulture);
            }
        }
        
        public static string Command_CopyAllData {
            get {
                return ResourceManager.GetString("Command_CopyAllData", resourceCulture);
            }
        }
        
        public static string Command_CopyCursorData {
            get {
                return ResourceManager.GetString("Command_CopyCursorData", resourceCulture);
            }
        }
        
        public static string Command_CopyWaveformData {
            get {
                return ResourceManager.GetString("Command_CopyWaveformData", resourceCulture);
            }
        }
        
        public static string Command_SourceData {
            get {
                return ResourceManager.GetString("Command_SourceData", resourceCulture);
            }
        }
    }
}
