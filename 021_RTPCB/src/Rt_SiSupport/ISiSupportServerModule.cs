/*
 * Declares an IUnknown-based COM interface with one slot, which builds a signal integrity pin
 * model from a BSTR parameter string and returns it as an interface pointer.
 */
namespace Rt_SiSupport {
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("B4CE6EAA-E7B3-4058-8FED-5F735EEB48ED")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISiSupportServerModule {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_SignalIntegrity.ISiPinModel CreateSiPinModel([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParams);
    }
}
