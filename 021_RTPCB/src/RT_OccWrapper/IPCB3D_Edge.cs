using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    /// <summary>
    /// These placeholders reserve slots 0 to 8 after the base IPCB3D_Edge methods. Removing them
    /// would shift any later members.
    /// </summary>
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("929BB935-44BD-4187-B515-761439295AE6")
    ]
    public interface IPCB3D_Edge : ViewWrapperLib_TLB.IPCB3D_Edge
    {
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_FirstParameter_0();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_LastParameter_1();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetEdgeCurveType_2();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetCircle_3();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetPoint_4();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_Tesselate_5();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_TesselatePointCount_6();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetTesslatePoint_7();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetLine_8();
    }
}
