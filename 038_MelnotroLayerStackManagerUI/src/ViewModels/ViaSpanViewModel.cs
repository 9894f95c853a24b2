/*
 * Mirrors one via span of the document's stackup for editing and keeps the two in step in both
 * directions. Aggregated document messages trigger UpdateFromSource, which copies the source
 * span's values into this object and refreshes the lists of allowed via types and start/stop
 * layers. User edits to the editable properties pass UpdateSourceViaSpan to SetAndNotify, and that
 * method sends the change to the via span editor. When a ForceUpdateMessage arrives, or local
 * values disagree with the source, a refresh also queues a later re-raise of change events for
 * Type, StartLayerId and StopLayerId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messaging.Messages;
using Melnotro.LayerStackManager.Messages;
using Melnotro.Infrastructure;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.LayerStackManager.UI.Properties;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ViaSpanViewModel : DocumentViewChildViewModelBase, IViaSpanData, ILayerSpanData
    {
        public const string CViewId = "ViaSpan";

        /// <summary>
        /// A null id gives the fixed text "ViaSpan.(Null)". Any other id gives CViewId, a dot, and
        /// the id's string form.
        /// </summary>
        public static string GetViewId(ViaSpanId? viaSpanId)
        {
            if (!viaSpanId.HasValue)
            {
                return "ViaSpan.(Null)";
            }

            return string.Format("{0}.{1}", CViewId, viaSpanId);
        }

        private string name;

        #region Constructors

        /// <summary>
        /// Both lists are created once and later synchronized in place rather than replaced.
        /// </summary>
        public ObservableCollection<ViaSpanTypeItem> AvailableViaTypes { get; } = new ObservableCollection<ViaSpanTypeItem>();
        public ObservableCollection<ViaSpanStartStopLayerViewModel> AvailableViaSpanStartStopLayers { get; } = new ObservableCollection<ViaSpanStartStopLayerViewModel>();

        private DocumentViewChildViewModelBase parentViewModel;

        /// <summary>
        /// The parent is kept so it can be told to notify integration services after each refresh.
        /// The validation target is the same source span that ExternalValidateCore looks up
        /// annotations for.
        /// </summary>
        public ViaSpanViewModel(DocumentViewChildViewModelBase documentChildViewModel, IViaSpan viaSpan)
            : base(documentChildViewModel)
        {
            this.parentViewModel = documentChildViewModel;
            this.SourceViaSpan = viaSpan;

            ValidationManager.ExternalValidationTarget = viaSpan;
        }

        #endregion

        #region Overrided properties

        public override string ViewId
        {
            get { return GetViewId(SourceViaSpan.ViaSpanId); }
        }

        #endregion

        #region Properties

        public IViaSpan SourceViaSpan { get; }

        public Guid Id
        {
            get { return SourceViaSpan.Id; }
        }

        public ViaSpanId ViaSpanId
        {
            get { return SourceViaSpan.ViaSpanId; }
        }

        public string AutoName
        {
            get { return SourceViaSpan.AutoName; }
        }

        /// <summary>
        /// Both lookups return null when the document lacks services or an editor. A null
        /// ViaSpanEditor makes the span read-only and leaves the available lists without
        /// stack-provided entries.
        /// </summary>
        private IStackupInfoService StackupInfoService
        {
            get { return Document.DocumentServices?.StackupInfoService; }
        }

        private IViaSpanEditor ViaSpanEditor
        {
            get { return Document.DocumentEditor?.ViaSpanEditor; }
        }

        /// <summary>
        /// This setter and those for Type, IsSymmetric, StartLayerId and StopLayerId hand
        /// UpdateSourceViaSpan to SetAndNotify. The state properties further down use private
        /// setters without that callback.
        /// </summary>
        public string CustomName
        {
            get { return name; }
            set { SetAndNotify(ref name, value, nameof(CustomName), UpdateSourceViaSpan); }
        }

        private ViaSpanType type;
        public ViaSpanType Type
        {
            get { return type; }
            set { SetAndNotify(ref type, value, nameof(Type), UpdateSourceViaSpan); }
        }

        private bool isSymmetric;
        public bool IsSymmetric
        {
            get { return isSymmetric; }
            set { SetAndNotify(ref isSymmetric, value, nameof(IsSymmetric), UpdateSourceViaSpan); }
        }

        /// <summary>
        /// Taken from the stackup info service on each refresh, and also used to build the action
        /// label in UpdateSourceViaSpan.
        /// </summary>
        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            private set { SetAndNotify(ref displayName, value, nameof(DisplayName)); }
        }

        private Guid? startLayerId;
        public Guid? StartLayerId
        {
            get { return startLayerId; }
            set
            {
                SetAndNotify(ref startLayerId, value, nameof(StartLayerId), UpdateSourceViaSpan);
            }
        }

        private Guid? stopLayerId;
        public Guid? StopLayerId
        {
            get { return stopLayerId; }
            set
            {
                SetAndNotify(ref stopLayerId, value, nameof(StopLayerId), UpdateSourceViaSpan);
            }
        }

        private bool canEdit;
        public bool CanEdit
        {
            get { return canEdit; }
            private set { SetAndNotify(ref canEdit, value, nameof(CanEdit)); }
        }

        private string canNotBeSymmetricReason;
        public string CanNotBeSymmetricReason
        {
            get { return canNotBeSymmetricReason; }
            private set { SetAndNotify(ref canNotBeSymmetricReason, value, nameof(CanNotBeSymmetricReason)); }
        }

        private bool canBeSymmetric;
        public bool CanBeSymmetric
        {
            get { return canBeSymmetric; }
            private set { SetAndNotify(ref canBeSymmetric, value, nameof(CanBeSymmetric)); }
        }

        /// <summary>
        /// Master layer indexes are set only when the stack info exists; otherwise the previous
        /// values stay.
        /// </summary>
        private int? startLayerIndex;
        public int? StartLayerIndex
        {
            get { return startLayerIndex; }
            private set { SetAndNotify(ref startLayerIndex, value, nameof(StartLayerIndex)); }
        }

        private int? stopLayerIndex;
        public int? StopLayerIndex
        {
            get { return stopLayerIndex; }
            private set { SetAndNotify(ref stopLayerIndex, value, nameof(StopLayerIndex)); }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { SetAndNotify(ref isSelected, value, nameof(IsSelected)); }
        }

        /// <summary>
        /// Although these setters are public, each refresh overwrites both from the span's position
        /// in its stack.
        /// </summary>
        private bool isFirst;
        public bool IsFirst
        {
            get { return isFirst; }
            set { SetAndNotify(ref isFirst, value, nameof(IsFirst)); }
        }

        private bool isLast;
        public bool IsLast
        {
            get { return isLast; }
            set { SetAndNotify(ref isLast, value, nameof(IsLast)); }
        }

        /// <summary>
        /// True only when the span is symmetric and its mirrored span overlaps it.
        /// </summary>
        private bool isSymmetricOverlapped;
        public bool IsSymmetricOverlapped
        {
            get { return isSymmetricOverlapped; }
            private set { SetAndNotify(ref isSymmetricOverlapped, value, nameof(IsSymmetricOverlapped)); }
        }

        #endregion

        #region Document events

        protected override void SubscribeMessenger()
        {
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

        /// <summary>
        /// Set by ForceUpdateMessage and cleared only by ForceUpdateLayersId after the deferred
        /// re-notification runs.
        /// </summary>
        private bool forceUpdate;
        private void OnForceUpdateMessage(ForceUpdateMessage obj)
        {
            forceUpdate = true;
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            // Messages from other documents are ignored.
            if (message.DocumentId != Document.DocumentId)
                return;

            // A refresh happens on any stack, layer, via span or stackup change, and also when
            // IsForseUpdateRequired reports a local/source mismatch or a pending force flag.
            if (message.HasStackMessages
                || message.HasLayerMessages
                || message.HasViaSpanMessages
                || message.GetMessages<StackupChangedMessage>().Any()
                || IsForseUpdateRequired)
            {
                UpdateFromSource();
            }
        }

        /// <summary>
        /// For example, if the local StartLayerId holds a layer the source span does not, this is
        /// true even without a relevant message.
        /// </summary>
        public bool IsForseUpdateRequired => StartLayerId != SourceViaSpan.StartLayerId
                                             || StopLayerId != SourceViaSpan.StopLayerId
                                             || Type != SourceViaSpan.Type
                                             || forceUpdate;

        #endregion

        /// <summary>
        /// Once the span is gone from the stackup, refreshes return early and leave the last shown
        /// values untouched.
        /// </summary>
        private bool IsValidSourceObject()
        {
            return Document.Stackup.GetViaSpan(SourceViaSpan.ViaSpanId) != null;
        }

        /// <summary>
        /// The available lists are synchronized before values are assigned, so each assigned type
        /// and layer already has a matching entry.
        /// </summary>
        protected override async void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            if (!IsValidSourceObject())
                return;

            UpdateAvailableViaTypesFromSource();
            UpdateAvailableStartStopLayersFromSource();

            // Captured before the assignments below, because they make local values equal the
            // source and would hide the mismatch.
            var forceUpdate = IsForseUpdateRequired;

            CustomName = SourceViaSpan.CustomName;
            DisplayName = Document.StackupInfoService.GetViaSpanDisplayName(SourceViaSpan.ViaSpanId);
            Type = SourceViaSpan.Type;
            IsSymmetric = SourceViaSpan.IsSymmetric;
            StartLayerId = SourceViaSpan.StartLayerId;
            StopLayerId = SourceViaSpan.StopLayerId;
            // Editing is allowed only when an editor exists and it accepts updates for this stack.
            CanEdit = ViaSpanEditor != null && ViaSpanEditor.CanUpdateViaSpan(this, ViaSpanId.StackId);

            // If the stack is not found, both comparisons are made against null and yield false,
            // because the source span is non-null here.
            var stack = Document.Stackup.Stacks.Dictionary.GetOrDefault(ViaSpanId.StackId);
            IsFirst = SourceViaSpan == stack?.ViaSpans.FirstOrDefault();
            IsLast = SourceViaSpan == stack?.ViaSpans.LastOrDefault();

            var stackInfo = Document.Stackup.GetLayerStackInfo(ViaSpanId.StackId);
            if (stackInfo != null)
            {
                StartLayerIndex = stackInfo.GetMasterLayerIndex(StartLayerId);
                StopLayerIndex = stackInfo.GetMasterLayerIndex(StopLayerId);

                IsSymmetricOverlapped = SourceViaSpan.IsSymmetric && IsSymmetricLayerSpanOverlapped(stackInfo);

                // The reason starts empty. With no editor, CanBeSymmetric is false and the reason
                // stays empty.
                string message = string.Empty;
                CanBeSymmetric = ViaSpanEditor?.CanViaSpanBeSymmetric(ViaSpanId, out message) ?? false;
                CanNotBeSymmetricReason = message;
            }

            // Only a parent that implements IIntegrationDataSource is notified.
            var parent = parentViewModel as IIntegrationDataSource;
            if (parent != null)
                parent.NotifyIntegrationServices();

            // The re-notification is posted at DataBind priority and awaited, so it runs after the
            // assignments above have been processed.
            if (forceUpdate)
                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.DataBind,
                    new Action(ForceUpdateLayersId));
        }

        /// <summary>
        /// Change events for these three properties are raised even when their values did not
        /// change, and then the force flag is cleared.
        /// </summary>
        private void ForceUpdateLayersId()
        {
            OnPropertyChanged(nameof(Type));
            OnPropertyChanged(nameof(StartLayerId));
            OnPropertyChanged(nameof(StopLayerId));
            this.forceUpdate = false;
        }

        /// <summary>
        /// Stack-provided types are added only when the stack exists and an editor is present. The
        /// span's current type is then appended if it is missing, so available [A, B] with current
        /// C gives [A, B, C]. Items are matched by value, and new ones are wrapped in
        /// ViaSpanTypeItem.
        /// </summary>
        private void UpdateAvailableViaTypesFromSource()
        {
            if (!IsValidSourceObject())
            {
                return;
            }

            var types = new List<ViaSpanType>();

            if (SourceViaSpan != null)
            {
                if (Document.Stackup.Stacks.ContainsKey(SourceViaSpan.ViaSpanId.StackId) && ViaSpanEditor != null)
                {
                    types.AddRange(StackupInfoService.GetAvailableViaSpanTypesForStack(SourceViaSpan.ViaSpanId.StackId));
                }

                if (!types.Contains(SourceViaSpan.Type))
                {
                    types.Add(SourceViaSpan.Type);
                }
            }

            // The sync runs inside the base class's update-from-source scope.
            using (NewUpdateFromSourceScope())
            {
                AvailableViaTypes.SynchronizeWith(types,
                    (src, dst) => src == dst.Value,
                    src => new ViaSpanTypeItem(src));
            }
        }

        /// <summary>
        /// The start and stop layers are resolved by combining each layer Guid with the span's
        /// stack id. Each is appended only if it resolves and no listed layer has the same Id.
        /// Items are matched by Id, and new ones are wrapped in ViaSpanStartStopLayerViewModel.
        /// </summary>
        private void UpdateAvailableStartStopLayersFromSource()
        {
            if (!IsValidSourceObject())
            {
                return;
            }

            var layers = new List<ILayer>();

            if (SourceViaSpan != null)
            {
                if (Document.Stackup.Stacks.ContainsKey(SourceViaSpan.ViaSpanId.StackId) && ViaSpanEditor != null)
                {
                    layers.AddRange(StackupInfoService.GetAvailableViaSpanStartStopLayersForStack(SourceViaSpan.ViaSpanId.StackId));
                }

                var startLayer = SourceViaSpan.StartLayerId.HasValue ? Document.Stackup.GetLayer(new LayerId(SourceViaSpan.StartLayerId.Value, SourceViaSpan.ViaSpanId.StackId)) : null;
                var stopLayer = SourceViaSpan.StopLayerId.HasValue ? Document.Stackup.GetLayer(new LayerId(SourceViaSpan.StopLayerId.Value, SourceViaSpan.ViaSpanId.StackId)) : null;

                if (startLayer != null && !layers.Any(l => l.Id == startLayer.Id))
                {
                    layers.Add(startLayer);
                }

                if (stopLayer != null && !layers.Any(l => l.Id == stopLayer.Id))
                {
                    layers.Add(stopLayer);
                }
            }

            using (NewUpdateFromSourceScope())
            {
                AvailableViaSpanStartStopLayers.SynchronizeWith(layers,
                    (src, dst) => src.Id == dst.Id,
                    src => new ViaSpanStartStopLayerViewModel(src));
            }
        }

        /// <summary>
        /// Builds the span's mirrored master layer span and asks the stack info whether it overlaps
        /// the source span.
        /// </summary>
        private bool IsSymmetricLayerSpanOverlapped(ILayerStackInfo stackInfo)
        {
            var symmetricLayerSpan = stackInfo.GetSymmetricMasterLayerSpan(SourceViaSpan);

            return stackInfo.AreLayerSpansOverlapped(SourceViaSpan, symmetricLayerSpan);
        }

        /// <summary>
        /// Passes this object, as the via span data, plus the stack id to the editor inside
        /// UpdateSource, labeled with a resource string formatted with DisplayName. The editor's
        /// third argument is null.
        /// </summary>
        private void UpdateSourceViaSpan()
        {
            UpdateSource(string.Format(Resources.UIAction_ChangeLayerProperty, DisplayName), () =>
            {
                Document.DocumentServices.ViaSpanEditor.UpdateViaSpan(this, SourceViaSpan.ViaSpanId.StackId, null);
            });
        }

        #region IValidationBehaviorProvider

        /// <summary>
        /// Builds a result from the document's validation context and the annotations the document
        /// holds for the source via span.
        /// </summary>
        protected override Melnotro.Infrastructure.Validation.IValidationResult ExternalValidateCore()
        {
            return new Melnotro.Infrastructure.Validation.ValidationResult(Document.ValidationResult.ValidationContext, Document.ValidationResult.GetAnnotationsForTarget(SourceViaSpan));
        }

        #endregion
    }
}
