/*
 * Gives access to parts on the supplier side. It lists every supplier and the selected ones,
 * fetches supplier parts for one request or a batch, and gets parts by Spn either singly or in a
 * batch. Each lookup comes as a blocking call and as a Task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public interface ISupplierPartManager
    {
        IList<Supplier> GetAllSuppliers();
        IList<Supplier> GetSelectedSuppliers();
        
        SupplierPartsResult GetSupplierParts(SupplierPartsRequest request);
        Task<SupplierPartsResult> GetSupplierPartsAsync(SupplierPartsRequest request);

        BatchSupplierPartsResult GetSupplierParts(BatchSupplierPartsRequest request);
        /// <summary>
        /// As with the batch Get below, only the async batch form accepts a CancellationToken.
        /// </summary>
        Task<BatchSupplierPartsResult> GetSupplierPartsAsync(BatchSupplierPartsRequest request, CancellationToken cancellationToken);

        PartsResult Get(GetBySpnRequest request);
        Task<PartsResult> GetAsync(GetBySpnRequest request);

        /// <summary>
        /// These use the same BatchGetBySpnRequest and BatchPartsBySpnResult types as the batch Get
        /// on IPartProvider.
        /// </summary>
        BatchPartsBySpnResult Get(BatchGetBySpnRequest request);
        Task<BatchPartsBySpnResult> GetAsync(BatchGetBySpnRequest request, CancellationToken cancellationToken);
    }
}
