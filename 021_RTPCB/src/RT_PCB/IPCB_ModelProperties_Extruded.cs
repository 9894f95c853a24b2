/*
 * Adds int MinZ and MaxZ getters and setters to the base model properties for an extruded shape,
 * with slots bound in declaration order.
 */
using Basic;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("33742F22-A65B-4ADC-BF6B-A3345F75E2AA")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ModelProperties_Extruded : IPCB_ModelProperties_Base
    {
        int GetState_MinZ();

        int GetState_MaxZ();

        void SetState_MinZ([In] int argValue);

        void SetState_MaxZ([In] int argValue);
    }
}
