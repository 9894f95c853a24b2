namespace MELMELIA.Runtime.Circuit
{
    public partial class RTLogicBlock
    {
        /// <summary>The block's node on a net given as its base type.</summary>
        public RTLogicBlockNode GetRTNode(RTNetBase net) => GetRTNode((RTNet)net);
    }
}
