// Host layer tables of RT_PCB that the parts refer to; each set is taken from the ranges of
// TV6_Layer / TLayerPartition it names (cf. the V3 bounds in Pcbtypes/xPCBTypes Consts).
namespace RT_PCB
{
    public class Consts
    {
        // V6 layer bounds, in the ordinal order of TV6_Layer.
        public const TV6_Layer V6_MinLayer = TV6_Layer.eV6_TopLayer;
        public const TV6_Layer V6_MaxLayer = TV6_Layer.eV6_ViaHoleLayer;
        public const TV6_Layer V6_MaxRouteLayer = TV6_Layer.eV6_BottomLayer;
        public const TV6_Layer V6_MaxBoardLayer = TV6_Layer.eV6_MultiLayer;
        /// <summary>
        /// The layers after the multi layer (connect, background, DRC, highlight, grids, holes)
        /// cannot be edited.
        /// </summary>
        public const TV6_Layer V6_cMaxEditableLayer = TV6_Layer.eV6_MultiLayer;
        /// <summary>
        /// The board's layer warehouse holds the electrical and mechanical layers; the last of them
        /// in V6 order is mechanical 16.
        /// </summary>
        public const TV6_Layer V6_MaxWarehouseLayer = TV6_Layer.eV6_Mechanical16;
        public const TV6_Layer V6_kMinInternalPlane = TV6_Layer.eV6_InternalPlane1;
        public const TV6_Layer V6_kMaxInternalPlane = TV6_Layer.eV6_InternalPlane16;
        public const TV6_Layer V6_MinMechanicalLayer = TV6_Layer.eV6_Mechanical1;
        public const TV6_Layer V6_MaxMechanicalLayer = TV6_Layer.eV6_Mechanical16;

        /// <summary>
        /// Top, mid layers 1 to 30 and bottom: the 32 signal values.
        /// </summary>
        public static readonly TV6_Layer[] V6_SignalLayers = V6_Range(TV6_Layer.eV6_TopLayer, V6_MaxRouteLayer);
        public static readonly TV6_Layer[] V6_cMidLayers = V6_Range(TV6_Layer.eV6_MidLayer1, TV6_Layer.eV6_MidLayer30);
        public static readonly TV6_Layer[] V6_InternalPlanes = V6_Range(V6_kMinInternalPlane, V6_kMaxInternalPlane);
        public static readonly TV6_Layer[] V6_MechanicalLayers = V6_Range(V6_MinMechanicalLayer, V6_MaxMechanicalLayer);
        public static readonly TV6_Layer[] V6_MultiLayers = { TV6_Layer.eV6_MultiLayer };
        public static readonly TV6_Layer[] V6_OverlayLayers = { TV6_Layer.eV6_TopOverlay, TV6_Layer.eV6_BottomOverlay };
        public static readonly TV6_Layer[] V6_SolderMaskLayers = { TV6_Layer.eV6_TopSolder, TV6_Layer.eV6_BottomSolder };

        // V7 layer sets by partition.
        public static readonly TLayerPartition[] V7_SignalLayers = { TLayerPartition.eV7_TopLayer, TLayerPartition.eMidLayers, TLayerPartition.eV7_BottomLayer };
        public static readonly TLayerPartition[] V7_MidLayers = { TLayerPartition.eMidLayers };
        public static readonly TLayerPartition[] V7_InternalPlanes = { TLayerPartition.eInternalPlaneLayers };
        public static readonly TLayerPartition[] V7_InternalPlaneLayers = { TLayerPartition.eInternalPlaneLayers };
        public static readonly TLayerPartition[] V7_MechanicalLayers = { TLayerPartition.eMechanicalLayers };
        public static readonly TLayerPartition[] V7_MultiLayer = { TLayerPartition.eV7_MultiLayer };
        public static readonly TLayerPartition[] V7_MultiLayers = { TLayerPartition.eV7_MultiLayer };
        public static readonly TLayerPartition[] V7_OverlayLayers = { TLayerPartition.eV7_TopOverlay, TLayerPartition.eV7_BottomOverlay };
        public static readonly TLayerPartition[] V7_SolderMaskLayers = { TLayerPartition.eV7_TopSolder, TLayerPartition.eV7_BottomSolder };
        public static readonly TLayerPartition[] V7_PasteMaskLayers = { TLayerPartition.eV7_TopPaste, TLayerPartition.eV7_BottomPaste };
        /// <summary>
        /// Layers drawn in the negative: the planes and the solder masks.
        /// </summary>
        public static readonly TLayerPartition[] V7_InvertedLayers = { TLayerPartition.eInternalPlaneLayers, TLayerPartition.eV7_TopSolder, TLayerPartition.eV7_BottomSolder };

