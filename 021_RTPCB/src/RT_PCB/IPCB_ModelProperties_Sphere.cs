/*
 * Adds one int radius getter and setter to the base model properties for a sphere, with slots
 * bound in declaration order.
 */
using Basic;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("F378ECA3-EE51-4F41-A626-640A0DF82D7C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ModelProperties_Sphere : IPCB_ModelProperties_Base
    {
        int GetState_Radius();

        void SetState_Radius([In] int argValue);
    }
}
