/*
 * Models instantiated EDIF ports as a tree. WPortArray expands an array definition into one
 * WPortSingle per element, and WPortBundle holds member ports, which may be nested bundles or
 * arrays. Flatten walks the tree depth-first and yields only the single ports, which is how a port
 * tree becomes a flat port list. GetElement addresses an array element or bundle member by
 * position or name. The base versions throw FlattenException, so asking a plain port for an
 * element fails.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetList.Edif.Parser;

namespace MELMELIA.NetList.Edif.Flatten
{
    internal abstract class WPort
    {
        public abstract string EdifName { get; }

        public abstract IEnumerable<WPortSingle> Flatten();
        public abstract WPort Clone();
        public abstract void Print(TraceWriter writer);

        /// <summary>
        /// Default for ports that have no elements; WPortArray and WPortBundle override it.
        /// </summary>
        public virtual WPort GetElement(int index1, int index2 = -1)
        {
            throw new FlattenException("Port " + EdifName + " is not an array.");
        }

        public virtual WPort GetElement(string name)
        {
            throw new FlattenException("Port " + EdifName + " is not an array.");
        }
    }

    internal class WPortArray : WPort
    {
        private readonly List<WPortSingle> m_children;

        /// <summary>
        /// Builds all element ports at once from the definition. When Width2 is 1 or less there is
        /// one port per index; otherwise there are Width × Width2 ports in row-major order, with
        /// the second index running fastest.
        /// </summary>
        public WPortArray(CPortArray port)
        {
            this.Port = port;
            if (port.Width2 <= 1)
            {
                m_children = new List<WPortSingle>(Port.Width);
                for (int wN = 0; wN < port.Width; wN++)
                {
                    m_children.Add(new WPortSingle(EdifUtils.CreateArrayName(port.Name.DisplayName, wN)));
                }
            }
            else
            {
                m_children = new List<WPortSingle>(Port.Width * Port.Width2);
                for (int wN = 0; wN < port.Width; wN++)
                {
                    for (int hN = 0; hN < port.Width2; hN++)
                    {
                        m_children.Add(new WPortSingle(EdifUtils.CreateArrayName(port.Name.DisplayName, wN, hN)));
                    }
                }
            }
        }

        public CPortArray Port { get; }

        public override string EdifName => Port.Name.EdifName;

        public IEnumerable<WPortSingle> Children => m_children;

        /// <summary>
        /// Builds a new array from the same definition, so the clone's element ports are new
        /// objects and will not match the original's under the reference comparisons WNet uses.
        /// </summary>
        public override WPort Clone() => new WPortArray(Port);

        public override IEnumerable<WPortSingle> Flatten() => m_children;

        /// <summary>
        /// With both indices the position is index1 × Width2 + index2: for Width 4 and Width2 3,
        /// element (2,1) is child 7. A single index is used directly as the child position.
        /// </summary>
        public override WPort GetElement(int index1, int index2 = -1)
        {
            if (index1 >= Port.Width)
            {
                throw new FlattenException($"Port index {index1} not found in array {Port.Name.EdifName}.");
            }
            else if (index2 >= 0)
            {
                if (index2 >= Port.Width2)
                {
                    throw new FlattenException($"Port index {index1},{index2} not found in array {Port.Name.EdifName}.");
                }
                return m_children[index1 * Port.Width2 + index2];
            }
            else
            {
                return m_children[index1];
            }
        }

        /// <summary>
        /// Arrays cannot be addressed by member name.
        /// </summary>
        public override WPort GetElement(string name)
        {
            throw new System.NotSupportedException();
        }

        public override void Print(TraceWriter writer)
        {
            writer.WriteLine($"Port {Port.Name}");
        }
    }

    /// <summary>
    /// Ordered group of member ports. The parameterless form has no definition; WCell uses it as
    /// the root container for a cell's ports, and EdifName then reports "?".
    /// </summary>
    internal class WPortBundle : WPort
    {
        private readonly List<WPort> m_children = new List<WPort>();
        public WPortBundle()
        {
        }

        /// <summary>
        /// Passes this bundle to Instantiate on each member definition, in declaration order.
        /// </summary>
        public WPortBundle(CPortBundle bundle)
        {
            Port = bundle;
            foreach (var port in bundle.Ports)
            {
                port.Instantiate(this);
            }
        }

        public CPortBundle Port { get; }
        public IEnumerable<WPort> Children => m_children;

        public override string EdifName => Port?.Name?.EdifName ?? "?";

        public override WPort Clone() => new WPortBundle(Port);

        /// <summary>
        /// Lazy depth-first expansion: nested bundles and arrays contribute their single ports in
        /// member order.
        /// </summary>
        public override IEnumerable<WPortSingle> Flatten() => m_children.SelectMany(c => c.Flatten());

        public void AddChild(WPort child)
        {
            m_children.Add(child);
        }

        public void AddChildren(IEnumerable<WPort> children)
        {
            m_children.AddRange(children);
        }

        /// <summary>
        /// index1 picks the member by position. A non-negative index2 is then passed as the single
        /// index into that member, so the member must itself be an array or bundle.
        /// </summary>
        public override WPort GetElement(int index1, int index2 = -1)
        {
            if (index1 >= m_children.Count)
            {
                throw new FlattenException($"Port index {index1} not found in bundle {Port.Name.EdifName}.");
            }
            var child = m_children[index1];
            if (child == null)
            {
                throw new FlattenException($"Port index {index1} not found in bundle {Port.Name.EdifName}.");
            }
            return index2 >= 0 ? child.GetElement(index2) : child;
        }

        /// <summary>
        /// Returns the first member whose EDIF name matches under EdifUtils.NamesEqual.
        /// </summary>
        public override WPort GetElement(string name)
        {
            return m_children.Find(c => EdifUtils.NamesEqual(c.EdifName, name))
                ?? throw new FlattenException("Port " + name + " not found in bundle."); ;
        }

        public override void Print(TraceWriter writer)
        {
            writer.WriteLine("PortBundle: " + Port.Name.EdifName);
            using (var unindent = writer.IncreaseIndent())
            {
                PrintAsRoot(writer);
            }
        }

        /// <summary>
        /// Prints the members without a header line; WCell uses it for its root bundle before
        /// flattening.
        /// </summary>
        public void PrintAsRoot(TraceWriter writer)
        {
            foreach (var child in m_children)
            {
                child.Print(writer);
            }
        }

        public override string ToString() => Port.Name.ToString();
    }
}
