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
	}
}
