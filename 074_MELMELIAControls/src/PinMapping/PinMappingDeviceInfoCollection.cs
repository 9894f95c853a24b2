/*
 * Takes component order from a chain description instead of the sorted device list. A chain with a
 * default profile uses that profile's order; otherwise the chain's plain order is used, and
 * GetComponents asks the chain for the order at a given index.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.PinMapping
{
    /// <summary>
    /// A collection of DeviceInfo classes that allows results to be output in the correct order
    /// </summary>
    public class PinMappingDeviceInfoCollection : DeviceInfoCollection
    {
        private IChainDescription m_chain;

        public PinMappingDeviceInfoCollection(ILibraryController library, IChainDescription chain) : base(library)
        {
            m_chain = chain;
        }

        public bool IsDynamicChain => m_chain.DefaultProfile != null;

        public override List<NCComponent> Components
        {
            get
            {
                // Uses the same test as IsDynamicChain, so the two always agree.
                if (m_chain.DefaultProfile != null)
                {
                    return m_chain.ProfileChainOrder(m_chain.DefaultProfile).ToList();
                }

                return m_chain.ChainOrder.ToList();
            }
        }

        public List<NCComponent> GetComponents(int index)
        {
            return m_chain.GetChainOrder(index).ToList();
        }
    }
}
