/*
 * Supplies the child view models that a stackup document's UI should show, chosen by the parent
 * view model's runtime type and a named layout group. Each entry is a creator that pairs a
 * predicate, matching an existing view model by its FullViewPath, with a factory that builds a new
 * one. The result depends on state read at call time: active features, dialog mode and the current
 * stack, layer, impedance, transmission-line, via-span and drill-span selections. The constructor
 * subscribes to feature-set and selection messages, and Dispose removes those subscriptions. When
 * a relevant message for this document arrives, the class raises ViewModelCollectionChanged and
 * also broadcasts a ViewModelCollectionChangedMessage, both with a null path and group.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.StandardStackup.Component.Configuration;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.ViewModels;
using Melnotro.LayerStackManager.StandardStackup.UI.ViewModels;

namespace Melnotro.LayerStackManager.StandardStackup.UI.Services
{
    /// <summary>
    /// Reports changes in two ways at once, through the ViewModelCollectionChanged event and
    /// through the messenger, so listeners can use either.
    /// </summary>
    public class StandardViewLayoutProvider : IViewLayoutService, IDisposable
    {
        #region --- Constructors ---
        /// <summary>
        /// Subscriptions begin here, so the instance receives messages as soon as it is built.
        /// Neither argument is checked for null; a null messenger fails on the first Register call.
        /// </summary>
        public StandardViewLayoutProvider(IMessenger messenger, IDocumentViewModel documentViewModel)
        {
            Messenger = messenger;
            DocumentViewModel = documentViewModel;

            // Register for Feature messages.

            Messenger.Register<FeatureSetChangedMessage>(this, OnFeatureSetChangedMessage);

            // The selection handlers all filter by DocumentId, so selection changes in other
            // documents sharing this messenger do not raise a refresh.
            Messenger.Register<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Register<SelectedLayerChangedMessage>(this, OnSelectedLayerChangedMessage);
            Messenger.Register<SelectedImpedanceProfileChangedMessage>(this, OnSelectedImpedanceProfileChangedMessage);
            Messenger.Register<SelectedTransmissionLineChangedMessage>(this, OnSelectedTransmissionLineChangedMessage);
            Messenger.Register<SelectedViaSpanChangedMessage>(this, OnSelectedViaSpanChangedMessage);
            Messenger.Register<SelectedDrillSpanChangedMessage>(this, OnSelectedDrillSpanChangedMessage);
        }

        /// <summary>
        /// Each Register in the constructor needs a matching Unregister here with the same message
        /// type and handler. Otherwise the messenger keeps delivering that message to this instance
        /// after disposal.
        /// </summary>
        public void Dispose()
        {
            // Unregister from Feature messages.

            Messenger.Unregister<FeatureSetChangedMessage>(this, OnFeatureSetChangedMessage);

            Messenger.Unregister<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Unregister<SelectedLayerChangedMessage>(this, OnSelectedLayerChangedMessage);
            Messenger.Unregister<SelectedImpedanceProfileChangedMessage>(this, OnSelectedImpedanceProfileChangedMessage);
            Messenger.Unregister<SelectedTransmissionLineChangedMessage>(this, OnSelectedTransmissionLineChangedMessage);
            Messenger.Unregister<SelectedViaSpanChangedMessage>(this, OnSelectedViaSpanChangedMessage);
            Messenger.Unregister<SelectedDrillSpanChangedMessage>(this, OnSelectedDrillSpanChangedMessage);
        }
        #endregion

        #region --- Services ---
        private IMessenger Messenger { get; }

        private IDocumentViewModel DocumentViewModel { get; }
        /// <summary>
        /// Read through DocumentViewModel on every access rather than cached, so every check uses
        /// whatever Document the view model holds at that moment.
        /// </summary>
        private IStackupDocumentInternal Document => DocumentViewModel.Document;
        #endregion

        #region --- Implementation ---
        /// <summary>
        /// Builds a new list on every call. A parent type or layout group with no matching case
        /// gives an empty list, not null. Type patterns are tested in order and the first match
        /// wins, so the order of the cases matters if any of these parent types derive from one
        /// another.
        /// </summary>
        public IEnumerable<IViewModelCreator> GetViewModels(IViewModel parentViewModel, string layoutGroup)
        {
            var viewModels = new List<IViewModelCreator>();

            switch (parentViewModel)
            {
                case DocumentViewModelBase parentDocumentViewModelBase:
                {
                    switch (layoutGroup)
                    {
                        case "Main":
                        {
                            // Each predicate combines the parent's FullViewPath with a fixed
                            // segment ("Stackup" here) and compares it with a candidate's path.
                            // The factory is used when no existing view model has that path. Both
                            // lambdas capture the parent, not its path, so the path is read when
                            // they run.
                            viewModels.Add(new ViewModelCreator<StackupMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "Stackup"), () => new StackupMainViewModel(parentDocumentViewModelBase)));
                            viewModels.Add(new ViewModelCreator<ImpedanceMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "Impedance"), () => new ImpedanceMainViewModel(parentDocumentViewModelBase)));
                            viewModels.Add(new ViewModelCreator<ViaSpansMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "ViaSpans"), () => new ViaSpansMainViewModel(parentDocumentViewModelBase)));
                            viewModels.Add(new ViewModelCreator<BoardMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "Board"), () => new BoardMainViewModel(parentDocumentViewModelBase)));
                            // The drill-spans tab is listed only while the back-drills feature is
                            // active. A change to the feature set raises a refresh through
                            // OnFeatureSetChangedMessage, so the list can be requested again.
                            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.BackDrillsFeature.Id))
                            {
                                viewModels.Add(new ViewModelCreator<DrillSpansMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "DrillSpans"), () => new DrillSpansMainViewModel(parentDocumentViewModelBase)));
                            }
                            break;
                        }

                        // The library layout shows only the stackup view, using the same path
                        // segment as in "Main".
                        case "LibraryMain":
                        {
                            viewModels.Add(new ViewModelCreator<StackupMainViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "Stackup"), () => new StackupMainViewModel(parentDocumentViewModelBase)));
                            break;
                        }

                        // Settings views follow the same layout as "Main", minus a board entry,
                        // with the drill-spans settings again gated on the back-drills feature.
                        case "MainSettings":
                        {
                            viewModels.Add(new ViewModelCreator<StackupSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "StackupSettings"), () => new StackupSettingsViewModel(parentDocumentViewModelBase)));
                            viewModels.Add(new ViewModelCreator<ImpedanceSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "ImpedanceSettings"), () => new ImpedanceSettingsViewModel(parentDocumentViewModelBase)));
                            viewModels.Add(new ViewModelCreator<ViaSpansSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "ViaSpansSettings"), () => new ViaSpansSettingsViewModel(parentDocumentViewModelBase)));
                            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.BackDrillsFeature.Id))
                            {
                                viewModels.Add(new ViewModelCreator<DrillSpansSettingsViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "DrillSpansSettings"), () => new DrillSpansSettingsViewModel(parentDocumentViewModelBase)));
                            }
                            break;
                        }

                        case "LayerGridFooter":
                        {
                            // SelectedStack must be non-null here because both lambdas dereference
                            // its Id. The lambdas read SelectedStack again when they run, not when
                            // the creator is built.
                            if ((parentDocumentViewModelBase.SelectedStack != null) && parentDocumentViewModelBase.IsDialogMode)
                            {
                                // The path comes from the selected stack's id, so a different
                                // stack selection gives a different path. That means a new summary
                                // view model is needed for each stack.
                                viewModels.Add(new ViewModelCreator<LayerStackSummaryViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, LayerStackViewModel.GetViewId(parentDocumentViewModelBase.SelectedStack.Id)), () => new LayerStackSummaryViewModel(parentDocumentViewModelBase, parentDocumentViewModelBase.SelectedStack, false)));
                            }
                            break;
                        }

                        case "LayerStacks":
                        {
                            // Fully qualified because the imported StandardStackup
                            // FeatureDescriptors is a different class. Both the rigid-flex feature
                            // and dialog mode are required.
                            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors.RigidFlexFeature.Id) && parentDocumentViewModelBase.IsDialogMode)
                            {
                                viewModels.Add(new ViewModelCreator<LayerStacksViewModel>(vm => vm.FullViewPath == ViewModelPath.Combine(parentDocumentViewModelBase.FullViewPath, "LayerStacks"), () => new LayerStacksViewModel(parentDocumentViewModelBase)));
                            }
                            break;
                        }
                    }
                    break;
                }

                // For the stackup view, only "PropertiesPanel" produces anything, and only in
                // dialog mode. Other groups return an empty list.
                case StackupMainViewModel parentStackupMainViewModel:
                {
                    if (layoutGroup == "PropertiesPanel")
                    {
                        if (parentStackupMainViewModel.DocumentViewModel.IsDialogMode)
                        {
                            // Selection ids are read from the document view model when the lambdas
                            // run. A SelectedLayerChangedMessage or SelectedStackChangedMessage
                            // raises a refresh, so a new path can be matched against the current
                            // selection.
                            viewModels.Add(new ViewModelCreator<LayerPropertiesGroupViewModel>(vm => vm.FullViewPath == LayerPropertiesGroupViewModel.GetFullViewPath(parentStackupMainViewModel, parentStackupMainViewModel.DocumentViewModel.SelectedLayerId), () => new LayerPropertiesGroupViewModel(parentStackupMainViewModel, parentStackupMainViewModel.DocumentViewModel.SelectedLayerId)));
                            viewModels.Add(new ViewModelCreator<LayerStackPropertiesGroupViewModel>(vm => vm.FullViewPath == LayerStackPropertiesGroupViewModel.GetFullViewPath(parentStackupMainViewModel, parentStackupMainViewModel.DocumentViewModel.SelectedStackId), () => new LayerStackPropertiesGroupViewModel(parentStackupMainViewModel, parentStackupMainViewModel.DocumentViewModel.SelectedStackId)));
                        }
                    }
                    break;
                }

                case ImpedanceMainViewModel parentImpedanceMainViewModel:
                {
                    if (layoutGroup == "PropertiesPanel")
                    {
                        if (parentImpedanceMainViewModel.DocumentViewModel.IsDialogMode)
                        {
                            // With no transmission line selected, ?.Id yields null. That null is
                            // passed to both GetFullViewPath and the constructor instead of
                            // skipping the entry.
                            viewModels.Add(new ViewModelCreator<TransmissionLinePropertiesGroupViewModel>(vm => vm.FullViewPath == TransmissionLinePropertiesGroupViewModel.GetFullViewPath(parentImpedanceMainViewModel, parentImpedanceMainViewModel.DocumentViewModel.SelectedActualTransmissionLine?.Id), () => new TransmissionLinePropertiesGroupViewModel(parentImpedanceMainViewModel, parentImpedanceMainViewModel.DocumentViewModel.SelectedActualTransmissionLine?.Id)));
                            viewModels.Add(new ViewModelCreator<ImpedanceProfilePropertiesGroupViewModel>(vm => vm.FullViewPath == ImpedanceProfilePropertiesGroupViewModel.GetFullViewPath(parentImpedanceMainViewModel, parentImpedanceMainViewModel.DocumentViewModel.SelectedImpedanceProfileId), () => new ImpedanceProfilePropertiesGroupViewModel(parentImpedanceMainViewModel, parentImpedanceMainViewModel.DocumentViewModel.SelectedImpedanceProfileId)));
                        }
                    }
                    break;
                }

                case ViaSpansMainViewModel parentViaSpansMainViewModel:
                {
                    if (layoutGroup == "PropertiesPanel")
                    {
                        if (parentViaSpansMainViewModel.DocumentViewModel.IsDialogMode)
                        {
                            // The via-span and drill-span cases below follow the same pattern,
                            // each with one properties group keyed by the selected span id.
                            viewModels.Add(new ViewModelCreator<ViaSpanPropertiesGroupViewModel>(vm => vm.FullViewPath == ViaSpanPropertiesGroupViewModel.GetFullViewPath(parentViaSpansMainViewModel, parentViaSpansMainViewModel.DocumentViewModel.SelectedViaSpanId), () => new ViaSpanPropertiesGroupViewModel(parentViaSpansMainViewModel, parentViaSpansMainViewModel.DocumentViewModel.SelectedViaSpanId)));
                        }
                    }
                    break;
                }

                case DrillSpansMainViewModel parentDrillSpansMainViewModel:
                {
                    if (layoutGroup == "PropertiesPanel")
                    {
                        if (parentDrillSpansMainViewModel.DocumentViewModel.IsDialogMode)
                        {
                            viewModels.Add(new ViewModelCreator<DrillSpanPropertiesGroupViewModel>(vm => vm.FullViewPath == DrillSpanPropertiesGroupViewModel.GetFullViewPath(parentDrillSpansMainViewModel, parentDrillSpansMainViewModel.DocumentViewModel.SelectedDrillSpanId), () => new DrillSpanPropertiesGroupViewModel(parentDrillSpansMainViewModel, parentDrillSpansMainViewModel.DocumentViewModel.SelectedDrillSpanId)));
                        }
                    }
                    break;
                }
            }

            // The list is returned through IEnumerable, so callers see the entries in the order
            // they were added.
            return viewModels;
        }
        #endregion

        #region --- Message Handling ---
        /// <summary>
        /// Ignores feature-set messages from any sender other than this document's
        /// FeatureSetManager.
        /// </summary>
        private void OnFeatureSetChangedMessage(FeatureSetChangedMessage message)
        {
            if (message.Sender != Document.FeatureSetManager)
                return;

            // A null path and group give no detail about which layout changed; listeners get only
            // a general signal.
            OnViewModelCollectionChanged(null, null);
        }

        /// <summary>
        /// Messages for other documents are ignored by comparing DocumentId with this document's.
        /// </summary>
        private void OnSelectedStackChangedMessage(SelectedStackChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged(null, null);
        }

        private void OnSelectedLayerChangedMessage(SelectedLayerChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged(null, null);
        }

        private void OnSelectedImpedanceProfileChangedMessage(SelectedImpedanceProfileChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged(null, null);
        }

        private void OnSelectedTransmissionLineChangedMessage(SelectedTransmissionLineChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged(null, null);
        }

        private void OnSelectedViaSpanChangedMessage(SelectedViaSpanChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged(null, null);
        }

        private void OnSelectedDrillSpanChangedMessage(SelectedDrillSpanChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            OnViewModelCollectionChanged(null, null);
        }
        #endregion

        #region --- Event Handling ---
        /// <summary>
        /// Raised for every change this class reports, after the filters in the message handlers
        /// pass.
        /// </summary>
        public event EventHandler<ViewModelCollectionChangedEventArgs> ViewModelCollectionChanged;

        /// <summary>
        /// The event is raised first and the messenger message is sent second. An override that
        /// does not call the base stops both notifications.
        /// </summary>
        protected virtual void OnViewModelCollectionChanged(string parentViewFullPath, string layoutGroup)
        {
            ViewModelCollectionChanged?.Invoke(this, new ViewModelCollectionChangedEventArgs(parentViewFullPath, layoutGroup));

            // Listeners can tell this provider's messages apart because the message carries this
            // instance as its first argument.
            Messenger.Send(new ViewModelCollectionChangedMessage(this, parentViewFullPath, layoutGroup));
        }
        #endregion
    }
}
