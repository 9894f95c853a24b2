/*
 * Fixed display switches for this host. The add-to-messages panel option is turned off, and a
 * progress bar is shown while nets are being coloured.
 */
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.Common.Properties;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
    class DxDesignerSettings : IDesignerSettings
    {
        public bool ShowAddToMessagesPanel { get { return false; } }
        public bool ShowProgressBarForColouringNets { get { return true; } }
    }
}
