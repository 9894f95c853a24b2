using System.ComponentModel.Composition;
using System.IO;
using Melnotro.Designer.SystemDesign.Interfaces.Hosting;

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    /// <summary>
    /// The host's side of the module: its status bar, the templates beside the extension and the
    /// host licence the module itself answers for.
    /// </summary>
    [Export(typeof(IHostingInteractionService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class HostingInteractionService : IHostingInteractionService
    {
        private DXP.ServerModule serverModule;

        public void Initialize(DXP.ServerModule serverModule)
        {
            this.serverModule = serverModule;
        }

        public void SetStatusBarText(int index, string text)
        {
            DXP.Utils.StatusBarSetState(index, text);
        }

        public string GetExtensionTemplatesFolder()
        {
            return Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Templates");
        }

        /// <summary>
        /// False until the module is initialized; then the host's editor licence as the module
        /// reports it.
        /// </summary>
        public bool IsAdLicenseValid()
        {
            return serverModule != null && DXP.Utils.IsUsingEditorLicense(serverModule);
        }
    }
}
