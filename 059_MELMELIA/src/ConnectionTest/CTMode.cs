namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Determines the mode in which the connection test is run
	/// </summary>
	public enum CTMode
	{
		/// <summary>
		/// Count must stay last, since its value equals the number of modes before it (6).
		/// </summary>
		DC = 0            /* This will do a DC connection test */
		, AC              /* This will do an AC connection test (use analog drivers and receivers) */
		, LogicIndependent /* This does a logic test treating pins as independent - learns open pins and bad 'pull' states */
		, LogicLinked /* This does a logic test treating nets as a whole - learns inputs and capturable outputs */
		, NetTest /* This does a test using net classes - tells you about pins that produce unexpected values (MELMELIA Defined) */
		, LearnConnections /* This does a test that determines which test points are the same MELMELIA NET */
		, Count /* This is a special value which represents how many ctmode types there are */

		/// <summary>No mode (e.g. an error not tied to a test mode).</summary>
		, None = -1

		// Names other parts use for the modes above
		, Dot1 = DC
		, Dot1_Dc = DC
		, PERFORM_DOT_ONE_TEST = DC
		, CT_DC = DC
		, DCNonDotX = DC
		, Jtag = DC
		, Board = DC
		, Continuity = DC
		, Dot4 = DC
		, Corecell = DC
		, Leakage = DC
		, IctBasicConnectivity = DC
		, Dot6 = AC
		, Dot6_Ac_Extest = AC
		, PERFORM_DOT_SIX_TEST = AC
		, ACDot6 = AC
		, CT_AC = AC
		, DontCare = AC
		, CorecellHysteresis = AC
		, DriveHigh = AC
		, Logic = LogicIndependent
		, Logic4 = LogicIndependent
		, LogicSeed = LogicIndependent
		, DebugLogic = LogicIndependent
		, IctIndependenctLogic = LogicIndependent
		, Linked = LogicLinked
		, LogicLink = LogicLinked
		, LinkedSeed = LogicLinked
		, Logic6 = LogicLinked
		, Standard = LogicLinked
		, DebugLogicLinked = LogicLinked
		, IctSpecialLinkedIndependentLogic = LogicLinked
		, ConnTestAllHighLowSequences = NetTest
		, NetsDebug = NetTest
		, Learn = LearnConnections
		// The full connection test output's names (its data sets: DC, AC and the two logic phases)
		, kCTDCMode = DC
		, kCTACMode = AC
		, kCTLogicMode_Phase0 = LogicIndependent
		, kCTLogicMode_Phase1 = LogicLinked
	}
}
