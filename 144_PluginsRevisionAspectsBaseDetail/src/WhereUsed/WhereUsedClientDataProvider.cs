/*
 * Finds the items that use the current Item, by following two asynchronous branches that must both
 * finish before any rows are built. The item-link branch pages through item links queried by
 * Item's GUID and records each parent item GUID with its vault GUID. The revision-link branch
 * loads Item's revisions, pages through revision links to them, then fetches those parent
 * revisions per vault to learn their item GUIDs. When isItemLinksLoaded is true and
 * parentVaultCount is 0, the parent items are fetched per vault, and when vaultCount reaches 0
 * FinishedLoading turns them into item and revision rows with usage flags. StartLoading must run
 * first; FetchNext loads further pages of whichever branch still has them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DXP;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common.CustomEventArgs;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Extensions;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed
{
    internal class WhereUsedClientDataProvider : WhereUsedDataProvider
    {
        /// <summary>
        /// Item's own revisions, loaded once per StartLoading; FetchNext and LoadUsedRevision reuse
        /// them.
        /// </summary>
        private IULB_ItemsResult childItemRevisionsResult;
        private IULB_ItemLinksResult itemLinksResult;
        private IULB_ItemRevisionLinksResult revisionLinksResult;
        /// <summary>
        /// Item vaults still waiting for an answer: -1 before any item request is sent, then the
        /// number of vaults queried, counted down to 0 by ItemVaultAnswered.
        /// </summary>
        private int vaultCount;
        /// <summary>
        /// Parent-revision vaults still outstanding: -1 while the revision-link branch is running,
        /// 0 once it is done or failed. LoadItemsByGUIDs and FinishedLoading both wait for it to be
        /// 0.
        /// </summary>
        private int parentVaultCount;
        private bool isItemLinksLoaded;
        /// <summary>
        /// Zero-based page index; -1 means the last page has been received and FetchNext skips this
        /// branch.
        /// </summary>
        private int currentItemLinkPage;
        private int currentRevisionLinkPage;
        /// <summary>
        /// Left side of every usage key checked in SetStatusIsUsed; empty when Revision is null, so
        /// no key can match then.
        /// </summary>
        private string FolderItemRevisionGUID => Revision?.GetGUID() ?? string.Empty;
        private readonly List<string> vaultsWaitingList = new List<string>();
        /// <summary>
        /// Keys are "childRevisionGUID|parentRevisionGUID", compared without regard to case. They
        /// are not cleared by FetchNext, so they build up over all pages.
        /// </summary>
        private readonly HashSet<string> revisionGUIDsUsed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Parent item GUIDs found through item links; a row whose item is in here keeps its IsUsed
        /// value instead of being checked against revision keys.
        /// </summary>
        private readonly HashSet<string> itemGUIDsUsed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Parent item GUID mapped to the vault GUID it lives in. For each GUID the first vault
        /// recorded wins, and later duplicates are ignored.
        /// </summary>
        private readonly Dictionary<string, string> itemVaultGuids = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private List<IULB_ItemsResult> itemsResults = new List<IULB_ItemsResult>();
        private List<IEDM_AsyncBasicResult> asyncResults = new List<IEDM_AsyncBasicResult>();
        
        public WhereUsedClientDataProvider(IEDMS_Vault vault) : base(vault)
        {
        }

        public override void FetchNext()
        {
            // Runs only if at least one branch has more pages. A branch that is already exhausted
            // is marked done up front so the gates in LoadItemsByGUIDs do not wait for it.
            if (currentItemLinkPage != -1 || currentRevisionLinkPage != -1)
            {
                itemVaultGuids.Clear();
                itemsResults.Clear();
                isItemLinksLoaded = currentItemLinkPage == -1;
                // 0 lets the item-link branch finish by itself when revision paging is over; -1
                // makes LoadItemsByGUIDs wait for the new revision page.
                parentVaultCount = currentRevisionLinkPage == -1 ? 0 : -1;
                vaultCount = -1;
                RaiseLoadStartNotification();
            }

            if (currentRevisionLinkPage != -1)
            {
                currentRevisionLinkPage++;
                // Reuses childItemRevisionsResult from the first load instead of fetching Item's
                // revisions again.
                LoadRevisionLinks();
            }
            
            if (currentItemLinkPage != -1)
            {
                currentItemLinkPage++;
                LoadItemLinks();
            }
        }

        /// <summary>
        /// Resets all state and starts a fresh search. Until the callbacks arrive, both counters
        /// stay at -1 and isItemLinksLoaded stays false, so nothing finishes early.
        /// </summary>
        public override void StartLoading(int pageSize)
        {
            RaiseLoadStart();
            LastFetchedItems.Clear();
            itemVaultGuids.Clear();
            itemGUIDsUsed.Clear();
            revisionGUIDsUsed.Clear();
            PageSize = pageSize;

            // Cancels every pending callback under the lock, so that a late answer from an earlier
            // search cannot write into the state reset below.
            lock (LockLastResults)
            {
                childItemRevisionsResult?.CancelCallback();
                itemLinksResult?.CancelCallback();
                revisionLinksResult?.CancelCallback();
                foreach (var itemsResult in itemsResults)
                {
                    itemsResult.CancelCallback();
                }
                foreach (var asyncResult in asyncResults)
                {
                    asyncResult.CancelCallback();
                }
                asyncResults.Clear();
                
                childItemRevisionsResult = null;
                itemLinksResult = null;
                revisionLinksResult = null;
                itemsResults.Clear();

                parentVaultCount = -1;
                vaultCount = -1;
                isItemLinksLoaded = false;
                currentItemLinkPage = 0;
                currentRevisionLinkPage = 0;

                // Raised before the null check, so listeners see a start notification even when
                // there is no vault or item to search.
                RaiseLoadStartNotification();
                if (Vault == null || Item == null)
                {
                    return;
                }

                // The three loads run in parallel. Their callbacks meet at LoadItemsByGUIDs and
                // FinishedLoading through the shared counters.
                LoadLifecycles();
                LoadChildItemRevisions();
                LoadItemLinks();
            }
        }
        
        /// <summary>
        /// Marks every fetched row as used, then re-checks it. Rows whose item is in itemGUIDsUsed
        /// stay true; every other row is set from the revision keys.
        /// </summary>
        public override void InvalidateUsage()
        {
            var items = LastFetchedItems.Select(item => item.Value).ToList();
            var count = items.Count;
            for (var i = 0; i < count; i++)
            {
                var row = items[i];
                row.IsUsed = true;
                SetStatusIsUsed(row);
            }
        }

        private void LoadLifecycles()
        {
            // Lifecycle states are loaded only if the cache does not already hold them for this
            // vault.
            if (!CacheLifecycles.Instance.ContainsVaultStates(Vault.GetVaultGUID()))
            {
                CacheLifecycles.Instance.OnLoadFinished += LoadLifecyclesFinished;
                CacheLifecycles.Instance.LoadStatesForVault(Vault.GetVaultGUID());
            }
        }

        /// <summary>
        /// Unsubscribes first so the handler runs once per load. FinishedLoading builds rows only
        /// if both counters are already 0, and rows whose GUIDs are already in LastFetchedItems are
        /// kept as they are.
        /// </summary>
        private void LoadLifecyclesFinished(object sender, StatesLoadedEventArgs e)
        {
            CacheLifecycles.Instance.OnLoadFinished -= LoadLifecyclesFinished;
            FinishedLoading();
        }

        private void LoadItemLinks()
        {
            // The page index and PageSize go with the request through the context, so the server
            // returns only the current page.
            IEDM_AsyncContext asyncContext = CreateAndInitContext(currentItemLinkPage);
            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += Callback_OnRecieveItemLinksResult;
            itemLinksResult = Vault.GetItemLinks(string.Empty, Item.GetGUID(), new TEDMS_VaultFlagSet(), callback, asyncContext);
        }

        private void Callback_OnRecieveItemLinksResult(object sender, AsyncCallbackEventArgs e)
        {
            if (CheckQueryResult(e))
            {
                itemLinksResult = e.Result as IULB_ItemLinksResult;
                var itemLinksColl = itemLinksResult.GetItemLinks();
                // A short page ends the paging. For example, with PageSize 50, 50 links keep the
                // page open for FetchNext, while 20 links set it to -1. A PageSize of 0 always
                // counts as one page.
                if (itemLinksColl.GetCount() < PageSize || PageSize == 0)
                {
                    currentItemLinkPage = -1;
                }

                foreach (IULB_ItemLink itemLink in itemLinksColl.AsEnumerable<IULB_ItemLink>())
                {
                    string parentGuid = itemLink.GetParentItemGUID();
                    itemGUIDsUsed.Add(parentGuid);
                    if (!itemVaultGuids.ContainsKey(parentGuid))
                    {
                        itemVaultGuids.Add(parentGuid, itemLink.GetParentVaultGUID());
                    }
                }
            }

            // Set even when the query failed, so a failed item-link query does not block the
            // revision-link branch from completing.
            isItemLinksLoaded = true;
            LoadItemsByGUIDs();
        }

        private void LoadChildItemRevisions()
        {
            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += Callback_OnRecieveChildItemRevisions;
            // Asks for Item together with its revisions; their GUIDs feed the revision-link query
            // and LoadUsedRevision.
            childItemRevisionsResult = Vault.GetItemsByGUID(Item.GetGUID(), new TEDMS_GetOptionSet(TEDMS_GetOption.defined_GetOptionRevisions), new TEDMS_VaultFlagSet(), callback);
        }

        private void Callback_OnRecieveChildItemRevisions(object sender, AsyncCallbackEventArgs e)
        {
            if (!CheckQueryResult(e))
            {
                // Without child revisions there are no revision links to page through.
                currentRevisionLinkPage = -1;
                // Marks the revision-link branch as done, so the item-link results can still be
                // loaded.
                parentVaultCount = 0;
                LoadItemsByGUIDs();
                return;
            }
            
            childItemRevisionsResult = e.Result as IULB_ItemsResult;
            LoadRevisionLinks();
        }

        private void LoadRevisionLinks()
        {
            // Returns quietly if the child revisions did not load, and sends no revision-link
            // query.
            if (!CheckQueryResult(childItemRevisionsResult))
            {
                return;
            }
            var itemRevisionsColl = childItemRevisionsResult.GetItemRevisions();
            // Builds a pipe-separated list of Item's revision GUIDs, such as "a|b", for one query
            // that covers all of them.
            var childItemRevisionsGuids = string.Join("|", itemRevisionsColl.AsEnumerable<IULB_ItemRevision>().Select(r => r.GetGUID()));

            IEDM_AsyncContext asyncContext = CreateAndInitContext(currentRevisionLinkPage);
            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += Callback_OnRecieveRevisionLinksResult;
            revisionLinksResult = Vault.GetItemRevisionLinks(string.Empty, childItemRevisionsGuids, new TEDMS_VaultFlagSet(), callback, asyncContext);
        }

        private void Callback_OnRecieveRevisionLinksResult(object sender, AsyncCallbackEventArgs e)
        {
            if (!CheckQueryResult(e))
            {
                // A failed revision-link page ends this branch with no parents, so
                // LoadItemsByGUIDs can go on with the item-link results alone.
                parentVaultCount = 0;
                LoadItemsByGUIDs();
                return;
            }
            
            revisionLinksResult = e.Result as IULB_ItemRevisionLinksResult;
            var itemRevisionLinks = revisionLinksResult.GetItemRevisionLinks();
            var itemRevisionLinksCount = itemRevisionLinks.GetCount();
            var parentVaultGuids = new Dictionary<string, string>();

            // Uses the same short-page rule as the item-link branch.
            if (itemRevisionLinksCount < PageSize || PageSize == 0)
            {
                currentRevisionLinkPage = -1;
            }

            foreach (IULB_ItemRevisionLink itemRevisionLink in itemRevisionLinks.AsEnumerable<IULB_ItemRevisionLink>())
            {
                var parentItemRevisionGuid = itemRevisionLink.GetParentItemRevisionGUID();
                if (!parentVaultGuids.ContainsKey(parentItemRevisionGuid))
                {
                    parentVaultGuids.Add(parentItemRevisionGuid, itemRevisionLink.GetParentVaultGUID());
                }
               
                // Stored as child|parent, the same form that SetStatusIsUsed builds from
                // FolderItemRevisionGUID and a row's revision GUID.
                var key = string.Join("|", new[] {itemRevisionLink.GetChildItemRevisionGUID(), parentItemRevisionGuid});
                revisionGUIDsUsed.Add(key);
            }

            var vaultsAndRevisions = new Dictionary<IEDMS_Vault, string>();
            // Parent vault GUIDs that no known vault matches are dropped, together with their
            // revisions.
            var vaultsGuids = new List<string>(parentVaultGuids.Values.Distinct(StringComparer.OrdinalIgnoreCase));
            var vaults = VaultManager.Instance.GetAllVaults(true);
            foreach (var vaultGUID in vaultsGuids)
            {
                var vault = vaults.FirstOrDefault(v => string.Equals(v.GetVaultGUID(), vaultGUID, StringComparison.OrdinalIgnoreCase));
                if (vault != null)
                {
                    // Groups the parent revisions by vault. For example, r1 and r2 in vault A and
                    // r3 in vault B give "r1|r2" for A and "r3" for B, two requests, and
                    // parentVaultCount 2.
                    var itemRevisionGuidsJoin = string.Join("|", parentVaultGuids
                        .Where(v => string.Equals(vaultGUID, v.Value, StringComparison.OrdinalIgnoreCase))
                        .Select(k => k.Key));
                    vaultsAndRevisions.Add(vault, itemRevisionGuidsJoin);
                }
            }

            // Set before any request is sent, so each callback counts down from the full number of
            // vaults.
            parentVaultCount = vaultsAndRevisions.Count();
            if (parentVaultCount == 0)
            {
                LoadItemsByGUIDs();
            }
            else
            {
                foreach (var kvp in vaultsAndRevisions)
                {
                    var callback = new AsyncCallbackDXP();
                    callback.OnRecieveResult += Callback_OnRecieveRevisionsResult;
                    var itemRevisionsResult = kvp.Key.GetItemRevisionsByGUID(kvp.Value, new TEDMS_VaultFlagSet(), callback);
                    // Kept so that StartLoading can cancel the request.
                    asyncResults.Add(itemRevisionsResult);
                }
            }
        }

        private void Callback_OnRecieveRevisionsResult(object sender, AsyncCallbackEventArgs e)
        {
            if (CheckQueryResult(e))
            {
                var itemRevisionsResult = e.Result as IULB_ItemRevisionsResult;
                var vaultGUID = itemRevisionsResult.VaultGUID();
                var itemRevisions = itemRevisionsResult.GetItemRevisions().AsEnumerable<IULB_ItemRevision>();
                foreach (IULB_ItemRevision itemRevision in itemRevisions)
                {
                    var itemGuid = itemRevision.GetItemGUID();
                    if (!itemVaultGuids.ContainsKey(itemGuid))
                    {
                        // Maps each parent revision's item to the vault it came from; items
                        // already mapped through item links keep their first vault.
                        itemVaultGuids.Add(itemGuid, vaultGUID);
                    }
                }
            }

            // Counts down even when the query failed, so one failing vault cannot stop the branch.
            // Only the last answer, at 0, moves on to load items.
            parentVaultCount--;
            if (parentVaultCount == 0)
            {
                LoadItemsByGUIDs();
            }
        }

        private void LoadItemsByGUIDs()
        {
            // Gate where both branches meet; whichever branch finishes second gets past it.
            if (!isItemLinksLoaded || parentVaultCount != 0)
            {
                return;
            }

            var vaultsAndItems = new Dictionary<IEDMS_Vault, string>();
            var vaultsGuids = itemVaultGuids.Values.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            var vaults = VaultManager.Instance.GetAllVaults(true);
            foreach (var vaultGUID in vaultsGuids)
            {
                var vault = vaults.FirstOrDefault(v => string.Equals(v.GetVaultGUID(), vaultGUID, StringComparison.OrdinalIgnoreCase));
                if (vault != null)
                {
                    var itemGuidsJoin = string.Join("|", itemVaultGuids
                        .Where(v => string.Equals(vaultGUID, v.Value, StringComparison.OrdinalIgnoreCase))
                        .Select(k => k.Key));
                    // Skips vaults that end up with an empty GUID list, so no empty query is sent.
                    if (!string.IsNullOrWhiteSpace(itemGuidsJoin))
                    {
                        vaultsAndItems.Add(vault, itemGuidsJoin);
                    }
                }
            }

            // Nothing to look up: listeners get the finished notification, but FinishedLoading is
            // not called and no rows are added.
            if (!vaultsAndItems.Any())
            {
                RaiseLoadFinishedNotification();
                return;
            }

            // Set before any request is sent, so ItemVaultAnswered counts down from the full
            // number of vaults.
            vaultCount = vaultsAndItems.Count();

            foreach (var vaultAndItems in vaultsAndItems)
            {
                var callback = new AsyncCallbackDXP();
                callback.OnRecieveResult += Callback_OnRecieveItemsResult;
                var itemsResult = vaultAndItems.Key.GetItemsByGUID(vaultAndItems.Value, new TEDMS_GetOptionSet(TEDMS_GetOption.defined_GetOptionRevisions), new TEDMS_VaultFlagSet(), callback);
                asyncResults.Add(itemsResult);
            }
        }

        private void Callback_OnRecieveItemsResult(object sender, AsyncCallbackEventArgs e)
        {
            // The count drops once this vault's used-revision lookup has answered. That lookup's
            // callback checks for 0 to decide when loading is complete.
            if (CheckQueryResult(e) && e.Result is IULB_ItemsResult itemsResult)
            {
                itemsResults.Add(itemsResult);
                LoadUsedRevision(itemsResult);
                return;
            }

            ItemVaultAnswered();
        }

        /// <summary>
        /// Joins revision GUIDs with "|"; the result is empty when the list is empty, which
        /// LoadUsedRevision checks for.
        /// </summary>
        private string GetItemRevisionGUIDs(IInterfaceList revisions)
        {
            return string.Join("|", revisions.AsEnumerable<IULB_ItemRevision>().Select(r => r.GetGUID()));
        }

        /// <summary>
        /// Asks for revision links between this vault's parent-item revisions and Item's revisions,
        /// so that single revisions can be marked used. Every path ends in exactly one
        /// ItemVaultAnswered call.
        /// </summary>
        private void LoadUsedRevision(IULB_ItemsResult items)
        {
            var itemRevisions = items.GetItemRevisions();
            var itemRevGuids = GetItemRevisionGUIDs(itemRevisions);
            var refDesItemRevisions = childItemRevisionsResult.GetItemRevisions();
            var refDesItemRevGuids = GetItemRevisionGUIDs(refDesItemRevisions);
            if (string.IsNullOrEmpty(itemRevGuids) || string.IsNullOrEmpty(refDesItemRevGuids))
            {
                ItemVaultAnswered();
                return;
            }

            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += Callback_OnRecieveUsedRevisionLinksResult;
            var context = Vault.CreateAsyncContext();
            var flags = new TEDMS_VaultFlagSet();
            // The returned result is not stored, so StartLoading's cancellation does not reach
            // this request.
            Vault.GetItemRevisionLinksByChildrenAndParents(itemRevGuids, refDesItemRevGuids, flags, callback, context);
        }

        private void Callback_OnRecieveUsedRevisionLinksResult(object sender, AsyncCallbackEventArgs e)
        {
            if (!CheckQueryResult(e))
            {
                ItemVaultAnswered();
                return;
            }

            var ulbItemRevisionLinks = (e.Result as IULB_ItemRevisionLinksResult).GetItemRevisionLinks().AsEnumerable<IULB_ItemRevisionLink>();
            foreach (var item in ulbItemRevisionLinks)
            {
                var parentTableRecordGUID = item.GetParentItemRevisionGUID();
                var childTableRecordGUID = item.GetChildItemRevisionGUID();
                // Builds the same "child|parent" key as the revision-link branch and adds it to
                // the shared set.
                var key = string.Join("|", new[] {childTableRecordGUID, parentTableRecordGUID});
                revisionGUIDsUsed.Add(key);
            }

            ItemVaultAnswered();
        }

        /// <summary>
        /// Counts one item vault as done, whether its lookups answered or failed or it had nothing
        /// to look up. Only the call that brings the item-vault count to 0 completes the load.
        /// </summary>
        private void ItemVaultAnswered()
        {
            vaultCount--;
            FinishedLoading();
        }

        private IEDM_AsyncContext CreateAndInitContext(int currentPage)
        {
            // Values are written with the invariant culture; page 2, for example, is always sent
            // as "2".
            var context = Vault.CreateAsyncContext();
            context.SetParameter("CurrentPage", currentPage.ToString(CultureInfo.InvariantCulture));
            context.SetParameter("PageSize", PageSize.ToString(CultureInfo.InvariantCulture));
            return context;
        }

        private void FinishedLoading()
        {
            // Builds rows only after both branches are done and every item vault has answered; any
            // earlier call, such as the lifecycle callback, does nothing.
            if (vaultCount != 0 || parentVaultCount != 0)
            {
                return;
            }

            foreach (IULB_ItemsResult itemsResult in itemsResults)
            {
                if (!CheckQueryResult(itemsResult))
                {
                    continue;
                }

                var itemStates = CacheLifecycles.Instance.LifeCycles;
                var vaultGuid = itemsResult.VaultGUID();
                var itemsWithTheirRevisions = GetItemsWithTheirRevisions(itemsResult);
                foreach (var item in itemsWithTheirRevisions)
                {
                    IULB_Item itemDatabase = item.Key;
                    var itemRevisions = item.Value;
                    // Revisions are sorted by created date in ascending order, so the last one is
                    // the newest and stands for the item row.
                    IULB_ItemRevision latestRevision = itemRevisions.Last();
                    var itemRow = new ItemWrapper(itemDatabase);
                    itemRow.LoadData(latestRevision, itemStates, null);
                    itemRow.VaultGUID = vaultGuid;
                    SetStatusIsUsed(itemRow);

                    // Rows are keyed by GUID, and the first row for a GUID wins. This keeps a
                    // repeated FinishedLoading, or a later page, from adding duplicates.
                    if (!LastFetchedItems.ContainsKey(itemRow.GUID))
                    {
                        LastFetchedItems.Add(itemRow.GUID, itemRow);
                    }

                    // Items in a planned state get only the item row, with no child revision rows.
                    if (ItemStateHelper.IsPlannedStateName(itemRow.StateName))
                    {
                        continue;
                    }

                    foreach (IULB_ItemRevision itemRevision in itemRevisions)
                    {
                        var revisionRow = new ItemWrapper(itemDatabase);
                        revisionRow.LoadData(itemRevision, itemStates, null);
                        revisionRow.ParentGUID = itemDatabase.GetGUID() ?? string.Empty;
                        revisionRow.VaultGUID = vaultGuid;
                        // Revision rows take the revision's GUID and HRID, while ParentGUID links
                        // them to the item row. A non-empty ParentGUID is what SetStatusIsUsed
                        // uses to tell revision rows from item rows.
                        revisionRow.GUID = itemRevision.GetGUID();
                        revisionRow.HRID = itemRevision.GetHRID();
                        SetStatusIsUsed(revisionRow);

                        if (!LastFetchedItems.ContainsKey(revisionRow.GUID))
                        {
                            LastFetchedItems.Add(revisionRow.GUID, revisionRow);
                        }
                    }
                }
            }

            RaiseLoadFinished();
            RaiseLoadFinishedNotification();
            Logger.Trace($"WhereUsedClientDataProvider.FinishedLoading(), fetched items #:{LastFetchedItems.Count}");
        }

        private void SetStatusIsUsed(ItemWrapper row)
        {
            // Item rows are checked by their original revision and revision rows by their own
            // GUID. In both cases the row is left unchanged when its item is already in
            // itemGUIDsUsed.
            var isParent = string.IsNullOrEmpty(row.ParentGUID);
            if (isParent && !itemGUIDsUsed.Contains(row.GUID) && row.OriginalRevision != null)
            {
                row.IsUsed = revisionGUIDsUsed.Contains(string.Join("|", FolderItemRevisionGUID, row.OriginalRevision.GetGUID()));
            }
            else if (!isParent && !itemGUIDsUsed.Contains(row.ParentGUID))
            {
                row.IsUsed = revisionGUIDsUsed.Contains(string.Join("|", FolderItemRevisionGUID, row.GUID));
            }
        }

        /// <summary>
        /// Groups the result's revisions by item GUID and orders each group by created date. Every
        /// revision's item GUID must be among the result's items or the cache lookup throws, and
        /// duplicate item GUIDs make ToDictionary throw.
        /// </summary>
        private Dictionary<IULB_Item, IOrderedEnumerable<IULB_ItemRevision>> GetItemsWithTheirRevisions(IULB_ItemsResult itemsResult)
        {
            var itemRevisions = itemsResult?.GetItemRevisions()?.AsEnumerable<IULB_ItemRevision>();
            var itemRevisionsDict = new Dictionary<string, List<IULB_ItemRevision>>();
            foreach (var itemRevision in itemRevisions)
            {
                var itemGuid = itemRevision.GetItemGUID();
                if (!itemRevisionsDict.ContainsKey(itemGuid))
                {
                    itemRevisionsDict.Add(itemGuid, new List<IULB_ItemRevision>());
                }
                itemRevisionsDict[itemGuid].Add(itemRevision);
            }
            var items = itemsResult?.GetItems()?.AsEnumerable<IULB_Item>();
            var itemsCache = items.ToDictionary(ulbItem => ulbItem.GetGUID());
            return itemRevisionsDict.ToDictionary(item => itemsCache[item.Key],
                item => item.Value.OrderBy(o => o.GetCreatedDate()));
        }
    }
}
