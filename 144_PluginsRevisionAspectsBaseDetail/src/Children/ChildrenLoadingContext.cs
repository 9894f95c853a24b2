using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using VaultExplorer.Common.Classes;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Children
{
    /// <summary>
    /// One load of the children of a revision: its vault requests (told apart from other loads by
    /// their async context), the results they deliver and its cancellation.
    /// </summary>
    internal sealed class ChildrenLoadingContext
    {
        public ChildrenLoadingContext(IEDM_AsyncContext asyncContext, string vaultID, string itemID, string revisionID, AsyncResultList asyncResults)
        {
            AsyncContext = asyncContext;
            VaultID = vaultID;
            ItemID = itemID;
            RevisionID = revisionID;
            AsyncResults = asyncResults;
        }

        public IEDM_AsyncContext AsyncContext { get; }
        public string VaultID { get; }
        public string ItemID { get; }
        public string RevisionID { get; }

        /// <summary>The vault requests still running for this load.</summary>
        public AsyncResultList AsyncResults { get; }

        public CancellationTokenSource CancellationSource { get; } = new CancellationTokenSource();

        public bool IsCompleted { get; set; }

        public TaskCompletionSource<IEnumerable<ItemRevisionNodeWrapper>> LoadBOMHierarchyTaskSource { get; } = new TaskCompletionSource<IEnumerable<ItemRevisionNodeWrapper>>();
        public TaskCompletionSource<IEnumerable<ItemRevisionNodeWrapper>> LoadAndAddUnmanagedNodesTaskSource { get; } = new TaskCompletionSource<IEnumerable<ItemRevisionNodeWrapper>>();
        public TaskCompletionSource<IEnumerable<ItemRevisionNodeWrapper>> LoadItemLinksNodesTaskSource { get; } = new TaskCompletionSource<IEnumerable<ItemRevisionNodeWrapper>>();

        public bool IsSameContext(IEDM_AsyncContext asyncContext)
        {
            return asyncContext != null && ReferenceEquals(asyncContext, AsyncContext);
        }

        public void ThrowIfCancellationRequested()
        {
            CancellationSource.Token.ThrowIfCancellationRequested();
        }

        /// <summary>Cancels the load: its pending vault requests and whatever awaits its results.</summary>
        public void CancelAll()
        {
            CancellationSource.Cancel();
            AsyncResults?.CancelAndClearAll();
            LoadBOMHierarchyTaskSource.TrySetCanceled();
            LoadAndAddUnmanagedNodesTaskSource.TrySetCanceled();
            LoadItemLinksNodesTaskSource.TrySetCanceled();
        }
    }
}
