/*
 * Base class for view models that sit inside a document view. Every child resolves to one shared
 * document view model, whether it is built from that view model directly or from another child.
 * Undoable source updates and update-from-source scopes are passed to that shared view model.
 * Handlers registered on the messenger drop messages for other documents. For the rest, they raise
 * change notifications for the computed flags, which read live document and selection state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ImpedanceCalculator.Abstractions;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.MaterialLibrary;
using JetBrains.Annotations;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public abstract class DocumentViewChildViewModelBase : ViewModelBase, IDocumentViewChildViewModel
    {
        /// <summary>
        /// Lazy defers the virtual CreateGridSettingsProvider call until GridSettingsIdProvider is
        /// first read, instead of running it inside the constructor.
        /// </summary>
        private Lazy<IEntityGridSettingsIdProvider> gridSettingsIdProvider;

        public DocumentViewChildViewModelBase([NotNull] DocumentViewModelBase documentViewModel):
            base(documentViewModel.DocumentUIContainer, documentViewModel)
        {
            DocumentViewModel = documentViewModel;
            gridSettingsIdProvider = new Lazy<IEntityGridSettingsIdProvider>(CreateGridSettingsProvider);
        }

        /// <summary>
        /// A nested child copies its parent's DocumentViewModel, so every level of a child chain
        /// shares the same document view model while the parent is passed to the base as the direct
        /// parent.
        /// </summary>
        public DocumentViewChildViewModelBase([NotNull] DocumentViewChildViewModelBase parentViewModel):
            base(parentViewModel.DocumentViewModel.DocumentUIContainer, parentViewModel)
        {
            DocumentViewModel = parentViewModel.DocumentViewModel;
            gridSettingsIdProvider = new Lazy<IEntityGridSettingsIdProvider>(CreateGridSettingsProvider);
        }

        public DocumentViewModelBase DocumentViewModel { get; }
        IDocumentViewModel IDocumentViewChildViewModel.DocumentViewModel => DocumentViewModel;

        /// <summary>
        /// Defaults to the runtime type name; derived views can override it with a readable label.
        /// </summary>
        public virtual string ViewDisplayName => GetType().Name;

        public IStackupDocumentInternal Document => DocumentViewModel.Document;

        public IMaterialLibrary MaterialLibrary => Document.MaterialLibrary;

        public bool IsViewVisible => GetIsViewVisible();

        /// <summary>
        /// When the "Board" part is selected, only the view whose ViewId is "Board" is visible;
        /// otherwise every view except "Board" is. Example: selected part "Board", ViewId "Layers"
        /// gives false.
        /// </summary>
        private bool GetIsViewVisible()
        {
            if (DocumentViewModel.SelectedDocumentPartViewId == "Board")
            {
                return this.ViewId == "Board";
            }
            else
            {
                return this.ViewId != "Board";
            }
        }

        /// <summary>
        /// True only when no stack id is selected and no blank section is selected. It is
        /// recomputed on every read, so both the stack and the section handlers notify it.
        /// </summary>
        public bool IsLayerStackNotSelected => !DocumentViewModel.SelectedStackId.HasValue && !DocumentViewModel.IsSelectedBlankSection;

        public IEntityGridSettingsIdProvider GridSettingsIdProvider => gridSettingsIdProvider.Value;

        [NotNull]
        protected virtual IEntityGridSettingsIdProvider CreateGridSettingsProvider()
        {
            return new LayerGridSettingsIdProvider(FullViewPath);
        }

        /// <summary>
        /// Each Register here is paired with an Unregister of the same handler in
        /// UnsubscribeMessenger; a handler added to one must be added to the other.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            Messenger.Register<DocumentFeatureSetChangedMessage>(this, OnDocumentFeatureSetChangedMessage);
            Messenger.Register<DocumentValidationResultChangedMessage>(this, OnDocumentValidationResultChangedMessage);
            Messenger.Register<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Register<SelectedSectionChangedMessage>(this, OnSelectedSectionChangedMessage);
            Messenger.Register<SelectedDocumentPartChangedMessage>(this, this.OnSelectedPartChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<DocumentFeatureSetChangedMessage>(this, OnDocumentFeatureSetChangedMessage);
            Messenger.Unregister<DocumentValidationResultChangedMessage>(this, OnDocumentValidationResultChangedMessage);
            Messenger.Unregister<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Unregister<SelectedSectionChangedMessage>(this, OnSelectedSectionChangedMessage);
            Messenger.Unregister<SelectedDocumentPartChangedMessage>(this, this.OnSelectedPartChangedMessage);
        }

        private void OnDocumentFeatureSetChangedMessage(DocumentFeatureSetChangedMessage message)
        {
            // Each handler compares the message's DocumentId with this document's id and ignores
            // messages for other documents.
            if (message.DocumentId == ((IStackupDocumentData)Document).DocumentId)
            {
                // Both flags are computed from the active feature set on each read, so the change
                // has to be announced to bindings here.
                NotifyPropertyChanged(() => IsPrintedType);
                NotifyPropertyChanged(() => IsRigidFlex);
            }
        }
        private void OnSelectedPartChangedMessage(SelectedDocumentPartChangedMessage message)
        {
            if (message.DocumentId == ((IStackupDocumentData)Document).DocumentId)
            {
                NotifyPropertyChanged(() => IsViewVisible);
            }
        }

        private void OnSelectedSectionChangedMessage(SelectedSectionChangedMessage message)
        {
            if (message.DocumentId == ((IStackupDocumentData)Document).DocumentId)
            {
                NotifyPropertyChanged(() => IsLayerStackNotSelected);
            }
        }

        private void OnSelectedStackChangedMessage(SelectedStackChangedMessage message)
        {
            if (message.DocumentId == ((IStackupDocumentData)Document).DocumentId)
            {
                NotifyPropertyChanged(() => IsLayerStackNotSelected);
            }
        }

        private void OnDocumentValidationResultChangedMessage(DocumentValidationResultChangedMessage message)
        {
            if (message.DocumentId == ((IStackupDocumentData)Document).DocumentId)
            {
                // A validation change for this document triggers a recomputation of the overall
                // validation result.
                this.ValidationManager.UpdateOverallValidationResult();
            }
        }

        /// <summary>
        /// False when the document, its feature set manager or the active feature set is null.
        /// Otherwise it is true only if the active set contains the printed electronics feature id.
        /// </summary>
        public bool IsPrintedType => Document?.FeatureSetManager?.ActiveFeatureSet != null && Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.PrintedElectronicsStackupFeature.Id);

        public bool IsRigidFlex => Document?.FeatureSetManager?.ActiveFeatureSet != null && Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.RigidFlexFeature.Id);

        /// <summary>
        /// Scopes and source updates go to the document view model, so nesting and undo recording
        /// are shared by all of its children.
        /// </summary>
        protected override NestedScope NewUpdateFromSourceScope()
        {
            return DocumentViewModel.NewUpdateFromSourceScope();
        }

        protected override void UpdateSource([CanBeNull] string actionName, [NotNull] Action updateAction, Action<Exception> onErrorAction = null, bool skipUndoRecord = false)
        {
            DocumentViewModel.UpdateSource(actionName, updateAction, onErrorAction, skipUndoRecord);
        }
    }
}
