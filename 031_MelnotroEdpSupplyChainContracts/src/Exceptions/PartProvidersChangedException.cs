/*
 * Signals that the set of part providers changed, using a fixed message.
 */
using System;

namespace Melnotro.Edp.SupplyChain.Contracts.Exceptions
{
    [Serializable]
    public class PartProvidersChangedException : SupplyChainException
    {
        public PartProvidersChangedException()
            : base("Part Providers set was changed")
        {
        }
    }
}
