using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace OblaVia {

    /// <summary>
    /// Implementation of the delegate TAFSManagerConnectionEvent as a struct,
    /// that can be directly passed to DLL functions.
    /// </summary>
    public struct TAFSManagerConnectionEventMethod {
        /// <summary>
        /// Both pointers are zero, so Allocated returns false for this instance.
        /// </summary>
        public static readonly TAFSManagerConnectionEventMethod Zero = new TAFSManagerConnectionEventMethod(IntPtr.Zero, IntPtr.Zero);
    
        /// <summary>
        /// Code must come before Data, since structs use sequential layout by default and the
        /// native side reads this as a code/data pair.
        /// </summary>
        public IntPtr Code;
        public IntPtr Data;
    
        public TAFSManagerConnectionEventMethod(IntPtr code, IntPtr data) {
            Code = code;
            Data = data;
        }
        
        public TAFSManagerConnectionEventMethod(TAFSManagerConnectionEvent method) {
            MethodDelegate methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            GCHandle.Alloc(methodDelegate);
            Code = Marshal.GetFunctionPointerForDelegate<MethodDelegate>(methodDelegate);
            // Data stays zero because the wrapped delegate needs no native context pointer.
            Data = IntPtr.Zero;
        }
    
        /// <summary>
        /// Code must be non-zero. Check Allocated first, because converting a zero pointer to a
        /// delegate throws.
        /// </summary>
        public void Invoke(bool AConnected) {
            ((MethodDelegate)Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data, AConnected);
        }
        
        /// <summary>
        /// Only Code is checked, because a zero Data is valid for wrappers built from managed
        /// delegates.
        /// </summary>
        public bool Allocated() {
            return Code != IntPtr.Zero;
        }
        
        /// <summary>
        /// Signature matches the native method: the data pointer comes first, then the event
        /// arguments. AConnected is marshalled as a one-byte boolean, not the default four-byte
        /// Win32 BOOL.
        /// </summary>
        private delegate void MethodDelegate([In]IntPtr self, 
                                            [MarshalAs(UnmanagedType.I1)]bool AConnected);
    
    
        private static MethodDelegate CreateMethodDelegate(TAFSManagerConnectionEvent method) {
            // The native side always passes its data pointer as the first argument, but the
            // wrapped delegate already carries its own target, so self is ignored here.
            return (IntPtr self, bool AConnected) => {
                method(AConnected);
            };
        }
    }
    
    /// <summary>
    /// Implementation of the delegate TProgressEvent as a struct,
    /// that can be directly passed to DLL functions.
    /// </summary>
    public struct TProgressEventMethod {
        public static readonly TProgressEventMethod Zero = new TProgressEventMethod(IntPtr.Zero, IntPtr.Zero);
    
        public IntPtr Code;
        public IntPtr Data;
    
        public TProgressEventMethod(IntPtr code, IntPtr data) {
            Code = code;
            Data = data;
        }
        
        public TProgressEventMethod(TProgressEvent method) {
            MethodDelegate methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            GCHandle.Alloc(methodDelegate);
            Code = Marshal.GetFunctionPointerForDelegate<MethodDelegate>(methodDelegate);
            Data = IntPtr.Zero;
        }
    
        public void Invoke() {
            ((MethodDelegate)Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data);
        }
        
        public bool Allocated() {
            return Code != IntPtr.Zero;
        }
        
        private delegate void MethodDelegate([In]IntPtr self);
    
    
        private static MethodDelegate CreateMethodDelegate(TProgressEvent method) {
            return (IntPtr self) => {
                method();
            };
        }
    }
    
    /// <summary>
    /// Implementation of the delegate TExporterProcessGridDataSourceHandler as a struct,
    /// that can be directly passed to DLL functions.
    /// </summary>
    public struct TExporterProcessGridDataSourceHandlerMethod {
        public static readonly TExporterProcessGridDataSourceHandlerMethod Zero = new TExporterProcessGridDataSourceHandlerMethod(IntPtr.Zero, IntPtr.Zero);
    
        public IntPtr Code;
        public IntPtr Data;
    
        /// <summary>
        /// Wraps an existing native code/data pair without checking either pointer.
        /// </summary>
        public TExporterProcessGridDataSourceHandlerMethod(IntPtr code, IntPtr data) {
            Code = code;
            Data = data;
        }
        
        public TExporterProcessGridDataSourceHandlerMethod(TExporterProcessGridDataSourceHandler method) {
            MethodDelegate methodDelegate = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            GCHandle.Alloc(methodDelegate);
            Code = Marshal.GetFunctionPointerForDelegate<MethodDelegate>(methodDelegate);
            Data = IntPtr.Zero;
        }
    
        public void Invoke(IEDMS_WideStringsList ADataSource) {
            ((MethodDelegate)Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data, ADataSource);
        }
        
        public bool Allocated() {
            return Code != IntPtr.Zero;
        }
        
        /// <summary>
        /// ADataSource is marshalled as a COM interface pointer, which matches the native method's
        /// interface argument.
        /// </summary>
        private delegate void MethodDelegate([In]IntPtr self, 
                                            [MarshalAs(UnmanagedType.Interface)]IEDMS_WideStringsList ADataSource);
    
    
        private static MethodDelegate CreateMethodDelegate(TExporterProcessGridDataSourceHandler method) {
            return (IntPtr self, IEDMS_WideStringsList ADataSource) => {
                method(ADataSource);
            };
        }
    }
}
