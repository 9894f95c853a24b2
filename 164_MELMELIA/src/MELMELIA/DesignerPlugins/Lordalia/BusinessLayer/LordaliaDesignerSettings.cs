/*
 * Switches off two optional features of the shared designer code: the add-to-messages-panel option
 * and the progress bar shown while nets are coloured.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DI;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    [Lifetime(Lifetime.Global, LifetimeScope.SwIntegration)]
    internal class LordaliaDesignerSettings : IDesignerSettings
    {
        public bool ShowAddToMessagesPanel { get { return false; } }
        public bool ShowProgressBarForColouringNets { get { return false; } }
    }
}
