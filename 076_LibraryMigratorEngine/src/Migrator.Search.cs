using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LibraryMigrator.Engine.Helpers;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;
using Utils = LibraryMigrator.Contracts.Utils;

namespace LibraryMigrator.Engine
{
    public partial class Migrator
    {
        private const string SearchTextFieldCode = "C623975962814A5FAAD7FA1CD85DA0DB";
        private const string SearchParameterFieldCode = "DD420E8DDD8B445E911A0601BB2B6D53";
        private const string RevisionIdPrefix = "r_";

        /// <summary>
        /// Finds, through the vault's search service, released revisions whose content hash
        /// parameter has one of the given values: hash -> revision GUID, the first revision found
        /// per hash.
        /// </summary>
        private async Task<Dictionary<string, string>> FindRevisionGuidsByHash(List<string> hashList)
        {
            var result = new Dictionary<string, string>();
            if (!hashList.Any())
            {
                return result;
            }

            var serverManager = DXP.Edms.GetDxpServerManager();
            var searchClient = new SearchRestClientSM(serverManager.GetDiscoveryService().GetServiceURL("SEARCHBASE"), "1.0") { SessionId = serverManager.GetSessionID() };

            var hashField = (CommonHelper.ParamNameMelnotroHash + SearchParameterFieldCode).ToHexEncodedSpecialChars();
            var idField = "Id" + SearchTextFieldCode;
            var condition = new DtoSearchConditionBooleanQuery { Items = new List<DtoSearchConditionBooleanQueryItem>() };
            condition.Items.Add(new DtoSearchConditionBooleanQueryItem { Item = new DtoSearchConditionWildcardQuery(idField, RevisionIdPrefix), Occur = DtoSearchConditionOccur.Must });
            var hashCondition = new DtoSearchConditionBooleanQuery { Items = hashList.Select(hash => new DtoSearchConditionBooleanQueryItem { Item = new DtoSearchConditionStrictQuery(hashField, hash), Occur = DtoSearchConditionOccur.Should }).ToList() };
            condition.Items.Add(new DtoSearchConditionBooleanQueryItem { Item = hashCondition, Occur = DtoSearchConditionOccur.Must });

            var response = await searchClient.SearchAsync(new SearchRequest
            {
                Start = 0,
                Limit = int.MaxValue,
                Condition = condition,
                IncludeFacets = false,
                IgnoreCaseFieldNames = true,
                ReturnFields = new[] { idField, hashField },
            });
            ServerHelper.HandleVaultResult(response.Success, response.Error, "Search released items");

            foreach (var document in response.Documents ?? new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoScoredDocument[0])
            {
                var hash = hashList.FirstOrDefault(i => Utils.IsSameText(i, document.Fields.FirstOrDefault(f => Utils.IsSameText(f.Name, hashField))?.Value));
                var id = document.Fields.FirstOrDefault(f => Utils.IsSameText(f.Name, idField))?.Value ?? string.Empty;
                if (hash != null && id.StartsWith(RevisionIdPrefix) && !result.ContainsKey(hash))
                {
                    result.Add(hash, id.Substring(RevisionIdPrefix.Length));
                }
            }
            return result;
        }
    }
}
