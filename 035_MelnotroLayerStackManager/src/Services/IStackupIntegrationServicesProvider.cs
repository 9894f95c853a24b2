/*
 * Pairs a document data provider with its integration editor.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupIntegrationServicesProvider
    {
        IStackupDocumentDataProvider DataProvider { get; }

        IStackupIntegrationEditor IntegrationEditor { get; }
    }
}
