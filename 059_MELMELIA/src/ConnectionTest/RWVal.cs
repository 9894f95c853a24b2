/*
 * Holds a test number, two char values R and W, and a LogicDrivingNet flag that is false by
 * default.
 */
namespace MELMELIA.ConnectionTest
{
	public class RWVal
	{

		public int TestNo;
		public char R;
		public char W;

		public bool LogicDrivingNet = false;

		public RWVal(int testNo, char r, char w)
		{
			this.TestNo = testNo;
			this.R = r;
			this.W = w;
		}

		/// <summary>
		/// Runs the three-argument constructor first, then sets the flag.
		/// </summary>
		public RWVal(int testNo, char r, char w, bool logicDriving)
			: this(testNo, r, w)
		{
			this.LogicDrivingNet = logicDriving;
		}
	}
}
