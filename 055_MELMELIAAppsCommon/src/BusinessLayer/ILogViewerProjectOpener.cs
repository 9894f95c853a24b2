/*
 * Opens the project behind formatted log info asynchronously, yielding an Autofac lifetime scope,
 * including after navigation errors; CloseProjects closes them.
 */
using Autofac;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Output.Logging;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public interface ILogViewerProjectOpener
    {
        Task<ILifetimeScope> GetProjectScopeAsync(IWin32Window parent, FormattedLogInfo logInfo);

        void CloseProjects();

        Task<ILifetimeScope> OnCircuitElementNavigationErrorAsync(Error error, string projectPath, IWin32Window parent, FormattedLogInfo logInfo);
    }
}
