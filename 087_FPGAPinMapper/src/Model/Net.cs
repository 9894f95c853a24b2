using System.Collections.Generic;

namespace FPGA.PinMapper.Model
{
    /// <summary>
    /// A net keyed by Name in PinMapperModel, holding its net labels.
    /// </summary>
    public class Net: ModelObject
    {
        public string Name { get; set; }

        public override string Caption => Name; 

        /// <summary>
        /// Gets the maximum pin count among all subnets.
        /// </summary>
        /// <value>
        /// The all pin count.
        /// </value>
        public int AllPinCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is single pin net.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is single pin net; otherwise, <c>false</c>.
        /// </value>
        public bool IsSinglePinNet => AllPinCount == 1 && netLabels.Count == 0;


        private readonly List<NetLabel> netLabels = new List<NetLabel>();
        public IEnumerable<NetLabel> NetLabels => netLabels;
        public void AddNetLabel(NetLabel netLabel)
        {
            netLabels.Add(netLabel);
        }

        public void RemoveNetLabel(NetLabel netLabel)
        {
            netLabels.Remove(netLabel);
        }
    }
}
