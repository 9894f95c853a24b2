using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.FolderAspects.FolderBrowseItems.Wpf.Views;
using Xunit;
using static Vault.Tests.Stubs;

namespace Vault.Tests
{
    public class FolderBrowseTests
    {
        private static IULB_ItemRevision Revision(string guid, string hrid, string item, double created)
            => Stub<IULB_ItemRevision>(("GetGUID", a => guid), ("GetHRID", a => hrid), ("GetItemGUID", a => item), ("GetCreatedDate", a => created),
                ("GetIsVisible", a => true), ("GetComment", a => "Part " + item), ("GetLifeCycleStateGUID", a => "S-REL"));

        private string askedFolder;

        /// <summary>The browse aspect's view model after showing folder F-RES: RES-10K (two revisions) and RES-4K7 (one).</summary>
        private FolderBrowseItemsViewModel Browse()
        {
            var parameters = new Dictionary<string, string>();
            var context = Stub<IEDM_AsyncContext>(("GetParameter", a => parameters.TryGetValue((string)a[0], out var v) ? v : (string)a[1]), ("SetParameter", a => { parameters[(string)a[0]] = (string)a[1]; return null; }));
            var success = Stub<Rt_EDMS.IEDM_RecordResultList>(("GetSuccess", a => true));
            var items = List(Stub<IULB_Item>(("GetGUID", a => "I-1"), ("GetHRID", a => "RES-10K")), Stub<IULB_Item>(("GetGUID", a => "I-2"), ("GetHRID", a => "RES-4K7")));
            var revisions = List(Revision("R-2", "RES-10K-2", "I-1", 2), Revision("R-1", "RES-10K-1", "I-1", 1), Revision("R-3", "RES-4K7-1", "I-2", 1));
            var itemsResult = Stub<IULB_ItemsResult>(("GetContext", a => context), ("GetResult", a => success), ("GetItems", a => items), ("GetItemRevisions", a => revisions), ("GetLifeCycleStateChanges", a => List()));
            var countResult = Stub<IEDM_ItemsCountResult>(("GetContext", a => context), ("GetItemsCount", a => 2));
            var vault = Stub<IEDMS_Vault>(
                ("GetVaultGUID", a => "V-1"),
                // The vault answers through the callback, as the host does.
                ("GetFolderItemsCount", a => { ((IEDM_AsyncCallback)a[7]).HandleResult(countResult); return countResult; }),
                ("GetItemsPerPageForFolderOrdering", a => { askedFolder = (string)a[0]; ((IEDM_AsyncCallback)a[8]).HandleResult(itemsResult); return itemsResult; }),
                ("LifeCycleStateByGUID", a => Stub<IULB_LifeCycleState>(("GetHRID", b => "Released"))));
            var folder = Stub<IULB_Folder>(("GetGUID", a => "F-RES"));

            var viewModel = new FolderBrowseItemsViewModel();
            viewModel.SetState(vault, folder, context).Wait();
            return viewModel;
        }

        [Fact]
        public void BrowseAspectListsTheFolderItemsWithTheirRevisions()
        {
            var viewModel = Browse();

            Assert.Equal("F-RES", askedFolder);
            // Each item row shows its latest revision, followed by its revision rows, oldest first.
            Assert.Equal(new[] { "RES-10K|RES-10K-2|Released", "RES-10K-1|RES-10K-1|Released", "RES-10K-2|RES-10K-2|Released", "RES-4K7|RES-4K7-1|Released", "RES-4K7-1|RES-4K7-1|Released" },
                viewModel.Items.Select(i => i.HRID + "|" + i.RevisionID + "|" + i.State));
            Assert.Equal("I-1", viewModel.GetSelectedNativeItem().GetGUID());
            Assert.False(viewModel.IsLoading);
        }

        [Fact]
        public void DeletedItemTakesItsRevisionRowsAlong()
        {
            var viewModel = Browse();
            var deleted = Stub<VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Revision_VaultAction>(("GetParameters", a => "ItemGUID=I-1"));

            viewModel.ProcessDeleteItems(deleted);

            Assert.Equal(new[] { "RES-4K7", "RES-4K7-1" }, viewModel.Items.Select(i => i.HRID));
        }
    }
}
