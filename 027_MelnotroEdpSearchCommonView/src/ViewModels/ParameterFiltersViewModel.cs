/*
 * Maintains the filter groups shown in the search panel together with the search text that decides
 * which of them are visible. Groups are built from FilterGroup DTOs through
 * FilterGroupViewModelFactory in Set, Update or ReplaceNotSelected, and groups the user has
 * selected are kept across updates while the others are rebuilt or disabled. Visibility goes
 * through the default collection view of Groups, whose predicate matches each group against the
 * search text and, where a subclass sets TopVisibleFilters, caps how many pass unless
 * ShowFullFiltersList is on. Each method here that changes Groups ends with RefreshView, which
 * resets the cap counter and recounts the visible groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
	public class ParameterFiltersViewModel : NotifyPropertyChangedBase
	{
		private bool isLoading;
		
		private string errorText;
		private ICollectionView visibleGroups;
		private bool showFullFiltersList;
		/// <summary>
		/// Counts groups accepted by the predicate during the current evaluation; reset to 0 before
		/// each refresh so the cap starts over.
		/// </summary>
		private int topCounter;

		public ISearchPanelViewModel SearchPanelViewModel { get; set; }

		public bool IsLoading
		{
			get => isLoading;
			set => Set(ref isLoading, value);
		}

		public string ErrorText
		{
			get => errorText;
			set => Set(ref errorText, value);
		}

		public event EventHandler FilterGroupsLoaded;

		public bool IsFilterAvailable => Groups.Any();

		public ICommand CollapseCommand { get; }

		public ICommand ExpandCommand { get; }

		public ICommand ResetCommand { get; }
		
		public ICommand SaveSearchSetCommand { get; }

		public ObservableCollectionEx<ParameterFilterGroupViewModel> Groups { get; }

		public IEnumerable<ParameterFilterGroupViewModel> SelectedGroups
			=> Groups?.Where(x => x.HasSelected);

		public SearchTextViewModel SearchText { get; }

		/// <summary>
		/// Created lazily from the default view of Groups, so bindings that use that default view
		/// share this filter.
		/// </summary>
		public ICollectionView VisibleGroups
		{
			get
			{
				if (visibleGroups == null)
				{
					visibleGroups = CollectionViewSource.GetDefaultView(Groups);
					visibleGroups.Filter = ValuesFilterPredicate;
				}

				return visibleGroups;
			}
		}

		public bool ShowFullFiltersList
		{
			get => showFullFiltersList;
			set => SetAndRun(ref showFullFiltersList, value, ShowMoreCommandExecute);
		}

		/// <summary>
		/// Number of groups that passed the filter at the last refresh; read by CanShowMore when
		/// the search text is not empty.
		/// </summary>
		private int VisibleGroupsCount { get; set; }

		public bool CanShowMore
		{
			get
			{
				// With no cap (0 in this class) more can always be shown.
				if (TopVisibleFilters == 0)
				{
					return true;
				}

				bool isSearchTextIsEmpty = string.IsNullOrEmpty(SearchText.Value);
				// Without search text every group is a candidate, so the total is compared with
				// the cap; otherwise only the matches count. Example: cap 5 and 12 groups with
				// empty text gives true; text matching 3 groups gives false.
				int groupsCount = isSearchTextIsEmpty ? Groups.Count : VisibleGroupsCount;
				return groupsCount > TopVisibleFilters;
			}
		}

		protected virtual int TopVisibleFilters => 0;
		
		protected virtual Predicate<object> ValuesFilterPredicate => o =>
		{
			if (o is ParameterFilterGroupViewModel filter)
			{

				// Rejects every group once the cap has been reached. This relies on topCounter
				// being reset before the view re-evaluates, which RefreshView and NavigateTo do.
				// Example: with cap 3, the first three matching groups pass and all later ones are
				// hidden.
				if (!ShowFullFiltersList && TopVisibleFilters > 0 && TopVisibleFilters <= topCounter)
				{
					return false;
				}

				bool isMatch = filter.IsMatch(SearchText.Value);

				if (isMatch)
				{
					// Only matches use up a slot, so groups hidden by the search text do not
					// shorten the list.
					topCounter++;
				}

				return isMatch;
			}

			// Items that are not filter groups are always shown.
			return true;
		};

		protected virtual IComparer FilterGroupComparer => null;

		public ParameterFiltersViewModel()
		{
			// Each change of the search text refreshes the view.
			SearchText = new SearchTextViewModel(s => RefreshView());
			Groups     = new ObservableCollectionEx<ParameterFilterGroupViewModel>();
			
			CollapseCommand         = new SimpleCommand(Collapse);
			ExpandCommand           = new SimpleCommand(Expand);
			ResetCommand            = new SimpleCommand(Reset);
			SaveSearchSetCommand    = new SimpleCommand(SaveSearchSet, CanExecuteSaveSearchSet);
		}

		private void RefreshView()
		{
			topCounter = 0;
			VisibleGroups.Refresh();
			// Counted after Refresh, so it reflects the current filter result.
			VisibleGroupsCount = VisibleGroups.Cast<object>().Count();
		}


		private void SaveSearchSet()
		{ }

		private bool CanExecuteSaveSearchSet()
		{ return false; }

		private void ShowMoreCommandExecute()
		{
			RefreshView();
		}

		private void ForEach(Action<ParameterFilterGroupViewModel> action)
		{
			foreach (var group in Groups)
			{
				action(group);
			}
		}

		private void Collapse()
		{
			ForEach(g => g.IsExpanded = false);
		}

		private void Expand()
		{
			ForEach(g => g.IsExpanded = true);
		}

		public void Reset()
		{
			ForEach(g => g.Reset());
		}

		public void Set(
			FilterGroupViewModelFactory factory,
			IEnumerable<FilterGroup> fieldFilters,
			bool isFavoriteFiltersEnabled = false)
		{
			// Lazy until SetFilterGroups materialises it; groups the factory cannot build (null)
			// are dropped.
			var parameterFilters = fieldFilters
				.Select(f => factory.CreateFilterGroup(f, SearchText))
				.Where(filter => filter != null);

			SetFilterGroups(parameterFilters, isFavoriteFiltersEnabled);

			SearchText.Reapply();
		}

		public virtual void Update(
			FilterGroupViewModelFactory factory,
			IEnumerable<FilterGroup> fieldFilters,
			bool isFavoriteFiltersEnabled = false)
		{
			// Selected groups keep their existing view model instances, keyed by Id; ToDictionary
			// throws if two selected groups share an Id.
			var selectedGroups = Groups
				.Where(g => g.HasSelected)
				.ToDictionary(g => g.Id, v => v);
			
			// DTOs whose Id matches a selected group are skipped, so fresh data does not overwrite
			// the user's choice; selected groups absent from fieldFilters stay as well.
			var notSelectedGroups = fieldFilters
				.Where(v => !selectedGroups.ContainsKey(v.Id))
				.Select(f => factory.CreateFilterGroup(f, SearchText))
				.Where(filter => filter != null);

			// Union removes duplicates by the groups' equality, and the selected groups come
			// first.
			var allGroups = selectedGroups.Values.Union(notSelectedGroups);

			SetFilterGroups(allGroups, isFavoriteFiltersEnabled);

			SearchText.Reapply();
		}

		protected virtual void SetFilterGroups(
			IEnumerable<ParameterFilterGroupViewModel> parameterFilters,
			bool isFavoriteFiltersEnabled)
		{
			// Materialised once, so the factory runs a single time and the same instances are both
			// flagged and stored.
			var parameterFiltersArray = parameterFilters.ToList();
			foreach (var filter in parameterFiltersArray)
			{
				filter.IsFavoriteFiltersEnabled = isFavoriteFiltersEnabled;
			}
			
			// Handlers are detached from the old groups before the swap and attached to the new
			// ones after, so replaced groups stop reaching OnGroupPropertyChanged and no group
			// gets a second handler.
			ChangeVisibleItemsIsFavoriteSubscription(false);

			Groups.ReplaceAllSuppressChangeEvents(parameterFiltersArray);
			
			ChangeVisibleItemsIsFavoriteSubscription();
			
			RaisePropertyChanged(nameof(IsFilterAvailable));
			RefreshView();
			// Raised last, after the view has been refreshed.
			FilterGroupsLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void SetSelected(IDictionary<string, FilterGroup> fieldFiltersById)
		{
			foreach (var group in Groups)
			{
				if (!fieldFiltersById.TryGetValue(group.Id, out FilterGroup fieldFilter))
				{
					// A group with no matching entry is left unchanged; the groups after it still
					// get theirs.
					continue;
				}
				group.SetSelected(fieldFilter);
			}
		}

		public IEnumerable<FilterGroup> GetSelected()
		{
			return Groups.Where(g => g.HasSelected).Select(g => g.GetSelected()).ToList();
		}

		public void Update(IDictionary<string, FilterGroup> fieldFilters)
		{
			// Selected groups are left untouched; a non-selected group with no fresh data keeps
			// its values but has all of them disabled.
			foreach (var group in Groups.Where(g => !g.HasSelected))
			{
				if (fieldFilters.TryGetValue(group.Id, out FilterGroup fieldFilter))
				{
					group.Update(fieldFilter);
				}
				else
				{
					foreach (var val in group.Values)
					{
                        val.IsEnabled = false;
					}
				}
			}

			RefreshView();
		}

		public void ReplaceNotSelected(FilterGroupViewModelFactory factory, IDictionary<string, FilterGroup> fieldFilters)
		{
			// Selected groups stay; every other group is removed and rebuilt from fieldFilters,
			// skipping any DTO whose Id is selected.
			var selected = Groups.Where(g => g.HasSelected).ToDictionary(s => s.Id);

			var notSelected = Groups.Where(g => !g.HasSelected).ToArray();

			var newNotSelectedGroup = fieldFilters.Values
				.Where(f => !selected.ContainsKey(f.Id))
				.Select(f => factory.CreateFilterGroup(f, SearchText))
				.Where(filter => filter != null)
				.ToList();

			// Removals and additions run inside the collection's suppress-change-events block, and
			// the view is refreshed once afterwards.
			using (Groups.DeclareSuppressChangeEventsBlock())
			{
				foreach (var removeGroup in notSelected)
				{
					Groups.Remove(removeGroup);
				}

				foreach (var newGroup in newNotSelectedGroup)
				{
					Groups.Add(newGroup);
				}
			}
			
			RefreshView();
		}

		public void ClearModified()
		{
			foreach (var group in Groups)
			{
				group.ClearModified();
			}
		}

		
		public string DebugStr => $"Selected : {SelectedCount} Hash : {GetHashCode()} Total : {Groups.Count}";


		public bool IsModified => Groups.Any(g => g.IsModified);

		
		public int SelectedCount => SelectedGroups.Sum(g => g.SelectedCount);

		public bool HasSelected => SelectedGroups.Any();

		public virtual void OnSelectionChanged(Action<string> additionalActionForChangedGroup = null)
		{
			RaisePropertyChanged(nameof(SelectedCount));
			RaisePropertyChanged(nameof(HasSelected));
			RaisePropertyChanged(nameof(SelectedGroups));

			// Only modified groups are handled; the callback gets each group's Name before the
			// group processes the change.
			foreach (var group in Groups.Where(x => x.IsModified))
			{
				additionalActionForChangedGroup?.Invoke(group.Name);
				group.OnSelectionChanged();
			}
		}

		private void ChangeVisibleItemsIsFavoriteSubscription(bool isSubscr = true)
		{
			foreach (var group in Groups)
			{
				if (isSubscr)
				{
					group.PropertyChanged += OnGroupPropertyChanged;
				}
				else
				{
					group.PropertyChanged -= OnGroupPropertyChanged;
				}
			}
		}

		protected virtual void OnGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
		{}

		public void NavigateTo(ParameterFilterGroupViewModel group)
		{
			// Matched by Id, so a group object from elsewhere still finds its counterpart here; an
			// unknown Id does nothing.
			var foundedModel = Groups.FirstOrDefault(x=>x.Id == group.Id);
			if (foundedModel == null)
			{
				return;
			}

			// SearchPanelViewModel has to be set before NavigateTo is called with a known group.
			SearchPanelViewModel.ExpandFiltersPanel();

			topCounter = 0;
			// Clearing the current position first means the move to the target starts from no
			// current item, even when the target was already current.
			VisibleGroups.MoveCurrentToPosition(-1);
			VisibleGroups.MoveCurrentTo(foundedModel);
		}
	}
}
