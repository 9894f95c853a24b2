/*
 * Declares a COM interface whose seven members are all parameterless DoNotUse_ methods, so through
 * this declaration it only fixes a seven-slot vtable layout behind its Guid.
 */
namespace SCHInterfaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents the _INetUnderliner Interface
    /// </summary>
    [ComVisible(true)]
    [Guid("A5638B38-7597-41F9-9825-239B0452676C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INetUnderliner {
        
        /// <summary>
        /// The suffixes 0 to 6 match declaration order, which is slot order; each slot must stay in
        /// place even though none of them passes any data.
        /// </summary>
        void DoNotUse_GetState_CurrentUnderlineColor_0();
        
        void DoNotUse_GetState_ConnectivityScope_1();
        
        void DoNotUse_SetState_ConnectivityScope_2();
        
        void DoNotUse_AddOrRemoveNetUnderline_3();
        
        void DoNotUse_ResetAll_4();
        
        void DoNotUse_ToggleToNextUnderlineColor_5();
        
        void DoNotUse_ToggleToNextConnectivityScope_6();
    }
}
