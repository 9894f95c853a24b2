/*
 * Exported through MEF as the library helper service. It builds a preview model for a schematic
 * component by fetching the component's details from a new component service. No exception
 * escapes: any failure becomes a model with no component and the exception message as its text.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Melnotro.Edp.UI.Contracts;
using Melnotro.Edp.UI.Contracts.Services;
using Melnotro.Edp.UI.Wrappers.SCH;
using ComponentService = Melnotro.Edp.Classes.ComponentService.ComponentService;

namespace Melnotro.Edp.UI.Implementation.Services
{
    [Export(typeof(ILibraryHelperService))]
    internal class LibraryHelperService : ILibraryHelperService
    {
        public async Task<ComponentPreviewModel> GetPreviewModelForComponent(ISchComponentData componentData,
            bool forceLoad)
        {
            // A component that has both a vault GUID and a revision GUID is addressed in the
            // vault. If either is empty, it is addressed by library name, table and design item
            // id, and only that path passes forceLoad.
            var component = !string.IsNullOrEmpty(componentData.VaultGUID)
                            && !string.IsNullOrEmpty(componentData.RevisionGUID)
                ? new SpecificationVaultComponent(componentData.VaultGUID, componentData.RevisionGUID) as SpecificationComponent
                : new SpecificationLibraryId(componentData.SourceLibraryName, componentData.DatabaseTableName, componentData.DesignItemId, forceLoad);

            var componentService = new ComponentService();
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so the model is built back
                // on the caller's context.
                var component3D = await componentService.GetComponentDetailAsync(component).ConfigureAwait(true);

                return new ComponentPreviewModel(component3D, string.Empty);
            }
            catch (Exception ex)
            {
                return new ComponentPreviewModel(null, ex.Message);
            }
        }
    }
}
