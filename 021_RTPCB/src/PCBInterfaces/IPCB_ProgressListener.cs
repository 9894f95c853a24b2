/*
 * Declares an IUnknown-based COM interface whose four parameterless methods hold their vtable
 * slots in declaration order, so that order must stay fixed.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace PCBInterfaces
{
    [ComVisible(true)]
    [Guid("F39FD501-5268-4318-8BC0-B3BC420F97A8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ProgressListener
    {
        void DoNotUse_InitPercent_0();
        void DoNotUse_UpdatePercent_1();
        void DoNotUse_ResetPercent_2();
        void DoNotUse_IsCancelled_3();
    }
}
