/*
 * Extends the view library's composite shell interface with two extra COM methods.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("83CC3FE0-DCF3-4D2B-8D55-88F2E6828665")
    ]
    public interface IPCB3D_CompositeShell : ViewWrapperLib_TLB.IPCB3D_CompositeShell
    {
        /// <summary>
        /// Any COM object passes here as an untyped interface pointer.
        /// </summary>
        void AddShape([ In, MarshalAs(UnmanagedType.Interface) ] Object  argpPCB3D_Shape);
        void FillGlobalShape();
    }
}
