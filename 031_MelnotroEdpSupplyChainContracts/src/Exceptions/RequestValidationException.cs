/*
 * Signals incomplete request data, as thrown by SupplierPartDescriptor.Validate.
 */
using System;

namespace Melnotro.Edp.SupplyChain.Contracts.Exceptions
{
    [Serializable]
    public class RequestValidationException : SupplyChainException
    {
        public RequestValidationException() : base("Incomplete request data") { }
    }
}
