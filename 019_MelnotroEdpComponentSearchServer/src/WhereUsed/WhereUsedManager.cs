/*
 * Finds the revisions that use a given item revision and returns one IWhereUsedData per parent
 * item. When the vault lists "WhereUsedSupport", the server's where-used query is paged 1000 items
 * at a time. Otherwise, parent GUIDs are gathered from revision links and item links, and their
 * revisions are loaded with IN filters in batches of 500. Both paths include deleted revisions.
 * The results are then grouped by item GUID, keeping the latest-released revision and the group
 * size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Sdk.DxpAppServer;
using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Melnotro.Sdk.DxpAppServer.Exceptions;
using Melnotro.Sdk.DxpAppServer.Extentions;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed
{
    /// <inheritdoc cref="IWhereUsedManager" />
    /// <summary>
    /// This class makes all required requests to Vault and returns WhereUsedData objects
    /// </summary>
    public class WhereUsedManager : IWhereUsedManager
    {
        /// <summary>
        /// Page size for each GetWhereUsedByRevision request.
        /// </summary>
        private const int ChunkSize = 1000;
        private VaultClient vaultClient;
        private ProjectsClient projectsClient;

        public WhereUsedManager(VaultClient vaultClient, ProjectsClient projectsClient)
        {
            this.vaultClient = vaultClient;
            this.projectsClient = projectsClient;
        }

        /// <summary>
        /// Gets the where used data.
        /// </summary>
        /// <param name="revisionGuid">The revision unique identifier.</param>
        /// <exception cref="DxpServerException"></exception>
        public async Task<List<IWhereUsedData>> GetWhereUsedAsync(string revisionGuid, string itemGuid)
        {
            // Runs the synchronous lookup on a background task; exceptions from it surface when
            // the task is awaited.
            return await Task<List<IWhereUsedData>>.Factory.StartNew(() => DoGetWhereUsed(revisionGuid, itemGuid));
        }

        /// <summary>
        /// Do URL request and return WhereUsedData object
        /// </summary>
        /// <param name="revisionGuid">The revision unique identifier.</param>
        /// <exception cref="DxpServerException"></exception>
        private List<IWhereUsedData> DoGetWhereUsed(string revisionGuid, string itemGuid)
        {
            // A session ID of "-1" returns an empty list without any vault request.
            if (vaultClient.SessionID=="-1")
                return new List<IWhereUsedData> { };

            List<VaultItemRevision> revisions = new List<VaultItemRevision>();
            // Picks the server-side where-used query when the vault advertises it, and the
            // link-based calculation otherwise.
            if (vaultClient.VaultInfo.Parameters.Contains("WhereUsedSupport"))
            {
                revisions = GetWhereUsedRevisions(revisionGuid);
            }
            else
            {
                revisions = CalcWhereUsedRevisions(itemGuid, revisionGuid);
            }


            WhereUsedDataFactory whereUsedDataFactory = new WhereUsedDataFactory();
            // If item A has revisions R1, R2 and R3, with R3 released last, and item B has one
            // revision, the result holds A with R3 and TimesUsed 3, and B with TimesUsed 1.
            return new List<IWhereUsedData>(revisions.GroupBy(r => r.ItemGUID,
                    r => r)
                .Select(r => whereUsedDataFactory.CreateWhereUsedData(vaultClient, projectsClient, r.OrderByDescending(m => m.ReleaseDate).First(), r.Count())).ToList());
        }

        private List<VaultItemRevision> CalcWhereUsedRevisions(string itemGuid, string revisionGuid)
        {
            
            List<VaultItemRevision> revisions = new List<VaultItemRevision>();
            // Both link queries run in parallel; if either fails, WaitAll rethrows as an
            // AggregateException.
            Task<VaultItemRevisionLinkList> revLinkTask = Task.Run(() => vaultClient.GetItemRevisionLinks("CHILDITEMREVISIONGUID = " + QuoteValue(revisionGuid)));
            Task<VaultItemLinkList> revItemTask = Task.Run(() => vaultClient.GetItemLinks("CHILDITEMGUID = " + QuoteValue(itemGuid)));
            Task.WaitAll(revLinkTask, revItemTask);

            // Duplicate parent revision GUIDs are removed before querying.
            var result = revLinkTask.Result.Select(m => m.ParentItemRevisionGUID).Distinct().ToList();
                        // Parent item GUIDs are kept apart and their revisions are queried by item GUID.
                        var itemGuids = revItemTask.Result.Select(m => m.ParentItemGUID).Distinct().ToList();

            // IncludeDeleted lets soft-deleted parents appear; they are then flagged through
            // IsItemSoftDeleted.
            var options = new VaultRequestOptions(VaultRequestOption.IncludeDeleted);


            AddRevisionsWhereIn(revisions, "GUID", result, options);
            // The second query loads every revision of each parent item, not only a linked one.
            AddRevisionsWhereIn(revisions, "ITEMGUID", itemGuids, options);
            return revisions;
        }

        /// <summary>
        /// Adds the revisions whose field holds one of the GUIDs. The GUIDs are sent in batches of
        /// 500 so each IN clause stays bounded.
        /// </summary>
        private void AddRevisionsWhereIn(List<VaultItemRevision> revisions, string field, IEnumerable<string> guids, VaultRequestOptions options)
        {
            // For example, 1200 GUIDs are sent as batches of 500, 500 and 200; an empty list sends
            // no request.
            var chunked = guids.Chunk(500);
            foreach (IEnumerable<string> chunck in chunked)
            {
                // Each GUID is quoted and escaped before it is joined into the IN list.
                var ins = string.Join(",", chunck.Select(m => QuoteValue(m)));

                var revs =
                    vaultClient.GetItemRevisions(
                        "(" + field + " IN (" + ins + "))",
                        options);

                revisions.AddRange(revs);
            }
        }

        private static string QuoteValue(string value)
        {
            // Doubles embedded single quotes, so a'b becomes 'a''b'; a null value becomes ''.
            return "'" + value?.Replace("'", "''") + "'";
        }

        /// <summary>
        /// The do-while always makes the first request, and total is refreshed by each response;
        /// with a total of 2500, requests start at 0, 1000 and 2000.
        /// </summary>
        private List<VaultItemRevision> GetWhereUsedRevisions(string revisionGuid)
        {
            List<VaultItemRevision> revisions = new List<VaultItemRevision>();
            int start = 0;
            int total = 0;
            do
            {
                VaultItemList items;
                vaultClient.GetWhereUsedByRevision(new VaultServiceProxy.WhereUsedByRevisionParams() { Start = start, Limit = ChunkSize, RevisionGuid = revisionGuid }, out items, out total, new VaultRequestOptions(VaultRequestOption.IncludeDeleted));


                foreach (var item in items)
                {
                    // Every returned item contributes all of its revisions.
                    revisions.AddRange(item.Revisions);
                }
                start += ChunkSize;
            } while (start < total);

            return revisions;
        }
    }
}
