// Stand-in for the maker's workspace server: the vault (items, revisions, links, folders, tags, released files) and the search index over it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.LocalSearch;
using Melnotro.Sdk.DxpAppServer.Model;
using Newtonsoft.Json.Linq;

namespace WorkspaceServer
{
    internal static class VaultService
    {
        /// <summary>Field code of parameters in the index (system fields use IndexFields.TextFieldCode).</summary>
        private const string ParameterFieldCode = "DD420E8DDD8B445E911A0601BB2B6D53";

        private static readonly Dictionary<string, string> ContentTypeNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["CB22DA24-E317-11DF-B822-12313F0024A2"] = "Symbol",
            ["CB09A478-E317-11DF-B822-12313F0024A2"] = "Footprint",
            ["CB8A2ED6-E317-11DF-B822-12313F0024A2"] = "Simulation Model",
            ["D26647D6-2546-4945-852E-CDE06B7E55AD"] = "ComponentTemplate",
            ["16C6919C-C9B4-49F1-B756-7133C0A6963D"] = "Project"
        };

        public static void Register(WorkspaceHost host)
        {
            host.On("Vault.GetVaultInfo", c => host.State["Vault"]);
            host.On("Vault.GetTags", c => Filter(host.List("Tags"), c.Text("Filter")));
            host.On("Vault.AddTags", c => Upsert(host.List("Tags"), (JArray)c.Args["Tags"], c, false));
            host.On("Vault.UpdateTags", c => Upsert(host.List("Tags"), (JArray)c.Args["Tags"], c, true));
            host.On("Vault.RemoveTags", c => Remove(host.List("Tags"), ((JArray)c.Args["Tags"]).Select(t => (string)t["GUID"])));
            host.On("Vault.IsTagUsed", c => host.List("Items").Any(i => HasTag(i, c.Text("TagGuid"))));
            host.On("Vault.MergeTags", c =>
            {
                var sources = c.Texts("SourceTagGuids").ToList();
                foreach (var item in host.List("Items").Where(i => sources.Any(s => HasTag(i, s))))
                {
                    item["TagGUIDs"] = new JArray(((JArray)item["TagGUIDs"]).Select(t => (string)t).Except(sources, StringComparer.OrdinalIgnoreCase).Concat(new[] { c.Text("TargetTagGuid") }).Distinct());
                }

                return Remove(host.List("Tags"), sources);
            });
            host.On("Vault.UpdateTagsForItems", c =>
            {
                var items = c.Texts("ItemGuids").ToList();
                foreach (var item in host.List("Items").Where(i => items.Contains((string)i["GUID"], StringComparer.OrdinalIgnoreCase)))
                {
                    item["TagGUIDs"] = new JArray(c.Text("TagGuid"));
                }

                return true;
            });
            host.On("Vault.CheckActionPermissions", c => host.Map("Permissions")[c.Text("EntityType")] ?? new JArray());
            host.On("Vault.GetFolders", c => new JArray(Filter(host.List("Folders"), c.Text("Filter")).Select(f => c.Option("IncludeFilePath") ? WithPath(host, (JObject)f.DeepClone()) : f)));
            host.On("Vault.GetItems", c => new JArray(Filter(host.List("Items"), c.Text("Filter")).Select(i => WithRevisions(host, (JObject)i.DeepClone(), c))));
            host.On("Vault.GetItemRevisions", c => new JArray(Filter(host.List("Revisions"), c.Text("Filter")).Where(r => c.Option("IncludeDeleted") || (bool?)r["IsActive"] != false)));
            host.On("Vault.GetItemRevisionByGuid", c =>
            {
                var guid = c.Text("Guid");
                return Find(host.List("Revisions"), guid)
                    ?? (c.Option("LatestRevision") || c.Option("CurrentRevision") ? RevisionsOf(host, guid).FirstOrDefault() : null);
            });
            host.On("Vault.AddItemRevision", c => AddRevision(host, (JObject)c.Args["Revision"], c, false));
            host.On("Vault.GetItemRevisionLinks", c => Filter(host.List("RevisionLinks"), c.Text("Filter")));
            host.On("Vault.GetItemLinks", c => Filter(host.List("ItemLinks"), c.Text("Filter")));
            host.On("Vault.GetLifeCycleStates", c => Filter(host.List("LifeCycleStates"), c.Text("Filter")));
            host.On("Vault.GetRevisionNamingSchemes", c => Filter(host.List("RevisionNamingSchemes"), c.Text("Filter")));
            host.On("Vault.GetWhereUsedByItem", c => WhereUsed(host, c, RevisionsOf(host, (string)c.Args["Parameters"]["ItemGuid"]).Select(r => (string)r["GUID"]).ToList(), (string)c.Args["Parameters"]["ItemGuid"]));
            host.On("Vault.GetWhereUsedByRevision", c => WhereUsed(host, c, new List<string> { (string)c.Args["Parameters"]["RevisionGuid"] }, null));
            host.On("Vault.RawSearch", c => RawSearch(host, (JObject)c.Args["Parameters"]));
            host.On("Vault.GetItemRevisionDownloadUrls", c => new JArray(c.Texts("RevisionGuids").Select(g => host.BaseUrl + "files/ItemRevisions/" + g + ".zip")));
            host.On("Vault.GetFileDownloadUrls", c => new JArray(c.Texts("Keys").Select(k => host.BaseUrl + "files/" + k)));
            host.On("Vault.ExecuteScript", c => ExecuteScript(host, c));
            host.On("Search.Search", c => Search(host, (JObject)c.Args["Request"]));
        }

