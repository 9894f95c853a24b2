/*
 * Numbers the plot layers as one-byte codes from 0 to 109 with no gaps, grouped in blocks: signal
 * layers, overlays, paste and solder masks, internal planes, drill guides, keep-out, mechanical
 * layers, drill drawings and pad masters. Because each block is contiguous, a layer's code inside
 * a numbered block is the block's first code plus its number minus one. Code order follows this
 * block layout.
 */
namespace RT_PCB
{
    /// <summary>
    /// Backed by byte, so each code fits one byte. A cast from any byte that has no named member,
    /// such as 110, still succeeds without error.
    /// </summary>
    public enum TV6_PlotLayer : byte
    {
        eV6_NullPlot = 0,
        eV6_TopLayerPlot = 1,
        /// <summary>
        /// Mid layers run from 2 to 31, so MidLayerN is N + 1: MidLayer5 is 6, and MidLayer30 is
        /// 31, just below BottomLayerPlot at 32.
        /// </summary>
        eV6_MidLayer1Plot = 2,
        eV6_MidLayer2Plot = 3,
        eV6_MidLayer3Plot = 4,
        eV6_MidLayer4Plot = 5,
        eV6_MidLayer5Plot = 6,
        eV6_MidLayer6Plot = 7,
        eV6_MidLayer7Plot = 8,
        eV6_MidLayer8Plot = 9,
        eV6_MidLayer9Plot = 10,
        eV6_MidLayer10Plot = 11,
        eV6_MidLayer11Plot = 12,
        eV6_MidLayer12Plot = 13,
        eV6_MidLayer13Plot = 14,
        eV6_MidLayer14Plot = 15,
        eV6_MidLayer15Plot = 16,
        eV6_MidLayer16Plot = 17,
        eV6_MidLayer17Plot = 18,
        eV6_MidLayer18Plot = 19,
        eV6_MidLayer19Plot = 20,
        eV6_MidLayer20Plot = 21,
        eV6_MidLayer21Plot = 22,
        eV6_MidLayer22Plot = 23,
        eV6_MidLayer23Plot = 24,
        eV6_MidLayer24Plot = 25,
        eV6_MidLayer25Plot = 26,
        eV6_MidLayer26Plot = 27,
        eV6_MidLayer27Plot = 28,
        eV6_MidLayer28Plot = 29,
        eV6_MidLayer29Plot = 30,
        eV6_MidLayer30Plot = 31,
        eV6_BottomLayerPlot = 32,
        eV6_TopOverlayPlot = 33,
        eV6_BottomOverlayPlot = 34,
        eV6_TopPastePlot = 35,
        eV6_BottomPastePlot = 36,
        eV6_TopSolderPlot = 37,
        eV6_BottomSolderPlot = 38,
        /// <summary>
        /// Internal planes run from 39 to 54, so InternalPlaneN is N + 38: InternalPlane3 gives 41.
        /// </summary>
        eV6_InternalPlane1Plot = 39,
        eV6_InternalPlane2Plot = 40,
        eV6_InternalPlane3Plot = 41,
        eV6_InternalPlane4Plot = 42,
        eV6_InternalPlane5Plot = 43,
        eV6_InternalPlane6Plot = 44,
        eV6_InternalPlane7Plot = 45,
        eV6_InternalPlane8Plot = 46,
        eV6_InternalPlane9Plot = 47,
        eV6_InternalPlane10Plot = 48,
        eV6_InternalPlane11Plot = 49,
        eV6_InternalPlane12Plot = 50,
        eV6_InternalPlane13Plot = 51,
        eV6_InternalPlane14Plot = 52,
        eV6_InternalPlane15Plot = 53,
        eV6_InternalPlane16Plot = 54,
        /// <summary>
        /// Drill guides take 55 to 72: one code for the top-bottom pair, then paired spans, then a
        /// special entry. Each has a drill drawing code exactly 35 higher, as 55 maps to 90 and 72
        /// maps to 107.
        /// </summary>
        eV6_DrillGuide_Top_BottomPlot = 55,
        eV6_DrillGuide_Top_Mid1Plot = 56,
        eV6_DrillGuide_Mid2_Mid3Plot = 57,
        eV6_DrillGuide_Mid4_Mid5Plot = 58,
        eV6_DrillGuide_Mid6_Mid7Plot = 59,
        eV6_DrillGuide_Mid8_Mid9Plot = 60,
        eV6_DrillGuide_Mid10_Mid11Plot = 61,
        eV6_DrillGuide_Mid12_Mid13Plot = 62,
        eV6_DrillGuide_Mid14_Mid15Plot = 63,
        eV6_DrillGuide_Mid16_Mid17Plot = 64,
        eV6_DrillGuide_Mid18_Mid19Plot = 65,
        eV6_DrillGuide_Mid20_Mid21Plot = 66,
        eV6_DrillGuide_Mid22_Mid23Plot = 67,
        eV6_DrillGuide_Mid24_Mid25Plot = 68,
        eV6_DrillGuide_Mid26_Mid27Plot = 69,
        eV6_DrillGuide_Mid28_Mid29Plot = 70,
        eV6_DrillGuide_Mid30_BottomPlot = 71,
        eV6_DrillGuide_SpecialPlot = 72,
        eV6_KeepOutLayerPlot = 73,
        /// <summary>
        /// Mechanical layers run from 74 to 89, so MechanicalN is N + 73: Mechanical10 gives 83.
        /// </summary>
        eV6_Mechanical1Plot = 74,
        eV6_Mechanical2Plot = 75,
        eV6_Mechanical3Plot = 76,
        eV6_Mechanical4Plot = 77,
        eV6_Mechanical5Plot = 78,
        eV6_Mechanical6Plot = 79,
        eV6_Mechanical7Plot = 80,
        eV6_Mechanical8Plot = 81,
        eV6_Mechanical9Plot = 82,
        eV6_Mechanical10Plot = 83,
        eV6_Mechanical11Plot = 84,
        eV6_Mechanical12Plot = 85,
        eV6_Mechanical13Plot = 86,
        eV6_Mechanical14Plot = 87,
        eV6_Mechanical15Plot = 88,
        eV6_Mechanical16Plot = 89,
        eV6_DrillDrawing_Top_BottomPlot = 90,
        eV6_DrillDrawing_Top_Mid1Plot = 91,
        eV6_DrillDrawing_Mid2_Mid3Plot = 92,
        eV6_DrillDrawing_Mid4_Mid5Plot = 93,
        eV6_DrillDrawing_Mid6_Mid7Plot = 94,
        eV6_DrillDrawing_Mid8_Mid9Plot = 95,
        eV6_DrillDrawing_Mid10_Mid11Plot = 96,
        eV6_DrillDrawing_Mid12_Mid13Plot = 97,
        eV6_DrillDrawing_Mid14_Mid15Plot = 98,
        eV6_DrillDrawing_Mid16_Mid17Plot = 99,
        eV6_DrillDrawing_Mid18_Mid19Plot = 100,
        eV6_DrillDrawing_Mid20_Mid21Plot = 101,
        eV6_DrillDrawing_Mid22_Mid23Plot = 102,
        eV6_DrillDrawing_Mid24_Mid25Plot = 103,
        eV6_DrillDrawing_Mid26_Mid27Plot = 104,
        eV6_DrillDrawing_Mid28_Mid29Plot = 105,
        eV6_DrillDrawing_Mid30_BottomPlot = 106,
        eV6_DrillDrawing_SpecialPlot = 107,
        eV6_TopPadMasterPlot = 108,
        eV6_BottomPadMasterPlot = 109,
    }
}
