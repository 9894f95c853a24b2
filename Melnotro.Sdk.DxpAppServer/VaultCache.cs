using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;
using Melnotro.Sdk.DxpAppServer.LocalSearch;
using Melnotro.Sdk.DxpAppServer.Model;
using Melnotro.Sdk.DxpAppServer.Vault.Cache;
using Melnotro.Sdk.DxpAppServer.Vault.Cache.Data.Repositories;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melnotro.Sdk.DxpAppServer.Vault
{
    /// <summary>
    /// A vault client that keeps what it reads (revisions, links, folders, lifecycle states,
    /// found documents, tags) in a file cache, and answers from that cache in offline mode
    /// (session "-1").
    /// </summary>
    public class VaultCachingClient : VaultClient
    {
        private readonly VaultInfo offlineInfo;

        public VaultCachingClient(string baseDataPath, string serviceUrl, string vaultGuid, string vaultName, string userGuid)
            : base(serviceUrl)
        {
            offlineInfo = new VaultInfo { GUID = vaultGuid, HRID = vaultName };
            CachingService = new VaultCacheService(Path.Combine(baseDataPath, "VaultsCache", vaultGuid + "_" + userGuid + ".json"));
        }

        public VaultCacheService CachingService { get; }

        public bool IsOfflineMode => SessionID == "-1";

        public override VaultInfo VaultInfo => IsOfflineMode ? offlineInfo : base.VaultInfo;

        /// <summary>The folders changed on the server: drop them from the caches.</summary>
        public void OnServerFoldersUpdated(List<string> guids)
        {
            ForgetMemCacheAll();
            CachingService.UsingWithWriteLock(cache =>
            {
                cache.MarkFoldersDirty(guids);
                cache.Save();
            });
        }

        public override _ALU_ItemRevisionList GetItemRevisions(List<string> guids, VaultRequestOptions options = null)
        {
            var wanted = new HashSet<string>(guids, StringComparer.OrdinalIgnoreCase);
            return Cached<ALU_ItemRevision, _ALU_ItemRevisionList>(VaultCacheService.Revisions, r => wanted.Contains((string)r["GUID"]), () => base.GetItemRevisions(guids, options));
        }

        public override VaultItemRevisionLinkList GetItemRevisionLinks(string filter, VaultRequestOptions options = null)
            => Cached<VaultItemRevisionLink, VaultItemRevisionLinkList>(VaultCacheService.Links, VaultQueryFilter.Parse(filter), () => base.GetItemRevisionLinks(filter, options));

        public override VaultFolderList GetFolders(string filter, VaultRequestOptions options = null)
            => Cached<VaultFolder, VaultFolderList>(VaultCacheService.Folders, VaultQueryFilter.Parse(filter), () => base.GetFolders(filter, options));

        public override _ALU_LifeCycleStateList GetLifeCycleStates(List<string> guids = null, VaultRequestOptions options = null)
        {
            var wanted = new HashSet<string>(guids ?? new List<string>(), StringComparer.OrdinalIgnoreCase);
            return Cached<ALU_LifeCycleState, _ALU_LifeCycleStateList>(VaultCacheService.LifeCycleStates, s => wanted.Count == 0 || wanted.Contains((string)s["GUID"]), () => base.GetLifeCycleStates(guids, options));
        }

        private TList Cached<T, TList>(string kind, Func<JObject, bool> match, Func<TList> fetch)
            where T : ALU_Object
            where TList : List<T>, new()
        {
            if (IsOfflineMode)
            {
                var result = new TList();
                result.AddRange(CachingService.UsingWithReadLock(cache => cache.Find(kind, match)).Select(r => r.ToObject<T>()));
                return result;
            }

            var fetched = fetch();
            CachingService.UsingWithWriteLock(cache =>
            {
                foreach (var record in fetched)
                {
                    cache.Put(kind, record);
                }

                cache.Save();
            });
            return fetched;
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Vault.Cache
{
    /// <summary>The file cache of one vault. Use it inside UsingWithReadLock / UsingWithWriteLock.</summary>
    public class VaultCacheService
    {
        internal const string Revisions = "Revisions";
        internal const string Links = "Links";
        internal const string Folders = "Folders";
        internal const string LifeCycleStates = "LifeCycleStates";

        private readonly ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private readonly string filePath;
        private VaultCacheData data;

        public VaultCacheService(string filePath)
        {
            this.filePath = filePath;
        }

        private VaultCacheData Data => data ?? (data = File.Exists(filePath)
            ? JsonConvert.DeserializeObject<VaultCacheData>(File.ReadAllText(filePath)) ?? new VaultCacheData()
            : new VaultCacheData());

        public T UsingWithReadLock<T>(Func<VaultCacheService, T> action)
        {
            cacheLock.EnterReadLock();
            try
            {
                return action(this);
            }
            finally
            {
                cacheLock.ExitReadLock();
            }
        }

        public void UsingWithWriteLock(Action<VaultCacheService> action)
        {
            cacheLock.EnterWriteLock();
            try
            {
                action(this);
            }
            finally
            {
                cacheLock.ExitWriteLock();
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, JsonConvert.SerializeObject(Data));
        }

        internal IEnumerable<JObject> Find(string kind, Func<JObject, bool> match)
            => Data.Records(kind).Values.Where(match).ToList();

        internal void Put(string kind, ALU_Object record)
            => Data.Records(kind)[record.GUID] = JObject.FromObject(record, JsonSerializer.Create(ServiceClientBase.JsonSettings));

        /// <summary>Drops the folders (all when null) so that they are read again from the server.</summary>
        public void MarkFoldersDirty(List<string> guids)
        {
            if (guids == null)
            {
                Data.Records(Folders).Clear();
                return;
            }

            foreach (var guid in guids)
            {
                Data.Records(Folders).Remove(guid);
            }
        }

        public bool HasRevisions() => Data.Records(Revisions).Count > 0;

        public void AddIfNotExists(ALU_Tag tag)
        {
            if (Data.Tags.All(t => !string.Equals(t.GUID, tag.GUID, StringComparison.OrdinalIgnoreCase)))
            {
                Data.Tags.Add(tag);
            }
        }

        public IEnumerable<ALU_Tag> GetTags() => Data.Tags.ToList();

        public void AddIfNotExists(DtoScoredDocument document)
        {
            var id = IndexFields.Value(document, IndexFields.Id);
            if (id != null && Data.Documents.All(d => IndexFields.Value(d, IndexFields.Id) != id))
            {
                Data.Documents.Add(document);
            }
        }

        /// <summary>The number of documents a component type (category).</summary>
        public IEnumerable<KeyValuePair<string, int>> GetCategories()
            => Data.Documents.GroupBy(d => IndexFields.Value(d, IndexFields.ComponentType))
                .Where(g => !string.IsNullOrEmpty(g.Key))
                .Select(g => new KeyValuePair<string, int>(g.Key, g.Count()))
                .ToList();

        /// <summary>The Id values of the documents of a category.</summary>
        public IEnumerable<string> GetDocumentGuids(string categoryGuid)
            => Data.Documents.Where(d => string.Equals(IndexFields.Value(d, IndexFields.ComponentType), categoryGuid, StringComparison.OrdinalIgnoreCase))
                .Select(d => IndexFields.Value(d, IndexFields.Id))
                .ToList();

        public IEnumerable<DtoScoredDocument> GetDocuments(string text, string revisionId, List<string> categories, string sortField, bool sortAscending, bool sortTyped, int start, int limit, out int total)
            => GetDocumentsParametric(null, text, revisionId, categories, sortField, sortAscending, sortTyped, null, start, limit, out total);

        /// <summary>
        /// Documents with the Id (when given), of one of the categories (when any), holding the
        /// text in some field and meeting every parametric filter; sorted and paged.
        /// </summary>
        public IEnumerable<DtoScoredDocument> GetDocumentsParametric(List<ParametricFilterDto> filters, string text, string revisionId, List<string> categories, string sortField, bool sortAscending, bool sortTyped, SearchRequest request, int start, int limit, out int total)
        {
            var words = (text ?? string.Empty).Replace("*", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var found = Data.Documents.Where(d =>
                (string.IsNullOrEmpty(revisionId) || string.Equals(IndexFields.Value(d, IndexFields.Id), revisionId, StringComparison.OrdinalIgnoreCase)) &&
                (categories == null || categories.Count == 0 || categories.Contains(IndexFields.Value(d, IndexFields.ComponentType), StringComparer.OrdinalIgnoreCase)) &&
                words.All(w => d.Fields.Any(f => f.Value != null && f.Value.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)) &&
                (filters ?? new List<ParametricFilterDto>()).All(f => f.Matches(IndexFields.Value(d, f.FieldName))));

            if (!string.IsNullOrEmpty(sortField) && sortField != "<score>")
            {
                Func<DtoScoredDocument, object> key = d => sortTyped
                    ? (double.TryParse(IndexFields.Value(d, sortField), NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : double.MinValue)
                    : IndexFields.Value(d, sortField) ?? string.Empty;
                found = sortAscending ? found.OrderBy(key) : found.OrderByDescending(key);
            }

            var list = found.ToList();
            total = list.Count;
            return list.Skip(start).Take(limit).ToList();
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Vault.Cache.Data.Repositories
{
    /// <summary>A parameter filter of an offline search: the field equals (or holds) the value.</summary>
    public class ParametricFilterDto
    {
        public ParametricFilterDto(string fieldName, string value, double? normalizedValue, bool isEqual)
        {
            FieldName = fieldName;
            Value = value;
            NormalizedValue = normalizedValue;
            IsEqual = isEqual;
        }

        public string FieldName { get; }
        public string Value { get; }
        /// <summary>The value in base units, when it is a number with a unit.</summary>
        public double? NormalizedValue { get; }
        public bool IsEqual { get; }

        internal bool Matches(string fieldValue)
        {
            if (fieldValue == null)
            {
                return false;
            }

            if (NormalizedValue.HasValue && double.TryParse(fieldValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return Math.Abs(number - NormalizedValue.Value) <= 1e-9 * Math.Max(1, Math.Abs(number));
            }

            return IsEqual
                ? string.Equals(fieldValue, Value, StringComparison.OrdinalIgnoreCase)
                : fieldValue.IndexOf(Value ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Model
{
    /// <summary>
    /// Names of the search index fields: each is the name followed by the text field code, e.g.
    /// "IdC623975962814A5FAAD7FA1CD85DA0DB".
    /// </summary>
    public static class IndexFields
    {
        public const string TextFieldCode = "C623975962814A5FAAD7FA1CD85DA0DB";
        public const string Id = "Id" + TextFieldCode;
        public const string ComponentType = "ComponentType" + TextFieldCode;

        public static string Value(DtoScoredDocument document, string fieldName)
            => document.Fields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase))?.Value;
    }

    internal class VaultCacheData
    {
        public List<DtoScoredDocument> Documents { get; set; } = new List<DtoScoredDocument>();
        public List<ALU_Tag> Tags { get; set; } = new List<ALU_Tag>();
        public Dictionary<string, Dictionary<string, JObject>> Objects { get; set; } = new Dictionary<string, Dictionary<string, JObject>>();

        public Dictionary<string, JObject> Records(string kind)
        {
            if (!Objects.TryGetValue(kind, out var records))
            {
                Objects[kind] = records = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
            }

            return records;
        }
    }
}
