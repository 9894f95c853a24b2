using System.Runtime.InteropServices;
using DXP;
using Plugins.RevisionAspects.Details.Wpf;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.RevisionAspects;
using VaultExplorer.Common.Wpf;

namespace VaultExplorer.Plugins
{
    public interface IAspectEntry
    {
        /// <summary>
        /// Create the specified revision aspect. The implementation needs to return a new revision aspect instance each time it is called
        /// </summary>
        /// <param name="aspectGUID">aspect ID of the aspect that needs to be created</param>
        /// <returns>New revision aspect instance, or null if the aspectGUID is not valid in this context</returns>
        object CreateAspect(IClient client, string aspectGUID);
    }

    /// <summary>
    /// No class interface is generated for COM, so COM clients reach this type only through the
    /// interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RevisionAspectFactory : IAspectEntry
    {
        public const string DetailsAspectGUID = "202A3A21-88F5-423B-A9A8-FF6E01FCDB16";

        /// <summary>
        /// Returns a new adapter on every call, and null for any GUID other than DetailsAspectGUID.
        /// </summary>
        public object CreateAspect(IClient client, string aspectGUID)
        {
            bool newUiExperience = true;
            if (aspectGUID == DetailsAspectGUID)
            {
                var viewmodel = new DetailsViewModel();
                // This fills the view model's [Import] fields. Without it, the user interaction
                // and UI services stay null and the commands fail when run.
                ComponentCompositionService.Instance.SatisfyImportsOnce(viewmodel);

                BaseRevisionAspectWpfFormAdapter theAdapter = new RevisionAspectAdapter(new DetailsView(viewmodel), viewmodel, newUiExperience);
                // The aspect name is the GUID itself, so the adapter is identified by the same
                // value that selected it.
                theAdapter.SetAspectName(aspectGUID);

                return theAdapter;
            }
            return null;
        }
    }
}
