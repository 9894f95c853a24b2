/*
 * Hands out a string request id for a manufacturer part; GetAndRemoveRequestData takes that id
 * back.
 */
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces
{
    public interface IAcquisitionRequestsService
    {
        string NewRequest(ManufacturerPart part);
        ManufacturerPart GetAndRemoveRequestData(string requestId);
    }
}
