/*
 * Byte-backed enumerations for plot layers, view configuration kinds, display units, view state,
 * netlist-change warning answers, and the window center and extents coordinates to change. Each
 * member has an explicit value, so the stored byte stays the same even if members are reordered.
 */
namespace xPCBTypes
{
    /// <summary>
    /// Values run without gaps from 0 to 53. Copper layers take 1 to 16 (top, fourteen mid layers,
    /// bottom), and the overlay, paste, solder, plane, drill, keep-out, mechanical and pad master
    /// layers follow.
    /// </summary>
    public enum TV3_PlotLayer : byte
    {
        /// <summary>
        /// Because this member is 0, an unassigned field of this type reads as the null plot.
        /// </summary>
        eV3_NullPlot = 0,
        eV3_TopLayerPlot = 1,
        eV3_MidLayer1Plot = 2,
        eV3_MidLayer2Plot = 3,
        eV3_MidLayer3Plot = 4,
        eV3_MidLayer4Plot = 5,
        eV3_MidLayer5Plot = 6,
        eV3_MidLayer6Plot = 7,
        eV3_MidLayer7Plot = 8,
        eV3_MidLayer8Plot = 9,
        eV3_MidLayer9Plot = 10,
        eV3_MidLayer10Plot = 11,
        eV3_MidLayer11Plot = 12,
        eV3_MidLayer12Plot = 13,
        eV3_MidLayer13Plot = 14,
        eV3_MidLayer14Plot = 15,
        eV3_BottomLayerPlot = 16,
        eV3_TopOverlayPlot = 17,
        eV3_BottomOverlayPlot = 18,
        eV3_TopPastePlot = 19,
        eV3_BottomPastePlot = 20,
        eV3_TopSolderPlot = 21,
        eV3_BottomSolderPlot = 22,
        eV3_InternalPlane1Plot = 23,
        eV3_InternalPlane2Plot = 24,
        eV3_InternalPlane3Plot = 25,
        eV3_InternalPlane4Plot = 26,
        /// <summary>
        /// Drill drawing members mirror these drill guide members, 15 higher: 27 maps to 42 and 36
        /// maps to 51.
        /// </summary>
        eV3_DrillGuide_Top_BottomPlot = 27,
        eV3_DrillGuide_Top_Mid1Plot = 28,
        eV3_DrillGuide_Mid2_Mid3Plot = 29,
        eV3_DrillGuide_Mid4_Mid5Plot = 30,
        eV3_DrillGuide_Mid6_Mid7Plot = 31,
        eV3_DrillGuide_Mid8_Mid9Plot = 32,
        eV3_DrillGuide_Mid10_Mid11Plot = 33,
        eV3_DrillGuide_Mid12_Mid13Plot = 34,
        eV3_DrillGuide_Mid14_BottomPlot = 35,
        eV3_DrillGuide_SpecialPlot = 36,
        eV3_KeepOutLayerPlot = 37,
        eV3_Mechanical1Plot = 38,
        eV3_Mechanical2Plot = 39,
        eV3_Mechanical3Plot = 40,
        eV3_Mechanical4Plot = 41,
        eV3_DrillDrawing_Top_BottomPlot = 42,
        eV3_DrillDrawing_Top_Mid1Plot = 43,
        eV3_DrillDrawing_Mid2_Mid3Plot = 44,
        eV3_DrillDrawing_Mid4_Mid5Plot = 45,
        eV3_DrillDrawing_Mid6_Mid7Plot = 46,
        eV3_DrillDrawing_Mid8_Mid9Plot = 47,
        eV3_DrillDrawing_Mid10_Mid11Plot = 48,
        eV3_DrillDrawing_Mid12_Mid13Plot = 49,
        eV3_DrillDrawing_Mid14_BottomPlot = 50,
        eV3_DrillDrawing_SpecialPlot = 51,
        eV3_TopPadMasterPlot = 52,
        eV3_BottomPadMasterPlot = 53
    }

    public enum TViewConfigurationKind : byte
    {
        /// <summary>
        /// Because this member is 0, default(TViewConfigurationKind) means not set.
        /// </summary>
        eViewConfiguration_NotSet = 0,
        eViewConfiguration_2DSimple = 1,
        eViewConfiguration_2DAdvanced = 2,
        eViewConfiguration_3D = 3,
        eViewConfiguration_Complex = 4
    }

    public enum TViewDisplayUnitsType : byte
    {
        eViewUnits_Imperial = 0,
        eViewUnits_Metric = 1,
        eViewUnits_Both = 2,
        // Names the callers use for these members.
        eBoth = eViewUnits_Both,
        eImperial = eViewUnits_Imperial,
        eMetric = eViewUnits_Metric,
    }

    public enum TViewState : byte
    {
        /// <summary>
        /// This is the only member and it is 0, so every default TViewState is Extents.
        /// </summary>
        eViewState_Extents = 0
    }

    public enum TWarnNetlistChangeResult : byte
    {
        /// <summary>
        /// Because this member is 0, an unset result reads as continue.
        /// </summary>
        wnContinue = 0,
        wnFilter = 1,
        wnCancel = 2
    }

    public enum TWindowCenterToChangeType : byte
    {
        eWindowCenter_X = 0,
        eWindowCenter_Y = 1
    }

    public enum TWindowExtentsToChangeType : byte
    {
        /// <summary>
        /// Four selectors, 0 to 3, one for each extents coordinate named in the member.
        /// </summary>
        eWindowExtents_LX = 0,
        eWindowExtents_LY = 1,
        eWindowExtents_HX = 2,
        eWindowExtents_HY = 3
    }
}
