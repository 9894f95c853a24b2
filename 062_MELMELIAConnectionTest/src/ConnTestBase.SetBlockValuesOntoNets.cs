using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    public abstract partial class ConnTestBase
    {
        /// <summary>Puts a block's current values on its nets, without a test number.</summary>
        internal protected bool SetBlockValuesOntoNets(RTLogicBlock block, bool useTestNo, CTMode mode) =>
            SetBlockValuesOntoNets(block, useTestNo, mode, 0);
    }
}