        private static bool HasTag(JToken item, string tagGuid)
            => (item["TagGUIDs"] as JArray)?.Any(t => string.Equals((string)t, tagGuid, StringComparison.OrdinalIgnoreCase)) == true;

        internal static JArray Filter(JArray records, string filter)
        {
            var match = VaultQueryFilter.Parse(filter);
            return new JArray(records.Cast<JObject>().Where(match));
        }

        internal static JObject Find(JArray records, string guid)
            => records.Cast<JObject>().FirstOrDefault(r => string.Equals((string)r["GUID"], guid, StringComparison.OrdinalIgnoreCase));

        private static JToken Upsert(JArray records, JArray values, Call call, bool mustExist)
        {
            foreach (JObject value in values)
            {
                var existing = Find(records, (string)value["GUID"]);
                if (existing == null && mustExist)
                {
                    throw new KeyNotFoundException("No record " + value["GUID"]);
                }

                if (existing == null)
                {
                    value["GUID"] = (string)value["GUID"] ?? Call.NewGuid();
                    value["CreatedByGUID"] = call.UserId;
                    records.Add(value);
                }
                else
                {
                    existing.Merge(value);
                }
            }

            return true;
        }

        private static JToken Remove(JArray records, IEnumerable<string> guids)
        {
            foreach (var guid in guids.ToList())
            {
                Find(records, guid)?.Remove();
            }

            return true;
        }

