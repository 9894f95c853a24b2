/*
 * Declares an IUnknown-based COM interface, identified by its GUID, holding eight parameterless
 * void methods. Their numeric suffixes 0 to 7 match their declaration order and so their vtable
 * slots after IUnknown's three.
 */
using System;
using System.Runtime.InteropServices;
using RT_SchDataModel;

namespace SCHInterfaces
{
    /// <summary>
    /// Interface IPlaceArrayInfo
    /// </summary>
    [System.Runtime.InteropServices.Guid("1D044BE2-FE71-42F5-B92D-F18ED774268E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPlaceArrayInfo
    {
        void DoNotUse_GetState_IncA_0();
        void DoNotUse_GetState_IncB_1();
        void DoNotUse_GetState_IncRemoveLeadingZero_2();
        void DoNotUse_GetState_Count_3();
        void DoNotUse_GetState_OffsetX_4();
        void DoNotUse_GetState_OffsetY_5();
        void DoNotUse_Setup_6();
        void DoNotUse_Init_7();
    }
}
