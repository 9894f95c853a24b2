/*
 * Builds the default stackup integration services on a file-backed document data provider, and
 * decides when it is constructed whether the stackup file is new or already exists.
 */
using System.IO;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public class DxpStackupIntegrationServicesProvider : DefaultStackupIntegrationServicesProvider
    {
        public DxpStackupIntegrationServicesProvider(ILayerStackManagerComponent component, string filename)
            : base(CreateDataProvider(component, filename))
        {
        }

        private static IStackupDocumentDataProvider CreateDataProvider(ILayerStackManagerComponent component, string filename)
        {
            // A path that does not exist yet makes the provider create a new document. An existing
            // file is opened writable.
            var isNewStackup = !File.Exists(filename);
            return component.CreateStackupDocumentDataFileProvider(isReadOnly: false, createNewDocument: isNewStackup, filePath: filename);
        }
    }
}
