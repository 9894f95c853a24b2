/*
 * Maps each batch request to its result in a dictionary the constructor creates empty, and
 * inherits partial-exception collection from ResultBase.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public abstract class BatchResultBase<TRequest, TResult> : ResultBase
    {
        public IDictionary<TRequest, TResult> Results { get; set; }

        protected BatchResultBase()
        {
            Results =  new Dictionary<TRequest, TResult>();
        }
    }
}
