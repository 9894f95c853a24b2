/*
 * Holds only data: the shared constants of the schematic editor. It covers coordinate lengths,
 * default sizes for each unit system, display strings for enum values, sets of object ids and
 * attributes, and integer message and event codes. Most lengths share one integer scale. On that
 * scale the cN_NMM fields put 1 mm at about 393701, so an inch is 10,000,000 and a mil is 10,000.
 * Settings that depend on the unit system are read-only dictionaries keyed by TUnitSystem, each
 * with an eImperial and an eMetric entry, and many metric entries reuse a cN_NMM value. Several
 * values appear twice, as a const and as a dictionary entry, and the two must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RT_Description;
using RT_Workspace;

namespace Rt_Schematic
{
	/// <summary>
	/// Every member is a const or a static readonly field, so an instance would hold no state;
	/// members are read through the type name. A const is copied into each calling assembly when
	/// that assembly is compiled, so changing one needs dependents rebuilt. Static readonly fields
	/// are read at run time instead.
	/// </summary>
	public class Consts
	{
		public const string cServerName_SCH = "SCH";
		public const string kUnidentifiedPart = "$$$";
		public const int kMaxLongChar = 8192;
		public const string C_SCH_UTF8_PREFIX = "%UTF8%";
		/// <summary>
		/// Each bar or delimiter char has a matching _ORD integer holding its code point: U+008E is
		/// 142, '|' is 124 and '¦' (U+00A6) is 166. Both forms exist so code can compare either a
		/// char or an int. Changing one without its partner makes the two disagree.
		/// </summary>
		public const char C_SCH_SPECIAL_DELIMITER_CHAR = '\u008E';
		public const int C_SCH_SPECIAL_DELIMITER_CHAR_ORD = 142;
		public const char C_SCH_VERTICAL_BAR = '|';
		public const int C_SCH_VERTICAL_BAR_ORD = 124;
		public const char C_SCH_BROKEN_BAR = '¦';
		public const int C_SCH_BROKEN_BAR_ORD = 166;
		/// <summary>
		/// These are code points of single ASCII characters kept as integers: '=' is 61, NUL is 0,
		/// line feed is 10, carriage return is 13 and '&gt;' is 62. cFormula_IndirectionIndicator
		/// further down is the same '=' as a char.
		/// </summary>
		public const int C_SCH_EQUAL_ORD = 61;
		public const int C_SCH_NULL_ORD = 0;
		public const int C_SCH_NEW_LINE_ORD = 10;
		public const int C_SCH_CARRIAGE_RETURN_ORD = 13;
		public const int C_SCH_GREATER_ORD = 62;
		/// <summary>
		/// "_Frac1" begins with "_Frac", so a prefix or StartsWith test for
		/// cCoordFractionalPartSaveExtensionName also accepts the Ext name. Test the longer name
		/// first when the two must be told apart.
		/// </summary>
		public const string cCoordFractionalPartSaveExtensionName = "_Frac";
		public const string cCoordFractionalPartSaveExtensionNameExt = "_Frac1";
		public const int cMaxShortStringLength = 254;
		/// <summary>
		/// On the scale implied by the cN_NMM fields (10,000,000 per inch), cBaseUnit is 10 mils
		/// and cInternalPrecision (10000) is 1 mil. Many lengths below are whole multiples of
		/// cBaseUnit; for example, cPinHeight (1000000) is ten of them.
		/// </summary>
		public const int cBaseUnit = 100000;
		public const int cInternalPrecision = 10000;
		/// <summary>
		/// cMaxWorkspaceSize and cMinWorkspaceSize equal the counts times cBaseUnit: 6500 × 100000
		/// = 650000000 and 10 × 100000 = 1000000. They are separate literals, so editing cBaseUnit
		/// or a count does not update them. 650000000 fits in int, and so does a sum of two
		/// (1.3e9), but four of them or an area of that size needs long.
		/// </summary>
		public const int cMaxWorkspace = 6500;
		public const int cMinWorkspace = 10;
		public const int cMaxWorkspaceSize = 650000000;
		public const int cMinWorkspaceSize = 1000000;
		public const int CMaxTextParamLength = 32000;

		/// <summary>
		/// The metric tolerance of 20000 is about 0.05 mm (20000 / 393701), or 2 mils; the imperial
		/// entry is zero. The dictionary below reads this const, so editing it also changes the
		/// metric entry.
		/// </summary>
		public const int cSchInternalTolerance_Metric = 20000;
		/// <summary>
		/// Every TUnitSystem dictionary in this class lists only eImperial and eMetric. Indexing
		/// one with any other value throws KeyNotFoundException; TryGetValue avoids the throw. The
		/// inner Dictionary is referenced only by its ReadOnlyDictionary wrapper, so the contents
		/// cannot change after the type is initialized. This holds for every dictionary field here.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cSchInternalTolerance =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 0 },
				{ TUnitSystem.eMetric, cSchInternalTolerance_Metric }
				});

		/// <summary>
		/// Millimetre lengths in coordinate units, at 10,000,000 / 25.4 ≈ 393700.787 per mm. Each
		/// value is that product made an integer, mostly rounded to nearest but some cut down
		/// (c100_0MM is 39370078 for 39370078.74). Scaling a small one therefore does not reproduce
		/// a large one: 10 × c1_00MM is 3937010, while c10_0MM is 3937008. Use the named constant
		/// where an exact match matters.
		/// </summary>
		public const int c0_25MM = 98425;
		public const int c0_40MM = 157480;
		public const int c0_50MM = 196850;
		public const int c0_75MM = 295275;
		public const int c1_00MM = 393701;
		public const int c1_5MM = 590551;
		public const int c2_0MM = 787402;
		public const int c2_5MM = 984252;
		public const int c3_0MM = 1181102;
		public const int c3_5MM = 1377953;
		public const int c4_0MM = 1574803;
		public const int c4_5MM = 1771654;
		public const int c5_0MM = 1968504;
		public const int c5_5MM = 2165354;
		public const int c6_0MM = 2362205;
		public const int c6_5MM = 2559055;
		public const int c7_0MM = 2755906;
		public const int c7_5MM = 2952756;
		public const int c8_0MM = 3149606;
		public const int c8_5MM = 3346457;
		public const int c9_0MM = 3543307;
		public const int c9_5MM = 3740157;
		public const int c10_0MM = 3937008;
		public const int c15_0MM = 5905512;
		public const int c20_0MM = 7874016;
		public const int c25_0MM = 9842520;
		public const int c30_0MM = 11811024;
		public const int c35_0MM = 13779528;
		public const int c40_0MM = 15748031;
		public const int c45_0MM = 17716535;
		public const int c50_0MM = 19685039;
		public const int c55_0MM = 21653543;
		public const int c60_0MM = 23622047;
		public const int c65_0MM = 25590551;
		public const int c70_0MM = 27559055;
		public const int c75_0MM = 29527559;
		public const int c80_0MM = 31496063;
		public const int c85_0MM = 33464567;
		public const int c90_0MM = 35433071;
		public const int c95_0MM = 37401575;
		public const int c100_0MM = 39370078;
		/// <summary>
		/// 393700787 is about a fifth of int.MaxValue. Doubling it still fits, but multiplying it
		/// by six or more overflows.
		/// </summary>
		public const int c1000_0MM = 393700787;

		/// <summary>
		/// The two metric thresholds equal c100_0MM and c1000_0MM exactly, and the imperial one
		/// (5000000) is 500 mils. All three are plain literals and do not follow those fields if
		/// they change.
		/// </summary>
		public const int cAutoUnitThresholdImperial = 5000000;
		public const int cAutoUnitThresholdMetric1 = 39370078;
		public const int cAutoUnitThresholdMetric2 = 393700787;
		/// <summary>
		/// cUnits, cUnitStrings and cMostCommonGrid each list the same eight TUnit keys. A new
		/// TUnit member needs an entry in all three, or lookups for it throw. Of the eight, only
		/// eDXP has an empty text here.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnit, string> cUnits =
			new ReadOnlyDictionary<TUnit, string>(
				new Dictionary<TUnit, string>
				{
				{ TUnit.eMil, "mil" },
				{ TUnit.eMM, "mm" },
				{ TUnit.eIN, "in" },
				{ TUnit.eCM, "cm" },
				{ TUnit.eDXP, "" },
				{ TUnit.eM, "m" },
				{ TUnit.eAutoImperial, "AutoImperial" },
				{ TUnit.eAutoMetric, "AutoMetric" },
				});
		/// <summary>
		/// This array holds the same two units that cDefaultUnit maps to. The field reference is
		/// readonly but the array elements are not, and every reader shares this one array, so no
		/// code may assign into it. The same holds for every array field in this class.
		/// </summary>
		public readonly static TUnit[] cAutoUnits = new[] { TUnit.eMil, TUnit.eMM };

		/// <summary>
		/// Its contents are identical to cDefaultGridSettingsUnit below. The two are separate
		/// fields, so one can change without the other.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, TUnit> cDefaultUnit =
			new ReadOnlyDictionary<TUnitSystem, TUnit>(
				new Dictionary<TUnitSystem, TUnit>
				{
				{ TUnitSystem.eImperial, TUnit.eMil },
				{ TUnitSystem.eMetric, TUnit.eMM }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, TUnit> cDefaultGridSettingsUnit =
			new ReadOnlyDictionary<TUnitSystem, TUnit>(
				new Dictionary<TUnitSystem, TUnit>
				{
				{ TUnitSystem.eImperial, TUnit.eMil },
				{ TUnitSystem.eMetric, TUnit.eMM }
				});

		/// <summary>
		/// The metric entries reuse cN_NMM values: 1968504 is c5_0MM and 2952756 is c7_5MM.
		/// Imperial and metric defaults are not conversions of each other (10000000 is 1 inch, not
		/// 5 mm), so the two systems start with different physical sizes.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cRectangularGroupDefaultXSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 10000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, int> cRectangularGroupDefaultYSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 20000000 },
				{ TUnitSystem.eMetric, 2952756 }
				});

		/// <summary>
		/// Both values equal one cBaseUnit (10 mils) but are independent literals.
		/// </summary>
		public const int cDefaultPenWidth = 100000;
		public const int cDisplayErrorOffset = 100000;

		/// <summary>
		/// The ground offsets step by 300000: X runs 0, 300000, 600000, 900000 while Y runs
		/// 1000000, 700000, 400000, 100000. Pairing by suffix thus matches the smallest X with the
		/// largest Y.
		/// </summary>
		public const int cPowerObjectLineWidth = 100000;
		public const int cPowerGndPowerXOffset1 = 0;
		public const int cPowerGndPowerXOffset2 = 300000;
		public const int cPowerGndPowerXOffset3 = 600000;
		public const int cPowerGndPowerXOffset4 = 900000;
		public const int cPowerGndPowerYOffset1 = 1000000;
		public const int cPowerGndPowerYOffset2 = 700000;
		public const int cPowerGndPowerYOffset3 = 400000;
		public const int cPowerGndPowerYOffset4 = 100000;
		public const int cPowerNameXOffset1 = 200000;
		/// <summary>
		/// The GOST set steps by 400000, but suffixes 3 and 4 repeat the same pair (X 800000, Y
		/// 200000), so the fourth offset adds nothing new. cGOSTPowerLength further down is
		/// 1600000, against 1000000 for cPowerLength.
		/// </summary>
		public const int cGOSTPowerObjectLineWidth = 100000;
		public const int cGOSTPowerGndPowerXOffset1 = 0;
		public const int cGOSTPowerGndPowerXOffset2 = 400000;
		public const int cGOSTPowerGndPowerXOffset3 = 800000;
		public const int cGOSTPowerGndPowerXOffset4 = 800000;
		public const int cGOSTPowerGndPowerYOffset1 = 1000000;
		public const int cGOSTPowerGndPowerYOffset2 = 600000;
		public const int cGOSTPowerGndPowerYOffset3 = 200000;
		public const int cGOSTPowerGndPowerYOffset4 = 200000;
		public const int cGOSTPowerNameXOffset1 = 200000;

		/// <summary>
		/// The Half fields are exactly half their partners (200000 against 400000), but they are
		/// separate literals. Change each pair together.
		/// </summary>
		public const int cPinLineWidth = 100000;
		public const int cPinHeight = 1000000;
		public const int cPinSymbolXOffset1 = 600000;
		public const int cPinSymbolYOffset1 = 600000;
		public const int cPinNameXOffset1 = 200000;
		public const int cPinNameYOffset1 = 200000;
		public const int cPinNumberXOffset1 = 400000;
		public const int cPinNumberXHalfOffset1 = 200000;
		public const int cPinNumberYOffset1 = 400000;
		public const int cPinNumberYHalfOffset1 = 200000;

		/// <summary>
		/// The metric pin-name margin 98425 is c0_25MM; the pin-number margin below uses 196850,
		/// which is c0_50MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultPinNameMargin =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 500000 },
				{ TUnitSystem.eMetric, 98425 }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultPinNumberMargin =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 800000 },
				{ TUnitSystem.eMetric, 196850 }
				});

		/// <summary>
		/// The metric sheet defaults are multiples of c10_0MM (3937008): 30 × gives 118110240 (300
		/// mm) and 20 × gives 78740160 (200 mm). The imperial 150000000 × 95000000 is 15 × 9.5
		/// inches. All values stay well inside int.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultCustomSizeX_Sheet =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 150000000 },
				{ TUnitSystem.eMetric, 118110240 }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultCustomSizeY_Sheet =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 95000000 },
				{ TUnitSystem.eMetric, 78740160 }
				});

		/// <summary>
		/// The library sheet is square in both systems: 20 inches imperial, and 40 × c10_0MM =
		/// 157480320 (400 mm) metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultCustomSizeX_Library =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 200000000 },
				{ TUnitSystem.eMetric, 157480320 }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultCustomSizeY_Library =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 200000000 },
				{ TUnitSystem.eMetric, 157480320 }
				});

		/// <summary>
		/// The metric margin is c5_0MM, and the metric file-name position below is c2_5MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultCustomMarginWidth =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 2000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSheetFileNamePosition =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});

		/// <summary>
		/// The metric bus entry length 787402 is c2_0MM; the imperial 1000000 is 100 mils.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cBusEntryLength =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 787402 }
				});

		/// <summary>
		/// The metric port width is c10_0MM. Both defaults exceed cMinPortWidth (3000000) further
		/// down.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultPortWidth =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 5000000 },
				{ TUnitSystem.eMetric, 3937008 }
				});

		/// <summary>
		/// The metric X size 14763780 is 3.75 × c10_0MM (37.5 mm), and the Y size 9842520 is
		/// c25_0MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSheetSymbolXSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 8000000 },
				{ TUnitSystem.eMetric, 14763780 }
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSheetSymbolYSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 5000000 },
				{ TUnitSystem.eMetric, 9842520 }
				});

		/// <summary>
		/// cPortHeight (1000000) and cSheetEntryHeight (800000) are fixed and do not change with
		/// the unit system.
		/// </summary>
		public const int cPortHeight = 1000000;
		public const int cSheetEntryHeight = 800000;
		/// <summary>
		/// This field and cDefaultPolylineCutterFixedLength hold the same pair (1000000 and c2_5MM)
		/// but are separate.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSheetEntryGridSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultPolylineCutterFixedLength =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});
		/// <summary>
		/// The shift jump is a bit over three times the plain jump: 10000000 against 3000000
		/// imperial, and c25_0MM against c7_5MM metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultAutoPanJumpDistance =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 3000000 },
				{ TUnitSystem.eMetric, 2952756 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultAutoPanShiftJumpDistance =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 10000000 },
				{ TUnitSystem.eMetric, 9842520 }
				});
		/// <summary>
		/// The two entries are far apart physically: 3000000 is about 7.62 mm, while the metric
		/// 196850 is c0_50MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultPinLength =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 3000000 },
				{ TUnitSystem.eMetric, 196850 }
				});
		/// <summary>
		/// The circle radius metric entry is c7_5MM. For arcs below, the metric 1968504 (c5_0MM) is
		/// larger than the imperial 1000000.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultCircleRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 10000000 },
				{ TUnitSystem.eMetric, 2952756 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultArcRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultEllipseRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 2000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultEllipseSecondaryRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});
		/// <summary>
		/// The elliptical-arc and ellipse secondary radii share values (1000000 and c2_5MM) while
		/// the ellipse primary radius is twice as large.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultEllipticalArcSecondaryRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});
		/// <summary>
		/// The corner X and Y defaults are equal in each system: 5000000 imperial and c5_0MM
		/// metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultRectangleCornerX =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 5000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultRectangleCornerY =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 5000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});
		/// <summary>
		/// The imperial default 1000000 lies on the cIEESymbolScale_Step grid between
		/// cIEESymbolScale_Min and cIEESymbolScale_Max further down.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultIEESymbolScale =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});
		/// <summary>
		/// The X and Y corner radii match: 2000000 imperial, c0_50MM metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultRoundRectCornerXRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 2000000 },
				{ TUnitSystem.eMetric, 196850 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultRoundRectCornerYRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 2000000 },
				{ TUnitSystem.eMetric, 196850 }
				});
		/// <summary>
		/// The metric label sizes reuse c0_25MM for X and c0_50MM for Y.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultLabelXSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 4000000 },
				{ TUnitSystem.eMetric, 98425 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultLabelYSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 196850 }
				});
		/// <summary>
		/// The open bus component X size matches cDefaultSheetSymbolXSize in both systems. Its
		/// imperial Y is 6000000, against 5000000 for the sheet symbol.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultOpenBusComponentXSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 8000000 },
				{ TUnitSystem.eMetric, 14763780 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultOpenBusComponentYSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 6000000 },
				{ TUnitSystem.eMetric, 9842520 }
				});
		/// <summary>
		/// The port radius and link arrow length share values (1000000 and c0_50MM).
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultOpenBusPortRadiusSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 196850 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultOpenBusLinkArrowLength =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 196850 }
				});
		/// <summary>
		/// Six of these ids (parameter, sheet name, sheet file name, designator, open bus
		/// designator and harness connector type) also appear in cEditableChildren, and eTemplate
		/// also appears in cNonSelectableObjects. The sets overlap and do not split the ids between
		/// them.
		/// </summary>
		public readonly static TObjectId[] cComplexTextObjectSet = new[]
		{
		    TObjectId.eTemplate,
            TObjectId.eParameter,
            TObjectId.eSheetName,
		    TObjectId.eSheetFileName,
		    TObjectId.eDesignator,
		    TObjectId.eOpenBusDesignator,
		    TObjectId.eHarnessConnectorType,
		    TObjectId.eFSMNote
		};
		/// <summary>
		/// The metric FSM state size is c15_0MM by c10_0MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultFSMStateXSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
					{ TUnitSystem.eImperial, 6000000 },
					{ TUnitSystem.eMetric, 5905512 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultFSMStateYSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
					{ TUnitSystem.eImperial, 4000000 },
					{ TUnitSystem.eMetric, 3937008 }
				});
		/// <summary>
		/// The corner radius and border size share values: 100000 imperial and c0_25MM metric. The
		/// gap below is ten times larger in imperial and c1_00MM in metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefafultVirtualParameterCornerRadius =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
					{ TUnitSystem.eImperial, 100000 },
					{ TUnitSystem.eMetric, 98425 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefafultVirtualParameterBorderSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
					{ TUnitSystem.eImperial, 100000 },
					{ TUnitSystem.eMetric, 98425 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefafultVirtualParameterGapSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
					{ TUnitSystem.eImperial, 1000000 },
					{ TUnitSystem.eMetric, 393701 }
				});

		/// <summary>
		/// cHalfPowerLength and cHalfDotWidth are exactly half of cPowerLength and cDotWidth, but
		/// they are independent literals, so each pair must be edited together.
		/// </summary>
		public const int cPowerLength = 1000000;
		public const int cGOSTPowerLength = 1600000;
		public const int cHalfPowerLength = 500000;
		public const int cDotWidth = 600000;
		public const int cHalfDotWidth = 300000;
		public const int cWaveRadius = 400000;
		/// <summary>
		/// The off-sheet lengths add up: cOffSheetLeftLength 200000 + cOffSheetOffset1 500000 =
		/// cOffSheetLength 700000. cOffSheetNameXOffset1 also equals cOffSheetLength.
		/// </summary>
		public const int cOffSheetLength = 700000;
		public const int cOffSheetLeftLength = 200000;
		public const int cOffSheetOffset1 = 500000;
		public const int cOffSheetNameXOffset1 = 700000;
		public const int cOffSheetNameYOffset1 = 500000;
		public const int cNoERCLength = 400000;
		public const int cProbeLength = 1000000;
		public const int cTextFrameTextMargin = 5;

		/// <summary>
		/// Multiplying a value by 1E-12 scales it by 10^-12. It is a double and is not part of the
		/// integer coordinate scale.
		/// </summary>
		public const double cPicoSecond_Factor = 1E-12;
		/// <summary>
		/// Notes, RTF links and compile masks share the same rect offsets (1000000, 100000),
		/// collapse values (0.000015 and 0), collapsed size (1000000) and button offset (100000).
		/// Only the compile-mask button differs, at 800000 against 400000.
		/// </summary>
		public const int cNoteTextMargin = 500000;
		public const int cNoteRectOffset1 = 1000000;
		public const int cNoteRectOffset2 = 100000;
		public const double cNoteShowFullCollapse = 0.000015;
		public const int cNoteShowHalfCollapse = 0;
		public const int cCollapsedNoteSize = 1000000;
		public const int cCollapseNoteButtonSize = 400000;
		public const int cCollapseNoteButtonOffset = 100000;
		public const int cRTFLinkRectOffset1 = 1000000;
		public const int cRTFLinkRectOffset2 = 100000;
		public const int cRTFLinkShadowOffset = 100000;
		public const double cRTFLinkShowFullCollapse = 0.000015;
		public const int cRTFLinkShowHalfCollapse = 0;
		public const int cCollapsedRTFLinkSize = 1000000;
		public const int cCollapseRTFLinkButtonSize = 400000;
		public const int cCollapseRTFLinkButtonOffset = 100000;
		public const int cCompileMaskRectOffset1 = 1000000;
		public const int cCompileMaskRectOffset2 = 100000;
		public const double cCompileMaskShowFullCollapse = 0.000015;
		public const int cCompileMaskShowHalfCollapse = 0;
		public const int cCollapsedCompileMaskSize = 1000000;
		public const int cCollapseCompileMaskButtonSize = 800000;
		public const int cCollapseCompileMaskButtonOffset = 100000;

		/// <summary>
		/// The bounding-rectangle inflations differ by object: 200000 here for pins, 500000 for the
		/// full pin rectangle and 1000000 for polylines further down.
		/// </summary>
		public const int cPinBoundingRectInflate = 200000;
		public const int cMinWireUnderlineWidth = 500000;
		public const int cMinBusUnderlineWidth = 700000;
		public const string cCompilationMaskedPopupString = "Removed by Compilation Mask";
		public const int cEmtpyContainerBoundingRectangleSize = 500000;
		/// <summary>
		/// These are the full-size parameter-set geometry values; the Tiny set below derives from
		/// them.
		/// </summary>
		public const int cParameterSetLineWidth = 100000;
		public const int cParameterSetLineLength = 600000;
		public const int cParameterSetCircleRadius = 600000;
		public const int cParameterSetCircleCenterOffset = 1200000;
		public const int cParameterSetIOffsetX = 1200000;
		public const int cParameterSetIOffsetY = 500000;
		public const int cParameterSetTextOffetX = 2000000;
		public const int cParameterSetParamDefaultLength = 500000;
		public const int cParameterSetParam000XOffset = 3200000;
		public const int cParameterSetParam090XOffset = 400000;
		public const int cParameterSetParam090YOffset = 2400000;
		public const int cParameterSetParam180XOffset = 1200000;
		public const int cParameterSetParam270XOffset = 1000000;
		public const int cParameterSetParam270YOffset = 2200000;
		public const int cParameterSetParamYOffset = 200000;
		public const int cParameterSetParamDeltaYOffset1 = 1200000;
		/// <summary>
		/// Each Tiny value is its full-size partner divided by 3 in integer arithmetic. For
		/// example, 100000 / 3 gives 33333, 500000 / 3 gives 166666 and 3200000 / 3 gives 1066666.
		/// A changed full-size value needs its Tiny partner recomputed the same way.
		/// </summary>
		public const int cParameterSetTinyLineWidth = 33333;
		public const int cParameterSetTinyLineLength = 200000;
		public const int cParameterSetTinyCircleRadius = 200000;
		public const int cParameterSetTinyCircleCenterOffset = 400000;
		public const int cParameterSetTinyIOffsetX = 400000;
		public const int cParameterSetTinyIOffsetY = 166666;
		public const int cParameterSetTinyTextOffetX = 666666;
		public const int cParameterSetTinyParamDefaultLength = 166666;
		public const int cParameterSetTinyParam000XOffset = 1066666;
		public const int cParameterSetTinyParam090XOffset = 133333;
		public const int cParameterSetTinyParam090YOffset = 800000;
		public const int cParameterSetTinyParam180XOffset = 400000;
		public const int cParameterSetTinyParam270XOffset = 333333;
		public const int cParameterSetTinyParam270YOffset = 733333;
		public const int cParameterSetTinyParamYOffset = 66666;
		public const int cParameterSetTinyParamDeltaYOffset1 = 400000;
		/// <summary>
		/// The differential-pair marker is 2150000 wide and 1000000 high, with a 100000 shadow.
		/// </summary>
		public const int cDifferentialPairWidth = 2150000;
		public const int cDifferentialPairHeight = 1000000;
		public const int cDifferentialPairShadowSize = 100000;
		/// <summary>
		/// The default snap grid is 100 mils, and the minimum equals one cBaseUnit (10 mils).
		/// </summary>
		public const int cDefaultSnapGridSize = 1000000;
		public const int cMinimumSnapGridSize = 100000;
		public const double cMinZoomFactor = 5E-07;
		public const int cMaxZoomFactor = 0;
		public const int cPrintZoomFactor = 0;
		/// <summary>
		/// The three height parts sum to the whole: 5000000 + 2000000 + 1000000 = cTitleBlockHeight
		/// (8000000). The Title, Size, Date1 and File1 text X positions sit 500000 inside
		/// cTitleBlockWidth.
		/// </summary>
		public const int cTitleBlockWidth = 35000000;
		public const int cTitleBlockWidth1 = 10000000;
		public const int cTitleBlockWidth2 = 15000000;
		public const int cTitleBlockWidth3 = 30000000;
		public const int cTitleBlockHeight = 8000000;
		public const int cTitleBlockHeight1 = 5000000;
		public const int cTitleBlockHeight2 = 2000000;
		public const int cTitleBlockHeight3 = 1000000;
		public const int cTitleBlockTextXPos_Title = 34500000;
		public const int cTitleBlockTextXPos_Number = 29500000;
		public const int cTitleBlockTextXPos_Revision = 9500000;
		public const int cTitleBlockTextXPos_Size = 34500000;
		public const int cTitleBlockTextXPos_SheetStyle = 34000000;
		public const int cTitleBlockTextYPos_SheetStyle = 3500000;
		public const int cTitleBlockTextXPos_Date1 = 34500000;
		public const int cTitleBlockTextXPos_Date2 = 30000000;
		public const int cTitleBlockTextXPos_SheetNbr = 14500000;
		public const int cTitleBlockTextXPos_File1 = 34500000;
		public const int cTitleBlockTextXPos_File2 = 30000000;
		public const int cTitleBlockTextXPos_DrawnBy = 14500000;
		public const int cTitleBlockTextYPos_TextLine1 = 2000000;
		public const int cTitleBlockTextYPos_TextLine2 = 1000000;
		/// <summary>
		/// These ANSI title-block values are independent literals. Numbers 11 and 13 share
		/// 42000000.
		/// </summary>
		public const int cAnsiTitleBlock1 = 17500000;
		public const int cAnsiTitleBlock2 = 62500000;
		public const int cAnsiTitleBlock3 = 42500000;
		public const int cAnsiTitleBlock4 = 12500000;
		public const int cAnsiTitleBlock5 = 6300000;
		public const int cAnsiTitleBlock6 = 2500000;
		public const int cAnsiTitleBlock7 = 38700000;
		public const int cAnsiTitleBlock8 = 32500000;
		public const int cAnsiTitleBlock9 = 27600000;
		public const int cAnsiTitleBlock10 = 3600000;
		public const int cAnsiTitleBlock11 = 42000000;
		public const int cAnsiTitleBlock12 = 17000000;
		public const int cAnsiTitleBlock13 = 42000000;
		public const int cAnsiTitleBlock14 = 38200000;
		public const int cAnsiTitleBlock15 = 27100000;
		public const int cAnsiTitleBlock16 = 3100000;
		public const int cOldSheetEntryGrid = 10;
		public const int cPolylineCutterBoxHeight = 300000;
		/// <summary>
		/// The default angles are 300 degrees apart and lie symmetric about 0 (30 and 360 − 30).
		/// </summary>
		public const int cDefaultStartAngle = 30;
		public const int cDefaultEndAngle = 330;
		/// <summary>
		/// The range 100000 to 20000000 at a step of 100000 gives 199 steps, which is 200 allowed
		/// values.
		/// </summary>
		public const int cIEESymbolScale_Min = 100000;
		public const int cIEESymbolScale_Max = 20000000;
		public const int cIEESymbolScale_Step = 100000;
		public const int cJumpLocationZoomRectWidth = 20000000;
		public const int cJumpLocationZoomRectHeight = 20000000;
		public const int cSheetSymbolBoundingRectInflate = 2000000;
		public const int cSheetSymbolDeviceSheetRadius = 500000;
		public const int cPinFullBoundingRectInflate = 500000;
		public const int cPolylineBoundingRectInflate = 1000000;
		public const int cFindReplaceRectInflate = 5000000;
		public const int cPinIEEESymbolRectInflateBy = 600000;
		/// <summary>
		/// cMinPortWidth (3000000) lies below both default port widths: 5000000 imperial and
		/// 3937008 metric.
		/// </summary>
		public const int cPortWidthInflate = 1000000;
		public const int cMinPortWidth = 3000000;
		/// <summary>
		/// The window kinds run contiguously from 1 to 4, and First and Last bound that range. A
		/// new kind outside 1..4 needs cWindowKindSch_Last or First moved as well.
		/// </summary>
		public const int cWindowKindSchematic = 1;
		public const int cWindowKindSchematicLibrary = 2;
		public const int cWindowKindOpenBus = 3;
		public const int cWindowKindFSM = 4;
		public const int cWindowKindSch_First = 1;
		public const int cWindowKindSch_Last = 4;

		/// <summary>
		/// The Y offset is the negated X offset in both systems, and the metric value is c5_0MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDuplicateOffsetX =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 2000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDuplicateOffsetY =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, -2000000 },
				{ TUnitSystem.eMetric, -1968504 }
				});

		/// <summary>
		/// The minimum border gap is 1000000 imperial and c2_5MM metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cMinSheetSymbolBorderGap =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 984252 }
				});

		/// <summary>
		/// The long display names use the same eight keys as cUnits.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnit, string> cUnitStrings =
			new ReadOnlyDictionary<TUnit, string>(
				new Dictionary<TUnit, string>
				{
				{ TUnit.eMil, "Mils" },
				{ TUnit.eMM, "Millimeters" },
				{ TUnit.eIN, "Inches" },
				{ TUnit.eCM, "Centimeters" },
				{ TUnit.eDXP, "Dxp Defaults" },
				{ TUnit.eM, "Meters" },
				{ TUnit.eAutoImperial, "Auto-Imperial" },
				{ TUnit.eAutoMetric, "Auto-Metric" },
				});

		/// <summary>
		/// The imperial units (mil, inch, auto-imperial) share 250000, or 25 mils. The metric units
		/// share c1_00MM, and eDXP alone uses 500000.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnit, int> cMostCommonGrid =
			new ReadOnlyDictionary<TUnit, int>(
				new Dictionary<TUnit, int>
				{
				{ TUnit.eMil, 250000 },
				{ TUnit.eMM, 393701 },
				{ TUnit.eIN, 250000 },
				{ TUnit.eCM, 393701 },
				{ TUnit.eDXP, 500000 },
				{ TUnit.eM, 393701 },
				{ TUnit.eAutoImperial, 250000 },
				{ TUnit.eAutoMetric, 393701 },
				});

		public readonly static IReadOnlyDictionary<TUnitSystem, string> cDefaultPrimitivesFileExtension =
			new ReadOnlyDictionary<TUnitSystem, string>(
				new Dictionary<TUnitSystem, string>
				{
				{ TUnitSystem.eImperial, ".dft" },
				{ TUnitSystem.eMetric, ".MMsdft" }
				});

		public readonly static IReadOnlyDictionary<TPinTextRotationAnchor, string> cPinTextRotationAnchorStrings =
			new ReadOnlyDictionary<TPinTextRotationAnchor, string>(
				new Dictionary<TPinTextRotationAnchor, string>
				{
				{ TPinTextRotationAnchor.raPin, "Pin" },
				{ TPinTextRotationAnchor.raComponent, "Component" }
				});

		/// <summary>
		/// The junction diameters grow with TSize from 200000 to 1000000.
		/// </summary>
		public readonly static IReadOnlyDictionary<TSize, int> cJunctionSizeArray =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 200000 },
				{ TSize.eSmall, 300000 },
				{ TSize.eMedium, 500000 },
				{ TSize.eLarge, 1000000 }
				});

		/// <summary>
		/// The drag sizes differ from cJunctionSizeArray only at eZeroSize (300000 against 200000).
		/// </summary>
		public readonly static IReadOnlyDictionary<TSize, int> cDragJunctionSizeArray =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 300000 },
				{ TSize.eSmall, 300000 },
				{ TSize.eMedium, 500000 },
				{ TSize.eLarge, 1000000 }
				});

		/// <summary>
		/// These are not always half of cJunctionSizeArray. eZeroSize (100000) and eLarge (500000)
		/// are halves, but eSmall gives 200000 for 300000 and eMedium gives 300000 for 500000. Read
		/// this table rather than dividing.
		/// </summary>
		public readonly static IReadOnlyDictionary<TSize, int> cHalfJunctionSizeArray =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 100000 },
				{ TSize.eSmall, 200000 },
				{ TSize.eMedium, 300000 },
				{ TSize.eLarge, 500000 }
				});
		/// <summary>
		/// eZeroSize maps to a step of 0; the other sizes double each time, from 500000 to 2000000.
		/// </summary>
		public readonly static IReadOnlyDictionary<TSize, int> cDragStepArray =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 0 },
				{ TSize.eSmall, 500000 },
				{ TSize.eMedium, 1000000 },
				{ TSize.eLarge, 2000000 }
				});

		/// <summary>
		/// SheetSymbolLineWidthArray, cSymbolLineWidthArray and LineWidthArrayC hold identical
		/// contents but are separate fields.
		/// </summary>
		public readonly static IReadOnlyDictionary<TSize, int> SheetSymbolLineWidthArray =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 0 },
				{ TSize.eSmall, 100000 },
				{ TSize.eMedium, 300000 },
				{ TSize.eLarge, 500000 }
				});
		/// <summary>
		/// The keys are the same four TArrowKind values as cArrowKindStrings. RectAndTri and
		/// ArrowTail match cSheetEntryWidth (1500000).
		/// </summary>
		public readonly static IReadOnlyDictionary<TArrowKind, int> cSheetEntrySymbolWidths =
			new ReadOnlyDictionary<TArrowKind, int>(
				new Dictionary<TArrowKind, int>
				{
				{ TArrowKind.eArrowKind_RectAndTri, 1500000 },
				{ TArrowKind.eArrowKind_Triangle, 800000 },
				{ TArrowKind.eArrowKind_Arrow, 1200000 },
				{ TArrowKind.eArrowKind_ArrowTail, 1500000 }
				});


		public readonly static IReadOnlyDictionary<TSize, int> cSymbolLineWidthArray =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 0 },
				{ TSize.eSmall, 100000 },
				{ TSize.eMedium, 300000 },
				{ TSize.eLarge, 500000 }
				});
		/// <summary>
		/// The three snap-grid dictionaries repeat the const pairs cDefaultSnapGridSizeMils_N and
		/// cDefaultSnapGridSizeMMs_N further down, value for value. Editing one without the other
		/// makes the two disagree.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSnapGridSize_1 =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 100000 },
				{ TUnitSystem.eMetric, 393701 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSnapGridSize_2 =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 500000 },
				{ TUnitSystem.eMetric, 984252 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultSnapGridSize_3 =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});
		/// <summary>
		/// The electrical-grid dictionaries likewise repeat cDefaultElectricalGridSizeMils_N and
		/// MMs_N. The metric entries are c0_40MM, c1_00MM and c2_0MM.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultElectricalGridSize_1 =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 40000 },
				{ TUnitSystem.eMetric, 157480 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultElectricalGridSize_2 =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 200000 },
				{ TUnitSystem.eMetric, 393701 }
				});
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultElectricalGridSize_3 =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 400000 },
				{ TUnitSystem.eMetric, 787402 }
				});
		/// <summary>
		/// This repeats cDefaultVisibleGridSizeMils and cDefaultVisibleGridSizeMMs.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cDefaultVisibleGridSize =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 393701 }
				});
		/// <summary>
		/// The harness entry minimum offset is 1000000 imperial and c5_0MM metric.
		/// </summary>
		public readonly static IReadOnlyDictionary<TUnitSystem, int> cHarnessEntryMinOffset =
			new ReadOnlyDictionary<TUnitSystem, int>(
				new Dictionary<TUnitSystem, int>
				{
				{ TUnitSystem.eImperial, 1000000 },
				{ TUnitSystem.eMetric, 1968504 }
				});

		/// <summary>
		/// As consts, these values are compiled into every caller, unlike the matching static
		/// dictionaries above, which are read at run time.
		/// </summary>
		public const int cDefaultSnapGridSizeMils_1 = 100000;
		public const int cDefaultSnapGridSizeMils_2 = 500000;
		public const int cDefaultSnapGridSizeMils_3 = 1000000;
		public const int cDefaultSnapGridSizeMMs_1 = 393701;
		public const int cDefaultSnapGridSizeMMs_2 = 984252;
		public const int cDefaultSnapGridSizeMMs_3 = 1968504;
		public const int cDefaultElectricalGridSizeMils_1 = 40000;
		public const int cDefaultElectricalGridSizeMils_2 = 200000;
		public const int cDefaultElectricalGridSizeMils_3 = 400000;
		public const int cDefaultElectricalGridSizeMMs_1 = 157480;
		public const int cDefaultElectricalGridSizeMMs_2 = 393701;
		public const int cDefaultElectricalGridSizeMMs_3 = 787402;
		public const int cDefaultVisibleGridSizeMils = 1000000;
		public const int cDefaultVisibleGridSizeMMs = 393701;
		/// <summary>
		/// The imperial coarse grids are 50, 100 and 200 mils, and the fine grids 10, 20 and 50
		/// mils, so Fine3 equals Coarse1. The metric sets are c2_5MM, c5_0MM and c10_0MM, then
		/// c0_50MM, c1_00MM and c2_0MM.
		/// </summary>
		public const int cDefaultGridSizeMils_Coarse1 = 500000;
		public const int cDefaultGridSizeMils_Coarse2 = 1000000;
		public const int cDefaultGridSizeMils_Coarse3 = 2000000;
		public const int cDefaultGridSizeMils_Fine1 = 100000;
		public const int cDefaultGridSizeMils_Fine2 = 200000;
		public const int cDefaultGridSizeMils_Fine3 = 500000;
		public const int cDefaultGridSizeMMs_Coarse1 = 984252;
		public const int cDefaultGridSizeMMs_Coarse2 = 1968504;
		public const int cDefaultGridSizeMMs_Coarse3 = 3937008;
		public const int cDefaultGridSizeMMs_Fine1 = 196850;
		public const int cDefaultGridSizeMMs_Fine2 = 393701;
		public const int cDefaultGridSizeMMs_Fine3 = 787402;
		public const int cPreviousDefaultElectricalGridSize_1 = 1000000;
		public const int cPreviousDefaultElectricalGridSize_2 = 800000;
		/// <summary>
		/// The default sheet-number space of 12 lies inside the 1 to 16 range.
		/// </summary>
		public const int cSheetNumberSpaceSizeMin = 1;
		public const int cDefaultSheetNumberSpaceSize = 12;
		public const int cSheetNumberSpaceSizeMax = 16;
		/// <summary>
		/// This value equals cCharacterApproximativeWidth (800000) further down; the two are
		/// separate fields.
		/// </summary>
		public const int cApproxCharacterWidth = 800000;
		/// <summary>
		/// The hit-test tolerances range from 100000 to 500000. Several share 300000 but are
		/// independent.
		/// </summary>
		public const int cCrossOverTolerance = 300000;
		public const int cCrossJunctionTolerance = 500000;
		public const int cMiniviewerTolerance = 500000;
		public const int cSimpleLineTolerance = 300000;
		public const int cLineTolerance = 300000;
		public const int cBusEntryTolerance = 500000;
		public const int cArcTolerance = 200000;
		public const int cEllipticalArcTolerance = 200000;
		public const int cZeroSizeLineSmallTolerance = 100000;
		public const int cArcHitTestExtraTolearance = 300000;
		public const int cOldMaxPolygonVertices = 50;

		/// <summary>
		/// The size coefficients run 1 to 4 from eZeroSize to eLarge.
		/// </summary>
		public const int CLineShapeArrowRatio = 2;
		public const int cIeeeSymbolScaleForPin = 10;
		public readonly static IReadOnlyDictionary<TSize, int> CLineShapeSizeCoefs =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 1 },
				{ TSize.eSmall, 2 },
				{ TSize.eMedium, 3 },
				{ TSize.eLarge, 4 }
				});

		/// <summary>
		/// The offsets are symmetric: inner positions are negative and outer ones positive, with
		/// the edges at half the distance (±3 against ±6).
		/// </summary>
		public readonly static IReadOnlyDictionary<TIeeeSymbolPosition, int> cIeeeSymbolPositionOffsets =
			new ReadOnlyDictionary<TIeeeSymbolPosition, int>(
				new Dictionary<TIeeeSymbolPosition, int>
				{
				{ TIeeeSymbolPosition.eInner, -6 },
				{ TIeeeSymbolPosition.eInnerEdge, -3 },
				{ TIeeeSymbolPosition.eOuterEdge, 3 },
				{ TIeeeSymbolPosition.eOuter, 6 }
				});

		public readonly static IReadOnlyDictionary<TCursorShape, string> cCursorShapeStrings =
			new ReadOnlyDictionary<TCursorShape, string>(
				new Dictionary<TCursorShape, string>
				{
				{ TCursorShape.eLargeCursor90, "Large Cursor 90" },
				{ TCursorShape.eSmallCursor90, "Small Cursor 90" },
				{ TCursorShape.eSmallCursor45, "Small Cursor 45" },
				{ TCursorShape.eTinyCursor45, "Tiny Cursor 45" }
				});

		/// <summary>
		/// The width tolerance is half the approximate character width (400000 of 800000).
		/// </summary>
		public const int cCharacterApproximativeWidth = 800000;
		public const int cCharacterApproximativeHeight = 1000000;
		public const int cCharacterWidthTolerance = 400000;
		public const int cLabelTextSuperscriptGap = 200000;
		public const int cConnectionDrawingThreshold = 3;

		public const int cSheetEntryWidth = 1500000;
		public const int cSheetEntryTextGap = 500000;
		public const int cSheetEntryArrowThickness = 200000;

		/// <summary>
		/// With cMultichannelDrawingInstances at 2, the offset of 200000 is the only shift between
		/// the two drawn copies.
		/// </summary>
		public const int cPortTextGap = 1000000;
		public const int cMultichannelDrawingOffset = 200000;
		public const int cMultichannelDrawingInstances = 2;
		public const int cDefaultHarnessYSize = 2000000;
		public const int cDefaultHarnessXSize = 1600000;
		/// <summary>
		/// The harness arc radius is bounded between 100000 and 1000000.
		/// </summary>
		public const int cHarnessArcRadius_Max = 1000000;
		public const int cHarnessArcRadius_Min = 100000;
		public const int cHarnessEntryWidth = 200000;
		public const int cHarnessEntryHeight = 200000;

		/// <summary>
		/// Most entries are the enum member name without its leading 'e'. The eDiagram entries map
		/// to empty strings. A TObjectId not listed here throws on indexer lookup.
		/// </summary>
		public readonly static IReadOnlyDictionary<TObjectId, string> cContextHelpStringsByObjectId =
			new ReadOnlyDictionary<TObjectId, string>(
				new Dictionary<TObjectId, string>
				{
				{ TObjectId.eFirstObjectID, "FirstObjectID" },
				{ TObjectId.eClipBoardContainer, "ClipBoardContainer" },
				{ TObjectId.eNote, "Note" },
				{ TObjectId.eProbe, "Probe" },
				{ TObjectId.eRectangle, "Rectangle" },
				{ TObjectId.eLine, "Line" },
				{ TObjectId.eConnectionLine, "ConnectionLine" },
				{ TObjectId.eBusEntry, "BusEntry" },
				{ TObjectId.eArc, "Arc" },
				{ TObjectId.eEllipticalArc, "EllipticalArc" },
				{ TObjectId.eRoundRectangle, "RoundRectangle" },
				{ TObjectId.eImage, "Image" },
				{ TObjectId.ePie, "Pie" },
				{ TObjectId.eTextFrame, "TextFrame" },
				{ TObjectId.eRichTextDocument, "RichTextDocument" },
				{ TObjectId.eEllipse, "Ellipse" },
				{ TObjectId.eJunction, "Junction" },
				{ TObjectId.ePolygon, "Polygon" },
				{ TObjectId.ePolyline, "Polyline" },
				{ TObjectId.eWire, "Wire" },
				{ TObjectId.eBus, "Bus" },
				{ TObjectId.eBezier, "Bezier" },
				{ TObjectId.eLabel, "Label" },
				{ TObjectId.eHyperlink, "Hyperlink" },
				{ TObjectId.eNetLabel, "NetLabel" },
				{ TObjectId.eDesignator, "Designator" },
				{ TObjectId.eSchComponent, "SchComponent" },
				{ TObjectId.eParameter, "Parameter" },
				{ TObjectId.eParameterSet, "ParameterSet" },
				{ TObjectId.eParameterList, "ParameterList" },
				{ TObjectId.eSheetName, "SheetName" },
				{ TObjectId.eSheetFileName, "SheetFileName" },
				{ TObjectId.eSheet, "Sheet" },
				{ TObjectId.eSchLib, "SchLib" },
				{ TObjectId.eSymbol, "Symbol" },
				{ TObjectId.eNoERC, "NoERC" },
				{ TObjectId.eErrorMarker, "ErrorMarker" },
				{ TObjectId.ePin, "Pin" },
				{ TObjectId.ePort, "Port" },
				{ TObjectId.ePowerObject, "PowerObject" },
				{ TObjectId.eSheetEntry, "SheetEntry" },
				{ TObjectId.eSheetSymbol, "SheetSymbol" },
				{ TObjectId.eTemplate, "Template" },
				{ TObjectId.eTaskHolder, "TaskHolder" },
				{ TObjectId.eMapDefiner, "MapDefiner" },
				{ TObjectId.eImplementationMap, "ImplementationMap" },
				{ TObjectId.eImplementation, "Implementation" },
				{ TObjectId.eImplementationsList, "ImplementationsList" },
				{ TObjectId.eCrossSheetConnector, "CrossSheetConnector" },
				{ TObjectId.eCompileMask, "CompileMask" },
				{ TObjectId.eOpenBusComponent, "OpenBusComponent" },
				{ TObjectId.eOpenBusLink, "OpenBusLink" },
				{ TObjectId.eOpenBusDesignator, "OpenBusDesignator" },
				{ TObjectId.eHarnessConnector, "HarnessConnector" },
				{ TObjectId.eHarnessEntry, "HarnessEntry" },
				{ TObjectId.eHarnessConnectorType, "HarnessConnectorType" },
				{ TObjectId.eSignalHarness, "SignalHarness" },
				{ TObjectId.eOpenBusPort, "OpenBusPort" },
				{ TObjectId.eHighLevelCodeSymbol, "HighLevelCodeSymbol" },
				{ TObjectId.eHighLevelCodeEntry, "HighLevelCodeEntry" },
				{ TObjectId.eOpenBusPinGroup, "OpenBusPinGroup" },
				{ TObjectId.eBlanket, "Blanket" },
				{ TObjectId.eRTFLink, "RTFLink" },
				{ TObjectId.eFSMState, "FSMState" },
				{ TObjectId.eFSMTransition, "FSMTransition" },
				{ TObjectId.eCommentThread, "CommentThread" },
				{ TObjectId.eCommentThreadNote, "CommentThreadNote" },
				{ TObjectId.eFSMNote, "FSMNote" },
				{ TObjectId.eDiagramModule, "" },
				{ TObjectId.eDiagramModuleName, "" },
				{ TObjectId.eDiagramModuleSource, "" },
				{ TObjectId.eDiagramConnector, "" },
				{ TObjectId.eDiagramBlock, "" },
				{ TObjectId.eDiagramHarness, "" },
				{ TObjectId.eDiagramHarnessName, "" },
				{ TObjectId.eDiagramHarnessSource, "" },
				{ TObjectId.eDiagramConnectorLink, "" },
				{ TObjectId.eDiagramPin, "" },
				{ TObjectId.eLastObjectId, "LastObjectId" },
				});

		/// <summary>
		/// Pins, sheet entries, harness entries and high-level-code entries appear here but not in
		/// cComplexTextObjectSet.
		/// </summary>
		public readonly static TObjectId[] cEditableChildren =
			new[]
			{
				TObjectId.eSheetFileName,
				TObjectId.eSheetName,
				TObjectId.eDesignator,
				TObjectId.eOpenBusDesignator,
				TObjectId.eParameter,
				TObjectId.ePin,
				TObjectId.eSheetEntry,
				TObjectId.eHarnessEntry,
				TObjectId.eHarnessConnectorType,
				TObjectId.eHighLevelCodeEntry
			};

		/// <summary>
		/// The set covers three standard ground styles and two GOST ones.
		/// </summary>
		public readonly static TPowerObjectStyle[] cGroundTypeSet = new[]
		{
			TPowerObjectStyle.ePowerGndPower,
			TPowerObjectStyle.ePowerGndSignal,
			TPowerObjectStyle.ePowerGndEarth,
			TPowerObjectStyle.eGOSTPowerGndPower,
			TPowerObjectStyle.eGOSTPowerGndEarth
		};

		/// <summary>
		/// Both members of VirtualObjectsSet (eCommentThread and eCommentThreadNote) also appear in
		/// this set.
		/// </summary>
		public readonly static TObjectId[] cNonSelectableObjects =
			new[]
			{
				TObjectId.eClipBoardContainer,
				TObjectId.eConnectionLine,
				TObjectId.eParameterList,
				TObjectId.eSheet,
				TObjectId.eSchLib,
				TObjectId.eTemplate,
				TObjectId.eMapDefiner,
				TObjectId.eImplementationMap,
				TObjectId.eImplementation,
				TObjectId.eImplementationsList,
				TObjectId.eOpenBusPinGroup,
				TObjectId.eCommentThread,
				TObjectId.eCommentThreadNote
			};

		public readonly static TObjectId[] VirtualObjectsSet =
			new[] { TObjectId.eCommentThread, TObjectId.eCommentThreadNote };

		public readonly static IReadOnlyDictionary<TParameterType, string> cParameterTypeStrings =
			new ReadOnlyDictionary<TParameterType, string>(
				new Dictionary<TParameterType, string>
				{
				{ TParameterType.eParameterType_String, "STRING" },
				{ TParameterType.eParameterType_Boolean, "BOOLEAN" },
				{ TParameterType.eParameterType_Integer, "INTEGER" },
				{ TParameterType.eParameterType_Float, "FLOAT" },
				});

		/// <summary>
		/// The display strings need not equal the member names: RectAndTri shows as "Block &amp;
		/// Triangle".
		/// </summary>
		public readonly static IReadOnlyDictionary<TArrowKind, string> cArrowKindStrings =
			new ReadOnlyDictionary<TArrowKind, string>(
				new Dictionary<TArrowKind, string>
				{
				{ TArrowKind.eArrowKind_RectAndTri, "Block & Triangle" },
				{ TArrowKind.eArrowKind_Triangle, "Triangle" },
				{ TArrowKind.eArrowKind_Arrow, "Arrow" },
				{ TArrowKind.eArrowKind_ArrowTail, "Arrow Tail" },
				});

		public readonly static IReadOnlyDictionary<TConnectorKind, string> cConnectorKindStrings =
			new ReadOnlyDictionary<TConnectorKind, string>(
				new Dictionary<TConnectorKind, string>
				{
				{ TConnectorKind.eConnectorKind_Poly, "Polygon" },
				{ TConnectorKind.eConnectorKind_Arrow, "Arrow" },
				{ TConnectorKind.eConnectorKind_Round, "Round" },
				});

		public readonly static IReadOnlyDictionary<TBusTextStyle, string> cBusTextStyleStrings =
			new ReadOnlyDictionary<TBusTextStyle, string>(
				new Dictionary<TBusTextStyle, string>
				{
				{ TBusTextStyle.eBusTextStyle_Full, "Full" },
				{ TBusTextStyle.eBusTextStyle_Prefix, "Prefix" },
				});

		public readonly static IReadOnlyDictionary<TSheetSymbolType, string> cSheetSymbolTypeStrings =
			new ReadOnlyDictionary<TSheetSymbolType, string>(
				new Dictionary<TSheetSymbolType, string>
				{
				{ TSheetSymbolType.eSheetSymbolType_Normal, "Normal" },
				{ TSheetSymbolType.eSheetSymbolType_DeviceSheet, "Device Sheet" },
				{ TSheetSymbolType.eSheetSymbolType_DesignItem, "Design Item" },
				});

		public readonly static IReadOnlyDictionary<THighLevelCodeDataType, string> cHighLevelCodeDataTypeStrings =
			new ReadOnlyDictionary<THighLevelCodeDataType, string>(
				new Dictionary<THighLevelCodeDataType, string>
				{
				{ THighLevelCodeDataType.eHighLevelCodeDataType_SignedInteger, "Signed Integer" },
				{ THighLevelCodeDataType.eHighLevelCodeDataType_UnsignedInteger, "Unsigned Integer" },
				{ THighLevelCodeDataType.eHighLevelCodeDataType_FloatingPoint, "Floating Point" },
				{ THighLevelCodeDataType.eHighLevelCodeDataType_Boolean, "Boolean" },
				{ THighLevelCodeDataType.eHighLevelCodeDataType_Void, "void" },
				});

		public readonly static IReadOnlyDictionary<THighLevelCodeInterfaceMode, string> cHighLevelCodeInterfaceModeStrings =
			new ReadOnlyDictionary<THighLevelCodeInterfaceMode, string>(
				new Dictionary<THighLevelCodeInterfaceMode, string>
				{
				{ THighLevelCodeInterfaceMode.eHighLevelCodeInterfaceMode_Combinatorial, "Parallel Combinatorial" },
				{ THighLevelCodeInterfaceMode.eHighLevelCodeInterfaceMode_MultiCycle, "Parallel Multi-cycle" },
				{ THighLevelCodeInterfaceMode.eHighLevelCodeInterfaceMode_Wishbone, "Wishbone - Single Bus Cycle" },
				{ THighLevelCodeInterfaceMode.eHighLevelCodeInterfaceMode_ASP, "Wishbone - Multiple Bus Cycles" },
				});

		public readonly static IReadOnlyDictionary<TFloatingPointType, string> cFloatingPointTypeStrings =
			new ReadOnlyDictionary<TFloatingPointType, string>(
				new Dictionary<TFloatingPointType, string>
				{
				{ TFloatingPointType.eFloatingPointType_Single, "Single" },
				{ TFloatingPointType.eFloatingPointType_Double, "Double" },
				});

		/// <summary>
		/// eHighLevelCodeEntryType_Variable is displayed as "Port", so these strings cannot be
		/// derived from member names.
		/// </summary>
		public readonly static IReadOnlyDictionary<THighLevelCodeEntryType, string> cHighLevelCodeEntryTypeStrings =
			new ReadOnlyDictionary<THighLevelCodeEntryType, string>(
				new Dictionary<THighLevelCodeEntryType, string>
				{
				{ THighLevelCodeEntryType.eHighLevelCodeEntryType_Parameter, "Parameter" },
				{ THighLevelCodeEntryType.eHighLevelCodeEntryType_Control, "Control" },
				{ THighLevelCodeEntryType.eHighLevelCodeEntryType_Variable, "Port" },
				});

		public readonly static IReadOnlyDictionary<TMemoryInterfaceType, string> cMemoryInterfaceTypeStrings =
			new ReadOnlyDictionary<TMemoryInterfaceType, string>(
				new Dictionary<TMemoryInterfaceType, string>
				{
				{ TMemoryInterfaceType.eMemoryInterface_None, "None" },
				{ TMemoryInterfaceType.eMemoryInterface_Wishbone, "Wishbone" },
				{ TMemoryInterfaceType.eMemoryInterface_SinglePort, "Single Port" },
				{ TMemoryInterfaceType.eMemoryInterface_DualPort, "Dual Port" },
				{ TMemoryInterfaceType.eMemoryInterface_TrueDualPort, "True Dual Port" },
				});

		public readonly static IReadOnlyDictionary<THighLevelCodeBusMode, string> cWishboneAddressingMode =
			new ReadOnlyDictionary<THighLevelCodeBusMode, string>(
				new Dictionary<THighLevelCodeBusMode, string>
				{
				{ THighLevelCodeBusMode.eHighLevelCodeBusMode_ByteAddressing, "Byte Addressing" },
				{ THighLevelCodeBusMode.eHighLevelCodeBusMode_WordAddressing, "Word Addressing" },
				});

		public readonly static IReadOnlyDictionary<THighLevelCodeEntryRole, string> cHighLevelCodeEntryRoleStrings =
			new ReadOnlyDictionary<THighLevelCodeEntryRole, string>(
				new Dictionary<THighLevelCodeEntryRole, string>
				{
				{ THighLevelCodeEntryRole.eHighLevelCodeEntryRole_Unknown, "Unknown" },
				{ THighLevelCodeEntryRole.eHighLevelCodeEntryRole_Input, "Input" },
				{ THighLevelCodeEntryRole.eHighLevelCodeEntryRole_Output, "Output" },
				{ THighLevelCodeEntryRole.eHighLevelCodeEntryRole_Address, "Address" },
				{ THighLevelCodeEntryRole.eHighLevelCodeEntryRole_Select, "Select" },
				{ THighLevelCodeEntryRole.eHighLevelCodeEntryRole_WriteEnable, "WriteEnable" },
				});

		public readonly static IReadOnlyDictionary<TNoERCSymbol, string> cNoERCSymbolStrings =
			new ReadOnlyDictionary<TNoERCSymbol, string>(
				new Dictionary<TNoERCSymbol, string>
				{
				{ TNoERCSymbol.eNoERCSymbolCrossThin, "Thin Cross" },
				{ TNoERCSymbol.eNoERCSymbolCrossThick, "Thick Cross" },
				{ TNoERCSymbol.eNoERCSymbolCrossSmall, "Small Cross" },
				{ TNoERCSymbol.eNoERCSymbolCheckBox, "Checkbox" },
				{ TNoERCSymbol.eNoERCSymbolTriangle, "Triangle" },
				});


		/// <summary>
		/// The triangle half-length 266666 is two thirds of 400000 in integer arithmetic. The
		/// triangle thickness below is 0, and the thin cross uses 1000 against 50000 for the
		/// others.
		/// </summary>
		public readonly static IReadOnlyDictionary<TNoERCSymbol, int> cNoERCSymbolHalfLengths =
			new ReadOnlyDictionary<TNoERCSymbol, int>(
				new Dictionary<TNoERCSymbol, int>
				{
				{ TNoERCSymbol.eNoERCSymbolCrossThin, 400000 },
				{ TNoERCSymbol.eNoERCSymbolCrossThick, 400000 },
				{ TNoERCSymbol.eNoERCSymbolCrossSmall, 200000 },
				{ TNoERCSymbol.eNoERCSymbolCheckBox, 400000 },
				{ TNoERCSymbol.eNoERCSymbolTriangle, 266666 },
				});
		public readonly static IReadOnlyDictionary<TNoERCSymbol, int> cNoERCSymbolThicknesses =
			new ReadOnlyDictionary<TNoERCSymbol, int>(
				new Dictionary<TNoERCSymbol, int>
				{
				{ TNoERCSymbol.eNoERCSymbolCrossThin, 1000 },
				{ TNoERCSymbol.eNoERCSymbolCrossThick, 50000 },
				{ TNoERCSymbol.eNoERCSymbolCrossSmall, 50000 },
				{ TNoERCSymbol.eNoERCSymbolCheckBox, 50000 },
				{ TNoERCSymbol.eNoERCSymbolTriangle, 0 },
				});
		public readonly static IReadOnlyDictionary<RT_Workspace.TPinElectrical, string> ElectricalStrings =
			new ReadOnlyDictionary<RT_Workspace.TPinElectrical, string>(
				new Dictionary<RT_Workspace.TPinElectrical, string>
				{
				{ RT_Workspace.TPinElectrical.eElectricInput, "Input" },
				{ RT_Workspace.TPinElectrical.eElectricIO, "I/O" },
				{ RT_Workspace.TPinElectrical.eElectricOutput, "Output" },
				{ RT_Workspace.TPinElectrical.eElectricOpenCollector, "Open Collector" },
				{ RT_Workspace.TPinElectrical.eElectricPassive, "Passive" },
				{ RT_Workspace.TPinElectrical.eElectricHiZ, "HiZ" },
				{ RT_Workspace.TPinElectrical.eElectricOpenEmitter, "Open Emitter" },
				{ RT_Workspace.TPinElectrical.eElectricPower, "Power" },
				});
		public readonly static IReadOnlyDictionary<TPinItemMode, string> PinItemModeStrings =
			new ReadOnlyDictionary<TPinItemMode, string>(
				new Dictionary<TPinItemMode, string>
				{
				{ TPinItemMode.ePinItemMode_Default, "Default" },
				{ TPinItemMode.ePinItemMode_Custom, "Custom" },
				});

		/// <summary>
		/// The nine single characters are the std_logic values of IEEE 1164 (U, X, 0, 1, Z, W, L,
		/// H, -).
		/// </summary>
		public readonly static IReadOnlyDictionary<TStdLogicState, string> StdLogicStateStrings =
			new ReadOnlyDictionary<TStdLogicState, string>(
				new Dictionary<TStdLogicState, string>
				{
				{ TStdLogicState.eStdLogic_Unitialized, "U" },
				{ TStdLogicState.eStdLogic_ForcingUnknown, "X" },
				{ TStdLogicState.eStdLogic_Forcing0, "0" },
				{ TStdLogicState.eStdLogic_Forcing1, "1" },
				{ TStdLogicState.eStdLogic_HiZ, "Z" },
				{ TStdLogicState.eStdLogic_WeakUnknown, "W" },
				{ TStdLogicState.eStdLogic_Weak0, "L" },
				{ TStdLogicState.eStdLogic_Weak1, "H" },
				{ TStdLogicState.eStdLogic_DontCare, "-" },
				});

		public readonly static IReadOnlyDictionary<TTextHorzAnchor, string> cTextHorzAnchorStrings =
			new ReadOnlyDictionary<TTextHorzAnchor, string>(
				new Dictionary<TTextHorzAnchor, string>
				{
				{ TTextHorzAnchor.eTextHorzAnchor_None, "None" },
				{ TTextHorzAnchor.eTextHorzAnchor_Both, "Both" },
				{ TTextHorzAnchor.eTextHorzAnchor_Left, "Left" },
				{ TTextHorzAnchor.eTextHorzAnchor_Right, "Right" },
				});

		public readonly static IReadOnlyDictionary<TTextVertAnchor, string> cTextVertAnchorStrings =
			new ReadOnlyDictionary<TTextVertAnchor, string>(
				new Dictionary<TTextVertAnchor, string>
				{
				{ TTextVertAnchor.eTextVertAnchor_None, "None" },
				{ TTextVertAnchor.eTextVertAnchor_Both, "Both" },
				{ TTextVertAnchor.eTextVertAnchor_Top, "Top" },
				{ TTextVertAnchor.eTextVertAnchor_Bottom, "Bottom" },
				});

		public readonly static IReadOnlyDictionary<TStringIncrementStyle, string> cStringIncrementStyleStrings =
			new ReadOnlyDictionary<TStringIncrementStyle, string>(
				new Dictionary<TStringIncrementStyle, string>
				{
				{ TStringIncrementStyle.eSIS_None, "None" },
				{ TStringIncrementStyle.eSIS_HorizontalFirst, "Horizontal First" },
				{ TStringIncrementStyle.eSIS_VerticalFirst, "Vertical First" },
				});

		/// <summary>
		/// These attributes use a boolean editor. An attribute can sit in more than one editor
		/// list, as the glyph list below shows.
		/// </summary>
		public readonly static TObjectAttribute[] cBooleanEditorAttributes =
			new[]
			{
				TObjectAttribute.eObjectAttribute_IsHidden,
				TObjectAttribute.eObjectAttribute_Locked,
				TObjectAttribute.eObjectAttribute_Accessible,
				TObjectAttribute.eObjectAttribute_Solid,
				TObjectAttribute.eObjectAttribute_ShowName,
				TObjectAttribute.eObjectAttribute_IsMirrored,
				TObjectAttribute.eObjectAttribute_DesignatorLocked,
				TObjectAttribute.eObjectAttribute_PartIdLocked,
				TObjectAttribute.eObjectAttribute_PinsMoveable,
				TObjectAttribute.eObjectAttribute_ImageKeepAspect,
				TObjectAttribute.eObjectAttribute_ImageEmbed,
				TObjectAttribute.eObjectAttribute_ParameterAllowLibrarySynchronize,
				TObjectAttribute.eObjectAttribute_ParameterAllowDatabaseSynchronize,
				TObjectAttribute.eObjectAttribute_TextAutoposition,
				TObjectAttribute.eObjectAttribute_PinShowDesignator,
				TObjectAttribute.eObjectAttribute_ShowHiddenFields,
				TObjectAttribute.eObjectAttribute_ShowHiddenPins,
				TObjectAttribute.eObjectAttribute_ShowDesignator,
				TObjectAttribute.eObjectAttribute_TextFrameWordWrap,
				TObjectAttribute.eObjectAttribute_TextFrameShowBorder,
				TObjectAttribute.eObjectAttribute_TextFrameClipToRect,
				TObjectAttribute.eObjectAttribute_PowerObjectShowNetName,
				TObjectAttribute.eObjectAttribute_SchComponentUseLibraryName,
				TObjectAttribute.eObjectAttribute_SchComponentUseDBTableName,
				TObjectAttribute.eObjectAttribute_HideHarnessConnectorType,
				TObjectAttribute.eObjectAttribute_Collapsed,
				TObjectAttribute.eObjectAttribute_SuppressSpecific,
				TObjectAttribute.eObjectAttribute_NoERCActive,
				TObjectAttribute.eObjectAttribute_AutoSize
			};

		/// <summary>
		/// These attributes take free text, including coordinates, angles and names.
		/// </summary>
		public readonly static TObjectAttribute[] cStringEditorAttributes =
			new[]
			{
				TObjectAttribute.eObjectAttribute_LocationX,
				TObjectAttribute.eObjectAttribute_LocationY,
				TObjectAttribute.eObjectAttribute_CornerLocationX,
				TObjectAttribute.eObjectAttribute_CornerLocationY,
				TObjectAttribute.eObjectAttribute_Width,
				TObjectAttribute.eObjectAttribute_Radius,
				TObjectAttribute.eObjectAttribute_StartAngle,
				TObjectAttribute.eObjectAttribute_EndAngle,
				TObjectAttribute.eObjectAttribute_SecondaryRadius,
				TObjectAttribute.eObjectAttribute_StringText,
				TObjectAttribute.eObjectAttribute_Name,
				TObjectAttribute.eObjectAttribute_HarnessType,
				TObjectAttribute.eObjectAttribute_Description,
				TObjectAttribute.eObjectAttribute_ParameterValue,
				TObjectAttribute.eObjectAttribute_ParameterName,
				TObjectAttribute.eObjectAttribute_PinWidth,
				TObjectAttribute.eObjectAttribute_PinDefaultValue,
				TObjectAttribute.eObjectAttribute_PinDesignator,
				TObjectAttribute.eObjectAttribute_PinHiddenNetName,
				TObjectAttribute.eObjectAttribute_PinLength,
				TObjectAttribute.eObjectAttribute_RoundRectangleCornerRadiusX,
				TObjectAttribute.eObjectAttribute_RoundRectangleCornerRadiusY,
				TObjectAttribute.eObjectAttribute_SchComponentLibReference,
				TObjectAttribute.eObjectAttribute_SchComponentDesignator,
				TObjectAttribute.eObjectAttribute_SheetEntryDistanceFromTop,
				TObjectAttribute.eObjectAttribute_SymbolScaleFactor,
				TObjectAttribute.eObjectAttribute_TaskHolderInstanceName,
				TObjectAttribute.eObjectAttribute_SheetName,
				TObjectAttribute.eObjectAttribute_OwnerName,
				TObjectAttribute.eObjectAttribute_SchComponentComment,
				TObjectAttribute.eObjectAttribute_SchComponentLibraryName,
				TObjectAttribute.eObjectAttribute_SchComponentFootprint,
				TObjectAttribute.eObjectAttribute_SelectedVertex_X,
				TObjectAttribute.eObjectAttribute_SelectedVertex_Y,
				TObjectAttribute.eObjectAttribute_SelectedVertex2_X,
				TObjectAttribute.eObjectAttribute_SelectedVertex2_Y
			};
		/// <summary>
		/// Every member of cGlyphComboBoxEditorAttributes is also in this list, so testing this
		/// list alone cannot tell a glyph combo box from a plain one.
		/// </summary>
		public readonly static TObjectAttribute[] cComboBoxEditorAttributes =
			new[]
			{
				TObjectAttribute.eObjectAttribute_OwnerPartId,
				TObjectAttribute.eObjectAttribute_OwnerPartDisplayMode,
				TObjectAttribute.eObjectAttribute_LineStyle,
				TObjectAttribute.eObjectAttribute_StartLineShape,
				TObjectAttribute.eObjectAttribute_EndLineShape,
				TObjectAttribute.eObjectAttribute_LineShapeSize,
				TObjectAttribute.eObjectAttribute_Orientation,
				TObjectAttribute.eObjectAttribute_HorizontalJustification,
				TObjectAttribute.eObjectAttribute_VerticalJustification,
				TObjectAttribute.eObjectAttribute_Alignment,
				TObjectAttribute.eObjectAttribute_BorderWidth,
				TObjectAttribute.eObjectAttribute_LineWidth,
				TObjectAttribute.eObjectAttribute_JunctionSize,
				TObjectAttribute.eObjectAttribute_ParameterType,
				TObjectAttribute.eObjectAttribute_ParameterReadOnlyState,

				TObjectAttribute.eObjectAttribute_PinSwapId_Pin,
				TObjectAttribute.eObjectAttribute_PinSwapId_Part,
				TObjectAttribute.eObjectAttribute_PinSwapId_PartPin,
				TObjectAttribute.eObjectAttribute_PinFormalType,
				TObjectAttribute.eObjectAttribute_PinElectrical,
				TObjectAttribute.eObjectAttribute_PinIeeeSymbolInner,
				TObjectAttribute.eObjectAttribute_PinIeeeSymbolOuter,
				TObjectAttribute.eObjectAttribute_PinIeeeSymbolInnerEdge,
				TObjectAttribute.eObjectAttribute_PinIeeeSymbolOuterEdge,
				TObjectAttribute.eObjectAttribute_PinIeeeSymbolLineWidth,

				TObjectAttribute.eObjectAttribute_PinName_PositionMode,
				TObjectAttribute.eObjectAttribute_PinName_CustomPosition_RotationRelative,
				TObjectAttribute.eObjectAttribute_PinName_CustomPosition_RotationAnchor,
				TObjectAttribute.eObjectAttribute_PinName_FontMode,

				TObjectAttribute.eObjectAttribute_PinDesignator_PositionMode,
				TObjectAttribute.eObjectAttribute_PinDesignator_CustomPosition_RotationRelative,
				TObjectAttribute.eObjectAttribute_PinDesignator_CustomPosition_RotationAnchor,
				TObjectAttribute.eObjectAttribute_PinDesignator_FontMode,

				TObjectAttribute.eObjectAttribute_SheetEntrySide,
				TObjectAttribute.eObjectAttribute_PortArrowStyle,
				TObjectAttribute.eObjectAttribute_PortIOType,
				TObjectAttribute.eObjectAttribute_PowerObjectStyle,
				TObjectAttribute.eObjectAttribute_CrossSheetConnectorStyle,
				TObjectAttribute.eObjectAttribute_SchComponentDisplayMode,
				TObjectAttribute.eObjectAttribute_SchComponentPartId,
				TObjectAttribute.eObjectAttribute_SchComponentKind,
				TObjectAttribute.eObjectAttribute_IeeeSymbol,
				TObjectAttribute.eObjectAttribute_BusTextStyle,
				TObjectAttribute.eObjectAttribute_ArrowKind,
				TObjectAttribute.eObjectAttribute_OpenBusComponentInterfaceType,
				TObjectAttribute.eObjectAttribute_ParameterSetStyle,
				TObjectAttribute.eObjectAttribute_NoERCSymbol,
				TObjectAttribute.eObjectAttribute_FSMStateShape,
				TObjectAttribute.eObjectAttribute_FSMTransitionShape
			};
		/// <summary>
		/// The color attributes include the custom colors for pin names and designators.
		/// </summary>
		public readonly static TObjectAttribute[] cColorEditorAttributes =
			new[]
			{
				TObjectAttribute.eObjectAttribute_Color,
				TObjectAttribute.eObjectAttribute_TextColor,
				TObjectAttribute.eObjectAttribute_AreaColor,
				TObjectAttribute.eObjectAttribute_PinName_CustomColor,
				TObjectAttribute.eObjectAttribute_PinDesignator_CustomColor
			};
		/// <summary>
		/// These six line attributes form a subset of cComboBoxEditorAttributes.
		/// </summary>
		public readonly static TObjectAttribute[] cGlyphComboBoxEditorAttributes =
			new[]
			{
				TObjectAttribute.eObjectAttribute_LineStyle,
				TObjectAttribute.eObjectAttribute_StartLineShape,
				TObjectAttribute.eObjectAttribute_EndLineShape,
				TObjectAttribute.eObjectAttribute_LineShapeSize,
				TObjectAttribute.eObjectAttribute_BorderWidth,
				TObjectAttribute.eObjectAttribute_LineWidth
			};

		public readonly static IReadOnlyDictionary<TSize, int> LineWidthArrayC =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 0 },
				{ TSize.eSmall, 100000 },
				{ TSize.eMedium, 300000 },
				{ TSize.eLarge, 500000 },
				});

		/// <summary>
		/// The bus widths are 200000 more than LineWidthArrayC at every TSize, from 200000 up to
		/// 700000.
		/// </summary>
		public readonly static IReadOnlyDictionary<TSize, int> BusLineWidthArrayC =
			new ReadOnlyDictionary<TSize, int>(
				new Dictionary<TSize, int>
				{
				{ TSize.eZeroSize, 200000 },
				{ TSize.eSmall, 300000 },
				{ TSize.eMedium, 500000 },
				{ TSize.eLarge, 700000 },
				});

		/// <summary>
		/// c_BroadCast, c_NoEventData and c_FromSystem are all IntPtr.Zero, so comparing a value to
		/// any one of them also matches the other two.
		/// </summary>
		public readonly static IntPtr c_BroadCast = IntPtr.Zero;

		public readonly static IntPtr c_NoEventData = IntPtr.Zero;

		public readonly static IntPtr c_FromSystem = IntPtr.Zero;

		public readonly static IReadOnlyDictionary<TOpenBusInterruptKind, string> cOpenBusInterruptKinds =
			new ReadOnlyDictionary<TOpenBusInterruptKind, string>(
				new Dictionary<TOpenBusInterruptKind, string>
				{
				{ TOpenBusInterruptKind.ikLevel, "Level" },
				{ TOpenBusInterruptKind.ikEdge, "Edge" },
				});

		public readonly static IReadOnlyDictionary<TOpenBusInterruptPolarity, string> cOpenBusInterruptPolarity =
			new ReadOnlyDictionary<TOpenBusInterruptPolarity, string>(
				new Dictionary<TOpenBusInterruptPolarity, string>
				{
				{ TOpenBusInterruptPolarity.ipNegative, "Negative" },
				{ TOpenBusInterruptPolarity.ipPositive, "Positive" },
				});

		public const int cMultiPartNameByAlpha = 0;
		public const int cMultiPartNameByNumber = 1;
		/// <summary>
		/// The separator is ':' as a char and is not tied to cMultiPartNameByNumber.
		/// </summary>
		public const char cMultiPartNameByNumSeperatorInit = ':';

		public const string EmptyString = "";
		/// <summary>
		/// "*.*" is the wildcard file pattern matching any name with any extension.
		/// </summary>
		public const string DefaultFileName = "*.*";

		public const int MaxLocationMarks = 10;

		public const int cNoUnionIndex = 0;

		/// <summary>
		/// The SCHM message codes run 0 to 15 with no gaps or repeats. A new code must stay
		/// distinct, or two messages become indistinguishable.
		/// </summary>
		public const int SCHM_NullMessage = 0;
		public const int SCHM_PrimitiveRegistration = 1;
		public const int SCHM_BeginModify = 2;
		public const int SCHM_EndModify = 3;
		public const int SCHM_YieldToRobots = 4;
		public const int SCHM_CancelModify = 5;
		public const int SCHM_Create = 6;
		public const int SCHM_Destroy = 7;
		public const int SCHM_ProcessStart = 8;
		public const int SCHM_ProcessEnd = 9;
		public const int SCHM_ProcessCancel = 10;
		public const int SCHM_CycleEnd = 11;
		public const int SCHM_CycleStart = 12;

		public const int SCHM_SystemInvalid = 13;
		public const int SCHM_SystemValid = 14;

		public const int SCHM_DocumentUnregistration = 15;

		public const string c_BroadCastHandle = "";

		/// <summary>
		/// The event codes run 1 to 29, each distinct. They are grouped by kind with begin,
		/// success, aborted and stop steps, and a new code needs an unused number.
		/// </summary>
		public const int cInteractiveProcessBegin = 1;
		public const int cInteractiveProcessStop = 2;
		public const int cInteractiveProcessGoalAchieved = 3;
		public const int cInteractiveProcessCanceled = 4;

		public const int cInteractivePlacementBegin = 5;
		public const int cInteractivePlacementPartial = 6;
		public const int cInteractivePlacementSuccess = 7;
		public const int cInteractivePlacementAborted = 8;
		public const int cInteractivePlacementStop = 9;

		public const int cEditPropertyBegin = 10;
		public const int cEditPropertySuccess = 11;
		public const int cEditPropertyAborted = 12;
		public const int cEditPropertyStop = 13;

		public const int cEditLocationBegin = 14;
		public const int cEditLocationSuccess = 15;
		public const int cEditLocationAborted = 16;
		public const int cEditLocationStop = 17;

		public const int cEditTextInPlaceBegin = 18;
		public const int cEditTextInPlaceSuccess = 19;
		public const int cEditTextInPlaceAborted = 20;
		public const int cEditTextInPlaceStop = 21;

		public const int cDeleteBegin = 22;
		public const int cDeleteStop = 23;
		public const int cUndoRedo = 24;
		public const int cClipboardPaste = 25;

		public const int cObjectPlace = 26;
		public const int cEditObjectList = 27;

		public const int cInteractiveProcessUpdate = 28;

		public const int cClipboardClear = 29;

		public const int cDefaultDimBlendLevel = 80;
		public const int cDefaultThickenDelay = 60;

		/// <summary>
		/// These are two-character suffixes of equal length for the two halves of a pair.
		/// </summary>
		public const string cDiffPairPosNetNaming = "_P";
		public const string cDiffPairNegNetNaming = "_N";
		public const string cDiffPairParam = "DifferentialPair";
		public const string cClassNameParam = "ClassName";

		public const string cOpenBusPin_HarnessEntry_ParameterName = "OPENBUS~HarnessEntry";

		public const string cLibraryOpenbusCapability = "Library:Openbus";

		public const int cCurrentSchMinorVersion = 2;
		public const string cVariantSchLibrarySuffix = "Variants";

		// Parameter names
		public const string cParameterName_PartType = "PartType";
		public const string cParameterName_Comment = "Comment";
		public const string cParameterName_Description = "Description";
		public const string cParameterName_Designator = "Designator";
		public const string cParameterName_ComponentAlias = "Alias";
		public const string cParameterName_PinDefaultNetName = "DefaultNet";
		public const string cParameterName_PinSelectionMemory = "PinSelectionMemory";
		public const string cParameterName_PinHiddenNetName = "HiddenNetName";
		public const string cParameterName_PinUniqueId = "PinUniqueId";
		public const string cParameterName_ProbeDisplayName = "ProbeValueDisplay";
		public const string cParameterName_ProbeName = "ProbeName";
		public const string cParameterName_ProbeCustomName = "ProbeCustomName";
		public const string cParameterName_HelpURL = "HelpURL";
		public const string cParameterName_ComponentController = "Controller";
		public const string cParameterName_LibraryReference = "LibraryReference";
		public const string cParameterName_PageSetup = "PageSetup";
		public const string cParameterName_InstrumentProbe = "InstrumentProbe";
		public const string cParameterName_SimulationProbe = "SimulationProbe";
		public const string cParameterName_StyleID = "StyleID";
		public const string cParameterName_ExternalNetName = "ExternalNetName";
		public const string cParameterName_TextField = "Text Field";
		public const string cParameterName_PartField = "Part Field";
		public const string cParameterName_ExcludeFromSimulation = "ExcludeFromSimulation";
		public const string cParameterName_SimulationGenericComponent = "SimulationGenericComponent";

		// Style Ids
		public const int cStyleID_None = 0;

		// Probe Names
		public const string cInstrumentProbeName = "Instrument Probe";
		public const string cSimulationProbeName = "Simulation Probe";
		public const string cEmptyProbeName = "Empty Probe";

		// Expression
		public const char cFormula_IndirectionIndicator = '=';
		public const string cExpressionCalculationError = "#NAME?";
		public const string cExpressionRecursiveError = "#Circular Reference?";

		public const string cExpression_CurrentFootprint = "CurrentFootprint";
		public const string cExpression_VariantName = "VariantName";
		public const string cExpression_PCBConfigurationName = "PCBConfigurationName";

		public const string cObjectInspectorViewName = "SchObjectInspector";
		public const string cLibObjectInspectorViewName = "SchLibObjectInspector";
		public const string cOpenBusObjectInspectorViewName = "OpenBusObjectInspector";
		public const string cFSMObjectInspectorViewName = "FSMObjectInspector";

		// Interactive Macro keys and Parameter Names
		public const string cInteractiveMacroKey = "INTERACTIVE";
		public const string cInteractiveMacroKeyStart = "INTERACTIVE_START";
		public const string cInteractiveMacroParamId = "Id";

		/// <summary>
		/// The dragging macro uses the same 'X' and 'Y' chars further down, as separate fields.
		/// </summary>
		public const char cInteractiveMacroParamX = 'X';
		public const char cInteractiveMacroParamY = 'Y';

		public const string cInteractiveMacroParamLocationX = "LocationX";
		public const string cInteractiveMacroParamLocationY = "LocationY";
		public const string cInteractiveMacroParamKey = "Key";
		public const string cInteractiveMacroParamShift = "Shift";
		public const string cInteractiveMacroParamClass = "Class";
		public const string cInteractiveMacroParamMsg = "Msg";
		public const string cInteractiveMacroParamWparam = "WParam";
		public const string cInteractiveMacroParamLparam = "LParam";
		public const string cInteractiveMacroParamHwnd = "Hwnd";
		public const string cInteractiveMacroParamPID = "PID";

		public const string cSelectionMacroSelectedKey = "SELECTED";
		public const string cSelectionMacroDeselectedKey = "DESELECTED";

		public const string cSelectionMacroParamType = "Type";
		public const string cSelectionMacroParamLoX = "LowX";
		public const string cSelectionMacroParamLoY = "LowY";
		public const string cSelectionMacroParamHiX = "HighX";
		public const string cSelectionMacroParamHiY = "HighY";
		public const string cSelectionMacroParamLayer = "Layer";
		public const string cSelectionMacroParamHash = "Hash";
		public const string cSelectionMacroParamUniqueId = "UniqueId";

		public const string cDraggingMacroDragKey = "DRAG";
		public const string cDraggingMacroMultipleObjects = "MultipleObjects";
		public const string cDraggingMacroSelectedObjects = "SelectedObjects";
		public const string cDraggingMacroSingleObjects = "SingleObjects";

		public const string cDraggingMacroParamAction = "ActionName";
		public const char cDraggingMacroParamX = 'X';
		public const char cDraggingMacroParamY = 'Y';
		public const string cDraggingMacroChooseLocation = "ChooseLocation";

		public const string cLibraryComponentMacroPlaceKey = "PLACE_LIBRARY_COMPONENT";
		public const string cLibraryComponentMacroParams = "Params";
		public const string cLibraryComponentMacroLocation = "Location";

		public const string cQuickReplicateKey = "QUICK_REPLICATE";

		// Cursor Shapes
		public const int crHandCursor = 4;
		public const int crWarningCursor = 5;
		public const int crDragOkCursor = 6;
		public const int crPenCursor = 7;

		/// <summary>
		/// The cutter length is bounded between 2 and 10 grid sizes.
		/// </summary>
		public const int cMaxCutterGridSizeMultiple = 10;
		public const int cMinCutterGridSizeMultiple = 2;

		// Component Multi-Part drawn mode
		public const int cCompDisplayNormal = 0;
		public const int cCompDisplayDeMorgan = 1;
		public const int cCompDisplayIeee = 2;
	}
}
