/*
 * Wraps an exception raised by a part provider, keeping the provider info and putting the provider
 * name in front of the message.
 */
using System;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;

namespace Melnotro.Edp.SupplyChain.Contracts.Exceptions
{
    [Serializable]
    public class PartProviderOperationException : SupplyChainException
    {
        public PartProviderInfo ProviderInfo { get; }

        public PartProviderOperationException(PartProviderInfo providerInfo, Exception innerException)
            : base(GetMessage(providerInfo, innerException), innerException)
        {
            ProviderInfo = providerInfo;
        }

        /// <summary>
        /// Builds "Name - inner message", e.g. provider P with inner "Timeout" gives "P - Timeout";
        /// it runs before the constructor body, so both arguments must be non-null.
        /// </summary>
        private static string GetMessage(PartProviderInfo providerInfo, Exception innerException)
        {
            return providerInfo.Name + " - " + innerException.Message;
        }
    }
}
