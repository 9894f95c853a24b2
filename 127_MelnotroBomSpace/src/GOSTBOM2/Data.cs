/*
 * Strongly typed, generated access to the resources embedded in this assembly under the base name
 * "GOSTBOM2.Data". One ResourceManager is created on first use and cached in a static field. Each
 * property looks up its entry by a fixed key, using the Culture override if one is set. It returns
 * the entry as a byte array, or as a string for options. The binary entries are named by sheet
 * size and dimensions, each in a Form_1 and a Form_2a variant, plus one entry named T_FLEX_Type_A.
 */
namespace GOSTBOM2 {
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// These attributes mark the class as tool-generated, and the debugger steps over its members.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Data {
        
        /// <summary>
        /// Null until the ResourceManager getter first runs, and then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this is null, lookups use the thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Data() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // This lazy creation has no lock. Threads racing here may each build a manager,
                // and whichever assignment lands last is kept.
                if ((resourceMan == null)) {
                    // The base name must match the embedded resource name. If it does not, the
                    // first lookup throws MissingManifestResourceException rather than this line.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GOSTBOM2.Data", typeof(Data).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // A new culture affects every later property read, across all threads, because the
                // field is static.
                resourceCulture = value;
            }
        }
        
        internal static byte[] A0_1189x841_Form_1 {
            get {
                // GetObject returns null for a missing key, and the cast passes null through. An
                // entry of another type would throw InvalidCastException here.
                object obj = ResourceManager.GetObject("A0_1189x841_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A0_1189x841_Form_2a {
            get {
                // Form_2a counterpart of the entry above. Each sheet size has both variants, under
                // separate keys.
                object obj = ResourceManager.GetObject("A0_1189x841_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A1_594x841_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A1_594x841_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A1_594x841_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A1_594x841_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        /// Same A1 sheet with the dimensions in the other order (841x594 against 594x841). This is
        /// a distinct key and entry, not a rotated copy.
        /// </summary>
        internal static byte[] A1_841x594_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A1_841x594_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A1_841x594_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A1_841x594_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A2_420x594_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A2_420x594_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A2_420x594_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A2_420x594_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A2_594x420_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A2_594x420_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A2_594x420_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A2_594x420_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A3_297x420_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A3_297x420_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A3_297x420_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A3_297x420_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A3_420x297_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A3_420x297_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A3_420x297_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A3_420x297_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A4_210x297_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A4_210x297_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A4_210x297_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A4_210x297_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        /// Width 630 is three times the A4 short side of 210, with height 297.
        /// </summary>
        internal static byte[] A4x3_630x297_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A4x3_630x297_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A4x3_630x297_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A4x3_630x297_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A4x4_841x297_Form_1 {
            get {
                object obj = ResourceManager.GetObject("A4x4_841x297_Form_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] A4x4_841x297_Form_2a {
            get {
                object obj = ResourceManager.GetObject("A4x4_841x297_Form_2a", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        /// This is the only text entry. GetString throws InvalidOperationException if the stored
        /// value is not a string.
        /// </summary>
        internal static string options {
            get {
                return ResourceManager.GetString("options", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read the same way as the sheet entries; a missing key yields null.
        /// </summary>
        internal static byte[] T_FLEX_Type_A {
            get {
                object obj = ResourceManager.GetObject("T_FLEX_Type_A", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
