/*
 * Holds the control cell index, disable value and result of a cell's disable clause; a negative
 * index means no clause, as in None.
 */
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
    internal readonly struct DisableSpec
    {
        public int CCellIndex { get; }

        public SafeValue Value { get; }

        public NCCellDisableResult Result { get; }

        public bool IsValid => CCellIndex >= 0;

        public static DisableSpec None { get; } = new DisableSpec(-1);

        /// <summary>
        /// Defaults the value to zero and the result to driveToLogic0.
        /// </summary>
        public DisableSpec(int ccell) : this(ccell, SafeValue.zero, NCCellDisableResult.driveToLogic0)
        { }

        public DisableSpec(int ccell, SafeValue value, NCCellDisableResult result)
        {
            CCellIndex = ccell;
            Value = value;
            Result = result;
        }

        public override string ToString()
        {
            if (!IsValid) return "**";
            return $"{CCellIndex}, {Value.BsdlDescription()}, {Result.BsdlDescription()}";
        }
    }
}
