/*
 * Holds the category tree of a component-types settings screen, a separate list of selected
 * categories, and a search box that filters the tree. Typing in SearchText calls back into
 * ApplySearchText, which walks Categories and every nested SubCategories list and sets each item's
 * IsVisible from its own IsMatch. Derived classes reach the settings server through GetProvider or
 * GetProviderAsync. Both resolve the current connection from ConnectionsProvider and return null
 * when there is none.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.View.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.Remoting.Contexts;
using System.Threading.Tasks;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings
{
	public class BaseComponentTypesViewModel : NotifyPropertyChangedBase
	{
		protected IComponentSettingsServerInteractionFactory ComponentSettingsServerInteractionFactory { get; }
		protected IAfsConnectionsProvider ConnectionsProvider { get; }

		public ObservableCollectionEx<SettingsCategoryViewModel> Categories
		{
			get;
		}

		public ObservableCollectionEx<SettingsCategoryViewModel> SelectedCategories
		{
			get;
		}

		public SearchTextViewModel SearchText { get; }

		public BaseComponentTypesViewModel(IAfsConnectionsProvider connectionsProvider, IComponentSettingsServerInteractionFactory componentSettingsServerInteractionFactory)
		{
			this.Categories = new ObservableCollectionEx<SettingsCategoryViewModel>();
			this.SelectedCategories = new ObservableCollectionEx<SettingsCategoryViewModel>();
			this.ComponentSettingsServerInteractionFactory = componentSettingsServerInteractionFactory;
			this.ConnectionsProvider = connectionsProvider;
			// The callback is handed to the search box here, so filtering always runs against
			// whatever Categories holds when the text changes.
			this.SearchText = new SearchTextViewModel(this.ApplySearchText);
		}

		protected IComponentSettingsServerInteraction GetProvider()
		{
			IAfsConnectionInfo connectionInfo = this.ConnectionsProvider.GetCurrentServer();
			return connectionInfo == null ? null : this.ComponentSettingsServerInteractionFactory.GetSettingsServerInteraction(connectionInfo);
		}

		protected async Task<IComponentSettingsServerInteraction> GetProviderAsync()
		{
			// Looks up the current server on the thread pool. ConfigureAwait(true) then resumes on
			// the captured context, so the factory call and the caller's continuation run there.
			IAfsConnectionInfo connectionInfo = await Task.Run(() => this.ConnectionsProvider.GetCurrentServer()).ConfigureAwait(true);

			return connectionInfo == null ? null : this.ComponentSettingsServerInteractionFactory.GetSettingsServerInteraction(connectionInfo);
		}

        private void ApplySearchText(string searchText)
        {
            // The text is uppercased once here and the same form is used at every level; a null
            // text stays null.
            this.ApplySearchText(this.Categories, searchText?.ToUpper());
        }

		private void ApplySearchText(IEnumerable<SettingsCategoryViewModel> viewModels, string searchText)
		{
			if (viewModels == null)
			{
				return;
			}
			
			foreach (var categoryVm in viewModels)
			{
				// Visibility is decided for each item on its own, so a child can match and stay
				// visible while its parent does not. Recursion ends where SubCategories is null.
				categoryVm.IsVisible = categoryVm.IsMatch(searchText);
				this.ApplySearchText(categoryVm.SubCategories, searchText);
			}
		}
	}
}
