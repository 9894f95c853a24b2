using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces {
    /// <summary>The ITransformPinNameToPortName interface.</summary>
    /// <remarks>Provides a function to transform a pin name to a port name.</remarks>
    [Guid("69A56A1B-38C9-4E2C-9277-4779BDFBD71E")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITransformPinNameToPortName {
        /// <summary>Clear function</summary>
        void Clear();

        /// <summary>GetPortNameForPin function</summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPortNameForPin([In, MarshalAs(UnmanagedType.Interface)] ISchPin argPin);
    }
}
