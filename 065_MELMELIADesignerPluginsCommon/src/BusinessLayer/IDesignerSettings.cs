/*
 * Two read-only flags: whether to show the add-to-messages panel and a progress bar while
 * colouring nets.
 */
using MELMELIA.DI;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface IDesignerSettings {
        bool ShowAddToMessagesPanel { get; }
        bool ShowProgressBarForColouringNets { get; }
    }
}
