/*
 * Declares managed counterparts of PCB editor types: a short-backed attribute enum, a set of
 * byte-backed option enums, and two sequential structs that can be passed to native code through
 * the marshaller. None of these types has behaviour; callers store, compare and cast the values.
 * The fixed numbers are the contract, so reordering or renumbering any member changes what
 * existing stored values mean. Several enums end with alias members that give an earlier member's
 * value a second name, while a few members in those alias blocks carry new numbers of their own.
 * The two structs depend on field order and explicit bool widths for their native layout.
 */
using System;
using System.Runtime.InteropServices;

namespace xPCBTypes
{
	/// <summary>
	/// The short backing holds every value up to 32767, and the highest value used here is 406.
	/// Members 0 through 340 run without gaps in declaration order, so casting each number from 0
	/// to 340 to this type lands on an ePrimitiveAttribute member every time. Values 341 to 406
	/// exist only under eAttr names further down.
	/// </summary>
	public enum TPrimitiveAttribute : short
	{
		/// <summary>
		/// This member is zero, so default(TPrimitiveAttribute), a fresh array element or an unset
		/// field of this type reads as ObjectKind rather than as a missing value.
		/// </summary>
		ePrimitiveAttribute_ObjectKind = 0,
		ePrimitiveAttribute_StringType = 1,
		ePrimitiveAttribute_Layer = 2,
		ePrimitiveAttribute_Restricted = 3,
		ePrimitiveAttribute_Net = 4,
		ePrimitiveAttribute_Component = 5,
		/// <summary>
		/// X1, Y1, X2 and Y2 take 6 to 9 in that order. Each X value is therefore even, and the Y
		/// that follows it is one higher.
		/// </summary>
		ePrimitiveAttribute_X1 = 6,
		ePrimitiveAttribute_Y1 = 7,
		ePrimitiveAttribute_X2 = 8,
		ePrimitiveAttribute_Y2 = 9,
		ePrimitiveAttribute_Width = 10,
		ePrimitiveAttribute_Height = 11,
		ePrimitiveAttribute_Keepout = 12,
		/// <summary>
		/// The five keepout restriction members fill 13 to 17, directly after Keepout at 12.
		/// </summary>
		ePrimitiveAttribute_KeepoutRestrictionsVia = 13,
		ePrimitiveAttribute_KeepoutRestrictionsTrack = 14,
		ePrimitiveAttribute_KeepoutRestrictionsCopper = 15,
		ePrimitiveAttribute_KeepoutRestrictionsSMDPad = 16,
		ePrimitiveAttribute_KeepoutRestrictionsTHPad = 17,
		ePrimitiveAttribute_Locked = 18,
		ePrimitiveAttribute_Color = 19,
		ePrimitiveAttribute_NetNodes = 20,
		ePrimitiveAttribute_Hide = 21,
		ePrimitiveAttribute_Name = 22,
		ePrimitiveAttribute_NameOn = 23,
		ePrimitiveAttribute_PolygonAutoName = 24,
		ePrimitiveAttribute_ComponentComment = 25,
		ePrimitiveAttribute_ComponentCommentOn = 26,
		ePrimitiveAttribute_ComponentStringsLocked = 27,
		ePrimitiveAttribute_ComponentFlippedOnLayer = 28,
		ePrimitiveAttribute_ComponentType = 29,
		ePrimitiveAttribute_Footprint = 30,
		ePrimitiveAttribute_ChannelOffset = 31,
		ePrimitiveAttribute_Rotation = 32,
		ePrimitiveAttribute_LockPrimitives = 33,
		ePrimitiveAttribute_StringText = 34,
		ePrimitiveAttribute_TextHeight = 35,
		ePrimitiveAttribute_TextWidth = 36,
		ePrimitiveAttribute_Font = 37,
		ePrimitiveAttribute_AutoPosition = 38,
		ePrimitiveAttribute_Mirror = 39,
		/// <summary>
		/// ViaDiameter starts a run from 40 to 47. The run mixes hole diameter and tolerances,
		/// Pad_PinLength at 44, and the via start, stop and drill pair members. Pad_PinLength
		/// therefore sits apart from the per-layer pad block that starts at 128.
		/// </summary>
		ePrimitiveAttribute_ViaDiameter = 40,
		ePrimitiveAttribute_HoleDiameter = 41,
		ePrimitiveAttribute_HolePositiveTolerance = 42,
		ePrimitiveAttribute_HoleNegativeTolerance = 43,
		ePrimitiveAttribute_Pad_PinLength = 44,
		ePrimitiveAttribute_ViaStartLayer = 45,
		ePrimitiveAttribute_ViaStopLayer = 46,
		ePrimitiveAttribute_ViaDrillPair = 47,
		/// <summary>
		/// Testpoint members pair up from 48 to 53. Each top member is on an even value and its
		/// bottom partner is on the next odd value, for example FabTestpointTop 50 and
		/// FabTestpointBottom 51.
		/// </summary>
		ePrimitiveAttribute_TestpointTop = 48,
		ePrimitiveAttribute_TestpointBottom = 49,
		ePrimitiveAttribute_FabTestpointTop = 50,
		ePrimitiveAttribute_FabTestpointBottom = 51,
		ePrimitiveAttribute_AssyTestpointTop = 52,
		ePrimitiveAttribute_AssyTestpointBottom = 53,
		/// <summary>
		/// Solder mask members occupy 54 through 62 without gaps. The paste mask members follow at
		/// 65 to 67, after the two pad members at 63 and 64.
		/// </summary>
		ePrimitiveAttribute_SolderMaskTentingTop = 54,
		ePrimitiveAttribute_SolderMaskTentingBottom = 55,
		ePrimitiveAttribute_SolderMaskOverride = 56,
		ePrimitiveAttribute_UseSeparateSolderMaskExpansion = 57,
		ePrimitiveAttribute_SolderMaskExpansion = 58,
		ePrimitiveAttribute_SolderMaskExpansionTop = 59,
		ePrimitiveAttribute_SolderMaskExpansionBottom = 60,
		ePrimitiveAttribute_SolderMaskExpansionMode = 61,
		ePrimitiveAttribute_SolderMaskExpansionFromHoleEdge = 62,
		ePrimitiveAttribute_PadElectricalType = 63,
		ePrimitiveAttribute_PadIsPlated = 64,
		ePrimitiveAttribute_PasteMaskOverride = 65,
		ePrimitiveAttribute_PasteMaskExpansion = 66,
		ePrimitiveAttribute_PasteMaskExpansionMode = 67,
		ePrimitiveAttribute_ArcRadius = 68,
		ePrimitiveAttribute_ArcStartAngle = 69,
		ePrimitiveAttribute_ArcStopAngle = 70,
		ePrimitiveAttribute_CoordinateDimensionSize = 71,
		ePrimitiveAttribute_CoordinateDimensionLineWidth = 72,
		ePrimitiveAttribute_CoordinateDimensionUnitStyle = 73,
		/// <summary>
		/// Polygon pour settings take 74 to 85 in one run. PolygonAutoName at 24 and
		/// PolygonCopperIsModified at 319 lie outside that run.
		/// </summary>
		ePrimitiveAttribute_PolygonPourOverSameNet = 74,
		ePrimitiveAttribute_PolygonRemoveDeadCopper = 75,
		ePrimitiveAttribute_PolygonGridSize = 76,
		ePrimitiveAttribute_PolygonTrackWidth = 77,
		ePrimitiveAttribute_PolygonHatchingStyle = 78,
		ePrimitiveAttribute_PolygonSurroundPads = 79,
		ePrimitiveAttribute_PolygonMinimumPrimitiveSize = 80,
		ePrimitiveAttribute_PolygonRemoveIslandsByArea = 81,
		ePrimitiveAttribute_PolygonIslandAreaThreshold = 82,
		ePrimitiveAttribute_PolygonRemoveNarrowNecks = 83,
		ePrimitiveAttribute_PolygonNeckWidthThreshold = 84,
		ePrimitiveAttribute_PolygonArcApproximation = 85,
		/// <summary>
		/// Rule members span 86 to 95. ClassType and ClassMembers at 93 and 94 sit inside the run,
		/// before RuleCategory.
		/// </summary>
		ePrimitiveAttribute_RuleEnabled = 86,
		ePrimitiveAttribute_RulePriority = 87,
		ePrimitiveAttribute_RuleScope1 = 88,
		ePrimitiveAttribute_RuleScope2 = 89,
		ePrimitiveAttribute_RuleAttributes = 90,
		ePrimitiveAttribute_RuleComment = 91,
		ePrimitiveAttribute_RuleType = 92,
		ePrimitiveAttribute_ClassType = 93,
		ePrimitiveAttribute_ClassMembers = 94,
		ePrimitiveAttribute_RuleCategory = 95,
		/// <summary>
		/// Violation members take 96 to 98, and FromToPad1 and FromToPad2 follow at 99 and 100.
		/// </summary>
		ePrimitiveAttribute_ViolatingPrimitive1 = 96,
		ePrimitiveAttribute_ViolatingPrimitive2 = 97,
		ePrimitiveAttribute_ViolationDescription = 98,
		ePrimitiveAttribute_FromToPad1 = 99,
		ePrimitiveAttribute_FromToPad2 = 100,
		ePrimitiveAttribute_PositiveNet = 101,
		ePrimitiveAttribute_NegativeNet = 102,
		ePrimitiveAttribute_GatherControl = 103,
		ePrimitiveAttribute_PadStackSettings = 104,
		/// <summary>
		/// Dimension and leader members form one unbroken run from 105 to 126.
		/// </summary>
		ePrimitiveAttribute_DimensionTextFormat = 105,
		ePrimitiveAttribute_DimensionTextUnit = 106,
		ePrimitiveAttribute_DimensionTextPrecision = 107,
		ePrimitiveAttribute_DimensionTextPrefix = 108,
		ePrimitiveAttribute_DimensionTextSuffix = 109,
		ePrimitiveAttribute_DimensionTextLineWidth = 110,
		ePrimitiveAttribute_DimensionTextHeight = 111,
		ePrimitiveAttribute_DimensionTextGap = 112,
		ePrimitiveAttribute_DimensionTextFont = 113,
		ePrimitiveAttribute_DimensionTextPosition = 114,
		ePrimitiveAttribute_DimensionArrowSize = 115,
		ePrimitiveAttribute_DimensionArrowLineWidth = 116,
		ePrimitiveAttribute_DimensionArrowPosition = 117,
		ePrimitiveAttribute_DimensionArrowLength = 118,
		ePrimitiveAttribute_DimensionArrowGap = 119,
		ePrimitiveAttribute_LeaderDimensionDot = 120,
		ePrimitiveAttribute_LeaderDimensionDotSize = 121,
		ePrimitiveAttribute_DimensionExtensionOffset = 122,
		ePrimitiveAttribute_DimensionExtensionLineWidth = 123,
		ePrimitiveAttribute_DimensionExtensionPickGap = 124,
		ePrimitiveAttribute_LeaderDimensionShape = 125,
		ePrimitiveAttribute_RadialDimensionAngularStep = 126,
		/// <summary>
		/// PadstackMode at 127 comes just before the per-layer pad block. That block repeats in
		/// groups of three: Shape, then XSize at Shape plus 1, then YSize at Shape plus 2.
		/// </summary>
		ePrimitiveAttribute_PadstackMode = 127,
		/// <summary>
		/// AllLayers takes 128 to 130 and is the only group in the block that does not name a
		/// single layer.
		/// </summary>
		ePrimitiveAttribute_Pad_AllLayers_Shape = 128,
		ePrimitiveAttribute_Pad_AllLayers_XSize = 129,
		ePrimitiveAttribute_Pad_AllLayers_YSize = 130,
		/// <summary>
		/// TopLayer starts at 131, and MidLayer n starts at 131 plus 3 times n. That gives 134 for
		/// MidLayer1 and 221 for MidLayer30.
		/// </summary>
		ePrimitiveAttribute_Pad_TopLayer_Shape = 131,
		ePrimitiveAttribute_Pad_TopLayer_XSize = 132,
		ePrimitiveAttribute_Pad_TopLayer_YSize = 133,
		ePrimitiveAttribute_Pad_MidLayer1_Shape = 134,
		ePrimitiveAttribute_Pad_MidLayer1_XSize = 135,
		ePrimitiveAttribute_Pad_MidLayer1_YSize = 136,
		ePrimitiveAttribute_Pad_MidLayer2_Shape = 137,
		ePrimitiveAttribute_Pad_MidLayer2_XSize = 138,
		ePrimitiveAttribute_Pad_MidLayer2_YSize = 139,
		ePrimitiveAttribute_Pad_MidLayer3_Shape = 140,
		ePrimitiveAttribute_Pad_MidLayer3_XSize = 141,
		ePrimitiveAttribute_Pad_MidLayer3_YSize = 142,
		ePrimitiveAttribute_Pad_MidLayer4_Shape = 143,
		ePrimitiveAttribute_Pad_MidLayer4_XSize = 144,
		ePrimitiveAttribute_Pad_MidLayer4_YSize = 145,
		ePrimitiveAttribute_Pad_MidLayer5_Shape = 146,
		ePrimitiveAttribute_Pad_MidLayer5_XSize = 147,
		ePrimitiveAttribute_Pad_MidLayer5_YSize = 148,
		ePrimitiveAttribute_Pad_MidLayer6_Shape = 149,
		ePrimitiveAttribute_Pad_MidLayer6_XSize = 150,
		ePrimitiveAttribute_Pad_MidLayer6_YSize = 151,
		ePrimitiveAttribute_Pad_MidLayer7_Shape = 152,
		ePrimitiveAttribute_Pad_MidLayer7_XSize = 153,
		ePrimitiveAttribute_Pad_MidLayer7_YSize = 154,
		ePrimitiveAttribute_Pad_MidLayer8_Shape = 155,
		ePrimitiveAttribute_Pad_MidLayer8_XSize = 156,
		ePrimitiveAttribute_Pad_MidLayer8_YSize = 157,
		ePrimitiveAttribute_Pad_MidLayer9_Shape = 158,
		ePrimitiveAttribute_Pad_MidLayer9_XSize = 159,
		ePrimitiveAttribute_Pad_MidLayer9_YSize = 160,
		/// <summary>
		/// Checking the rule: MidLayer10 Shape is 131 + 3 × 10 = 161, with XSize 162 and YSize 163,
		/// which matches the declared values.
		/// </summary>
		ePrimitiveAttribute_Pad_MidLayer10_Shape = 161,
		ePrimitiveAttribute_Pad_MidLayer10_XSize = 162,
		ePrimitiveAttribute_Pad_MidLayer10_YSize = 163,
		ePrimitiveAttribute_Pad_MidLayer11_Shape = 164,
		ePrimitiveAttribute_Pad_MidLayer11_XSize = 165,
		ePrimitiveAttribute_Pad_MidLayer11_YSize = 166,
		ePrimitiveAttribute_Pad_MidLayer12_Shape = 167,
		ePrimitiveAttribute_Pad_MidLayer12_XSize = 168,
		ePrimitiveAttribute_Pad_MidLayer12_YSize = 169,
		ePrimitiveAttribute_Pad_MidLayer13_Shape = 170,
		ePrimitiveAttribute_Pad_MidLayer13_XSize = 171,
		ePrimitiveAttribute_Pad_MidLayer13_YSize = 172,
		ePrimitiveAttribute_Pad_MidLayer14_Shape = 173,
		ePrimitiveAttribute_Pad_MidLayer14_XSize = 174,
		ePrimitiveAttribute_Pad_MidLayer14_YSize = 175,
		ePrimitiveAttribute_Pad_MidLayer15_Shape = 176,
		ePrimitiveAttribute_Pad_MidLayer15_XSize = 177,
		ePrimitiveAttribute_Pad_MidLayer15_YSize = 178,
		ePrimitiveAttribute_Pad_MidLayer16_Shape = 179,
		ePrimitiveAttribute_Pad_MidLayer16_XSize = 180,
		ePrimitiveAttribute_Pad_MidLayer16_YSize = 181,
		ePrimitiveAttribute_Pad_MidLayer17_Shape = 182,
		ePrimitiveAttribute_Pad_MidLayer17_XSize = 183,
		ePrimitiveAttribute_Pad_MidLayer17_YSize = 184,
		ePrimitiveAttribute_Pad_MidLayer18_Shape = 185,
		ePrimitiveAttribute_Pad_MidLayer18_XSize = 186,
		ePrimitiveAttribute_Pad_MidLayer18_YSize = 187,
		ePrimitiveAttribute_Pad_MidLayer19_Shape = 188,
		ePrimitiveAttribute_Pad_MidLayer19_XSize = 189,
		ePrimitiveAttribute_Pad_MidLayer19_YSize = 190,
		ePrimitiveAttribute_Pad_MidLayer20_Shape = 191,
		ePrimitiveAttribute_Pad_MidLayer20_XSize = 192,
		ePrimitiveAttribute_Pad_MidLayer20_YSize = 193,
		ePrimitiveAttribute_Pad_MidLayer21_Shape = 194,
		ePrimitiveAttribute_Pad_MidLayer21_XSize = 195,
		ePrimitiveAttribute_Pad_MidLayer21_YSize = 196,
		ePrimitiveAttribute_Pad_MidLayer22_Shape = 197,
		ePrimitiveAttribute_Pad_MidLayer22_XSize = 198,
		ePrimitiveAttribute_Pad_MidLayer22_YSize = 199,
		ePrimitiveAttribute_Pad_MidLayer23_Shape = 200,
		ePrimitiveAttribute_Pad_MidLayer23_XSize = 201,
		ePrimitiveAttribute_Pad_MidLayer23_YSize = 202,
		ePrimitiveAttribute_Pad_MidLayer24_Shape = 203,
		ePrimitiveAttribute_Pad_MidLayer24_XSize = 204,
		ePrimitiveAttribute_Pad_MidLayer24_YSize = 205,
		ePrimitiveAttribute_Pad_MidLayer25_Shape = 206,
		ePrimitiveAttribute_Pad_MidLayer25_XSize = 207,
		ePrimitiveAttribute_Pad_MidLayer25_YSize = 208,
		ePrimitiveAttribute_Pad_MidLayer26_Shape = 209,
		ePrimitiveAttribute_Pad_MidLayer26_XSize = 210,
		ePrimitiveAttribute_Pad_MidLayer26_YSize = 211,
		ePrimitiveAttribute_Pad_MidLayer27_Shape = 212,
		ePrimitiveAttribute_Pad_MidLayer27_XSize = 213,
		ePrimitiveAttribute_Pad_MidLayer27_YSize = 214,
		ePrimitiveAttribute_Pad_MidLayer28_Shape = 215,
		ePrimitiveAttribute_Pad_MidLayer28_XSize = 216,
		ePrimitiveAttribute_Pad_MidLayer28_YSize = 217,
		ePrimitiveAttribute_Pad_MidLayer29_Shape = 218,
		ePrimitiveAttribute_Pad_MidLayer29_XSize = 219,
		ePrimitiveAttribute_Pad_MidLayer29_YSize = 220,
		ePrimitiveAttribute_Pad_MidLayer30_Shape = 221,
		ePrimitiveAttribute_Pad_MidLayer30_XSize = 222,
		ePrimitiveAttribute_Pad_MidLayer30_YSize = 223,
		/// <summary>
		/// BottomLayer starts at 224, directly after MidLayer30 YSize at 223. The block from 128 to
		/// 226 therefore holds 33 groups of three, or 99 values.
		/// </summary>
		ePrimitiveAttribute_Pad_BottomLayer_Shape = 224,
		ePrimitiveAttribute_Pad_BottomLayer_XSize = 225,
		ePrimitiveAttribute_Pad_BottomLayer_YSize = 226,
		/// <summary>
		/// The two SwapID members and the owner part member take 227 to 229 and close the pad
		/// block.
		/// </summary>
		ePrimitiveAttribute_Pad_SwapID_Pad = 227,
		ePrimitiveAttribute_Pad_SwapID_Part = 228,
		ePrimitiveAttribute_Pad_OwnerPart_ID = 229,
		/// <summary>
		/// Row, column, spacing and origin members take 230 to 234. The eAttr_EmbeddedBoard names
		/// below use separate numbers, 347 to 352, and do not alias these.
		/// </summary>
		ePrimitiveAttribute_RowCount = 230,
		ePrimitiveAttribute_ColCount = 231,
		ePrimitiveAttribute_RowSpacing = 232,
		ePrimitiveAttribute_ColSpacing = 233,
		ePrimitiveAttribute_OriginMode = 234,
		ePrimitiveAttribute_EmbeddedDocumentName = 235,
		ePrimitiveAttribute_RegionKind = 236,
		ePrimitiveAttribute_Region_CavityHeight = 237,
		ePrimitiveAttribute_BodyProjection = 238,
		/// <summary>
		/// TrueType members run from 239 to 245, with LoopRemoval placed at 243 between the italic
		/// and inverted members.
		/// </summary>
		ePrimitiveAttribute_UseTrueTypeFonts = 239,
		ePrimitiveAttribute_TrueTypeFontName = 240,
		ePrimitiveAttribute_TrueTypeFontBold = 241,
		ePrimitiveAttribute_TrueTypeFontItalic = 242,
		ePrimitiveAttribute_LoopRemoval = 243,
		ePrimitiveAttribute_TrueTypeFontInverted = 244,
		ePrimitiveAttribute_TrueTypeFontInvertedBorder = 245,
		ePrimitiveAttribute_EnablePinSwapping = 246,
		ePrimitiveAttribute_EnablePartSwapping = 247,
		/// <summary>
		/// Drill and hole members take 248 to 251. The inverted rectangle and TTF members follow at
		/// 252 to 256.
		/// </summary>
		ePrimitiveAttribute_DrillType = 248,
		ePrimitiveAttribute_HoleType = 249,
		ePrimitiveAttribute_HoleWidth = 250,
		ePrimitiveAttribute_HoleRotation = 251,
		ePrimitiveAttribute_InvRectWidth = 252,
		ePrimitiveAttribute_InvRectHeight = 253,
		ePrimitiveAttribute_UseInvertedRectangle = 254,
		ePrimitiveAttribute_TTFInvertedTextJustify = 255,
		ePrimitiveAttribute_TTFOffsetFromInvertedRect = 256,
		ePrimitiveAttribute_IgnoreViolations = 257,
		/// <summary>
		/// CRPercentage members use one value per layer: AllLayers 258, TopLayer 259, MidLayer n at
		/// 259 plus n, and BottomLayer 290. For example, MidLayer15 is 259 + 15 = 274.
		/// </summary>
		ePrimitiveAttribute_Pad_AllLayers_CRPercentage = 258,
		ePrimitiveAttribute_Pad_TopLayer_CRPercentage = 259,
		ePrimitiveAttribute_Pad_MidLayer1_CRPercentage = 260,
		ePrimitiveAttribute_Pad_MidLayer2_CRPercentage = 261,
		ePrimitiveAttribute_Pad_MidLayer3_CRPercentage = 262,
		ePrimitiveAttribute_Pad_MidLayer4_CRPercentage = 263,
		ePrimitiveAttribute_Pad_MidLayer5_CRPercentage = 264,
		ePrimitiveAttribute_Pad_MidLayer6_CRPercentage = 265,
		ePrimitiveAttribute_Pad_MidLayer7_CRPercentage = 266,
		ePrimitiveAttribute_Pad_MidLayer8_CRPercentage = 267,
		ePrimitiveAttribute_Pad_MidLayer9_CRPercentage = 268,
		ePrimitiveAttribute_Pad_MidLayer10_CRPercentage = 269,
		ePrimitiveAttribute_Pad_MidLayer11_CRPercentage = 270,
		ePrimitiveAttribute_Pad_MidLayer12_CRPercentage = 271,
		ePrimitiveAttribute_Pad_MidLayer13_CRPercentage = 272,
		ePrimitiveAttribute_Pad_MidLayer14_CRPercentage = 273,
		ePrimitiveAttribute_Pad_MidLayer15_CRPercentage = 274,
		ePrimitiveAttribute_Pad_MidLayer16_CRPercentage = 275,
		ePrimitiveAttribute_Pad_MidLayer17_CRPercentage = 276,
		ePrimitiveAttribute_Pad_MidLayer18_CRPercentage = 277,
		ePrimitiveAttribute_Pad_MidLayer19_CRPercentage = 278,
		ePrimitiveAttribute_Pad_MidLayer20_CRPercentage = 279,
		ePrimitiveAttribute_Pad_MidLayer21_CRPercentage = 280,
		ePrimitiveAttribute_Pad_MidLayer22_CRPercentage = 281,
		ePrimitiveAttribute_Pad_MidLayer23_CRPercentage = 282,
		ePrimitiveAttribute_Pad_MidLayer24_CRPercentage = 283,
		ePrimitiveAttribute_Pad_MidLayer25_CRPercentage = 284,
		ePrimitiveAttribute_Pad_MidLayer26_CRPercentage = 285,
		ePrimitiveAttribute_Pad_MidLayer27_CRPercentage = 286,
		ePrimitiveAttribute_Pad_MidLayer28_CRPercentage = 287,
		ePrimitiveAttribute_Pad_MidLayer29_CRPercentage = 288,
		ePrimitiveAttribute_Pad_MidLayer30_CRPercentage = 289,
		/// <summary>
		/// BottomLayer at 290 follows MidLayer30 at 289, so this run holds 33 values from 258 to
		/// 290.
		/// </summary>
		ePrimitiveAttribute_Pad_BottomLayer_CRPercentage = 290,
		/// <summary>
		/// The three 3DVisualization members are ordered override, color, opacity at 291 to 293.
		/// The eAttr_BodyColor3D names below have their own numbers, 343 to 345, in a different
		/// order.
		/// </summary>
		ePrimitiveAttribute_3DVisualizationColorOverride = 291,
		ePrimitiveAttribute_3DVisualizationColor = 292,
		ePrimitiveAttribute_3DVisualizationColorOpacity = 293,
		/// <summary>
		/// TextKind at 294 is followed by the barcode members at 295 to 304.
		/// </summary>
		ePrimitiveAttribute_TextKind = 294,
		ePrimitiveAttribute_TextBarCodeFullWidth = 295,
		ePrimitiveAttribute_TextBarCodeFullHeight = 296,
		ePrimitiveAttribute_TextBarCodeXMargin = 297,
		ePrimitiveAttribute_TextBarCodeYMargin = 298,
		ePrimitiveAttribute_TextBarCodeMinWidth = 299,
		ePrimitiveAttribute_TextBarCodeKind = 300,
		ePrimitiveAttribute_TextBarCodeRenderMode = 301,
		ePrimitiveAttribute_TextBarCodeInverted = 302,
		ePrimitiveAttribute_TextBarCodeFontName = 303,
		ePrimitiveAttribute_TextBarCodeShowText = 304,
		ePrimitiveAttribute_PadJumperID = 305,
		ePrimitiveAttribute_PadXOffset = 306,
		ePrimitiveAttribute_PadYOffset = 307,
		/// <summary>
		/// The 3D model members run from 308 to 317. eAttr_ModelType aliases 308, while the eAttr
		/// model rotation and Z names use new numbers 359 to 362 rather than 309 to 312.
		/// </summary>
		ePrimitiveAttribute_3DModelType = 308,
		ePrimitiveAttribute_RotX = 309,
		ePrimitiveAttribute_RotY = 310,
		ePrimitiveAttribute_RotZ = 311,
		ePrimitiveAttribute_DZ = 312,
		ePrimitiveAttribute_StandoffHeight = 313,
		ePrimitiveAttribute_OverallHeight = 314,
		ePrimitiveAttribute_3DModelCylinderSphereRadius = 315,
		ePrimitiveAttribute_3DModelHeight = 316,
		ePrimitiveAttribute_3DModelChecksum = 317,
		ePrimitiveAttribute_Identifier = 318,
		ePrimitiveAttribute_PolygonCopperIsModified = 319,
		/// <summary>
		/// The accordion members take 320 to 324. Their eAttr aliases drop the Accordion prefix, so
		/// eAttr_Gap equals 322.
		/// </summary>
		ePrimitiveAttribute_AccordionMaxAmplitude = 320,
		ePrimitiveAttribute_AccordionAmplitudeIncrement = 321,
		ePrimitiveAttribute_AccordionGap = 322,
		ePrimitiveAttribute_AccordionGapIncrement = 323,
		ePrimitiveAttribute_AccordionStyle = 324,
		ePrimitiveAttribute_HideJumpers = 325,
		ePrimitiveAttribute_PadViaLibraryName = 326,
		ePrimitiveAttribute_PadViaTemplateName = 327,
		ePrimitiveAttribute_PadViaLinkedToTemplate = 328,
		ePrimitiveAttribute_MultilineText = 329,
		ePrimitiveAttribute_InvertedBorderSpaceType = 330,
		/// <summary>
		/// 340 is the last value reachable under an ePrimitiveAttribute name.
		/// </summary>
		ePrimitiveAttribute_IsWaived = 331,
		ePrimitiveAttribute_WaiveAuthor = 332,
		ePrimitiveAttribute_WaiveReason = 333,
		ePrimitiveAttribute_PadViaCustomThermalProfile = 334,
		ePrimitiveAttribute_PropagationDelay = 335,
		ePrimitiveAttribute_Area = 336,
		ePrimitiveAttribute_CornerMode = 337,
		ePrimitiveAttribute_ChamferFilletSize = 338,
		ePrimitiveAttribute_LineWidth = 339,
		ePrimitiveAttribute_OptimalVoidRotation = 340,
		// Names the callers use for these members.
		eAttr_AmplitudeIncrement = ePrimitiveAttribute_AccordionAmplitudeIncrement,
		eAttr_ArcRadius = ePrimitiveAttribute_ArcRadius,
		eAttr_ArcStartAngle = ePrimitiveAttribute_ArcStartAngle,
		eAttr_ArcStopAngle = ePrimitiveAttribute_ArcStopAngle,
		eAttr_Area = ePrimitiveAttribute_Area,
		/// <summary>
		/// This is the first member with its own number. Non-alias members in this block get the
		/// values 341 to 406, handed out in the alphabetical order of their names, each used once.
		/// Every member here has an explicit value, so moving lines within the block changes no
		/// number.
		/// </summary>
		eAttr_AutoAssignedName = 341,
		eAttr_AutoPosition = ePrimitiveAttribute_AutoPosition,
		eAttr_BarCodeFontName = ePrimitiveAttribute_TextBarCodeFontName,
		eAttr_BarCodeFullHeight = ePrimitiveAttribute_TextBarCodeFullHeight,
		eAttr_BarCodeFullWidth = ePrimitiveAttribute_TextBarCodeFullWidth,
		eAttr_BarCodeInverted = ePrimitiveAttribute_TextBarCodeInverted,
		eAttr_BarCodeMinWidth = ePrimitiveAttribute_TextBarCodeMinWidth,
		eAttr_BarCodeRenderMode = ePrimitiveAttribute_TextBarCodeRenderMode,
		eAttr_BarCodeShowText = ePrimitiveAttribute_TextBarCodeShowText,
		/// <summary>
		/// 342 is its own value and does not equal ePrimitiveAttribute_TextBarCodeKind at 300, so
		/// comparing the two yields false.
		/// </summary>
		eAttr_BarCodeType = 342,
		eAttr_BarCodeXMargin = ePrimitiveAttribute_TextBarCodeXMargin,
		eAttr_BarCodeYMargin = ePrimitiveAttribute_TextBarCodeYMargin,
		/// <summary>
		/// BodyColor3D, BodyColor3DOpacity and BodyColor3DOverride are 343, 344 and 345, following
		/// name order. The ePrimitiveAttribute members at 291 to 293 put the override first.
		/// </summary>
		eAttr_BodyColor3D = 343,
		eAttr_BodyColor3DOpacity = 344,
		eAttr_BodyColor3DOverride = 345,
		eAttr_BodyProjection = ePrimitiveAttribute_BodyProjection,
		eAttr_CavityHeight = ePrimitiveAttribute_Region_CavityHeight,
		eAttr_ChamferFilletSize = ePrimitiveAttribute_ChamferFilletSize,
		eAttr_ChannelOffset = ePrimitiveAttribute_ChannelOffset,
		eAttr_ClassMembers = ePrimitiveAttribute_ClassMembers,
		eAttr_ClassType = ePrimitiveAttribute_ClassType,
		eAttr_Color = ePrimitiveAttribute_Color,
		/// <summary>
		/// 346 is separate from ePrimitiveAttribute_ComponentComment at 25.
		/// </summary>
		eAttr_Comment = 346,
		eAttr_Component = ePrimitiveAttribute_Component,
		eAttr_ComponentFlippedOnLayer = ePrimitiveAttribute_ComponentFlippedOnLayer,
		eAttr_ComponentStringsLocked = ePrimitiveAttribute_ComponentStringsLocked,
		eAttr_ComponentType = ePrimitiveAttribute_ComponentType,
		eAttr_CoordinateDimensionLineWidth = ePrimitiveAttribute_CoordinateDimensionLineWidth,
		eAttr_CoordinateDimensionSize = ePrimitiveAttribute_CoordinateDimensionSize,
		eAttr_CoordinateDimensionUnitStyle = ePrimitiveAttribute_CoordinateDimensionUnitStyle,
		eAttr_CornerMode = ePrimitiveAttribute_CornerMode,
		eAttr_DimensionArrowGap = ePrimitiveAttribute_DimensionArrowGap,
		eAttr_DimensionArrowLength = ePrimitiveAttribute_DimensionArrowLength,
		eAttr_DimensionArrowLineWidth = ePrimitiveAttribute_DimensionArrowLineWidth,
		eAttr_DimensionArrowPosition = ePrimitiveAttribute_DimensionArrowPosition,
		eAttr_DimensionArrowSize = ePrimitiveAttribute_DimensionArrowSize,
		eAttr_DimensionExtensionLineWidth = ePrimitiveAttribute_DimensionExtensionLineWidth,
		eAttr_DimensionExtensionOffset = ePrimitiveAttribute_DimensionExtensionOffset,
		eAttr_DimensionExtensionPickGap = ePrimitiveAttribute_DimensionExtensionPickGap,
		eAttr_DimensionTextFont = ePrimitiveAttribute_DimensionTextFont,
		eAttr_DimensionTextFormat = ePrimitiveAttribute_DimensionTextFormat,
		eAttr_DimensionTextGap = ePrimitiveAttribute_DimensionTextGap,
		eAttr_DimensionTextHeight = ePrimitiveAttribute_DimensionTextHeight,
		eAttr_DimensionTextLineWidth = ePrimitiveAttribute_DimensionTextLineWidth,
		eAttr_DimensionTextPosition = ePrimitiveAttribute_DimensionTextPosition,
		eAttr_DimensionTextPrecision = ePrimitiveAttribute_DimensionTextPrecision,
		eAttr_DimensionTextPrefix = ePrimitiveAttribute_DimensionTextPrefix,
		eAttr_DimensionTextSuffix = ePrimitiveAttribute_DimensionTextSuffix,
		eAttr_DimensionTextUnit = ePrimitiveAttribute_DimensionTextUnit,
		eAttr_DrillPair = ePrimitiveAttribute_ViaDrillPair,
		eAttr_DrillType = ePrimitiveAttribute_DrillType,
		/// <summary>
		/// The six EmbeddedBoard members use 347 to 352 in name order, so ColCount is 347 and
		/// RowSpacing is 352. By contrast, ePrimitiveAttribute_ColCount is 231 and
		/// ePrimitiveAttribute_RowSpacing is 232.
		/// </summary>
		eAttr_EmbeddedBoard_ColCount = 347,
		eAttr_EmbeddedBoard_ColumnSpacing = 348,
		eAttr_EmbeddedBoard_DocumentName = 349,
		eAttr_EmbeddedBoard_OriginMode = 350,
		eAttr_EmbeddedBoard_RowCount = 351,
		eAttr_EmbeddedBoard_RowSpacing = 352,
		eAttr_EnablePartSwapping = ePrimitiveAttribute_EnablePartSwapping,
		eAttr_EnablePinSwapping = ePrimitiveAttribute_EnablePinSwapping,
		/// <summary>
		/// eAttr_FontName aliases the TrueType font name at 240. eAttr_StrokeFont further down has
		/// a new number, 403.
		/// </summary>
		eAttr_FontName = ePrimitiveAttribute_TrueTypeFontName,
		eAttr_Footprint = ePrimitiveAttribute_Footprint,
		eAttr_FromToPad1 = ePrimitiveAttribute_FromToPad1,
		eAttr_FromToPad2 = ePrimitiveAttribute_FromToPad2,
		eAttr_Gap = ePrimitiveAttribute_AccordionGap,
		eAttr_GapIncrement = ePrimitiveAttribute_AccordionGapIncrement,
		eAttr_GatherControl = ePrimitiveAttribute_GatherControl,
		eAttr_Height = ePrimitiveAttribute_Height,
		eAttr_Hide = ePrimitiveAttribute_Hide,
		eAttr_HideJumpers = ePrimitiveAttribute_HideJumpers,
		eAttr_HoleDiameter = ePrimitiveAttribute_HoleDiameter,
		eAttr_HoleNegativeTolerance = ePrimitiveAttribute_HoleNegativeTolerance,
		eAttr_HolePositiveTolerance = ePrimitiveAttribute_HolePositiveTolerance,
		eAttr_HoleRotation = ePrimitiveAttribute_HoleRotation,
		eAttr_HoleType = ePrimitiveAttribute_HoleType,
		eAttr_Identifier = ePrimitiveAttribute_Identifier,
		eAttr_InvertedBorderSpaceType = ePrimitiveAttribute_InvertedBorderSpaceType,
		eAttr_InvertedRectangleHeight = ePrimitiveAttribute_InvRectHeight,
		eAttr_InvertedRectangleWidth = ePrimitiveAttribute_InvRectWidth,
		/// <summary>
		/// InvertedTextBorder is 353, and IsBold, IsCutoutRegion, IsItalic and IsTextInverted
		/// follow at 354 to 357. None of them equals the TrueType bold, italic or inverted members
		/// at 241, 242 and 244.
		/// </summary>
		eAttr_InvertedTextBorder = 353,
		eAttr_InvertedTextJustification = ePrimitiveAttribute_TTFInvertedTextJustify,
		eAttr_IsBold = 354,
		eAttr_IsCutoutRegion = 355,
		eAttr_IsItalic = 356,
		/// <summary>
		/// As an alias, this equals ePrimitiveAttribute_PolygonCopperIsModified at 319.
		/// </summary>
		eAttr_IsModified = ePrimitiveAttribute_PolygonCopperIsModified,
		eAttr_IsTextInverted = 357,
		eAttr_IsWaived = ePrimitiveAttribute_IsWaived,
		eAttr_Keepout = ePrimitiveAttribute_Keepout,
		eAttr_KeepoutRestrictionsCopper = ePrimitiveAttribute_KeepoutRestrictionsCopper,
		eAttr_KeepoutRestrictionsSMDPad = ePrimitiveAttribute_KeepoutRestrictionsSMDPad,
		eAttr_KeepoutRestrictionsTHPad = ePrimitiveAttribute_KeepoutRestrictionsTHPad,
		eAttr_KeepoutRestrictionsTrack = ePrimitiveAttribute_KeepoutRestrictionsTrack,
		eAttr_KeepoutRestrictionsVia = ePrimitiveAttribute_KeepoutRestrictionsVia,
		eAttr_Layer = ePrimitiveAttribute_Layer,
		eAttr_LeaderDimensionDot = ePrimitiveAttribute_LeaderDimensionDot,
		eAttr_LeaderDimensionDotSize = ePrimitiveAttribute_LeaderDimensionDotSize,
		eAttr_LeaderDimensionShape = ePrimitiveAttribute_LeaderDimensionShape,
		eAttr_LockPrimitives = ePrimitiveAttribute_LockPrimitives,
		eAttr_Locked = ePrimitiveAttribute_Locked,
		eAttr_MaxAmplitude = ePrimitiveAttribute_AccordionMaxAmplitude,
		eAttr_Mirror = ePrimitiveAttribute_Mirror,
		eAttr_ModelChecksum = ePrimitiveAttribute_3DModelChecksum,
		/// <summary>
		/// ModelCylinderHeight 358, the three rotation members at 359 to 361 and ModelZ 362 are new
		/// numbers. ModelCylinderSphereRadius and ModelType, on either side of them, alias 315 and
		/// 308.
		/// </summary>
		eAttr_ModelCylinderHeight = 358,
		eAttr_ModelCylinderSphereRadius = ePrimitiveAttribute_3DModelCylinderSphereRadius,
		eAttr_ModelRotationX = 359,
		eAttr_ModelRotationY = 360,
		eAttr_ModelRotationZ = 361,
		eAttr_ModelType = ePrimitiveAttribute_3DModelType,
		eAttr_ModelZ = 362,
		eAttr_Name = ePrimitiveAttribute_Name,
		eAttr_NegativeNet = ePrimitiveAttribute_NegativeNet,
		eAttr_Net = ePrimitiveAttribute_Net,
		eAttr_NetNodes = ePrimitiveAttribute_NetNodes,
		eAttr_ObjectKind = ePrimitiveAttribute_ObjectKind,
		eAttr_OptimalVoidRotation = ePrimitiveAttribute_OptimalVoidRotation,
		eAttr_OverallHeight = ePrimitiveAttribute_OverallHeight,
		eAttr_OwnerPartID = ePrimitiveAttribute_Pad_OwnerPart_ID,
		eAttr_PadElectricalType = ePrimitiveAttribute_PadElectricalType,
		eAttr_PadIsPlated = ePrimitiveAttribute_PadIsPlated,
		/// <summary>
		/// The PadShape aliases are listed in name order, so MidLayer10 comes before MidLayer2.
		/// Each still takes the value of its ePrimitiveAttribute target and keeps the 131 plus 3n
		/// spacing; listing order has no effect on values.
		/// </summary>
		eAttr_PadShape_AllLayers = ePrimitiveAttribute_Pad_AllLayers_Shape,
		eAttr_PadShape_BottomLayer = ePrimitiveAttribute_Pad_BottomLayer_Shape,
		eAttr_PadShape_MidLayer1 = ePrimitiveAttribute_Pad_MidLayer1_Shape,
		eAttr_PadShape_MidLayer10 = ePrimitiveAttribute_Pad_MidLayer10_Shape,
		eAttr_PadShape_MidLayer11 = ePrimitiveAttribute_Pad_MidLayer11_Shape,
		eAttr_PadShape_MidLayer12 = ePrimitiveAttribute_Pad_MidLayer12_Shape,
		eAttr_PadShape_MidLayer13 = ePrimitiveAttribute_Pad_MidLayer13_Shape,
		eAttr_PadShape_MidLayer14 = ePrimitiveAttribute_Pad_MidLayer14_Shape,
		eAttr_PadShape_MidLayer15 = ePrimitiveAttribute_Pad_MidLayer15_Shape,
		eAttr_PadShape_MidLayer16 = ePrimitiveAttribute_Pad_MidLayer16_Shape,
		eAttr_PadShape_MidLayer17 = ePrimitiveAttribute_Pad_MidLayer17_Shape,
		eAttr_PadShape_MidLayer18 = ePrimitiveAttribute_Pad_MidLayer18_Shape,
		eAttr_PadShape_MidLayer19 = ePrimitiveAttribute_Pad_MidLayer19_Shape,
		eAttr_PadShape_MidLayer2 = ePrimitiveAttribute_Pad_MidLayer2_Shape,
		eAttr_PadShape_MidLayer20 = ePrimitiveAttribute_Pad_MidLayer20_Shape,
		eAttr_PadShape_MidLayer21 = ePrimitiveAttribute_Pad_MidLayer21_Shape,
		eAttr_PadShape_MidLayer22 = ePrimitiveAttribute_Pad_MidLayer22_Shape,
		eAttr_PadShape_MidLayer23 = ePrimitiveAttribute_Pad_MidLayer23_Shape,
		eAttr_PadShape_MidLayer24 = ePrimitiveAttribute_Pad_MidLayer24_Shape,
		eAttr_PadShape_MidLayer25 = ePrimitiveAttribute_Pad_MidLayer25_Shape,
		eAttr_PadShape_MidLayer26 = ePrimitiveAttribute_Pad_MidLayer26_Shape,
		eAttr_PadShape_MidLayer27 = ePrimitiveAttribute_Pad_MidLayer27_Shape,
		eAttr_PadShape_MidLayer28 = ePrimitiveAttribute_Pad_MidLayer28_Shape,
		eAttr_PadShape_MidLayer29 = ePrimitiveAttribute_Pad_MidLayer29_Shape,
		eAttr_PadShape_MidLayer3 = ePrimitiveAttribute_Pad_MidLayer3_Shape,
		eAttr_PadShape_MidLayer30 = ePrimitiveAttribute_Pad_MidLayer30_Shape,
		eAttr_PadShape_MidLayer4 = ePrimitiveAttribute_Pad_MidLayer4_Shape,
		eAttr_PadShape_MidLayer5 = ePrimitiveAttribute_Pad_MidLayer5_Shape,
		eAttr_PadShape_MidLayer6 = ePrimitiveAttribute_Pad_MidLayer6_Shape,
		eAttr_PadShape_MidLayer7 = ePrimitiveAttribute_Pad_MidLayer7_Shape,
		eAttr_PadShape_MidLayer8 = ePrimitiveAttribute_Pad_MidLayer8_Shape,
		eAttr_PadShape_MidLayer9 = ePrimitiveAttribute_Pad_MidLayer9_Shape,
		eAttr_PadShape_TopLayer = ePrimitiveAttribute_Pad_TopLayer_Shape,
		/// <summary>
		/// 363 is its own number and does not equal ePrimitiveAttribute_PadstackMode at 127.
		/// </summary>
		eAttr_PadStackMode = 363,
		eAttr_PadStackSettings = ePrimitiveAttribute_PadStackSettings,
		eAttr_PadViaCustomThermalProfile = ePrimitiveAttribute_PadViaCustomThermalProfile,
		eAttr_PadViaLibrary = ePrimitiveAttribute_PadViaLibraryName,
		/// <summary>
		/// 364 is its own number, separate from ePrimitiveAttribute_PadViaTemplateName at 327.
		/// eAttr_PadViaLibrary on the line above aliases 326.
		/// </summary>
		eAttr_PadViaLibraryTemplate = 364,
		eAttr_PadViaLinkedToTemplate = ePrimitiveAttribute_PadViaLinkedToTemplate,
		eAttr_PadXOffset = ePrimitiveAttribute_PadXOffset,
		/// <summary>
		/// The XSize aliases keep the Shape plus 1 values; for example, eAttr_PadXSize_MidLayer1 is
		/// 135.
		/// </summary>
		eAttr_PadXSize_AllLayers = ePrimitiveAttribute_Pad_AllLayers_XSize,
		eAttr_PadXSize_BottomLayer = ePrimitiveAttribute_Pad_BottomLayer_XSize,
		eAttr_PadXSize_MidLayer1 = ePrimitiveAttribute_Pad_MidLayer1_XSize,
		eAttr_PadXSize_MidLayer10 = ePrimitiveAttribute_Pad_MidLayer10_XSize,
		eAttr_PadXSize_MidLayer11 = ePrimitiveAttribute_Pad_MidLayer11_XSize,
		eAttr_PadXSize_MidLayer12 = ePrimitiveAttribute_Pad_MidLayer12_XSize,
		eAttr_PadXSize_MidLayer13 = ePrimitiveAttribute_Pad_MidLayer13_XSize,
		eAttr_PadXSize_MidLayer14 = ePrimitiveAttribute_Pad_MidLayer14_XSize,
		eAttr_PadXSize_MidLayer15 = ePrimitiveAttribute_Pad_MidLayer15_XSize,
		eAttr_PadXSize_MidLayer16 = ePrimitiveAttribute_Pad_MidLayer16_XSize,
		eAttr_PadXSize_MidLayer17 = ePrimitiveAttribute_Pad_MidLayer17_XSize,
		eAttr_PadXSize_MidLayer18 = ePrimitiveAttribute_Pad_MidLayer18_XSize,
		eAttr_PadXSize_MidLayer19 = ePrimitiveAttribute_Pad_MidLayer19_XSize,
		eAttr_PadXSize_MidLayer2 = ePrimitiveAttribute_Pad_MidLayer2_XSize,
		eAttr_PadXSize_MidLayer20 = ePrimitiveAttribute_Pad_MidLayer20_XSize,
		eAttr_PadXSize_MidLayer21 = ePrimitiveAttribute_Pad_MidLayer21_XSize,
		eAttr_PadXSize_MidLayer22 = ePrimitiveAttribute_Pad_MidLayer22_XSize,
		eAttr_PadXSize_MidLayer23 = ePrimitiveAttribute_Pad_MidLayer23_XSize,
		eAttr_PadXSize_MidLayer24 = ePrimitiveAttribute_Pad_MidLayer24_XSize,
		eAttr_PadXSize_MidLayer25 = ePrimitiveAttribute_Pad_MidLayer25_XSize,
		eAttr_PadXSize_MidLayer26 = ePrimitiveAttribute_Pad_MidLayer26_XSize,
		eAttr_PadXSize_MidLayer27 = ePrimitiveAttribute_Pad_MidLayer27_XSize,
		eAttr_PadXSize_MidLayer28 = ePrimitiveAttribute_Pad_MidLayer28_XSize,
		eAttr_PadXSize_MidLayer29 = ePrimitiveAttribute_Pad_MidLayer29_XSize,
		eAttr_PadXSize_MidLayer3 = ePrimitiveAttribute_Pad_MidLayer3_XSize,
		eAttr_PadXSize_MidLayer30 = ePrimitiveAttribute_Pad_MidLayer30_XSize,
		eAttr_PadXSize_MidLayer4 = ePrimitiveAttribute_Pad_MidLayer4_XSize,
		eAttr_PadXSize_MidLayer5 = ePrimitiveAttribute_Pad_MidLayer5_XSize,
		eAttr_PadXSize_MidLayer6 = ePrimitiveAttribute_Pad_MidLayer6_XSize,
		eAttr_PadXSize_MidLayer7 = ePrimitiveAttribute_Pad_MidLayer7_XSize,
		eAttr_PadXSize_MidLayer8 = ePrimitiveAttribute_Pad_MidLayer8_XSize,
		eAttr_PadXSize_MidLayer9 = ePrimitiveAttribute_Pad_MidLayer9_XSize,
		eAttr_PadXSize_TopLayer = ePrimitiveAttribute_Pad_TopLayer_XSize,
		eAttr_PadYOffset = ePrimitiveAttribute_PadYOffset,
		/// <summary>
		/// The YSize aliases keep the Shape plus 2 values; for example, eAttr_PadYSize_BottomLayer
		/// is 226.
		/// </summary>
		eAttr_PadYSize_AllLayers = ePrimitiveAttribute_Pad_AllLayers_YSize,
		eAttr_PadYSize_BottomLayer = ePrimitiveAttribute_Pad_BottomLayer_YSize,
		eAttr_PadYSize_MidLayer1 = ePrimitiveAttribute_Pad_MidLayer1_YSize,
		eAttr_PadYSize_MidLayer10 = ePrimitiveAttribute_Pad_MidLayer10_YSize,
		eAttr_PadYSize_MidLayer11 = ePrimitiveAttribute_Pad_MidLayer11_YSize,
		eAttr_PadYSize_MidLayer12 = ePrimitiveAttribute_Pad_MidLayer12_YSize,
		eAttr_PadYSize_MidLayer13 = ePrimitiveAttribute_Pad_MidLayer13_YSize,
		eAttr_PadYSize_MidLayer14 = ePrimitiveAttribute_Pad_MidLayer14_YSize,
		eAttr_PadYSize_MidLayer15 = ePrimitiveAttribute_Pad_MidLayer15_YSize,
		eAttr_PadYSize_MidLayer16 = ePrimitiveAttribute_Pad_MidLayer16_YSize,
		eAttr_PadYSize_MidLayer17 = ePrimitiveAttribute_Pad_MidLayer17_YSize,
		eAttr_PadYSize_MidLayer18 = ePrimitiveAttribute_Pad_MidLayer18_YSize,
		eAttr_PadYSize_MidLayer19 = ePrimitiveAttribute_Pad_MidLayer19_YSize,
		eAttr_PadYSize_MidLayer2 = ePrimitiveAttribute_Pad_MidLayer2_YSize,
		eAttr_PadYSize_MidLayer20 = ePrimitiveAttribute_Pad_MidLayer20_YSize,
		eAttr_PadYSize_MidLayer21 = ePrimitiveAttribute_Pad_MidLayer21_YSize,
		eAttr_PadYSize_MidLayer22 = ePrimitiveAttribute_Pad_MidLayer22_YSize,
		eAttr_PadYSize_MidLayer23 = ePrimitiveAttribute_Pad_MidLayer23_YSize,
		eAttr_PadYSize_MidLayer24 = ePrimitiveAttribute_Pad_MidLayer24_YSize,
		eAttr_PadYSize_MidLayer25 = ePrimitiveAttribute_Pad_MidLayer25_YSize,
		eAttr_PadYSize_MidLayer26 = ePrimitiveAttribute_Pad_MidLayer26_YSize,
		eAttr_PadYSize_MidLayer27 = ePrimitiveAttribute_Pad_MidLayer27_YSize,
		eAttr_PadYSize_MidLayer28 = ePrimitiveAttribute_Pad_MidLayer28_YSize,
		eAttr_PadYSize_MidLayer29 = ePrimitiveAttribute_Pad_MidLayer29_YSize,
		eAttr_PadYSize_MidLayer3 = ePrimitiveAttribute_Pad_MidLayer3_YSize,
		eAttr_PadYSize_MidLayer30 = ePrimitiveAttribute_Pad_MidLayer30_YSize,
		eAttr_PadYSize_MidLayer4 = ePrimitiveAttribute_Pad_MidLayer4_YSize,
		eAttr_PadYSize_MidLayer5 = ePrimitiveAttribute_Pad_MidLayer5_YSize,
		eAttr_PadYSize_MidLayer6 = ePrimitiveAttribute_Pad_MidLayer6_YSize,
		eAttr_PadYSize_MidLayer7 = ePrimitiveAttribute_Pad_MidLayer7_YSize,
		eAttr_PadYSize_MidLayer8 = ePrimitiveAttribute_Pad_MidLayer8_YSize,
		eAttr_PadYSize_MidLayer9 = ePrimitiveAttribute_Pad_MidLayer9_YSize,
		eAttr_PadYSize_TopLayer = ePrimitiveAttribute_Pad_TopLayer_YSize,
		/// <summary>
		/// The CornerRadius members have their own numbers, 365 to 397, assigned in name order
		/// rather than layer order: AllLayers 365, BottomLayer 366, MidLayer1 367, MidLayer10 368
		/// and TopLayer 397. Unlike the CRPercentage members, a layer's value here cannot be found
		/// by adding its index to a base.
		/// </summary>
		eAttr_Pad_CornerRadius_AllLayers = 365,
		eAttr_Pad_CornerRadius_BottomLayer = 366,
		eAttr_Pad_CornerRadius_MidLayer1 = 367,
		eAttr_Pad_CornerRadius_MidLayer10 = 368,
		eAttr_Pad_CornerRadius_MidLayer11 = 369,
		eAttr_Pad_CornerRadius_MidLayer12 = 370,
		eAttr_Pad_CornerRadius_MidLayer13 = 371,
		eAttr_Pad_CornerRadius_MidLayer14 = 372,
		eAttr_Pad_CornerRadius_MidLayer15 = 373,
		eAttr_Pad_CornerRadius_MidLayer16 = 374,
		eAttr_Pad_CornerRadius_MidLayer17 = 375,
		eAttr_Pad_CornerRadius_MidLayer18 = 376,
		eAttr_Pad_CornerRadius_MidLayer19 = 377,
		/// <summary>
		/// As an example of name ordering, MidLayer2 sorts after MidLayer19 and takes 378, eleven
		/// above MidLayer1 at 367.
		/// </summary>
		eAttr_Pad_CornerRadius_MidLayer2 = 378,
		eAttr_Pad_CornerRadius_MidLayer20 = 379,
		eAttr_Pad_CornerRadius_MidLayer21 = 380,
		eAttr_Pad_CornerRadius_MidLayer22 = 381,
		eAttr_Pad_CornerRadius_MidLayer23 = 382,
		eAttr_Pad_CornerRadius_MidLayer24 = 383,
		eAttr_Pad_CornerRadius_MidLayer25 = 384,
		eAttr_Pad_CornerRadius_MidLayer26 = 385,
		eAttr_Pad_CornerRadius_MidLayer27 = 386,
		eAttr_Pad_CornerRadius_MidLayer28 = 387,
		eAttr_Pad_CornerRadius_MidLayer29 = 388,
		/// <summary>
		/// MidLayer3 is 389, following MidLayer2 and MidLayer20 through MidLayer29 at 379 to 388.
		/// </summary>
		eAttr_Pad_CornerRadius_MidLayer3 = 389,
		eAttr_Pad_CornerRadius_MidLayer30 = 390,
		eAttr_Pad_CornerRadius_MidLayer4 = 391,
		eAttr_Pad_CornerRadius_MidLayer5 = 392,
		eAttr_Pad_CornerRadius_MidLayer6 = 393,
		eAttr_Pad_CornerRadius_MidLayer7 = 394,
		eAttr_Pad_CornerRadius_MidLayer8 = 395,
		eAttr_Pad_CornerRadius_MidLayer9 = 396,
		/// <summary>
		/// TopLayer sorts last and closes the range at 397.
		/// </summary>
		eAttr_Pad_CornerRadius_TopLayer = 397,
		eAttr_Pad_JumperID = ePrimitiveAttribute_PadJumperID,
		eAttr_Pad_PinLength = ePrimitiveAttribute_Pad_PinLength,
		eAttr_PasteMaskExpansion = ePrimitiveAttribute_PasteMaskExpansion,
		eAttr_PasteMaskExpansionMode = ePrimitiveAttribute_PasteMaskExpansionMode,
		eAttr_PasteMaskOverride = ePrimitiveAttribute_PasteMaskOverride,
		eAttr_PolygonArcApproximation = ePrimitiveAttribute_PolygonArcApproximation,
		eAttr_PolygonGridSize = ePrimitiveAttribute_PolygonGridSize,
		eAttr_PolygonHatchingStyle = ePrimitiveAttribute_PolygonHatchingStyle,
		/// <summary>
		/// 398 is separate from ePrimitiveAttribute_IgnoreViolations at 257.
		/// </summary>
		eAttr_PolygonIgnoreViolations = 398,
		eAttr_PolygonIslandAreaThreshold = ePrimitiveAttribute_PolygonIslandAreaThreshold,
		eAttr_PolygonMinimumPrimitiveSize = ePrimitiveAttribute_PolygonMinimumPrimitiveSize,
		eAttr_PolygonNeckWidthThreshold = ePrimitiveAttribute_PolygonNeckWidthThreshold,
		eAttr_PolygonPourOverSameNet = ePrimitiveAttribute_PolygonPourOverSameNet,
		eAttr_PolygonRemoveDeadCopper = ePrimitiveAttribute_PolygonRemoveDeadCopper,
		eAttr_PolygonRemoveIslandsByArea = ePrimitiveAttribute_PolygonRemoveIslandsByArea,
		eAttr_PolygonRemoveNarrowNecks = ePrimitiveAttribute_PolygonRemoveNarrowNecks,
		eAttr_PolygonSurroundPads = ePrimitiveAttribute_PolygonSurroundPads,
		eAttr_PolygonTrackWidth = ePrimitiveAttribute_PolygonTrackWidth,
		eAttr_PositiveNet = ePrimitiveAttribute_PositiveNet,
		eAttr_PropagationDelay = ePrimitiveAttribute_PropagationDelay,
		eAttr_RadialDimensionAngularStep = ePrimitiveAttribute_RadialDimensionAngularStep,
		/// <summary>
		/// 399 is separate from ePrimitiveAttribute_LoopRemoval at 243.
		/// </summary>
		eAttr_RemoveLoops = 399,
		eAttr_Restricted = ePrimitiveAttribute_Restricted,
		eAttr_Rotation = ePrimitiveAttribute_Rotation,
		eAttr_RuleAttributes = ePrimitiveAttribute_RuleAttributes,
		eAttr_RuleCategory = ePrimitiveAttribute_RuleCategory,
		eAttr_RuleComment = ePrimitiveAttribute_RuleComment,
		eAttr_RuleEnabled = ePrimitiveAttribute_RuleEnabled,
		eAttr_RulePriority = ePrimitiveAttribute_RulePriority,
		eAttr_RuleScope1 = ePrimitiveAttribute_RuleScope1,
		eAttr_RuleScope2 = ePrimitiveAttribute_RuleScope2,
		eAttr_RuleType = ePrimitiveAttribute_RuleType,
		/// <summary>
		/// ShowComment and ShowName are 400 and 401. They do not equal ComponentCommentOn at 26 or
		/// NameOn at 23.
		/// </summary>
		eAttr_ShowComment = 400,
		eAttr_ShowName = 401,
		eAttr_SlotHoleLength = 402,
		eAttr_SolderMaskExpansion = ePrimitiveAttribute_SolderMaskExpansion,
		eAttr_SolderMaskExpansionBottom = ePrimitiveAttribute_SolderMaskExpansionBottom,
		eAttr_SolderMaskExpansionFromHoleEdge = ePrimitiveAttribute_SolderMaskExpansionFromHoleEdge,
		eAttr_SolderMaskExpansionMode = ePrimitiveAttribute_SolderMaskExpansionMode,
		eAttr_SolderMaskExpansionTop = ePrimitiveAttribute_SolderMaskExpansionTop,
		eAttr_SolderMaskOverride = ePrimitiveAttribute_SolderMaskOverride,
		eAttr_SolderMaskTentingBottom = ePrimitiveAttribute_SolderMaskTentingBottom,
		eAttr_SolderMaskTentingTop = ePrimitiveAttribute_SolderMaskTentingTop,
		eAttr_StandoffHeight = ePrimitiveAttribute_StandoffHeight,
		eAttr_StartLayer = ePrimitiveAttribute_ViaStartLayer,
		eAttr_StopLayer = ePrimitiveAttribute_ViaStopLayer,
		eAttr_StringText = ePrimitiveAttribute_StringText,
		eAttr_StringType = ePrimitiveAttribute_StringType,
		eAttr_StrokeFont = 403,
		/// <summary>
		/// This aliases the accordion style at 324.
		/// </summary>
		eAttr_Style = ePrimitiveAttribute_AccordionStyle,
		eAttr_SwapPadID = ePrimitiveAttribute_Pad_SwapID_Pad,
		eAttr_SwapPartID = ePrimitiveAttribute_Pad_SwapID_Part,
		eAttr_TestpointAssyBottom = ePrimitiveAttribute_AssyTestpointBottom,
		eAttr_TestpointAssyTop = ePrimitiveAttribute_AssyTestpointTop,
		eAttr_TestpointBottom = ePrimitiveAttribute_TestpointBottom,
		eAttr_TestpointFabBottom = ePrimitiveAttribute_FabTestpointBottom,
		eAttr_TestpointFabTop = ePrimitiveAttribute_FabTestpointTop,
		eAttr_TestpointTop = ePrimitiveAttribute_TestpointTop,
		/// <summary>
		/// 404 does not equal ePrimitiveAttribute_StringText at 34, which eAttr_StringText above
		/// aliases.
		/// </summary>
		eAttr_Text = 404,
		eAttr_TextHeight = ePrimitiveAttribute_TextHeight,
		eAttr_TextKind = ePrimitiveAttribute_TextKind,
		eAttr_TextOffsetFromInvertedRectangle = 405,
		eAttr_TextWidth = ePrimitiveAttribute_TextWidth,
		/// <summary>
		/// 406 is the highest value in the enum and sits well inside the short range.
		/// </summary>
		eAttr_TrackWidth = 406,
		eAttr_UseInvertedRectangle = ePrimitiveAttribute_UseInvertedRectangle,
		eAttr_UseSeparateSolderMaskExpansion = ePrimitiveAttribute_UseSeparateSolderMaskExpansion,
		eAttr_UseTrueTypeFonts = ePrimitiveAttribute_UseTrueTypeFonts,
		eAttr_ViaDiameter = ePrimitiveAttribute_ViaDiameter,
		eAttr_ViolatingPrimitive1 = ePrimitiveAttribute_ViolatingPrimitive1,
		eAttr_ViolatingPrimitive2 = ePrimitiveAttribute_ViolatingPrimitive2,
		eAttr_ViolationDescription = ePrimitiveAttribute_ViolationDescription,
		eAttr_WaiveAuthor = ePrimitiveAttribute_WaiveAuthor,
		eAttr_WaiveReason = ePrimitiveAttribute_WaiveReason,
		eAttr_Width = ePrimitiveAttribute_Width,
		eAttr_X1 = ePrimitiveAttribute_X1,
		eAttr_X2 = ePrimitiveAttribute_X2,
		eAttr_Y1 = ePrimitiveAttribute_Y1,
		eAttr_Y2 = ePrimitiveAttribute_Y2,
	};

