/*
 * Declares the COM interfaces that turn a board primitive into 3D geometry. BuildGeometry takes a
 * primitive and returns IPCB_GeometryItems, whose items hand out per-layer data. The maker's layer
 * map and material map are read and replaced through GetState_ and SetState_ pairs.
 * IPCB_GeometryMakerLayerMap relates layers and geometry layer types to z values, and
 * IPCB_GeometryMakerLayerFilterLogic answers yes or no for one layer and geometry layer type.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8867550E-1092-40BE-81D4-968B8BD51C37")]
    public interface IPCB_GeometryMaker
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryItems BuildGeometry(
            [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryMakerLayerMap GetState_LayerMap();

        void SetState_LayerMap(
            [MarshalAs(UnmanagedType.Interface)] IPCB_GeometryMakerLayerMap argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryMakerMaterialMap GetState_MaterialMap();

        void SetState_MaterialMap(
            [MarshalAs(UnmanagedType.Interface)] IPCB_GeometryMakerMaterialMap argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("36EA1550-F737-438D-84A2-391741676FA3")]
    public interface IPCB_GeometryMakerLayerFilterLogic
    {
        /// <summary>
        /// DoFilter passes the layer in only and returns its answer as a one-byte flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DoFilter(
            [In] Basic.TV7_Layer argLayer,
            TGeometryLayerType argGType);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9A856819-A908-43B2-A7E2-A7CBC160BCCE")]
    public interface IPCB_GeometryMakerLayerMap
    {
        /// <summary>
        /// GetZCoord turns a z index into a z value, and the two getters below give a layer's top
        /// and bottom z.
        /// </summary>
        int GetZCoord(int argZIndex);

        int GetLayerZTop(Basic.TV7_Layer argLayer);

        int GetLayerZBottom(Basic.TV7_Layer argLayer);

        /// <summary>
        /// GetCount bounds the index passed to GetLayerInfo, which fills in a layer and a geometry
        /// layer type through out parameters and returns a one-byte flag.
        /// </summary>
        int GetCount();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetLayerInfo(
            int argIndex,
            out Basic.TV7_Layer argLayer,
            out TGeometryLayerType argGeometryLayerType);

        /// <summary>
        /// These overloads add a geometry layer type to the earlier GetLayerZTop and
        /// GetLayerZBottom. Each overload takes its own vtable slot in declaration order, so both
        /// forms must stay where they are.
        /// </summary>
        int GetLayerZTop(
            Basic.TV7_Layer argLayer,
            TGeometryLayerType argGeometryLayerType);

        int GetLayerZBottom(
            Basic.TV7_Layer argLayer,
            TGeometryLayerType argGeometryLayerType);
    }
}
