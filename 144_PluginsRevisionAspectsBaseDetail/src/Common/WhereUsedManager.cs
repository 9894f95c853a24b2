using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Common
{
    /// <summary>
    /// Where an item is used, for the view and the export: it drives the data provider of the
    /// item's vault and passes its notifications on.
    /// </summary>
    internal sealed class WhereUsedManager : WhereUsedEventDeliver
    {
        private WhereUsedDataProvider provider;
        private IULB_ItemRevision currentRevision;

        public WhereUsedManager()
        {
        }

        public WhereUsedManager(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision)
        {
            SetCurrentRevision(revision);
            SetState(vault, item, revision);
        }

        /// <summary>The rows read so far.</summary>
        public IEnumerable<ItemWrapper> LastFetchedItems => provider?.LastFetchedItems.Values.ToList() ?? new List<ItemWrapper>();

        /// <summary>The rows the grid shows (those of active items), each item followed by its revisions.</summary>
        public IEnumerable<ItemWrapper> FetchedItemsForExport
        {
            get
            {
                var rows = LastFetchedItems.Where(r => r.Item?.GetIsActive() ?? false).ToList();
                return rows.Where(r => string.IsNullOrEmpty(r.ParentGUID))
                    .SelectMany(parent => new[] { parent }.Concat(rows.Where(r => string.Equals(r.ParentGUID, parent.GUID, StringComparison.OrdinalIgnoreCase))))
                    .ToList();
            }
        }

        /// <summary>False when a parent item was found that the grid cannot show (it is not active).</summary>
        public bool IsAllParentItemsAccessible => LastFetchedItems.Where(r => string.IsNullOrEmpty(r.ParentGUID)).All(r => r.Item?.GetIsActive() ?? false);

        /// <summary>The revision whose use the rows tell; true when it changed.</summary>
        public bool SetCurrentRevision(IULB_ItemRevision revision)
        {
            var changed = !string.Equals(currentRevision?.GetGUID(), revision?.GetGUID(), StringComparison.OrdinalIgnoreCase);
            currentRevision = revision;
            provider?.SetCurrentRevision(revision);
            return changed;
        }

        /// <summary>The item to look for; a revision not given is the current one.</summary>
        public void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision)
        {
            if (provider == null || !string.Equals(provider.Vault?.GetVaultGUID(), vault?.GetVaultGUID(), StringComparison.OrdinalIgnoreCase))
            {
                if (provider != null)
                {
                    Unhook(provider);
                }
                provider = new WhereUsedClientDataProvider(vault);
                provider.OnLoadStart += RaiseLoadStart;
                provider.OnLoadStartNotification += RaiseLoadStartNotification;
                provider.OnLoadFinished += RaiseLoadFinished;
                provider.OnLoadFinishNotification += RaiseLoadFinishedNotification;
                provider.OnDataFailedToRetrieveData += RaiseFailedToRetrieveData;
            }
            currentRevision = revision ?? currentRevision;
            provider.SetState(vault, item, currentRevision);
        }

        public void StartLoading(int pageSize)
        {
            provider?.StartLoading(pageSize);
        }

        public void FetchNext(object sender, EventArgs e)
        {
            provider?.FetchNext();
        }

        public void InvalidateUsage()
        {
            provider?.InvalidateUsage();
        }

        private void Unhook(WhereUsedDataProvider old)
        {
            old.OnLoadStart -= RaiseLoadStart;
            old.OnLoadStartNotification -= RaiseLoadStartNotification;
            old.OnLoadFinished -= RaiseLoadFinished;
            old.OnLoadFinishNotification -= RaiseLoadFinishedNotification;
            old.OnDataFailedToRetrieveData -= RaiseFailedToRetrieveData;
        }
    }
}
