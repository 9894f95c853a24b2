/*
 * Builds a board from components and nets, indexing components by reference and nets by name in
 * dictionaries inherited from the base.
 */
using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    internal class LordaliaBoard : DesignerBoardBase
    {
        public LordaliaBoard(string projectName, IEnumerable<IDesignerComponent> cmps, IEnumerable<IDesignerNet> nets) :
            base(projectName)
        {
            foreach (var c in cmps)
            {
                // When references repeat, the first component seen is kept and later ones are
                // dropped without error.
                if (!m_componentDictionary.ContainsKey(c.Reference))
                    m_componentDictionary.Add(c.Reference, c);
            }

            foreach (var n in nets)
            {
                // The same first-wins rule holds for repeated net names.
                if (!m_netDictionary.ContainsKey(n.Name))
                    m_netDictionary.Add(n.Name, n);
            }
        }
    }
}