	/// <summary>
	/// This enum is byte-backed, with values 0 to 4 in declaration order and Solid as the zero
	/// default. A variable of this type can still hold 5 to 255; Enum.IsDefined reports those as
	/// undefined.
	/// </summary>
	public enum TRegionDrawingMode : byte
	{
		eRegionDrawingMode_Solid = 0,
		eRegionDrawingMode_Hollow = 1,
		eRegionDrawingMode_Selected = 2,
		eRegionDrawingMode_DashedHollow = 3,
		eRegionDrawingMode_Keepout = 4,
	};

	/// <summary>
	/// Sequential layout with Pack 8 fixes the native field order to the declaration order, so
	/// reordering fields changes the offsets native code reads. The bool and string fields make the
	/// struct non-blittable, so the marshaller converts it rather than passing it as-is.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct TRoomAlignParameters
	{
		/// <summary>
		/// The four Int32 fields sit at native offsets 0, 4, 8 and 12.
		/// </summary>
		public Int32 RowCount;
		public Int32 ColCount;
		public Int32 OriginX;
		public Int32 OriginY;
		/// <summary>
		/// UnmanagedType.I1 makes each bool one byte. Without it, the marshaller would use a
		/// four-byte Win32 BOOL and every later offset would shift. AutoSpacing lands at offset 16.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool AutoSpacing;
		/// <summary>
		/// SpacingX needs 4-byte alignment, so three padding bytes follow AutoSpacing. SpacingX
		/// starts at 20 and SpacingY at 24.
		/// </summary>
		public Int32 SpacingX;
		public Int32 SpacingY;
		[MarshalAs(UnmanagedType.I1)]
		public bool MoveToGrid;
		/// <summary>
		/// This field has no MarshalAs, so it marshals as a string pointer in the default character
		/// set of the StructLayout attribute, which is not set here. After MoveToGrid at 28,
		/// alignment places the pointer at 32 in both 32-bit and 64-bit processes. A null reference
		/// marshals as a null pointer.
		/// </summary>
		public string DoNotUse_SortName;
		/// <summary>
		/// Ascending follows the pointer. In a 64-bit process it sits at offset 40 and the struct
		/// is 48 bytes. In a 32-bit process it sits at 36 and the struct is 40 bytes. The size is
		/// rounded up to the largest field alignment that Pack 8 allows.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool Ascending;
	};

