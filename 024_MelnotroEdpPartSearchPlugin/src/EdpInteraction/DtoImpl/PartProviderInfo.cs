/*
 * Adapts a supply-chain part provider DTO to the host's IPartProviderInfo COM interface. Name and
 * GUID are passed through as they are, and the provider type is translated into the host's
 * source-type enum.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using RT_SupplyChain;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartProviderInfo : IPartProviderInfo
    {
        private readonly Melnotro.Edp.SupplyChain.Contracts.PartProviders.PartProviderInfo _source;

        public PartProviderInfo(Melnotro.Edp.SupplyChain.Contracts.PartProviders.PartProviderInfo source)
        {
            _source = source;
        }

        public string GetName() => _source.Name;
        public string GetGUID() => _source.Guid;
        public TPartProviderSourceType GetSourceType() => FromDto(_source.SourceType);

        /// <summary>
        /// Only the Browser, PartChoices and Component types have a mapping. Any other value throws
        /// ArgumentOutOfRangeException, and that exception reaches the COM caller of GetSourceType.
        /// </summary>
        private static TPartProviderSourceType FromDto(PartProviderType source)
        {
            switch (source)
            {
                case PartProviderType.Browser:
                    return TPartProviderSourceType.psBrowser;
                case PartProviderType.PartChoices:
                    return TPartProviderSourceType.psPartChoices;
                case PartProviderType.Component:
                    return TPartProviderSourceType.psComponent;
            }

            throw new ArgumentOutOfRangeException(nameof(source));
        }
    }
}
