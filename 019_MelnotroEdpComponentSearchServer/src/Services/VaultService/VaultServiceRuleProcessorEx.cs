/*
 * A vault-service rule processor that changes only how terms are built: field names are encoded
 * through ParameterUtils.EncodeVaultParamName, and values pass through unchanged.
 */
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Sdk.DxpAppServer.Search;
using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.VaultService
{
    internal class VaultServiceRuleProcessorEx : VaultServiceRuleProcessor
    {
        protected override VaultServiceProxy.ALU_SearchConditionTerm CreateTerm(string field, string value)
        {
            return new VaultServiceProxy.ALU_SearchConditionTerm
                {Field = ParameterUtils.EncodeVaultParamName(field), Value = value};
        }
    }
}
