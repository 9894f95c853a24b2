using System.Collections.Generic;
using System.Linq;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;

namespace Melnotro.Sdk.DxpAppServer.Extentions
{
    public static class DatabaseExtensions
    {
        /// <summary>"FIELD IN ('a','b')" with quotes in the values doubled.</summary>
        public static string GenerateSqlInClause(this IEnumerable<string> values, string field)
        {
            return $"{field} IN ({string.Join(",", values.Select(v => "'" + v?.Replace("'", "''") + "'"))})";
        }
    }

    public static class VaultExtensions
    {
        /// <summary>The item's revision in effect: the newest released active one, else the newest.</summary>
        public static VaultItemRevision EffectiveRevision(this VaultItem item)
        {
            var revisions = item?.Revisions ?? new List<VaultItemRevision>();
            return revisions.Where(r => r.IsActive).OrderByDescending(r => r.ReleaseDate).ThenByDescending(r => r.CreatedAt).FirstOrDefault()
                ?? revisions.OrderByDescending(r => r.CreatedAt).FirstOrDefault();
        }
    }

    public static class EnumerableExtensions
    {
        /// <summary>The values in runs of at most size.</summary>
        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int size)
        {
            var chunk = new List<T>(size);
            foreach (var value in source)
            {
                chunk.Add(value);
                if (chunk.Count == size)
                {
                    yield return chunk;
                    chunk = new List<T>(size);
                }
            }

            if (chunk.Count > 0)
            {
                yield return chunk;
            }
        }
    }

    public static class SearchConditionExtensions
    {
        /// <summary>Field the index sets to "1" for revisions that were deleted.</summary>
        public const string SoftDeletedField = "IsSoftDeleted";

        /// <summary>The condition that also leaves out deleted revisions.</summary>
        public static DtoSearchCondition WithoutSoftDeleted(this DtoSearchCondition condition)
        {
            var query = condition as DtoSearchConditionBooleanQuery ?? new DtoSearchConditionBooleanQuery
            {
                Items = { new DtoSearchConditionBooleanQueryItem { Occur = DtoSearchConditionOccur.Must, Item = condition } }
            };
            if (!query.Items.Any(i => (i.Item as DtoSearchConditionStrictQuery)?.Term?.Field == SoftDeletedField))
            {
                query.Items.Add(new DtoSearchConditionBooleanQueryItem { Occur = DtoSearchConditionOccur.MustNot, Item = new DtoSearchConditionStrictQuery(SoftDeletedField, "1") });
            }

            return query;
        }
    }
}
