namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Identifies the type of the error.
	/// </summary>
	[System.Flags]
	public enum CTErrorType
	{
		// NOTE: corresponiding values MUST be kept in sync with the C++ version in cte.h
		None = 0x00,
		/// <summary>
		/// One bit for each fault kind, so a pin can carry several faults at once.
		/// </summary>
		Short = 0x01,
		PossShort = 0x02,
		InvShort = 0x04,
		Stuck0 = 0x08,			/* Fault Insertion - Hard Zero'' */
		Stuck1 = 0x10,			/* Fault Insertion - Hard One '1' */
		Open = 0x20,
		Unknown = 0x40,			/* Not covered in any tests. */
		Pull = 0x80,
		DiffSignal = 0x100,
		LogicValue = 0x200,

		// Fault kinds other parts report, each with its own bit
		/// <summary>Read values that follow no driver.</summary>
		FLOATING = 0x800,
		PossibleOpen = 0x1000,
		LogicShort = 0x2000,
		StuckMed = 0x4000,
		ForcedStuckLow = 0x8000,
		DrivenStuckOpen = 0x10000,
		ReceivedStuckError = 0x20000,
		Hysteresis = 0x40000,
		Undetectable = 0x80000,
		OpenMask = 0x100000,
		ShortMask = 0x200000,
		DiffSignalClosed = 0x400000,
		Polarity = 0x800000,
		StuckOpen = 0x1000000,
		Ignore = 0x2000000,
		InconsistentInput = 0x4000000,
		E_CT_TE_PWR_NET_SHORT = 0x8000000,
		E_CT_TE_AMBIG_PWR_STUCK_AT = 0x10000000,
		E_CT_TE_PWR_NET_OPEN = 0x20000000,
		UndetectableShort = Undetectable | Short,
		UndetectableInvShort = Undetectable | InvShort,
		OpenOrShort = Open | Short,
		Stuck = Stuck0 | Stuck1,

		// Names other parts use for the values above
		NONE = None,
		NoError = None,
		SHORT = Short,
		E_CT_TE_NET_SHORTED = Short,
		PossibleShort = PossShort,
		INVERTED_SHORT = InvShort,
		InversionShort = InvShort,
		E_CT_TE_NET_INVERTED_SHORT = InvShort,
		STUCK0 = Stuck0,
		StuckLow = Stuck0,
		E_CT_TE_PWR_STUCK_AT_0 = Stuck0,
		AC_Stuck0 = Stuck0,
		STUCK1 = Stuck1,
		StuckHigh = Stuck1,
		E_CT_TE_PWR_STUCK_AT_1 = Stuck1,
		AC_Stuck1 = Stuck1,
		OPEN = Open,
		E_CT_TE_OPEN = Open,
		E_CT_IE_UNDETERMINED = Unknown,
		/// <summary>A net with an error that is neither a short nor an open (reported as undetermined).</summary>
		DRIVE = Unknown,
		NotSure = Unknown,
		PULL = Pull,
		LVDS = DiffSignal,
		E_CT_TE_NET_UNEXPECTED_LOGIC_VALUE = LogicValue,
		LogicErrors = LogicValue,
	}
}