        /// <summary>The item's revisions, newest first.</summary>
        private static IEnumerable<JObject> RevisionsOf(WorkspaceHost host, string itemGuid)
            => host.List("Revisions").Cast<JObject>()
                .Where(r => string.Equals((string)r["ItemGUID"], itemGuid, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(r => (DateTime?)r["CreatedAt"] ?? DateTime.MinValue);

        private static JObject WithRevisions(WorkspaceHost host, JObject item, Call call)
        {
            if (call.Option("Revisions") || call.Option("RevisionPesimistic") || call.Option("CurrentRevision"))
            {
                item["Revisions"] = new JArray(RevisionsOf(host, (string)item["GUID"]).Where(r => call.Option("IncludeDeleted") || (bool?)r["IsActive"] != false));
            }

            return item;
        }

        private static JObject WithPath(WorkspaceHost host, JObject folder)
        {
            var names = new List<string>();
            for (JObject f = folder; f != null && names.Count < 100; f = Find(host.List("Folders"), (string)f["ParentFolderGUID"]))
            {
                names.Insert(0, (string)f["HRID"]);
            }

            folder["FullPath"] = string.Join("\\", names) + "\\";
            return folder;
        }

        /// <summary>Stores a revision (and its item when new); a released one gets its release date.</summary>
        private static JToken AddRevision(WorkspaceHost host, JObject revision, Call call, bool release)
        {
            revision["GUID"] = (string)revision["GUID"] ?? Call.NewGuid();
            revision["CreatedByGUID"] = revision["CreatedByGUID"] ?? call.UserId;
            if (((DateTime?)revision["CreatedAt"] ?? DateTime.MinValue) == DateTime.MinValue)
            {
                revision["CreatedAt"] = DateTime.Now;
            }

            if (release)
            {
                revision["ReleaseDate"] = DateTime.Now;
                revision["IsActive"] = true;
            }

            var itemGuid = (string)revision["ItemGUID"] ?? ((string)(revision["ItemGUID"] = Call.NewGuid()));
            if (Find(host.List("Items"), itemGuid) == null)
            {
                host.List("Items").Add(new JObject
                {
                    ["GUID"] = itemGuid,
                    ["HRID"] = revision["ItemHRID"],
                    ["ContentTypeGUID"] = revision["ContentTypeGUID"],
                    ["FolderGUID"] = revision["FolderGUID"],
                    ["CreatedByGUID"] = call.UserId,
                    ["CreatedAt"] = DateTime.Now,
                    ["TagGUIDs"] = new JArray()
                });
            }

            Find(host.List("Revisions"), (string)revision["GUID"])?.Remove();
            host.List("Revisions").Add(revision);
            return revision["GUID"];
        }

        private static JToken ExecuteScript(WorkspaceHost host, Call call)
        {
            var released = new JArray();
            foreach (var command in call.Args["Groups"].SelectMany(g => g["Commands"]))
            {
                if ((string)command["Kind"] != "ReleaseItemRevision")
                {
                    throw new ArgumentException("Unknown script command " + command["Kind"]);
                }

                foreach (var entry in command["Items"])
                {
                    var guid = (string)AddRevision(host, (JObject)entry["Revision"], call, true);
                    foreach (JObject link in (entry["Links"] as JArray) ?? new JArray())
                    {
                        link["GUID"] = (string)link["GUID"] ?? Call.NewGuid();
                        link["ParentItemRevisionGUID"] = (string)link["ParentItemRevisionGUID"] ?? guid;
                        host.List("RevisionLinks").Add(link);
                    }

                    StoreFiles(host, guid, (string)entry["Files"]);
                    released.Add(guid);
                }
            }

            return released;
        }

        /// <summary>Keeps the zip of a released revision and each file in it under ItemRevisions/{guid}/.</summary>
        private static void StoreFiles(WorkspaceHost host, string revisionGuid, string zipBase64)
        {
            if (string.IsNullOrEmpty(zipBase64))
            {
                return;
            }

            var files = host.Map("Files");
            files["ItemRevisions/" + revisionGuid + ".zip"] = zipBase64;
            using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(zipBase64)), ZipArchiveMode.Read))
            {
                foreach (var entry in zip.Entries.Where(e => e.Length > 0))
                {
                    using (var content = new MemoryStream())
                    {
                        entry.Open().CopyTo(content);
                        files["ItemRevisions/" + revisionGuid + "/" + entry.FullName] = Convert.ToBase64String(content.ToArray());
                    }
                }
            }
        }

        /// <summary>Items with revisions linking to the given child revisions (or, by item link, to the item).</summary>
        private static JToken WhereUsed(WorkspaceHost host, Call call, List<string> childRevisions, string childItem)
        {
            var p = (JObject)call.Args["Parameters"];
            var parentRevisionGuids = host.List("RevisionLinks").Where(l => childRevisions.Contains((string)l["ChildItemRevisionGUID"], StringComparer.OrdinalIgnoreCase)).Select(l => (string)l["ParentItemRevisionGUID"]).ToList();
            var parentRevisions = host.List("Revisions").Cast<JObject>().Where(r => parentRevisionGuids.Contains((string)r["GUID"], StringComparer.OrdinalIgnoreCase))
                .Where(r => call.Option("IncludeDeleted") || (bool?)r["IsActive"] != false).ToList();
            var parentItems = parentRevisions.Select(r => (string)r["ItemGUID"])
                .Concat(host.List("ItemLinks").Where(l => childItem != null && string.Equals((string)l["ChildItemGUID"], childItem, StringComparison.OrdinalIgnoreCase)).Select(l => (string)l["ParentItemGUID"]))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            var items = parentItems.Select(g => Find(host.List("Items"), g)).Where(i => i != null).Select(i =>
            {
                var item = (JObject)i.DeepClone();
                var revisions = parentRevisions.Where(r => string.Equals((string)r["ItemGUID"], g(i), StringComparison.OrdinalIgnoreCase)).ToList();
                item["Revisions"] = new JArray(revisions.Count > 0 ? revisions : RevisionsOf(host, g(i)).Take(1).ToList());
                return item;
            }).ToList();
            var start = (int?)p["Start"] ?? 0;
            var limit = (int?)p["Limit"] ?? int.MaxValue;
            return new JObject
            {
                ["Items"] = new JArray(items.Skip(start).Take(limit)),
                ["Relations"] = new JArray(items.Select(i => new JObject { ["ParentItemGUID"] = g(i), ["ChildItemGUID"] = childItem })),
                ["TotalCount"] = items.Count
            };

            string g(JObject o) => (string)o["GUID"];
        }

        // ----- search index -----

        /// <summary>One document a revision: system fields (name + text field code) and parameters (encoded name + parameter code).</summary>
        private static List<KeyValuePair<string, string>> Document(WorkspaceHost host, JObject revision)
        {
            var item = Find(host.List("Items"), (string)revision["ItemGUID"]);
            var latest = RevisionsOf(host, (string)revision["ItemGUID"]).FirstOrDefault();
            var contentTypeGuid = (string)revision["ContentTypeGUID"] ?? string.Empty;
            var fields = new List<KeyValuePair<string, string>>();
            void Add(string name, object value) => fields.Add(new KeyValuePair<string, string>(name + IndexFields.TextFieldCode, value?.ToString() ?? string.Empty));

            Add("Id", "r_" + revision["GUID"]);
            Add("HRID", revision["HRID"]);
            Add("ItemGUID", revision["ItemGUID"]);
            Add("ItemHRID", revision["ItemHRID"]);
            Add("Comment", revision["Comment"]);
            Add("Description", revision["Description"]);
            Add("ContentType", ContentTypeNames.TryGetValue(contentTypeGuid, out var typeName) ? typeName : "Component");
            Add("ContentTypeGUID", contentTypeGuid);
            Add("LifeCycleStateGUID", revision["LifeCycleStateGUID"]);
            Add("FolderGUID", revision["FolderGUID"]);
            Add("ComponentType", ((item?["TagGUIDs"] as JArray)?.FirstOrDefault()));
            Add("LatestRevision", latest != null && (string)latest["GUID"] == (string)revision["GUID"] ? "1" : "0");
            Add(Melnotro.Sdk.DxpAppServer.Extentions.SearchConditionExtensions.SoftDeletedField, (bool?)revision["IsActive"] == false ? "1" : "0");
            var releaseDate = (DateTime?)revision["ReleaseDate"] ?? DateTime.MinValue;
            Add("SubmitDate", releaseDate == DateTime.MinValue ? string.Empty : releaseDate.ToOADate().ToString(CultureInfo.InvariantCulture));
            var choices = host.List("PartChoices").Where(p => string.Equals((string)p["ComponentGuid"], (string)revision["ItemGUID"], StringComparison.OrdinalIgnoreCase));
            Add("DynamicData", string.Join(" ", choices.Select(p => p["ManufacturerName"] + " " + p["Mpn"])));
            var parameters = (revision["RevisionParameters"] as JArray ?? new JArray()).ToList();
            Add("Text", string.Join(" ", new[] { revision["HRID"], revision["Comment"], revision["Description"] }.Concat(parameters.Select(p => p["ParameterValue"]))));
            foreach (var parameter in parameters)
            {
                var name = (string)parameter["HRID"];
                fields.Add(new KeyValuePair<string, string>((name + ParameterFieldCode).ToHexEncodedSpecialChars(), (string)parameter["ParameterValue"]));
                if (!string.IsNullOrEmpty((string)parameter["ParameterTypeGUID"]) && !string.IsNullOrEmpty((string)parameter["ParameterRealValue"]))
                {
                    fields.Add(new KeyValuePair<string, string>((name + VaultTypedParameterFieldHelper.TypedMark + parameter["ParameterTypeGUID"] + ParameterFieldCode).ToHexEncodedSpecialChars(), (string)parameter["ParameterRealValue"]));
                }
            }

            return fields;
        }

        /// <summary>The field name without its field code and with its encoded characters decoded.</summary>
        private static string Plain(string field)
        {
            var name = Regex.Replace(field ?? string.Empty, "_x([0-9A-Fa-f]{4})_", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            foreach (var code in new[] { IndexFields.TextFieldCode, ParameterFieldCode })
            {
                if (name.EndsWith(code, StringComparison.OrdinalIgnoreCase) && name.Length > code.Length)
                {
                    return name.Substring(0, name.Length - code.Length);
                }
            }

            return name;
        }

        private static IEnumerable<string> Values(List<KeyValuePair<string, string>> doc, string field, bool ignoreCase = true)
        {
            var plain = Plain(field);
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return doc.Where(f => string.Equals(f.Key, field, comparison) || string.Equals(Plain(f.Key), plain, comparison)).Select(f => f.Value);
        }

        /// <summary>Evaluates a search condition (REST or raw vault form) on a document.</summary>
        private static bool Matches(JToken condition, List<KeyValuePair<string, string>> doc, bool ignoreCase)
        {
            if (condition == null || condition.Type == JTokenType.Null)
            {
                return true;
            }

            var kind = (string)condition["$kind"] ?? string.Empty;
            if (kind.EndsWith("BooleanQuery"))
            {
                var items = ((JArray)condition["Items"] ?? new JArray()).Select(i => new { Occur = Occur(i["Occur"]), Ok = Matches(i["Item"], doc, ignoreCase) }).ToList();
                var must = items.Where(i => i.Occur == "Must").ToList();
                var should = items.Where(i => i.Occur == "Should").ToList();
                return must.All(i => i.Ok) && items.Where(i => i.Occur == "MustNot").All(i => !i.Ok) && (must.Count > 0 || should.Count == 0 || should.Any(i => i.Ok));
            }

            if (kind.EndsWith("RangeQuery"))
            {
                return Values(doc, (string)condition["Field"], ignoreCase).Any(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) && n >= (double)condition["Min"] && n <= (double)condition["Max"]);
            }

            var field = (string)condition["Term"]?["Field"];
            var value = (string)condition["Term"]?["Value"] ?? string.Empty;
            if (kind.EndsWith("StrictQuery"))
            {
                // The full-text fields hold many words: a strict value matches one of them.
                var fullText = Plain(field) == "Text" || Plain(field) == "DynamicData";
                return Values(doc, field, ignoreCase).Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase)
                    || fullText && v.Split(' ').Any(w => string.Equals(w, value, StringComparison.OrdinalIgnoreCase)));
            }

            // Wildcard: every word of the value is found in the field ('*' any text, '?' one character).
            var words = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(w => new Regex(Regex.Escape(w).Replace("\\*", ".*").Replace("\\?", "."), RegexOptions.IgnoreCase)).ToList();
            return Values(doc, field, ignoreCase).Any(v => words.All(w => w.IsMatch(v)));
        }

        private static string Occur(JToken occur) => occur?.Type == JTokenType.Integer ? new[] { "Must", "Should", "MustNot" }[(int)occur] : (string)occur;

        private static List<List<KeyValuePair<string, string>>> Sort(List<List<KeyValuePair<string, string>>> docs, IEnumerable<KeyValuePair<string, bool>> fields)
        {
            IOrderedEnumerable<List<KeyValuePair<string, string>>> sorted = docs.OrderBy(d => 0);
            foreach (var field in fields.Where(f => !string.IsNullOrEmpty(f.Key) && f.Key != "<score>"))
            {
                Func<List<KeyValuePair<string, string>>, IComparable> key = d =>
                {
                    var v = Values(d, field.Key).FirstOrDefault() ?? string.Empty;
                    return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? Tuple.Create(0, n, string.Empty) : Tuple.Create(1, 0.0, v.ToUpperInvariant());
                };
                sorted = field.Value ? sorted.ThenBy(key) : sorted.ThenByDescending(key);
            }

            return sorted.ToList();
        }

        private static JToken Search(WorkspaceHost host, JObject request)
        {
            var ignoreCase = (bool?)request["IgnoreCaseFieldNames"] ?? true;
            var docs = host.List("Revisions").Cast<JObject>().Select(r => Document(host, r)).Where(d => Matches(request["Condition"], d, ignoreCase)).ToList();
            docs = Sort(docs, (request["SortFields"] as JArray ?? new JArray()).Select(s => new KeyValuePair<string, bool>((string)s["Name"], ((int?)s["Order"] ?? 0) == 0)));
            var returnFields = (request["ReturnFields"] as JArray)?.Select(f => (string)f).ToList();
            var start = (int?)request["Start"] ?? 0;
            var limit = (int?)request["Limit"] ?? 0;
            var page = docs.Skip(start).Take(limit).Select(d => new JObject
            {
                ["Score"] = 1.0,
                ["Fields"] = new JArray(d.Where(f => returnFields == null || returnFields.Count == 0 || returnFields.Any(r => string.Equals(Plain(r), Plain(f.Key), StringComparison.OrdinalIgnoreCase)))
                    .Select(f => new JObject { ["Name"] = f.Key, ["Value"] = f.Value, ["FieldType"] = Plain(f.Key) == "SubmitDate" ? 2 : 0 }))
            });
            var result = new JObject { ["Documents"] = new JArray(page), ["Total"] = docs.Count, ["Success"] = true };
            if ((bool?)request["IncludeFacets"] == true)
            {
                result["FacetedCounters"] = new JArray(docs.SelectMany(d => d).Where(f => Faceted(f.Key) && !string.IsNullOrEmpty(f.Value)).GroupBy(f => f.Key).Select(g =>
                {
                    var numbers = g.Select(f => double.TryParse(f.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? (double?)n : null).ToList();
                    var range = numbers.All(n => n.HasValue);
                    return new JObject
                    {
                        ["FacetName"] = g.Key,
                        ["Counters"] = new JArray(g.GroupBy(f => f.Value).Select(v => new JObject { ["Value"] = v.Key, ["Count"] = v.Count() })),
                        ["SupportRange"] = range,
                        ["MinValue"] = range ? numbers.Min()?.ToString(CultureInfo.InvariantCulture) : null,
                        ["MaxValue"] = range ? numbers.Max()?.ToString(CultureInfo.InvariantCulture) : null
                    };
                }));
            }

            return result;
        }

        /// <summary>Facets are given for the component type and the parameters.</summary>
        private static bool Faceted(string field) => Plain(field) == "ComponentType" || Regex.Replace(field, "_x[0-9A-F]{4}_", string.Empty).EndsWith(ParameterFieldCode);

        private static JToken RawSearch(WorkspaceHost host, JObject parameters)
        {
            var matches = host.List("Revisions").Cast<JObject>().Where(r => (bool?)r["IsActive"] != false)
                .Select(r => new { Revision = r, Doc = Document(host, r) })
                .Where(x => Matches(parameters["Condition"], x.Doc, true)).ToList();
            var order = ((string)parameters["SearchOrder"] ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split('=')).Select(p => new KeyValuePair<string, bool>(p[0], p.Length < 2 || !p[1].StartsWith("Desc", StringComparison.OrdinalIgnoreCase)));
            var sortedDocs = Sort(matches.Select(m => m.Doc).ToList(), order);
            var sorted = sortedDocs.Select(d => matches.First(m => m.Doc == d)).ToList();
            var offset = (int?)parameters["Offset"] ?? 0;
            var pageSize = (int?)parameters["PageSize"] ?? sorted.Count;
            var items = sorted.Skip(offset).Take(pageSize).Select(m =>
            {
                var pairs = m.Doc.Select(f => new { Name = Plain(f.Key), f.Value }).ToList();
                return new JObject
                {
                    ["$kind"] = "ALU_SearchItem",
                    ["GUID"] = m.Revision["GUID"],
                    ["HRID"] = m.Revision["HRID"],
                    ["CreatedAt"] = m.Revision["CreatedAt"],
                    ["Parameters"] = new JArray(pairs.Select(p => p.Name + "=" + p.Value)),
                    ["TypedParameters"] = new JArray(pairs.Select(p => new JObject { ["ParamName"] = p.Name, ["ParamValue"] = p.Value }))
                };
            });
            var result = new JObject { ["SearchItems"] = new JArray(items), ["TotalHits"] = sorted.Count };
            if ((bool?)parameters["IncludeFilters"] == true)
            {
                result["Filters"] = new JArray(sorted.SelectMany(m => m.Doc).Where(f => Faceted(f.Key) && !string.IsNullOrEmpty(f.Value)).GroupBy(f => Plain(f.Key))
                    .Select(g => new JObject { ["Name"] = g.Key, ["Values"] = new JArray(g.Select(f => f.Value).Distinct()) }));
            }

            return result;
        }
    }
}
