/*
 * Builds storage keys for an item revision's preview images and asks the vault for download URLs
 * for those keys. GetImagePrefixes decides which prefixes exist, either from a pipe-separated
 * revision parameter or, when that parameter is absent, from the content type GUID. GetImageKeys
 * pairs every prefix with every entry in ImageSizes. The download methods then request URLs for
 * all keys concurrently and keep only the URLs from results whose status is OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using RT_EDMS_SERVER;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.Utils {
    internal partial class ImageKeyGenerator {
        private static readonly string[] ImageSizes = { "F.png" };

        private readonly IEDMS_Vault vault;

        public ImageKeyGenerator(IEDMS_Vault vault) {
            this.vault = vault;
        }

        /// <summary>
        /// The key is "ItemRevisions/{guid}/", then "{prefix}-" when a prefix is given, then the
        /// size; guid "abc" with prefix "1" gives "ItemRevisions/abc/1-F.png", and an empty prefix
        /// gives "ItemRevisions/abc/F.png".
        /// </summary>
        private static string GetImageKey(string guid, string prefix, string size) {
            var imageKey = $"ItemRevisions/{guid}/";
            if (!string.IsNullOrEmpty(prefix)) imageKey += $"{prefix}-";
            imageKey += size;
            return imageKey;
        }

        public IEnumerable<string> GetImageKeys(IULB_ItemRevision revision) {
            var revisionGuid = revision.GetGUID();
            // Each prefix is crossed with each size, so with the single entry in ImageSizes there
            // is one key per prefix.
            return GetImagePrefixes(revision).SelectMany(prefix =>
                ImageSizes.Select(size => GetImageKey(revisionGuid, prefix, size)));
        }

        private IEnumerable<string> GetImagePrefixes(IULB_ItemRevision revision) {
            // Pairs each parameter index with its name and keeps the first parameter with that
            // exact name, so its value can be read by index.
            var prefix =
                revision.GetParameterCount().GetEnumerable(i => new {index = i, name = revision.GetParameterName(i)})
                    .FirstOrDefault(p => p.name == "Available Preview Images");

            if (prefix != null) {
                var parameter = revision.GetParameterValue(prefix.index);

                if (!string.IsNullOrEmpty(parameter)) {
                    // "1|2" yields the prefixes "1" and "2"; an empty segment such as the middle
                    // of "1||2" yields an empty prefix, which becomes an unprefixed key.
                    var parts = parameter.Split('|');
                    foreach (var part in parts) yield return part;
                }
                else {
                    // An empty parameter value still yields one empty prefix, so the unprefixed
                    // key is requested.
                    yield return string.Empty;
                }
            }
            else {
                // With no such parameter, a match on this fixed content type GUID yields prefix
                // "1"; any other type yields the empty prefix.
                var isSymbol = revision.GetContentTypeGUID() == "CB22DA24-E317-11DF-B822-12313F0024A2";
                yield return isSymbol ? "1" : string.Empty;
            }
        }

        public async Task<IEnumerable<string>> GetImageDownloadUrlsAsync(
            IEnumerable<IULB_ItemRevision> list) {
            // Task.WhenAll returns results in the order of the revisions, so the flattened URLs
            // stay grouped per revision.
            var downloadContents = await Task.WhenAll(list.Select(r =>
                GetImageDownloadUrlsAsync(GetImageKeys(r))));
            return downloadContents.SelectMany(t => t);
        }

        public IEnumerable<string> GetImageDownloadUrls(IEnumerable<IULB_ItemRevision> list) {
            return list.SelectMany(r => GetImageDownloadUrls(GetImageKeys(r)));
        }

        private async Task<IEnumerable<string>> GetImageDownloadUrlsAsync(IEnumerable<string> imageKeys) {
            var l = new List<string>();

            // ToArray starts every request before anything is awaited, so all keys are requested
            // concurrently. The lock is needed because the continuations can add to the shared
            // list at the same time. Results that are not OK are dropped silently, so URLs within
            // one revision follow completion order.
            var ops = imageKeys.Select(async key => {
                var urlResult = await vault.ObtainDownloadUrlsAsync(key);

                if (urlResult.Status == IULB_URLResultStatus.STATUS_OK)
                    lock (l) l.AddRange(urlResult.Urls);
            }).ToArray();
            await Task.WhenAll(ops);
            return l;
        }
    }
}