	/// <summary>
	/// This enum is byte-backed with three values, and NoHug is the zero default.
	/// </summary>
	public enum TRouteHugging : byte
	{
		eRouteNoHug = 0,
		eRouteHug = 1,
		eRouteSpread = 2,
	};

	/// <summary>
	/// The seven kinds are numbered 0 to 6 in declaration order, and PCBPreferences is the zero
	/// default.
	/// </summary>
	public enum TRoutingOptionsParentKind : byte
	{
		ePCBPreferences = 0,
		eInteractiveRouter = 1,
		eSmartRouter = 2,
		eMultiRouter = 3,
		eDrag = 4,
		eDragVia = 5,
		eDiffPairRouter = 6,
	};

	/// <summary>
	/// The ten categories take 0 to 9 contiguously. The four aliases at the end add names but no
	/// values, so the enum still has exactly ten distinct values.
	/// </summary>
	public enum TRuleCategory : byte
	{
		eRuleCategory_Electrical = 0,
		eRuleCategory_Routing = 1,
		eRuleCategory_SMT = 2,
		eRuleCategory_PasteAndSolderMask = 3,
		eRuleCategory_PowerPlane = 4,
		eRuleCategory_Testpoint = 5,
		eRuleCategory_OtherManufacturing = 6,
		eRuleCategory_HighSpeed = 7,
		eRuleCategory_ComponentPlacement = 8,
		eRuleCategory_SignalIntegrity = 9,
		// Names the callers use for these members.
		eRuleCategory_Manufacturing = eRuleCategory_OtherManufacturing,
		eRuleCategory_Mask = eRuleCategory_PasteAndSolderMask,
		eRuleCategory_Placement = eRuleCategory_ComponentPlacement,
		eRuleCategory_Plane = eRuleCategory_PowerPlane,
	};

