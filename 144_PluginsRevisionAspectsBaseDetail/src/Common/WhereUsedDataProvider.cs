using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed;
using VaultExplorer.Common.EventArguments;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Common
{
    /// <summary>
    /// Loads the rows of an item's where-used tree page by page (PageSize 0: all at once) and
    /// tells its listeners when a load starts, ends or a vault request fails.
    /// </summary>
    internal abstract class WhereUsedDataProvider : WhereUsedEventDeliver
    {
        protected WhereUsedDataProvider(IEDMS_Vault vault)
        {
            Vault = vault;
        }

        public IEDMS_Vault Vault { get; private set; }

        public IULB_Item Item { get; private set; }

        /// <summary>The revision whose use the rows' IsUsed tells.</summary>
        public IULB_ItemRevision Revision { get; private set; }

        public int PageSize { get; protected set; }

        /// <summary>The rows read so far, by item or revision GUID.</summary>
        public Dictionary<string, ItemWrapper> LastFetchedItems { get; } = new Dictionary<string, ItemWrapper>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Guards the pending requests while a load starts.</summary>
        protected object LockLastResults { get; } = new object();

        public void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision)
        {
            Vault = vault;
            Item = item;
            Revision = revision;
        }

        /// <summary>Shows the use of another revision; true when it is not the one shown.</summary>
        public bool SetCurrentRevision(IULB_ItemRevision revision)
        {
            var changed = !string.Equals(Revision?.GetGUID(), revision?.GetGUID(), StringComparison.OrdinalIgnoreCase);
            Revision = revision;
            return changed;
        }

        public abstract void StartLoading(int pageSize);

        public abstract void FetchNext();

        /// <summary>Works out the rows' IsUsed again for the current revision.</summary>
        public abstract void InvalidateUsage();

        protected bool CheckQueryResult(AsyncCallbackEventArgs e)
        {
            return CheckQueryResult(e?.Result as Rt_EDMS.IEDM_AsyncBasicResult);
        }

        /// <summary>True for a successful vault answer; a failed one is reported with its message.</summary>
        protected bool CheckQueryResult(Rt_EDMS.IEDM_AsyncBasicResult result)
        {
            var outcome = result?.GetResult();
            if (outcome != null && outcome.GetSuccess())
            {
                return true;
            }
            var message = outcome?.GetMessage();
            RaiseFailedToRetrieveData(this, new ResultsEventArgs
            {
                Id = string.IsNullOrWhiteSpace(message) ? Properties.Resources.Text_FailedToRetrieveInformation : message,
                Result = result,
            });
            return false;
        }
    }
}
