/*
 * Adds inner radius, outer radius, height and no-height settings to the cylinder shape, each as a
 * separate Get_/Set_ method pair, plus FillGlobalShape.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("08CD0A37-7E0A-4624-8240-4440DA917541")
    ]
    public interface IPCB3D_CylinderShape : ViewWrapperLib_TLB.IPCB3D_CylinderShape
    {
        double Get_InnerRadius();
        void Set_InnerRadius(double argpVal);
        double Get_OuterRadius();
        void Set_OuterRadius(double argpVal);
        double Get_Height();
        void Set_Height(double argpVal);
        void FillGlobalShape();
        /// <summary>
        /// VariantBool marshals as a 16-bit value where true is -1.
        /// </summary>
        [ return: MarshalAs(UnmanagedType.VariantBool) ]
        bool Get_NoHeight();
        void Set_NoHeight([ MarshalAs(UnmanagedType.VariantBool) ] bool argpVal);
    }
}
