/*
 * Request for alternatives to one part, identified by provider and part id, with Size giving how
 * many to return.
 */
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives
{
    public class AlternativesRequest : PartsRequest
    {
        public int Size { get; set; }

        /// <summary>
        /// Null when no descriptor is set.
        /// </summary>
        public string Id => Descriptor?.Id;

        public static AlternativesRequest Create(
            PartProviderInfo providerInfo, string id, int size)
        {
            return new AlternativesRequest
            {
                ProviderInfo = providerInfo,
                Descriptor = new PartDescriptor(id),
                Size = size
            };
        }

        /// <summary>
        /// Runs the base checks first, then throws RequestValidationException when the descriptor's
        /// Id is null or empty.
        /// </summary>
        public override void Validate()
        {
            base.Validate();

            if (string.IsNullOrEmpty(this.Descriptor.Id))
            {
                throw new RequestValidationException();
            }
        }
    }
}
