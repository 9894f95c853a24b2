using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// The devices of an open project: its components come out in the order the project's chain
    /// describes, by the default profile when the chain has one.
    /// </summary>
    public class ChainDescribedDeviceInfoCollection : DeviceInfoCollection
    {
        private readonly IChainDescription m_chain;

        public ChainDescribedDeviceInfoCollection(ILibraryController libraryController, IChainDescription chain)
            : base(libraryController)
        {
            m_chain = chain;
        }

        public override List<NCComponent> Components
        {
            get
            {
                if (m_chain.DefaultProfile != null)
                {
                    return m_chain.ProfileChainOrder(m_chain.DefaultProfile).ToList();
                }

                return m_chain.ChainOrder.ToList();
            }
        }
    }
}
