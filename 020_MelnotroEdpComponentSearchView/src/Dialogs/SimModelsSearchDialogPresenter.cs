/*
 * Presenter for the replace dialog, which searches either generic simulation components or local
 * simulation models. The constructor allows unmanaged sources, switches the view model into
 * sim-models mode and routes the view model's accept request to the presenter. It also allows
 * accepting only for exactly one non-null selected component and builds its help key. ShowModal
 * records the generic flag and default library name and sets the title to match. DoSearch uses
 * those fields to create sources, preselect a category and run the unmanaged replace search,
 * timing it for analytics before loading the remaining source contexts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf.Documentation;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Search.Common.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto.Dialogs;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.Views;

namespace Melnotro.Edp.ComponentSearch.View.Dialogs
{
    public class SimModelsSearchDialogPresenter : SearchDialogPresenterBase
    {
        private bool searchInGenericSimModels;
        private string defaultLibraryName;

        protected override string SettingsKeyFormat { get; } = DialogSettingsConstants.ReplcaDialogSettingKeyFormat;

        protected override string DefaultDialogName { get; } = "Replace Component";

        public SimModelsSearchDialogPresenter(ComponentSearchControl control, ComponentSearchViewModel viewModel, IInternalOptions options) 
            : base(control, viewModel)
        {
            options.IsOnlyManagedSources = false;
            viewModel.Mode = ComponentsPanelMode.SimModelsSearch;
            viewModel.DialogAcceptRequested += OnDialogAcceptRequested;
            viewModel.SelectedComponentsChanged += ViewModel_SelectedComponentsChanged;
            // Combines the view model's help server name with the fixed view name declared at the
            // bottom of the class.
            HelpKey = new HelpKey(viewModel.HelpServerName, HelpViewName);
        }

        protected override HelpKey HelpKey { get; }

        private void ViewModel_SelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents)
        {
            // ToList enumerates the selection once, so the count check and Single see the same
            // snapshot; a null selection stays null and disables accept.
            var components = selectedComponents?.ToList();
            if (components == null || components.Count != 1)
            {
                DialogModel.CanAccept = false;
                return;
            }

            var component = components.Single();
            // Even with exactly one item, that item can be null, which keeps accept disabled.
            DialogModel.CanAccept = component != null;
        }

        public SearchDialogResult ShowModal(string argDefaultLibraryName, bool argSearchInGenericSimModels)
        {
            searchInGenericSimModels = argSearchInGenericSimModels;
            defaultLibraryName = argDefaultLibraryName;
            DialogModel.Title = searchInGenericSimModels ? "Simulation Generic Components" : "Local Simulation Models";
            return ShowModalCore(false);
        }

        /// <summary>
        /// Being async void, it returns no task to its caller; control goes back to the caller at
        /// the first await while the search continues.
        /// </summary>
        protected override async void DoSearch()
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            using (var tracker = new PerformanceTracker(Dxp.Classes.PerformanceAnalytics.GetPerformanceScope(), "CS.UnmanagedReplace"))
            {
                ViewModel.SearchSourcesViewModel.CreateSourcesForSimModelsSearch(searchInGenericSimModels);
                ViewModel.SearchSourcesViewModel.CategoriesPanel.SelectUnmanagedCategoryByNameOrFirst(defaultLibraryName);
                ViewModel.SearchBoxViewModel.SearchKeywordFilter.FocusOnSearchText();
                RootCategoryContextViewModel context = ViewModel.SearchSourcesViewModel.GetCurrentSourceContext();
                if (context != null)
                {
                    try
                    {
                        // A failed search is shown as the context's error message instead of
                        // propagating, so the timing below still runs.
                        await context.SearchContextViewModel.SearchForUnmanagedReplaceAsync();
                    }
                    catch (Exception e)
                    {
                        context.SearchContextViewModel.ErrorMessage = e.GetErrorMessage();
                    }
                }

                // The measured time covers source creation, category selection and the search;
                // with no current context, only the setup time is recorded.
                stopWatch.Stop();
                tracker.Track((int)stopWatch.ElapsedMilliseconds);
            }

            // This runs after the tracker is disposed, so loading the other source contexts is
            // outside the tracked time; ConfigureAwait(false) lets the rest continue off the
            // captured context.
            await ViewModel.SearchSourcesViewModel.LoadNotExistingSourceContexts().ConfigureAwait(false);
        }

        private static readonly string HelpViewName = "SimModelsSearchDialog";
    }
}
