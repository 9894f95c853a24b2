/*
 * Turns mechanical layer pair kinds and mechanical layer kinds into display text by looking each
 * enum value up in one of two fixed static dictionaries. Both public methods follow the same
 * pattern. A mapped value yields its table string, and an unmapped value falls back to the enum's
 * own ToString() name, so callers always get a string. The two tables are private and only read
 * here, so the text shown for a kind changes just by editing its entry. The pair lookup can also
 * strip "Top " and "Bottom " from the text it returns.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    /// <summary>
    /// Holds no instance state; both tables are built once, when the type is first used, and are
    /// shared by every caller.
    /// </summary>
    public static class LayerKindHelper
    {
        /// <summary>
        /// Display text for each mechanical layer pair kind; the None member maps to "N/A" rather
        /// than an empty string. Some entries differ from the enum wording, e.g. eEpoxySpotPair
        /// shows as "Glue Points" and ePrimitivesPair as "Overlay". Each key may appear only once:
        /// a repeated key makes the collection initializer throw ArgumentException while the static
        /// field is set up, and the whole type then fails on first use.
        /// </summary>
        private static Dictionary<RT_PCB.TMechanicalLayerPairKind, string> layerPairKindMap
                            = new Dictionary<RT_PCB.TMechanicalLayerPairKind, string>
                                {
                                    {RT_PCB.TMechanicalLayerPairKind.eMechanicalLayerPairNone, "N/A"},
                                    {RT_PCB.TMechanicalLayerPairKind.eAssemblyPair, "Assembly"},
                                    {RT_PCB.TMechanicalLayerPairKind.eCoatingPair, "Coating"},
                                    {RT_PCB.TMechanicalLayerPairKind.eComponentCenterPair, "Component Center"},
                                    {RT_PCB.TMechanicalLayerPairKind.eComponentOutlinePair, "Component Outline"},
                                    {RT_PCB.TMechanicalLayerPairKind.eCourtyardPair, "Courtyard"},
                                    {RT_PCB.TMechanicalLayerPairKind.eDesignatorPair, "Designator"},
                                    {RT_PCB.TMechanicalLayerPairKind.eDimensionsPair, "Dimensions"},
                                    {RT_PCB.TMechanicalLayerPairKind.eEpoxySpotPair, "Glue Points"},
                                    {RT_PCB.TMechanicalLayerPairKind.eGoldPlatingPair, "Gold Plating"},
                                    {RT_PCB.TMechanicalLayerPairKind.eValuePair, "Value"},
                                    {RT_PCB.TMechanicalLayerPairKind.e3DBodyPair, "3D Body"},
                                    {RT_PCB.TMechanicalLayerPairKind.ePrimitivesPair, "Overlay"},
                                    {RT_PCB.TMechanicalLayerPairKind.eMaskSolderPair, "Solder"},
                                    {RT_PCB.TMechanicalLayerPairKind.ePastePair, "Paste"},
                                };

        /// <summary>
        /// Display text for each mechanical layer kind, mostly as Top/Bottom pairs of one feature,
        /// plus side-less kinds such as Board, Sheet and Route. Some entries are renamed, e.g.
        /// FabricationNotes shows as "Fab Notes" and Route as "Route Tool Path". The duplicate-key
        /// rule of the pair table applies here too.
        /// </summary>
        private static Dictionary<RT_PCB.TMechanicalLayerKind, string> mechanicalLayerKindMap
                            = new Dictionary<RT_PCB.TMechanicalLayerKind, string>
                                {
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_None, "N/A"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopAssembly, "Top Assembly"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomAssembly, "Bottom Assembly"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_AssemblyNotes, "Assembly Notes"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Board, "Board"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopCoating, "Top Coating"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomCoating, "Bottom Coating"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopComponentCenter, "Top Component Center"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomComponentCenter, "Bottom Component Center"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopComponentOutline, "Top Component Outline"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomComponentOutline, "Bottom Component Outline"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopCourtyard, "Top Courtyard"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomCourtyard, "Bottom Courtyard"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopDesignator, "Top Designator"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomDesignator, "Bottom Designator"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Dimensions, "Dimensions"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopDimensions, "Top Dimensions"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomDimensions, "Bottom Dimensions"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_FabricationNotes, "Fab Notes"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopGluePoints, "Top Glue Points"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomGluePoints, "Bottom Glue Points"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopGoldPlating, "Top Gold Plating"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomGoldPlating, "Bottom Gold Plating"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopValue, "Top Value"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomValue, "Bottom Value"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_V_Cut, "V Cut"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_3DTopBody, "Top 3D Body"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_3DBottomBody, "Bottom 3D Body"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Route, "Route Tool Path"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_Sheet, "Sheet"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BoardShape, "Board Shape"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopOverlay, "Top Overlay"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottomOverlay, "Bottom Overlay"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopSolder, "Top Solder"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BootomSolder, "Bottom Solder"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_TopPaste, "Top Paste"},
                                    {RT_PCB.TMechanicalLayerKind.eMechanicalLayerKind_BottompPaste, "Bottom Paste"},
                                };

        /// <summary>
        /// Returns the table text for kind, or kind.ToString() when the kind has no entry; for an
        /// enum value with no named member ToString() gives its number, e.g. "42". Callers that
        /// omit removeQualifier get the text unchanged.
        /// </summary>
        public static string GetLayerPairKindDescription(RT_PCB.TMechanicalLayerPairKind kind, bool removeQualifier = false)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for an
            // unmapped kind.
            string layerName = layerPairKindMap.ContainsKey(kind) ? layerPairKindMap[kind] : kind.ToString();
            // Replace compares ordinally and case-sensitively and removes every occurrence along
            // with its trailing space. For example, "Top Paste" would become "Paste", while "top
            // paste" or "Topside" would stay as they are.
            if (removeQualifier)
                layerName = layerName.Replace("Top ", string.Empty).Replace("Bottom ", string.Empty);
            return layerName;
        }

        /// <summary>
        /// Same lookup-with-fallback as the pair version but with no qualifier stripping. For
        /// example, eMechanicalLayerKind_TopCourtyard yields "Top Courtyard", and an unmapped value
        /// yields its enum name.
        /// </summary>
        public static string GetMechanicalLayerKindDescription(RT_PCB.TMechanicalLayerKind kind)
        {
            return mechanicalLayerKindMap.ContainsKey(kind) ? mechanicalLayerKindMap[kind] : kind.ToString();
        }
    }
}
