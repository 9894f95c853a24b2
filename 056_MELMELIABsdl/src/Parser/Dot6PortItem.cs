using System.Collections.Generic;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// A class to represent a single port in a 1149.6 port list.
    /// </summary>
    internal class Dot6PortItem
    {
        public PortRef Port { get; }

        /// <summary>
        /// Test receiver cell numbers are filled in after construction; capacity 1 suits the usual
        /// single receiver.
        /// </summary>
        public List<int> TestReceiverCellNos { get; } = new List<int>(1);

        public int LineNo { get; }

        public Dot6PortItem(PortRef port, int lineNo)
        {
            Port = port;
            LineNo = lineNo;
        }

        public override string ToString()
        {
            return $"{Port}";
        }

    }

    /// <summary>
    /// Represents the list of 1149.6 ports for a complete 1149.6 port list
    /// </summary>
    internal class Dot6PortList
    {
        public List<Dot6PortItem> Ports { get; }
        public Dot6PortProperties Properties { get; }

        public Dot6PortList(List<Dot6PortItem> ports, Dot6PortProperties properties)
        {
            this.Ports = ports;
            // A missing property set becomes the shared Null instance, so Properties is never
            // null.
            this.Properties = properties ?? Dot6PortProperties.Null;
        }
    }
}
