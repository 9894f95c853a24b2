using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

namespace Melnotro.Edp.SupplyChain.Contracts.Search
{
    public static class ParameterExtensions
    {
        /// <summary>
        /// Part catalog parameters as supply-chain parameters, in their order; null stays null.
        /// </summary>
        public static IList<Parameter> GetParameters(this IEnumerable<ParameterPart> parameters)
        {
            return parameters?.Select(p => new Parameter(p.Name, p.Value, p.ParamUnit)).ToList();
        }
    }
}
