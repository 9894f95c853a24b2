using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    /// <summary>
    /// These ten placeholders, numbered 0 to 9, keep the vtable offsets of IPCB3D_Face fixed after
    /// its base interface. Keep their count and order unchanged.
    /// </summary>
    [ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("4E42303E-7174-499F-9AA3-4E0E72240F8E")
    ]
    public interface IPCB3D_Face : ViewWrapperLib_TLB.IPCB3D_Face
    {
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetFaceSurfaceType_0();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_FirstUParameter_1();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_LastUParameter_2();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_FirstVParameter_3();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_LastVParameter_4();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetPoint_5();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetPlane_6();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetCylinder_7();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetCone_8();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetSphere_9();
    }
}