	/// <summary>
	/// The eleven scopes take 0 to 10, and Board is the zero default.
	/// </summary>
	public enum TRuleScope : byte
	{
		eRuleScopeBoard = 0,
		eRuleScopeLayer = 1,
		eRuleScopeFromTo = 2,
		eRuleScopeFromToClass = 3,
		eRuleScopeNet = 4,
		eRuleScopeNetClass = 5,
		eRuleScopeObjectKind = 6,
		eRuleScopeRegion = 7,
		eRuleScopePad = 8,
		eRuleScopeComponent = 9,
		eRuleScopeComponentClass = 10,
	};

	/// <summary>
	/// The six section types take 0 to 5, and LayerStack is the zero default.
	/// </summary>
	public enum TSectionType : byte
	{
		eSectionType_LayerStack = 0,
		eSectionType_Otherlayers = 1,
		eSectionType_MechanicalLayers = 2,
		eSectionType_Options = 3,
		eSectionType_OtherOptions = 4,
		eSectionType_WorkspaceColors = 5,
	};

	/// <summary>
	/// The members have no common prefix and are reached through the type name; for example,
	/// TSelectionFilterChange.Visibility is 4.
	/// </summary>
	public enum TSelectionFilterChange : byte
	{
		CurrentFilter = 0,
		Configs = 1,
		CurrentConfig = 2,
		Selectability = 3,
		Visibility = 4,
		LayerSet = 5,
	};

