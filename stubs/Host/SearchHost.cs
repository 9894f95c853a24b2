// Stand-in for the CAD host: the parts of it the component search calls (GUI action trees).
using System.Collections.Generic;
using RT_ClientServerInterface;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// Actions of a GUI tree.
    /// </summary>
    public class ActionItemList : IExternalActionItemList
    {
        private readonly List<IExternalActionItem> items = new List<IExternalActionItem>();

        public int GetCount()
        {
            return items.Count;
        }

        public IExternalActionItem GetActionItem(int argIndex)
        {
            return items[argIndex];
        }
    }
}
