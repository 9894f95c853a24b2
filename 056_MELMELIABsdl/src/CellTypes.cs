/*
 * Supplies the cell types each spec version defines and resolves more built-in cell types by name
 * on demand. GetStandardCellTypes composes sequences over static arrays, building each version
 * from an earlier one plus its additions. TryGetBuiltin works through a name cache shared by all
 * callers. On a miss it finds the package whose name list holds the requested name, parses that
 * whole embedded resource, caches every cell type it defines and looks again. The two paths are
 * separate: the static arrays never enter the cache, and the package lists are never read by
 * GetStandardCellTypes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
	public static class CellTypes
	{
		/// <summary>
		/// Counts that follow from the arrays: 1990 gives 6 cells, 1994 gives 11, 2001 gives 14,
		/// 2013 gives 13, 1149.6-2003 gives 76 (those 14 plus 62) and 1149.6-2015 gives 15 (the 13
		/// plus S_REG and S_REG_SE). Apart from the 1990 and default cases, each result is a
		/// deferred LINQ sequence over the same shared NCCellType objects.
		/// </summary>
		public static IEnumerable<NCCellType> GetStandardCellTypes(SpecVersion specVersion)
		{
			switch (specVersion)
			{
				// Each recursive call moves to an earlier or a 1149.1 version, so every chain ends
				// at the 1990 array.
				case SpecVersion.Std_1149_1_2013:
					// Filters by exact, case-sensitive name: of the 14 cells from 2001, only BC_6
					// is dropped.
					return GetStandardCellTypes(SpecVersion.Std_1149_1_2001).Where(c => c.Name != "BC_6");
				case SpecVersion.Std_1149_1_2001:
					// The 2001 set is the full 1994 set followed by the 2001 additions;
					// m_cellsDot1_1994 holds only the cells added in 1994.
					return GetStandardCellTypes(SpecVersion.Std_1149_1_1994).Concat(m_cellsDot1_2001);
				case SpecVersion.Std_1149_1_1994:
					// The 6 cells from 1990 first, then the 5 added in 1994: BC_3, BC_4, IN_2,
					// OC_3 and PD_2.
					return m_cellsDot1_1990.Concat(m_cellsDot1_1994);
				case SpecVersion.Std_1149_1_1990:
					// Returns the shared array itself rather than a wrapped sequence.
					return m_cellsDot1_1990;
				case SpecVersion.Std_1149_6_2015:
					// Built on the 2013 set, so BC_6 is absent, and the 62 cells of
					// m_cellsDot6_2003 are not included.
					return GetStandardCellTypes(SpecVersion.Std_1149_1_2013).Concat(m_cellsDot6_2015);
				case SpecVersion.Std_1149_6_2003:
					// Built on the 2001 set, so BC_6 is present, followed by the 62 cells of
					// m_cellsDot6_2003.
					return GetStandardCellTypes(SpecVersion.Std_1149_1_2001).Concat(m_cellsDot6_2003);
				default:
					// Versions not listed fall back to the 1990 set.
					return m_cellsDot1_1990;
			}
		}

		/// <summary>
		/// Looks up by exact, case-sensitive name. Returns true once the name is cached, either
		/// already or after its package loads. Returns false with null when no package lists the
		/// name, or when the loaded package does not define it. Parsing runs outside the lock, so
		/// two threads that miss at once may both parse the same package; the later writes replace
		/// entries with the same names.
		/// </summary>
		public static bool TryGetBuiltin(string name, out NCCellType cellType)
		{
			// Names already loaded come from the cache without reading any resource.
			if (TryGetBuiltinFromCurrent(out cellType)) {
				return true;
			}

			// Array.Find returns default(BuiltinPackage) when no package lists the name, and its
			// ResourceName is null, hence the check below. If several packages listed a name, the
			// first in m_builtinPackages would win.
			var package = System.Array.Find(m_builtinPackages, p => p.CellTypes.Contains(name, m_cellNameComparer));
			if (package.ResourceName != null) {
				// Loads every cell type in the package, not just the one asked for, so later
				// lookups of its other names hit the cache. A package that lacks the name is
				// parsed again on every later request for that name.
				AddCellTypesFromPackage(package.ResourceName);
				if (TryGetBuiltinFromCurrent(out cellType)) {
					return true;
				}
			}

			// Reached when no package lists the name, or when the parsed package did not define
			// it.
			cellType = null;
			return false;

			// Local function that captures name; it takes the lock so a read cannot overlap the
			// writes in AddCellTypesFromPackage.
			bool TryGetBuiltinFromCurrent(out NCCellType ct)
			{
				lock (m_builtinCellTypes) {
					return m_builtinCellTypes.TryGetValue(name, out ct);
				}
			}
		}

		/// <summary>
		/// The resource must be stored as a byte array, or the cast throws; a null result makes the
		/// MemoryStream constructor throw ArgumentNullException. Parsing is non-strict, and the
		/// using declarations dispose the parser and the stream when the method returns.
		/// </summary>
		private static void AddCellTypesFromPackage(string resourceName)
		{
			byte[] data = (byte[])Properties.Resources.ResourceManager.GetObject(resourceName);
			using var ms = new MemoryStream(data);
			using var parser = new PackageParser(ms, resourceName, strict: false);
			var parseRes = parser.Parse();
			lock (m_builtinCellTypes) {
				// Indexer assignment rather than Add, so a name already cached, or defined twice
				// in the package, is overwritten instead of throwing.
				foreach (NCCellType cellType in parseRes.CellTypes) {
					m_builtinCellTypes[cellType.Name] = cellType;
				}
			}
		}

		/// <summary>
		/// Default string equality is ordinal and case-sensitive, so "bc_4" does not match the
		/// "BC_4" listed below.
		/// </summary>
		private static readonly System.Collections.Generic.IEqualityComparer<string> m_cellNameComparer =
			EqualityComparer<string>.Default;

		/// <summary>
		/// Pairs a resource name with the cell names listed for it; its default value, returned by
		/// Array.Find on no match, has both properties null.
		/// </summary>
		private struct BuiltinPackage
		{
			public string ResourceName { get; }
			/// <summary>
			/// Holds the params array as passed; every lookup searches it linearly with Contains.
			/// </summary>
			public IEnumerable<string> CellTypes { get; }

			public BuiltinPackage(string resourceName, params string[] cellTypes)
			{
				this.ResourceName = resourceName;
				this.CellTypes = cellTypes;
			}
		}

		/// <summary>
		/// These lists only choose which resource to parse; the cell definitions come from the
		/// parsed resource. Some names here also appear in the static arrays below, but the two
		/// never share objects.
		/// </summary>
		private static readonly BuiltinPackage[] m_builtinPackages = new BuiltinPackage[] {
			new BuiltinPackage("GENERIC_CELL_LIBRARY", "AC_2", "AC_4", "AC_6", "AC_16", "AC_25", "AC_35", "AC_50", "BC_15", "BC_16", "BC_17", "BC_18", "BD_1", "BD_4", "BD_8", "BD_16", "BD_25", "BD_35", "BD_50", "BD_4_22", "ES_TPI", "GND", "ND_4", "ND_8", "ND_16", "ND_25", "ND_35", "ND_50", "NPD_16", "NPD_25", "NPD_35", "NPD_50", "NPU_16", "NPU_25", "NPU_35", "NPU_50", "OD_16", "OD_25", "OD_35", "OD_50", "OBSERVE_ONLY", "PPD_16", "PPD_25", "PPD_35", "PPD_50", "PPU_16", "PPU_25", "PPU_35", "PPU_50", "PU_4", "PU_8", "PU_16", "PU_25", "PU_35", "PU_50", "PU_4_22", "RE_1", "REDD_1", "REDD_2", "ROBUST_OUTPUT9", "SJ", "VDD", "X_1"),
			new BuiltinPackage("BSC_CELL_LIBRARY", "BC_4", "BC_5", "BC_6", "BC_7"),
			new BuiltinPackage("STP_CELL_LIBRARY", "SCANCTRL", "SCANSTATUS"),
			new BuiltinPackage("COMMON_DEFS", "S_REG", "S_REG_SE"),
		};

		/// <summary>
		/// Cache shared by every caller of TryGetBuiltin, and also the lock object; it starts empty
		/// and grows one package at a time.
		/// </summary>
		private static readonly Dictionary<string, NCCellType> m_builtinCellTypes =
			new Dictionary<string,NCCellType>();

		/// <summary>
		/// Reached only through the 1149.6-2015 case of GetStandardCellTypes.
		/// </summary>
		private static readonly NCCellType[] m_cellsDot6_2015 = new NCCellType[] {
			new CellTypeBuilder("S_REG").Add(UN, PI, PO, PI, UN, ZER, ZER, X).Add(PI, PI, PO, PI, UN, PI, PI, PI).Add(PO, PI, PO, PI, UN, PO, PO, PO).Add(CAP, PI, PO, CAP, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("S_REG_SE").Add(UN, PI, PO, PI, UN, ZER, ZER, X).Add(PI, PI, PO, PI, PI, PI, PI, PI).Add(PO, PI, PO, PI, PO, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
		};

		/// <summary>
		/// Const values are fixed before any static initialiser runs, so tables declared above
		/// these aliases, such as m_cellsDot6_2015, can use them.
		/// </summary>
		private const NCCellDatasource UN = NCCellDatasource.Unknown;
		private const NCCellDatasource PI = NCCellDatasource.PrimaryInput;
		private const NCCellDatasource PO = NCCellDatasource.PrimaryOutput;
		private const NCCellDatasource CAP = NCCellDatasource.Capture;
		private const NCCellDatasource UPD = NCCellDatasource.Update;
		private const NCCellDatasource ZER = NCCellDatasource.Zero;
		private const NCCellDatasource ONE = NCCellDatasource.One;
		private const NCCellDatasource X = NCCellDatasource.HighZ;

		// Standard cells from the 1149.1-1990 specification.
		private static readonly NCCellType[] m_cellsDot1_1990 = new NCCellType[] {
			new CellTypeBuilder("BC_1").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_2").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_3").Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("IN_1").Add(UN, PI, UN, UN, CAP, UN, UN, UN).Add(PI, PI, UN, UN, CAP, PI, PI, PI).Add(CAP, PI, UN, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OC_1").Add(UN, UN, PO, UN, CAP, UN, UN, UN).Add(PO, UN, PO, UN, CAP, PO, PO, PO).Add(CAP, UN, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PD_1").Add(UN, UN, UPD, UN, CAP, UN, UN, UN).Add(UPD, UN, UPD, UN, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, CAP, CAP, CAP, CAP, CAP).ToCellType(),
		};

		// Cells from the 1149.1-1994 specification, not in 1149.1-1990.
		private static readonly NCCellType[] m_cellsDot1_1994 = new NCCellType[] {
			new CellTypeBuilder("BC_3").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_4").Add(UN, PI, PI, UN, CAP, ZER, ZER, ZER).Add(PI, PI, PI, UN, CAP, PI, PI, PI).Add(CAP, PI, PI, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("IN_2").Add(UN, PI, UN, UN, CAP, X, X, X).Add(PI, PI, UN, UN, CAP, PI, PI, PI).Add(CAP, PI, UN, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OC_3").Add(UN, UN, PO, PO, CAP, UN, UN, UN).Add(PO, UN, PO, PO, CAP, PO, PO, PO).Add(CAP, UN, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PD_2").Add(UN, X, UPD, UPD, CAP, X, X, X).Add(UPD, X, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, X, UPD, CAP, CAP, CAP, CAP, CAP).ToCellType(),
		};

		// Cells from the 1149.1-2001 specification, not in 1149.1-1994. Combine these with the
		// 1149.1-1994 cells to get the 1149.1-2001 cell types.
		private static readonly NCCellType[] m_cellsDot1_2001 = new NCCellType[] {
			new CellTypeBuilder("BC_5").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_6").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_7").Add(UN, PI, PI, UN, CAP, ZER, ZER, ZER).Add(PI, PI, PI, UN, CAP, PI, PI, PI).Add(CAP, PI, PI, CAP, CAP, CAP, CAP, CAP).ToCellType(),
		};

		// Standard cells from the 1149.6-2003 specification (but without the cells from 1149.1-2001).
		private static readonly NCCellType[] m_cellsDot6_2003 = new NCCellType[] {
			new CellTypeBuilder("AC_2").Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_4").Add(PI, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_6").Add(PI, PI, PO, PI, PI, ZER, ZER, X).Add(PI, PI, PO, PI, PI, PI, PI, PI).Add(PO, PI, PO, PI, PO, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_16").Add(PI, PI, PO, PI, PI, ZER, ZER, X).Add(PI, PI, PO, PI, PI, PI, PI, PI).Add(PO, PI, PO, PI, PO, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_25").Add(PI, PI, PO, PI, PI, ZER, ZER, X).Add(PI, PI, PO, PI, PI, PI, PI, PI).Add(PO, PI, PO, PI, PO, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_35").Add(PI, PI, PO, PI, PI, ZER, ZER, X).Add(PI, PI, PO, PI, PI, PI, PI, PI).Add(PO, PI, PO, PI, PO, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("AC_50").Add(PI, PI, PO, PI, PI, ZER, ZER, X).Add(PI, PI, PO, PI, PI, PI, PI, PI).Add(PO, PI, PO, PI, PO, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_15").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_16").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_17").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BC_18").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, UPD, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("BD_1").Add(UN, UN, UN, UN, UN, ZER, ZER, UN).Add(PI, UN, UN, UN, UN, PI, PI, UN).Add(PO, UN, UN, UN, UN, PO, PO, UN).Add(CAP, CAP, UN, UN, UN, CAP, CAP, UN).Add(UPD, UN, UN, UN, UN, UPD, UPD, UN).ToCellType(),
			new CellTypeBuilder("BD_4").Add(UN, UN, PO, UN, UN, ZER, ZER, X).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("BD_8").Add(UN, UN, PO, UN, UN, ZER, ZER, X).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("BD_16").Add(UN, UN, PO, UN, UN, ZER, ZER, X).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("BD_25").Add(UN, UN, PO, UN, UN, ZER, ZER, X).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("BD_35").Add(UN, UN, PO, UN, UN, ZER, ZER, X).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("BD_50").Add(UN, UN, PO, UN, UN, ZER, ZER, X).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("ND_4").Add(UN, PI, PO, UN, UN, ZER, ZER, UN).Add(PI, PI, PO, UN, UN, PI, PI, UN).Add(PO, PI, PO, UN, UN, PO, PO, UN).Add(CAP, CAP, PO, UN, UN, CAP, CAP, UN).ToCellType(),
			new CellTypeBuilder("ND_8").Add(UN, PI, PO, UN, UN, ZER, ZER, UN).Add(PI, PI, PO, UN, UN, PI, PI, UN).Add(PO, PI, PO, UN, UN, PO, PO, UN).Add(CAP, CAP, PO, UN, UN, CAP, CAP, UN).ToCellType(),
			new CellTypeBuilder("ND_16").Add(UN, PI, PO, UN, UN, ZER, ZER, UN).Add(PI, PI, PO, UN, UN, PI, PI, UN).Add(PO, PI, PO, UN, UN, PO, PO, UN).Add(CAP, CAP, PO, UN, UN, CAP, CAP, UN).ToCellType(),
			new CellTypeBuilder("ND_25").Add(UN, PI, PO, UN, UN, ZER, ZER, UN).Add(PI, PI, PO, UN, UN, PI, PI, UN).Add(PO, PI, PO, UN, UN, PO, PO, UN).Add(CAP, CAP, PO, UN, UN, CAP, CAP, UN).ToCellType(),
			new CellTypeBuilder("ND_35").Add(UN, PI, PO, UN, UN, ZER, ZER, UN).Add(PI, PI, PO, UN, UN, PI, PI, UN).Add(PO, PI, PO, UN, UN, PO, PO, UN).Add(CAP, CAP, PO, UN, UN, CAP, CAP, UN).ToCellType(),
			new CellTypeBuilder("ND_50").Add(UN, PI, PO, UN, UN, ZER, ZER, UN).Add(PI, PI, PO, UN, UN, PI, PI, UN).Add(PO, PI, PO, UN, UN, PO, PO, UN).Add(CAP, CAP, PO, UN, UN, CAP, CAP, UN).ToCellType(),
			new CellTypeBuilder("NPD_16").Add(UN, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPD_25").Add(UN, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPD_35").Add(UN, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPD_50").Add(UN, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPU_16").Add(UN, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPU_25").Add(UN, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPU_35").Add(UN, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("NPU_50").Add(UN, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OD_16").Add(UN, UN, PO, PO, UN, UN, UN, UN).Add(PO, UN, PO, PO, UN, PO, PO, PO).Add(CAP, UN, PO, PO, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OD_25").Add(UN, UN, PO, PO, UN, UN, UN, UN).Add(PO, UN, PO, PO, UN, PO, PO, PO).Add(CAP, UN, PO, PO, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OD_35").Add(UN, UN, PO, PO, UN, UN, UN, UN).Add(PO, UN, PO, PO, UN, PO, PO, PO).Add(CAP, UN, PO, PO, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OD_50").Add(UN, UN, PO, PO, UN, UN, UN, UN).Add(PO, UN, PO, PO, UN, PO, PO, PO).Add(CAP, UN, PO, PO, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("OBSERVE_ONLY").Add(UN, PI, PO, PI, CAP, ZER, ZER, X).Add(PI, PI, PO, PI, CAP, PI, PI, PI).Add(PO, PI, PO, PI, CAP, PO, PO, PO).Add(CAP, PI, PO, CAP, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPD_16").Add(ONE, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPD_25").Add(ONE, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPD_35").Add(ONE, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPD_50").Add(ONE, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ZER, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ZER, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPU_16").Add(ZER, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPU_25").Add(ZER, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPU_35").Add(ZER, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PPU_50").Add(ZER, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, ONE, UPD, UPD, UN, CAP, CAP, CAP).Add(CAP, ONE, UPD, UPD, UN, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PU_4").Add(UN, UN, UPD, UPD, CAP, UN, UN, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PU_8").Add(UN, UN, UPD, UPD, CAP, UN, UN, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PU_16").Add(UN, UN, UPD, UPD, CAP, UN, UN, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PU_25").Add(UN, UN, UPD, UPD, CAP, UN, UN, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PU_35").Add(UN, UN, UPD, UPD, CAP, UN, UN, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("PU_50").Add(UN, UN, UPD, UPD, CAP, UN, UN, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
			new CellTypeBuilder("RE_1").Add(UN, X, CAP, UN, UN, ZER, UN, UN).Add(PI, X, CAP, UN, UN, PI, UN, UN).Add(PO, X, CAP, UN, UN, PO, UN, UN).Add(CAP, X, CAP, UN, UN, CAP, UN, UN).Add(UPD, X, CAP, UN, UN, UPD, UN, UN).ToCellType(),
			new CellTypeBuilder("REDD_1").Add(UN, X, UPD, UPD, UN, UN, UN, UN).Add(PI, X, UPD, UPD, UN, PI, PI, PI).Add(PO, X, UPD, UPD, UN, PO, PO, PO).Add(CAP, X, UPD, UPD, UN, CAP, CAP, CAP).Add(UPD, X, UPD, UPD, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("REDD_2").Add(UN, X, UPD, UPD, UN, UN, UN, UN).Add(PI, X, UPD, UPD, UN, PI, PI, UN).Add(PO, X, UPD, UPD, UN, PO, PO, UN).Add(CAP, X, UPD, UPD, UN, CAP, CAP, UN).Add(UPD, X, UPD, UPD, UN, UPD, UPD, UN).ToCellType(),
			new CellTypeBuilder("ROBUST_OUTPUT9").Add(PI, PI, PO, PI, CAP, PI, PI, X).Add(CAP, ZER, ONE, X, CAP, PI, PI, X).ToCellType(),
			new CellTypeBuilder("SJ").Add(UN, UN, UPD, UN, UN, ZER, UN, UN).Add(UPD, UN, UPD, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("VDD").Add(UN, UN, UN, UN, UN, ONE, UN, UN).ToCellType(),
			new CellTypeBuilder("X_1").Add(UN, UN, UN, UN, UN, X, UN, UN).ToCellType(),
			new CellTypeBuilder("BD_4_22").Add(UN, UN, UN, UN, UN, X, X, UN).Add(PI, UN, PO, UN, UN, PI, PI, PI).Add(PO, UN, PO, UN, UN, PO, PO, PO).Add(CAP, CAP, PO, UN, UN, CAP, CAP, CAP).Add(UPD, UN, PO, UN, UN, UPD, UPD, UPD).ToCellType(),
			new CellTypeBuilder("ES_TPI").Add(UN, UN, UN, UN, UN, ZER, ZER, UN).Add(UPD, UN, UN, UN, UN, UPD, UPD, UN).ToCellType(),
			new CellTypeBuilder("GND").Add(UN, UN, UN, UN, UN, ZER, UN, UN).ToCellType(),
			new CellTypeBuilder("PU_4_22").Add(UN, UN, UPD, UPD, CAP, ONE, ONE, UN).Add(UPD, UN, UPD, UPD, CAP, UPD, UPD, UPD).Add(CAP, UN, UPD, UPD, CAP, CAP, CAP, CAP).ToCellType(),
		};

		private static readonly NCCellType[] m_cellsDot6_2015Extra = new NCCellType[] {
		};
	}
}
