using System;

using System.Runtime.InteropServices;

namespace RT_OccWrapper
{
    /// <summary>
    /// Extends the base IOCCDocument. The placeholder members only reserve vtable slots 0 to 8 so
    /// that native offsets stay stable. Do not remove or reorder them.
    /// </summary>
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("ECDF5666-835C-49FC-A5F8-29659AE6D72D")
    ]
    public interface IOCCDocument : ViewWrapperLib_TLB.IOCCDocument
    {
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetShape_0();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetShapeByLabel_1();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetShapeByLabelName_2();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetFreeShapeLabels_3();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetTopLevelShapeLabels_4();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_GetLabelName_5();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_LoadFromStep_6();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_SaveToFile_7();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_LoadFromFile_8();
    }
}
