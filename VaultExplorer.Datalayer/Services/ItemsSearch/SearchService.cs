using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Extentions;
using VaultExplorer.Datalayer.Entities;

namespace VaultExplorer.Datalayer.Services.ItemsSearch
{
    /// <summary>
    /// Finds the item revisions of a request in the workspace server's vault (the vault's service
    /// URL and session): the items of the folder, or those matching the search filter, each with
    /// its latest revision; then hands them out page by page.
    /// </summary>
    [Export(typeof(ISearchService))]
    [Export("VaultSearch", typeof(ISearchService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SearchService : ISearchService
    {
        private readonly ConcurrentDictionary<string, SearchRequestState> states = new ConcurrentDictionary<string, SearchRequestState>();
        private readonly ConcurrentDictionary<string, List<ItemBase>> found = new ConcurrentDictionary<string, List<ItemBase>>();

        public event Action<SearchActionInfo> StartLoading;
        public event Action<SearchActionInfo> PageLoaded;
        public event Action<SearchActionInfo> FinishLoading;
        public event Action<SearchActionInfo> LoadingError;

        public object Token { get; private set; } = Guid.NewGuid();

        public async Task LoadDataAsync(VaultSearchRequest request)
        {
            var state = states.AddOrUpdate(request.CacheKey, k => new SearchRequestState(request), (k, s) => { s.Request = request; return s; });
            StartLoading?.Invoke(new SearchActionInfo { Request = request });
            try
            {
                var items = found.TryGetValue(request.CacheKey, out var cached) ? cached : await Task.Run(() => Find(request), request.Cancellation.Token).ConfigureAwait(false);
                found[request.CacheKey] = items;
                if (request.Cancellation.IsCancellationRequested)
                {
                    return;
                }
                var size = request.ShowOptions.AllPages || request.PageOptions.Size <= 0 ? Math.Max(items.Count, 1) : request.PageOptions.Size;
                var number = Math.Max(0, request.PageOptions.Number);
                var page = items.Skip(number * size).Take(size).ToList();
                lock (state)
                {
                    if (!request.JustNextPageRequested)
                    {
                        state.Items.Clear();
                    }
                    state.Items.AddRange(page.Where(p => !state.Items.Contains(p)));
                    state.TotalAmount = items.Count;
                    state.PageNumber = number;
                    foreach (var parameter in items.SelectMany(i => i.AllParameters.Values))
                    {
                        state.ParameterTypes[parameter.Name] = parameter;
                    }
                }
                var info = new SearchActionInfo { Request = request, AddedNewData = page.Count > 0 };
                PageLoaded?.Invoke(info);
                FinishLoading?.Invoke(info);
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                LoadingError?.Invoke(new SearchActionInfo { Request = request, Error = (e as AggregateException)?.InnerException?.Message ?? e.Message });
            }
        }

        public IEnumerable<ItemBase> GetItems(VaultSearchRequest request) => GetState(request)?.Items.ToList() ?? new List<ItemBase>();

        public SearchRequestState GetState(VaultSearchRequest request) => request != null && states.TryGetValue(request.CacheKey, out var state) ? state : null;

        public IDictionary<string, string> GetCachedParameterTypes(VaultSearchRequest request)
            => (GetState(request)?.ParameterTypes ?? new Dictionary<string, SearchParameterInfo>()).ToDictionary(p => p.Key, p => p.Value.Type, StringComparer.OrdinalIgnoreCase);

        public int GetTotalAmount(VaultSearchRequest request) => GetState(request)?.TotalAmount ?? 0;

        public int GetLoadedCount(VaultSearchRequest request) => GetState(request)?.Items.Count ?? 0;

        /// <summary>The page after the ones loaded.</summary>
        public int GetPageNumber(VaultSearchRequest request)
        {
            var state = GetState(request);
            return state == null ? 0 : state.PageNumber + 1;
        }

        public void Cancel(VaultSearchRequest request) => request?.Cancellation.Cancel();

        public void ClearCache(VaultSearchRequest request)
        {
            if (request != null)
            {
                states.TryRemove(request.CacheKey, out _);
                found.TryRemove(request.CacheKey, out _);
            }
        }

        public void ClearAllCache()
        {
            states.Clear();
            found.Clear();
            Token = Guid.NewGuid();
        }

        private static List<ItemBase> Find(VaultSearchRequest request)
        {
            var vault = request.Vault;
            var client = new VaultClient(vault.GetServiceURL()) { SessionID = vault.GetSessionHandle() };
            var filter = request.SearchFilter;
            var folders = filter == null ? new List<string>() : Enumerable.Range(0, filter.GetFolderCount()).Select(filter.GetFolderGUID).Where(g => !string.IsNullOrEmpty(g)).ToList();
            if (filter == null && !string.IsNullOrEmpty(request.FolderGUID))
            {
                folders.Add(request.FolderGUID);
            }
            var items = client.GetItems(folders.Count == 0 ? string.Empty : folders.GenerateSqlInClause("FolderGUID"), new VaultRequestOptions(VaultRequestOption.Revisions));
            var revisions = items.Select(i => new { Item = i, Revision = Latest(i, request.FilterItemRevisionGUID) }).Where(r => r.Revision != null).ToList();
            var states = client.GetLifeCycleStates(revisions.Select(r => r.Revision.LifeCycleStateGUID).Where(g => !string.IsNullOrEmpty(g)).Distinct().ToList())
                .ToDictionary(s => s.GUID, StringComparer.OrdinalIgnoreCase);
            var folderNames = client.GetFolders(string.Empty).ToDictionary(f => f.GUID, f => f.HRID, StringComparer.OrdinalIgnoreCase);
            var contentTypes = (request.ContentTypeFilter ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()).ToList();

            var result = new List<ItemBase>();
            foreach (var pair in revisions)
            {
                var revision = pair.Revision;
                var itemBase = new ItemBase(vault)
                {
                    GUID = revision.GUID,
                    HRID = revision.HRID,
                    ItemGUID = pair.Item.GUID,
                    ItemHRID = pair.Item.HRID,
                    ItemName = pair.Item.HRID,
                    Comment = revision.Comment,
                    Description = string.IsNullOrEmpty(revision.Description) ? pair.Item.Description : revision.Description,
                    ContentTypeGUID = revision.ContentTypeGUID ?? pair.Item.ContentTypeGUID,
                    FolderGUID = pair.Item.FolderGUID,
                    Folder = pair.Item.FolderGUID != null && folderNames.TryGetValue(pair.Item.FolderGUID, out var folderName) ? folderName : string.Empty,
                    ReleaseDate = revision.ReleaseDate == default(DateTime) ? null : revision.ReleaseDate,
                };
                if (revision.LifeCycleStateGUID != null && states.TryGetValue(revision.LifeCycleStateGUID, out var lifeCycleState))
                {
                    itemBase.State = lifeCycleState.HRID;
                    itemBase.StateHtmlColor = lifeCycleState.Color;
                }
                foreach (var parameter in revision.RevisionParameters.Where(p => !string.IsNullOrEmpty(p.HRID)))
                {
                    itemBase.Parameters[parameter.HRID] = new SearchParameterInfo(parameter.HRID, parameter.ParameterValue, parameter.ParameterTypeGUID);
                }
                itemBase.Parameters["RevisionId"] = new SearchParameterInfo("RevisionId", revision.RevisionId, string.Empty);
                itemBase.ComponentType = itemBase.Parameters.TryGetValue("ComponentType", out var componentType) ? componentType.Value : string.Empty;

                if ((contentTypes.Count == 0 || contentTypes.Contains(itemBase.ContentTypeGUID, StringComparer.OrdinalIgnoreCase))
                    && (string.IsNullOrEmpty(request.FilterItemGUID) || string.Equals(request.FilterItemGUID, itemBase.ItemGUID, StringComparison.OrdinalIgnoreCase))
                    && request.RequiredParameters.All(p => itemBase.Parameters.ContainsKey(p))
                    && (filter == null || Matches(itemBase, filter, request.IgnoredParameters)))
                {
                    result.Add(itemBase);
                }
            }
            return Sort(result, request.SortOptions);
        }

        /// <summary>The item's revision of that GUID, else its latest released one.</summary>
        private static VaultItemRevision Latest(VaultItem item, string revisionGuid)
        {
            var active = item.Revisions.Where(r => r.IsActive).ToList();
            return !string.IsNullOrEmpty(revisionGuid)
                ? active.FirstOrDefault(r => string.Equals(r.GUID, revisionGuid, StringComparison.OrdinalIgnoreCase))
                : active.OrderBy(r => r.ReleaseDate).ThenBy(r => r.CreatedAt).LastOrDefault();
        }

        /// <summary>
        /// The search filter's full text must be in the item's texts or parameter values; each
        /// parameter given a value must match it (text: '*' wildcards, case ignored; typed: the
        /// number lies within the filter's range).
        /// </summary>
        private static bool Matches(ItemBase item, IEDM_SearchFilter filter, ICollection<string> ignored)
        {
            var fullText = filter.GetFullTextSearchString();
            if (!string.IsNullOrWhiteSpace(fullText))
            {
                var pattern = Wildcard(fullText.Trim().Contains("*") ? fullText.Trim() : "*" + fullText.Trim() + "*");
                var texts = new[] { item.HRID, item.ItemHRID, item.Comment, item.Description }.Concat(item.Parameters.Values.Select(p => p.Value));
                if (!texts.Any(t => t != null && pattern.IsMatch(t)))
                {
                    return false;
                }
            }
            for (var i = 0; i < filter.GetParameterCount(); i++)
            {
                var name = filter.GetParameterName(i);
                var value = filter.GetParameterValue(i);
                if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(value) || ignored.Contains(name))
                {
                    continue;
                }
                if (!item.AllParameters.TryGetValue(name, out var parameter))
                {
                    return false;
                }
                var type = filter.GetParameterType(i);
                var typed = !string.IsNullOrEmpty(type) && !Common.Utils.Helpers.ParameterTypes.ContainsKey(type) && parameter.IsRealValid;
                if (typed)
                {
                    var min = filter.GetParameterMinValue(i);
                    var max = filter.GetParameterMaxValue(i);
                    var real = parameter.RealValue;
                    if (real < min || real > max || real == min && !filter.GetParameterMinInclude(i) || real == max && !filter.GetParameterMaxInclude(i))
                    {
                        return false;
                    }
                }
                else if (!Wildcard(value.Trim()).IsMatch(parameter.Value))
                {
                    return false;
                }
            }
            return true;
        }

        private static Regex Wildcard(string pattern)
        {
            return new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private static List<ItemBase> Sort(List<ItemBase> items, Common.Classes.FolderItemsSortInfo sort)
        {
            if (string.IsNullOrWhiteSpace(sort.ColumnName))
            {
                return items.OrderBy(i => i.ItemHRID, StringComparer.CurrentCultureIgnoreCase).ToList();
            }
            var property = typeof(ItemBase).GetProperty(sort.ColumnName);
            Func<ItemBase, object> key = property != null && property.PropertyType == typeof(string)
                ? (i => property.GetValue(i) ?? string.Empty)
                : i => i.AllParameters.TryGetValue(sort.ColumnName, out var p) ? (p.IsRealValid ? p.RealValue : p.Value) : string.Empty;
            var comparer = Comparer<object>.Create((a, b) => a is double x && b is double y ? x.CompareTo(y) : string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.CurrentCultureIgnoreCase));
            return (string.Equals(sort.Order, "DESC", StringComparison.OrdinalIgnoreCase) ? items.OrderByDescending(key, comparer) : items.OrderBy(key, comparer)).ToList();
        }
    }
}
