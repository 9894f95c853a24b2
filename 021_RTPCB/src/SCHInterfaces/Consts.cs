/*
 * Holds shared constants for the schematic interfaces: a reversed transparency scale, read-only
 * tables that turn net topology, route priority and signal layer enum values into display strings,
 * comment marker drawing sizes and a parameter name. The tables are built once during static
 * initialization and wrapped in ReadOnlyDictionary, so callers can read entries but cannot add or
 * remove them. They are looked up by enum key. A key with no entry makes the indexer throw
 * KeyNotFoundException, so TryGetValue is the way to handle unmapped values.
 */
using Melnotro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SCHInterfaces
{
    public class Consts
    {
        /// <summary>
        /// Transparency runs opposite to opacity here: 255 means fully see-through and 0 means
        /// fully opaque, so a value between them measures how transparent something is, not how
        /// solid.
        /// </summary>
        public const int TOTALLY_TRANSPARENT = 255;
        public const int TOTALLY_SOLID = 0;

        /// <summary>
        /// Short name for each of the seven net topologies; eNetTopology_SingleNetTrace is shown as
        /// "Shortest", so the label does not match the enum name.
        /// </summary>
        public static readonly IReadOnlyDictionary<SCH_Copper.TNetTopology, String> cNetTopologyStrings = new System.Collections.ObjectModel.ReadOnlyDictionary<SCH_Copper.TNetTopology, String>(
            new Dictionary<SCH_Copper.TNetTopology, String>() 
            { 
                { SCH_Copper.TNetTopology.eNetTopology_Horizontal, "Horizontal" },
                { SCH_Copper.TNetTopology.eNetTopology_Vertical, "Vertical" },
                { SCH_Copper.TNetTopology.eNetTopology_SingleNetTrace, "Shortest" },
                { SCH_Copper.TNetTopology.eNetTopology_DaisySimple, "Daisy_Simple" },
                { SCH_Copper.TNetTopology.eNetTopology_DaisyMidDriven, "Daisy_MidDriven" },
                { SCH_Copper.TNetTopology.eNetTopology_DaisyBalanced, "Daisy_Balanced" },
                { SCH_Copper.TNetTopology.eNetTopology_StarBurst, "Starburst" }
            }
            );

        /// <summary>
        /// Longer labels formed as "Topology - " plus the name, for the same seven keys as
        /// cNetTopologyStrings; they use hyphens where that table uses underscores, e.g.
        /// "Daisy-Simple" against "Daisy_Simple".
        /// </summary>
        public static readonly IReadOnlyDictionary<SCH_Copper.TNetTopology, String> cNetTopologyDescStrings = new System.Collections.ObjectModel.ReadOnlyDictionary<SCH_Copper.TNetTopology, String>(
            new Dictionary<SCH_Copper.TNetTopology, String>()
            {
                { SCH_Copper.TNetTopology.eNetTopology_Horizontal, "Topology - Horizontal" },
                { SCH_Copper.TNetTopology.eNetTopology_Vertical, "Topology - Vertical" },
                { SCH_Copper.TNetTopology.eNetTopology_SingleNetTrace, "Topology - Shortest" },
                { SCH_Copper.TNetTopology.eNetTopology_DaisySimple, "Topology - Daisy-Simple" },
                { SCH_Copper.TNetTopology.eNetTopology_DaisyMidDriven, "Topology - Daisy-MidDriven" },
                { SCH_Copper.TNetTopology.eNetTopology_DaisyBalanced, "Topology - Daisy-Balanced" },
                { SCH_Copper.TNetTopology.eNetTopology_StarBurst, "Topology - Starburst" }
            }
            );

        /// <summary>
        /// Display name for each of the five route priority levels, from Highest down to Lowest.
        /// </summary>
        public static readonly IReadOnlyDictionary<SCH_Copper.TRoutePriority, String> cRoutePriorityStrings = new System.Collections.ObjectModel.ReadOnlyDictionary<SCH_Copper.TRoutePriority, String>(
            new Dictionary<SCH_Copper.TRoutePriority, String>()
            {
                { SCH_Copper.TRoutePriority.eRoutePriority_Highest, "Highest" },
                { SCH_Copper.TRoutePriority.eRoutePriority_High, "High" },
                { SCH_Copper.TRoutePriority.eRoutePriority_Medium, "Medium" },
                { SCH_Copper.TRoutePriority.eRoutePriority_Low, "Low" },
                { SCH_Copper.TRoutePriority.eRoutePriority_Lowest, "Lowest" }
            }
            );


        /// <summary>
        /// Every label ends in "_V5"; the four power layers reuse "No Layer_V5", the same text as
        /// eNoSignalLayer, so turning a label back into a layer is not one-to-one.
        /// </summary>
        public static readonly IReadOnlyDictionary<Rt_Schematic.TSignalLayer, String> cSignalLayerStrings = new System.Collections.ObjectModel.ReadOnlyDictionary<Rt_Schematic.TSignalLayer, String>(
            new Dictionary<Rt_Schematic.TSignalLayer, String>()
            {
                 { Rt_Schematic.TSignalLayer.eNoSignalLayer, "No Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.eTopSignalLayer, "Top Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer1, "Mid Layer 1_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer2, "Mid Layer 2_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer3, "Mid Layer 3_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer4, "Mid Layer 4_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer5, "Mid Layer 5_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer6, "Mid Layer 6_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer7, "Mid Layer 7_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer8, "Mid Layer 8_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer9, "Mid Layer 9_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer10, "Mid Layer 10_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer11, "Mid Layer 11_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer12, "Mid Layer 12_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer13, "Mid Layer 13_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMidSignalLayer14, "Mid Layer 14_V5" }
                ,{ Rt_Schematic.TSignalLayer.eBottomSignalLayer, "Bottom Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.eMultiSignalLayer, "Multi Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.ePowerLayer1, "No Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.ePowerLayer2, "No Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.ePowerLayer3, "No Layer_V5" }
                ,{ Rt_Schematic.TSignalLayer.ePowerLayer4, "No Layer_V5" }
            }
            );

        /// <summary>
        /// Sizes for drawing a comment marker; the corona radius of 16 is larger than the marker
        /// radius of 10, which leaves a 6-unit ring around the marker.
        /// </summary>
        public const Int32 cCommentMarkerAreaRectSize = 15;
        public const Int32 cCommentMarkerRadius = 10;
        public const Int32 cCommentMarkerCoronaRadius = 16;

        /// <summary>
        /// Parameter name compared as a literal string, so changing this text changes which
        /// parameter is read as the cross reference.
        /// </summary>
        public const string cCrossReferenceParameterName = "CrossRef";
    }
}
