using System.Collections.Generic;
using Melnotro.Alnevio.Dto;

namespace Melnotro.Alnevio
{
    /// <summary>
    /// The part data service calls the part sources make.
    /// </summary>
    public interface IAlnevioClient
    {
        List<Manufacturer> GetAllManufacturers(RequestManufacturers request);

        List<Supplier> GetAllSuppliers(RequestSuppliers request);

        List<MelnotroManufacturerComponent> GetManufacturerComponentsByIdForMelnotroRequest(RequestComponentsByIdForMelnotro request);

        List<List<MelnotroManufacturerComponent>> GetMultipleManufacturerComponentsByPartNumberForMelnotro(RequestMultipleManufacturerComponentsByPartNumberForMelnotro request);

        List<MelnotroSupplierComponent> GetSupplierComponentsByManufacturerComponentIdsForMelnotro(RequestSupplierComponentsForMelnotro request);

        List<List<ComponentManufactureSupplierPair>> GetSupplierComponentsByMultiplePartNumbersForMelnotro(RequestMultipleSupplierComponentsByPartNumberForMelnotro request);

        List<MelnotroManufacturerComponent> GetComponentsById(RequestComponentsByIdForMelnotro request);

        List<List<MelnotroManufacturerComponent>> GetComponents(RequestMultipleManufacturerComponentsByPartNumberForMelnotro request, bool useCache);

        ResponseManufacturerComponentsForMelnotroEx SearchComponents(RequestComponentsForMelnotroByName request);

        ResponseManufacturerComponentsByFacetedSearchForMelnotroEx SearchByFeatures(RequestComponentsByFeaturesForMelnotro request);

        List<AlternativeManufacturerComponent> GetAlternatives(ManufacturerComponentByIdWithLimit request, bool useCache);

        List<PartNumberSuggestion> GetPartNumberSuggestions(Request request);

        List<ComponentsCategory> GetComponentsCategories(RequestComponentsCategories request);

        List<ComponentManufactureSupplierPair> RequestComponentsBySupplierPartNumberWithWeighting(RequestComponentsWithWeighting request);

        void SendReport(ReportDataErrorRequest request);

        void EnableLiveSession(string liveSessionId);

        void DisableLiveSession();
    }
}
