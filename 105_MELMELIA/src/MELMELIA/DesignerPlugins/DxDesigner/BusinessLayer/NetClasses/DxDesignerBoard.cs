/*
 * Fills the board's component and net lookups from the enumerated sequences, keyed by reference
 * and by net name. When a key repeats, the first item is kept and the later ones are dropped
 * without error.
 */
using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses
{
    public class DxDesignerBoard : DesignerBoardBase
    {
        public DxDesignerBoard(string projectName, IEnumerable<IDesignerComponent> cmps, IEnumerable<IDesignerNet> nets) 
            : base(projectName)
        {
            foreach (IDesignerComponent cmp in cmps)
            {
			    if (!m_componentDictionary.ContainsKey(cmp.Reference))
			    {
				    m_componentDictionary.Add(cmp.Reference, cmp);
			    }		
            }

            // Enumerating the nets here is what runs the importer's deferred filter and sort.
            foreach (IDesignerNet n in nets)
            {
			    if (!m_netDictionary.ContainsKey(n.Name))
			    {
				    m_netDictionary.Add(n.Name, n);
			    }			
            }
		}
    }
}
