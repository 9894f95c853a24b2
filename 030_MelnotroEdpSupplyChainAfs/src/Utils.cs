/*
 * Converts catalog ParameterPart entries into Parameter objects carrying name, value and unit, and
 * returns an empty list instead of null when given null.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

namespace Melnotro.Edp.SupplyChain.Afs
{
    public static class Utils
    {
        public static IList<Parameter> GetParameters(IEnumerable<ParameterPart> parameters)
        {
            return parameters?.Select(t => new Parameter(t.Name, t.Value, t.ParamUnit)).ToList() ?? new List<Parameter>();
        }
    }
}
