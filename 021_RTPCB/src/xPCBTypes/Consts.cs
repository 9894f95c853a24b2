/*
 * Holds the fixed values the PCB code shares: numeric limits and mode codes, arrays of enum values
 * used as named sets, and read-only tables that turn enum values into display labels,
 * identifier-style names or query-expression fragments. Nothing here changes at run time. Each
 * member is either a compile-time const or a static readonly field that the type's static
 * initializer fills once, in declaration order. Several tables share a key type, such as the two
 * primitive-attribute tables or the component-style label and expression tables, so an enum member
 * added to one is only found in the other if it is added there as well.
 */
using Melnotro.Dxp.Interfaces.API.EDP.Boards;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RT_PCB;

namespace xPCBTypes
{
    /// <summary>
    /// A plain public class that holds only const and static readonly members, so an instance made
    /// with new carries no data of its own; read every value through the type name. A duplicate key
    /// in any dictionary initializer below throws while the static fields initialize. After that,
    /// the first read of any static readonly field throws TypeInitializationException. Reads of
    /// const members still work, because they are compiled into the caller.
    /// </summary>
    public class Consts
    {
        // Unused pads mode
        public const int cUnusedPadsOptionsMode_RemoveUnusedPads = 0;
        /// <summary>
        /// The three unused-pad mode codes run 0, 1, 2 with no gaps, so one range test of 0 through
        /// 2 accepts exactly the defined modes. They are plain ints rather than an enum, so the
        /// compiler accepts any int where a mode is expected, and a value such as 3 matches none of
        /// the three names.
        /// </summary>
        public const int cUnusedPadsOptionsMode_RestoreUnusedPads = 1;
        /// <summary>
        /// Update is the highest code. Code that compares a mode against these names with equality,
        /// rather than ordering, keeps working if a new code is appended after 2.
        /// </summary>
        public const int cUnusedPadsOptionsMode_UpdateUnusedPads = 2;

        /// <summary>
        /// Lower end of the persistent global-object range. Walking from this member to
        /// cLastPersistentGlobalObjID by underlying value takes in every TGlobalObjId member whose
        /// value lies between eGlobalPad and eGlobalExcellObject. Adding or reordering members of
        /// that enum therefore changes which ids fall inside the range.
        /// </summary>
        public const TGlobalObjId cFirstPersistentGlobalObjID = TGlobalObjId.eGlobalPad;
        /// <summary>
        /// Upper end of the same range; a loop written with &lt;= includes eGlobalExcellObject
        /// itself. As a const, the value is copied into every assembly that reads it, so changing
        /// it needs a rebuild of those assemblies before they see the new bound.
        /// </summary>
        public const TGlobalObjId cLastPersistentGlobalObjID = TGlobalObjId.eGlobalExcellObject;

        /// <summary>
        /// Header text for the main binary board format. The same text ends each of the three
        /// variant headers below, so only an exact string comparison tells the four apart; a suffix
        /// or substring test against this value also matches every variant.
        /// </summary>
        public const string kCurrentPCBFormat_AD = "PCB 6.0 Binary File";
        /// <summary>
        /// Variant board header: the shared "PCB 6.0 Binary File" text with one word in front. Its
        /// matching format enum member is one of the three extra binary entries in
        /// cAdvPCBFormats_Version6.
        /// </summary>
        public const string kCurrentPCBFormat_PCBWorks = "PCBWorks PCB 6.0 Binary File";
        /// <summary>
        /// Another variant board header built the same way, one prefix word on the shared
        /// binary-file text. Exact matching is needed to keep it apart from kCurrentPCBFormat_AD.
        /// </summary>
        public const string kCurrentPCBFormat_CS = "CircuitStudio PCB 6.0 Binary File";
        /// <summary>
        /// Third variant board header with its own prefix word on the shared binary-file text. Like
        /// the other two, it differs from the main header only at the start.
        /// </summary>
        public const string kCurrentPCBFormat_CM = "CircuitMaker PCB 6.0 Binary File";
        /// <summary>
        /// Library header. It ends in "Library File" rather than "Binary File", so neither an exact
        /// match nor a suffix match can confuse it with any of the four board headers above.
        /// </summary>
        public const string kCurrentPCBLibFormat = "PCB 6.0 Library File";

        /// <summary>
        /// Name given to the user-defined 3D view entry. Code that looks up a view by this name
        /// finds it only if the stored name is spelled with the same case and characters.
        /// </summary>
        public const string cCustom3DViewName = "Custom";
        /// <summary>
        /// File name for the 3D view settings in ini form. It contains spaces, so when it is passed
        /// through a command line or a shell string the full name has to stay one quoted argument.
        /// </summary>
        public const string c3DViewConfigFile = "Melnotro 3D views.ini";
        /// <summary>
        /// View name used for merge; an identifier string like the view-name constants further
        /// down.
        /// </summary>
        public const string cMergeViewName = "PCBMerge";
        /// <summary>
        /// A negative marker value. Being below zero, it lies outside the range of any count or
        /// zero-based index it is compared with, so it cannot be mistaken for a real position.
        /// </summary>
        public const int cPlanePullBackPrimitive = -2;
        /// <summary>
        /// Count of setbacks, fixed at four; an array sized with it has valid indices 0 through 3.
        /// </summary>
        public const int kNumSetbacks = 4;
        /// <summary>
        /// Version 3 formats listed in the fixed order binary, library, ASCII. Code that takes
        /// index 0 as the binary format, 1 as library and 2 as ASCII depends on that order.
        /// </summary>
        public static readonly TAdvPCBFileFormatVersion[] cAdvPCBFormats_Version3 = new TAdvPCBFileFormatVersion[] { TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V3, TAdvPCBFileFormatVersion.eAdvPCBFormat_Library_V3, TAdvPCBFileFormatVersion.eAdvPCBFormat_ASCII_V3 };
        /// <summary>
        /// Version 4 in the same three-slot order as version 3, so index-based handling written for
        /// one version applies unchanged here.
        /// </summary>
        public static readonly TAdvPCBFileFormatVersion[] cAdvPCBFormats_Version4 = new TAdvPCBFileFormatVersion[] { TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V4, TAdvPCBFileFormatVersion.eAdvPCBFormat_Library_V4, TAdvPCBFileFormatVersion.eAdvPCBFormat_ASCII_V4 };
        /// <summary>
        /// Version 5, again binary, library, ASCII in slots 0 to 2. A membership test such as
        /// Array.IndexOf(cAdvPCBFormats_Version5, f) &gt;= 0 tells whether a format value belongs
        /// to version 5.
        /// </summary>
        public static readonly TAdvPCBFileFormatVersion[] cAdvPCBFormats_Version5 = new TAdvPCBFileFormatVersion[] { TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V5, TAdvPCBFileFormatVersion.eAdvPCBFormat_Library_V5, TAdvPCBFileFormatVersion.eAdvPCBFormat_ASCII_V5 };
        /// <summary>
        /// Version 6 keeps binary, library, ASCII in slots 0 to 2 and adds three binary variants in
        /// slots 3 to 5, six entries in all. Code that reads only the first three slots treats
        /// every version alike. A test for "is a version 6 binary format" must accept slots 0, 3, 4
        /// and 5, not slot 0 alone.
        /// </summary>
        public static readonly TAdvPCBFileFormatVersion[] cAdvPCBFormats_Version6 = new TAdvPCBFileFormatVersion[] 
        {   TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V6,
            TAdvPCBFileFormatVersion.eAdvPCBFormat_Library_V6,
            TAdvPCBFileFormatVersion.eAdvPCBFormat_ASCII_V6,
            TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V6_CS,
            TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V6_CM,
            TAdvPCBFileFormatVersion.eAdvPCBFormat_Binary_V6_PCBWorks };

        /// <summary>
        /// Labels for the four lengthener styles. "90-Degree", "45-Degree" and "Round" also appear
        /// in cCornerStyleStrings under a different enum, so a label on its own does not say which
        /// enum it came from. Reverse lookup has to search the table for the intended enum type.
        /// "Mitered" exists only here.
        /// </summary>
        public static readonly IReadOnlyDictionary<TLengthenerStyle, string> cLengthenerStyleStrings = new ReadOnlyDictionary<TLengthenerStyle, string>(new Dictionary<TLengthenerStyle, string>
        {
            { TLengthenerStyle.eLengthener90Degrees, "90-Degree" },
            { TLengthenerStyle.eLengthener45Degrees, "45-Degree" },
            { TLengthenerStyle.eLengthenerRound, "Round" },
            { TLengthenerStyle.eLengthenerMitered, "Mitered" }
        });
        /// <summary>
        /// Two testpoint side labels keyed by TTestpointAllowedSide. Any other value of that enum
        /// has no entry: the indexer throws KeyNotFoundException for it and TryGetValue returns
        /// false.
        /// </summary>
        public static readonly IReadOnlyDictionary<TTestpointAllowedSide, string> cTestPointSideString = new ReadOnlyDictionary<TTestpointAllowedSide, string>(new Dictionary<TTestpointAllowedSide, string>
        {
            { TTestpointAllowedSide.eAllow_Top, "Allow Top" },
            { TTestpointAllowedSide.eAllow_Bottom, "Allow Bottom" }
        });
        
        /// <summary>
        /// Object-kind names for 27 TObjectId values, from eNoObject through eBoardOutlineObject.
        /// The label for eRegionObject is "PolyRegion", not "Region", so text keyed on these labels
        /// must use that spelling. Every kind in cExplorableObjectKinds has an entry here. Wrapping
        /// the Dictionary in ReadOnlyDictionary lets callers read entries but gives them no Add or
        /// Remove through this field.
        /// </summary>
        public static readonly IReadOnlyDictionary<TObjectId, string> cObjectIdStrings = new ReadOnlyDictionary<TObjectId, string>(new Dictionary<TObjectId, string>
        {
            { TObjectId.eNoObject, "NoObject" },
            { TObjectId.eArcObject, "Arc" },
            { TObjectId.ePadObject, "Pad" },
            { TObjectId.eViaObject, "Via" },
            { TObjectId.eTrackObject, "Track" },
            { TObjectId.eTextObject, "Text" },
            { TObjectId.eFillObject, "Fill" },
            { TObjectId.eConnectionObject, "Connection" },
            { TObjectId.eNetObject, "Net" },
            { TObjectId.eComponentObject, "Component" },
            { TObjectId.ePolyObject, "Poly" },
            { TObjectId.eRegionObject, "PolyRegion" },
            { TObjectId.eComponentBodyObject, "ComponentBody" },
            { TObjectId.eDimensionObject, "Dimension" },
            { TObjectId.eCoordinateObject, "Coordinate" },
            { TObjectId.eClassObject, "Class" },
            { TObjectId.eRuleObject, "Rule" },
            { TObjectId.eFromToObject, "FromTo" },
            { TObjectId.eDifferentialPairObject, "DifferentialPair" },
            { TObjectId.eViolationObject, "Violation" },
            { TObjectId.eEmbeddedObject, "Embedded" },
            { TObjectId.eEmbeddedBoardObject, "EmbeddedBoard" },
            { TObjectId.eSplitPlaneObject, "SplitPlane" },
            { TObjectId.eTraceObject, "Trace" },
            { TObjectId.eSpareViaObject, "SpareVia" },
            { TObjectId.eBoardObject, "Board" },
            { TObjectId.eBoardOutlineObject, "BoardOutline" } 
        });
        /// <summary>
        /// Rule scope labels for 41 TScopeKind values. The first 26 are single scopes, the 14 names
        /// joined with "And" are two-part scopes, and "Advanced" comes last. The signal-class kinds
        /// use the labels "xSignal" and "xSignalClassAndLayer" as written. Every kind in the four
        /// cRuleScopeKind arrays below has a label here.
        /// </summary>
        public static readonly IReadOnlyDictionary<TScopeKind, string> cRuleScopeStrings = new ReadOnlyDictionary<TScopeKind, string>(new Dictionary<TScopeKind, string>
        {
            { TScopeKind.eScopeKindBoard, "Board"},
            { TScopeKind.eScopeKindLayerClass, "LayerClass"},
            { TScopeKind.eScopeKindLayer, "Layer"},
            { TScopeKind.eScopeKindObjectKind, "ObjectKind"},
            { TScopeKind.eScopeKindFootprint, "Footprint"},
            { TScopeKind.eScopeKindComponentClass, "ComponentClass"},
            { TScopeKind.eScopeKindComponent, "Component"},
            { TScopeKind.eScopeKindNetClass, "NetClass"},
            { TScopeKind.eScopeKindNet, "Net"},
            { TScopeKind.eScopeKindFromToClass, "FromToClass"},
            { TScopeKind.eScopeKindFromTo, "FromTo"},
            { TScopeKind.eScopeKindPadClass, "PadClass"},
            { TScopeKind.eScopeKindPadSpec, "PadSpec"},
            { TScopeKind.eScopeKindViaSpec, "ViaSpec"},
            { TScopeKind.eScopeKindFootprintPad, "FootprintPad"},
            { TScopeKind.eScopeKindPad, "Pad"},
            { TScopeKind.eScopeKindRegion, "Region"},
            { TScopeKind.eScopeKindSignalClass, "xSignal"},
            { TScopeKind.eScopeKindLayerStackRegion, "LayerStackRegion"},
            { TScopeKind.eScopeKindDiffPair, "DiffPair"},
            { TScopeKind.eScopeKindDiffPairClass, "DiffPairClass"},
            { TScopeKind.eScopeKindPackage, "Package"},
            { TScopeKind.eScopeKindDrillPair, "DrillPair" },
            { TScopeKind.eScopeKindInPolygon, "InPolygon" },
            { TScopeKind.eScopeKindPadType, "PadType" },
            { TScopeKind.eScopeKindWithinRoom, "WithinRoom" },
            { TScopeKind.eScopeKindNetAndLayer, "NetAndLayer" },
            { TScopeKind.eScopeKindNetAndFootPrint, "NetAndFootprint" },
            { TScopeKind.eScopeKindLayerAndDiffPairClass, "LayerAndDiffPairClass" },
            { TScopeKind.eScopeKindPackageAndComponentClass, "PackageAndComponentClass" },
            { TScopeKind.eScopeKindFootPrintAndLayer, "FootPrintAndLayer" },
            { TScopeKind.eScopeKindNetAndPadType, "NetAndPadType" },
            { TScopeKind.eScopeKindPolygonAndLayer, "PolygonAndLayer" },
            { TScopeKind.eScopeKindPadClassAndLayer, "PadClassAndLayer" },
            { TScopeKind.eScopeKindObjectKindAndLayer, "ObjectKindAndLayer" },
            { TScopeKind.eScopeKindNetAndDrillPair, "NetAndDrillPair" },
            { TScopeKind.eScopeKindNetClassAndDrillPair, "NetClassAndDrillPair" },
            { TScopeKind.eScopeKindSignalClassAndLayer, "xSignalClassAndLayer" },
            { TScopeKind.eScopeKindComponentAndLayer, "ComponentAndLayer" },
            { TScopeKind.eScopeKindPackageAndLayer, "PackageAndLayer" },
            { TScopeKind.eScopeKindAdvanced, "Advanced" },
        });

        /// <summary>
        /// Six scope kinds offered by default. The sets overlap: Net, NetClass and Layer are also
        /// in cRuleScopeKind_Single, NetAndLayer is in cRuleScopeKind_Dual, and Board is in
        /// cRuleScopeKind_Simple. Advanced appears in none of the other three arrays, so one kind
        /// can belong to more than one list.
        /// </summary>
        public static readonly TScopeKind[] cRuleScopeKind_Default = new TScopeKind[]
        {
            TScopeKind.eScopeKindBoard,
            TScopeKind.eScopeKindNet,
            TScopeKind.eScopeKindNetClass,
            TScopeKind.eScopeKindLayer,
            TScopeKind.eScopeKindNetAndLayer,
            TScopeKind.eScopeKindAdvanced
        };

        /// <summary>
        /// Four scope kinds grouped as simple: Board plus the via-spec, pad-spec and in-polygon
        /// kinds. None of them is in cRuleScopeKind_Single or cRuleScopeKind_Dual.
        /// </summary>
        public static readonly TScopeKind[] cRuleScopeKind_Simple = new TScopeKind[]
        {
            TScopeKind.eScopeKindBoard,
            TScopeKind.eScopeKindViaSpec,
            TScopeKind.eScopeKindPadSpec,
            TScopeKind.eScopeKindInPolygon
        };

        /// <summary>
        /// Sixteen single-part scope kinds. LayerClass, FromToClass, FromTo, FootprintPad, Pad and
        /// Region have labels in cRuleScopeStrings but appear in none of the four cRuleScopeKind
        /// arrays, so a lookup that only searches these arrays does not find them.
        /// </summary>
        public static readonly TScopeKind[] cRuleScopeKind_Single = new TScopeKind[]
        {
            TScopeKind.eScopeKindNet,
            TScopeKind.eScopeKindLayer,
            TScopeKind.eScopeKindObjectKind,
            TScopeKind.eScopeKindFootprint,
            TScopeKind.eScopeKindDiffPair,
            TScopeKind.eScopeKindPackage,
            TScopeKind.eScopeKindComponent,
            TScopeKind.eScopeKindLayerStackRegion,
            TScopeKind.eScopeKindDrillPair,
            TScopeKind.eScopeKindPadType,
            TScopeKind.eScopeKindWithinRoom,
            TScopeKind.eScopeKindNetClass,
            TScopeKind.eScopeKindPadClass,
            TScopeKind.eScopeKindDiffPairClass,
            TScopeKind.eScopeKindComponentClass,
            TScopeKind.eScopeKindSignalClass
        };
        /// <summary>
        /// Fourteen two-part scope kinds, exactly the "And" kinds of cRuleScopeStrings. Each one
        /// pairs two single scopes; for example, NetAndLayer joins Net with Layer, both of which
        /// are also in cRuleScopeKind_Single.
        /// </summary>
        public static readonly TScopeKind[] cRuleScopeKind_Dual = new TScopeKind[]
        {
            TScopeKind.eScopeKindNetAndLayer,
            TScopeKind.eScopeKindNetAndFootPrint,
            TScopeKind.eScopeKindLayerAndDiffPairClass,
            TScopeKind.eScopeKindPackageAndComponentClass,
            TScopeKind.eScopeKindFootPrintAndLayer,
            TScopeKind.eScopeKindNetAndPadType,
            TScopeKind.eScopeKindPolygonAndLayer,
            TScopeKind.eScopeKindPadClassAndLayer,
            TScopeKind.eScopeKindObjectKindAndLayer,
            TScopeKind.eScopeKindNetAndDrillPair,
            TScopeKind.eScopeKindNetClassAndDrillPair,
            TScopeKind.eScopeKindSignalClassAndLayer,
            TScopeKind.eScopeKindComponentAndLayer,
            TScopeKind.eScopeKindPackageAndLayer
        };