        /// <summary>
        /// The view's own layers (connect line, background, DRC, highlight, grids, holes, pad master
        /// plots) and no layer; the same list V7_Layer.IsEditable rejects.
        /// </summary>
        public static readonly TLayerPartition[] V7_NonEditableLayers =
        {
            TLayerPartition.eV7_NoLayer, TLayerPartition.eV7_ConnectLayer, TLayerPartition.eV7_BackGroundLayer, TLayerPartition.eV7_DRCErrorLayer,
            TLayerPartition.eV7_DRCDetailLayer, TLayerPartition.eV7_HighlightLayer, TLayerPartition.eV7_GridColor1, TLayerPartition.eV7_GridColor10,
            TLayerPartition.eV7_PadHoleLayer, TLayerPartition.eV7_ViaHoleLayer, TLayerPartition.eV7_TopPadMasterPlot, TLayerPartition.eV7_BottomPadMasterPlot
        };

        /// <summary>
        /// Every board layer partition: top layer to the connect layer (as the V6 list runs) and the
        /// dielectric and coverlay partitions, without no layer and the view's own layers.
        /// </summary>
        public static readonly TLayerPartition[] V7_AllLayers =
        {
            TLayerPartition.eV7_TopLayer, TLayerPartition.eMidLayers, TLayerPartition.eV7_BottomLayer, TLayerPartition.eInternalPlaneLayers,
            TLayerPartition.eMechanicalLayers, TLayerPartition.eV7_TopOverlay, TLayerPartition.eV7_BottomOverlay, TLayerPartition.eV7_TopPaste,
            TLayerPartition.eV7_BottomPaste, TLayerPartition.eV7_TopSolder, TLayerPartition.eV7_BottomSolder, TLayerPartition.eV7_DrillGuide,
            TLayerPartition.eV7_KeepOutLayer, TLayerPartition.eV7_DrillDrawing, TLayerPartition.eV7_MultiLayer, TLayerPartition.eV7_ConnectLayer,
            TLayerPartition.eMidDielectricLayers, TLayerPartition.eTopCoverlayOutlineLayers, TLayerPartition.eBottomCoverlayOutlineLayers
        };

        /// <summary>
        /// The view's layers that have no visibility switch.
        /// </summary>
        public static readonly TLayerPartition[] cAlwaysVisibleLayers =
        {
            TLayerPartition.eV7_BackGroundLayer, TLayerPartition.eV7_DRCErrorLayer, TLayerPartition.eV7_DRCDetailLayer, TLayerPartition.eV7_HighlightLayer
        };

        /// <summary>
        /// Layers with nothing physical to show in 3D: drill and keep-out drawings, the connect
        /// lines and the view's own layers.
        /// </summary>
        public static readonly TLayerPartition[] V7_NotActiveIn3D =
        {
            TLayerPartition.eV7_DrillGuide, TLayerPartition.eV7_KeepOutLayer, TLayerPartition.eV7_DrillDrawing, TLayerPartition.eV7_ConnectLayer,
            TLayerPartition.eV7_BackGroundLayer, TLayerPartition.eV7_DRCErrorLayer, TLayerPartition.eV7_HighlightLayer, TLayerPartition.eV7_GridColor1,
            TLayerPartition.eV7_GridColor10, TLayerPartition.eV7_PadHoleLayer, TLayerPartition.eV7_ViaHoleLayer, TLayerPartition.eV7_TopPadMasterPlot,
            TLayerPartition.eV7_BottomPadMasterPlot, TLayerPartition.eV7_DRCDetailLayer
        };

        private static TV6_Layer[] V6_Range(TV6_Layer first, TV6_Layer last)
        {
            var layers = new TV6_Layer[(int)last - (int)first + 1];
            for (int i = 0; i < layers.Length; i++)
                layers[i] = (TV6_Layer)((int)first + i);
            return layers;
        }
    }
}
