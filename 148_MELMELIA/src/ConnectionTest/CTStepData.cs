/*
 * Captures one test step for a net or pin. One constructor records a drive with no read yet, the
 * other a read with DRIVE_NONE, and both start with no error.
 */
namespace MELMELIA.ConnectionTest
{
    public class CTStepData
    {
        public readonly int TestNo;
        public readonly CTNetDrive DrivenVal;
        public CTValue ReadVal;
        public CTErrorType ErrorType;
        public bool LogicDriven;
        public bool FaultDisproven;

        public CTStepData(int testNo, CTNetDrive driven)
        {
            TestNo = testNo;
            DrivenVal = driven;
            ReadVal = CTValue.VALUE_INVALID;
            ErrorType = CTErrorType.None;
        }

        public CTStepData(int testNo, CTValue read)
        {
            TestNo = testNo;
            DrivenVal = CTNetDrive.DRIVE_NONE;
            ReadVal = read;
            ErrorType = CTErrorType.None;
        }
    }
}