	/// <summary>
	/// There are three distinct values, 0 to 2. The two aliases below give eShowModel_ names to 0
	/// and 1, and sbSystemOverride has no alias.
	/// </summary>
	public enum TShowModel : byte
	{
		sbFalse = 0,
		sbTrue = 1,
		sbSystemOverride = 2,
		// Names the callers use for these members.
		eShowModel_False = sbFalse,
		eShowModel_True = sbTrue,
	};

	/// <summary>
	/// The enum has six distinct values. eNotSingleLayerMode is 3, while the later names
	/// eSingleLayerMode_ShowAll and eSingleLayerMode_Off take new values 4 and 5, so none of the
	/// three equals another.
	/// </summary>
	public enum TSingleLayerMode : byte
	{
		eGrayScaleOtherLayers = 0,
		eMonochromeOtherLayers = 1,
		eHideOtherLayers = 2,
		eNotSingleLayerMode = 3,
		// Names the callers use for these members.
		eSingleLayerMode_GrayScale = eGrayScaleOtherLayers,
		eSingleLayerMode_Hide = eHideOtherLayers,
		eSingleLayerMode_Monochrome = eMonochromeOtherLayers,
		eSingleLayerMode_ShowAll = 4,
		// Names the callers use for these members.
		eSingleLayerMode_Gray = eSingleLayerMode_GrayScale,
		eSingleLayerMode_Mono = eSingleLayerMode_Monochrome,
		eSingleLayerMode_Off = 5,
	};

