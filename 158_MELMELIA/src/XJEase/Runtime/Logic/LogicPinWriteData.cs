using System.Collections.Generic;
using MELMELIA.Common.XJInteger;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime.Logic
{
    /// <summary>
    /// Contains all the relevant data required to write a given pin on the given value.
    /// </summary>
    internal class LogicPinWriteData
    {
        /// <summary>
        /// Immutable record of one pending pin write.
        /// </summary>
        public readonly RTLogicBlockNode Node;
        public readonly RuntimeBus Bus;
        public readonly List<int> Bits;
        public readonly bool Value;
        public readonly RTLogicBlock Block;
        public readonly bool IsReading;

        public LogicPinWriteData(RTLogicBlockNode node, RuntimeBus bus, List<int> bits, bool value, RTLogicBlock block, bool isReading)
        {
            Node = node;
            Bus = bus;
            Bits = bits;
            Value = value;
            Block = block;
            IsReading = isReading;
        }
    }
}
