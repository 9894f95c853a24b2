/*
 * Models a net inside one cell: a display name plus the port references it connects, resolved when
 * the net is created. WCell.Flatten combines nets through MergeNet and IsPortJoined, which compare
 * port objects by reference.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetList.Edif.Parser;

namespace MELMELIA.NetList.Edif.Flatten
{
    internal class WNet
    {
        public WNet(WCell cell, CNetSingle net, int index1 = -1, int index2 = -1)
        {
            try
            {
                // Non-negative indices become part of the name for one element of an array net;
                // references that do not resolve are skipped.
                DisplayName = EdifUtils.CreateArrayName(net.Name.DisplayName, index1, index2);
                foreach (var port in net.Ports)
                {
                    var portRef = port.Resolve(cell, cell.Ports, index1, index2);
                    if (portRef != null)
                    {
                        Ports.Add(portRef);
                    }
                }
            }
            catch (EdifException ex) when (index1 < 0 && index2 < 0)
            {
                // Only scalar nets wrap the error with the net name; for array elements the
                // EdifException passes through unchanged.
                throw new FlattenException(net.Name.DisplayName + ": " + ex.Message);
            }
        }

        public string DisplayName { get; set; }

        public bool SeenInList { get; set; }

        public List<WPortRef> Ports { get; } = new List<WPortRef>();

        /// <summary>
        /// Replaces this net's references to mergePort with copies of the other net's remaining
        /// references. Example: this net {A, B, P} and toMerge {P, C}, with P as mergePort, give
        /// {A, B, C}. Merging a net into itself changes nothing.
        /// </summary>
        public void MergeNet(WNet toMerge, WPort mergePort)
        {
            if (ReferenceEquals(toMerge, this))
            {
                return;
            }

            Ports.RemoveAll(p => ReferenceEquals(p.Port, mergePort));
            Ports.AddRange(toMerge.Ports.Where(p => ReferenceEquals(p.Port, mergePort) == false)
                                   .Select(p => p.Clone()));
        }

        public bool IsPortJoined(WPort port) => Ports.Any(p => ReferenceEquals(p.Port, port));

        public void Print(TraceWriter writer)
        {
            writer.WriteLine("Net: " + DisplayName);
            using (var unident = writer.IncreaseIndent())
            {
                if (Ports.Count == 0)
                {
                    writer.WriteLine("No connections");
                    return;
                }

                foreach (var portRef in Ports)
                {
                    writer.WriteLine("Port " + portRef.Port.EdifName);
                    // Each deeper instance on the path indents one more level; the saved indent is
                    // restored after each port.
                    var oldIndent = writer.Indent;
                    writer.Indent++;
                    for (var instance = portRef.Instance; instance != null; instance = instance.Next)
                    {
                        writer.WriteLine("in " + (instance.Cell.Name ?? "_") + " (type " + instance.Cell.View.Cell.Name.EdifName + ")");
                        writer.Indent++;
                    }
                    writer.Indent = oldIndent;
                }
            }
        }

        public override string ToString() => DisplayName;
    }
}