        /// <summary>
        /// Two rule layer kinds, same layer and adjacent layers; other TRuleLayerKind values have
        /// no label.
        /// </summary>
        public static readonly IReadOnlyDictionary<TRuleLayerKind, string> cRuleLayerKindStrings = new ReadOnlyDictionary<TRuleLayerKind, string>(new Dictionary<TRuleLayerKind, string>
        {
            { TRuleLayerKind.eRuleKind_SameLayer, "SameLayer"},
            { TRuleLayerKind.eRuleKind_AdjacentLayers, "AdjacentLayers"}
        });
        /// <summary>
        /// Three corner styles. The labels match three of the lengthener style labels, but the keys
        /// belong to a different enum, so the two tables cannot be swapped for each other.
        /// </summary>
        public static readonly IReadOnlyDictionary<TCornerStyle, string> cCornerStyleStrings = new ReadOnlyDictionary<TCornerStyle, string>(new Dictionary<TCornerStyle, string>
        {
            { TCornerStyle.eCornerStyle_90Degrees, "90-Degree"},
            { TCornerStyle.eCornerStyle_45Degrees, "45-Degree"},
            { TCornerStyle.eCornerStyle_Round, "Round"}
        });
        /// <summary>
        /// Five net-scope labels. Two of them concern differential pairs rather than single nets:
        /// "DifferentPairs" and "SameDiffPairs".
        /// </summary>
        public static readonly IReadOnlyDictionary<TNetScope, string> cNetScopeStrings = new ReadOnlyDictionary<TNetScope, string>(new Dictionary<TNetScope, string>
        {
            { TNetScope.eNetScope_DifferentNets, "DifferentNets"},
            { TNetScope.eNetScope_SameNetOnly, "SameNetOnly"},
            { TNetScope.eNetScope_AnyNet, "AnyNet"},
            { TNetScope.eNetScope_DifferentPairs, "DifferentPairs"},
            { TNetScope.eNetScope_SameDiffPairs, "SameDiffPairs" }
        });
        /// <summary>
        /// Seven topology labels. The three daisy-chain variants share the prefix "Daisy_" with a
        /// distinct suffix, so a prefix test on "Daisy" picks out exactly those three.
        /// </summary>
        public static readonly IReadOnlyDictionary<TNetTopology, string> cNetTopologyStrings = new ReadOnlyDictionary<TNetTopology, string>(new Dictionary<TNetTopology, string>
        {
            { TNetTopology.eNetTopology_Shortest, "Shortest"},
            { TNetTopology.eNetTopology_Horizontal, "Horizontal"},
            { TNetTopology.eNetTopology_Vertical, "Vertical"},
            { TNetTopology.eNetTopology_Daisy_Simple, "Daisy_Simple"},
            { TNetTopology.eNetTopology_Daisy_MidDriven, "Daisy_MidDriven"},
            { TNetTopology.eNetTopology_Daisy_Balanced, "Daisy_Balanced"},
            { TNetTopology.eNetTopology_Starburst, "Starburst"}
        });
        /// <summary>
        /// Three plane connect style labels keyed by TPlaneConnectStyle. Dictionary does not
        /// promise any enumeration order, so a list built by enumerating this table should not
        /// depend on the order of the entries as written.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPlaneConnectStyle, string> cPlaneConnectStyleStrings = new ReadOnlyDictionary<TPlaneConnectStyle, string>(new Dictionary<TPlaneConnectStyle, string>
        {
            { TPlaneConnectStyle.ePlaneConnectStyle_Relief, "Relief"},
            { TPlaneConnectStyle.ePlaneConnectStyle_Direct, "Direct"},
            { TPlaneConnectStyle.ePlaneConnectStyle_NoConnect, "NoConnect"}
        });
        /// <summary>
        /// The same three labels as cPlaneConnectStyleStrings, but keyed by the separate
        /// TPlaneConnectionStyle enum and written in a different order. A value of one enum cannot
        /// be used as a key in the other table without conversion.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPlaneConnectionStyle, string> cPlaneConnectionStyleStrings = new ReadOnlyDictionary<TPlaneConnectionStyle, string>(new Dictionary<TPlaneConnectionStyle, string>
        {
            { TPlaneConnectionStyle.ePlaneConnection_NoConnect, "NoConnect"},
            { TPlaneConnectionStyle.ePlaneConnection_Relief, "Relief" },
            { TPlaneConnectionStyle.ePlaneConnection_Direct, "Direct"}
        });
     
        /// <summary>
        /// Seven dimension units: four lengths, two angle units and Automatic. A label here does
        /// not say whether the unit measures length or angle; that comes from the enum value.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDimensionUnit, string> cDimensionUnitStrings = new ReadOnlyDictionary<TDimensionUnit, string>(new Dictionary<TDimensionUnit, string>
        {
            { TDimensionUnit.eDimUnit_Mils, "Mils"},
            { TDimensionUnit.eDimUnit_Inches, "Inches"},
            { TDimensionUnit.eDimUnit_Millimeters, "Millimeters"},
            { TDimensionUnit.eDimUnit_Centimeters, "Centimeters"},
            { TDimensionUnit.eDimUnit_Degrees, "Degrees"},
            { TDimensionUnit.eDimUnit_Radians, "Radians"},
            { TDimensionUnit.eDimUnit_Automatic, "Automatic"}
        });

        /// <summary>
        /// Ten dimension text positions. Seven of them share the "Aligned - " prefix with a side or
        /// centre after the dash; Automatic, Unidirectional and Manual stand alone.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDimensionTextPosition, string> cDimensionTextPositionStrings = new ReadOnlyDictionary<TDimensionTextPosition, string>(new Dictionary<TDimensionTextPosition, string>
        {
            { TDimensionTextPosition.eTextPosition_Automatic, "Automatic"},
            { TDimensionTextPosition.eTextPosition_Aligned_Center, "Aligned - Center"},
            { TDimensionTextPosition.eTextPosition_Aligned_Top, "Aligned - Top"},
            { TDimensionTextPosition.eTextPosition_Aligned_Bottom, "Aligned - Bottom"},
            { TDimensionTextPosition.eTextPosition_Aligned_Right, "Aligned - Right"},
            { TDimensionTextPosition.eTextPosition_Aligned_Left, "Aligned - Left"},
            { TDimensionTextPosition.eTextPosition_Aligned_InsideRight, "Aligned - Inside Right"},
            { TDimensionTextPosition.eTextPosition_Aligned_InsideLeft, "Aligned - Inside Left"},
            { TDimensionTextPosition.eTextPosition_Unidirectional, "Unidirectional"},
            { TDimensionTextPosition.eTextPosition_Manual, "Manual"}
        });

        /// <summary>
        /// Two arrow positions, inside and outside; other TDimensionArrowPosition values have no
        /// entry.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDimensionArrowPosition, string> cDimensionArrowPositionStrings = new ReadOnlyDictionary<TDimensionArrowPosition, string>(new Dictionary<TDimensionArrowPosition, string>
        {
            { TDimensionArrowPosition.eArrowPosition_Inside, "Inside"},
            { TDimensionArrowPosition.eArrowPosition_Outside, "Outside"}
        });

        /// <summary>
        /// Eleven component style labels. cExpression_ComponentStyle is keyed by exactly the same
        /// eleven TComponentStyle values, so a style gets both a display label and a query
        /// expression only if it is added to both tables.
        /// </summary>
        public static readonly IReadOnlyDictionary<TComponentStyle, string> cComponentStyleStrings = new ReadOnlyDictionary<TComponentStyle, string>(new Dictionary<TComponentStyle, string>
        {
            { TComponentStyle.eComponentStyle_Unknown, "Unknown"},
            { TComponentStyle.eComponentStyle_Small, "Small"},
            { TComponentStyle.eComponentStyle_SMT_Small, "SMT Small"},
            { TComponentStyle.eComponentStyle_Edge, "Edge"},
            { TComponentStyle.eComponentStyle_DIP, "DIP"},
            { TComponentStyle.eComponentStyle_SIP, "SIP"},
            { TComponentStyle.eComponentStyle_SMT_SIP, "SMT SIP"},
            { TComponentStyle.eComponentStyle_SOIC, "SOIC"},
            { TComponentStyle.eComponentStyle_LCC, "LCC"},
            { TComponentStyle.eComponentStyle_BGA, "BGA"},
            { TComponentStyle.eComponentStyle_PGA, "PGA"}
        });
        /// <summary>
        /// Four relief angles, written in the order 45, 90, 0, 135. Each label is the angle number
        /// followed by " Angle", so the number can be read back from the text before the space.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPolygonReliefAngle, string> cPolygonReliefAngle = new ReadOnlyDictionary<TPolygonReliefAngle, string>(new Dictionary<TPolygonReliefAngle, string>
        {
            { TPolygonReliefAngle.ePolygonReliefAngle_45, "45 Angle"},
            { TPolygonReliefAngle.ePolygonReliefAngle_90, "90 Angle"},
            { TPolygonReliefAngle.ePolygonReliefAngle_0, "0 Angle"},
            { TPolygonReliefAngle.ePolygonReliefAngle_135, "135 Angle" }
        });
        /// <summary>
        /// Ten rule category labels; two of them, "High Speed" and "Signal Integrity", contain a
        /// space. The rule-kind arrays from cElectricalRules to cPlacementRules use these category
        /// names in their own names.
        /// </summary>
        public static readonly IReadOnlyDictionary<TRuleCategory, string> cRuleCategoryStrings = new ReadOnlyDictionary<TRuleCategory, string>(new Dictionary<TRuleCategory, string>
        {
            { TRuleCategory.eRuleCategory_Electrical, "Electrical" },
            { TRuleCategory.eRuleCategory_Routing, "Routing" },
            { TRuleCategory.eRuleCategory_SMT, "SMT" },
            { TRuleCategory.eRuleCategory_Mask, "Mask" },
            { TRuleCategory.eRuleCategory_Plane, "Plane" },
            { TRuleCategory.eRuleCategory_Testpoint, "Testpoint" },
            { TRuleCategory.eRuleCategory_Manufacturing, "Manufacturing" },
            { TRuleCategory.eRuleCategory_HighSpeed, "High Speed" },
            { TRuleCategory.eRuleCategory_Placement, "Placement" },
            { TRuleCategory.eRuleCategory_SignalIntegrity, "Signal Integrity" }
        });
        /// <summary>
        /// Ten pad shape labels. Round and Circle are separate shapes with separate labels, and so
        /// are RoundRect and RoundedRectangle, which shows as "Rounded Rectangle". Mapping a label
        /// back to a shape has to keep each pair apart.
        /// </summary>
        public static readonly IReadOnlyDictionary<TShape, string> cPadShapeStrings = new ReadOnlyDictionary<TShape, string>(new Dictionary<TShape, string>
        {
            { TShape.eShape_NoShape, "NoShape" },
            { TShape.eShape_Round, "Round" },
            { TShape.eShape_Rectangular, "Rectangular" },
            { TShape.eShape_Octagonal, "Octagonal" },
            { TShape.eShape_Circle, "Circle" },
            { TShape.eShape_Arc, "Arc" },
            { TShape.eShape_Terminator, "Terminator" },
            { TShape.eShape_RoundRect, "RoundRect" },
            { TShape.eShape_RotatedRect, "RotatedRect" },
            { TShape.eShape_RoundedRectangle, "Rounded Rectangle" }
        });
        /// <summary>
        /// Three daisy-chain roles for pads: load, terminator and source.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDaisyChainStyle, string> cDaisyChainPadStyleStrings = new ReadOnlyDictionary<TDaisyChainStyle, string>(new Dictionary<TDaisyChainStyle, string>
        {
            { TDaisyChainStyle.eDaisyChain_Load, "Load" },
            { TDaisyChainStyle.eDaisyChain_Terminator, "Terminator" },
            { TDaisyChainStyle.eDaisyChain_Source, "Source" }
        });
        /// <summary>
        /// Six hatch styles. Four of the labels end in " Hatch"; None shows as "No Hatching" and
        /// Solid shows as "Solid", so a suffix test on "Hatch" does not find every style.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPolyHatchStyle, string> cPolyHatchStyleStrings = new ReadOnlyDictionary<TPolyHatchStyle, string>(new Dictionary<TPolyHatchStyle, string>
        {
            { TPolyHatchStyle.ePolyHatch_90Degree, "90-Degree Hatch" },
            { TPolyHatchStyle.ePolyHatch_45Degree, "45-Degree Hatch" },
            { TPolyHatchStyle.ePolyHatch_Vertical, "Vertical Hatch" },
            { TPolyHatchStyle.ePolyHatch_Horizontal, "Horizontal Hatch" },
            { TPolyHatchStyle.ePolyHatch_None, "No Hatching" },
            { TPolyHatchStyle.ePolyHatch_Solid, "Solid" }
        });
        /// <summary>
        /// Three string types: free text, designator and comment.
        /// </summary>
        public static readonly IReadOnlyDictionary<TStringType, string> cStringTypeStrings = new ReadOnlyDictionary<TStringType, string>(new Dictionary<TStringType, string>
        {
            { TStringType.eStringType_Free, "Free" },
            { TStringType.eStringType_Designator, "Designator" },
            { TStringType.eStringType_Comment, "Comment" }
        });
        /// <summary>
        /// Short lowercase unit suffixes for the two TUnit values; text that joins a number to a
        /// unit, such as "10mil", relies on this exact spelling.
        /// </summary>
        public static readonly IReadOnlyDictionary<TUnit, string> cUnitStrings = new ReadOnlyDictionary<TUnit, string>(new Dictionary<TUnit, string>
        {
            { TUnit.eUnit_mm, "mm" },
            { TUnit.eUnit_mil, "mil" }
        });
        /// <summary>
        /// Three polygon types. "Split Plane" has a space but "CoverlayOutline" does not, so labels
        /// cannot be turned back into keys by one spacing rule.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPolygonType, string> cPolygonType = new ReadOnlyDictionary<TPolygonType, string>(new Dictionary<TPolygonType, string>
        {
            { TPolygonType.ePolygonType_Polygon, "Polygon" },
            { TPolygonType.ePolygonType_Split_Plane, "Split Plane" },
            { TPolygonType.ePolygonType_Coverlay_Outline, "CoverlayOutline" }
        });
        /// <summary>
        /// Twelve routing layer direction labels, covering not used, horizontal, vertical, any,
        /// four clock directions, two 45-degree ones, fan out and automatic.
        /// </summary>
        public static readonly IReadOnlyDictionary<TRouteLayer, string> cRoutingLayerStrings = new ReadOnlyDictionary<TRouteLayer, string>(new Dictionary<TRouteLayer, string>
        {
            { TRouteLayer.eRouteLayer_Not_Used, "Not Used" },
            { TRouteLayer.eRouteLayer_Horizontal, "Horizontal" },
            { TRouteLayer.eRouteLayer_Vertical, "Vertical" },
            { TRouteLayer.eRouteLayer_Any, "Any" },
            { TRouteLayer.eRouteLayer_1_OClock, "1 O\"Clock" },
            { TRouteLayer.eRouteLayer_2_OClock, "2 O\"Clock" },
            { TRouteLayer.eRouteLayer_4_OClock, "4 O\"Clock" },
            { TRouteLayer.eRouteLayer_5_OClock, "5 O\"Clock" },
            { TRouteLayer.eRouteLayer_45_Up, "45 Up" },
            { TRouteLayer.eRouteLayer_45_Down, "45 Down" },
            { TRouteLayer.eRouteLayer_Fan_Out, "Fan Out" },
            { TRouteLayer.eRouteLayer_Automatic, "Automatic" },
        });
        /// <summary>
        /// Labels for via routing types. The two blind/buried entries differ only in the text in
        /// brackets, adjacent layers against any layer pair.
        /// </summary>
        public static readonly IReadOnlyDictionary<TRouteVia, string> cRouteViaStrings = new ReadOnlyDictionary<TRouteVia, string>(new Dictionary<TRouteVia, string>
        {
            { TRouteVia.eRouteVia_ThroughHole, "Through Hole" },
            { TRouteVia.eRouteVia_Blind_Buried_Adjacent_Layers, "Blind Buried (Adjacent Layers)" },
            { TRouteVia.eRouteVia_Blind_Buried_Any_Layer_Pair, "Blind Buried (Any Layer Pair)" },
            { TRouteVia.eRouteVia_MicroVia, "xxx" }
        });
        /// <summary>
        /// Three sources of a thermal relief profile: rule-defined, user-defined or default.
        /// </summary>
        public static readonly IReadOnlyDictionary<TThermalReliefDefinedType, string> cThermalReliefDefinedTypeStrings = new ReadOnlyDictionary<TThermalReliefDefinedType, string>(new Dictionary<TThermalReliefDefinedType, string>
        {
            { TThermalReliefDefinedType.eRuleDefinedReliefProfile, "Rule type profile" },
            { TThermalReliefDefinedType.eUserDefinedReliefProfile, "User type profile" },
            { TThermalReliefDefinedType.eDefaultReliefProfile, "Default profile" }
        });

        /// <summary>
        /// Short program name, a const that is compiled into callers.
        /// </summary>
        public const string ProgramName = "PCB";
        /// <summary>
        /// View name for the object inspector; this and the view-name constants below are
        /// identifiers, and a lookup by name finds a view only if the spelling and case match
        /// exactly.
        /// </summary>
        public const string cPCBInspectorViewName = "PCBObjectInspector";

        /// <summary>
        /// Used for opening Multiview (View > Multiview).
        /// Command ViewMultiPlane gets initialized with this view name.
        /// </summary>
        public const string cMultiviewViewName = "PCBMultiview";
        /// <summary>
        /// A label containing spaces, unlike the view identifiers around it, which are single
        /// words.
        /// </summary>
        public const string cRouteToolPath = "Route Tool Path";

        /// <summary>
        /// Navigator view identifier.
        /// </summary>
        public const string cPCBNavigatorViewName = "PCBNavigator";
        /// <summary>
        /// Editor view identifier.
        /// </summary>
        public const string cPCBEditorViewName = "PCBEditor";
        /// <summary>
        /// View identifier; note the mixed-case "InSight" spelling, which an exact comparison has
        /// to match.
        /// </summary>
        public const string cBoardInsightViewName = "BoardInSight";
        /// <summary>
        /// Identifier for the rules-and-violations navigator view.
        /// </summary>
        public const string cPCBRulesAndViolationsNavigatorViewName = "PCBRulesAndViolationsNavigator";
        /// <summary>
        /// The identifier text ends in "Navigator" although the constant's name ends in
        /// "EditorViewName"; code that searches by the string must use the string's own spelling.
        /// </summary>
        public const string cPCB3DMovieEditorViewName = "PCB3DMoviesNavigator";
        /// <summary>
        /// Identifier for the selection filter.
        /// </summary>
        public const string cPCBSelectionFilterName = "PCBSelectionFilter";
        /// <summary>
        /// Identifier for the 3D configuration view.
        /// </summary>
        public const string cPCBAdv3DConfigViewName = "Adv3DConfig";
        /// <summary>
        /// Identifier for the 3D development view; it shares the "Adv3D" prefix with the previous
        /// one.
        /// </summary>
        public const string cPCBAdv3DDevViewName = "Adv3DDev";
        
        /// <summary>
        /// Six object kinds that act as groups: component, polygon, split plane, net, dimension and
        /// coordinate. SpatialGroupObjects holds the same kinds except net. A membership test is
        /// done with Array.IndexOf or Contains on this array.
        /// </summary>
        public static readonly TObjectId[] GroupObjects = new TObjectId[]
        {
             TObjectId.eComponentObject,
             TObjectId.ePolyObject,
             TObjectId.eSplitPlaneObject,
             TObjectId.eNetObject,
             TObjectId.eDimensionObject,
             TObjectId.eCoordinateObject
        };

        // direction constants
        public const int CCW_Direction = 1;		// counter CLOCK WISE direction that is positive angle
        /// <summary>
        /// The two signs pair with the angle convention in the comments: counter-clockwise is +1
        /// and clockwise is -1. A signed sweep formed as magnitude times direction gives 90 *
        /// CCW_Direction = 90 and 90 * CW_Direction = -90. Flipping the sign twice returns the
        /// original direction.
        /// </summary>
        public const int CW_Direction = -1;		// positive angle are in count CLOCK WISE direction

        // max drilling hole diameter supported 
        public const int k5Mils = 50000;//=MmsMMs(5, eUnit_mil);
        /// <summary>
        /// The formula in the comments fixes the scale: 50000 internal units for 5 mil means 10000
        /// units per mil, so 10 mil is 100000, exactly twice k5Mils. Any other mil value follows
        /// the same 10000-per-mil rule.
        /// </summary>
        public const int k10Mils = 100000;//=MmsMMs(10, eUnit_mil);

        /// <summary>
        /// Smallest accepted value, 10, the same as MinTrackSize and MinViaSize below.
        /// </summary>
        public const int kMinValid = 10;
        /// <summary>
        /// Lower bound for track size, 10. Together with MaxTrackSize it forms a closed range whose
        /// top is one million times its bottom.
        /// </summary>
        public const int MinTrackSize = 10;
        /// <summary>
        /// Upper bound for track size. If it shares the scale of 10000 units per mil given for
        /// k5Mils, 10000000 is 1000 mil. It sits well inside the int range, which ends at
        /// 2147483647.
        /// </summary>
        public const int MaxTrackSize = 10000000;
        /// <summary>
        /// Lower bound for via size, equal to the track lower bound.
        /// </summary>
        public const int MinViaSize = 10;
        /// <summary>
        /// Upper bound for via size, 50000000, five times MaxTrackSize. Doubled it is still below
        /// the int maximum of 2147483647, so a sum of two maximum vias does not overflow int.
        /// </summary>
        public const int MaxViaSize = 50000000;
        /// <summary>
        /// Lower bound for text height, 120, twelve times kMinValid.
        /// </summary>
        public const int MinTextHeight = 120;
        /// <summary>
        /// Upper bound for text height, 100000000. Twenty-one times this value would pass
        /// 2147483647, but a single value or a sum of a few fits in int.
        /// </summary>
        public const int MaxTextHeight = 100000000;
        /// <summary>
        /// 32767 equals Int16.MaxValue, 2^15 - 1, the largest value of a signed 16-bit integer. A
        /// count checked against it can be stored in a short without overflow.
        /// </summary>
        public const int MaxSmallInt = 32767;
        /// <summary>
        /// 1.7e+38 is below the float maximum of about 3.4e+38. Casting this value to float
        /// therefore gives a finite number, not infinity.
        /// </summary>
        public const double MaxReal = 1.7e+38;

        /// <summary>
        /// Five group kinds treated as spatial: the same set as GroupObjects minus eNetObject, in a
        /// different order. Code that needs to know whether a group has a place on the board tests
        /// this array rather than GroupObjects.
        /// </summary>
        public static readonly TObjectId[] SpatialGroupObjects = new TObjectId[]
        {
             TObjectId.ePolyObject,
             TObjectId.eComponentObject,
             TObjectId.eSplitPlaneObject,
             TObjectId.eDimensionObject,
             TObjectId.eCoordinateObject
        };

        // max sizes for chars
        public const int MaxCompDesigLength = 8;
        /// <summary>
        /// Pad designators are capped at 4 characters, half the 8 allowed for component designators
        /// just above. A five-character pad designator is past the limit.
        /// </summary>
        public const int MaxPadDesigLength = 4;
        /// <summary>
        /// Limit of 100 for the directory mask.
        /// </summary>
        public const int kMaxDirMask = 100;
        /// <summary>
        /// Net names are capped at 250 characters, five below kMaxDesignatorCommentLength.
        /// </summary>
        public const int kMaxNetName = 250;
        /// <summary>
        /// 255 is the largest length that fits in one unsigned byte, so a length prefix of a single
        /// byte can hold any comment that keeps to this limit.
        /// </summary>
        public const int kMaxDesignatorCommentLength = 255;
        /// <summary>
        /// One billion, used as the "no limit" value. Two of them add to 2000000000, still below
        /// the int maximum of 2147483647, but three overflow int, so sums of this value need care
        /// or a wider type.
        /// </summary>
        public const int cInfiniteCutoff = 1000000000;
        /// <summary>
        /// Caps the count of drawing symbols at 16.
        /// </summary>
        public const int MaxDrawingSymbolsForSymbols = 16;

        /// <summary>
        /// Track size of 100 used for split planes; ten times MinTrackSize.
        /// </summary>
        public const int kSplitPlaneTrackSize = 100;
        /// <summary>
        /// Default tax of 1, which leaves a value unchanged when it is used as a multiplier.
        /// </summary>
        public const int kDefaultTax = 1;

        /// <summary>
        /// Ten object kinds treated as not tied to a layer. Via, connection and rule objects appear
        /// both here and in PrimitiveObjects, so the two arrays are independent tests and an object
        /// can pass both.
        /// </summary>
        public static readonly TObjectId[] LayerIndependantObjects = new TObjectId[]
        {
             TObjectId.eViaObject,
             TObjectId.eConnectionObject,
             TObjectId.eNetObject,
             TObjectId.eDifferentialPairObject,
             TObjectId.eClassObject,
             TObjectId.eViolationObject,
             TObjectId.eRuleObject,
             TObjectId.eEmbeddedObject,
             TObjectId.eFromToObject,
             TObjectId.eBoardObject
        };
        /// <summary>
        /// Eleven primitive object kinds. Rule and connection objects are included alongside the
        /// drawn shapes, so a test against this array is wider than "has geometry on a layer".
        /// </summary>
        public static readonly TObjectId[] PrimitiveObjects = new TObjectId[]
        {
             TObjectId.eArcObject,
             TObjectId.ePadObject,
             TObjectId.eViaObject,
             TObjectId.eTrackObject,
             TObjectId.eConnectionObject,
             TObjectId.eTextObject,
             TObjectId.eFillObject,
             TObjectId.eRuleObject,
             TObjectId.eEmbeddedBoardObject,
             TObjectId.eRegionObject,
             TObjectId.eComponentBodyObject
        };

        // PCB library size
        public const int CompsInPCBLib = 2000;
        /// <summary>
        /// The small library size, 500, is a quarter of the 2000 given for CompsInPCBLib just
        /// above.
        /// </summary>
        public const int CompsInSmallPCBLib = 500;

        /// <summary>
        /// The message has two parts separated by a carriage return, \r. A control that breaks
        /// lines only on \n may show it on one line.
        /// </summary>
        public const string cComponentFlipWarning = "Warning: you are attempting to flip a component to the same side of the board.\rTo flip a component to the other side of the board use the L shortcut key. Ýo you wish to continue?";

        // V3 Layer Values
        public const TV3_Layer MinV3Layer = TV3_Layer.eV3_TopLayer;
        /// <summary>
        /// With MinV3Layer, this sets the inclusive bounds of the version 3 layer values; a value v
        /// is in range when MinV3Layer &lt;= v &amp;&amp; v &lt;= MaxV3Layer, compared by
        /// underlying value.
        /// </summary>
        public const TV3_Layer MaxV3Layer = TV3_Layer.eV3_ViaHoleLayer;

        // V3 PlotLayers
        public const TV3_PlotLayer MinV3PlotLayer = TV3_PlotLayer.eV3_TopLayerPlot;
        /// <summary>
        /// Upper bound of the version 3 plot layers, paired with MinV3PlotLayer in the same
        /// inclusive way as the layer bounds above.
        /// </summary>
        public const TV3_PlotLayer MaxV3PlotLayer = TV3_PlotLayer.eV3_BottomPadMasterPlot;
        /// <summary>
        /// Caps ANSI text at 4096 characters, which is 2^12.
        /// </summary>
        public const int MaxAnsiTextChars = 4096;
        /// <summary>
        /// Five predefined layer sets.
        /// </summary>
        public const int cPredefinedLayerSetCount = 5;
        /// <summary>
        /// The four single-layer mode texts here also serve as the values of cSingleLayerModeIDs.
        /// Changing one changes both the display text and the table lookup result.
        /// </summary>
        public const string cSingleLayer_Hide = "Hide Other Layers";
        /// <summary>
        /// Grey-scale single-layer mode text, reused as a value in cSingleLayerModeIDs.
        /// </summary>
        public const string cSingleLayer_GrayScale = "Gray Scale Other Layers";
        /// <summary>
        /// Monochrome single-layer mode text, reused in cSingleLayerModeIDs.
        /// </summary>
        public const string cSingleLayer_Monochrome = "Monochrome Other Layers";
        /// <summary>
        /// Text for the state when single-layer mode is off; the table maps
        /// eSingleLayerMode_ShowAll to it.
        /// </summary>
        public const string cSingleLayer_ShowAll = "Not In Single Layer Mode";
        /// <summary>
        /// Seven object kinds scaled by default. Polygon is in this set but not in
        /// PrimitiveObjects, so the two arrays are not a subset of one another.
        /// </summary>
        public static readonly TObjectId[] cDefaultScalableObjects = new TObjectId[]
        {
             TObjectId.eArcObject,
             TObjectId.eTrackObject,
             TObjectId.ePolyObject,
             TObjectId.eTextObject,
             TObjectId.eRegionObject,
             TObjectId.ePadObject,
             TObjectId.eViaObject
        };

        /// <summary>
        /// Six electrical rule kinds. Clearance and ShortCircuit also appear in BinaryRuleSet, and
        /// BrokenNets appears in UnaryRuleSet, so a category and an arity grouping can both include
        /// the same rule kind.
        /// </summary>
        public static readonly TRuleKind[] cElectricalRules = new TRuleKind[]
        {
            TRuleKind.eRule_Clearance,
            TRuleKind.eRule_ShortCircuit,
            TRuleKind.eRule_BrokenNets,
            TRuleKind.eRule_UnconnectedPin,
            TRuleKind.eRule_ModifiedPolygon,
            TRuleKind.eRule_Creepage
        };

        /// <summary>
        /// Eight routing rule kinds, from routing layers to differential pairs routing.
        /// </summary>
        public static readonly TRuleKind[] cRoutingRules = new TRuleKind[]
        {
            TRuleKind.eRule_RoutingLayers,
            TRuleKind.eRule_MaxMinWidth,
            TRuleKind.eRule_RoutingViaStyle,
            TRuleKind.eRule_RoutingTopology,
            TRuleKind.eRule_RoutingPriority,
            TRuleKind.eRule_RoutingCornerStyle,
            TRuleKind.eRule_FanoutControl,
            TRuleKind.eRule_DifferentialPairsRouting
        };

        /// <summary>
        /// Four SMT rule kinds.
        /// </summary>
        public static readonly TRuleKind[] cSMTRules = new TRuleKind[]
        {
            TRuleKind.eRule_SMDToCorner,
            TRuleKind.eRule_SMDToPlane,
            TRuleKind.eRule_SMDNeckDown,
            TRuleKind.eRule_SMDPADEntry
        };

        /// <summary>
        /// Two mask rule kinds, solder mask and paste mask expansion.
        /// </summary>
        public static readonly TRuleKind[] cMaskRules = new TRuleKind[]
        {
             TRuleKind.eRule_SolderMaskExpansion,
             TRuleKind.eRule_PasteMaskExpansion
        };

        /// <summary>
        /// Three plane rule kinds. Polygon connect style is in BinaryRuleSet while the two
        /// power-plane kinds are in UnaryRuleSet.
        /// </summary>
        public static readonly TRuleKind[] cPlaneRules = new TRuleKind[]
        {
             TRuleKind.eRule_PowerPlaneClearance,
             TRuleKind.eRule_PolygonConnectStyle,
             TRuleKind.eRule_PowerPlaneConnectStyle
        };
        /// <summary>
        /// Four testpoint rule kinds: style and usage for fabrication and for assembly.
        /// </summary>
        public static readonly TRuleKind[] cTestpointRules = new TRuleKind[]
        {
             TRuleKind.eRule_TestPointStyle,
             TRuleKind.eRule_TestPointUsage,
             TRuleKind.eRule_AssyTestPointStyle,
             TRuleKind.eRule_AssyTestPointUsage
        };

        /// <summary>
        /// Ten manufacturing rule kinds, the largest category array here.
        /// </summary>
        public static readonly TRuleKind[] cManufacturingRules = new TRuleKind[]
        {
            TRuleKind.eRule_MinimumAnnularRing,
            TRuleKind.eRule_AcuteAngle,
            TRuleKind.eRule_MaxMinHoleSize,
            TRuleKind.eRule_LayerPair,
            TRuleKind.eRule_HoleToHoleClearance,
            TRuleKind.eRule_MinimumSolderMaskSliver,
            TRuleKind.eRule_SilkToSolderMaskClearance,
            TRuleKind.eRule_SilkToSilkClearance,
            TRuleKind.eRule_NetAntennae,
            TRuleKind.eRule_BoardOutlineClearance,
        };
        /// <summary>
        /// Eight high-speed rule kinds. BackDrilling and ReturnPath are both in UnaryRuleSet, but
        /// only BackDrilling is in cDefaultBatchRuleSet.
        /// </summary>
        public static readonly TRuleKind[] cHighSpeedRules = new TRuleKind[]
        {
            TRuleKind.eRule_ParallelSegment,
            TRuleKind.eRule_MaxMinLength,
            TRuleKind.eRule_MatchedLengths,
            TRuleKind.eRule_DaisyChainStubLength,
            TRuleKind.eRule_ViasUnderSMD,
            TRuleKind.eRule_MaximumViaCount,
            TRuleKind.eRule_BackDrilling,
            TRuleKind.eRule_ReturnPath
        };

        /// <summary>
        /// Six placement rule kinds. ComponentClearance and PermittedLayers are also in
        /// GroupRuleSet.
        /// </summary>
        public static readonly TRuleKind[] cPlacementRules = new TRuleKind[]
        {
            TRuleKind.eRule_ComponentClearance,
            TRuleKind.eRule_ComponentRotations,
            TRuleKind.eRule_PermittedLayers,
            TRuleKind.eRule_NetsToIgnore,
            TRuleKind.eRule_ConfinementConstraint,
            TRuleKind.eRule_MaxMinHeight
        };

        /// <summary>
        /// Forty-eight electrical layers in board order: top at index 0, mid layers 1 to 30 at
        /// indices 1 to 30, bottom at index 31, then internal planes 1 to 16 at indices 32 to 47.
        /// Mid layer n sits at index n and plane n at index 31 + n. For example, InternalPlane4 is
        /// at index 35. Inserting a layer in the middle moves every later index.
        /// </summary>
        public static readonly TV6_Layer[] V6_ElectricalLayers = new TV6_Layer[]
        {
            TV6_Layer.eV6_TopLayer, 
            TV6_Layer.eV6_MidLayer1, 
            TV6_Layer.eV6_MidLayer2, 
            TV6_Layer.eV6_MidLayer3, 
            TV6_Layer.eV6_MidLayer4, 
            TV6_Layer.eV6_MidLayer5, 
            TV6_Layer.eV6_MidLayer6, 
            TV6_Layer.eV6_MidLayer7, 
            TV6_Layer.eV6_MidLayer8, 
            TV6_Layer.eV6_MidLayer9, 
            TV6_Layer.eV6_MidLayer10,
            TV6_Layer.eV6_MidLayer11,
            TV6_Layer.eV6_MidLayer12,
            TV6_Layer.eV6_MidLayer13,
            TV6_Layer.eV6_MidLayer14,
            TV6_Layer.eV6_MidLayer15,
            TV6_Layer.eV6_MidLayer16,
            TV6_Layer.eV6_MidLayer17,
            TV6_Layer.eV6_MidLayer18,
            TV6_Layer.eV6_MidLayer19,
            TV6_Layer.eV6_MidLayer20,
            TV6_Layer.eV6_MidLayer21,
            TV6_Layer.eV6_MidLayer22,
            TV6_Layer.eV6_MidLayer23,
            TV6_Layer.eV6_MidLayer24,
            TV6_Layer.eV6_MidLayer25,
            TV6_Layer.eV6_MidLayer26,
            TV6_Layer.eV6_MidLayer27,
            TV6_Layer.eV6_MidLayer28,
            TV6_Layer.eV6_MidLayer29,
            TV6_Layer.eV6_MidLayer30,
            TV6_Layer.eV6_BottomLayer,
            TV6_Layer.eV6_InternalPlane1, 
            TV6_Layer.eV6_InternalPlane2, 
            TV6_Layer.eV6_InternalPlane3, 
            TV6_Layer.eV6_InternalPlane4, 
            TV6_Layer.eV6_InternalPlane5, 
            TV6_Layer.eV6_InternalPlane6, 
            TV6_Layer.eV6_InternalPlane7, 
            TV6_Layer.eV6_InternalPlane8, 
            TV6_Layer.eV6_InternalPlane9, 
            TV6_Layer.eV6_InternalPlane10,
            TV6_Layer.eV6_InternalPlane11,
            TV6_Layer.eV6_InternalPlane12,
            TV6_Layer.eV6_InternalPlane13,
            TV6_Layer.eV6_InternalPlane14,
            TV6_Layer.eV6_InternalPlane15,
            TV6_Layer.eV6_InternalPlane16
        };

        /// <summary>
        /// Nineteen object kinds offered for exploring, each with a label in cObjectIdStrings.
        /// Eight of the 27 labelled kinds are left out: no-object, connection, embedded, split
        /// plane, trace, spare via, board and board outline.
        /// </summary>
        public static readonly TObjectId[] cExplorableObjectKinds = new TObjectId[]
        {
             TObjectId.eArcObject,
             TObjectId.ePadObject,
             TObjectId.eViaObject,
             TObjectId.eTrackObject,
             TObjectId.eTextObject,
             TObjectId.eFillObject,
             TObjectId.eNetObject,
             TObjectId.eComponentObject,
             TObjectId.ePolyObject,
             TObjectId.eRegionObject,
             TObjectId.eComponentBodyObject,
             TObjectId.eDimensionObject,
             TObjectId.eCoordinateObject,
             TObjectId.eClassObject,
             TObjectId.eRuleObject,
             TObjectId.eFromToObject,
             TObjectId.eDifferentialPairObject,
             TObjectId.eViolationObject,
             TObjectId.eEmbeddedBoardObject
        };

        /// <summary>
        /// Human-readable labels for primitive attributes. The pad shape and size entries cover 33
        /// layer choices (all layers, top, 30 mid layers and bottom) with three attributes each, 99
        /// entries in all, and the corner-radius entries cover the same 33 choices. The label
        /// "Track Width" is used for both eAttr_PolygonTrackWidth and eAttr_TrackWidth. Mapping
        /// that label back to an attribute therefore finds two matches; go through the enum or
        /// cPrimitiveAttributeStrings_Filter instead. Some labels differ from the attribute name,
        /// such as "Designator" for eAttr_Name and "Hole Size" for eAttr_HoleDiameter.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPrimitiveAttribute, string> cPrimitiveAttributeStrings_Explorer = new ReadOnlyDictionary<TPrimitiveAttribute, string>(new Dictionary<TPrimitiveAttribute, string>
        {
            { TPrimitiveAttribute.eAttr_ObjectKind, "Object Kind" },
            { TPrimitiveAttribute.eAttr_StringType, "String Type" },
            { TPrimitiveAttribute.eAttr_Layer, "Layer" },
            { TPrimitiveAttribute.eAttr_Restricted, "Restricted for Layer" },
            { TPrimitiveAttribute.eAttr_Net, "Net" },
            { TPrimitiveAttribute.eAttr_Component, "Component" },
            { TPrimitiveAttribute.eAttr_X1, "X1" },
            { TPrimitiveAttribute.eAttr_Y1, "Y1" },
            { TPrimitiveAttribute.eAttr_X2, "X2" },
            { TPrimitiveAttribute.eAttr_Y2, "Y2" },
            { TPrimitiveAttribute.eAttr_Width, "Width" },
            { TPrimitiveAttribute.eAttr_Height, "Height" },
            { TPrimitiveAttribute.eAttr_Keepout, "Keepout" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsVia, "Keepout Restriction - Via" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsTrack, "Keepout Restriction - Track" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsCopper, "Keepout Restriction - Copper" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsSMDPad, "Keepout Restriction - SMD Pad" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsTHPad, "Keepout Restriction - TH Pad" },
            { TPrimitiveAttribute.eAttr_Locked, "Locked" },
            { TPrimitiveAttribute.eAttr_Color, "Color" },
            { TPrimitiveAttribute.eAttr_NetNodes, "Nodes" },
            { TPrimitiveAttribute.eAttr_Hide, "Hide" },
            { TPrimitiveAttribute.eAttr_Name, "Designator" },
            { TPrimitiveAttribute.eAttr_ShowName, "Show Designator" },
            { TPrimitiveAttribute.eAttr_AutoAssignedName, "Auto Assigned Name" },
            { TPrimitiveAttribute.eAttr_Comment, "Component Comment" },
            { TPrimitiveAttribute.eAttr_ShowComment, "Show Comment" },
            { TPrimitiveAttribute.eAttr_ComponentStringsLocked, "Lock Strings" },
            { TPrimitiveAttribute.eAttr_ComponentFlippedOnLayer, "Flipped On Layer" },
            { TPrimitiveAttribute.eAttr_ComponentType, "Component Type" },
            { TPrimitiveAttribute.eAttr_Footprint, "Footprint" },
            { TPrimitiveAttribute.eAttr_ChannelOffset, "Channel Offset" },
            { TPrimitiveAttribute.eAttr_Rotation, "Rotation" },
            { TPrimitiveAttribute.eAttr_LockPrimitives, "Lock Primitives" },
            { TPrimitiveAttribute.eAttr_StringText, "String" },
            { TPrimitiveAttribute.eAttr_TextHeight, "Text Height" },
            { TPrimitiveAttribute.eAttr_TextWidth, "Text Width" },
            { TPrimitiveAttribute.eAttr_StrokeFont, "Stroke Font" },
            { TPrimitiveAttribute.eAttr_AutoPosition, "Autoposition" },
            { TPrimitiveAttribute.eAttr_Mirror, "Mirror" },
            { TPrimitiveAttribute.eAttr_ViaDiameter, "Via Diameter" },
            { TPrimitiveAttribute.eAttr_HoleDiameter, "Hole Size" },
            { TPrimitiveAttribute.eAttr_HolePositiveTolerance, "Hole Tolerance (+)" },
            { TPrimitiveAttribute.eAttr_HoleNegativeTolerance, "Hole Tolerance (-)" },
            { TPrimitiveAttribute.eAttr_Pad_PinLength, "Pin/Pkg Length" },
            { TPrimitiveAttribute.eAttr_StartLayer, "Start Layer" },
            { TPrimitiveAttribute.eAttr_StopLayer, "Stop Layer" },
            { TPrimitiveAttribute.eAttr_DrillPair, "Drill Pair" },
            { TPrimitiveAttribute.eAttr_TestpointTop, "Testpoint - Top" },
            { TPrimitiveAttribute.eAttr_TestpointBottom, "Testpoint - Bottom" },
            { TPrimitiveAttribute.eAttr_TestpointFabTop, "Fabrication Testpoint - Top" },
            { TPrimitiveAttribute.eAttr_TestpointFabBottom, "Fabrication Testpoint - Bottom" },
            { TPrimitiveAttribute.eAttr_TestpointAssyTop, "Assembly Testpoint - Top" },
            { TPrimitiveAttribute.eAttr_TestpointAssyBottom, "Assembly Testpoint - Bottom" },
            { TPrimitiveAttribute.eAttr_SolderMaskTentingTop, "Solder Mask Tenting - Top" },
            { TPrimitiveAttribute.eAttr_SolderMaskTentingBottom, "Solder Mask Tenting - Bottom" },
            { TPrimitiveAttribute.eAttr_SolderMaskOverride, "Solder Mask Override" },
            { TPrimitiveAttribute.eAttr_UseSeparateSolderMaskExpansion, "Use Separate Solder Mask Expansion" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansion, "Solder Mask Expansion" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionTop, "Solder Mask Expansion - Top" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionBottom, "Solder Mask Expansion - Bottom" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionMode, "Solder Mask Expansion Mode" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionFromHoleEdge, "Apply Solder Mask Expansion From The Hole Edge" },
            { TPrimitiveAttribute.eAttr_PadElectricalType, "Electrical Type" },
            { TPrimitiveAttribute.eAttr_PadIsPlated, "Plated" },
            { TPrimitiveAttribute.eAttr_PasteMaskOverride, "Paste Mask Override" },
            { TPrimitiveAttribute.eAttr_PasteMaskExpansion, "Paste Mask Expansion" },
            { TPrimitiveAttribute.eAttr_PasteMaskExpansionMode, "Paste Mask Expansion Mode" },
            { TPrimitiveAttribute.eAttr_ArcRadius, "Radius" },
            { TPrimitiveAttribute.eAttr_ArcStartAngle, "Start Angle" },
            { TPrimitiveAttribute.eAttr_ArcStopAngle, "Stop Angle" },
            { TPrimitiveAttribute.eAttr_CoordinateDimensionSize, "Size (Coord/Dimen)" },
            { TPrimitiveAttribute.eAttr_CoordinateDimensionLineWidth, "Line Width (Coord/Dimen)" },
            { TPrimitiveAttribute.eAttr_CoordinateDimensionUnitStyle, "Unit Style" },
            { TPrimitiveAttribute.eAttr_PolygonPourOverSameNet, "Pour Over Same Net" },
            { TPrimitiveAttribute.eAttr_PolygonRemoveDeadCopper, "Remove Dead Copper" },
            { TPrimitiveAttribute.eAttr_PolygonGridSize, "Grid Size" },
            { TPrimitiveAttribute.eAttr_PolygonTrackWidth, "Track Width" },
            { TPrimitiveAttribute.eAttr_PolygonHatchingStyle, "Hatching Style" },
            { TPrimitiveAttribute.eAttr_PolygonSurroundPads, "Surround Pads With" },
            { TPrimitiveAttribute.eAttr_PolygonMinimumPrimitiveSize, "Minimum Primitive Size" },
            { TPrimitiveAttribute.eAttr_PolygonRemoveIslandsByArea, "Remove Islands By Area" },
            { TPrimitiveAttribute.eAttr_PolygonIslandAreaThreshold, "Island Area Threshold" },
            { TPrimitiveAttribute.eAttr_PolygonRemoveNarrowNecks, "Remove Narrow Necks" },
            { TPrimitiveAttribute.eAttr_PolygonNeckWidthThreshold, "Neck Width Threshold" },
            { TPrimitiveAttribute.eAttr_PolygonArcApproximation, "Arc Approximation" },
            { TPrimitiveAttribute.eAttr_RuleEnabled, "Rule Enabled" },
            { TPrimitiveAttribute.eAttr_RulePriority, "Rule Priority" },
            { TPrimitiveAttribute.eAttr_RuleScope1, "Scope 1" },
            { TPrimitiveAttribute.eAttr_RuleScope2, "Scope 2" },
            { TPrimitiveAttribute.eAttr_RuleAttributes, "Rule Attributes" },
            { TPrimitiveAttribute.eAttr_RuleComment, "Rule Comment" },
            { TPrimitiveAttribute.eAttr_RuleType, "Rule Type" },
            { TPrimitiveAttribute.eAttr_ClassType, "Class Type" },
            { TPrimitiveAttribute.eAttr_ClassMembers, "Class Members" },
            { TPrimitiveAttribute.eAttr_RuleCategory, "Rule Category" },
            { TPrimitiveAttribute.eAttr_ViolatingPrimitive1, "Primitive 1" },
            { TPrimitiveAttribute.eAttr_ViolatingPrimitive2, "Primitive 2" },
            { TPrimitiveAttribute.eAttr_ViolationDescription, "Violation Description" },
            { TPrimitiveAttribute.eAttr_FromToPad1, "From Pad" },
            { TPrimitiveAttribute.eAttr_FromToPad2, "To Pad" },
            { TPrimitiveAttribute.eAttr_PositiveNet, "Positive Net" },
            { TPrimitiveAttribute.eAttr_NegativeNet, "Negative Net" },
            { TPrimitiveAttribute.eAttr_GatherControl, "Gather Control" },
            { TPrimitiveAttribute.eAttr_PadStackSettings, "PadStack Settings" },
            { TPrimitiveAttribute.eAttr_DimensionTextFormat, "Dimension Format" },
            { TPrimitiveAttribute.eAttr_DimensionTextUnit, "Dimension Unit" },
            { TPrimitiveAttribute.eAttr_DimensionTextPrecision, "Dimension Precision" },
            { TPrimitiveAttribute.eAttr_DimensionTextPrefix, "Dimension Prefix" },
            { TPrimitiveAttribute.eAttr_DimensionTextSuffix, "Dimension Suffix" },
            { TPrimitiveAttribute.eAttr_DimensionTextLineWidth, "Dimension Text Line Width" },
            { TPrimitiveAttribute.eAttr_DimensionTextHeight, "Dimension Text Height" },
            { TPrimitiveAttribute.eAttr_DimensionTextGap, "Dimension Text Gap" },
            { TPrimitiveAttribute.eAttr_DimensionTextFont, "Dimension Font" },
            { TPrimitiveAttribute.eAttr_DimensionTextPosition, "Dimension Text Position" },
            { TPrimitiveAttribute.eAttr_DimensionArrowSize, "Arrow Size" },
            { TPrimitiveAttribute.eAttr_DimensionArrowLineWidth, "Arrow Line Width" },
            { TPrimitiveAttribute.eAttr_DimensionArrowPosition, "Arrow Position" },
            { TPrimitiveAttribute.eAttr_DimensionArrowLength, "Arrow Length" },
            { TPrimitiveAttribute.eAttr_DimensionArrowGap, "Arrow Gap" },
            { TPrimitiveAttribute.eAttr_LeaderDimensionDot, "Dot" },
            { TPrimitiveAttribute.eAttr_LeaderDimensionDotSize, "Dot Size" },
            { TPrimitiveAttribute.eAttr_DimensionExtensionOffset, "Extension Offset" },
            { TPrimitiveAttribute.eAttr_DimensionExtensionLineWidth, "Extension Line Width" },
            { TPrimitiveAttribute.eAttr_DimensionExtensionPickGap, "Extension Pick Gap" },
            { TPrimitiveAttribute.eAttr_LeaderDimensionShape, "Leader Shape" },
            { TPrimitiveAttribute.eAttr_RadialDimensionAngularStep, "Angular Step" },
            { TPrimitiveAttribute.eAttr_PadStackMode, "Stack Mode" },
            { TPrimitiveAttribute.eAttr_PadShape_AllLayers, "Shape (All Layers)" },
            { TPrimitiveAttribute.eAttr_PadXSize_AllLayers, "X Size (All Layers)" },
            { TPrimitiveAttribute.eAttr_PadYSize_AllLayers, "Y Size (All Layers)" },
            { TPrimitiveAttribute.eAttr_PadShape_TopLayer, "Shape (Top Layer)" },
            { TPrimitiveAttribute.eAttr_PadXSize_TopLayer, "X Size (Top Layer)" },
            { TPrimitiveAttribute.eAttr_PadYSize_TopLayer, "Y Size (Top Layer)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer1, "Shape (Mid Layer 1)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer1, "X Size (Mid Layer 1)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer1, "Y Size (Mid Layer 1)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer2, "Shape (Mid Layer 2)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer2, "X Size (Mid Layer 2)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer2, "Y Size (Mid Layer 2)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer3, "Shape (Mid Layer 3)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer3, "X Size (Mid Layer 3)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer3, "Y Size (Mid Layer 3)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer4, "Shape (Mid Layer 4)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer4, "X Size (Mid Layer 4)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer4, "Y Size (Mid Layer 4)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer5, "Shape (Mid Layer 5)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer5, "X Size (Mid Layer 5)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer5, "Y Size (Mid Layer 5)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer6, "Shape (Mid Layer 6)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer6, "X Size (Mid Layer 6)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer6, "Y Size (Mid Layer 6)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer7, "Shape (Mid Layer 7)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer7, "X Size (Mid Layer 7)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer7, "Y Size (Mid Layer 7)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer8, "Shape (Mid Layer 8)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer8, "X Size (Mid Layer 8)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer8, "Y Size (Mid Layer 8)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer9, "Shape (Mid Layer 9)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer9, "X Size (Mid Layer 9)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer9, "Y Size (Mid Layer 9)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer10, "Shape (Mid Layer 10)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer10, "X Size (Mid Layer 10)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer10, "Y Size (Mid Layer 10)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer11, "Shape (Mid Layer 11)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer11, "X Size (Mid Layer 11)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer11, "Y Size (Mid Layer 11)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer12, "Shape (Mid Layer 12)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer12, "X Size (Mid Layer 12)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer12, "Y Size (Mid Layer 12)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer13, "Shape (Mid Layer 13)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer13, "X Size (Mid Layer 13)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer13, "Y Size (Mid Layer 13)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer14, "Shape (Mid Layer 14)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer14, "X Size (Mid Layer 14)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer14, "Y Size (Mid Layer 14)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer15, "Shape (Mid Layer 15)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer15, "X Size (Mid Layer 15)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer15, "Y Size (Mid Layer 15)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer16, "Shape (Mid Layer 16)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer16, "X Size (Mid Layer 16)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer16, "Y Size (Mid Layer 16)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer17, "Shape (Mid Layer 17)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer17, "X Size (Mid Layer 17)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer17, "Y Size (Mid Layer 17)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer18, "Shape (Mid Layer 18)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer18, "X Size (Mid Layer 18)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer18, "Y Size (Mid Layer 18)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer19, "Shape (Mid Layer 19)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer19, "X Size (Mid Layer 19)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer19, "Y Size (Mid Layer 19)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer20, "Shape (Mid Layer 20)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer20, "X Size (Mid Layer 20)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer20, "Y Size (Mid Layer 20)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer21, "Shape (Mid Layer 21)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer21, "X Size (Mid Layer 21)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer21, "Y Size (Mid Layer 21)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer22, "Shape (Mid Layer 22)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer22, "X Size (Mid Layer 22)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer22, "Y Size (Mid Layer 22)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer23, "Shape (Mid Layer 23)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer23, "X Size (Mid Layer 23)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer23, "Y Size (Mid Layer 23)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer24, "Shape (Mid Layer 24)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer24, "X Size (Mid Layer 24)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer24, "Y Size (Mid Layer 24)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer25, "Shape (Mid Layer 25)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer25, "X Size (Mid Layer 25)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer25, "Y Size (Mid Layer 25)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer26, "Shape (Mid Layer 26)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer26, "X Size (Mid Layer 26)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer26, "Y Size (Mid Layer 26)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer27, "Shape (Mid Layer 27)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer27, "X Size (Mid Layer 27)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer27, "Y Size (Mid Layer 27)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer28, "Shape (Mid Layer 28)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer28, "X Size (Mid Layer 28)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer28, "Y Size (Mid Layer 28)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer29, "Shape (Mid Layer 29)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer29, "X Size (Mid Layer 29)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer29, "Y Size (Mid Layer 29)" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer30, "Shape (Mid Layer 30)" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer30, "X Size (Mid Layer 30)" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer30, "Y Size (Mid Layer 30)" },
            { TPrimitiveAttribute.eAttr_PadShape_BottomLayer, "Shape (Bottom Layer)" },
            { TPrimitiveAttribute.eAttr_PadXSize_BottomLayer, "X Size (Bottom Layer)" },
            { TPrimitiveAttribute.eAttr_PadYSize_BottomLayer, "Y Size (Bottom Layer)" },
            { TPrimitiveAttribute.eAttr_SwapPadID, "Swap Pad ID" },
            { TPrimitiveAttribute.eAttr_SwapPartID, "Swap Part ID" },
            { TPrimitiveAttribute.eAttr_OwnerPartID, "Owner Part ID" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_RowCount, "Row Count" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_ColCount, "Col Count" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_RowSpacing, "Row Spacing" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_ColumnSpacing, "Column Spacing" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_OriginMode, "Link To Embedded Board Origin" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_DocumentName, "Embedded Document Name" },
            { TPrimitiveAttribute.eAttr_IsCutoutRegion, "Cutout" },
            { TPrimitiveAttribute.eAttr_CavityHeight, "Cavity Height" },
            { TPrimitiveAttribute.eAttr_BodyProjection, "Body Projection" },
            { TPrimitiveAttribute.eAttr_UseTrueTypeFonts, "Use TrueType Fonts" },
            { TPrimitiveAttribute.eAttr_FontName, "TrueType Font Name" },
            { TPrimitiveAttribute.eAttr_IsBold, "Bold" },
            { TPrimitiveAttribute.eAttr_IsItalic, "Italic" },
            { TPrimitiveAttribute.eAttr_RemoveLoops, "Remove Loops" },
            { TPrimitiveAttribute.eAttr_IsTextInverted, "Inverted" },
            { TPrimitiveAttribute.eAttr_InvertedTextBorder, "Inverted Border Width" },
            { TPrimitiveAttribute.eAttr_EnablePinSwapping, "Enable Pin Swapping" },
            { TPrimitiveAttribute.eAttr_EnablePartSwapping, "Enable Part Swapping" },
            { TPrimitiveAttribute.eAttr_DrillType, "Drill Type" },
            { TPrimitiveAttribute.eAttr_HoleType, "Hole Type" },
            { TPrimitiveAttribute.eAttr_SlotHoleLength, "Hole Length" },
            { TPrimitiveAttribute.eAttr_HoleRotation, "Hole Rotation" },
            { TPrimitiveAttribute.eAttr_InvertedRectangleWidth, "Bounding Rectangle Width" },
            { TPrimitiveAttribute.eAttr_InvertedRectangleHeight, "Bounding Rectangle Height" },
            { TPrimitiveAttribute.eAttr_UseInvertedRectangle, "Use Inverted Rectangle" },
            { TPrimitiveAttribute.eAttr_InvertedTextJustification, "Text Justification" },
            { TPrimitiveAttribute.eAttr_TextOffsetFromInvertedRectangle, "Inverted Text Offset" },
            { TPrimitiveAttribute.eAttr_PolygonIgnoreViolations, "Ignore On-Line Violations" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_AllLayers, "Pad Corner Radius (%) (All Layers)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_TopLayer, "Pad Corner Radius (%) (Top Layer)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer1, "Pad Corner Radius (%) (Mid Layer 1)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer2, "Pad Corner Radius (%) (Mid Layer 2)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer3, "Pad Corner Radius (%) (Mid Layer 3)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer4, "Pad Corner Radius (%) (Mid Layer 4)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer5, "Pad Corner Radius (%) (Mid Layer 5)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer6, "Pad Corner Radius (%) (Mid Layer 6)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer7, "Pad Corner Radius (%) (Mid Layer 7)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer8, "Pad Corner Radius (%) (Mid Layer 8)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer9, "Pad Corner Radius (%) (Mid Layer 9)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer10, "Pad Corner Radius (%) (Mid Layer 10)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer11, "Pad Corner Radius (%) (Mid Layer 11)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer12, "Pad Corner Radius (%) (Mid Layer 12)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer13, "Pad Corner Radius (%) (Mid Layer 13)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer14, "Pad Corner Radius (%) (Mid Layer 14)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer15, "Pad Corner Radius (%) (Mid Layer 15)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer16, "Pad Corner Radius (%) (Mid Layer 16)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer17, "Pad Corner Radius (%) (Mid Layer 17)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer18, "Pad Corner Radius (%) (Mid Layer 18)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer19, "Pad Corner Radius (%) (Mid Layer 19)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer20, "Pad Corner Radius (%) (Mid Layer 20)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer21, "Pad Corner Radius (%) (Mid Layer 21)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer22, "Pad Corner Radius (%) (Mid Layer 22)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer23, "Pad Corner Radius (%) (Mid Layer 23)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer24, "Pad Corner Radius (%) (Mid Layer 24)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer25, "Pad Corner Radius (%) (Mid Layer 25)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer26, "Pad Corner Radius (%) (Mid Layer 26)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer27, "Pad Corner Radius (%) (Mid Layer 27)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer28, "Pad Corner Radius (%) (Mid Layer 28)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer29, "Pad Corner Radius (%) (Mid Layer 29)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer30, "Pad Corner Radius (%) (Mid Layer 30)" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_BottomLayer, "Pad Corner Radius (%) (Bottom Layer)" },
            { TPrimitiveAttribute.eAttr_BodyColor3DOverride, "Override Color" },
            { TPrimitiveAttribute.eAttr_BodyColor3D, "Body 3-D Color" },
            { TPrimitiveAttribute.eAttr_BodyColor3DOpacity, "Body 3-D Color Opacity" },
            { TPrimitiveAttribute.eAttr_TextKind, "Text Kind" },
            { TPrimitiveAttribute.eAttr_BarCodeFullWidth, "BarCode Full Width" },
            { TPrimitiveAttribute.eAttr_BarCodeFullHeight, "BarCode Full Height" },
            { TPrimitiveAttribute.eAttr_BarCodeXMargin, "BarCode X Margin" },
            { TPrimitiveAttribute.eAttr_BarCodeYMargin, "BarCode Y Margin" },
            { TPrimitiveAttribute.eAttr_BarCodeMinWidth, "BarCode Min Width" },
            { TPrimitiveAttribute.eAttr_BarCodeType, "BarCode Type" },
            { TPrimitiveAttribute.eAttr_BarCodeRenderMode, "BarCode Render Mode" },
            { TPrimitiveAttribute.eAttr_BarCodeInverted, "BarCode Inverted" },
            { TPrimitiveAttribute.eAttr_BarCodeFontName, "BarCode Text Font Name" },
            { TPrimitiveAttribute.eAttr_BarCodeShowText, "BarCode Show Text" },
            { TPrimitiveAttribute.eAttr_Pad_JumperID, "Pad Jumper ID" },
            { TPrimitiveAttribute.eAttr_PadXOffset, "Pad X Offset" },
            { TPrimitiveAttribute.eAttr_PadYOffset, "Pad Y Offset" },
            { TPrimitiveAttribute.eAttr_ModelType, "Model Type" },
            { TPrimitiveAttribute.eAttr_ModelRotationX, "Model Rotation X" },
            { TPrimitiveAttribute.eAttr_ModelRotationY, "Model Rotation Y" },
            { TPrimitiveAttribute.eAttr_ModelRotationZ, "Model Rotation Z" },
            { TPrimitiveAttribute.eAttr_ModelZ, "Model Z" },
            { TPrimitiveAttribute.eAttr_StandoffHeight, "Model Standoff Height (Extruded)" },
            { TPrimitiveAttribute.eAttr_OverallHeight, "Model Overall Height (Extruded)" },
            { TPrimitiveAttribute.eAttr_ModelCylinderSphereRadius, "Model Radius (Cylinder/Sphere)" },
            { TPrimitiveAttribute.eAttr_ModelCylinderHeight, "Model Height (Cylinder)" },
            { TPrimitiveAttribute.eAttr_ModelChecksum, "Model Checksum" },
            { TPrimitiveAttribute.eAttr_Identifier, "Identifier" },
            { TPrimitiveAttribute.eAttr_IsModified, "IsModified" },
            { TPrimitiveAttribute.eAttr_MaxAmplitude, "Max Amplitude" },
            { TPrimitiveAttribute.eAttr_AmplitudeIncrement, "Amplitude Increment" },
            { TPrimitiveAttribute.eAttr_Gap, "Gap" },
            { TPrimitiveAttribute.eAttr_GapIncrement, "Gap Increment" },
            { TPrimitiveAttribute.eAttr_Style, "Style" },
            { TPrimitiveAttribute.eAttr_HideJumpers, "Hide Jumpers" },
            { TPrimitiveAttribute.eAttr_PadViaLibrary, "Library" },
            { TPrimitiveAttribute.eAttr_PadViaLibraryTemplate, "Library Template" },
            { TPrimitiveAttribute.eAttr_PadViaLinkedToTemplate, "Linked To Library" },
            { TPrimitiveAttribute.eAttr_Text, "Text" },
            { TPrimitiveAttribute.eAttr_InvertedBorderSpaceType, "Border Space Type" },
            { TPrimitiveAttribute.eAttr_IsWaived, "Is Waived" },
            { TPrimitiveAttribute.eAttr_WaiveAuthor, "Author Of Waive" },
            { TPrimitiveAttribute.eAttr_WaiveReason, "Reason To Waive" },
            { TPrimitiveAttribute.eAttr_PadViaCustomThermalProfile, "Custom Thermal Relief" },
            { TPrimitiveAttribute.eAttr_PropagationDelay, "Propagation Delay" },
            { TPrimitiveAttribute.eAttr_Area, "Area" },
            { TPrimitiveAttribute.eAttr_CornerMode, "Corner Mode" },
            { TPrimitiveAttribute.eAttr_ChamferFilletSize, "Chamfer/Fillet Size" },
            { TPrimitiveAttribute.eAttr_TrackWidth, "Track Width" },
            { TPrimitiveAttribute.eAttr_OptimalVoidRotation, "Optimal Void Rotation" }
        });
        /// <summary>
        /// Identifier-style names for the same primitive attributes as
        /// cPrimitiveAttributeStrings_Explorer, written in the same order. Most names are the enum
        /// name without the "eAttr_" prefix, which keeps them distinct; for example,
        /// PolygonTrackWidth and TrackWidth. Three entries keep spaced text: "Positive Net",
        /// "Negative Net" and "Gather Control". A new attribute needs an entry in both tables to be
        /// labelled in both.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPrimitiveAttribute, string> cPrimitiveAttributeStrings_Filter = new ReadOnlyDictionary<TPrimitiveAttribute, string>(new Dictionary<TPrimitiveAttribute, string>
        {
            { TPrimitiveAttribute.eAttr_ObjectKind, "ObjectKind" },
            { TPrimitiveAttribute.eAttr_StringType, "StringType" },
            { TPrimitiveAttribute.eAttr_Layer, "Layer" },
            { TPrimitiveAttribute.eAttr_Restricted, "Restricted" },
            { TPrimitiveAttribute.eAttr_Net, "Net" },
            { TPrimitiveAttribute.eAttr_Component, "Component" },
            { TPrimitiveAttribute.eAttr_X1, "X1" },
            { TPrimitiveAttribute.eAttr_Y1, "Y1" },
            { TPrimitiveAttribute.eAttr_X2, "X2" },
            { TPrimitiveAttribute.eAttr_Y2, "Y2" },
            { TPrimitiveAttribute.eAttr_Width, "Width" },
            { TPrimitiveAttribute.eAttr_Height, "Height" },
            { TPrimitiveAttribute.eAttr_Keepout, "Keepout" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsVia, "KeepoutRestrictionsVia" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsTrack, "KeepoutRestrictionsTrack" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsCopper, "KeepoutRestrictionsCopper" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsSMDPad, "KeepoutRestrictionsSMDPad" },
            { TPrimitiveAttribute.eAttr_KeepoutRestrictionsTHPad, "KeepoutRestrictionsTHPad" },
            { TPrimitiveAttribute.eAttr_Locked, "Locked" },
            { TPrimitiveAttribute.eAttr_Color, "Color" },
            { TPrimitiveAttribute.eAttr_NetNodes, "NetNodes" },
            { TPrimitiveAttribute.eAttr_Hide, "Hide" },
            { TPrimitiveAttribute.eAttr_Name, "Name" },
            { TPrimitiveAttribute.eAttr_ShowName, "ShowName" },
            { TPrimitiveAttribute.eAttr_AutoAssignedName, "AutoAssignedName" },
            { TPrimitiveAttribute.eAttr_Comment, "Comment" },
            { TPrimitiveAttribute.eAttr_ShowComment, "ShowComment" },
            { TPrimitiveAttribute.eAttr_ComponentStringsLocked, "ComponentStringsLocked" },
            { TPrimitiveAttribute.eAttr_ComponentFlippedOnLayer, "ComponentFlippedOnLayer" },
            { TPrimitiveAttribute.eAttr_ComponentType, "ComponentType" },
            { TPrimitiveAttribute.eAttr_Footprint, "Footprint" },
            { TPrimitiveAttribute.eAttr_ChannelOffset, "ChannelOffset" },
            { TPrimitiveAttribute.eAttr_Rotation, "Rotation" },
            { TPrimitiveAttribute.eAttr_LockPrimitives, "LockPrimitives" },
            { TPrimitiveAttribute.eAttr_StringText, "StringText" },
            { TPrimitiveAttribute.eAttr_TextHeight, "TextHeight" },
            { TPrimitiveAttribute.eAttr_TextWidth, "TextWidth" },
            { TPrimitiveAttribute.eAttr_StrokeFont, "StrokeFont" },
            { TPrimitiveAttribute.eAttr_AutoPosition, "AutoPosition" },
            { TPrimitiveAttribute.eAttr_Mirror, "Mirror" },
            { TPrimitiveAttribute.eAttr_ViaDiameter, "ViaDiameter" },
            { TPrimitiveAttribute.eAttr_HoleDiameter, "HoleDiameter" },
            { TPrimitiveAttribute.eAttr_HolePositiveTolerance, "HolePositiveTolerance" },
            { TPrimitiveAttribute.eAttr_HoleNegativeTolerance, "HoleNegativeTolerance" },
            { TPrimitiveAttribute.eAttr_Pad_PinLength, "Pad_PinLength" },
            { TPrimitiveAttribute.eAttr_StartLayer, "StartLayer" },
            { TPrimitiveAttribute.eAttr_StopLayer, "StopLayer" },
            { TPrimitiveAttribute.eAttr_DrillPair, "DrillPair" },
            { TPrimitiveAttribute.eAttr_TestpointTop, "TestpointTop" },
            { TPrimitiveAttribute.eAttr_TestpointBottom, "TestpointBottom" },
            { TPrimitiveAttribute.eAttr_TestpointFabTop, "TestpointFabTop" },
            { TPrimitiveAttribute.eAttr_TestpointFabBottom, "TestpointFabBottom" },
            { TPrimitiveAttribute.eAttr_TestpointAssyTop, "TestpointAssyTop" },
            { TPrimitiveAttribute.eAttr_TestpointAssyBottom, "TestpointAssyBottom" },
            { TPrimitiveAttribute.eAttr_SolderMaskTentingTop, "SolderMaskTentingTop" },
            { TPrimitiveAttribute.eAttr_SolderMaskTentingBottom, "SolderMaskTentingBottom" },
            { TPrimitiveAttribute.eAttr_SolderMaskOverride, "SolderMaskOverride" },
            { TPrimitiveAttribute.eAttr_UseSeparateSolderMaskExpansion, "UseSeparateSolderMaskExpansion" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansion, "SolderMaskExpansion" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionTop, "SolderMaskExpansionTop" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionBottom, "SolderMaskExpansionBottom" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionMode, "SolderMaskExpansionMode" },
            { TPrimitiveAttribute.eAttr_SolderMaskExpansionFromHoleEdge, "SolderMaskExpansionFromHoleEdge" },
            { TPrimitiveAttribute.eAttr_PadElectricalType, "PadElectricalType" },
            { TPrimitiveAttribute.eAttr_PadIsPlated, "PadIsPlated" },
            { TPrimitiveAttribute.eAttr_PasteMaskOverride, "PasteMaskOverride" },
            { TPrimitiveAttribute.eAttr_PasteMaskExpansion, "PasteMaskExpansion" },
            { TPrimitiveAttribute.eAttr_PasteMaskExpansionMode, "PasteMaskExpansionMode" },
            { TPrimitiveAttribute.eAttr_ArcRadius, "ArcRadius" },
            { TPrimitiveAttribute.eAttr_ArcStartAngle, "ArcStartAngle" },
            { TPrimitiveAttribute.eAttr_ArcStopAngle, "ArcStopAngle" },
            { TPrimitiveAttribute.eAttr_CoordinateDimensionSize, "CoordinateDimensionSize" },
            { TPrimitiveAttribute.eAttr_CoordinateDimensionLineWidth, "CoordinateDimensionLineWidth" },
            { TPrimitiveAttribute.eAttr_CoordinateDimensionUnitStyle, "CoordinateDimensionUnitStyle" },
            { TPrimitiveAttribute.eAttr_PolygonPourOverSameNet, "PolygonPourOverSameNet" },
            { TPrimitiveAttribute.eAttr_PolygonRemoveDeadCopper, "PolygonRemoveDeadCopper" },
            { TPrimitiveAttribute.eAttr_PolygonGridSize, "PolygonGridSize" },
            { TPrimitiveAttribute.eAttr_PolygonTrackWidth, "PolygonTrackWidth" },
            { TPrimitiveAttribute.eAttr_PolygonHatchingStyle, "PolygonHatchingStyle" },
            { TPrimitiveAttribute.eAttr_PolygonSurroundPads, "PolygonSurroundPads" },
            { TPrimitiveAttribute.eAttr_PolygonMinimumPrimitiveSize, "PolygonMinimumPrimitiveSize" },
            { TPrimitiveAttribute.eAttr_PolygonRemoveIslandsByArea, "PolygonRemoveIslandsByArea" },
            { TPrimitiveAttribute.eAttr_PolygonIslandAreaThreshold, "PolygonIslandAreaThreshold" },
            { TPrimitiveAttribute.eAttr_PolygonRemoveNarrowNecks, "PolygonRemoveNarrowNecks" },
            { TPrimitiveAttribute.eAttr_PolygonNeckWidthThreshold, "PolygonNeckWidthThreshold" },
            { TPrimitiveAttribute.eAttr_PolygonArcApproximation, "PolygonArcApproximation" },
            { TPrimitiveAttribute.eAttr_RuleEnabled, "RuleEnabled" },
            { TPrimitiveAttribute.eAttr_RulePriority, "RulePriority" },
            { TPrimitiveAttribute.eAttr_RuleScope1, "RuleScope1" },
            { TPrimitiveAttribute.eAttr_RuleScope2, "RuleScope2" },
            { TPrimitiveAttribute.eAttr_RuleAttributes, "RuleAttributes" },
            { TPrimitiveAttribute.eAttr_RuleComment, "RuleComment" },
            { TPrimitiveAttribute.eAttr_RuleType, "RuleType" },
            { TPrimitiveAttribute.eAttr_ClassType, "ClassType" },
            { TPrimitiveAttribute.eAttr_ClassMembers, "ClassMembers" },
            { TPrimitiveAttribute.eAttr_RuleCategory, "RuleCategory" },
            { TPrimitiveAttribute.eAttr_ViolatingPrimitive1, "ViolatingPrimitive1" },
            { TPrimitiveAttribute.eAttr_ViolatingPrimitive2, "ViolatingPrimitive2" },
            { TPrimitiveAttribute.eAttr_ViolationDescription, "ViolationDescription" },
            { TPrimitiveAttribute.eAttr_FromToPad1, "FromToPad1" },
            { TPrimitiveAttribute.eAttr_FromToPad2, "FromToPad2" },
            { TPrimitiveAttribute.eAttr_PositiveNet, "Positive Net" },
            { TPrimitiveAttribute.eAttr_NegativeNet, "Negative Net" },
            { TPrimitiveAttribute.eAttr_GatherControl, "Gather Control" },
            { TPrimitiveAttribute.eAttr_PadStackSettings, "PadStackSettings" },
            { TPrimitiveAttribute.eAttr_DimensionTextFormat, "DimensionTextFormat" },
            { TPrimitiveAttribute.eAttr_DimensionTextUnit, "DimensionTextUnit" },
            { TPrimitiveAttribute.eAttr_DimensionTextPrecision, "DimensionTextPrecision" },
            { TPrimitiveAttribute.eAttr_DimensionTextPrefix, "DimensionTextPrefix" },
            { TPrimitiveAttribute.eAttr_DimensionTextSuffix, "DimensionTextSuffix" },
            { TPrimitiveAttribute.eAttr_DimensionTextLineWidth, "DimensionTextLineWidth" },
            { TPrimitiveAttribute.eAttr_DimensionTextHeight, "DimensionTextHeight" },
            { TPrimitiveAttribute.eAttr_DimensionTextGap, "DimensionTextGap" },
            { TPrimitiveAttribute.eAttr_DimensionTextFont, "DimensionTextFont" },
            { TPrimitiveAttribute.eAttr_DimensionTextPosition, "DimensionTextPosition" },
            { TPrimitiveAttribute.eAttr_DimensionArrowSize, "DimensionArrowSize" },
            { TPrimitiveAttribute.eAttr_DimensionArrowLineWidth, "DimensionArrowLineWidth" },
            { TPrimitiveAttribute.eAttr_DimensionArrowPosition, "DimensionArrowPosition" },
            { TPrimitiveAttribute.eAttr_DimensionArrowLength, "DimensionArrowLength" },
            { TPrimitiveAttribute.eAttr_DimensionArrowGap, "DimensionArrowGap" },
            { TPrimitiveAttribute.eAttr_LeaderDimensionDot, "LeaderDimensionDot" },
            { TPrimitiveAttribute.eAttr_LeaderDimensionDotSize, "LeaderDimensionDotSize" },
            { TPrimitiveAttribute.eAttr_DimensionExtensionOffset, "DimensionExtensionOffset" },
            { TPrimitiveAttribute.eAttr_DimensionExtensionLineWidth, "DimensionExtensionLineWidth" },
            { TPrimitiveAttribute.eAttr_DimensionExtensionPickGap, "DimensionExtensionPickGap" },
            { TPrimitiveAttribute.eAttr_LeaderDimensionShape, "LeaderDimensionShape" },
            { TPrimitiveAttribute.eAttr_RadialDimensionAngularStep, "RadialDimensionAngularStep" },
            { TPrimitiveAttribute.eAttr_PadStackMode, "PadStackMode" },
            { TPrimitiveAttribute.eAttr_PadShape_AllLayers, "PadShape_AllLayers" },
            { TPrimitiveAttribute.eAttr_PadXSize_AllLayers, "PadXSize_AllLayers" },
            { TPrimitiveAttribute.eAttr_PadYSize_AllLayers, "PadYSize_AllLayers" },
            { TPrimitiveAttribute.eAttr_PadShape_TopLayer, "PadShape_TopLayer" },
            { TPrimitiveAttribute.eAttr_PadXSize_TopLayer, "PadXSize_TopLayer" },
            { TPrimitiveAttribute.eAttr_PadYSize_TopLayer, "PadYSize_TopLayer" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer1, "PadShape_MidLayer1" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer1, "PadXSize_MidLayer1" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer1, "PadYSize_MidLayer1" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer2, "PadShape_MidLayer2" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer2, "PadXSize_MidLayer2" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer2, "PadYSize_MidLayer2" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer3, "PadShape_MidLayer3" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer3, "PadXSize_MidLayer3" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer3, "PadYSize_MidLayer3" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer4, "PadShape_MidLayer4" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer4, "PadXSize_MidLayer4" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer4, "PadYSize_MidLayer4" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer5, "PadShape_MidLayer5" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer5, "PadXSize_MidLayer5" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer5, "PadYSize_MidLayer5" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer6, "PadShape_MidLayer6" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer6, "PadXSize_MidLayer6" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer6, "PadYSize_MidLayer6" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer7, "PadShape_MidLayer7" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer7, "PadXSize_MidLayer7" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer7, "PadYSize_MidLayer7" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer8, "PadShape_MidLayer8" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer8, "PadXSize_MidLayer8" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer8, "PadYSize_MidLayer8" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer9, "PadShape_MidLayer9" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer9, "PadXSize_MidLayer9" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer9, "PadYSize_MidLayer9" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer10, "PadShape_MidLayer10" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer10, "PadXSize_MidLayer10" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer10, "PadYSize_MidLayer10" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer11, "PadShape_MidLayer11" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer11, "PadXSize_MidLayer11" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer11, "PadYSize_MidLayer11" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer12, "PadShape_MidLayer12" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer12, "PadXSize_MidLayer12" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer12, "PadYSize_MidLayer12" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer13, "PadShape_MidLayer13" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer13, "PadXSize_MidLayer13" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer13, "PadYSize_MidLayer13" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer14, "PadShape_MidLayer14" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer14, "PadXSize_MidLayer14" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer14, "PadYSize_MidLayer14" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer15, "PadShape_MidLayer15" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer15, "PadXSize_MidLayer15" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer15, "PadYSize_MidLayer15" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer16, "PadShape_MidLayer16" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer16, "PadXSize_MidLayer16" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer16, "PadYSize_MidLayer16" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer17, "PadShape_MidLayer17" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer17, "PadXSize_MidLayer17" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer17, "PadYSize_MidLayer17" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer18, "PadShape_MidLayer18" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer18, "PadXSize_MidLayer18" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer18, "PadYSize_MidLayer18" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer19, "PadShape_MidLayer19" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer19, "PadXSize_MidLayer19" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer19, "PadYSize_MidLayer19" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer20, "PadShape_MidLayer20" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer20, "PadXSize_MidLayer20" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer20, "PadYSize_MidLayer20" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer21, "PadShape_MidLayer21" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer21, "PadXSize_MidLayer21" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer21, "PadYSize_MidLayer21" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer22, "PadShape_MidLayer22" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer22, "PadXSize_MidLayer22" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer22, "PadYSize_MidLayer22" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer23, "PadShape_MidLayer23" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer23, "PadXSize_MidLayer23" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer23, "PadYSize_MidLayer23" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer24, "PadShape_MidLayer24" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer24, "PadXSize_MidLayer24" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer24, "PadYSize_MidLayer24" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer25, "PadShape_MidLayer25" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer25, "PadXSize_MidLayer25" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer25, "PadYSize_MidLayer25" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer26, "PadShape_MidLayer26" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer26, "PadXSize_MidLayer26" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer26, "PadYSize_MidLayer26" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer27, "PadShape_MidLayer27" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer27, "PadXSize_MidLayer27" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer27, "PadYSize_MidLayer27" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer28, "PadShape_MidLayer28" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer28, "PadXSize_MidLayer28" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer28, "PadYSize_MidLayer28" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer29, "PadShape_MidLayer29" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer29, "PadXSize_MidLayer29" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer29, "PadYSize_MidLayer29" },
            { TPrimitiveAttribute.eAttr_PadShape_MidLayer30, "PadShape_MidLayer30" },
            { TPrimitiveAttribute.eAttr_PadXSize_MidLayer30, "PadXSize_MidLayer30" },
            { TPrimitiveAttribute.eAttr_PadYSize_MidLayer30, "PadYSize_MidLayer30" },
            { TPrimitiveAttribute.eAttr_PadShape_BottomLayer, "PadShape_BottomLayer" },
            { TPrimitiveAttribute.eAttr_PadXSize_BottomLayer, "PadXSize_BottomLayer" },
            { TPrimitiveAttribute.eAttr_PadYSize_BottomLayer, "PadYSize_BottomLayer" },
            { TPrimitiveAttribute.eAttr_SwapPadID, "SwapPadID" },
            { TPrimitiveAttribute.eAttr_SwapPartID, "SwapPartID" },
            { TPrimitiveAttribute.eAttr_OwnerPartID, "OwnerPartID" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_RowCount, "EmbeddedBoard_RowCount" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_ColCount, "EmbeddedBoard_ColCount" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_RowSpacing, "EmbeddedBoard_RowSpacing" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_ColumnSpacing, "EmbeddedBoard_ColumnSpacing" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_OriginMode, "EmbeddedBoard_OriginMode" },
            { TPrimitiveAttribute.eAttr_EmbeddedBoard_DocumentName, "EmbeddedBoard_DocumentName" },
            { TPrimitiveAttribute.eAttr_IsCutoutRegion, "IsCutoutRegion" },
            { TPrimitiveAttribute.eAttr_CavityHeight, "CavityHeight" },
            { TPrimitiveAttribute.eAttr_BodyProjection, "BodyProjection" },
            { TPrimitiveAttribute.eAttr_UseTrueTypeFonts, "UseTrueTypeFonts" },
            { TPrimitiveAttribute.eAttr_FontName, "FontName" },
            { TPrimitiveAttribute.eAttr_IsBold, "IsBold" },
            { TPrimitiveAttribute.eAttr_IsItalic, "IsItalic" },
            { TPrimitiveAttribute.eAttr_RemoveLoops, "RemoveLoops" },
            { TPrimitiveAttribute.eAttr_IsTextInverted, "IsTextInverted" },
            { TPrimitiveAttribute.eAttr_InvertedTextBorder, "InvertedTextBorder" },
            { TPrimitiveAttribute.eAttr_EnablePinSwapping, "EnablePinSwapping" },
            { TPrimitiveAttribute.eAttr_EnablePartSwapping, "EnablePartSwapping" },
            { TPrimitiveAttribute.eAttr_DrillType, "DrillType" },
            { TPrimitiveAttribute.eAttr_HoleType, "HoleType" },
            { TPrimitiveAttribute.eAttr_SlotHoleLength, "SlotHoleLength" },
            { TPrimitiveAttribute.eAttr_HoleRotation, "HoleRotation" },
            { TPrimitiveAttribute.eAttr_InvertedRectangleWidth, "InvertedRectangleWidth" },
            { TPrimitiveAttribute.eAttr_InvertedRectangleHeight, "InvertedRectangleHeight" },
            { TPrimitiveAttribute.eAttr_UseInvertedRectangle, "UseInvertedRectangle" },
            { TPrimitiveAttribute.eAttr_InvertedTextJustification, "InvertedTextJustification" },
            { TPrimitiveAttribute.eAttr_TextOffsetFromInvertedRectangle, "TextOffsetFromInvertedRectangle" },
            { TPrimitiveAttribute.eAttr_PolygonIgnoreViolations, "PolygonIgnoreViolations" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_AllLayers, "Pad_CornerRadius_AllLayers" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_TopLayer, "Pad_CornerRadius_TopLayer" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer1, "Pad_CornerRadius_MidLayer1" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer2, "Pad_CornerRadius_MidLayer2" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer3, "Pad_CornerRadius_MidLayer3" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer4, "Pad_CornerRadius_MidLayer4" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer5, "Pad_CornerRadius_MidLayer5" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer6, "Pad_CornerRadius_MidLayer6" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer7, "Pad_CornerRadius_MidLayer7" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer8, "Pad_CornerRadius_MidLayer8" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer9, "Pad_CornerRadius_MidLayer9" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer10, "Pad_CornerRadius_MidLayer10" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer11, "Pad_CornerRadius_MidLayer11" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer12, "Pad_CornerRadius_MidLayer12" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer13, "Pad_CornerRadius_MidLayer13" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer14, "Pad_CornerRadius_MidLayer14" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer15, "Pad_CornerRadius_MidLayer15" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer16, "Pad_CornerRadius_MidLayer16" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer17, "Pad_CornerRadius_MidLayer17" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer18, "Pad_CornerRadius_MidLayer18" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer19, "Pad_CornerRadius_MidLayer19" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer20, "Pad_CornerRadius_MidLayer20" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer21, "Pad_CornerRadius_MidLayer21" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer22, "Pad_CornerRadius_MidLayer22" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer23, "Pad_CornerRadius_MidLayer23" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer24, "Pad_CornerRadius_MidLayer24" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer25, "Pad_CornerRadius_MidLayer25" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer26, "Pad_CornerRadius_MidLayer26" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer27, "Pad_CornerRadius_MidLayer27" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer28, "Pad_CornerRadius_MidLayer28" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer29, "Pad_CornerRadius_MidLayer29" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_MidLayer30, "Pad_CornerRadius_MidLayer30" },
            { TPrimitiveAttribute.eAttr_Pad_CornerRadius_BottomLayer, "Pad_CornerRadius_BottomLayer" },
            { TPrimitiveAttribute.eAttr_BodyColor3DOverride, "BodyColor3DOverride" },
            { TPrimitiveAttribute.eAttr_BodyColor3D, "BodyColor3D" },
            { TPrimitiveAttribute.eAttr_BodyColor3DOpacity, "BodyColor3DOpacity" },
            { TPrimitiveAttribute.eAttr_TextKind, "TextKind" },
            { TPrimitiveAttribute.eAttr_BarCodeFullWidth, "BarCodeFullWidth" },
            { TPrimitiveAttribute.eAttr_BarCodeFullHeight, "BarCodeFullHeight" },
            { TPrimitiveAttribute.eAttr_BarCodeXMargin, "BarCodeXMargin" },
            { TPrimitiveAttribute.eAttr_BarCodeYMargin, "BarCodeYMargin" },
            { TPrimitiveAttribute.eAttr_BarCodeMinWidth, "BarCodeMinWidth" },
            { TPrimitiveAttribute.eAttr_BarCodeType, "BarCodeType" },
            { TPrimitiveAttribute.eAttr_BarCodeRenderMode, "BarCodeRenderMode" },
            { TPrimitiveAttribute.eAttr_BarCodeInverted, "BarCodeInverted" },
            { TPrimitiveAttribute.eAttr_BarCodeFontName, "BarCodeFontName" },
            { TPrimitiveAttribute.eAttr_BarCodeShowText, "BarCodeShowText" },
            { TPrimitiveAttribute.eAttr_Pad_JumperID, "Pad_JumperID" },
            { TPrimitiveAttribute.eAttr_PadXOffset, "PadXOffset" },
            { TPrimitiveAttribute.eAttr_PadYOffset, "PadYOffset" },
            { TPrimitiveAttribute.eAttr_ModelType, "ModelType" },
            { TPrimitiveAttribute.eAttr_ModelRotationX, "ModelRotationX" },
            { TPrimitiveAttribute.eAttr_ModelRotationY, "ModelRotationY" },
            { TPrimitiveAttribute.eAttr_ModelRotationZ, "ModelRotationZ" },
            { TPrimitiveAttribute.eAttr_ModelZ, "ModelZ" },
            { TPrimitiveAttribute.eAttr_StandoffHeight, "StandoffHeight" },
            { TPrimitiveAttribute.eAttr_OverallHeight, "OverallHeight" },
            { TPrimitiveAttribute.eAttr_ModelCylinderSphereRadius, "ModelCylinderSphereRadius" },
            { TPrimitiveAttribute.eAttr_ModelCylinderHeight, "ModelCylinderHeight" },
            { TPrimitiveAttribute.eAttr_ModelChecksum, "ModelChecksum" },
            { TPrimitiveAttribute.eAttr_Identifier, "Identifier" },
            { TPrimitiveAttribute.eAttr_IsModified, "IsModified" },
            { TPrimitiveAttribute.eAttr_MaxAmplitude, "MaxAmplitude" },
            { TPrimitiveAttribute.eAttr_AmplitudeIncrement, "AmplitudeIncrement" },
            { TPrimitiveAttribute.eAttr_Gap, "Gap" },
            { TPrimitiveAttribute.eAttr_GapIncrement, "GapIncrement" },
            { TPrimitiveAttribute.eAttr_Style, "Style" },
            { TPrimitiveAttribute.eAttr_HideJumpers, "HideJumpers" },
            { TPrimitiveAttribute.eAttr_PadViaLibrary, "PadViaLibrary" },
            { TPrimitiveAttribute.eAttr_PadViaLibraryTemplate, "PadViaLibraryTemplate" },
            { TPrimitiveAttribute.eAttr_PadViaLinkedToTemplate, "PadViaLinkedToTemplate" },
            { TPrimitiveAttribute.eAttr_Text, "Text" },
            { TPrimitiveAttribute.eAttr_InvertedBorderSpaceType, "InvertedBorderSpaceType" },
            { TPrimitiveAttribute.eAttr_IsWaived, "IsWaived" },
            { TPrimitiveAttribute.eAttr_WaiveAuthor, "WaiveAuthor" },
            { TPrimitiveAttribute.eAttr_WaiveReason, "WaiveReason" },
            { TPrimitiveAttribute.eAttr_PadViaCustomThermalProfile, "PadViaCustomThermalProfile" },
            { TPrimitiveAttribute.eAttr_PropagationDelay, "PropagationDelay" },
            { TPrimitiveAttribute.eAttr_Area, "Area" },
            { TPrimitiveAttribute.eAttr_CornerMode, "CornerMode" },
            { TPrimitiveAttribute.eAttr_ChamferFilletSize, "ChamferFilletSize" },
            { TPrimitiveAttribute.eAttr_TrackWidth, "TrackWidth" },
            { TPrimitiveAttribute.eAttr_OptimalVoidRotation, "OptimalVoidRotation" }
        });

        /// <summary>
        /// Expression keyword for net membership; these keyword constants are joined with names or
        /// other terms to form query text, so each has to match the keyword spelling exactly.
        /// </summary>
        public const string cExpression_InNet = "InNet";
        /// <summary>
        /// Keyword for net class membership.
        /// </summary>
        public const string cExpression_InNetClass = "InNetClass";
        /// <summary>
        /// Keyword for a layer test.
        /// </summary>
        public const string cExpression_OnLayer = "OnLayer";
        /// <summary>
        /// Keyword for pad class membership.
        /// </summary>
        public const string cExpression_InPadClass = "InPadClass";
        /// <summary>
        /// Keyword for from-to class membership.
        /// </summary>
        public const string cExpression_InFromToClass = "InFromToClass";
        /// <summary>
        /// Keyword for component class membership.
        /// </summary>
        public const string cExpression_InComponentClass = "InComponentClass";
        /// <summary>
        /// Query expression for each component style, keyed like cComponentStyleStrings. Unknown
        /// maps to "All", which selects everything. Small tests pin count with a strict less-than,
        /// so a 4-pin part matches and a 5-pin part does not. SMT_Small joins two tests with And
        /// inside outer brackets, so the pair stays one unit when joined with other terms. The
        /// remaining styles map to single boolean keywords.
        /// </summary>
        public static readonly IReadOnlyDictionary<TComponentStyle, string> cExpression_ComponentStyle = new ReadOnlyDictionary<TComponentStyle, string>(new Dictionary<TComponentStyle, string>
        {
            { TComponentStyle.eComponentStyle_Unknown, "All"},
            { TComponentStyle.eComponentStyle_Small, "(CompPinCount < 5)"},
            { TComponentStyle.eComponentStyle_SMT_Small, "(IsSMTComponent And (CompPinCount < 5))"},
            { TComponentStyle.eComponentStyle_Edge, "IsEdgeConnector"},
            { TComponentStyle.eComponentStyle_DIP, "IsDIP"},
            { TComponentStyle.eComponentStyle_SIP, "IsSIP"},
            { TComponentStyle.eComponentStyle_SMT_SIP, "IsSMSIP"},
            { TComponentStyle.eComponentStyle_SOIC, "IsSOIC"},
            { TComponentStyle.eComponentStyle_LCC, "IsLCC"},
            { TComponentStyle.eComponentStyle_BGA, "IsBGA"},
            { TComponentStyle.eComponentStyle_PGA, "IsPGA" }
        });
        /// <summary>
        /// Keyword that tests for a pad.
        /// </summary>
        public const string cExpression_HasPad = "HasPad";
        /// <summary>
        /// Keyword that tests for a footprint.
        /// </summary>
        public const string cExpression_HasFootprint = "HasFootprint";
        /// <summary>
        /// Keyword for component membership.
        /// </summary>
        public const string cExpression_InComponent = "InComponent";
        /// <summary>
        /// Keyword for from-to membership.
        /// </summary>
        public const string cExpression_InFromTo = "InFromTo";
        /// <summary>
        /// The keyword text spells out "InDifferentialPair" in full while the constant's name is
        /// abbreviated, so a text search for the keyword finds "InDifferentialPair", not
        /// "InDiffPair".
        /// </summary>
        public const string cExpression_InDiffPair = "InDifferentialPair";
        /// <summary>
        /// Keyword for differential pair class membership, spelled out in full like the one above.
        /// </summary>
        public const string cExpression_InDiffPairClass = "InDifferentialPairClass";
        /// <summary>
        /// Keyword for signal class membership, with the same "x" prefix used by the signal-class
        /// scope labels.
        /// </summary>
        public const string cExpression_InxSignalClass = "InxSignalClass";
        /// <summary>
        /// Keyword that tests for a via.
        /// </summary>
        public const string cExpression_IsVia = "IsVia";
        /// <summary>
        /// Keyword that tests for a pad; it is also the first term inside
        /// cExpression_IsThruHolePad.
        /// </summary>
        public const string cExpression_IsPad = "IsPad";
        /// <summary>
        /// Keyword for polygon membership.
        /// </summary>
        public const string cExpression_InPolygon = "InPolygon";
        /// <summary>
        /// A composite expression rather than a single keyword: a pad that is also on the
        /// multi-layer. The outer brackets keep the And pair together when the expression is joined
        /// with Or or Not.
        /// </summary>
        public const string cExpression_IsThruHolePad = "(IsPad And OnMultiLayer)";
        /// <summary>
        /// Keyword for layer stack region membership.
        /// </summary>
        public const string cExpression_InLayerStackRegion = "InLayerStackRegion";
        /// <summary>
        /// Keyword for the test point pad/via type; its values are the labels in
        /// cTestPoint_PadViaType_Strings.
        /// </summary>
        public const string cExpression_InTestPoint_PadViaType = "InTestPoint_PadViaType";
        /// <summary>
        /// Keyword for drill layer pair membership.
        /// </summary>
        public const string cExpression_InDrillLayerPair = "InDrillLayerPair";
        /// <summary>
        /// Keyword for an object kind test.
        /// </summary>
        public const string cExpression_IsObjectKind = "IsObjectKind";
        /// <summary>
        /// Keyword for a room test.
        /// </summary>
        public const string cExpression_WithinRoom = "WithinRoom";
        /// <summary>
        /// Three test point kinds: through-hole, SMD and via. "Thru Hole" contains a space, so text
        /// that carries it has to keep the space.
        /// </summary>
        public static readonly IReadOnlyDictionary<TTestPoint_PadViaType, string> cTestPoint_PadViaType_Strings = new ReadOnlyDictionary<TTestPoint_PadViaType, string>(new Dictionary<TTestPoint_PadViaType, string>
        {
            { TTestPoint_PadViaType.eTestPoint_ThruHole, "Thru Hole" },
            { TTestPoint_PadViaType.eTestPoint_SMD, "SMD" },
            { TTestPoint_PadViaType.eTestPoint_Via, "Via" }
        });

        /// <summary>
        /// Full precision of 4 for mil values, one step above cDefaultPrecision_Mil.
        /// </summary>
        public const int cFullPrecision_Mil = 4;
        /// <summary>
        /// Default precision of 3 for mil values.
        /// </summary>
        public const int cDefaultPrecision_Mil = 3;
        /// <summary>
        /// Three highlight kinds: normal, mask and dim.
        /// </summary>
        public static readonly IReadOnlyDictionary<TNormalMaskDimKind, string> cMaskDimHighlightStrings = new ReadOnlyDictionary<TNormalMaskDimKind, string>(new Dictionary<TNormalMaskDimKind, string>
        {
            { TNormalMaskDimKind.eMaskHighlightKind_Normal, "Normal"},
            { TNormalMaskDimKind.eMaskHighlightKind_Mask, "Mask"},
            { TNormalMaskDimKind.eMaskHighlightKind_Dim, "Dim"}
        });
        /// <summary>
        /// Count of displayable objects, 12; an array sized with it has indices 0 through 11.
        /// </summary>
        public const int cNumDisplayableObjects = 12;
        /// <summary>
        /// The parameter-name constants from here on are keys for stored settings; each key string
        /// has to match exactly when it is read back, or the stored value is not found.
        /// </summary>
        public const string cViewPropertiesParamName = "ViewPropertiesFileName";
        /// <summary>
        /// Key for the positive solder mask setting.
        /// </summary>
        public const string cPositiveSolderMaskStatus = "PositiveSolderMaskStatus";
        /// <summary>
        /// Key for converting special strings.
        /// </summary>
        public const string cConvertSpecialStrings = "ConvertSpecialStrings";
        /// <summary>
        /// Key for showing test points.
        /// </summary>
        public const string cShowTestPoints = "ShowTestPoints";
        /// <summary>
        /// Key for showing the origin marker.
        /// </summary>
        public const string cShowOriginMarker = "ShowOriginMarker";
        /// <summary>
        /// Key for showing status information.
        /// </summary>
        public const string cShowStatusInfo = "ShowStatusInfo";
        /// <summary>
        /// Key for showing pad nets.
        /// </summary>
        public const string cShowPadNets = "ShowPadNets";
        /// <summary>
        /// Key for showing pad numbers.
        /// </summary>
        public const string cShowPadNumbers = "ShowPadNumbers";
        /// <summary>
        /// Key for showing via nets.
        /// </summary>
        public const string cShowViaNets = "ShowViaNets";
        /// <summary>
        /// Key for the plane drawing mode; its values are described by cPlaneDrawModeIds.
        /// </summary>
        public const string cPlaneDrawingMode = "PlaneDrawingMode";
        /// <summary>
        /// Key for showing net names on tracks; its values are described by
        /// cDisplayNetNamesOnTracksIds.
        /// </summary>
        public const string cDisplayNetNamesOnTracks = "DisplayNetNamesOnTracks";
        /// <summary>
        /// Title text for the violation markers layer, with a space between the words.
        /// </summary>
        public const string cLayerTitle_ViolationMarkers = "Violation Markers";

        /// <summary>
        /// Thirty-six rule kinds in the online set. Creepage is here but not in
        /// cDefaultBatchRuleSet, while BackDrilling and BrokenNets are in the batch set but not
        /// here. The two lists are kept separately, so adding a rule kind means deciding membership
        /// in each.
        /// </summary>
        public static readonly TRuleKind[] OnLineRuleSet = new TRuleKind[]
        {
             TRuleKind.eRule_Clearance,
             TRuleKind.eRule_MaxMinWidth,
             TRuleKind.eRule_RoutingViaStyle,
             TRuleKind.eRule_ShortCircuit,
             TRuleKind.eRule_SMDToCorner,
             TRuleKind.eRule_SMDNeckDown,
             TRuleKind.eRule_SMDToPlane,
             TRuleKind.eRule_MinimumAnnularRing,
             TRuleKind.eRule_AcuteAngle,
             TRuleKind.eRule_MaxMinHoleSize,
             TRuleKind.eRule_UnconnectedPin,
             TRuleKind.eRule_LayerPair,
             TRuleKind.eRule_TestPointUsage,
             TRuleKind.eRule_TestPointStyle,
             TRuleKind.eRule_AssyTestPointUsage,
             TRuleKind.eRule_AssyTestPointStyle,
             TRuleKind.eRule_MaxMinHeight,
             TRuleKind.eRule_ParallelSegment,
             TRuleKind.eRule_MaxMinLength,
             TRuleKind.eRule_MatchedLengths,
             TRuleKind.eRule_DaisyChainStubLength,
             TRuleKind.eRule_MaximumViaCount,
             TRuleKind.eRule_ViasUnderSMD,
             TRuleKind.eRule_ConfinementConstraint,
             TRuleKind.eRule_ComponentClearance,
             TRuleKind.eRule_DifferentialPairsRouting,
             TRuleKind.eRule_HoleToHoleClearance,
             TRuleKind.eRule_MinimumSolderMaskSliver,
             TRuleKind.eRule_SilkToSolderMaskClearance,
             TRuleKind.eRule_SilkToSilkClearance,
             TRuleKind.eRule_NetAntennae,
             TRuleKind.eRule_RoutingLayers,
             TRuleKind.eRule_SMDPADEntry,
             TRuleKind.eRule_ModifiedPolygon,
             TRuleKind.eRule_BoardOutlineClearance,
             TRuleKind.eRule_Creepage
        };
        /// <summary>
        /// Two rule kinds for interactive use, Clearance and BoardOutlineClearance, both also in
        /// OnLineRuleSet. Clearance is in BinaryRuleSet and BoardOutlineClearance in UnaryRuleSet.
        /// </summary>
        public static readonly TRuleKind[] InteractiveRuleSet = new TRuleKind[]
        {
             TRuleKind.eRule_Clearance,
             TRuleKind.eRule_BoardOutlineClearance
        };
        /// <summary>
        /// Fifty-four rule kinds that apply to one object at a time. None of them appears in
        /// BinaryRuleSet, so for every kind listed in both arrays' scope a membership test sorts a
        /// rule into exactly one arity. The list includes signal-integrity kinds, such as the
        /// overshoot, undershoot, flight time and slope edges, that no category array earlier in
        /// the class contains.
        /// </summary>
        public static readonly TRuleKind[] UnaryRuleSet = new TRuleKind[]
        {
             TRuleKind.eRule_MaxMinWidth,
             TRuleKind.eRule_MatchedLengths,
             TRuleKind.eRule_MaxMinLength,
             TRuleKind.eRule_DaisyChainStubLength,
             TRuleKind.eRule_PowerPlaneConnectStyle,
             TRuleKind.eRule_RoutingTopology,
             TRuleKind.eRule_RoutingPriority,
             TRuleKind.eRule_RoutingLayers,
             TRuleKind.eRule_RoutingCornerStyle,
             TRuleKind.eRule_RoutingViaStyle,
             TRuleKind.eRule_PowerPlaneClearance,
             TRuleKind.eRule_SolderMaskExpansion,
             TRuleKind.eRule_PasteMaskExpansion,
             TRuleKind.eRule_BrokenNets,
             TRuleKind.eRule_ViasUnderSMD,
             TRuleKind.eRule_MaximumViaCount,
             TRuleKind.eRule_MinimumAnnularRing,
             TRuleKind.eRule_ConfinementConstraint,
             TRuleKind.eRule_SMDToCorner,
             TRuleKind.eRule_AcuteAngle,
             TRuleKind.eRule_ComponentRotations,
             TRuleKind.eRule_PermittedLayers,
             TRuleKind.eRule_NetsToIgnore,
             TRuleKind.eRule_Overshoot_FallingEdge,
             TRuleKind.eRule_Overshoot_RisingEdge,
             TRuleKind.eRule_Undershoot_FallingEdge,
             TRuleKind.eRule_Undershoot_RisingEdge,
             TRuleKind.eRule_MaxMinImpedance,
             TRuleKind.eRule_SignalTopValue,
             TRuleKind.eRule_SignalBaseValue,
             TRuleKind.eRule_FlightTime_RisingEdge,
             TRuleKind.eRule_FlightTime_FallingEdge,
             TRuleKind.eRule_MaxSlope_RisingEdge,
             TRuleKind.eRule_MaxSlope_FallingEdge,
             TRuleKind.eRule_TestPointStyle,
             TRuleKind.eRule_TestPointUsage,
             TRuleKind.eRule_AssyTestPointStyle,
             TRuleKind.eRule_AssyTestPointUsage,
             TRuleKind.eRule_UnconnectedPin,
             TRuleKind.eRule_SMDNeckDown,
             TRuleKind.eRule_SMDToPlane,
             TRuleKind.eRule_MaxMinHoleSize,
             TRuleKind.eRule_LayerStack,
             TRuleKind.eRule_SignalStimulus,
             TRuleKind.eRule_SupplyNets,
             TRuleKind.eRule_LayerPair,
             TRuleKind.eRule_MaxMinHeight,
             TRuleKind.eRule_DifferentialPairsRouting,
             TRuleKind.eRule_NetAntennae,
             TRuleKind.eRule_SMDPADEntry,
             TRuleKind.eRule_ModifiedPolygon,
             TRuleKind.eRule_BoardOutlineClearance,
             TRuleKind.eRule_BackDrilling,
             TRuleKind.eRule_ReturnPath
        };
        /// <summary>
        /// Ten rule kinds that relate two objects. None of them appears in UnaryRuleSet.
        /// </summary>
        public static readonly TRuleKind[] BinaryRuleSet = new TRuleKind[]
        {
             TRuleKind.eRule_Clearance,
             TRuleKind.eRule_ParallelSegment,
             TRuleKind.eRule_ShortCircuit,
             TRuleKind.eRule_ComponentClearance,
             TRuleKind.eRule_PolygonConnectStyle,
             TRuleKind.eRule_HoleToHoleClearance,
             TRuleKind.eRule_MinimumSolderMaskSliver,
             TRuleKind.eRule_SilkToSolderMaskClearance,
             TRuleKind.eRule_SilkToSilkClearance,
             TRuleKind.eRule_Creepage
        };
        /// <summary>
        /// Five rule kinds that apply to groups. ComponentClearance is also binary, and the other
        /// four are also unary, so group membership is tested separately from arity.
        /// </summary>
        public static readonly TRuleKind[] GroupRuleSet = new TRuleKind[]
        {
             TRuleKind.eRule_ComponentClearance,
             TRuleKind.eRule_PermittedLayers,
             TRuleKind.eRule_ConfinementConstraint,
             TRuleKind.eRule_MaxMinHeight,
             TRuleKind.eRule_ModifiedPolygon
        };

        /// <summary>
        /// Twenty-eight rule kinds in the default batch set. PermittedLayers appears here but not
        /// in OnLineRuleSet; Creepage appears in OnLineRuleSet but not here.
        /// </summary>
        public static readonly TRuleKind[] cDefaultBatchRuleSet = new TRuleKind[]
        {
             TRuleKind.eRule_Clearance,
             TRuleKind.eRule_ParallelSegment,
             TRuleKind.eRule_MaxMinWidth,
             TRuleKind.eRule_MaxMinLength,
             TRuleKind.eRule_MatchedLengths,
             TRuleKind.eRule_DaisyChainStubLength,
             TRuleKind.eRule_ShortCircuit,
             TRuleKind.eRule_BrokenNets,
             TRuleKind.eRule_MaximumViaCount,
             TRuleKind.eRule_UnconnectedPin,
             TRuleKind.eRule_SMDToPlane,
             TRuleKind.eRule_SMDNeckDown,
             TRuleKind.eRule_MaxMinHoleSize,
             TRuleKind.eRule_MinimumAnnularRing,
             TRuleKind.eRule_AcuteAngle,
             TRuleKind.eRule_ConfinementConstraint,
             TRuleKind.eRule_SMDToCorner,
             TRuleKind.eRule_MaxMinHeight,
             TRuleKind.eRule_HoleToHoleClearance,
             TRuleKind.eRule_MinimumSolderMaskSliver,
             TRuleKind.eRule_SilkToSolderMaskClearance,
             TRuleKind.eRule_SilkToSilkClearance,
             TRuleKind.eRule_NetAntennae,
             TRuleKind.eRule_SMDPADEntry,
             TRuleKind.eRule_ModifiedPolygon,
             TRuleKind.eRule_BoardOutlineClearance,
             TRuleKind.eRule_BackDrilling,
             TRuleKind.eRule_PermittedLayers
        };

        /// <summary>
        /// Six object kinds whose net can be assigned dynamically. All six are also in
        /// PrimitiveObjects.
        /// </summary>
        public static readonly TObjectId[] ObjectsDynamicallyAssignableByNet = new TObjectId[]
        {
            TObjectId.eArcObject,
            TObjectId.ePadObject,
            TObjectId.eViaObject,
            TObjectId.eTrackObject,
            TObjectId.eFillObject,
            TObjectId.eRegionObject
        };
        /// <summary>
        /// Display names for viewable object kinds, covering drawn objects, dimension types and
        /// rule kinds. Most keys use the "eViewableObject_" prefix, but many later ones are bare
        /// "e..." members of the same enum, so a search by key prefix alone does not find them all.
        /// Most rule entries end in " Rule".
        /// </summary>
        public static readonly IReadOnlyDictionary<TViewableObjectID, string> cViewableObjectIDStrings = new ReadOnlyDictionary<TViewableObjectID, string>(new Dictionary<TViewableObjectID, string>
        {
            { TViewableObjectID.eViewableObject_None, "None" },
            { TViewableObjectID.eViewableObject_Arc, "Arc" },
            { TViewableObjectID.eViewableObject_Pad, "Pad" },
            { TViewableObjectID.eViewableObject_Via, "Via" },
            { TViewableObjectID.eViewableObject_Track, "Track" },
            { TViewableObjectID.eViewableObject_Text, "Text" },
            { TViewableObjectID.eViewableObject_Fill, "Fill" },
            { TViewableObjectID.eViewableObject_Connection, "Connection" },
            { TViewableObjectID.eViewableObject_Net, "Net" },
            { TViewableObjectID.eViewableObject_Component, "Component" },
            { TViewableObjectID.eViewableObject_Poly, "Poly" },
            { TViewableObjectID.eViewableObject_LinearDimension, "Linear Dimension" },
            { TViewableObjectID.eViewableObject_AngularDimension, "Angular Dimension" },
            { TViewableObjectID.eViewableObject_RadialDimension, "Radial Dimension" },
            { TViewableObjectID.eViewableObject_LeaderDimension, "Leader Dimension" },
            { TViewableObjectID.eViewableObject_DatumDimension, "Datum Dimension" },
            { TViewableObjectID.eViewableObject_BaselineDimension, "Baseline Dimension" },
            { TViewableObjectID.eViewableObject_CenterDimension, "Center Dimension" },
            { TViewableObjectID.eViewableObject_OriginalDimension, "Original Dimension" },
            { TViewableObjectID.eViewableObject_LinearDiameterDimension, "Linear Diameter Dimension" },
            { TViewableObjectID.eViewableObject_RadialDiameterDimension, "Radial Diameter Dimension" },
            { TViewableObjectID.eViewableObject_Coordinate, "Coordinate" },
            { TViewableObjectID.eViewableObject_Class, "Class" },
            { TViewableObjectID.eViewableObject_Clearance_Rule, "Clearance Rule" },
            { TViewableObjectID.eViewableObject_ParallelSegment_Rule, "Parallel Segment Rule" },
            { TViewableObjectID.eViewableObject_MaxMinWidth_Rule, "Max Min Width Rule" },
            { TViewableObjectID.eViewableObject_MaxMinLength_Rule, "Max Min Length Rule" },
            { TViewableObjectID.eViewableObject_MatchedLengths_Rule, "Matched Lengths Rule" },
            { TViewableObjectID.eViewableObject_DaisyChainStubLength_Rule, "Daisy Chain Stub Length Rule" },
            { TViewableObjectID.eViewableObject_PowerPlaneConnectStyle_Rule, "Power Plane Connect Style Rule" },
            { TViewableObjectID.eViewableObject_RoutingTopology_Rule, "Routing Topology Rule" },
            { TViewableObjectID.eViewableObject_RoutingPriority_Rule, "Routing Priority Rule" },
            { TViewableObjectID.eViewableObject_RoutingLayers_Rule, "Routing Layers Rule" },
            { TViewableObjectID.eViewableObject_RoutingCornerStyle_Rule, "Routing Corner Style Rule" },
            { TViewableObjectID.eViewableObject_RoutingViaStyle_Rule, "Routing Via Style Rule" },
            { TViewableObjectID.eViewableObject_PowerPlaneClearance_Rule, "Power Plane Clearance Rule" },
            { TViewableObjectID.eViewableObject_SolderMaskExpansion_Rule, "Solder Mask Expansion Rule" },
            { TViewableObjectID.eViewableObject_PasteMaskExpansion_Rule, "Paste Mask Expansion Rule" },
            { TViewableObjectID.eViewableObject_ShortCircuit_Rule, "Short Circuit Rule" },
            { TViewableObjectID.eViewableObject_BrokenNets_Rule, "Broken Nets Rule" },
            { TViewableObjectID.eViewableObject_ViasUnderSMD_Rule, "Vias Under SMD Rule" },
            { TViewableObjectID.eViewableObject_MaximumViaCount_Rule, "Maximum Via Count Rule" },
            { TViewableObjectID.eViewableObject_MinimumAnnularRing_Rule, "Minimum Annular Ring Rule" },
            { TViewableObjectID.eViewableObject_PolyConnect_Rule, "Polygon Connect Style Rule" },
            { TViewableObjectID.eViewableObject_AcuteAngle_Rule, "Acute Angle Rule" },
            { TViewableObjectID.eViewableObject_ConfinementConstraint_Rule, "Confinement Constraint Rule" },
            { TViewableObjectID.eViewableObject_SMDToCorner_Rule, "SMD To Corner Rule" },
            { TViewableObjectID.eViewableObject_CompClearance_Rule, "Component Clearance Rule" },
            { TViewableObjectID.eViewableObject_CompRotations_Rule, "Component Rotations Rule" },
            { TViewableObjectID.eViewableObject_PermittedLayers_Rule, "Permitted Layers Rule" },
            { TViewableObjectID.eViewableObject_NetsToIgnore_Rule, "Nets To Ignore Rule" },
            { TViewableObjectID.eViewableObject_SignalStimuli_Rule, "Signal Stimulus Rule" },
            { TViewableObjectID.eViewableObject_Overshoot_FallingEdge_Rule, "Overshoot Falling Edge Rule" },
            { TViewableObjectID.eViewableObject_Overshoot_RisingEdge_Rule, "Overshoot Rising Edge Rule" },
            { TViewableObjectID.eViewableObject_Undershoot_FallingEdge_Rule, "Undershoot Falling Edge Rule" },
            { TViewableObjectID.eViewableObject_Undershoot_RisingEdge_Rule, "Undershoot Rising Edge Rule" },
            { TViewableObjectID.eViewableObject_MaxMinImpedance_Rule, "Max Min Impedance Rule" },
            { TViewableObjectID.eViewableObject_SignalTopValue_Rule, "Signal Top Value Rule" },
            { TViewableObjectID.eViewableObject_SignalBaseValue_Rule, "Signal Base Value Rule" },
            { TViewableObjectID.eViewableObject_FlightTime_RisingEdge_Rule, "Flight Time Rising Edge Rule" },
            { TViewableObjectID.eViewableObject_FlightTime_FallingEdge_Rule, "Flight Time Falling Edge Rule" },
            { TViewableObjectID.eViewableObject_LayerStack_Rule, "Layer Stack Rule" },
            { TViewableObjectID.eViewableObject_MaxSlope_RisingEdge_Rule, "Max Slope Rising Edge Rule" },
            { TViewableObjectID.eViewableObject_MaxSlope_FallingEdge_Rule, "Max Slope Falling Edge Rule" },
            { TViewableObjectID.eSupplyNets, "Supply Nets Rule" },
            { TViewableObjectID.eMaxMinHoleSize, "Max Min Hole Size Rule" },
            { TViewableObjectID.eBareBoardTestPointStyle, "Bare-board Fabrication Test Point Style Rule" },
            { TViewableObjectID.eBareBoardTestPointUsage, "Bare-board Fabrication Test Point Usage Rule" },
            { TViewableObjectID.eUnconnectedPin_Rule, "Unconnected Pin Rule" },
            { TViewableObjectID.eSMDToPlane_Rule, "SMD To Plane Rule" },
            { TViewableObjectID.eSMDNeckDown_Rule, "SMD Neck Down Rule" },
            { TViewableObjectID.eLayerPair_Rule, "Layer Pair Rule" },
            { TViewableObjectID.eFanoutControl_Rule, "Fanout Control Rule" },
            { TViewableObjectID.eMaxMinHeight_Rule, "Max Min Height Rule" },
            { TViewableObjectID.eDifferentialPairs_Rule, "Differential Pairs Rule" },
            { TViewableObjectID.eHoleToHoleClearance_Rule, "Hole To Hole Clearance Rule" },
            { TViewableObjectID.eMinimumSolderMaskSliver_Rule, "Minimum Solder Mask Sliver Rule" },
            { TViewableObjectID.eSilkToSolderMaskClearance_Rule, "Silk To Solder Mask Clearance Rule" },
            { TViewableObjectID.eSilkToSilkClearance_Rule, "Silk To Silk Clearance Rule" },
            { TViewableObjectID.eNetAntennae_Rule, "Net Antennae Rule" },
            { TViewableObjectID.eFromTo, "From To" },
            { TViewableObjectID.eDifferentialPair, "Differential Pair" },
            { TViewableObjectID.eViolationObject, "Violation" },
            { TViewableObjectID.eBoard, "Board" },
            { TViewableObjectID.eBoardOutline, "Board Outline" },
            { TViewableObjectID.eGroup, "Group" },
            { TViewableObjectID.eClipboard, "Clipboard" },
            { TViewableObjectID.eSplitPlaneObject, "Split Plane" },
            { TViewableObjectID.eEmbeddedBoardObject, "Embedded Board" },
            { TViewableObjectID.eRegionObject, "Region" },
            { TViewableObjectID.e3DBody, "3D Body" },
            { TViewableObjectID.eInCircuitAssyTestPointStyle_Rule, "In-circuit Assembly Test Point Style Rule" },
            { TViewableObjectID.eInCircuitAssyTestPointUsage_Rule, "In-circuit Assembly Test Point Usage Rule" },
            { TViewableObjectID.eOwnerDrawComponent, "Owner draw component" },
            { TViewableObjectID.eDrillTableObject, "Drill Table" },
            { TViewableObjectID.eViaStitchingObject, "Via Stitching" },
            { TViewableObjectID.eLayerStackTable, "Layer Stack Table" },
            { TViewableObjectID.eDesignView, "Design View" },
            { TViewableObjectID.eBoardRegion, "Board Region" },
            { TViewableObjectID.eSilkToBoardRegion_Rule, "Silk To Board Region Clearance Rule            " },
            { TViewableObjectID.eAccordionObject, "Accordion Object" },
            { TViewableObjectID.eOLEObject, "OLE Object" },
            { TViewableObjectID.eSMDPadEntryObject, "SMD Entry" },
            { TViewableObjectID.eViaShieldingObject, "Via Shielding" },
            { TViewableObjectID.eModifiedPolygon, "Modified Polygon" },
            { TViewableObjectID.eMultiLineTextObject, "Multiline Text" },
            { TViewableObjectID.eBoardOutlineClearance_Rule, "Board Outline Clearance" },
            { TViewableObjectID.eCoverlayPOLY, "Coverlay Poly" },
            { TViewableObjectID.ePINPAIR, "Pin Pair" },
            { TViewableObjectID.eViaStubLengthBackDrilling, "Max Via Stub Length (BackDrilling rule)" },
            { TViewableObjectID.eStackedViaObject, "Stacked Via" },
            { TViewableObjectID.eStaggeredViaObject, "Staggered Via" },
            { TViewableObjectID.eCreepageRule, "Creepage Rule" },
            { TViewableObjectID.eReturnPath_Rule, "Return Path" },
            { TViewableObjectID.eRectangleObject, "Rectangle" }
        });
        /// <summary>
        /// Short object names for the eight TScopeObjectId values, such as "Wire", "Pin" and "Smd".
        /// </summary>
        public static readonly IReadOnlyDictionary<TScopeObjectId, string> cRuleObjectStrings = new ReadOnlyDictionary<TScopeObjectId, string>(new Dictionary<TScopeObjectId, string>
        {
            { TScopeObjectId.eScopeObjectNone, "NoObject" },
            { TScopeObjectId.eScopeObjectWire, "Wire" },
            { TScopeObjectId.eScopeObjectPin, "Pin" },
            { TScopeObjectId.eScopeObjectSmd, "Smd" },
            { TScopeObjectId.eScopeObjectVia, "Via" },
            { TScopeObjectId.eScopeObjectFill, "Fill" },
            { TScopeObjectId.eScopeObjectPolygon, "Polygon" },
            { TScopeObjectId.eScopeObjectKeepOut, "Keep-Out" }
        });
        /// <summary>
        /// Longer display labels for the same eight keys as cRuleObjectStrings: "Wire" becomes
        /// "Track/Arc", "Pin" becomes "Thru-Hole Pad" and "NoObject" becomes "None". A key has to
        /// be added to both tables to get both forms.
        /// </summary>
        public static readonly IReadOnlyDictionary<TScopeObjectId, string> cScopeObjectIdStrings = new ReadOnlyDictionary<TScopeObjectId, string>(new Dictionary<TScopeObjectId, string>
        {
            { TScopeObjectId.eScopeObjectNone, "None" },
            { TScopeObjectId.eScopeObjectWire, "Track/Arc" },
            { TScopeObjectId.eScopeObjectPin, "Thru-Hole Pad" },
            { TScopeObjectId.eScopeObjectSmd, "Smd Pad" },
            { TScopeObjectId.eScopeObjectVia, "Via" },
            { TScopeObjectId.eScopeObjectFill, "Fill" },
            { TScopeObjectId.eScopeObjectPolygon, "Polygon" },
            { TScopeObjectId.eScopeObjectKeepOut, "Keep-Out" }
        });
        /// <summary>
        /// Three unit display choices: imperial, metric or both.
        /// </summary>
        public static readonly IReadOnlyDictionary<TViewDisplayUnitsType, string> cUnitsDisplayNames = new ReadOnlyDictionary<TViewDisplayUnitsType, string>(new Dictionary<TViewDisplayUnitsType, string>
        {
            { TViewDisplayUnitsType.eImperial, "Imperial" },
            { TViewDisplayUnitsType.eMetric, "Metric" },
            { TViewDisplayUnitsType.eBoth, "Both" }
        });
        /// <summary>
        /// Four draw modes: final, draft, hidden and multiple.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDrawModeEx, string> cDrawModesDisplay = new ReadOnlyDictionary<TDrawModeEx, string>(new Dictionary<TDrawModeEx, string>
        {
            { TDrawModeEx.eDrawMode_Final, "Final" },
            { TDrawModeEx.eDrawMode_Draft, "Draft" },
            { TDrawModeEx.eDrawMode_Hidden, "Hidden" },
            { TDrawModeEx.eDrawMode_Multiple, "Multiple" }
        });
        /// <summary>
        /// Maps each single-layer mode to one of the const texts declared earlier. Because those
        /// are compile-time constants, their position in the source does not matter to this
        /// initializer. The value strings are the same instances the texts refer to, so either can
        /// be compared against the other.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSingleLayerMode, string> cSingleLayerModeIDs = new ReadOnlyDictionary<TSingleLayerMode, string>(new Dictionary<TSingleLayerMode, string>
        {
            { TSingleLayerMode.eSingleLayerMode_GrayScale, cSingleLayer_GrayScale },
            { TSingleLayerMode.eSingleLayerMode_Monochrome, cSingleLayer_Monochrome },
            { TSingleLayerMode.eSingleLayerMode_Hide, cSingleLayer_Hide },
            { TSingleLayerMode.eSingleLayerMode_ShowAll, cSingleLayer_ShowAll}
        });

        /// <summary>
        /// Scroll step of 80.
        /// </summary>
        public const int cScrollStepDelta = 80;
        // The minimum and maximum values of the zoom level and the small steps used to change them.
        public const double kMinZoom = 1.3E-6;
        /// <summary>
        /// The upper zoom limit, 0.1024, is about 78769 times the lower limit of 1.3E-6. Any zoom
        /// clamped between the two stays inside that ratio.
        /// </summary>
        public const double kMaxZoom = 0.1024;
        /// <summary>
        /// 32000 is 767 below MaxSmallInt, so a scroll position within this range fits in a signed
        /// 16-bit value.
        /// </summary>
        public const int cMaxScrollBarRange = 32000;

        // These resolutions have been selected so that for a 1920x1200 screen two arc tracks occupy more that 20 pixels
        public const int cArcTrackFullSelectionDrawThreshold = 10;
        /// <summary>
        /// The threshold for other primitives is 20, twice the threshold of 10 for arc tracks just
        /// above.
        /// </summary>
        public const int cPrimitiveFullSelectionDrawThreshold = 20;
        /// <summary>
        /// A selection of 500 items counts as large.
        /// </summary>
        public const int cLargeSelectionThreshold = 500;
        /// <summary>
        /// Handle size of 8 pixels. If a handle is drawn centred on a point, it reaches 4 pixels on
        /// each side.
        /// </summary>
        public const int cSquareHandlePixelSize = 8;
        /// <summary>
        /// Window kind code 0 for a board window; plain ints like the unused-pad modes, so the
        /// compiler does not limit them to these two values.
        /// </summary>
        public const int cWindowKindPCB = 0;
        /// <summary>
        /// Window kind code 1 for a library window.
        /// </summary>
        public const int cWindowKindPCBLibrary = 1;

        /// <summary>
        /// Three accordion styles, two mitered variants and one rounded.
        /// </summary>
        public static readonly IReadOnlyDictionary<TAccordionStyle, string> cAccordionStyleStrings = new ReadOnlyDictionary<TAccordionStyle, string>(new Dictionary<TAccordionStyle, string>
        {
            { TAccordionStyle.eAccordionStyle_MiteredWithLines, "Mitered with Lines" },
            { TAccordionStyle.eAccordionStyle_MiteredWithArcs, "Mitered with Arcs" },
            { TAccordionStyle.eAccordionStyle_Rounded, "Rounded" }
        });
        /// <summary>
        /// Three plane draw modes: outlined by layer color, outlined by net color, or solid by net
        /// color.
        /// </summary>
        public static readonly IReadOnlyDictionary<TPlaneDrawMode, string> cPlaneDrawModeIds = new ReadOnlyDictionary<TPlaneDrawMode, string>(new Dictionary<TPlaneDrawMode, string>
        {
            { TPlaneDrawMode.ePlaneDrawMode_OutlinedLayerColored, "Outlined Layer Colored" },
            { TPlaneDrawMode.ePlaneDrawMode_OutlinedNetColored, "Outlined Net Colored" },
            { TPlaneDrawMode.ePlaneDrawMode_SolidNetColored, "Solid Net Colored" }
        });
        /// <summary>
        /// Three choices for showing net names on tracks: not at all, once and centred, or
        /// repeated.
        /// </summary>
        public static readonly IReadOnlyDictionary<TDisplayNetNamesOnTracksKind, string> cDisplayNetNamesOnTracksIds = new ReadOnlyDictionary<TDisplayNetNamesOnTracksKind, string>(new Dictionary<TDisplayNetNamesOnTracksKind, string>
        {
            { TDisplayNetNamesOnTracksKind.eDisplayNetNamesOnTracksKind_DoNotDisplay, "Do Not Display" },
            { TDisplayNetNamesOnTracksKind.eDisplayNetNamesOnTracksKind_SingleAndCentered, "Single and Centered" },
            { TDisplayNetNamesOnTracksKind.eDisplayNetNamesOnTracksKind_Repeated, "Repeated" }
        });

        /// <summary>
        /// Fourteen additional color types counted as valid. A membership test with Array.IndexOf
        /// or Contains rejects any TAdditionalColorType value not listed here.
        /// </summary>
        public static readonly TAdditionalColorType[] ValidAdditionalColorType = new TAdditionalColorType[] {TAdditionalColorType.eHighlightColor, TAdditionalColorType.eRouteGuideColor, TAdditionalColorType.eBoardLineColor,
            TAdditionalColorType.eBoardAreaColor,TAdditionalColorType.eSheetLineColor,TAdditionalColorType.eSheetAreaColor,TAdditionalColorType.eWorkspaceColor1,TAdditionalColorType.eWorkspaceColor2,
            TAdditionalColorType.eFirstDimensionLine,TAdditionalColorType.eSecondDimensionLine,TAdditionalColorType.eAreaRectangleSelection, TAdditionalColorType.eTouchRectangleSelection, 
            TAdditionalColorType.eWaivedDRCErrorMarkers, TAdditionalColorType.eWaivedViolationMarkers };
    }

}
