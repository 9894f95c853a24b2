using System;

namespace Melnotro.Edp.SupplyChain.Contracts.Exceptions
{
    /// <summary>
    /// Base of the errors the supply chain reports.
    /// </summary>
    [Serializable]
    public class SupplyChainException : Exception
    {
        public SupplyChainException(string message) : base(message) { }

        public SupplyChainException(string message, Exception innerException) : base(message, innerException) { }
    }
}
