using System;
using System.Runtime.InteropServices;

namespace RT_Security
{
    /// <summary>
    /// A code and data pointer pair that lets native code call a managed check. Code equal to
    /// IntPtr.Zero means no method is assigned, as tested by Allocated and used by Zero.
    /// </summary>
    public struct TCheckTechnologySetSupportFuncMethod
    {
        public IntPtr Code;

        public IntPtr Data;

        /// <summary> Create the Method from a code and data pointer </summary>
        /// <remarks> To create a method compatible with a typed procedural variable the data
        /// parameter must be an object and the code must be a reference to a static method taking
        /// an additional first param of a reference to the containing class. </remarks>
        public TCheckTechnologySetSupportFuncMethod(IntPtr code, IntPtr data)
        {
            Code = code;
            Data = data;
        }

        /// <summary> Create the method from a implementing object instance </summary>
        public TCheckTechnologySetSupportFuncMethod(TCheckTechnologySetSupportFunc method)
        {
            // The wrapper ignores its first parameter, so Data stays IntPtr.Zero.
            MethodDelegate wrapper = CreateMethodDelegate(method);
            // Kept alive for the process lifetime, since native code may call it at any time.
            GCHandle.Alloc(wrapper);
            Code = Marshal.GetFunctionPointerForDelegate(wrapper);
            Data = IntPtr.Zero;
        }
        /// <summary>
        /// Rebuilds a delegate from Code on every call and passes Data as the first argument. With
        /// Code zero this throws, so check Allocated first.
        /// </summary>
        public void Invoke(string ATechnologySet)
            => ((MethodDelegate)Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate)))(Data, ATechnologySet);

        public Boolean Allocated()
            => Code != IntPtr.Zero;

        private static MethodDelegate CreateMethodDelegate(TCheckTechnologySetSupportFunc method)
            => delegate(IntPtr self, string ATechnologySet)
                   { method(ATechnologySet); }
        ;

        /// <summary> A null or unallocated method </summary>
        public readonly static TCheckTechnologySetSupportFuncMethod Zero = new TCheckTechnologySetSupportFuncMethod(IntPtr.Zero, IntPtr.Zero);

        /// <summary>
        /// The string crosses as a BSTR, so the native side must pass a BSTR, not a plain character
        /// pointer.
        /// </summary>
        private delegate void MethodDelegate([In] IntPtr self,
                                                            [In, MarshalAs(UnmanagedType.BStr)] string ATechnologySet);
    }
}
