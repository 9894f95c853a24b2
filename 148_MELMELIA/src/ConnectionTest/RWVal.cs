/*
 * One table cell for a test: the written and read characters, with LogicDrivingNet making the
 * formatter wrap the write in parentheses.
 */
namespace MELMELIA.ConnectionTest
{
    public class RWVal
    {
        public RWVal(int testNo, char r, char w)
        {
            TestNo = testNo;
            R = r;
            W = w;
        }
        public RWVal(int testNo, char r, char w, bool logicDriving)
            : this(testNo, r, w)
        {
            LogicDrivingNet = logicDriving;
        }
        public int TestNo;
        public char R;
        public char W;
        public bool LogicDrivingNet;
    }
}
