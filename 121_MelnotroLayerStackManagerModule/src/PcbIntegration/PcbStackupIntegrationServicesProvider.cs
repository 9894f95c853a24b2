/*
 * Bundles the two services a stackup integration with a PCB board needs: a data provider and an
 * integration editor, both built once in the constructor and exposed through get-only properties.
 * The data provider receives the client, the board, the component's serializer, its default layer
 * schema as material metadata and the stackup document path. The editor works against the global
 * PCB server and the same board. ImportSettings is a plain pair of flags for drill pair and
 * impedance profile import.
 */
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Module.PcbIntegration.Editors;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers;
using Melnotro.LayerStackManager.Services;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    public struct ImportSettings
    {
        public bool ImportDrillPairs { get; set; }

        public bool ImportImpedanceProfiles { get; set; }
    }

    public class PcbStackupIntegrationServicesProvider : IStackupIntegrationServicesProvider
    {
        public IStackupDocumentDataProvider DataProvider { get; }

        public IStackupIntegrationEditor IntegrationEditor { get; }

        public PcbStackupIntegrationServicesProvider(ILayerStackManagerComponent component, PcbLayerStackProviderManager providerManager, PCBInterfaces.IPCB_Board4 pcbBoard, string stackupDocumentPath)
        {
            var serializer = component.GetDocumentDataSerializer();
            ITypeMetadataProvider materialDataProvider = component.GetDefaultLayerSchema();

            DataProvider = new PcbStackupDataProvider(DXP.GlobalVars.Client, pcbBoard, component, providerManager, serializer, null, materialDataProvider, stackupDocumentPath);
            IntegrationEditor = new PcbStackupIntegrationEditor(PCB.GlobalVars.PCBServer, pcbBoard);
        }
    }
}
