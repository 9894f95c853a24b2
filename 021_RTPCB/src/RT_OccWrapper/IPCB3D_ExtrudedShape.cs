/*
 * Adds outline, hole, cut and height methods to the extruded shape interface; InitOutline, AddHole
 * and AddCut each take an outline object.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("C57D7AED-9E51-4B95-816C-2342E14F01FF")
    ]
    public interface IPCB3D_ExtrudedShape : ViewWrapperLib_TLB.IPCB3D_ExtrudedShape
    {
        /// <summary>
        /// Typed as Object, so any COM interface pointer is accepted and no type is checked at
        /// compile time.
        /// </summary>
        void InitOutline([ In, MarshalAs(UnmanagedType.Interface) ] Object  argpIPCB3D_Outline);
        void AddHole([ In, MarshalAs(UnmanagedType.Interface) ] Object  argpIPCB3D_Outline);
        void FillGlobalShape();
        double Get_Height();
        void Set_Height(double argpVal);
        [ return: MarshalAs(UnmanagedType.VariantBool) ]
        bool Get_NoHeight();
        void Set_NoHeight([ MarshalAs(UnmanagedType.VariantBool) ] bool argpVal);
        void AddCut([ In, MarshalAs(UnmanagedType.Interface) ] Object  argpIPCB3D_Outline);
    }
}
