/*
 * Represents one instance of a cell view in the design hierarchy and turns that hierarchy into a
 * flat list of leaf components and nets. Instantiate must run first: it builds the port tree from
 * the view, applies port designators, creates child instances and resolves the view's nets against
 * this cell. Flatten then walks top-down. It merges each inner net with the parent-level nets that
 * reach the same boundary port, hands nets down to children through m_outerNets, and collects
 * childless cells in listComps and nets in listNets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetList.Edif.Parser;

namespace MELMELIA.NetList.Edif.Flatten
{
    internal class WCell
    {
        /// <summary>
        /// Child instances keyed by instance name and indices.
        /// </summary>
        private readonly WCellCollection m_children = new WCellCollection();
        /// <summary>
        /// Pointers placed here by the parent's Flatten for nets that reach into this cell. This
        /// cell's Flatten reads them, so the parent must be flattened first.
        /// </summary>
        private readonly List<WNetPtr> m_outerNets = new List<WNetPtr>();
        private readonly ParserState m_parserState;
        /// <summary>
        /// Nets declared in the view's contents, resolved against this cell by Instantiate.
        /// </summary>
        private readonly List<WNet> m_innerNets = new List<WNet>();
        private int m_index1;
        private int m_index2;

        /// <summary>
        /// Set at the end of Flatten; switches Print from the port tree to FlatPorts.
        /// </summary>
        private bool m_doneFlatten;

        public WCell(CView view, ParserState parserState)
        {
            View = view;
            m_parserState = parserState;
        }

        public CView View { get; }
        public string InstanceName { get; private set; }
        public string Name { get; private set; }

        public int Index1 => m_index1;
        public int Index2 => m_index2;

        public int ChildCount => m_children.Count;

        public WPortBundle Ports { get; } = new WPortBundle();
        public FlatPortCollection FlatPorts { get; } = new FlatPortCollection();

        /// <summary>
        /// Name joins the display name and any indices through EdifUtils.CreateArrayName.
        /// InstanceName and the indices form the WCellCollection key, which is read when the cell
        /// is added, so a rename after adding is not seen by lookups.
        /// </summary>
        public void Rename(string displayName, string edifName, int index1 = -1, int index2 = -1)
        {
            InstanceName = edifName;
            Name = EdifUtils.CreateArrayName(displayName, index1, index2);
            m_index1 = index1;
            m_index2 = index2;
        }

        /// <summary>
        /// Entries of portInstances that match a top-level port are removed from the caller's list,
        /// so on return the list holds only unmatched or null entries.
        /// </summary>
        public void Instantiate(List<CPortInstance> portInstances = null)
        {
            // Port definitions from cell
            foreach (var port in View.Ports)
            {
                // Ports are built before nets, because WNet resolves its references against
                // cell.Ports.
                port.Instantiate(Ports);
            }

            // Port instance definitions from pcb file
            if (portInstances != null)
            {
                for (var i = 0; i < portInstances.Count; i++)
                {
                    var portInstance = portInstances[i];
                    if (portInstance == null)
                    {
                        continue;
                    }

                    // Only direct members of the root bundle are searched. A designator renames
                    // the port only when that member is a single port.
                    var port = Ports.Children.FirstOrDefault(p => EdifUtils.NamesEqual(portInstance.PortName, p.EdifName));
                    if (port != null)
                    {
                        if (portInstance.Designator != null)
                        {
                            if (port is WPortSingle portS)
                            {
                                portS.Name = portInstance.Designator;
                            }
                        }

                        portInstances.RemoveAt(i);
                        // Steps back so the entry that moved into slot i after RemoveAt is not
                        // skipped.
                        i--;
                    }
                }
            }

            // Internal cell instances
            if (View.Contents != null)
            {
                // Child instances are created from the defining cell's library; AddRange
                // enumerates these lazy sequences immediately.
                var instances = View.Contents.Instances.SelectMany(i => i.Instantiate(View.Cell.Library));
                m_children.AddRange(instances);
                var nets = View.Contents.Nets.SelectMany(n => n.Instantiate(this));
                m_innerNets.AddRange(nets);
            }
        }

        /// <summary>
        /// Index defaults of -1 match a non-array instance. A missing child gives null when
        /// ignoreMissingCells is set, and a FlattenException otherwise.
        /// </summary>
        public WCell GetChild(bool ignoreMissingCells, string childName, int index1 = -1, int index2 = -1)
        {
            if (m_children.TryGetValue(childName, index1, index2, out var cell))
            {
                return cell;
            }

            if (ignoreMissingCells)
            {
                return null;
            }
            else
            {
                throw new FlattenException($"Cell instance {childName} not found in {InstanceName}.");
            }
        }

        /// <summary>
        /// Changes net names, port-reference paths and child names in place. It is therefore meant
        /// to run once per tree, starting at the root; a second call would prefix names again.
        /// </summary>
        public void Flatten(List<WCell> listComps, List<WNetPtr> listNets)
        {
            if (m_children.Count > 0)
            {
                // Holds, for each inner net, the pointer it ends up in: either an outer net it was
                // merged into or its own new pointer.
                var temp = new List<WNetPtr>();
                foreach (var net in m_innerNets)
                {
                    WNetPtr netPtr = new WNetPtr(net);
                    net.DisplayName = net.DisplayName.Prefix(this.Name);
                    WNetPtr foundPtr = null;
                    // Any outer net holding the same WPort object as one of this net's ports joins
                    // it. Example: if outer nets N1 and N2 both touch port P, the inner net merges
                    // into N1. N2 then merges into N1, and N2's pointer here is redirected to N1's
                    // net.
                    for (int i = 0; i < net.Ports.Count; i++)
                    {
                        var port = net.Ports[i];
                        int joins = 0;
                        for (var j = 0; j < m_outerNets.Count; j++)
                        {
                            var mynet = m_outerNets[j];
                            if (mynet.Net.IsPortJoined(port.Port))
                            {
                                if (foundPtr == null)
                                {
                                    // First time found
                                    foundPtr = mynet;
                                    // MergeNet drops the outer net's references to the boundary
                                    // port and appends clones of the inner net's other references.
                                    foundPtr.Net.MergeNet(net, port.Port);
                                }
                                else if (ReferenceEquals(foundPtr, mynet) == false)
                                {
                                    // Already found merge this net into old net.
                                    foundPtr.Net.MergeNet(mynet.Net, port.Port);

                                    // Switch the parent pointer to the new net.
                                    m_outerNets[j].Net = foundPtr.Net;
                                }
                                joins++;
                            }
                        }

                        // Cleanup elem port from list of ports
                        if (ReferenceEquals(port.Instance.Cell, this) &&
                            port.Instance.Next == null &&
                            joins == 0)
                        {
                            // This reference ends at this cell's own port with no deeper instance
                            // and reached no outer net, so it connects nothing and is dropped. i--
                            // keeps the next entry from being skipped.
                            net.Ports.RemoveAt(i);
                            i--;
                        }
                    }

                    // A net that touches no outer net keeps its own pointer.
                    if (foundPtr == null)
                    {
                        foundPtr = netPtr;
                    }
                    temp.Add(foundPtr);
                }

                // Hands each net down one level. References whose path starts at this cell advance
                // to Next, and the child now at the head of the path records the pointer in its
                // m_outerNets.
                foreach (var net in temp)
                {
                    var n = net.Net;
                    int num = 0;
                    if (n.Ports.Count <= 1)
                    {
                        // Only a single node net, so don't bother adding to the outer nets list.
                        continue;
                    }

                    for (int i = 0; i < n.Ports.Count; i++)
                    {
                        var port = n.Ports[i];
                        if (port.Instance != null && ReferenceEquals(port.Instance.Cell, this))
                        {
                            port.Instance = port.Instance.Next;
                            if (port.Instance != null)
                            {
                                port.Instance.Cell.m_outerNets.Add(net);
                                num++;
                            }
                        }
                    }

                    // Nets already in this cell's m_outerNets came from the parent and are not
                    // added to listNets again here.
                    if (num > 0 && !m_outerNets.Any(o => ReferenceEquals(o, net)))
                    {
                        listNets.Add(net);
                    }
                }

                // Children are named and flattened only after the net pass, so each child sees the
                // pointers just added to its m_outerNets.
                foreach (var child in m_children)
                {
                    if (child.Name == null)
                    {
                        // An unnamed child takes its cell type's display name, prefixed with this
                        // cell's Name.
                        child.Name = child.View.Cell.Name.DisplayName.Prefix(this.Name);
                    }
                    else
                    {
                        child.Name = child.Name.Prefix(this.Name);
                    }

                    child.Flatten(listComps, listNets);
                }
            }
            else
            {
                // A childless cell is a leaf component.
                listComps.Add(this);
            }

            // Every cell, leaf or not, records its flattened single ports.
            var flatPorts = Ports.Flatten();
            FlatPorts.AddRange(flatPorts);

            m_doneFlatten = true;
        }

        /// <summary>
        /// Cells from different libraries raise FlattenException. Same-named flat ports from
        /// mergeCell replace this cell's, ignoring case, while its port-tree members are appended.
        /// </summary>
        public void Merge(WCell mergeCell)
        {
            // If the name is the same but the library is different

            if (ReferenceEquals(View.Cell.Library, mergeCell.View.Cell.Library) == false)
            {
                throw new FlattenException("Duplicate components found: " + Name);
            }

            FlatPorts.AddRange(mergeCell.FlatPorts);
            Ports.AddChildren(mergeCell.Ports.Children);
        }

        /// <summary>
        /// Copies names and indices and deep-clones the port tree and child cells. Nets, FlatPorts
        /// and the flatten flag start empty, and the parser state is shared.
        /// </summary>
        public WCell Clone()
        {
            var clone = new WCell(View, m_parserState)
            {
                Name = Name,
                InstanceName = InstanceName,
                m_index1 = m_index1,
                m_index2 = m_index2,
            };
            clone.Ports.AddChildren(Ports.Children.Select(p => p.Clone()));
            clone.m_children.AddRange(m_children.Select(c => c.Clone()));
            return clone;
        }

        public void Print(TraceWriter writer)
        {
            writer.WriteLine($"Cell {Name} (type {View.Cell.Name.EdifName} in library {View.Cell.Library.Name.EdifName})");
            using (var unindent = writer.IncreaseIndent())
            {
                writer.WriteLine("Ports:");
                using (var unindent2 = writer.IncreaseIndent())
                {
                    if (m_doneFlatten)
                    {
                        foreach (var port in FlatPorts)
                        {
                            port.Print(writer);
                        }
                    }
                    else
                    {
                        Ports.PrintAsRoot(writer);
                    }
                }
                if (m_children.Count > 0)
                {
                    writer.WriteLine("Children:");
                    using (var unindent2 = writer.IncreaseIndent())
                    {
                        foreach (var child in m_children)
                        {
                            child.Print(writer);
                        }
                    }
                }
                if (m_innerNets.Count > 0)
                {
                    writer.WriteLine("Nets:");
                    using (var unindent2 = writer.IncreaseIndent())
                    {
                        foreach (var net in m_innerNets)
                        {
                            net.Print(writer);
                        }
                    }
                }
            }
        }

        public override string ToString() => Name ?? "_";
    }
}
