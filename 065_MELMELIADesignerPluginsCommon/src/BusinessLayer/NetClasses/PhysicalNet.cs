/*
 * Merges several designer nets into one physical net under its own name. Pins and line IDs are the
 * distinct union of the base nets, recomputed on each read, so nets added later through AddBaseNet
 * are included. Ground takes precedence over power.
 */
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses
{
    public class PhysicalNet : IDesignerNet
    {
        public PhysicalNet(string name)
        {
            Name = name;
        }

        public string Name { get; }

        readonly List<IDesignerNet> m_baseNets = new List<IDesignerNet>();
        public IReadOnlyCollection<IDesignerNet> BaseNets => m_baseNets.AsReadOnly();

        /// <summary>
        /// For example, merging a VCC net with a GND net makes this net ground and not power.
        /// </summary>
        public bool IsPowerNet => m_baseNets.Any(n => n.IsPowerNet) && !IsGroundNet;
        public bool IsGroundNet => m_baseNets.Any(n => n.IsGroundNet);

        /// <summary>
        /// Distinct uses the pins' default equality, so a pin that appears in two base nets is
        /// listed once.
        /// </summary>
        public IEnumerable<IDesignerPin> Pins => m_baseNets.SelectMany(n => n.Pins).Distinct();

        public IEnumerable<string> LineIds => m_baseNets.SelectMany(n => n.LineIds).Distinct();

        public void AddBaseNet(IDesignerNet net)
        {
            m_baseNets.Add(net);
        }

        public override string ToString() => Name;
    }
}