	/// <summary>
	/// Free is the zero default, followed by Designator at 1 and Comment at 2.
	/// </summary>
	public enum TStringType : byte
	{
		eStringType_Free = 0,
		eStringType_Designator = 1,
		eStringType_Comment = 2,
	};

	/// <summary>
	/// There are three pad types at 0 to 2, plus alias names, and ThruHole is the zero default.
	/// </summary>
	public enum TTestPoint_PadViaType : byte
	{
		ePadType_ThruHole = 0,
		ePadType_SMD = 1,
		ePadType_Via = 2,
		// Names the callers use for these members.
		eTestPoint_SMD = ePadType_SMD,
		eTestPoint_ThruHole = ePadType_ThruHole,
		/// <summary>
		/// eTestPoint_Via has its own value, 3, so it does not equal ePadType_Via at 2. The SMD and
		/// ThruHole aliases above do equal their ePadType targets.
		/// </summary>
		eTestPoint_Via = 3,
	};

	/// <summary>
	/// The four states take 0 to 3, and eShownState_None is the zero default.
	/// </summary>
	public enum TToogleShownState : byte
	{
		eShownState_None = 0,
		eShownState_Final = 1,
		eShownState_Draft = 2,
		eShownState_Toggle = 3,
	};

	/// <summary>
	/// The three modes take 0 to 2, and FullConnections is the zero default.
	/// </summary>
	public enum TUnRouteRoomMode : byte
	{
		eUnRouteRoomMode_FullConnections = 0,
		eUnRouteRoomMode_TouchingPartsOfConnections = 1,
		eUnRouteRoomMode_ContainedPartsOfConnections = 2,
	};

