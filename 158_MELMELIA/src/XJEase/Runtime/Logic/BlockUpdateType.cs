using System.Collections.Generic;

namespace MELMELIA.XJEase.Runtime.Logic
{
    /// <summary>
    /// Logic block data object containing information on how to update a given logic block.
    /// </summary>
    public class BlockUpdateType
    {
        /// <summary>
        /// List of bits to check to find the state the block should be in after the pin update
        /// </summary>
        public readonly List<int> Bits;
        /// <summary>
        /// If true, bits should be used to directly set the output
        /// If false, the truth table should be used to work out the state the UUT should be in
        /// </summary>
        public readonly bool DirectSet;

        public BlockUpdateType(List<int> bits, bool directSet)
        {
            Bits = bits;
            DirectSet = directSet;
        }

        /// <summary>
        /// Constructor for block update when the only information we have is from a SETUP block.
        /// </summary>
        /// <param name="directSet">True if the block value should be directly set; false if the value must be calculated for that block</param>
        public BlockUpdateType(bool directSet) : this(new List<int>(), directSet)
        {

        }
    }
}
