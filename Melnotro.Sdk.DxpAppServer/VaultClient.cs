using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer.CachingClients;
using Melnotro.Sdk.DxpAppServer.Contracts.LibrariesService;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Newtonsoft.Json;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>
    /// Client of the vault service: items, revisions, links, folders, tags, lifecycle states and
    /// released files. Queries take filters such as "GUID IN ('a','b')" or "ItemGUID = 'x'".
    /// </summary>
    public class VaultClient : ServiceClientBase
    {
        private readonly MemCache memCache = new MemCache();
        private VaultInfo vaultInfo;

        public VaultClient(string serviceUrl) : base(serviceUrl)
        {
        }

        public VaultClient(Uri serviceUrl) : base(serviceUrl?.ToString())
        {
        }

        public VaultClient(string serviceUrl, Func<string> sessionIdProvider) : base(serviceUrl, sessionIdProvider)
        {
        }

        /// <summary>How long ExecuteWithMemCache keeps an answer.</summary>
        public TimeSpan ExpirationTimeout { get; set; } = TimeSpan.FromMinutes(10);

        public virtual VaultInfo VaultInfo => vaultInfo ?? (vaultInfo = GetVaultInfo());

        public string Guid => VaultInfo.GUID;

        public virtual VaultInfo GetVaultInfo() => Call<VaultInfo>("Vault.GetVaultInfo", null);

        // ----- tags -----

        public virtual _ALU_TagList GetTags(string filter = "", VaultRequestOptions options = null)
            => Call<_ALU_TagList>("Vault.GetTags", new { Filter = filter, Options = options });

        public void AddTags(IEnumerable<ALU_Tag> tags) => Call("Vault.AddTags", new { Tags = tags });

        public void UpdateTags(IEnumerable<ALU_Tag> tags) => Call("Vault.UpdateTags", new { Tags = tags });

        public void RemoveTags(IEnumerable<ALU_Tag> tags) => Call("Vault.RemoveTags", new { Tags = tags });

        /// <summary>Whether any item carries the tag.</summary>
        public bool IsTagUsed(string tagGuid) => Call<bool>("Vault.IsTagUsed", new { TagGuid = tagGuid });

        /// <summary>Moves the items of the source tags to the target tag and removes the source tags.</summary>
        public Task MergeTagsAsync(List<string> sourceTagGuids, string targetTagGuid)
            => CallAsync("Vault.MergeTags", new { SourceTagGuids = sourceTagGuids, TargetTagGuid = targetTagGuid });

        /// <summary>Gives the items the tag (component type) in place of their former one.</summary>
        public Task UpdateTagsForItems(List<string> itemGuids, string tagGuid)
            => CallAsync("Vault.UpdateTagsForItems", new { ItemGuids = itemGuids, TagGuid = tagGuid });

        /// <summary>The operations ("Add", "Update", "Delete") the signed-in user may do on an entity type.</summary>
        public void CheckActionPermissions(string entityType, out List<string> actions)
        {
            actions = Call<List<string>>("Vault.CheckActionPermissions", new { EntityType = entityType });
        }

        // ----- folders -----

        public VaultFolderList GetAllFolders() => GetFolders(string.Empty);

        public virtual VaultFolderList GetFolders(string filter, VaultRequestOptions options = null)
            => Call<VaultFolderList>("Vault.GetFolders", new { Filter = filter, Options = options });

        // ----- items and revisions -----

        public VaultItemList GetItems(string filter, VaultRequestOptions options = null)
            => Call<VaultItemList>("Vault.GetItems", new { Filter = filter, Options = options });

        public VaultItem GetItemByGuid(string guid, VaultRequestOptions options = null)
            => GetItems(new[] { guid }.GenerateSqlInClause("GUID"), options).FirstOrDefault();

        public virtual _ALU_ItemRevisionList GetItemRevisions(List<string> guids, VaultRequestOptions options = null)
            => Call<_ALU_ItemRevisionList>("Vault.GetItemRevisions", new { Filter = guids.GenerateSqlInClause("GUID"), Options = options });

        public virtual VaultItemRevisionList GetItemRevisions(string filter, VaultRequestOptions options = null)
            => Call<VaultItemRevisionList>("Vault.GetItemRevisions", new { Filter = filter, Options = options });

        /// <summary>
        /// The revision with the GUID; with LatestRevision or CurrentRevision, a GUID of an item
        /// gives that item's newest revision.
        /// </summary>
        public VaultItemRevision GetItemRevisionByGuid(string guid, VaultRequestOptions options = null)
            => Call<VaultItemRevision>("Vault.GetItemRevisionByGuid", new { Guid = guid, Options = options });

        public _ALU_ItemRevisionList GetItemRevisionsByItemIds(List<string> itemGuids)
            => Call<_ALU_ItemRevisionList>("Vault.GetItemRevisions", new { Filter = itemGuids.GenerateSqlInClause("ItemGUID") });

        public void AddItemRevision(VaultItemRevision revision) => Call("Vault.AddItemRevision", new { Revision = revision });

        public virtual VaultItemRevisionLinkList GetItemRevisionLinks(string filter, VaultRequestOptions options = null)
            => Call<VaultItemRevisionLinkList>("Vault.GetItemRevisionLinks", new { Filter = filter, Options = options });

        public VaultItemLinkList GetItemLinks(string filter, VaultRequestOptions options = null)
            => Call<VaultItemLinkList>("Vault.GetItemLinks", new { Filter = filter, Options = options });

        public virtual _ALU_LifeCycleStateList GetLifeCycleStates(List<string> guids = null, VaultRequestOptions options = null)
            => Call<_ALU_LifeCycleStateList>("Vault.GetLifeCycleStates", new { Filter = guids == null || guids.Count == 0 ? string.Empty : guids.GenerateSqlInClause("GUID"), Options = options });

        public List<VaultRevisionNamingScheme> GetRevisionNamingSchemes(string filter, VaultRequestOptions options = null)
            => Call<List<VaultRevisionNamingScheme>>("Vault.GetRevisionNamingSchemes", new { Filter = filter, Options = options });

        public void GetWhereUsedByItem(WhereUsedByItemParams parameters, out VaultItemList items, out List<WhereUsedRelation> relations, out int totalCount, VaultRequestOptions options)
        {
            var result = Call<WhereUsedResult>("Vault.GetWhereUsedByItem", new { Parameters = parameters, Options = options });
            items = result.Items;
            relations = result.Relations;
            totalCount = result.TotalCount;
        }

        public void GetWhereUsedByRevision(WhereUsedByRevisionParams parameters, out VaultItemList items, out int totalCount, VaultRequestOptions options)
        {
            var result = Call<WhereUsedResult>("Vault.GetWhereUsedByRevision", new { Parameters = parameters, Options = options });
            items = result.Items;
            totalCount = result.TotalCount;
        }

        public ALU_RawSearchResult ALU_RawSearchVault(ALU_RawSearchParams parameters)
            => Call<ALU_RawSearchResult>("Vault.RawSearch", new { Parameters = parameters });

        // ----- files -----

        /// <summary>One URL a revision, in the order asked, of a zip with the revision's released files.</summary>
        public List<string> GetItemRevisionDownloadUrls(List<string> revisionGuids, VaultRequestOptions options = null)
            => Call<List<string>>("Vault.GetItemRevisionDownloadUrls", new { RevisionGuids = revisionGuids });

        /// <summary>One URL a key ("ItemRevisions/{guid}/{file}"), in the order asked.</summary>
        public List<string> GetImageDownloadUrls(List<string> imageKeys)
            => Call<List<string>>("Vault.GetFileDownloadUrls", new { Keys = imageKeys });

        /// <summary>Runs a script; release commands send the files of each release folder along.</summary>
        public void ExecuteScript(VaultScript script, bool waitForCompletion)
        {
            Call("Vault.ExecuteScript", new { script.TimeOut, Groups = script.Groups.Select(g => new { g.Name, Commands = g.Commands.Select(c => c.ToRequest()) }) });
        }

        // ----- memory cache -----

        /// <summary>Answers a call from memory when the same call was made within ExpirationTimeout.</summary>
        public T ExecuteWithMemCache<T>(Func<VaultClient, T> fetch)
        {
            var key = typeof(T).FullName + "|" + fetch.Method.MetadataToken + "|" + CapturedValues(fetch.Target);
            if (memCache.TryGet(key, ExpirationTimeout, out var cached))
            {
                return (T)cached;
            }

            var value = fetch(this);
            memCache.Set(key, value);
            return value;
        }

        /// <summary>
        /// Keeps the answers one object a key; only keys not held yet are fetched. The result
        /// holds the objects known for the keys followed by those fetched now.
        /// </summary>
        public List<T> ExecuteWithMemCache<T>(List<object> keys, Func<object, string> keyOf, Func<VaultClient, List<object>, IEnumerable<T>> fetch)
        {
            var prefix = typeof(T).FullName + "#";
            var result = new List<T>();
            var missing = new List<object>();
            foreach (var key in keys)
            {
                if (memCache.TryGet(prefix + key, ExpirationTimeout, out var cached))
                {
                    result.Add((T)cached);
                }
                else
                {
                    missing.Add(key);
                }
            }

            if (missing.Count > 0)
            {
                foreach (var value in fetch(this, missing) ?? Enumerable.Empty<T>())
                {
                    memCache.Set(prefix + keyOf(value), value);
                    result.Add(value);
                }
            }

            return result;
        }

        public void ForgetMemCacheAll() => memCache.Clear();

        private static string CapturedValues(object target)
        {
            if (target == null)
            {
                return string.Empty;
            }

            return string.Join("|", target.GetType().GetFields()
                .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
                .Select(f => f.Name + "=" + f.GetValue(target)));
        }
    }

    /// <summary>The vault client used by components that manage their session themselves.</summary>
    public class VaultClientSM : VaultClient
    {
        public VaultClientSM(string serviceUrl) : base(serviceUrl)
        {
        }
    }

    public class VaultInfo
    {
        public string GUID { get; set; }
        public string HRID { get; set; }
        /// <summary>"Name=Value" lines of the vault's features, e.g. "WhereUsedSupport=True".</summary>
        public string Parameters { get; set; } = string.Empty;
    }

    public enum VaultRequestOption
    {
        Default,
        Revisions,
        ItemRevision,
        ParametersInEffectiveRevision,
        LinkedItemRevisions,
        CurrentRevision,
        LatestRevision,
        IncludeDeleted,
        IncludeFilePath,
        WithPurposes,
        WithReferencedFromPhysicalFolders,
        ReadOnly,
        Pessimistic,
        FolderPessimistic,
        RevisionPesimistic
    }

    public class VaultRequestOptions : List<VaultRequestOption>
    {
        public static readonly VaultRequestOptions RevisionsWithParameters = new VaultRequestOptions(VaultRequestOption.Revisions, VaultRequestOption.ParametersInEffectiveRevision);

        public VaultRequestOptions(params VaultRequestOption[] options) : base(options)
        {
        }
    }

    /// <summary>The vault objects of this client; CastToALU copies one into its service record.</summary>
    public class VaultItem : ALU_Item
    {
        public List<VaultItemRevision> Revisions { get; set; } = new List<VaultItemRevision>();
    }

    public class VaultItemRevision : ALU_ItemRevision
    {
        public VaultItemRevision()
        {
        }

        /// <summary>A new revision with a fresh GUID when newObject is set.</summary>
        public VaultItemRevision(bool newObject)
        {
            if (newObject)
            {
                GUID = System.Guid.NewGuid().ToString().ToUpperInvariant();
                CreatedAt = DateTime.Now;
            }
        }

        public void CastToALU(ref ALU_Object aluObject) => VaultTypesHelper.Copy(this, aluObject);

        /// <summary>
        /// Sets RevisionId (and its levels) to the one after the previous revision's in the
        /// naming scheme: the last level moves on to its next value.
        /// </summary>
        public void SetNextRevisionID(VaultRevisionNamingScheme scheme, VaultItemRevision previous)
        {
            var levels = previous?.RevisionIdLevels?.ToList() ?? new List<string>();
            var sequences = scheme.Levels.Count > 0 ? scheme.Levels : new List<string> { "1-999" };
            if (levels.Count == 0)
            {
                levels = sequences.Select(s => SequenceValues(s).First()).ToList();
            }
            else
            {
                var last = levels.Count - 1;
                var values = SequenceValues(sequences[Math.Min(last, sequences.Count - 1)]).ToList();
                var index = values.IndexOf(levels[last]);
                if (index < 0 || index + 1 >= values.Count)
                {
                    throw new InvalidOperationException($"No revision id follows '{string.Join(scheme.LevelSeparator, levels)}' in scheme '{scheme.HRID}'.");
                }

                levels[last] = values[index + 1];
            }

            RevisionIdLevels = levels;
            RevisionId = string.Join(scheme.LevelSeparator, levels);
        }

        private static IEnumerable<string> SequenceValues(string sequence)
        {
            var range = sequence.Split('-');
            if (range.Length == 2 && int.TryParse(range[0], out var from) && int.TryParse(range[1], out var to))
            {
                return Enumerable.Range(from, to - from + 1).Select(i => i.ToString());
            }

            return sequence.Split(',').Select(s => s.Trim());
        }
    }

    public class VaultItemRevisionLink : ALU_ItemRevisionLink
    {
        public void CastToALU(ref ALU_Object aluObject) => VaultTypesHelper.Copy(this, aluObject);
    }

    public class VaultItemLink : ALU_ItemLink
    {
    }

    public class VaultFolder : ALU_Folder
    {
        public void CastToALU(ref ALU_Object aluObject) => VaultTypesHelper.Copy(this, aluObject);
    }

    public class VaultRevisionNamingScheme : ALU_RevisionNamingScheme
    {
    }

    public class VaultItemList : List<VaultItem>
    {
    }

    public class VaultItemRevisionList : List<VaultItemRevision>
    {
    }

    public class VaultItemRevisionLinkList : List<VaultItemRevisionLink>
    {
    }

    public class VaultItemLinkList : List<VaultItemLink>
    {
    }

    public class VaultFolderList : List<VaultFolder>
    {
    }

    public static class VaultTypesHelper
    {
        internal static void Copy(object source, ALU_Object target)
        {
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(source, ServiceClientBase.JsonSettings), target, ServiceClientBase.JsonSettings);
        }

        public static VaultItemRevision ConvertAluRevision(ALU_ItemRevision revision)
        {
            var result = new VaultItemRevision();
            Copy(revision, result);
            return result;
        }
    }

    /// <summary>Commands sent to the vault in one go (ExecuteScript).</summary>
    public class VaultScript
    {
        public int TimeOut { get; set; }

        public List<VaultScriptCommandGroup> Groups { get; } = new List<VaultScriptCommandGroup>();

        public VaultScriptCommandGroup AddCommandGroup(string name)
        {
            var group = new VaultScriptCommandGroup(name);
            Groups.Add(group);
            return group;
        }
    }

    public class VaultScriptCommandGroup
    {
        internal VaultScriptCommandGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public List<VaultReleaseItemRevisionCommand> Commands { get; } = new List<VaultReleaseItemRevisionCommand>();

        public VaultReleaseItemRevisionCommand CreateCommandReleaseItemRevision()
        {
            var command = new VaultReleaseItemRevisionCommand();
            Commands.Add(command);
            return command;
        }
    }

    /// <summary>Releases revisions with the files of a folder and their links.</summary>
    public class VaultReleaseItemRevisionCommand
    {
        private readonly List<Tuple<VaultItemRevision, VaultItemRevisionLinkList, string, string>> items = new List<Tuple<VaultItemRevision, VaultItemRevisionLinkList, string, string>>();

        public VaultReleaseItemRevisionCommand AddReleaseItem(VaultItemRevision revision, VaultItemRevisionLinkList links, string folderPath, string releaseNote)
        {
            items.Add(Tuple.Create(revision, links, folderPath, releaseNote));
            return this;
        }

        internal object ToRequest()
        {
            return new
            {
                Kind = "ReleaseItemRevision",
                Items = items.Select(i => new { Revision = i.Item1, Links = i.Item2, Files = ZipFolder(i.Item3), ReleaseNote = i.Item4 })
            };
        }

        private static string ZipFolder(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            {
                return null;
            }

            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    var root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                    {
                        zip.CreateEntryFromFile(file, file.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/'));
                    }
                }

                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.LibrariesService
{
    using System.Collections.Generic;
    using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

    /// <summary>The vault's answer to a where-used query.</summary>
    internal class WhereUsedResult
    {
        public VaultItemList Items { get; set; } = new VaultItemList();
        public List<WhereUsedRelation> Relations { get; set; } = new List<WhereUsedRelation>();
        public int TotalCount { get; set; }
    }
}
