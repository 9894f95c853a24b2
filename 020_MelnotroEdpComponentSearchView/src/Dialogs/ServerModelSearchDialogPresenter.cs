/*
 * Presenter for a modal dialog that picks one server model of a given kind. The constructor limits
 * sources to managed ones and puts the view model into server-models mode. It also allows
 * accepting only while exactly one component is selected. ShowModal stores the model kind,
 * DoSearch builds sources for that kind and starts a search, and SetDialogResult writes the
 * selected component's managed id into the result or marks it unsuccessful.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf.Documentation;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Search.Common.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto.Dialogs;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.Views;

namespace Melnotro.Edp.ComponentSearch.View.Dialogs
{
    public class ServerModelSearchDialogPresenter: SearchDialogPresenterBase
    {
        protected override string DefaultDialogName { get; } = "Models Search";

        public ServerModelSearchDialogPresenter(ComponentSearchControl control, ComponentSearchViewModel viewModel, IInternalOptions options)
            : base(control, viewModel)
        {
            options.IsOnlyManagedSources = true;
            viewModel.Mode = ComponentsPanelMode.ServerModelsSearch;
            viewModel.SelectedComponentsChanged += ViewModel_SelectedComponentsChanged;
        }

        protected override HelpKey HelpKey { get; }
        protected override string SettingsKeyFormat { get; }

        /// <summary>
        /// A null selection makes Count() null, which is not equal to 1, so accept is disabled;
        /// zero or two selected items disable it as well.
        /// </summary>
        private void ViewModel_SelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents) => 
            DialogModel.CanAccept = selectedComponents?.Count() == 1;

        /// <summary>
        /// The kind is stored before the dialog opens because DoSearch builds its sources from this
        /// field.
        /// </summary>
        public SearchDialogResult ShowModal(ModelKind modelKind)
        {
            this.modelKind = modelKind;
            return ShowModalCore(false);
        }

        protected override void DoSearch()
        {
            ViewModel.SearchSourcesViewModel.CreateSourcesForModelsSearch(modelKind);
            // When there is no current source context, the null-conditional skips the search; the
            // empty string is only the command parameter.
            ViewModel.SearchSourcesViewModel.GetCurrentSourceContext()?.SearchContextViewModel.StartSearchCommand.Execute(string.Empty);
        }

        protected override void SetDialogResult(bool returnRevision, SearchDialogResult dialogResult)
        {
            ComponentViewModel selectedComponent = GetSelectedComponent();
            if (selectedComponent == null)
            {
                dialogResult.IsSuccess = false;
                return;
            }

            // Only the managed id is written on success; IsSuccess keeps whatever value the result
            // already had.
            dialogResult.ManagedComponent = selectedComponent.GetManagedId();
        }

        private ModelKind modelKind;
    }
}
