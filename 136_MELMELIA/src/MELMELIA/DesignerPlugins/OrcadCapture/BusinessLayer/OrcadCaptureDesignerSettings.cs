/*
 * Turns off the add-to-messages-panel option and the net-colouring progress bar for this designer.
 */
namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    using Autofac;
    using Common.BusinessLayer;

    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class OrcadCaptureDesignerSettings : IDesignerSettings
    {
        public bool ShowAddToMessagesPanel => false;

        public bool ShowProgressBarForColouringNets => false;
    }
}
