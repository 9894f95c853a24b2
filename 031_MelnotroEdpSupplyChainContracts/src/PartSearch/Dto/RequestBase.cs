using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto
{
    /// <summary>
    /// Base for requests that carry options, an in-stock flag and metadata.
    /// </summary>
    public abstract class RequestBase
    {
        /// <summary>
        /// List of service-specific options that should be applied to the request. 
        /// Have to be generic, in order to prevent [pointless] client-service coupling.
        /// </summary>
        public ISet<string> Options { get; set; }

        /// <summary>
        /// Determines if the request should return parts which are in stock
        /// </summary>
        public bool InStock { get; set; }

        /// <summary>
        /// Key-value pairs to be added as additional arguments to current request
        /// </summary>
        public IDictionary<string, string> Metadata { get; set; }

        /// <summary>
        /// Calls the virtual GetDefaultOptions from the constructor, so overrides run before any
        /// derived constructor body and must not rely on derived fields.
        /// </summary>
        protected RequestBase()
        {
            Options = GetDefaultOptions();
        }

        /// <summary>
        /// No checks here; derived requests call base first and add their own.
        /// </summary>
        public virtual void Validate()
        { }

        /// <summary>
        /// Gets a set of default options for search part data, based on a request type.
        /// </summary>
        protected virtual ISet<string> GetDefaultOptions()
        {
            return new HashSet<string>();
        }
    }
}
