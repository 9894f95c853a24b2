/*
 * Netlist builder that is handed the host project before building.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer
{
    interface IMelnotroNetlistBuilder : INetlistBuilder
    {
        void SetProject(EDP.IProject proj);
    }
}
