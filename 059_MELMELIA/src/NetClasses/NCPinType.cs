namespace MELMELIA.NetClasses
{
	public enum NCPinType
	{
		None                = 0,
		Signal              = 0x1,
		TckComponent        = 0x0008,
		TckConstant         = 0x0010,
		TmsComponent        = 0x0020,
		TmsConstant         = 0x0040,
		TdiComponent        = 0x0080,
		TdiConstant         = 0x0100,
		TdiToTdo            = 0x0200,
		TdiR7_58            = 0x0400,
		TdoComponent        = 0x0800,
		TdoConstant         = 0x1000,
		TrstStImplied       = 0x2000,
		TrstComponent       = 0x4000,
		TrstConstant        = 0x8000,
		TrstPD              = 0x00010000,

		/// <summary>
		/// Combined values let a single flag test cover both the component and constant form of a
		/// TAP signal.
		/// </summary>
		Tck                 = TckComponent | TckConstant,
		Tms                 = TmsComponent | TmsConstant,
		Tdi                 = TdiComponent | TdiConstant,
		Tdo                 = TdoComponent | TdoConstant,
		Trst                = TrstStImplied | TrstComponent | TrstConstant,

		/// <summary>
		/// Any TAP bit makes IsTap true, including the Dot7 combinations below, since they carry a
		/// TAP constant bit.
		/// </summary>
		TapMask             = Tck | Tms | Tdi | Tdo | Trst,

		Grouped             = 0x40000,
		TristateNoBsc       = 0x80000,
		Gnd                 = 0x100000,
		Reference           = 0x200000,
		Dot7                = 0x400000,

		/// <summary>
		/// Dot7 types are Dot7 plus one constant or pull-down bit; IsDot7 matches only these exact
		/// values, not Dot7 alone.
		/// </summary>
		TCKC   = Dot7 | TckConstant,
		TDIC   = Dot7 | TdiConstant,
		TMSC   = Dot7 | TmsConstant,
		TDOC   = Dot7 | TdoConstant,
		TRSTPD = Dot7 | TrstPD,

		// BSDL port directions
		In                  = 0x2,
		Out                 = 0x4,
		InOut               = In | Out,
		Buffer              = 0x800000,
		Linkage             = 0x1000000,

		// Names of the TAP pin types
		TCK = Tck,
		TMS = Tms,
		TDI = Tdi,
		TDO = Tdo,
		TRST = Trst,
		TAP = TapMask,
		NonJTAG = None,
		JtagTck = Tck,
		JtagTms = Tms,
		JtagTdi = Tdi,
		JtagTdo = Tdo,
		JtagTestRST = Trst,
		TdiTck = Tck,
		TdiTms = Tms,
		SCAN_TCK = Tck,
		SCAN_TMS = Tms,
		SCAN_TDI = Tdi,
		SCAN_TDO = Tdo,
		SCAN_TRST = Trst,
		PinTDI = Tdi,
		PinTDO = Tdo,
		Tap_TDI = Tdi,
		/// <summary>The TDO of a multicore core (see McdBoardBuilder), which the pin query does not count as a JTAG pin.</summary>
		TapOut = TapMask | Out,
		/// <summary>An AC pin that only drives.</summary>
		DriveOnly = Out,
		jtagTck = Tck,
		TDO_dot7 = TDOC,
		/// <summary>1149.7 TSDS port (Dot7 with no TAP bit, so IsDot7 is false for it).</summary>
		TSDS = Dot7,
		/// <summary>A pin of the package with no port (BSDL linkage).</summary>
		RESERVED = Linkage,
		/// <summary>The other pin of a differential pair.</summary>
		LINK = Grouped,
		GROUP_ALIAS = Grouped,
		GroupedN = Grouped,
		/// <summary>A pin with no JTAG (boundary-scan) function.</summary>
		NoJtag = None,
		TriState = TristateNoBsc,
		/// <summary>A signal pin with boundary-scan cells.</summary>
		Bscan = Signal,

		// Scan control ports of the description grammar (not TAP ports; the two free high bits
		// and the free 0x20000 bit combined)
		ClkDr               = 0x20000000,
		ShiftDr             = 0x40000000,
		UpdateDr            = 0x60000000,
		ClkIr               = 0x20020000,
		Ndrive              = 0x40020000,

		// Pin kinds of grouped (differential and multicore) pins
		Driver              = 0x2000000,
		MultiCoreAly        = 0x4000000,
		/// <summary>The negative (inverting) leg of a differential pair.</summary>
		InvertOutput        = 0x8000000,
		DiffSignalClosed    = 0x10000000,
	}

	public static class NCPinTypeExtensions
	{
		public static string BsdlDescription(this NCPinType type)
		{
			if (type == NCPinType.None)
			{
				return "NON-JTAG";
			}

			if (type.IsTap())
			{
				return "TAP";
			}

			// Non-TAP combinations format via Enum.ToString, so unnamed mixes give numbers or
			// comma lists.
			return type.ToString().ToUpperInvariant();
		}
		public static bool IsTap(this NCPinType type) => ((type & NCPinType.TapMask) != 0);

		public static bool IsDot7(this NCPinType type) => (type == NCPinType.TCKC || type == NCPinType.TDIC || type == NCPinType.TMSC || type == NCPinType.TDOC || type == NCPinType.TRSTPD);
	}
}
