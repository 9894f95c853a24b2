/*
 * Declares the value types that a PCB design interface exchanges with its callers: byte-backed
 * enums for layers, layer kinds, objects, drawing and export modes, and fixed-layout structs for
 * coordinates, dimension references and thermal relief data. There are no methods and no shared
 * state, so nothing here depends on call order. Many enums give a second or third name to a value
 * that is already declared, while others add names that look similar but carry new numbers, so two
 * similar names can stand for different values. The structs use sequential layout with an explicit
 * packing so that their field order and offsets are fixed when they are marshalled. One StdCall
 * delegate type takes a library interface pointer and returns nothing.
 */
namespace RT_PCB {

/// <summary>
///  TBoard 3D Model Export ComponentSuffix
/// </summary>
public enum TBoard3DModelExportComponentSuffix : byte
{
    /// <summary>
    /// Every enum here uses a byte as its underlying type, and each one declares a member with
    /// value 0. A field of any of these types that is never assigned therefore reads as its zero
    /// member; for this enum that is eBoard3DModelExportComponentSuffix_None.
    /// </summary>
    eBoard3DModelExportComponentSuffix_None = 0,
    eBoard3DModelExportComponentSuffix_BoardName = 1,
    eBoard3DModelExportComponentSuffix_Custom = 2,
    eBoard3DModelExportComponentSuffix_UniqueID = 3
}


/// <summary>
///  TBoard 3D Model Export Copper Options
/// </summary>
public enum TBoard3DModelExportCopperOptions : byte
{
    /// <summary>
    /// The values run from 0 to 4 with no gaps. A byte cast to this type outside that range is
    /// still accepted by the cast itself, but Enum.IsDefined reports it as undeclared, and a switch
    /// over the five members sends it to the default branch.
    /// </summary>
    eBoard3DModelExportCopperOptions_CopperNone = 0,
    eBoard3DModelExportCopperOptions_CopperOnly = 1,
    eBoard3DModelExportCopperOptions_SelectedCoppers = 2,
    eBoard3DModelExportCopperOptions_CopperLayer = 3,
    eBoard3DModelExportCopperOptions_CopperAll = 4
}


/// <summary>
///  TBoard 3D Model Export Format
/// </summary>
public enum TBoard3DModelExportFormat : byte
{
    /// <summary>
    /// Only 0 and 1 are declared. For example, (TBoard3DModelExportFormat)2 compiles and runs, but
    /// it matches neither member, so code that picks a format by switching on this value must
    /// handle the default case.
    /// </summary>
    eBoard3DModelExportFormat_Step = 0,
    eBoard3DModelExportFormat_Parasolid = 1
}


/// <summary>
///  TBoard 3D Model Export HolesOptions
/// </summary>
public enum TBoard3DModelExportHolesOptions : byte
{
    /// <summary>
    /// These are two plain values, not flags. Zero, which is also the default, selects
    /// eBoard3DModelExportHolesOptions_AllHoles.
    /// </summary>
    eBoard3DModelExportHolesOptions_AllHoles = 0,
    eBoard3DModelExportHolesOptions_SelectedHoles = 1
}


/// <summary>
///  TBoard 3D Model Export Models Options
/// </summary>
public enum TBoard3DModelExportModelsOptions : byte
{
    /// <summary>
    /// eBoard3DModelExportModelsOptions_AsBoth is its own value, 2, and not a bit combination of
    /// the other two members. The enum has no Flags attribute, and AsStep | AsExtruded evaluates to
    /// 0 | 1 = 1, which is AsExtruded rather than AsBoth.
    /// </summary>
    eBoard3DModelExportModelsOptions_AsStep = 0,
    eBoard3DModelExportModelsOptions_AsExtruded = 1,
    eBoard3DModelExportModelsOptions_AsBoth = 2
}


/// <summary>
///  TBoard Side
/// </summary>
public enum TBoardSide : byte
{
    /// <summary>
    /// Because eBoardSide_Top is 0, a side that is never set reads as top. The two values can be
    /// flipped with (TBoardSide)(1 - (byte)side).
    /// </summary>
    eBoardSide_Top = 0,
    eBoardSide_Bottom = 1
}


/// <summary>
///  TCCT Cost
/// </summary>
public enum TCCTCost : byte
{
    /// <summary>
    /// The numeric order is not the listed order of cost once eDefaultCost is included. A range
    /// test such as cost &gt;= TCCTCost.eLow matches eLow (3), eFree (4) and also eDefaultCost (5),
    /// so code that compares costs by number has to treat eDefaultCost separately.
    /// </summary>
    eForbidden = 0,
    eHigh = 1,
    eMedium = 2,
    eLow = 3,
    eFree = 4,
    eDefaultCost = 5
}


/// <summary>
///  TCCT Sort
/// </summary>
public enum TCCTSort : byte
{
    /// <summary>
    /// The four sort kinds are plain values from 0 to 3. The direction to sort in is held
    /// separately in TCCTSortDir.
    /// </summary>
    eSmart = 0,
    eRandom = 1,
    eLength = 2,
    eArea = 3
}


/// <summary>
///  TCCT Sort Dir
/// </summary>
public enum TCCTSortDir : byte
{
    /// <summary>
    /// The zero member, eUp, is the default when no direction is set.
    /// </summary>
    eUp = 0,
    eDown = 1
}


/// <summary>
///  TCache State
/// </summary>
public enum TCacheState : byte
{
    /// <summary>
    /// eCacheInvalid is 0, so a cache state field that is never assigned starts out invalid.
    /// eCacheManual (2) is a separate third state, not a flag combined with eCacheValid.
    /// </summary>
    eCacheInvalid = 0,
    eCacheValid = 1,
    eCacheManual = 2
}


/// <summary>
///  TChange Scope
/// </summary>
public enum TChangeScope : byte
{
    /// <summary>
    /// The first member, eChangeNone (0), and the last, eChangeCancelled (7), sit at either end of
    /// the range. A range test such as value &gt;= eChangeThisItem therefore also takes in
    /// eChangeCancelled, so a test meant to select the change scopes has to exclude it explicitly.
    /// </summary>
    eChangeNone = 0,
    eChangeThisItem = 1,
    eChangeAllPrimitives = 2,
    eChangeAllFreePrimitives = 3,
    eChangeComponentDesignators = 4,
    eChangeComponentComments = 5,
    eChangeLibraryAllComponents = 6,
    eChangeCancelled = 7
}


/// <summary>
///  TClass Member Kind
/// </summary>
public enum TClassMemberKind : byte
{
    /// <summary>
    /// There are eleven member kinds, numbered 0 to 10 with no gaps. eClassMemberKind_Net is 0 and
    /// is the default.
    /// </summary>
    eClassMemberKind_Net = 0,
    eClassMemberKind_Component = 1,
    eClassMemberKind_FromTo = 2,
    eClassMemberKind_Pad = 3,
    eClassMemberKind_Layer = 4,
    eClassMemberKind_DesignChannel = 5,
    eClassMemberKind_DifferentialPair = 6,
    eClassMemberKind_Polygon = 7,
    eClassMemberKind_SplitPlane = 8,
    eClassMemberKind_ObjectClass = 9,
    eClassMemberKind_Signal = 10
}


/// <summary>
///  TClearance Constraint Mode
/// </summary>
public enum TClearanceConstraintMode : byte
{
    /// <summary>
    /// These are two exclusive modes; 0 selects eClearanceConstraintMode_SingleClearance.
    /// </summary>
    eClearanceConstraintMode_SingleClearance = 0,
    eClearanceConstraintMode_ObjectsClearance = 1
}


/// <summary>
///  TComponent Collision Check Mode
/// </summary>
public enum TComponentCollisionCheckMode : byte
{
    /// <summary>
    /// The four check modes are numbered 0 to 3 in the order listed. Any ordering implied by these
    /// numbers is not enforced anywhere in this code.
    /// </summary>
    eQuickCheck = 0,
    eMultiLayerCheck = 1,
    eFullCheck = 2,
    eComponentBodyCheck = 3
}


/// <summary>
///  TComponent Export Mode
/// </summary>
public enum TComponentExportMode : byte
{
    /// <summary>
    /// The em prefix appears only in this enum. emAssembly (0) is the default value.
    /// </summary>
    emAssembly = 0,
    emPart = 1
}


/// <summary>
///  TComponent Move Kind
/// </summary>
public enum TComponentMoveKind : byte
{
    /// <summary>
    /// eNoComponentMoveNoAction is 0, so a move kind that is never set selects it.
    /// </summary>
    eNoComponentMoveNoAction = 0,
    eJumpToComponent = 1,
    eMoveComponentToCursor = 2
}


/// <summary>
///  TComponent Placement Type
/// </summary>
public enum TComponentPlacementType : byte
{
    /// <summary>
    ///  The component body height is ignored during 3D visualization. The
    /// component will never be moved to top or bottom layer.
    /// </summary>
    eComponentPlacement_None = 0,
    /// <summary>
    /// Together with eComponentPlacement_None, these two members take the values 0 to 2. Every name
    /// that follows the aliasing comment below has a new value of its own, from 3 to 8.
    /// </summary>
    eComponentPlacement_BodyUp = 1,
    eComponentPlacement_BodyDown = 2,
    // Names the callers use for these members.
    COMPONENT_PLACEMENT_BOTTOM = 3,
    COMPONENT_PLACEMENT_TOP = 4,
    COMPONENT_PLACEMENT_UNKNOWN = 5,
    eComponentPlaceSMD = 6,
    /// <summary>
    /// eComponentPlacement_Bottom (7) and COMPONENT_PLACEMENT_BOTTOM (3) are different values, and
    /// likewise eComponentPlacement_Top (8) and COMPONENT_PLACEMENT_TOP (4). A value stored under
    /// one of these names does not compare equal to the other.
    /// </summary>
    eComponentPlacement_Bottom = 7,
    eComponentPlacement_Top = 8,
}


/// <summary>
///  TComponent Style
/// </summary>
public enum TComponentStyle : byte
{
    /// <summary>
    /// eComponentStyle_Unknown is 0, so an unassigned style reads as unknown. The declared styles
    /// run from 1 to 10 before the aliases.
    /// </summary>
    eComponentStyle_Unknown = 0,
    eComponentStyle_Small = 1,
    eComponentStyle_SmallSMT = 2,
    eComponentStyle_Edge = 3,
    eComponentStyle_DIP = 4,
    eComponentStyle_SIP = 5,
    eComponentStyle_SMSIP = 6,
    eComponentStyle_SMDIP = 7,
    eComponentStyle_LCC = 8,
    eComponentStyle_BGA = 9,
    eComponentStyle_PGA = 10,
    // Names the callers use for these members.
    eComponentStyle_SMT_SIP = eComponentStyle_SMSIP,
    /// <summary>
    /// eComponentStyle_SMT_SIP shares 6 with SMSIP, and eComponentStyle_SMT_Small shares 2 with
    /// SmallSMT. When two names share one value, Enum.ToString may return either name, so any code
    /// that stores or matches these by name instead of by number can see a different name from the
    /// one it wrote.
    /// </summary>
    eComponentStyle_SMT_Small = eComponentStyle_SmallSMT,
    /// <summary>
    /// This member is declared after the aliases but still takes the next unused number, 11, one
    /// past eComponentStyle_PGA (10).
    /// </summary>
    eComponentStyle_SOIC = 11,
}


/// <summary>
///  TComponent Type
/// </summary>
public enum TComponentType : byte
{
    /// <summary>
    /// The e names hold the values 0 to 6.
    /// </summary>
    eBJT = 0,
    eCapactitor = 1,
    eConnector = 2,
    eDiode = 3,
    eIC = 4,
    eInductor = 5,
    eResistor = 6,
    // Names the callers use for these members.
    ctBipolarTransistor = 7,
    /// <summary>
    /// ctCapacitor (8) is not equal to eCapactitor (1); likewise ctBipolarTransistor (7) is not
    /// eBJT (0), and ctIntegratedCircuit (9) is not eIC (4). The ct names for connector, diode,
    /// inductor and resistor are the same constants as their e names, so a switch cannot list, for
    /// example, eConnector and ctConnector as two case labels: that is a compile error for a
    /// duplicate case.
    /// </summary>
    ctCapacitor = 8,
    ctConnector = eConnector,
    ctDiode = eDiode,
    ctInductor = eInductor,
    ctIntegratedCircuit = 9,
    ctResistor = eResistor,
}


/// <summary>
///  TConfinement Style
/// </summary>
public enum TConfinementStyle : byte
{
    /// <summary>
    /// These two values are exclusive; eConfineIn (0) is the default.
    /// </summary>
    eConfineIn = 0,
    eConfineOut = 1
}


/// <summary>
///  TConnection Mode
/// </summary>
public enum TConnectionMode : byte
{
    /// <summary>
    /// eRatsNestConnection is 0 and is therefore the default.
    /// </summary>
    eRatsNestConnection = 0,
    eBrokenNetMarker = 1
}


/// <summary>
///  TCoord Line
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TCoordLine
{
    /// <summary>
    /// The start and end are stored twice: once as the ints x1, y1, x2, y2 and sx, sy, ex, ey, and
    /// again as StartPoint and EndPoint. Each is a separate field with its own storage, so writing
    /// x1 leaves sx and StartPoint.x unchanged, and nothing in the struct keeps the copies in step.
    /// With ten 4-byte-aligned members the marshalled size is 8 × 4 + 2 × 8 = 48 bytes, and Pack =
    /// 8 adds no padding.
    /// </summary>
    public int x1;
    public int y1;
    public int x2;
    public int y2;
    public int sx;
    public int sy;
    public int ex;
    public int ey;
    /// <summary>
    /// TCoordPoint is a struct held by value, so copying a TCoordLine copies both points, and
    /// changing a copy leaves the original untouched.
    /// </summary>
    public TCoordPoint StartPoint;
    public TCoordPoint EndPoint;
}


/// <summary>
///  TCoord Point
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TCoordPoint
{
    /// <summary>
    /// The struct takes 8 bytes in sequential layout. The coordinates are 32-bit signed ints, so
    /// any arithmetic on them, such as adding an offset, can overflow and wrap in an unchecked
    /// context.
    /// </summary>
    public int x;
    public int y;
}


/// <summary>
///  TCoord Point 3D
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TCoordPoint3D
{
    /// <summary>
    /// The struct takes 12 bytes: x, then y, then z, each an int, with no padding.
    /// </summary>
    public int x;
    public int y;
    public int z;
}


/// <summary>
///  TCoord Rect 3D
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TCoordRect3D
{
    /// <summary>
    /// Like TCoordLine, this struct holds the same box in several independent forms: x1 to z2, lx
    /// to hz, and Location1 and Location2. None overlaps another, so updating one form leaves the
    /// others as they were. The marshalled size is 12 × 4 + 2 × 12 = 72 bytes.
    /// </summary>
    public int x1;
    public int y1;
    public int z1;
    public int x2;
    public int y2;
    public int z2;
    /// <summary>
    ///  lower-left/front x coordinate
    /// </summary>
    public int lx;
    /// <summary>
    ///  lower-left/front y coordinate
    /// </summary>
    public int ly;
    /// <summary>
    ///  lower-left/front z coordinate
    /// </summary>
    public int lz;
    /// <summary>
    ///  upper-right x coordinate
    /// </summary>
    public int hx;
    /// <summary>
    ///  upper-right y coordinate
    /// </summary>
    public int hy;
    /// <summary>
    ///  upper-right z coordinate
    /// </summary>
    public int hz;
    /// <summary>
    /// Both locations are embedded TCoordPoint3D values of 12 bytes each and are copied along with
    /// the struct.
    /// </summary>
    public TCoordPoint3D Location1;
    public TCoordPoint3D Location2;
}


/// <summary>
///  TCopper Orientation
/// </summary>
public enum TCopperOrientation : byte
{
    /// <summary>
    /// Above is 0 and is the default orientation.
    /// </summary>
    Above = 0,
    Below = 1
}


/// <summary>
///  TCopy Mode
/// </summary>
public enum TCopyMode : byte
{
    /// <summary>
    /// eFullCopy (0) is the default copy mode.
    /// </summary>
    eFullCopy = 0,
    eFieldCopy = 1
}


/// <summary>
///  TCorner Style
/// </summary>
public enum TCornerStyle : byte
{
    /// <summary>
    /// The first three styles take 0 to 2.
    /// </summary>
    eCornerStyle_90 = 0,
    eCornerStyle_45 = 1,
    eCornerStyle_Round = 2,
    // Names the callers use for these members.
    eCornerStyle_45Degrees = 3,
    eCornerStyle_90Degrees = 4,
}


/// <summary>
///  TDRC Report File Format
/// </summary>
public enum TDRCReportFileFormat : byte
{
    /// <summary>
    /// eDRC_HTML is 0, so it is the format used when none is set.
    /// </summary>
    eDRC_HTML = 0,
    eDRC_Text = 1
}


/// <summary>
///  TDRC State
/// </summary>
public enum TDRCState : byte
{
    /// <summary>
    /// drcNone is 0, so a primitive's DRC state that is never assigned reads as drcNone and not as
    /// a violation.
    /// </summary>
    drcNone = 0,
    drcViolation = 1,
    drcWaived = 2
}


/// <summary>
///  TDX Color Mode
/// </summary>
public enum TDXColorMode : byte
{
    /// <summary>
    /// There are ten display modes, 0 to 9. The transparent variants are separate values rather
    /// than a transparency bit added to a base mode; for example, DisplayDimm is 1 and
    /// DisplayDimmTransparent is 8.
    /// </summary>
    eDXPrimitive_DisplayNormal = 0,
    eDXPrimitive_DisplayDimm = 1,
    eDXPrimitive_DisplayHighlight = 2,
    eDXPrimitive_DisplayTransparent = 3,
    eDXPrimitive_DisplayGrayScale = 4,
    eDXPrimitive_DisplayMonochrome = 5,
    eDXPrimitive_DisplayGrayScaleTransparent = 6,
    eDXPrimitive_DisplayMonochromeTRansparent = 7,
    eDXPrimitive_DisplayDimmTransparent = 8,
    eDXPrimitive_DisplayHighlightTransparent = 9
}


/// <summary>
///  TDaisy Chain Style
/// </summary>
public enum TDaisyChainStyle : byte
{
    /// <summary>
    /// The declared values are 0 to 2.
    /// </summary>
    eDaisyChainLoad = 0,
    eDaisyChainTerminator = 1,
    eDaisyChainSource = 2,
    // Names the callers use for these members.
    eDaisyChain_Load = eDaisyChainLoad,
    /// <summary>
    /// Each of the three names after the aliasing comment repeats an existing value, so the enum
    /// still holds only 0 to 2. Enum.GetValues lists one entry per name, so each of those values
    /// appears twice.
    /// </summary>
    eDaisyChain_Source = eDaisyChainSource,
    eDaisyChain_Terminator = eDaisyChainTerminator,
}


/// <summary>
///  TData Bits
/// </summary>
public enum TDataBits : byte
{
    /// <summary>
    /// The number is not the bit count; the count is the value plus 5. For example, eDataBits8 is
    /// 3, and 3 + 5 = 8. eDataBits5, with value 0, is the default.
    /// </summary>
    eDataBits5 = 0,
    eDataBits6 = 1,
    eDataBits7 = 2,
    eDataBits8 = 3
}


/// <summary>
///  TDegreeOfFreedom
/// </summary>
public enum TDegreeOfFreedom : byte
{
    /// <summary>
    /// There are 24 members, numbered 0 to 23. Translate n is 4 + n, so Translate0 is 4 and
    /// Translate7 is 11.
    /// </summary>
    eDOF_None = 0,
    eDOF_X = 1,
    eDOF_Y = 2,
    eDOF_Z = 3,
    eDOF_Translate0 = 4,
    eDOF_Translate1 = 5,
    eDOF_Translate2 = 6,
    eDOF_Translate3 = 7,
    eDOF_Translate4 = 8,
    eDOF_Translate5 = 9,
    eDOF_Translate6 = 10,
    eDOF_Translate7 = 11,
    /// <summary>
    /// RotX to RotZ (12 to 14) sit 11 above X to Z (1 to 3). Rotate n is 15 + n, so Rotate0 is 15
    /// and Rotate7 is 22. eDOF_Fade, at 23, is the highest value.
    /// </summary>
    eDOF_RotX = 12,
    eDOF_RotY = 13,
    eDOF_RotZ = 14,
    eDOF_Rotate0 = 15,
    eDOF_Rotate1 = 16,
    eDOF_Rotate2 = 17,
    eDOF_Rotate3 = 18,
    eDOF_Rotate4 = 19,
    eDOF_Rotate5 = 20,
    eDOF_Rotate6 = 21,
    eDOF_Rotate7 = 22,
    eDOF_Fade = 23
}


/// <summary>
///  TDesignator Display Mode
/// </summary>
public enum TDesignatorDisplayMode : byte
{
    /// <summary>
    /// eDesignatorDisplayMode_Physical is 0 and is the default.
    /// </summary>
    eDesignatorDisplayMode_Physical = 0,
    eDesignatorDisplayMode_Logical = 1
}


/// <summary>
///  TDielectric Type
/// </summary>
public enum TDielectricType : byte
{
    /// <summary>
    /// The primary dielectric values are 0 to 4.
    /// </summary>
    eNoDielectric = 0,
    eCore = 1,
    ePrePreg = 2,
    eSurfaceMaterial = 3,
    eFilm = 4,
    // Names the callers use for these members.
    ePrepreg = ePrePreg,
    eCoreMaterial = eCore,
    /// <summary>
    /// The value 2 has four names: ePrePreg, ePrepreg, ePrepregMaterial and eDielectric_Prepreg.
    /// The value 1 has three: eCore, eCoreMaterial and eDielectric_Core. Comparing any two names
    /// that share a value gives equality.
    /// </summary>
    ePrepregMaterial = ePrePreg,
    // Names the callers use for these members.
    eDielectric_BikiniCoverlay = 5,
    eDielectric_Core = eCore,
    eDielectric_NoDielectric = eNoDielectric,
    /// <summary>
    /// eDielectric_Prepreg is defined through ePrepreg, which is in turn defined through ePrePreg.
    /// The compiler resolves such chains whatever the declaration order, but it rejects any chain
    /// that refers back to itself.
    /// </summary>
    eDielectric_Prepreg = ePrepreg,
    /// <summary>
    /// eDielectric_SolderMask (6), and eDielectric_BikiniCoverlay (5) above it, are the only new
    /// values after the primary block, so the enum holds seven distinct values, 0 to 6.
    /// </summary>
    eDielectric_SolderMask = 6,
    // A mask of flex material (a coverlay).
    eFlexMaterial = eDielectric_BikiniCoverlay,
}


/// <summary>
///  TDimension Arrow Position
/// </summary>
public enum TDimensionArrowPosition : byte
{
    /// <summary>
    /// eInside is 0 and is the default.
    /// </summary>
    eInside = 0,
    eOutside = 1,
    // Names the callers use for these members.
    eArrowPosition_Inside = eInside,
    /// <summary>
    /// Both names after the aliasing comment reuse 0 and 1, so the enum still has only two distinct
    /// values.
    /// </summary>
    eArrowPosition_Outside = eOutside,
}


/// <summary>
///  TDimension Kind
/// </summary>
public enum TDimensionKind : byte
{
    /// <summary>
    /// There are eleven kinds, 0 to 10. eNoDimension (0) is the default.
    /// </summary>
    eNoDimension = 0,
    eLinearDimension = 1,
    eAngularDimension = 2,
    eRadialDimension = 3,
    eLeaderDimension = 4,
    eDatumDimension = 5,
    eBaselineDimension = 6,
    eCenterDimension = 7,
    eOriginalDimension = 8,
    eLinearDiameterDimension = 9,
    eRadialDiameterDimension = 10
}


/// <summary>
///  TDimension Reference
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TDimensionReference
{
    /// <summary>
    /// Because of MarshalAs Interface, the Primitive field crosses the native boundary as an
    /// interface pointer, so its size depends on the process. With Pack = 8, the Point field starts
    /// at offset 4 in a 32-bit process and at offset 8 in a 64-bit one.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    public IPCB_Primitive Primitive;
    /// <summary>
    /// Point is stored by value and is copied along with the reference.
    /// </summary>
    public TCoordPoint Point;
    /// <summary>
    /// Anchor is a plain int, and nothing in the struct limits its range.
    /// </summary>
    public int Anchor;
}


/// <summary>
///  TDimension Text Position
/// </summary>
public enum TDimensionTextPosition : byte
{
    /// <summary>
    /// The base positions run from 0 to 9, with eTextAuto (0) as the default.
    /// </summary>
    eTextAuto = 0,
    eTextCenter = 1,
    eTextTop = 2,
    eTextBottom = 3,
    eTextRight = 4,
    eTextLeft = 5,
    eTextInsideRight = 6,
    eTextInsideLeft = 7,
    eTextUniDirectional = 8,
    eTextManual = 9,
    // Names the callers use for these members.
    eTextPosition_Aligned_Bottom = 10,
    /// <summary>
    /// The Aligned names are new values, 10 to 16. For example, eTextPosition_Aligned_Top is 16,
    /// while eTextTop is 2, so the two do not compare equal.
    /// </summary>
    eTextPosition_Aligned_Center = 11,
    eTextPosition_Aligned_InsideLeft = 12,
    eTextPosition_Aligned_InsideRight = 13,
    eTextPosition_Aligned_Left = 14,
    eTextPosition_Aligned_Right = 15,
    eTextPosition_Aligned_Top = 16,
    /// <summary>
    /// These three names repeat values that already exist: 0, 9 and 8.
    /// </summary>
    eTextPosition_Automatic = eTextAuto,
    eTextPosition_Manual = eTextManual,
    eTextPosition_Unidirectional = eTextUniDirectional,
}


/// <summary>
///  TDimension Unit
/// </summary>
public enum TDimensionUnit : byte
{
    /// <summary>
    /// The base units run from 0 to 6.
    /// </summary>
    eMils = 0,
    eInches = 1,
    eMillimeters = 2,
    eCentimeters = 3,
    eDegrees = 4,
    eRadians = 5,
    eAutomaticUnit = 6,
    // Names the callers use for these members.
    eDimUnit_Automatic = 7,
    /// <summary>
    /// The eDimUnit names take the new values 7 to 13 and do not equal the base units. For example,
    /// eDimUnit_Mils is 12 while eMils is 0, and eDimUnit_Automatic is 7 while eAutomaticUnit is 6.
    /// </summary>
    eDimUnit_Centimeters = 8,
    eDimUnit_Degrees = 9,
    eDimUnit_Inches = 10,
    eDimUnit_Millimeters = 11,
    eDimUnit_Mils = 12,
    eDimUnit_Radians = 13,
}


/// <summary>
///  TDirection
/// </summary>
public enum TDirection : byte
{
    /// <summary>
    /// The values run 0 to 7 in the order N, NE, E, SE, S, SW, W, NW. Adding 4 modulo 8 gives the
    /// member named for the opposite direction; for example, eDir_NE (1) maps to eDir_SW (5).
    /// </summary>
    eDir_N = 0,
    eDir_NE = 1,
    eDir_E = 2,
    eDir_SE = 3,
    eDir_S = 4,
    eDir_SW = 5,
    eDir_W = 6,
    eDir_NW = 7
}


/// <summary>
///  TDisplay
/// </summary>
public enum TDisplay : byte
{
    /// <summary>
    /// eOverWrite (0) is the default. The five values are exclusive and are not meant to be
    /// combined.
    /// </summary>
    eOverWrite = 0,
    eHide = 1,
    eShow = 2,
    eInvert = 3,
    eHighLight = 4
}


/// <summary>
///  TDrag Select UnselectMode
/// </summary>
public enum TDragSelectUnselectMode : byte
{
    /// <summary>
    /// dmDrag is 0. Another enum in this namespace, TModelDisplayMode, also uses a dm prefix; the
    /// two sets of names always have to be qualified by their type.
    /// </summary>
    dmDrag = 0,
    dmMove = 1
}


/// <summary>
///  TDraw Mode
/// </summary>
public enum TDrawMode : byte
{
    /// <summary>
    /// These three values match the first three of TDrawModeEx by number, so an integer cast from
    /// one enum to the other keeps the same meaning for 0 to 2.
    /// </summary>
    eDrawFull = 0,
    eDrawDraft = 1,
    eDrawHidden = 2
}


/// <summary>
///  TDraw ModeEx
/// </summary>
public enum TDrawModeEx : byte
{
    /// <summary>
    /// The view draw values run from 0 to 3.
    /// </summary>
    eViewDrawFull = 0,
    eViewDrawDraft = 1,
    eViewDrawHidden = 2,
    eViewDrawMultiple = 3,
    // Names the callers use for these members.
    eDrawMode_Draft = eViewDrawDraft,
    /// <summary>
    /// eDrawMode_Final (4) is a new value and is not an alias of eViewDrawFull (0).
    /// </summary>
    eDrawMode_Final = 4,
    eDrawMode_Hidden = eViewDrawHidden,
    eDrawMode_Multiple = eViewDrawMultiple,
    // Names the callers use for these members.
    eDrawMode_Normal = 5,
    /// <summary>
    /// eDrawNone (6) and, further down, eNone (8) are different values. eDraw_Detailed is 7.
    /// </summary>
    eDrawNone = 6,
    eDraw_Detailed = 7,
    /// <summary>
    /// This name chains through eDrawMode_Draft to eViewDrawDraft, so it equals 1.
    /// </summary>
    eDraw_Draft = eDrawMode_Draft,
    eNone = 8,
}


/// <summary>
///  TDrill Layer Pair Type
/// </summary>
public enum TDrillLayerPairType : byte
{
    /// <summary>
    /// The base pair types are 0 to 2, with Regular (0) as the default.
    /// </summary>
    Regular = 0,
    MicroViaDrill = 1,
    Backdrill = 2,
    // Names the callers use for these members.
    eBackDrillLayerPairType = Backdrill,
    /// <summary>
    /// eLayerPair_FullStack (3) and eMechanicalLayerPairType (4) are the only new values; every
    /// other name in this group repeats 0, 1 or 2.
    /// </summary>
    eLayerPair_FullStack = 3,
    eMechanicalLayerPairType = 4,
    eRegularLayerPairType = Regular,
    eMicroViaPair = MicroViaDrill,
}


/// <summary>
///  TDrill Symbol
/// </summary>
public enum TDrillSymbol : byte
{
    /// <summary>
    /// eSymbols is 0 and is the default drill symbol.
    /// </summary>
    eSymbols = 0,
    eNumbers = 1,
    eLetters = 2
}


/// <summary>
///  TDrill Table Column Type
/// </summary>
public enum TDrillTableColumnType : byte
{
    /// <summary>
    /// There are sixteen column types, 0 to 15, with no gaps. The ct prefix also appears in
    /// TComponentType, so these names always have to be qualified by their enum.
    /// </summary>
    ctSymbol = 0,
    ctHitCount = 1,
    ctToolSize = 2,
    ctLength = 3,
    ctRoutPathLength = 4,
    ctPlated = 5,
    ctHoleType = 6,
    ctCustom = 7,
    ctLayerPairIndex = 8,
    ctObjectId = 9,
    ctPadShape = 10,
    ctTemplateName = 11,
    ctTemplateDescription = 12,
    ctHoleTolerance = 13,
    ctHolePositiveTolerance = 14,
    ctHoleNegativeTolerance = 15
}


/// <summary>
///  TDrill Table Style
/// </summary>
public enum TDrillTableStyle : byte
{
    /// <summary>
    /// dtsSelectedLayerPairOnly is 0, so it is the default table style.
    /// </summary>
    dtsSelectedLayerPairOnly = 0,
    dtsAllLayerPairsInOneTable = 1,
    dtsAllLayerPairsInSeparateTables = 2
}


/// <summary>
///  TEditing Action
/// </summary>
public enum TEditingAction : byte
{
    /// <summary>
    /// There are eight actions, 0 to 7. eEditAction_Focus (0) is the default.
    /// </summary>
    eEditAction_Focus = 0,
    eEditAction_Move = 1,
    eEditAction_Change = 2,
    eEditAction_Delete = 3,
    eEditAction_Select = 4,
    eEditAction_NonGraphicalSelect = 5,
    eEditAction_Measure = 6,
    eEditAction_Dimension = 7
}


/// <summary>
///  TEmbedded Board OriginMode
/// </summary>
public enum TEmbeddedBoardOriginMode : byte
{
    /// <summary>
    /// eOriginMode_BoardOrigin is 0 and is the default.
    /// </summary>
    eOriginMode_BoardOrigin = 0,
    eOriginMode_BottomLeft = 1
}


/// <summary>
///  TExtended Drill Type
/// </summary>
public enum TExtendedDrillType : byte
{
    /// <summary>
    /// The four drill types are 0 to 3.
    /// </summary>
    eDrilledHole = 0,
    ePunchedHole = 1,
    eLaserDrilledHole = 2,
    ePlasmaDrilledHole = 3,
    // Names the callers use for these members.
    edtDrilled = eDrilledHole,
    /// <summary>
    /// Every edt name repeats a value from above, so the enum has four distinct values and four
    /// case labels are enough to cover all of them in a switch.
    /// </summary>
    edtLaserDrilled = eLaserDrilledHole,
    edtPlasmaDrilled = ePlasmaDrilledHole,
    edtPunched = ePunchedHole,
}


/// <summary>
///  TExtended Hole Type
/// </summary>
public enum TExtendedHoleType : byte
{
    /// <summary>
    /// The three hole shapes are 0 to 2.
    /// </summary>
    eRoundHole = 0,
    eSquareHole = 1,
    eSlotHole = 2,
    // Names the callers use for these members.
    ehtRound = eRoundHole,
    /// <summary>
    /// All three eht names are aliases, so the enum holds three distinct values in total.
    /// </summary>
    ehtSlot = eSlotHole,
    ehtSquare = eSquareHole,
}


/// <summary>
///  TFPGA Display Mode
/// </summary>
public enum TFPGADisplayMode : byte
{
    /// <summary>
    /// peNone (0) is the default display mode.
    /// </summary>
    peNone = 0,
    peIOBank = 1,
    peClkPin = 2,
    peIODiff = 3,
    peIOPin = 4
}


/// <summary>
///  TFanout Direction
/// </summary>
public enum TFanoutDirection : byte
{
    /// <summary>
    /// There are six fanout directions, 0 to 5, with eFanoutDirection_None as 0.
    /// </summary>
    eFanoutDirection_None = 0,
    eFanoutDirection_InOnly = 1,
    eFanoutDirection_OutOnly = 2,
    eFanoutDirection_InThenOut = 3,
    eFanoutDirection_OutThenIn = 4,
    eFanoutDirection_Alternating = 5
}


/// <summary>
///  TFanout Style
/// </summary>
public enum TFanoutStyle : byte
{
    /// <summary>
    /// eFanoutStyle_Auto is 0 and is the default.
    /// </summary>
    eFanoutStyle_Auto = 0,
    eFanoutStyle_Rows = 1,
    eFanoutStyle_Staggered = 2,
    eFanoutStyle_BGA = 3,
    eFanoutStyle_UnderPads = 4
}


/// <summary>
///  TFromTo DisplayMode
/// </summary>
public enum TFromToDisplayMode : byte
{
    /// <summary>
    /// eFromToDisplayMode_Automatic (0) is the default.
    /// </summary>
    eFromToDisplayMode_Automatic = 0,
    eFromToDisplayMode_Hide = 1,
    eFromToDisplayMode_Show = 2
}


/// <summary>
///  TGeometry Layer Type
/// </summary>
public enum TGeometryLayerType : byte
{
    /// <summary>
    ///  Standard geometry layer
    /// </summary>
    rltStandart = 0,
    /// <summary>
    ///  Geometry layer that is built on top side of PCB
    /// </summary>
    rltComponentTopSide = 1,
    /// <summary>
    ///  Geometry layer that is built on bottom side of PCB
    /// </summary>
    rltComponentBottomSide = 2,
    /// <summary>
    ///  Barrels Layer. Only in this layer via barrels can be drawn
    /// </summary>
    rltBarrelsLayer = 3,
    /// <summary>
    ///  Arbitrary Mesh Layer
    /// </summary>
    rltArbitraryMeshLayer = 4,
    /// <summary>
    /// rltBoardPlaningLayer takes 5, and eBoardPrimitive, declared after the aliasing comment,
    /// takes the new value 6 rather than repeating an existing one.
    /// </summary>
    rltBoardPlaningLayer = 5,
    // Names the callers use for these members.
    eBoardPrimitive = 6,
}


/// <summary>
///  TGloss Effort
/// </summary>
public enum TGlossEffort : byte
{
    /// <summary>
    /// eGlossEffort_None (0) is the default.
    /// </summary>
    eGlossEffort_None = 0,
    eGlossEffort_Weak = 1,
    eGlossEffort_Strong = 2
}


/// <summary>
///  TGraphics Cursor
/// </summary>
public enum TGraphicsCursor : byte
{
    /// <summary>
    /// eCurShapeCross90 (0) is the default cursor shape.
    /// </summary>
    eCurShapeCross90 = 0,
    eCurShapeBigCross = 1,
    eCurShapeCross45 = 2
}


/// <summary>
///  THandshaking
/// </summary>
public enum THandshaking : byte
{
    /// <summary>
    /// eHandshakingNone (0) is the default.
    /// </summary>
    eHandshakingNone = 0,
    eHandshakingXonXOff = 1,
    eHandshakingHardwire = 2
}


/// <summary>
///  THole Sort Order
/// </summary>
public enum THoleSortOrder : byte
{
    /// <summary>
    /// The two sort orders are 0 and 1, and eSortOrder_Size_Count is the default.
    /// </summary>
    eSortOrder_Size_Count = 0,
    eSortOrder_Count_Size = 1
}


/// <summary>
///  THugging Style
/// </summary>
public enum THuggingStyle : byte
{
    /// <summary>
    /// eStyleMixed (0) is the default.
    /// </summary>
    eStyleMixed = 0,
    eStyleRounded = 1,
    eStyleDegrees = 2
}


/// <summary>
///  TInteractive Route Mode
/// </summary>
public enum TInteractiveRouteMode : byte
{
    /// <summary>
    /// eIgnoreObstacle is 0, so a route mode that is never set reads as that value.
    /// </summary>
    eIgnoreObstacle = 0,
    eAvoidObstacle = 1,
    ePushObstacle = 2
}


/// <summary>
///  TIteration Method
/// </summary>
public enum TIterationMethod : byte
{
    /// <summary>
    /// eProcessAll (0) is the default.
    /// </summary>
    eProcessAll = 0,
    eProcessFree = 1,
    eProcessComponent = 2
}


/// <summary>
///  TKeepout Obj
/// </summary>
public enum TKeepoutObj : byte
{
    /// <summary>
    /// The five keepout object values are 0 to 4. They are plain numbers, not bit flags, so they
    /// cannot be combined with |.
    /// </summary>
    eKeepout_Via = 0,
    eKeepout_Track = 1,
    eKeepout_Copper = 2,
    eKeepout_SMDPad = 3,
    eKeepout_THPad = 4
}


/// <summary>
///  TLayerClassID
/// </summary>
public enum TLayerClassID : byte
{
    /// <summary>
    /// The ten classes are 0 to 9, with eLayerClass_All as the zero default.
    /// </summary>
    eLayerClass_All = 0,
    eLayerClass_Mechanical = 1,
    eLayerClass_Physical = 2,
    eLayerClass_Electrical = 3,
    eLayerClass_Dielectric = 4,
    eLayerClass_Signal = 5,
    eLayerClass_InternalPlane = 6,
    eLayerClass_SolderMask = 7,
    eLayerClass_Overlay = 8,
    eLayerClass_PasteMask = 9,
    // Names the callers use for these members.
    eLayerClassAll = eLayerClass_All,
    /// <summary>
    /// The three names after the aliasing comment repeat 0, 4 and 5, so no new class is added.
    /// </summary>
    eLayerClassDielectric = eLayerClass_Dielectric,
    eLayerClassSignal = eLayerClass_Signal,
}


/// <summary>
///  TLayer Constant
/// </summary>
public enum TLayerConstant : byte
{
    /// <summary>
    /// cNoLayer is 0, so a layer field that is never set reads as cNoLayer.
    /// </summary>
    cNoLayer = 0,
    cIgnoreLayer = 1,
    cTopLayer = 2,
    /// <summary>
    /// Mid layer n has the value n + 2; for example, cMidLayer1 is 3 and cMidLayer30 is 32.
    /// </summary>
    cMidLayer1 = 3,
    cMidLayer2 = 4,
    cMidLayer3 = 5,
    cMidLayer4 = 6,
    cMidLayer5 = 7,
    cMidLayer6 = 8,
    cMidLayer7 = 9,
    cMidLayer8 = 10,
    cMidLayer9 = 11,
    cMidLayer10 = 12,
    cMidLayer11 = 13,
    cMidLayer12 = 14,
    cMidLayer13 = 15,
    cMidLayer14 = 16,
    cMidLayer15 = 17,
    cMidLayer16 = 18,
    cMidLayer17 = 19,
    cMidLayer18 = 20,
    cMidLayer19 = 21,
    cMidLayer20 = 22,
    cMidLayer21 = 23,
    cMidLayer22 = 24,
    cMidLayer23 = 25,
    cMidLayer24 = 26,
    cMidLayer25 = 27,
    cMidLayer26 = 28,
    cMidLayer27 = 29,
    cMidLayer28 = 30,
    cMidLayer29 = 31,
    cMidLayer30 = 32,
    /// <summary>
    /// cTopLayer (2), the thirty mid layers and cBottomLayer (33) form one unbroken run, so a loop
    /// from cTopLayer to cBottomLayer visits 32 values.
    /// </summary>
    cBottomLayer = 33,
    cTopOverlay = 34,
    cBottomOverlay = 35,
    cTopPaste = 36,
    cBottomPaste = 37,
    cTopSolder = 38,
    cBottomSolder = 39,
    /// <summary>
    /// Internal plane n has the value n + 39; for example, cInternalPlane1 is 40 and
    /// cInternalPlane16 is 55.
    /// </summary>
    cInternalPlane1 = 40,
    cInternalPlane2 = 41,
    cInternalPlane3 = 42,
    cInternalPlane4 = 43,
    cInternalPlane5 = 44,
    cInternalPlane6 = 45,
    cInternalPlane7 = 46,
    cInternalPlane8 = 47,
    cInternalPlane9 = 48,
    cInternalPlane10 = 49,
    cInternalPlane11 = 50,
    cInternalPlane12 = 51,
    cInternalPlane13 = 52,
    cInternalPlane14 = 53,
    cInternalPlane15 = 54,
    cInternalPlane16 = 55,
    cDrillGuide = 56,
    cKeepOutLayer = 57,
    /// <summary>
    /// Mechanical layer n has the value n + 57; for example, cMechanical1 is 58 and cMechanical16
    /// is 73.
    /// </summary>
    cMechanical1 = 58,
    cMechanical2 = 59,
    cMechanical3 = 60,
    cMechanical4 = 61,
    cMechanical5 = 62,
    cMechanical6 = 63,
    cMechanical7 = 64,
    cMechanical8 = 65,
    cMechanical9 = 66,
    cMechanical10 = 67,
    cMechanical11 = 68,
    cMechanical12 = 69,
    cMechanical13 = 70,
    cMechanical14 = 71,
    cMechanical15 = 72,
    cMechanical16 = 73,
    cDrillDrawing = 74,
    cMultiLayer = 75,
    cConnectLayer = 76,
    cBackGroundLayer = 77,
    cDRCErrorLayer = 78,
    cDRCDetailLayer = 79,
    cHighlightLayer = 80,
    /// <summary>
    /// cGridColor1 (81) and cGridColor10 (82) are adjacent numbers, so the number in the name does
    /// not give an offset.
    /// </summary>
    cGridColor1 = 81,
    cGridColor10 = 82,
    cPadHoleLayer = 83,
    cViaHoleLayer = 84,
    cTopPadMasterPlot = 85,
    cBottomPadMasterPlot = 86,
    cV7_MidLayers = 87,
    /// <summary>
    /// cAllLayers to cDielectricLayers take 88 to 93, immediately after cV7_MidLayers at 87.
    /// </summary>
    cAllLayers = 88,
    cSignalLayers = 89,
    cInternalPlaneLayers = 90,
    cElectricalLayers = 91,
    cMechanicalLayers = 92,
    cDielectricLayers = 93,
    // Names the callers use for these members.
    MECHANICAL1 = cMechanical1,
    /// <summary>
    /// MECHANICAL1 and MECHANICAL2 equal cMechanical1 and cMechanical2, that is 58 and 59.
    /// </summary>
    MECHANICAL2 = cMechanical2,
    eAllLayers = cAllLayers,
    eBackGroundLayer = cBackGroundLayer,
    eBottomLayer = cBottomLayer,
    eBottomOverlay = cBottomOverlay,
    eBottomPadLayer = cBottomPadMasterPlot,
    eBottomPaste = cBottomPaste,
    eBottomSolder = cBottomSolder,
    eConnectLayer = cConnectLayer,
    eDRCDetailLayer = cDRCDetailLayer,
    eDRCErrorLayer = cDRCErrorLayer,
    eDrillDrawing = cDrillDrawing,
    eDrillGuide = cDrillGuide,
    eElectricalLayers = cElectricalLayers,
    eGridColor1 = cGridColor1,
    eGridColor10 = cGridColor10,
    eHighlightLayer = cHighlightLayer,
    eIgnoreLayer = cIgnoreLayer,
    eInternalPlane1 = cInternalPlane1,
    eInternalPlane10 = cInternalPlane10,
    eInternalPlane11 = cInternalPlane11,
    eInternalPlane12 = cInternalPlane12,
    eInternalPlane13 = cInternalPlane13,
    eInternalPlane14 = cInternalPlane14,
    eInternalPlane15 = cInternalPlane15,
    eInternalPlane16 = cInternalPlane16,
    eInternalPlane2 = cInternalPlane2,
    eInternalPlane3 = cInternalPlane3,
    eInternalPlane4 = cInternalPlane4,
    eInternalPlane5 = cInternalPlane5,
    eInternalPlane6 = cInternalPlane6,
    eInternalPlane7 = cInternalPlane7,
    eInternalPlane8 = cInternalPlane8,
    eInternalPlane9 = cInternalPlane9,
    eInternalPlaneLayers = cInternalPlaneLayers,
    eKeepOutLayer = cKeepOutLayer,
    /// <summary>
    /// The six eLayerConstant names are the only new values in this group, 94 to 99. That makes 99
    /// the highest value in the enum, which is well within a byte's limit of 255.
    /// </summary>
    eLayerConstant_CommentDisplaySystemColor = 94,
    eLayerConstant_DefaultRatColor = 95,
    eLayerConstant_DesignatorDisplaySystemColor = 96,
    eLayerConstant_ErrorMarkerColor = 97,
    eLayerConstant_SelectionMask = 98,
    eLayerConstant_ViolationMarkerColor = 99,
    eMechanical1 = cMechanical1,
    eMechanical10 = cMechanical10,
    eMechanical11 = cMechanical11,
    eMechanical12 = cMechanical12,
    eMechanical13 = cMechanical13,
    eMechanical14 = cMechanical14,
    eMechanical15 = cMechanical15,
    eMechanical16 = cMechanical16,
    eMechanical2 = cMechanical2,
    eMechanical3 = cMechanical3,
    eMechanical4 = cMechanical4,
    eMechanical5 = cMechanical5,
    eMechanical6 = cMechanical6,
    eMechanical7 = cMechanical7,
    eMechanical8 = cMechanical8,
    eMechanical9 = cMechanical9,
    eMechanicalLayers = cMechanicalLayers,
    eMidLayer1 = cMidLayer1,
    eMidLayer10 = cMidLayer10,
    eMidLayer11 = cMidLayer11,
    eMidLayer12 = cMidLayer12,
    eMidLayer13 = cMidLayer13,
    eMidLayer14 = cMidLayer14,
    eMidLayer15 = cMidLayer15,
    eMidLayer16 = cMidLayer16,
    eMidLayer17 = cMidLayer17,
    eMidLayer18 = cMidLayer18,
    eMidLayer19 = cMidLayer19,
    eMidLayer2 = cMidLayer2,
    eMidLayer20 = cMidLayer20,
    eMidLayer21 = cMidLayer21,
    eMidLayer22 = cMidLayer22,
    eMidLayer23 = cMidLayer23,
    eMidLayer24 = cMidLayer24,
    eMidLayer25 = cMidLayer25,
    eMidLayer26 = cMidLayer26,
    eMidLayer27 = cMidLayer27,
    eMidLayer28 = cMidLayer28,
    eMidLayer29 = cMidLayer29,
    eMidLayer3 = cMidLayer3,
    eMidLayer30 = cMidLayer30,
    eMidLayer4 = cMidLayer4,
    eMidLayer5 = cMidLayer5,
    eMidLayer6 = cMidLayer6,
    eMidLayer7 = cMidLayer7,
    eMidLayer8 = cMidLayer8,
    eMidLayer9 = cMidLayer9,
    /// <summary>
    /// eMidLayers equals cV7_MidLayers, which is 87.
    /// </summary>
    eMidLayers = cV7_MidLayers,
    eMultiLayer = cMultiLayer,
    eNoLayer = cNoLayer,
    ePadHoleLayer = cPadHoleLayer,
    eSignalLayers = cSignalLayers,
    eTopLayer = cTopLayer,
    eTopOverlay = cTopOverlay,
    eTopPadLayer = cTopPadMasterPlot,
    eTopPaste = cTopPaste,
    eTopSolder = cTopSolder,
    eViaHoleLayer = cViaHoleLayer,
}


/// <summary>
///  TLayer Name Display Mode
/// </summary>
public enum TLayerNameDisplayMode : byte
{
    eLayerNameDisplay_Short = 0,
    eLayerNameDisplay_Medium = 1,
    eLayerNameDisplay_Long = 2
}


/// <summary>
///  TLayer Partition
/// </summary>
public enum TLayerPartition : byte
{
    /// <summary>
    /// Several names here also appear in TLayerConstant with different numbers. For example,
    /// eMidLayers is 2 here but 87 there, and eMechanicalLayers is 5 here but 92 there, so an
    /// integer cast between the two enums does not translate one layer into the other.
    /// </summary>
    eV7_NoLayer = 0,
    eV7_TopLayer = 1,
    eMidLayers = 2,
    eV7_BottomLayer = 3,
    eInternalPlaneLayers = 4,
    eMechanicalLayers = 5,
    eV7_TopOverlay = 6,
    eV7_BottomOverlay = 7,
    eV7_TopPaste = 8,
    eV7_BottomPaste = 9,
    eV7_TopSolder = 10,
    eV7_BottomSolder = 11,
    eV7_DrillGuide = 12,
    eV7_KeepOutLayer = 13,
    eV7_DrillDrawing = 14,
    eV7_MultiLayer = 15,
    eV7_ConnectLayer = 16,
    eV7_BackGroundLayer = 17,
    eV7_DRCErrorLayer = 18,
    eV7_HighlightLayer = 19,
    eV7_GridColor1 = 20,
    eV7_GridColor10 = 21,
    eV7_PadHoleLayer = 22,
    eV7_ViaHoleLayer = 23,
    eV7_TopPadMasterPlot = 24,
    eV7_BottomPadMasterPlot = 25,
    eV7_DRCDetailLayer = 26,
    eMidDielectricLayers = 27,
    eTopCoverlayOutlineLayers = 28,
    eBottomCoverlayOutlineLayers = 29,
    // Names the callers use for these members.
    eConductor = 30,
    /// <summary>
    /// eConductor_M1 to eConductor_M3 take 31 to 33, right after eConductor (30).
    /// </summary>
    eConductor_M1 = 31,
    eConductor_M2 = 32,
    eConductor_M3 = 33,
    eConductor_Top = eV7_TopLayer,
    eDrillDrawing = eV7_DrillDrawing,
    eDrillGuide = eV7_DrillGuide,
    eKeepOut = eV7_KeepOutLayer,
    /// <summary>
    /// The sixteen mechanical names take 34 to 49 in the order they are listed, not in numeric
    /// order of their names. For example, eMechanical10 is 35 and eMechanical2 is 42, so n cannot
    /// be computed from the value here as it can in TLayerConstant.
    /// </summary>
    eMechanical1 = 34,
    eMechanical10 = 35,
    eMechanical11 = 36,
    eMechanical12 = 37,
    eMechanical13 = 38,
    eMechanical14 = 39,
    eMechanical15 = 40,
    eMechanical16 = 41,
    eMechanical2 = 42,
    eMechanical3 = 43,
    eMechanical4 = 44,
    eMechanical5 = 45,
    eMechanical6 = 46,
    eMechanical7 = 47,
    eMechanical8 = 48,
    eMechanical9 = 49,
    eMultiLayer = eV7_MultiLayer,
    /// <summary>
    /// The ePart names take the new values 50 to 79, one each in the listed order, and ePartViaHole
    /// at 79 is the highest value in the enum.
    /// </summary>
    ePartBackground = 50,
    ePartBottom = 51,
    ePartBottomCoverlayOutline = 52,
    ePartBottomOverlay = 53,
    ePartBottomPad = 54,
    ePartBottomPaste = 55,
    ePartBottomSolder = 56,
    ePartConnectLayer = 57,
    ePartDRCDetail = 58,
    ePartDRCError = 59,
    ePartDrillDrawing = 60,
    ePartDrillGuide = 61,
    ePartGridColor1 = 62,
    ePartGridColor10 = 63,
    ePartHighlight = 64,
    ePartKeepOut = 65,
    ePartMechanicalFamily = 66,
    ePartMid = 67,
    ePartMultilayer = 68,
    ePartNone = 69,
    ePartPadHole = 70,
    ePartPlaneFamily = 71,
    ePartTop = 72,
    ePartTopCoverlayOutline = 73,
    ePartTopOverlay = 74,
    ePartTopPad = 75,
    ePartTopPaste = 76,
    ePartTopSolder = 77,
    ePartUnknown = 78,
    ePartViaHole = 79,
    /// <summary>
    /// Both silkscreen names repeat the overlay values 7 and 6.
    /// </summary>
    eSilkscreen_Bottom = eV7_BottomOverlay,
    eSilkscreen_Top = eV7_TopOverlay,
}


/// <summary>
///  TLayer Stack Style
/// </summary>
public enum TLayerStackStyle : byte
{
    /// <summary>
    /// eLayerStack_Pairs (0) is the default style.
    /// </summary>
    eLayerStack_Pairs = 0,
    eLayerStacks_InsidePairs = 1,
    eLayerStackBuildup = 2,
    eLayerStackCustom = 3
}


/// <summary>
///  TLayer Stack Type
/// </summary>
public enum TLayerStackType : byte
{
    /// <summary>
    ///  Board layers, are used when routing
    /// </summary>
    eBoardLayerStack = 0,
    /// <summary>
    ///  Board Region Layer Stack, are used when routing
    /// </summary>
    eBoardRegionLayerStack = 1,
    // Names the callers use for these members: the board's own stack and the other substacks.
    eLayerStack_Normal = eBoardLayerStack,
    /// <summary>
    /// Only two distinct values, 0 and 1, exist, so each of them has two names.
    /// </summary>
    eLayerStack_Temp = eBoardRegionLayerStack,
}


/// <summary>
///  TLengthener Style
/// </summary>
public enum TLengthenerStyle : byte
{
    /// <summary>
    /// The base styles are 0 to 3.
    /// </summary>
    eLengthenerStyle_90 = 0,
    eLengthenerStyle_45 = 1,
    eLengthenerStyle_Round = 2,
    eLengthenerStyle_Mitered90 = 3,
    // Names the callers use for these members.
    eLengthener45Degrees = 4,
    /// <summary>
    /// eLengthener90Degrees (5) is not eLengthenerStyle_90 (0), and eLengthener45Degrees (4) is not
    /// eLengthenerStyle_45 (1). The other two names in this group repeat 3 and 2.
    /// </summary>
    eLengthener90Degrees = 5,
    eLengthenerMitered = eLengthenerStyle_Mitered90,
    eLengthenerRound = eLengthenerStyle_Round,
}


/// <summary>
///  TLogical Drawing Mode
/// </summary>
public enum TLogicalDrawingMode : byte
{
    /// <summary>
    /// There are eight drawing modes, 0 to 7, and eDisplaySolid is the default.
    /// </summary>
    eDisplaySolid = 0,
    eDisplayHollow = 1,
    eDisplaySelected = 2,
    eDisplayDRC = 3,
    eDisplayFocused = 4,
    eDisplayMultiFocused = 5,
    eDisplayHollowDashed = 6,
    eDisplayHollowHatched = 7
}


/// <summary>
///  TMask Expansion Mode
/// </summary>
public enum TMaskExpansionMode : byte
{
    /// <summary>
    /// eMaskExpansionMode_NoMask (0) is the default.
    /// </summary>
    eMaskExpansionMode_NoMask = 0,
    eMaskExpansionMode_Rule = 1,
    eMaskExpansionMode_Manual = 2
}


/// <summary>
///  TMaterial Hatch Style
/// </summary>
public enum TMaterialHatchStyle : byte
{
    /// <summary>
    /// hsNone (0) is the default, and hsLocked (6) is the last value.
    /// </summary>
    hsNone = 0,
    hsVertical = 1,
    hsHorizontal = 2,
    hsDiagMain = 3,
    hsDiagSecond = 4,
    hsCross = 5,
    hsLocked = 6
}


/// <summary>
///  TMechanical Layer Kind
/// </summary>
public enum TMechanicalLayerKind : byte
{
    /// <summary>
    /// The ml names take 0 to 36 with no gaps, and mlUndefined is 0.
    /// </summary>
    mlUndefined = 0,
    mlAssemblyTop = 1,
    mlAssemblyBottom = 2,
    mlAssemblyNotes = 3,
    mlBoard = 4,
    mlCoatingTop = 5,
    mlCoatingBottom = 6,
    mlComponentCenterTop = 7,
    mlComponentCenterBottom = 8,
    mlComponentOutlineTop = 9,
    mlComponentOutlineBottom = 10,
    mlCourtyardTop = 11,
    mlCourtyardBottom = 12,
    mlDesignatorTop = 13,
    mlDesignatorBottom = 14,
    mlDimensions = 15,
    mlDimensionsTop = 16,
    mlDimensionsBottom = 17,
    mlFabNotes = 18,
    mlGluePointsTop = 19,
    mlGluePointsBottom = 20,
    mlGoldPlatingTop = 21,
    mlGoldPlatingBottom = 22,
    mlValueTop = 23,
    mlValueBottom = 24,
    mlVCut = 25,
    ml3DBodyTop = 26,
    ml3DBodyBottom = 27,
    mlRouteToolPath = 28,
    mlSheet = 29,
    mlBoardShape = 30,
    mlOverlayTop = 31,
    mlOverlayBottom = 32,
    mlSolderTop = 33,
    mlSolderBottom = 34,
    mlPasteTop = 35,
    mlPasteBottom = 36,
    // Names the callers use for these members.
    eMKBottomAssemblyLayer = 37,
    /// <summary>
    /// The eMK names are new values, 37 to 42.
    /// </summary>
    eMKBottomDrillDrawing = 38,
    eMKBottomDrillLayer = 39,
    eMKTopAssemblyLayer = 40,
    eMKTopDrillDrawing = 41,
    eMKTopDrillLayer = 42,
    eMechanicalLayerKind_3DBodyBottom = ml3DBodyBottom,
    eMechanicalLayerKind_3DBodyTop = ml3DBodyTop,
    /// <summary>
    /// eMechanicalLayerKind_3DBottomBody and eMechanicalLayerKind_3DBodyBottom both equal
    /// ml3DBodyBottom (27), so either spelling matches the same value.
    /// </summary>
    eMechanicalLayerKind_3DBottomBody = ml3DBodyBottom,
    eMechanicalLayerKind_3DTopBody = ml3DBodyTop,
    eMechanicalLayerKind_AssemblyNotes = mlAssemblyNotes,
    eMechanicalLayerKind_Board = mlBoard,
    eMechanicalLayerKind_BoardShape = mlBoardShape,
    /// <summary>
    /// This name takes its own value, 43, and is not mlSolderBottom (34), whereas
    /// eMechanicalLayerKind_TopSolder does equal mlSolderTop (33).
    /// </summary>
    eMechanicalLayerKind_BootomSolder = 43,
    eMechanicalLayerKind_BottomAssembly = mlAssemblyBottom,
    eMechanicalLayerKind_BottomCoating = mlCoatingBottom,
    eMechanicalLayerKind_BottomComponentCenter = mlComponentCenterBottom,
    eMechanicalLayerKind_BottomComponentOutline = mlComponentOutlineBottom,
    eMechanicalLayerKind_BottomCourtyard = mlCourtyardBottom,
    eMechanicalLayerKind_BottomDesignator = mlDesignatorBottom,
    eMechanicalLayerKind_BottomDimensions = mlDimensionsBottom,
    eMechanicalLayerKind_BottomGluePoints = mlGluePointsBottom,
    eMechanicalLayerKind_BottomGoldPlating = mlGoldPlatingBottom,
    eMechanicalLayerKind_BottomOverlay = mlOverlayBottom,
    eMechanicalLayerKind_BottomValue = mlValueBottom,
    eMechanicalLayerKind_BottompPaste = mlPasteBottom,
    eMechanicalLayerKind_Dimensions = mlDimensions,
    eMechanicalLayerKind_FabricationNotes = mlFabNotes,
    /// <summary>
    /// eMechanicalLayerKind_None (44) is not the zero default; the value 0 is mlUndefined, which
    /// eMechanicalLayer_Undefined also names.
    /// </summary>
    eMechanicalLayerKind_None = 44,
    eMechanicalLayerKind_Route = mlRouteToolPath,
    eMechanicalLayerKind_Sheet = mlSheet,
    eMechanicalLayerKind_Signal = 45,
    eMechanicalLayerKind_TopAssembly = mlAssemblyTop,
    eMechanicalLayerKind_TopCoating = mlCoatingTop,
    eMechanicalLayerKind_TopComponentCenter = mlComponentCenterTop,
    eMechanicalLayerKind_TopComponentOutline = mlComponentOutlineTop,
    eMechanicalLayerKind_TopCourtyard = mlCourtyardTop,
    eMechanicalLayerKind_TopDesignator = mlDesignatorTop,
    eMechanicalLayerKind_TopDimensions = mlDimensionsTop,
    eMechanicalLayerKind_TopGluePoints = mlGluePointsTop,
    eMechanicalLayerKind_TopGoldPlating = mlGoldPlatingTop,
    eMechanicalLayerKind_TopOverlay = mlOverlayTop,
    eMechanicalLayerKind_TopPaste = mlPasteTop,
    eMechanicalLayerKind_TopSolder = mlSolderTop,
    eMechanicalLayerKind_TopValue = mlValueTop,
    eMechanicalLayerKind_V_Cut = mlVCut,
    eMechanicalLayerKind_ValueBottom = mlValueBottom,
    eMechanicalLayerKind_ValueTop = mlValueTop,
    eMechanicalLayer_3DBodyBottom = ml3DBodyBottom,
    eMechanicalLayer_3DBodyTop = ml3DBodyTop,
    eMechanicalLayer_AssemblyBottom = mlAssemblyBottom,
    eMechanicalLayer_AssemblyNotes = mlAssemblyNotes,
    eMechanicalLayer_AssemblyTop = mlAssemblyTop,
    eMechanicalLayer_Board = mlBoard,
    eMechanicalLayer_BoardShape = mlBoardShape,
    eMechanicalLayer_CoatingBottom = mlCoatingBottom,
    eMechanicalLayer_CoatingTop = mlCoatingTop,
    eMechanicalLayer_ComponentCenterBottom = mlComponentCenterBottom,
    eMechanicalLayer_ComponentCenterTop = mlComponentCenterTop,
    eMechanicalLayer_ComponentOutlineBottom = mlComponentOutlineBottom,
    eMechanicalLayer_ComponentOutlineTop = mlComponentOutlineTop,
    eMechanicalLayer_CourtyardBottom = mlCourtyardBottom,
    eMechanicalLayer_CourtyardTop = mlCourtyardTop,
    eMechanicalLayer_DesignatorBottom = mlDesignatorBottom,
    eMechanicalLayer_DesignatorTop = mlDesignatorTop,
    eMechanicalLayer_Dimensions = mlDimensions,
    eMechanicalLayer_DimensionsBottom = mlDimensionsBottom,
    eMechanicalLayer_DimensionsTop = mlDimensionsTop,
    eMechanicalLayer_FabNotes = mlFabNotes,
    eMechanicalLayer_GlueBottom = mlGluePointsBottom,
    eMechanicalLayer_GluePointsBottom = mlGluePointsBottom,
    eMechanicalLayer_GluePointsTop = mlGluePointsTop,
    eMechanicalLayer_GlueTop = mlGluePointsTop,
    eMechanicalLayer_GoldBottom = mlGoldPlatingBottom,
    eMechanicalLayer_GoldPlatingBottom = mlGoldPlatingBottom,
    eMechanicalLayer_GoldPlatingTop = mlGoldPlatingTop,
    eMechanicalLayer_GoldTop = mlGoldPlatingTop,
    /// <summary>
    /// eMechanicalLayer_LinkToSheet (46), eMechanicalLayer_Other (47) and eMechanicalLayer_Unknown
    /// (48) are new values, and 48 is the highest in the enum.
    /// </summary>
    eMechanicalLayer_LinkToSheet = 46,
    eMechanicalLayer_Other = 47,
    eMechanicalLayer_RouteToolPath = mlRouteToolPath,
    eMechanicalLayer_Sheet = mlSheet,
    eMechanicalLayer_Undefined = mlUndefined,
    eMechanicalLayer_Unknown = 48,
    eMechanicalLayer_VCut = mlVCut,
    eMechanicalLayer_ValueBottom = mlValueBottom,
    eMechanicalLayer_ValueTop = mlValueTop,
}


/// <summary>
///  TMechanical Layer Pair
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TMechanicalLayerPair
{
    /// <summary>
    /// The two layers are stored by value in order, Layer1 first. Nothing in the struct requires
    /// them to differ or to be in any particular order.
    /// </summary>
    public Basic.TV7_Layer Layer1;
    public Basic.TV7_Layer Layer2;
}


/// <summary>
///  TMechanical Layer Pair Kind
/// </summary>
public enum TMechanicalLayerPairKind : byte
{
    /// <summary>
    /// The mlp names take 0 to 14, with mlpUndefined as 0.
    /// </summary>
    mlpUndefined = 0,
    mlpAssembly = 1,
    mlpCoating = 2,
    mlpComponentCenter = 3,
    mlpComponentOutline = 4,
    mlpCourtyard = 5,
    mlpDesignator = 6,
    mlpDimensions = 7,
    mlpGluePoints = 8,
    mlpGoldPlating = 9,
    mlpValue = 10,
    mlp3DBody = 11,
    mlpOverlay = 12,
    mlpSolder = 13,
    mlpPaste = 14,
    // Names the callers use for these members.
    e3DBodyPair = mlp3DBody,
    eAssemblyPair = mlpAssembly,
    eCoatingPair = mlpCoating,
    eComponentCenterPair = mlpComponentCenter,
    eComponentOutlinePair = mlpComponentOutline,
    eCourtyardPair = mlpCourtyard,
    eDesignatorPair = mlpDesignator,
    eDimensionsPair = mlpDimensions,
    /// <summary>
    /// eEpoxySpotPair (15) is the first of the new values; they run up to ePrimitivesPair (30), and
    /// every other name in this group repeats an mlp value.
    /// </summary>
    eEpoxySpotPair = 15,
    eGoldPlatingPair = mlpGoldPlating,
    eMLPK_LayerPair = 16,
    eMLPK_LayerSet = 17,
    eMLPK_Undefined = mlpUndefined,
    eMaskSolderPair = 18,
    eMechanicalLayerPairKind_NonElectrical = 19,
    eMechanicalLayerPairNone = 20,
    eMechanicalLayerPairOther = 21,
    ePair3DBody = mlp3DBody,
    ePairAssembly = mlpAssembly,
    ePairCarbon = 22,
    ePairCoating = mlpCoating,
    ePairComponentCenter = mlpComponentCenter,
    ePairComponentOutline = mlpComponentOutline,
    ePairCourtyard = mlpCourtyard,
    ePairDesignator = mlpDesignator,
    ePairDimensionDrawingLayers = 23,
    ePairDimensions = mlpDimensions,
    ePairGlue = mlpGluePoints,
    ePairGold = mlpGoldPlating,
    ePairKind_Drill = 24,
    ePairKind_Holes = 25,
    ePairKind_Top_Bottom = 26,
    ePairKind_Unspecified = 27,
    ePairPasteMask = 28,
    ePairUnknown = 29,
    ePairValue = mlpValue,
    ePastePair = mlpPaste,
    ePrimitivesPair = 30,
    eValuePair = mlpValue,
}


/// <summary>
///  TMechanical Layer ToKindItem
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TMechanicalLayerToKindItem
{
    /// <summary>
    /// With Pack = 1, Kind, which is one byte because TMechanicalLayerKind is byte-backed, follows
    /// Layer directly with no padding between them.
    /// </summary>
    public Basic.TV7_Layer Layer;
    public TMechanicalLayerKind Kind;
}


/// <summary>
///  TMicrostripe Options
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct TMicrostripeOptions
{
    /// <summary>
    /// The struct holds two doubles in sequence, InsideMiter first, for 16 bytes in total.
    /// </summary>
    public double InsideMiter;
    public double OutsideMiter;
}


/// <summary>
///  TMirror Operation
/// </summary>
public enum TMirrorOperation : byte
{
    /// <summary>
    /// eHMirror is 0 and is therefore the default.
    /// </summary>
    eHMirror = 0,
    eVMirror = 1
}


/// <summary>
///  TModel Display Mode
/// </summary>
public enum TModelDisplayMode : byte
{
    /// <summary>
    /// dmNotAssigned is 4 and not 0, so an unset field reads as dmSolid rather than as not
    /// assigned.
    /// </summary>
    dmSolid = 0,
    dmTransparent = 1,
    dmWireframe = 2,
    dmHide = 3,
    dmNotAssigned = 4
}


/// <summary>
///  TModel Source
/// </summary>
public enum TModelSource : byte
{
    /// <summary>
    /// eModelSource_Undefined is 0 and is the default.
    /// </summary>
    eModelSource_Undefined = 0,
    eModelSource_File = 1,
    eModelsource_Vault = 2
}


/// <summary>
///  TMouse Mode
/// </summary>
public enum TMouseMode : byte
{
    /// <summary>
    /// eMouseMode_None (0) is the default.
    /// </summary>
    eMouseMode_None = 0,
    eMouseMode_ClickDown = 1,
    eMouseMode_ClickAndHold = 2,
    eMouseMode_ClickUp = 3
}


/// <summary>
///  TNet Classification
/// </summary>
public enum TNetClassification : byte
{
    /// <summary>
    /// eDiffPairNet is 0, so it is the value of an unset classification.
    /// </summary>
    eDiffPairNet = 0,
    eSameLengthRule = 1,
    eSameMatchedLengthRule = 2,
    eSameNetClass = 3,
    eOtherBoardNets = 4
}


/// <summary>
///  TNet Line Mode
/// </summary>
public enum TNetLineMode : byte
{
    /// <summary>
    /// NetLineMode_Off (0) is the default.
    /// </summary>
    NetLineMode_Off = 0,
    NetLineMode_PadToPad = 1,
    NetLineMode_Reconnection = 2
}


/// <summary>
///  TNet Scope
/// </summary>
public enum TNetScope : byte
{
    /// <summary>
    /// The five scopes are 0 to 4, and eNetScope_DifferentNetsOnly is the default.
    /// </summary>
    eNetScope_DifferentNetsOnly = 0,
    eNetScope_SameNetOnly = 1,
    eNetScope_AnyNet = 2,
    eNetScope_DifferentDiffPairsOnly = 3,
    eNetScope_SameDiffPairOnly = 4,
    // Names the callers use for these members.
    eNetScope_DifferentNets = eNetScope_DifferentNetsOnly,
    /// <summary>
    /// These aliases repeat 0, 3 and 4, so no new scope is added.
    /// </summary>
    eNetScope_DifferentPairs = eNetScope_DifferentDiffPairsOnly,
    eNetScope_SameDiffPairs = eNetScope_SameDiffPairOnly,
}


/// <summary>
///  TNet Topology
/// </summary>
public enum TNetTopology : byte
{
    /// <summary>
    /// The seven topologies are 0 to 6, and eNetTopology_Shortest is the default.
    /// </summary>
    eNetTopology_Shortest = 0,
    eNetTopology_Horizontal = 1,
    eNetTopology_Vertical = 2,
    eNetTopology_DaisyChain_Simple = 3,
    eNetTopology_DaisyChain_MidDriven = 4,
    eNetTopology_DaisyChain_Balanced = 5,
    eNetTopology_Starburst = 6,
    // Names the callers use for these members.
    eNetTopology_Daisy_Balanced = eNetTopology_DaisyChain_Balanced,
    /// <summary>
    /// The three Daisy names repeat 5, 4 and 3.
    /// </summary>
    eNetTopology_Daisy_MidDriven = eNetTopology_DaisyChain_MidDriven,
    eNetTopology_Daisy_Simple = eNetTopology_DaisyChain_Simple,
}


/// <summary>
///  TObject Clearance Id
/// </summary>
public enum TObjectClearanceId : byte
{
    /// <summary>
    /// There are fifteen clearance ids, 0 to 14, with no gaps. eObjectClearanceID_Arc is 0 and is
    /// the default.
    /// </summary>
    eObjectClearanceID_Arc = 0,
    eObjectClearanceID_Track = 1,
    eObjectClearanceID_SMDPad = 2,
    eObjectClearanceID_THPad = 3,
    eObjectClearanceID_Via = 4,
    eObjectClearanceID_Fill = 5,
    eObjectClearanceID_Poly = 6,
    eObjectClearanceID_Region = 7,
    eObjectClearanceID_Text = 8,
    eObjectClearanceID_Hole = 9,
    eObjectClearanceID_OutlineEdge = 10,
    eObjectClearanceID_CavityEdge = 11,
    eObjectClearanceID_CutoutEdge = 12,
    eObjectClearanceID_SplitBarrier = 13,
    eObjectClearanceID_SplitContinuation = 14
}


/// <summary>
///  TObject Creation Mode
/// </summary>
public enum TObjectCreationMode : byte
{
    /// <summary>
    /// eCreate_Default is 0 and is the default creation mode.
    /// </summary>
    eCreate_Default = 0,
    eCreate_GlobalCopy = 1
}


/// <summary>
///  TObject Id
/// </summary>
public enum TObjectId : byte
{
    /// <summary>
    /// There are 27 object ids, 0 to 26, with no gaps, and eNoObject is the zero default. An
    /// unchecked cast from a larger int keeps only the low byte; for example, 258 becomes 2, which
    /// is ePadObject.
    /// </summary>
    eNoObject = 0,
    eArcObject = 1,
    ePadObject = 2,
    eViaObject = 3,
    eTrackObject = 4,
    eTextObject = 5,
    eFillObject = 6,
    eConnectionObject = 7,
    eNetObject = 8,
    eComponentObject = 9,
    ePolyObject = 10,
    eRegionObject = 11,
    eComponentBodyObject = 12,
    eDimensionObject = 13,
    eCoordinateObject = 14,
    eClassObject = 15,
    eRuleObject = 16,
    eFromToObject = 17,
    eDifferentialPairObject = 18,
    eViolationObject = 19,
    eEmbeddedObject = 20,
    eEmbeddedBoardObject = 21,
    eSplitPlaneObject = 22,
    eTraceObject = 23,
    eSpareViaObject = 24,
    eBoardObject = 25,
    eBoardOutlineObject = 26
}


/// <summary>
///  TOptions Object Id
/// </summary>
public enum TOptionsObjectId : byte
{
    /// <summary>
    /// The fifteen options ids are 0 to 14, and eAbstractOptions is the default.
    /// </summary>
    eAbstractOptions = 0,
    eOutputOptions = 1,
    ePrinterOptions = 2,
    eGerberOptions = 3,
    eAdvancedPlacerOptions = 4,
    eDesignRuleCheckerOptions = 5,
    eSpecctraRouterOptions = 6,
    eAdvancedRouterOptions = 7,
    eEngineeringChangeOrderOptions = 8,
    eInteractiveRoutingOptions = 9,
    eSystemOptions = 10,
    ePinSwapOptions = 11,
    eEdgeLayoutOptions = 12,
    eSplitpPlaneDRCOptions = 13,
    eTestpointOptions = 14
}


/// <summary>
///  TOutput Driver Type
/// </summary>
public enum TOutputDriverType : byte
{
    /// <summary>
    /// eUnknownDriver (0) is the default.
    /// </summary>
    eUnknownDriver = 0,
    eCylelorGerber = 1,
    eCylelorPlot_Composite = 2,
    eCylelorPlot_Final = 3,
    eStandardDriver_Composite = 4,
    eStandardDriver_Final = 5
}


/// <summary>
///  TOutput Port
/// </summary>
public enum TOutputPort : byte
{
    /// <summary>
    /// The COM port number is the value plus 1; for example, eOutputPortCom3 is 2. eOutputPortFile
    /// (4) follows the four ports.
    /// </summary>
    eOutputPortCom1 = 0,
    eOutputPortCom2 = 1,
    eOutputPortCom3 = 2,
    eOutputPortCom4 = 3,
    eOutputPortFile = 4
}


/// <summary>
///  TOverlay Texture
/// </summary>
public enum TOverlayTexture : byte
{
    /// <summary>
    /// otNone (0) is the default texture.
    /// </summary>
    otNone = 0,
    otDRC = 1,
    otMergeAdd = 2,
    otMergeRemove = 3,
    otMergeHeadAdd = 4,
    otMergeHeadRemove = 5,
    otMergeWorkingAdd = 6,
    otMergeWorkingRemove = 7
}


/// <summary>
///  TPCBMesh ViewMode
/// </summary>
public enum TPCBMeshViewMode : byte
{
    /// <summary>
    /// eShowBoth is its own value, 2, and not eShowIn2D | eShowIn3D, which gives 0 | 1 = 1.
    /// </summary>
    eShowIn2D = 0,
    eShowIn3D = 1,
    eShowBoth = 2,
    eHideBoth = 3
}


/// <summary>
///  TPCBView Mode
/// </summary>
public enum TPCBViewMode : byte
{
    /// <summary>
    /// vmGeneralPCB is 0 and is the default view mode.
    /// </summary>
    vmGeneralPCB = 0,
    vmEditBoardOutline = 1
}


/// <summary>
///  TPCB_Document Painter Mode
/// </summary>
public enum TPCB_DocumentPainterMode : byte
{
    /// <summary>
    /// eDocumentPainterMode_Selectable (0) is the default.
    /// </summary>
    eDocumentPainterMode_Selectable = 0,
    eDocumentPainterMode_2D = 1,
    eDocumentPainterMode_3D = 2
}


/// <summary>
///  TPCB_PadVia Libary EnumProc
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
public delegate void TPCB_PadViaLibaryEnumProc([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_PadViaLibrary ALibrary);


/// <summary>
///  TPCB_ShapeEdge Type
/// </summary>
public enum TPCB_ShapeEdgeType : byte
{
    /// <summary>
    /// The five edge types are 0 to 4, and etLine is the default.
    /// </summary>
    etLine = 0,
    etCircle = 1,
    etEllipse = 2,
    etParabola = 3,
    etBSpline = 4
}


/// <summary>
///  TPad Mode
/// </summary>
public enum TPadMode : byte
{
    /// <summary>
    /// ePadMode_Simple (0) is the default pad mode.
    /// </summary>
    ePadMode_Simple = 0,
    ePadMode_LocalStack = 1,
    ePadMode_ExternalStack = 2
}


/// <summary>
///  TPadVia Thermal ReliefData
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TPadViaThermalReliefData
{
    /// <summary>
    /// With Pack = 1, each field starts immediately after the previous one with no alignment
    /// padding, so the offsets of the int fields depend on the sizes of the three enum types that
    /// precede them.
    /// </summary>
    public TThermalReliefDefinedType DefinedType;
    public TPlaneConnectStyle ConnectStyle;
    /// <summary>
    /// Both widths are signed ints, so nothing in the struct prevents negative values.
    /// </summary>
    public int AirGapWidth;
    public int ConductorWidth;
    /// <summary>
    /// Rotation lies between the two int widths and Entries, and it is packed with no gap on either
    /// side.
    /// </summary>
    public TPolygonReliefAngle Rotation;
    /// <summary>
    ///  Number of spokes in ReliefPads &amp; ReliefVias
    /// </summary>
    public uint Entries;
    /// <summary>
    /// Expansion is the last field and is stored right after Entries with no padding.
    /// </summary>
    public int Expansion;
}


/// <summary>
///  TPadVia Thermal ReliefData Type
/// </summary>
public enum TPadViaThermalReliefDataType : byte
{
    /// <summary>
    /// trtFromRule is 0, so an unset value reads as taking its data from a rule.
    /// </summary>
    trtFromRule = 0,
    trtManual = 1
}


/// <summary>
///  TPadVia Thermal ReliefItem
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TPadViaThermalReliefItem
{
    /// <summary>
    ///  For which layer the item belongs to
    /// </summary>
    public Basic.TV7_Layer ThermalReliefLayer;
    /// <summary>
    ///  A data for the thermal relief
    /// </summary>
    public TPadViaThermalReliefData ThermalReliefData;
}

}
