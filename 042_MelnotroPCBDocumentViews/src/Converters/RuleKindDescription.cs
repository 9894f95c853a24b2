/*
 * Maps each listed TRuleKind to the display text shown for it, and looks that text up by kind.
 * RuleClass.Name uses the lookup for every entry whose RuleKind has a value. The text comes only
 * from this table, never from the enum member names.
 */
using System;
using System.Collections.Generic;

using RT_PCB;

namespace Melnotro.PCB.DocumentViews.Converters
{
    /// <summary>
    /// Static, so the table is built once, before the class is first used, and is shared by all
    /// callers.
    /// </summary>
    public static class RuleKindDescription
    {
        /// <summary>
        /// The collection initializer calls Add for each pair, so listing one kind twice throws
        /// during type initialization and makes every later use of this class fail. The field is
        /// readonly, but the dictionary it points to is public and its entries can still be added,
        /// removed or replaced at run time by any caller. eRule_None has its own entry, "None",
        /// which is distinct from the "[All Rules]" text RuleClass shows when no kind is set at
        /// all.
        /// </summary>
        public static readonly Dictionary<TRuleKind, String> RuleStrings = new Dictionary<TRuleKind, String>
        {
            { TRuleKind.eRule_Clearance                        ,  "Clearance Constraint" },
            { TRuleKind.eRule_ParallelSegment                  ,  "Parallel Segment Constraint" },
            { TRuleKind.eRule_Width                            ,  "Width Constraint" },
            { TRuleKind.eRule_Length                           ,  "Length Constraint" },
            { TRuleKind.eRule_MatchedNetLengths                ,  "Matched Net Lengths" },
            { TRuleKind.eRule_DaisyChainStubLength             ,  "Daisy Chain Stub Length" },
            { TRuleKind.eRule_PlanePowerConnectStyle           ,  "Power Plane Connect Style" },
            { TRuleKind.eRule_RoutingTopology                  ,  "Routing Topology" },
            { TRuleKind.eRule_RoutingPriority                  ,  "Routing Priority" },
            { TRuleKind.eRule_RoutingLayers                    ,  "Routing Layers" },
            { TRuleKind.eRule_RoutingCorners                   ,  "Routing Corners" },
            { TRuleKind.eRule_RoutingViaStyle                  ,  "Routing Via Style" },
            { TRuleKind.eRule_PlaneClearance                   ,  "Power Plane Clearance" },
            { TRuleKind.eRule_SolderMaskExpansion              ,  "Solder Mask Expansion" },
            { TRuleKind.eRule_PasteMaskExpansion               ,  "Paste Mask Expansion" },
            { TRuleKind.eRule_ShortCircuit                     ,  "Short-Circuit Constraint" },
            { TRuleKind.eRule_UnRoutedNet                      ,  "Un-Routed Net Constraint" },
            { TRuleKind.eRule_ViasUnderSMD                     ,  "Vias Under SMD Constraint" },
            { TRuleKind.eRule_MaxViaCount                      ,  "Maximum Via Count Constraint" },
            { TRuleKind.eRule_MinimumAnnularRing               ,  "Minimum Annular Ring" },
            { TRuleKind.eRule_PolygonConnectStyle              ,  "Polygon Connect Style" },
            { TRuleKind.eRule_AcuteAngle                       ,  "Acute Angle Constraint" },
            { TRuleKind.eRule_RoomDefinition                   ,  "Room Definition" },
            { TRuleKind.eRule_SMDToCorner                      ,  "SMD To Corner Constraint" },
            { TRuleKind.eRule_ComponentClearance               ,  "Component Clearance Constraint" },
            { TRuleKind.eRule_ComponentOrientations            ,  "Component Orientations Rule" },
            { TRuleKind.eRule_PermittedLayers                  ,  "Permitted Layers Rule" },
            { TRuleKind.eRule_NetsToIgnore                     ,  "Nets to Ignore" },

            { TRuleKind.eRule_SignalStimulus                   ,  "Signal Stimulus" },
            { TRuleKind.eRule_OvershootFalling                 ,  "Overshoot - Falling Edge" },
            { TRuleKind.eRule_OvershootRising                  ,  "Overshoot - Rising Edge" },
            { TRuleKind.eRule_UndershootFalling                ,  "Undershoot - Falling Edge" },
            { TRuleKind.eRule_UndershootRising                 ,  "Undershoot - Rising Edge" },
            { TRuleKind.eRule_ImpedanceConstraint              ,  "Impedance Constraint" },
            { TRuleKind.eRule_Signal_Top_Value                 ,  "Signal Top Value" },
            { TRuleKind.eRule_Signal_Base_Value                ,  "Signal Base Value" },
            { TRuleKind.eRule_Flight_Time_Rising_Edge          ,  "Flight Time - Rising Edge" },
            { TRuleKind.eRule_Flight_Time_Falling_Edge         ,  "Flight Time - Falling Edge" },
            { TRuleKind.eRule_Layer_Stack                      ,  "Layer Stack" },
            { TRuleKind.eRule_Slope_Rising_Edge                ,  "Slope - Rising Edge" },
            { TRuleKind.eRule_Slope_Falling_Edge               ,  "Slope - Falling Edge" },
            { TRuleKind.eRule_Supply_Nets                      ,  "Supply Nets" },
            { TRuleKind.eRule_Testpoint                        ,  "Hole Size Constraint" },
            { TRuleKind.eRule_FabricationTestpointStyle        ,  "Fabrication Testpoint Style" },
            { TRuleKind.eRule_FabricationTestpointUsage        ,  "Fabrication Testpoint Usage" },
            { TRuleKind.eRule_PinHoleNotConnected              ,  "Un-Connected Pin Constraint" },
            { TRuleKind.eRule_Plane                            ,  "SMD To Plane Constraint" },
            { TRuleKind.eRule_SMDNeckDown                      ,  "SMD Neck-Down Constraint" },
            { TRuleKind.eRule_LayerPair                        ,  "Layer Pairs" },
            { TRuleKind.eRule_FanoutControl                    ,  "Fanout Control" },
            { TRuleKind.eRule_Height                           ,  "Height Constraint" },
            { TRuleKind.eRule_DiffPairsRouting                 ,  "Differential Pairs Routing" },

            { TRuleKind.eRule_HoleToHoleClearance              ,  "Hole To Hole Clearance Constraint" },

            { TRuleKind.eRule_MinimizeSolderMaskSlivers        ,  "Minimum Solder Mask Sliver Constraint" },

            { TRuleKind.eRule_SilkToSolderMaskClearance        ,  "Silk To Solder Mask Clearance Constraint" },
            { TRuleKind.eRule_SilkToSilkClearance              ,  "Silk To Silk Clearance Constraint" },
            { TRuleKind.eRule_NetAntennae                      ,  "Net Antennae" },

            { TRuleKind.eRule_AssemblyTestpointStyle           ,  "Assembly Testpoint Style" },
            { TRuleKind.eRule_AssemblyTestpointUsage           ,  "Assembly Testpoint Usage" },

            { TRuleKind.eRule_SilkToBoardRegionClearance       ,  "Silk To Board Region Clearance" },

            { TRuleKind.eRule_SMDEntry                         ,  "SMD Entry Constraint" },

            { TRuleKind.eRule_None                             ,  "None" },
            { TRuleKind.eRule_ModifiedPolygon                  ,  "Modified Polygon" },
            { TRuleKind.eRule_BoardOutlineClearance            ,  "Board Outline Clearance" },
            { TRuleKind.eRule_BackDrilling                     ,  "Max Via Stub Length (Back Drilling rule)" },

            { TRuleKind.eRule_CreepageDistance                 ,  "Creepage Distance" },
            { TRuleKind.eRule_ReturnPath                       ,  "Return Path" },
        };

        /// <summary>
        /// Looks the kind up by hash in RuleStrings; a kind without an entry is not treated as an
        /// error and raises no exception.
        /// </summary>
        public static String GetDescription(TRuleKind key)
        {
            String description = String.Empty;
            // TryGetValue always writes its out variable, so the empty string assigned above is
            // replaced in every case. A kind with no entry leaves null here, and callers such as
            // RuleClass.Name then receive null.
            RuleStrings.TryGetValue(key, out description);

            // Example: eRule_Width returns "Width Constraint", and eRule_None returns "None".
            return description;
        }
    }
}
