/*
 * Decides which child view models appear under a document view model in each named layout group.
 * GetViewModels builds a fresh list of creators. Each creator pairs a test on a view model's full
 * path (the parent's path combined with a fixed id) with a factory that builds the view model from
 * the parent. Some groups are conditional: they depend on the current stackup (whether drill spans
 * exist, how many stacks there are) and on dialog mode. OnViewModelCollectionChanged announces
 * that a group should be queried again. It does this both through its own event and through the
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.UI.DefaultComponents.GenericStackupTechnology
{
    public class GenericViewLayoutProvider : IViewLayoutService, IDisposable
    {
        public GenericViewLayoutProvider(IMessenger messenger, IDocumentViewModel documentViewModel)
        {
            this.Messenger = messenger;
            this.DocumentViewModel = documentViewModel;
        }

        public void Dispose()
        {
            // Nothing to dispose here
        }

        private IMessenger Messenger { get; }
        private IDocumentViewModel DocumentViewModel { get; }

        /// <summary>
        /// Read through the view model on every access rather than cached, so the drill span and
        /// stack count checks see the document as it is when GetViewModels runs.
        /// </summary>
        private IStackupDocumentInternal Document => this.DocumentViewModel.Document;

        /// <summary>
        /// Returns an empty list when the parent is not a DocumentViewModelBase or the group name
        /// matches no case. Groups whose condition fails also return empty; for example,
        /// "LayerStacks" with a single stack yields no creators.
        /// </summary>
        public IEnumerable<IViewModelCreator> GetViewModels(IViewModel parentViewModel, string layoutGroup)
        {
            var viewModelCreators = new List<IViewModelCreator>();

            if (parentViewModel is DocumentViewModelBase documentViewModel)
            {
                switch (layoutGroup)
                {
                    case "Main":
                        // The factory lambdas capture documentViewModel, so each call to a factory
                        // builds a new view model bound to that parent.
                        viewModelCreators.Add(new ViewModelCreator<StackupMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "Stackup"),
                            () => new StackupMainViewModel(documentViewModel)));
                        viewModelCreators.Add(new ViewModelCreator<ImpedanceMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "Impedance"),
                            () => new ImpedanceMainViewModel(documentViewModel)));
                        viewModelCreators.Add(new ViewModelCreator<ViaSpansMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "ViaSpans"),
                            () => new ViaSpansMainViewModel(documentViewModel)));
                        viewModelCreators.Add(new ViewModelCreator<BoardMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "Board"),
                            () => new BoardMainViewModel(documentViewModel)));
                        // The drill span tab is offered only if at least one stack has at least
                        // one drill span. With no stacks at all, Any is false and the tab is left
                        // out.
                        if (this.Document.Stackup.Stacks.Any(
                            s => s.DrillSpans.Any()))
                        {
                            viewModelCreators.Add(new ViewModelCreator<DrillSpansMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "DrillSpans"),
                                () => new DrillSpansMainViewModel(documentViewModel)));
                        }
                        break;
                    case "MainSettings":
                        viewModelCreators.Add(new ViewModelCreator<StackupSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "StackupSettings"),
                            () => new StackupSettingsViewModel(documentViewModel)));
                        viewModelCreators.Add(new ViewModelCreator<ImpedanceSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "ImpedanceSettings"),
                            () => new ImpedanceSettingsViewModel(documentViewModel)));
                        viewModelCreators.Add(new ViewModelCreator<ViaSpansSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "ViaSpansSettings"),
                            () => new ViaSpansSettingsViewModel(documentViewModel)));
                        // The same drill span condition as in "Main", so the settings view is
                        // offered only alongside the main drill span view.
                        if (this.Document.Stackup.Stacks.Any(
                            s => s.DrillSpans.Any()))
                        {
                            viewModelCreators.Add(new ViewModelCreator<DrillSpansSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "DrillSpansSettings"),
                                () => new DrillSpansSettingsViewModel(documentViewModel)));
                        }
                        break;
                    case "LayerGridFooter":
                        // The footer summary needs both a selected stack and dialog mode. The
                        // factory reads SelectedStack when it is invoked, not when the list is
                        // built. If the selection changes in between, the new selection is used.
                        if (documentViewModel.SelectedStack != null && documentViewModel.IsDialogMode)
                        {
                            viewModelCreators.Add(new ViewModelCreator<LayerStackSummaryViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, LayerStackViewModel.GetViewId(documentViewModel.SelectedStack.Id)),
                                () => new LayerStackSummaryViewModel(documentViewModel, documentViewModel.SelectedStack, false)));
                        }
                        break;
                    case "LayerStacks":
                        // The stack list appears only for two or more stacks in dialog mode; a
                        // single stack gives nothing here.
                        if (this.Document.Stackup.Stacks.Count > 1 && documentViewModel.IsDialogMode)
                        {
                            viewModelCreators.Add(new ViewModelCreator<LayerStacksViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "LayerStacks"),
                                () => new LayerStacksViewModel(documentViewModel)));
                        }
                        break;
                    case "LibraryMain":
                        // Uses the same "Stackup" path id and view model type as the "Main" group,
                        // but offers no other views.
                        viewModelCreators.Add(new ViewModelCreator<StackupMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "Stackup"),
                            () => new StackupMainViewModel(documentViewModel)));
                        break;
                }
            }

            return viewModelCreators;
        }

        public event EventHandler<ViewModelCollectionChangedEventArgs> ViewModelCollectionChanged;

        /// <summary>Called when the collection of ViewModels, of a given layout group, relative to a given parent ViewModel is changed.</summary>
        /// <param name="parentViewFullPath">The parent path on which the VM collection relies on</param>
        /// <param name="layoutGroup">The changed layout group</param>
        protected virtual void OnViewModelCollectionChanged(string parentViewFullPath, string layoutGroup)
        {
            // The event is raised first, then the message is sent, so direct subscribers are
            // notified before messenger recipients.
            ViewModelCollectionChanged?.Invoke(this, new ViewModelCollectionChangedEventArgs(parentViewFullPath, layoutGroup));
            this.Messenger.Send(new ViewModelCollectionChangedMessage(this, parentViewFullPath, layoutGroup));
        }
    }

}
