/*
 * A part's pin with its names, electrical type and net; PerceiveAsNoNet and NetLabels derive the
 * pin's connection state from that net.
 */
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;

namespace FPGA.PinMapper.Model
{
    public class Pin : ModelObject
    {
        private Part part;

        public Pin()
        {
        }

        public Part Part
        {
            get { return part; }
            set { part = value; }
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string FullName { get; set; }
        public override string Caption => Name;

        public TPinElectrical Electrical { get; set; }
        public string ElectricalString { get; set; }

        public Net Net { get; set; }

        /// <summary>
        /// A pin counts as unconnected when it has no net, its net has no name, or the net has one
        /// pin and no labels.
        /// </summary>
        public bool PerceiveAsNoNet => Net?.Name == null || Net.IsSinglePinNet;
        public int SubNetIndex { get; set; }
        public IEnumerable<NetLabel> NetLabels => Net?.NetLabels.Where(nl => nl.SubNetIndex == SubNetIndex) ?? Enumerable.Empty<NetLabel>();
    }
}
