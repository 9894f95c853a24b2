/*
 * Declares a native list of option sets that managed code can insert into, delete from and query
 * by an options-object id, plus a memory-use figure, through a four-slot IUnknown vtable in
 * declaration order. Options objects cross as COM interface pointers.
 */
namespace RT_PCB
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This Interface represents the CAPI IPCB_OptionsList Interface
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("5EEFDA76-D395-4D33-AA42-FAE9A373253E")]
    public interface IPCB_OptionsList
    {
        
        void Insert([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_AbstractOptions argOptions);
        
        void Delete([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_AbstractOptions argOptions);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_AbstractOptions GetState_OptionSet(TOptionsObjectId argObjectId);
        
        int MemoryUsed();
    }
}
