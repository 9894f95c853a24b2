/*
 * Holds one items-search outcome: the items and revisions found, progress flags, the filter and
 * selected-revision GUIDs, both parameter sets and the originating request.
 */
using System.Collections.Generic;
using VaultExplorer.Datalayer.Entities;
using VaultExplorer.Datalayer.Services.ItemsSearch;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Views
{
	class ItemsSearchResult
	{
		public bool AddedNewData { get; set; }
		public bool IsCompleted { get; set; }

		public string SearchFilterGUID { get; set; }
		public string SelectedRevisionGuid { get; set; }

		public List<ItemBase> Items { get; set; }

		public List<ItemBase> Revisions { get; set; }

		public IDictionary<string, string> AllParameters { get; set; }

		public List<string> RequiredParameters { get; set; }

		public VaultSearchRequest Request { get; set; }
	}
}
