/*
 * Declares an IUnknown-based COM interface of four hooks placed before and after batch and
 * clustered processing, each receiving a context object and a parameter text buffer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C2055EC4-1919-4FB8-8F57-FDB2316CB41F")]
    public interface IPCB_ProcessControl
    {
        //------------------------------------------------------------------------------------------------------------ Methods.
        void PostProcess_Clustered([In, MarshalAs(UnmanagedType.Interface)] object argContext, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void PreProcess_Clustered([In, MarshalAs(UnmanagedType.Interface)] object argContext, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void PostBatchProcess([In, MarshalAs(UnmanagedType.Interface)] object argContext, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        void PreBatchProcess([In, MarshalAs(UnmanagedType.Interface)] object argContext, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    }
}
