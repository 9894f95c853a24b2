/*
 * Adds int radius and height getters and setters to the base model properties for a cylinder, with
 * slots bound in declaration order.
 */
using Basic;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("1A11B648-7315-452C-9976-8725943FB411")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ModelProperties_Cylinder : IPCB_ModelProperties_Base
    {
        int GetState_Radius();

        int GetState_Height();

        void SetState_Radius([In] int argValue);

        void SetState_Height([In] int argValue);
    }
}
