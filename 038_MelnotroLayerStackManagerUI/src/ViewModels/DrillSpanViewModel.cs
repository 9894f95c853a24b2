/*
 * Keeps a two-way view of one drill span. UpdateFromSourceCore copies the source span's values
 * into notifying properties, and the setters of CustomName, Type, IsSymmetric, StartLayerId and
 * StopLayerId send edits back to the document's drill span editor through UpdateSourceDrillSpan.
 * Refreshes are driven by messenger subscriptions: an aggregated message for the same document
 * triggers UpdateFromSource when it carries stack, layer, drill span or stackup-changed messages,
 * or when a forced refresh is pending. A ForceUpdateMessage only sets a flag. The next refresh
 * re-raises notifications for the type and layer ids on the dispatcher and then clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using System.Windows;
using System.Windows.Threading;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Properties;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpanViewModel : DocumentViewChildViewModelBase, IDrillSpanData
    {
        /// <summary>
        /// Prefix of every id built by GetViewId.
        /// </summary>
        public const string CViewId = @"DrillSpan";

        /// <summary>
        /// Kept so that each refresh can notify the parent when it implements
        /// IIntegrationDataSource.
        /// </summary>
        private DocumentViewChildViewModelBase parentViewModel;
        private string name;
        private DrillSpanType type;
        private bool isSymmetric;
        private string displayName;
        private Guid? startLayerId;
        private Guid? stopLayerId;
        private bool canEdit;
        private string canNotBeSymmetricReason;
        private bool canBeSymmetric;
        private int? startLayerIndex;
        private int? stopLayerIndex;
        private bool isSelected;
        private bool isFirst;
        private bool isLast;
        private bool isSymmetricOverlapped;
        private int? viaStartLayerIndex;
        private int? viaStopLayerIndex;
        /// <summary>
        /// Set by OnForceUpdateMessage and cleared by ForceUpdateLayersId; while it is set,
        /// IsForseUpdateRequired stays true.
        /// </summary>
        private bool forceUpdate;

        /// <summary>
        /// Gets a view id for the given <paramref name="drillSpanId"/>.
        /// </summary>
        /// <param name="drillSpanId">The drill span id to be used.</param>
        /// <returns>For example: DrillSpan.1231231-123123123-123123123</returns>
        public static string GetViewId(DrillSpanId? drillSpanId)
        {
            // A null id gives "DrillSpan.(Null)"; any other id is joined to the prefix with a dot.
            if (!drillSpanId.HasValue)
            {
                return CViewId + ".(Null)";
            }

            return CViewId + "." + drillSpanId;
        }

        /// <summary>
        /// This instance is never replaced; UpdateAvailableDrillTypesFromSource only synchronizes
        /// its items.
        /// </summary>
        public ObservableCollection<DrillSpanTypeItem> AvailableDrillTypes { get; } = new ObservableCollection<DrillSpanTypeItem>();
        /// <summary>
        /// This instance is never replaced; UpdateAvailableStartStopLayersFromSource only
        /// synchronizes its items.
        /// </summary>
        public ObservableCollection<DrillSpanStartStopLayerViewModel> AvailableDrillSpanStartStopLayers { get; } = new ObservableCollection<DrillSpanStartStopLayerViewModel>();

        public DrillSpanViewModel(DocumentViewChildViewModelBase documentChildViewModel, IDrillSpan drillSpan)
            : base(documentChildViewModel)
        {
            parentViewModel = documentChildViewModel;
            SourceDrillSpan = drillSpan;
            // The source span becomes the external validation target, which matches
            // ExternalValidateCore returning the document's annotations for that span.
            ValidationManager.ExternalValidationTarget = SourceDrillSpan;
        }

        public override string ViewId => GetViewId(SourceDrillSpan.DrillSpanId);

        public IDrillSpan SourceDrillSpan { get; }
        public Guid Id => SourceDrillSpan.Id;
        public DrillSpanId DrillSpanId => SourceDrillSpan.DrillSpanId;
        public string AutoName => SourceDrillSpan.AutoName;

        /// <summary>
        /// Returns null when the document has no services.
        /// </summary>
        private IStackupInfoService StackupInfoService => Document.DocumentServices?.StackupInfoService;
        /// <summary>
        /// Returns null when the document has no editor. UpdateSourceDrillSpan reaches the editor
        /// through DocumentServices instead.
        /// </summary>
        private IDrillSpanEditorInternal DrillSpanEditor => Document.DocumentEditor?.DrillSpanEditor;

        public string CustomName
        {
            get { return name; }
            // Each editable property follows one pattern: once the value is set and notified,
            // UpdateSourceDrillSpan passes this whole view model to the editor.
            set { this.SetAndNotify(ref name, value, propertyName: nameof(CustomName), postSetAction: UpdateSourceDrillSpan); }
        }

        public DrillSpanType Type
        {
            get { return type; }
            set { this.SetAndNotify(ref type, value, propertyName: nameof(Type), postSetAction: UpdateSourceDrillSpan); }
        }

        public bool IsSymmetric
        {
            get { return isSymmetric; }
            set { this.SetAndNotify(ref isSymmetric, value, propertyName: nameof(IsSymmetric), postSetAction: UpdateSourceDrillSpan); }
        }

        public string DisplayName
        {
            get { return displayName; }
            // Has no setter outside the class; each refresh fills it from the stackup info
            // service.
            private set { this.SetAndNotify(ref displayName, value); }
        }

        public Guid? StartLayerId
        {
            get { return startLayerId; }
            set { this.SetAndNotify(ref startLayerId, value, propertyName: nameof(StartLayerId), postSetAction: UpdateSourceDrillSpan); }
        }

        public Guid? StopLayerId
        {
            get { return stopLayerId; }
            set { this.SetAndNotify(ref stopLayerId, value, propertyName: nameof(StopLayerId), postSetAction: UpdateSourceDrillSpan); }
        }

        public bool CanEdit
        {
            get { return canEdit; }
            // False when no editor exists; otherwise the editor decides for this span's stack.
            private set { this.SetAndNotify(ref canEdit, value); }
        }

        public string CanNotBeSymmetricReason
        {
            get { return canNotBeSymmetricReason; }
            // Set together with CanBeSymmetric from the editor's out parameter.
            private set { this.SetAndNotify(ref canNotBeSymmetricReason, value); }
        }

        public bool CanBeSymmetric
        {
            get { return canBeSymmetric; }
            private set { this.SetAndNotify(ref canBeSymmetric, value); }
        }

        public int? StartLayerIndex
        {
            get { return startLayerIndex; }
            // The master layer index within the stack, resolved from the layer id. It is only
            // refreshed when stack info is found.
            private set { this.SetAndNotify(ref startLayerIndex, value); }
        }

        public int? StopLayerIndex
        {
            get { return stopLayerIndex; }
            private set { this.SetAndNotify(ref stopLayerIndex, value); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { this.SetAndNotify(ref isSelected, value); }
        }

        public bool IsFirst
        {
            get { return isFirst; }
            // Refresh sets IsFirst and IsLast by reference comparison with the stack's first and
            // last drill spans.
            set { this.SetAndNotify(ref isFirst, value); }
        }

        public bool IsLast
        {
            get { return isLast; }
            set { this.SetAndNotify(ref isLast, value); }
        }

        public bool IsSymmetricOverlapped
        {
            get { return isSymmetricOverlapped; }
            // True only when the source span is symmetric and its mirrored span overlaps it.
            private set { this.SetAndNotify(ref isSymmetricOverlapped, value); }
        }

        public int? ViaStartLayerIndex
        {
            get { return viaStartLayerIndex; }
            // The index range of the via span that the editor reports for this drill span.
            private set { this.SetAndNotify(ref viaStartLayerIndex, value); }
        }

        public int? ViaStopLayerIndex
        {
            get { return viaStopLayerIndex; }
            private set { this.SetAndNotify(ref viaStopLayerIndex, value); }
        }

        protected override void SubscribeMessenger()
        {
            // The handlers registered here must match the ones UnsubscribeMessenger removes.
            base.SubscribeMessenger();

            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<ForceUpdateMessage>(this, OnForceUpdateMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<ForceUpdateMessage>(this, OnForceUpdateMessage);
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            // Messages for other documents are ignored.
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // IsForseUpdateRequired also forces a refresh when this view's type or layer ids
            // differ from the source, even if the message has none of the listed kinds.
            if (message.HasStackMessages
                    || message.HasLayerMessages
                    || message.HasDrillSpanMessages
                    || message.GetMessages<StackupChangedMessage>().Any()
                    || IsForseUpdateRequired)
            {
                UpdateFromSource();
            }
        }

        /// <summary>
        /// Only raises the flag. Because IsForseUpdateRequired then returns true, the next
        /// aggregated message for this document refreshes the view.
        /// </summary>
        private void OnForceUpdateMessage(ForceUpdateMessage obj) { forceUpdate = true; }
        private bool IsValidSourceObject()
        {
            // A span the stackup no longer holds counts as invalid, and the refresh and list
            // updates return early for it.
            return Document.Stackup.GetDrillSpan(SourceDrillSpan.DrillSpanId) != null;
        }

        public bool IsForseUpdateRequired
        {
            get
            {
                // Example: if the source Type changed but this view still holds the old Type,
                // spanVoid is true and a refresh is forced even without the flag.
                bool spanVoid = StartLayerId != SourceDrillSpan.StartLayerId || StopLayerId != SourceDrillSpan.StopLayerId || Type != SourceDrillSpan.Type;
                return spanVoid || forceUpdate;
            }
        }

        protected async override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            // The base refresh runs even when the span is no longer valid.
            if (!IsValidSourceObject())
            {
                return;
            }

            // The lists are synchronized before the values are copied, so every combobox already
            // holds an item for the incoming Type and layer ids.
            UpdateAvailableDrillTypesFromSource();
            UpdateAvailableStartStopLayersFromSource();

            // Read before the properties are overwritten, because copying from the source makes
            // spanVoid false.
            bool isForceRequired = IsForseUpdateRequired;

            CustomName = SourceDrillSpan.CustomName;
            DisplayName = Document.StackupInfoService.GetDrillSpanDisplayName(SourceDrillSpan.DrillSpanId);

            Type = SourceDrillSpan.Type;
            IsSymmetric = SourceDrillSpan.IsSymmetric;
            StartLayerId = SourceDrillSpan.StartLayerId;
            StopLayerId = SourceDrillSpan.StopLayerId;

            CanEdit = DrillSpanEditor == null ? false : DrillSpanEditor.CanUpdateDrillSpan(this, DrillSpanId.StackId);

            ILayerStack stack = Document.Stackup.Stacks.Dictionary.GetOrDefault(DrillSpanId.StackId);
            // If the stack is missing, both comparisons are against null, so IsFirst and IsLast
            // become false.
            IsFirst = SourceDrillSpan == stack?.DrillSpans.FirstOrDefault();
            IsLast = SourceDrillSpan == stack?.DrillSpans.LastOrDefault();

            ILayerStackInfo stackInfo = Document.Stackup.GetLayerStackInfo(DrillSpanId.StackId);
            // Without stack info, the index, symmetry and via properties keep their earlier
            // values.
            if (stackInfo != null)
            {
                StartLayerIndex = stackInfo.GetMasterLayerIndex(StartLayerId);
                StopLayerIndex = stackInfo.GetMasterLayerIndex(StopLayerId);
                // Because && short-circuits, the overlap check runs only for symmetric spans.
                IsSymmetricOverlapped = SourceDrillSpan.IsSymmetric && IsSymmetricLayerSpanOverlapped(stackInfo);

                // Starts empty, so the reason stays blank when the editor is null and the out call
                // never runs.
                string reason = string.Empty;
                CanBeSymmetric = DrillSpanEditor?.CanDrillSpanBeSymmetric(DrillSpanId, out reason) ?? false;
                CanNotBeSymmetricReason = reason;

                // With no editor, viaSpan is null and both via ids passed on are null.
                ILayerSpanData viaSpan = DrillSpanEditor?.GetViaSpan(this.DrillSpanId);
                ViaStartLayerIndex = stackInfo.GetMasterLayerIndex(viaSpan?.StartLayerId);
                ViaStopLayerIndex = stackInfo.GetMasterLayerIndex(viaSpan?.StopLayerId);
            }

            // Lets a parent that supports integration pass the change on to its integration
            // services.
            if (parentViewModel is IIntegrationDataSource)
            {
                ((IIntegrationDataSource)parentViewModel).NotifyIntegrationServices(null);
            }

            // A pending forced refresh re-raises notifications at DataBind priority, after the
            // current refresh. Awaiting the dispatcher operation keeps this method running until
            // that call finishes.
            if(isForceRequired)
                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.DataBind,(Action)ForceUpdateLayersId);
            
        }

        /// <summary>
        /// Raises notifications even when the values are unchanged, so bindings re-read Type and
        /// the layer ids once the item lists are in place. Then it clears the pending flag.
        /// </summary>
        private void ForceUpdateLayersId()
        {
            this.OnPropertyChanged(nameof(Type));
            this.OnPropertyChanged(nameof(StartLayerId));
            this.OnPropertyChanged(nameof(StopLayerId));
            forceUpdate = false;
        }

        private void UpdateAvailableDrillTypesFromSource()
        {
            if (!IsValidSourceObject())
            {
                return;
            }

            // The stack's allowed types are only queried when the stack exists and an editor is
            // present; otherwise the list holds just the source type.
            List<DrillSpanType> types = new List<DrillSpanType>();
            if (SourceDrillSpan != null)
            {
                if (Document.Stackup.Stacks.ContainsKey(SourceDrillSpan.DrillSpanId.StackId) && DrillSpanEditor != null)
                {
                    types.AddRange(Document.DocumentServices.StackupInfoService.GetAvailableDrillSpanTypesForStack(SourceDrillSpan.DrillSpanId.StackId));
                }

                //Add source type to show corresponding item in combobox.
                if (!types.Contains(SourceDrillSpan.Type))
                {
                    types.Add(SourceDrillSpan.Type);
                }
            }

            using (NewUpdateFromSourceScope())
            {
                // Items are matched by enum value, and the factory builds a DrillSpanTypeItem for
                // any value that has no match.
                AvailableDrillTypes.SynchronizeWith(
                    types,
                    (src, dst) => src == dst.Value,
                    src => new DrillSpanTypeItem(src));
            }
        }

        private void UpdateAvailableStartStopLayersFromSource()
        {
            if (!IsValidSourceObject())
            {
                return;
            }

            // The stack's allowed layers come first. The source's start and stop layers are
            // appended when missing, so a current choice that is no longer offered still shows.
            List<ILayer> availableSpanLayers = new List<ILayer>();
            if (SourceDrillSpan != null)
            {
                if (Document.Stackup.Stacks.ContainsKey(SourceDrillSpan.DrillSpanId.StackId) && DrillSpanEditor != null)
                {
                    availableSpanLayers.AddRange(StackupInfoService.GetAvailableDrillSpanStartStopLayersForStack(SourceDrillSpan.DrillSpanId.StackId));
                }

                //Add source StartLayerId and StopLayerId to show corresponding items in comboboxes.
                ILayer startLayer = SourceDrillSpan.StartLayerId.HasValue
                    ? Document.Stackup.GetLayer(new LayerId(SourceDrillSpan.StartLayerId.Value, SourceDrillSpan.DrillSpanId.StackId))
                    : null;
                // A null id, or a layer the stackup cannot find, adds no entry.
                ILayer stopLayer = SourceDrillSpan.StopLayerId.HasValue
                    ? Document.Stackup.GetLayer(new LayerId(SourceDrillSpan.StopLayerId.Value, SourceDrillSpan.DrillSpanId.StackId))
                    : null;

                // Example: with available {L1, L2}, a start of L3 and a stop of L3, the result is
                // {L1, L2, L3}, because the Id check stops a second L3.
                if (startLayer != null && !availableSpanLayers.Any(l => l.Id == startLayer.Id))
                {
                    availableSpanLayers.Add(startLayer);
                }
                if (stopLayer != null && !availableSpanLayers.Any(l => l.Id == stopLayer.Id))
                {
                    availableSpanLayers.Add(stopLayer);
                }
            }

            using (NewUpdateFromSourceScope())
            {
                // Layer view models are matched by layer Id.
                AvailableDrillSpanStartStopLayers.SynchronizeWith(
                    availableSpanLayers,
                    (src, dst) => src.Id == dst.Id,
                    src => new DrillSpanStartStopLayerViewModel(src));
            }
        }

        private bool IsSymmetricLayerSpanOverlapped(ILayerStackInfo stackInfo)
        {
            // Gets the mirrored span of the source within the stack, then tests whether it
            // overlaps the original.
            ILayerSpanData symmetricSpan = stackInfo.GetSymmetricMasterLayerSpan(SourceDrillSpan);

            return stackInfo.AreLayerSpansOverlapped(SourceDrillSpan, symmetricSpan);
        }

        private void UpdateSourceDrillSpan()
        {
            // The editor call runs under an action name built from the resource format and
            // DisplayName. The editor reads the values from this view model, passed as the span
            // data.
            UpdateSource(string.Format(Melnotro.LayerStackManager.UI.Properties.Resources.UIAction_ChangeLayerProperty, DisplayName), () =>
            {
                Document.DocumentServices.DrillSpanEditor.UpdateDrillSpan(this, SourceDrillSpan.DrillSpanId.StackId);
            });
        }

        protected override IValidationResult ExternalValidateCore()
        {
            // The result is built from the document's own validation, filtered to the annotations
            // that target the source span.
            return new ValidationResult(Document.ValidationResult.ValidationContext, Document.ValidationResult.GetAnnotationsForTarget(SourceDrillSpan));
        }
    }
}
