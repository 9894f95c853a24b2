/*
 * Ordered chain of explorer links keyed by 1-based position, plus the header item the chain
 * started from. Start and Stop clear the links and set or reset the header. AddChainLinks appends
 * pins after the existing keys, then gives each new link the type leading to the next link. The
 * last new link stays None, and the type of the link before the batch is not updated.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    public class NetListChain : SortedList<int, ChainLink>
    {
        public IChainLinkTypeController ChainLinkController { get; set; }

        public NetListChain(IExplorerController chainLinkController)
        {
            ChainLinkController = chainLinkController;
        }

        public IExplorerItem HeaderElement { get; private set; }

        public void Start(IExplorerItem item)
        {
            Clear();
            HeaderElement = item;
        }
        public void Stop()
        {
            Clear();
            HeaderElement = null;
        }

        public void AddChainLinks(IEnumerable<PinDescriptor> pinchain)
        {
            // New keys start at Count + 1, which assumes the existing keys run 1..Count. A
            // clashing key makes SortedList.Add throw.
            var newChainIndex = Count + 1;

            var idx = newChainIndex;
            foreach (var pin in pinchain)
            {
                Add(idx, new ChainLink(pin, ChainLinkType.None));
                ++idx;
            }
            //Set Link Type
            for (idx = newChainIndex; idx < Count; ++idx)
            {
                var currentPin = this[idx].Pin;
                var nextPin = this[idx + 1].Pin;
                this[idx].LinkType = ChainLinkController.GetLinkType(null, currentPin, nextPin, out _);
            }
        }
    }
}
