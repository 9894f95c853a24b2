/*
 * Decides which view models the PE stackup UI shows for one document, and tells listeners when
 * that set may have changed. GetViewModels maps a parent view model and a layout group name to
 * creators. Each creator pairs a predicate that recognizes a view model by its full view path with
 * a factory that builds a new one. The constructor subscribes to feature-set and selection
 * messages. Each handler drops messages meant for other documents, then raises
 * ViewModelCollectionChanged both as an event and as a messenger message, and Dispose removes the
 * same subscriptions.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Messages;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.PEStackup.UI.ViewModels;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.PEStackup.UI.Services
{
    public class PEViewLayoutProvider
        : IViewLayoutService
    {
        public PEViewLayoutProvider(IMessenger messenger, IDocumentViewModel documentViewModel)
        {
            Messenger = messenger;
            DocumentViewModel = documentViewModel;

            Messenger.Register<FeatureSetChangedMessage>(this, OnFeatureSetChangedMessage);
            Messenger.Register<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Register<SelectedLayerChangedMessage>(this, OnSelectedLayerChangedMessage);
            Messenger.Register<SelectedImpedanceProfileChangedMessage>(this, OnSelectedImpedanceProfileChangedMessage);
            Messenger.Register<SelectedTransmissionLineChangedMessage>(this, OnSelectedTransmissionLineChangedMessage);
            Messenger.Register<SelectedViaSpanChangedMessage>(this, OnSelectedViaSpanChangedMessage);
            Messenger.Register<SelectedDrillSpanChangedMessage>(this, OnSelectedDrillSpanChangedMessage);
        }

        /// <summary>
        /// Mirrors the constructor one for one, so any message type registered there needs a
        /// matching Unregister here with the same handler.
        /// </summary>
        public void Dispose()
        {
            Messenger.Unregister<FeatureSetChangedMessage>(this, OnFeatureSetChangedMessage);
            Messenger.Unregister<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Unregister<SelectedLayerChangedMessage>(this, OnSelectedLayerChangedMessage);
            Messenger.Unregister<SelectedImpedanceProfileChangedMessage>(this, OnSelectedImpedanceProfileChangedMessage);
            Messenger.Unregister<SelectedTransmissionLineChangedMessage>(this, OnSelectedTransmissionLineChangedMessage);
            Messenger.Unregister<SelectedViaSpanChangedMessage>(this, OnSelectedViaSpanChangedMessage);
            Messenger.Unregister<SelectedDrillSpanChangedMessage>(this, OnSelectedDrillSpanChangedMessage);
        }

        private IMessenger Messenger { get; }
        private IDocumentViewModel DocumentViewModel { get; }
        /// <summary>
        /// Read through DocumentViewModel on each access rather than stored.
        /// </summary>
        private IStackupDocumentInternal Document => DocumentViewModel.Document;

        /// <summary>
        /// Returns an empty list when the parent is neither of the two kinds handled below, or when
        /// the layout group is not one of the names listed for that kind.
        /// </summary>
        public IEnumerable<IViewModelCreator> GetViewModels(IViewModel? parentViewModel, string layoutGroup)
        {
            var viewModels = new List<IViewModelCreator>();

            switch (parentViewModel)
            {
                case DocumentViewModelBase documentViewModel:
                    switch (layoutGroup)
                    {
                        case "Main":
                        {
                            // The predicate matches a view model whose path is the document's path
                            // plus "Stackup", and the factory builds a new one for this document.
                            viewModels.Add(new ViewModelCreator<StackupMainViewModel>(vm =>
                                vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "Stackup"),
                                () => new StackupMainViewModel(documentViewModel)));
                            break;
                        }
                        case "MainSettings":
                        {
                            viewModels.Add(new ViewModelCreator<StackupSettingsViewModel>(vm =>
                                vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "StackupSettings"),
                                () => new StackupSettingsViewModel(documentViewModel)));
                            break;
                        }
                        case "LayerGridFooter":
                        {
                            // The footer summary appears only in dialog mode with a stack
                            // selected. These conditions are checked only when GetViewModels runs,
                            // so the selection handlers below raise a collection change to have
                            // them checked again.
                            if (documentViewModel.SelectedStack == null || !documentViewModel.IsDialogMode)
                                break;

                            // Its path is keyed by the selected stack's id through
                            // LayerStackViewModel.GetViewId, the same helper
                            // PELayerStackPropertiesGroupViewModel uses for its path.
                            viewModels.Add(new ViewModelCreator<LayerStackSummaryViewModel>(vm =>
                                vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, LayerStackViewModel.GetViewId(documentViewModel.SelectedStack.Id)),
                                () => new LayerStackSummaryViewModel(documentViewModel, documentViewModel.SelectedStack, false)));
                            break;
                        }
                        case "LayerStacks":
                        {
                            // The stacks list is offered only when the rigid-flex feature is in
                            // the document's active feature set and the view is in dialog mode. A
                            // change to the feature set reaches here again through
                            // OnFeatureSetChangedMessage.
                            if (!Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.RigidFlexFeature.Id) || !documentViewModel.IsDialogMode)
                                break;

                            viewModels.Add(new ViewModelCreator<LayerStacksViewModel>(
                                vm => vm.FullViewPath == ViewModelPath.Combine(documentViewModel.FullViewPath, "LayerStacks"),
                                () => new LayerStacksViewModel(documentViewModel)));
                            break;
                        }
                    }
                    break;

                case StackupMainViewModel stackupMainViewModel:
                    // Other layout groups under the stackup main view get nothing, and outside
                    // dialog mode the properties panel stays empty too.
                    if (layoutGroup == "PropertiesPanel"
                        && stackupMainViewModel.DocumentViewModel.IsDialogMode)
                    {
                        // Both lambdas read SelectedLayerId when they are invoked, so they see the
                        // selection current at that moment rather than the one current when
                        // GetViewModels ran.
                        viewModels.Add(new ViewModelCreator<LayerPropertiesGroupViewModel>(
                            vm => vm.FullViewPath ==
                                  LayerPropertiesGroupViewModel.GetFullViewPath(stackupMainViewModel,
                                      stackupMainViewModel.DocumentViewModel.SelectedLayerId),
                            () => new LayerPropertiesGroupViewModel(stackupMainViewModel,
                                stackupMainViewModel.DocumentViewModel.SelectedLayerId)));

                        // Uses the same path helper as the group's own constructor, so an existing
                        // group matches only if it was built for the currently selected stack id.
                        viewModels.Add(new ViewModelCreator<PELayerStackPropertiesGroupViewModel>(
                            vm => vm.FullViewPath ==
                                  PELayerStackPropertiesGroupViewModel.GetFullViewPath(stackupMainViewModel,
                                      stackupMainViewModel.DocumentViewModel.SelectedStackId),
                            () => new PELayerStackPropertiesGroupViewModel(stackupMainViewModel, stackupMainViewModel.DocumentViewModel.SelectedStackId)));
                    }
                    break;
            }
            return viewModels;
        }

        private void OnFeatureSetChangedMessage(FeatureSetChangedMessage message)
        {
            // Compared against this document's feature set manager, so feature set changes from
            // other documents are ignored.
            if (message.Sender != Document.FeatureSetManager)
                return;

            OnViewModelCollectionChanged();
        }

        private void OnSelectedStackChangedMessage(SelectedStackChangedMessage message)
        {
            // Selection messages carry a document id, and only those for this document cause a
            // refresh.
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged();
        }

        private void OnSelectedLayerChangedMessage(SelectedLayerChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged();
        }

        private void OnSelectedImpedanceProfileChangedMessage(SelectedImpedanceProfileChangedMessage message)
        {
            // Impedance profile, transmission line, via span and drill span selections feed no
            // condition in GetViewModels here, yet they still raise a full refresh.
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged();
        }

        private void OnSelectedTransmissionLineChangedMessage(SelectedTransmissionLineChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged();
        }
        private void OnSelectedViaSpanChangedMessage(SelectedViaSpanChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged();
        }
        private void OnSelectedDrillSpanChangedMessage(SelectedDrillSpanChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged();
        }

        public event EventHandler<ViewModelCollectionChangedEventArgs>? ViewModelCollectionChanged;

        /// <summary>
        /// With both arguments null, the change is reported without naming a parent view or a
        /// layout group, and every handler here calls it that way.
        /// </summary>
        protected virtual void OnViewModelCollectionChanged(string? parentViewFullPath = null, string? layoutGroup = null)
        {
            // Direct subscribers get the event first, then the same change goes out on the
            // messenger with this provider as sender.
            ViewModelCollectionChanged?.Invoke(this, new ViewModelCollectionChangedEventArgs(parentViewFullPath, layoutGroup));
            Messenger.Send(new ViewModelCollectionChangedMessage(this, parentViewFullPath, layoutGroup));
        }
    }
}
