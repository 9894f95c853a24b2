/*
 * Board built from prepared component and net lists, indexed by component Reference and by net
 * Name in the base class dictionaries.
 */
using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.NetClasses
{
    class MelnotroBoard : DesignerBoardBase
    {
        public MelnotroBoard(string name, IEnumerable<IDesignerComponent> cmps, IEnumerable<IDesignerNet> nets)
            : base(name)
        {
            foreach (IDesignerComponent cmp in cmps)
            {
                ComponentDictionary.Add(cmp.Reference, cmp);
            }

            foreach (IDesignerNet net in nets)
            {
                NetDictionary.Add(net.Name, net);
            }
        }
    }
}
