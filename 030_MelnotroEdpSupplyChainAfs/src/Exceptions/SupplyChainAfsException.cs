/*
 * Exception type for the Afs layer, derived from SupplyChainException; both constructors pass
 * their message and any inner cause unchanged to the base.
 */
using System;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;

namespace Melnotro.Edp.SupplyChain.Afs.Exceptions
{
    [Serializable]
    public class SupplyChainAfsException : SupplyChainException
    {
        public SupplyChainAfsException(string message): base(message) 
        {
        }

        public SupplyChainAfsException(string message, Exception inner): base(message, inner)
        {
        }
    }
}