	/// <summary>
	/// This struct uses sequential layout with Pack 8. The four one-byte bools sit at offsets 0 to
	/// 3 and Mode at 4, giving an eight-byte native struct with no padding. Each bool needs its I1
	/// attribute to stay one byte; dropping one would widen it to four bytes and move Mode.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct TUnusedPadsOptions
	{
		[MarshalAs(UnmanagedType.I1)]
		public bool ProcessVias;
		[MarshalAs(UnmanagedType.I1)]
		public bool ProcessPads;
		[MarshalAs(UnmanagedType.I1)]
		public bool OnlySelected;
		[MarshalAs(UnmanagedType.I1)]
		public bool PreserveStartEnd;
		/// <summary>
		/// Mode is a plain Int32 rather than an enum, so any 32-bit value is accepted here without
		/// checking.
		/// </summary>
		public Int32 Mode;
	};

	/// <summary>
	/// The 43 layers run from 0 to 42 with no gaps. eV3_NoLayer is the zero default, so an unset
	/// field of this type reads as no layer.
	/// </summary>
	public enum TV3_Layer : byte
	{
		eV3_NoLayer = 0,
		/// <summary>
		/// TopLayer is 1, MidLayer1 to MidLayer14 take 2 to 15 (MidLayer n is n plus 1), and
		/// BottomLayer is 16.
		/// </summary>
		eV3_TopLayer = 1,
		eV3_MidLayer1 = 2,
		eV3_MidLayer2 = 3,
		eV3_MidLayer3 = 4,
		eV3_MidLayer4 = 5,
		eV3_MidLayer5 = 6,
		eV3_MidLayer6 = 7,
		eV3_MidLayer7 = 8,
		eV3_MidLayer8 = 9,
		eV3_MidLayer9 = 10,
		eV3_MidLayer10 = 11,
		eV3_MidLayer11 = 12,
		eV3_MidLayer12 = 13,
		eV3_MidLayer13 = 14,
		eV3_MidLayer14 = 15,
		eV3_BottomLayer = 16,
		eV3_TopOverlay = 17,
		eV3_BottomOverlay = 18,
		eV3_TopPaste = 19,
		eV3_BottomPaste = 20,
		eV3_TopSolder = 21,
		eV3_BottomSolder = 22,
		/// <summary>
		/// The four internal planes take 23 to 26, followed by the drill guide and keepout layers
		/// at 27 and 28.
		/// </summary>
		eV3_InternalPlane1 = 23,
		eV3_InternalPlane2 = 24,
		eV3_InternalPlane3 = 25,
		eV3_InternalPlane4 = 26,
		eV3_DrillGuide = 27,
		eV3_KeepOutLayer = 28,
		/// <summary>
		/// The four mechanical layers take 29 to 32.
		/// </summary>
		eV3_Mechanical1 = 29,
		eV3_Mechanical2 = 30,
		eV3_Mechanical3 = 31,
		eV3_Mechanical4 = 32,
		eV3_DrillDrawing = 33,
		/// <summary>
		/// The members from 34 to 42 follow the mechanical and drill drawing layers in declaration
		/// order.
		/// </summary>
		eV3_MultiLayer = 34,
		eV3_ConnectLayer = 35,
		eV3_BackGroundLayer = 36,
		eV3_DRCErrorLayer = 37,
		eV3_HighlightLayer = 38,
		eV3_GridColor1 = 39,
		eV3_GridColor10 = 40,
		eV3_PadHoleLayer = 41,
		eV3_ViaHoleLayer = 42,
	};

	/// <summary>
	/// The nine pairs run from 0 to 8, and TopBottom is the zero default. The other pairs step
	/// through the copper layers in order: Top with Mid1, then Mid2 with Mid3, and so on up to
	/// Mid14 with Bottom.
	/// </summary>
	public enum TV3_LayerPair : byte
	{
		eV3_PairTopBottom = 0,
		eV3_PairTopMid1 = 1,
		eV3_PairMid2Mid3 = 2,
		eV3_PairMid4Mid5 = 3,
		eV3_PairMid6Mid7 = 4,
		eV3_PairMid8Mid9 = 5,
		eV3_PairMid10Mid11 = 6,
		eV3_PairMid12Mid13 = 7,
		eV3_PairMid14Bottom = 8,
	};
}
