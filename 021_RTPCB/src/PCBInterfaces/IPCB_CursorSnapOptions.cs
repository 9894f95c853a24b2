/*
 * Declares the COM interface for cursor snapping settings: grid, object-guide, manual-guide and
 * point-guide snapping, an electrical grid with its range, multiplier and flags, and near and far
 * object sets. Apart from the tree-state settings at the end, each GetState_ getter has a matching
 * SetState_ setter of the same type. Snapping entities can be read or written either as a whole
 * set or one entity at a time.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1D83111B-5038-4FE5-956A-8B497F75A152")]
    public interface IPCB_CursorSnapOptions
    {
        /// <summary>
        /// Every bool return and argument in this interface is marshaled as a single byte (I1)
        /// rather than the four-byte default, so both sides must agree on that width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GridSnapEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ObjectGuideSnapEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ManualGuideSnapEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PointGuideEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ElectricalGridEnabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ElectricalGridUseAllLayers();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ElectricalGridSnapToBoardOutline();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ElectricalGridSnapToArcCenters();

        /// <summary>
        /// The range and the near distance are plain ints and the multiplier is a double, and the
        /// declaration places no range checks on them.
        /// </summary>
        int GetState_ElectricalGridRange();

        double GetState_ElectricalGridMult();

        int GetState_NearDistance();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_NearObjectsEnabled();

        /// <summary>
        /// Near and far snapping each have an enable flag and an object set, and these are read and
        /// written separately.
        /// </summary>
        RT_PCB.TObjectSet GetState_NearObjectSet();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FarObjectsEnabled();

        RT_PCB.TObjectSet GetState_FarObjectSet();

        void SetState_GridSnapEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ObjectGuideSnapEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ManualGuideSnapEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PointGuideEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ElectricalGridEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ElectricalGridUseAllLayers([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ElectricalGridSnapToBoardOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ElectricalGridSnapToArcCenters([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ElectricalGridRange(int argValue);

        void SetState_ElectricalGridMult(double argValue);

        void SetState_NearDistance(int argValue);

        void SetState_NearObjectsEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_NearObjectSet(RT_PCB.TObjectSet argValue);

        void SetState_FarObjectsEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_FarObjectSet(RT_PCB.TObjectSet argValue);

        RT_PCB.TSnappingEntitySet GetState_SnappingEntitySet();

        void SetState_SnappingEntitySet(RT_PCB.TSnappingEntitySet argValue);

        /// <summary>
        /// These are the per-entity accessors: the getter takes the entity to test, and the setter
        /// takes the entity plus its new flag, alongside the whole-set accessors above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SnappingEntity(RT_PCB.TSnappingEntity argSnappingEntity);

        void SetState_SnappingEntity(RT_PCB.TSnappingEntity argSnappingEntity, [MarshalAs(UnmanagedType.I1), In] bool argValue);

        /// <summary>
        /// The three-state storage comes back as an interface from another library, and this
        /// interface offers no setter for it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ThreeStatesSettingStorage.IUserThreeStatesSettingStorage GetState_SnappingTreeStateSettings();
    }
}
