/*
 * Backs the via-types grid for the selected stack of a stackup document. It copies layer facts
 * (count, disabled and conductive indices, symmetry midpoint) and the stack's via spans into
 * bindable properties and collections, and rebuilds them when messenger traffic for its own
 * document reports stack, layer or via-span changes. Selection is held twice, as a row view model
 * and as a ViaSpanId; each setter updates the other and passes the id to the document view model.
 * The add and delete commands edit through the document's via-span editor inside UpdateSource.
 * Selection changes and relevant messages push a via-shapes adapter to the integration service.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Annotations;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.Subscriptions;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Settings;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using IValidationResult = Melnotro.Infrastructure.Validation.ValidationResult;
using ValidationAnnotation = Melnotro.Infrastructure.Validation.ValidationAnnotation;
using ValidationSeverity = Melnotro.Infrastructure.Validation.ValidationSeverity;
using SimpleCommand = Melnotro.Infrastructure.Wpf.Commands.SimpleCommand;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ViaSpansMainViewModel : DocumentViewChildViewModelBase, IIntegrationDataSource
    {
        /// <summary>
        /// ViewId returns this constant, and the message handlers compare it with the document's
        /// selected part view id to tell whether this view is the one being shown.
        /// </summary>
        public const string CViewId = "ViaSpans";
        public const string CViewDisplayName = "Via Types";
        public const string CGridSettingsKey = "ViaSpansGrid";

        /// <summary>
        /// Set only by UpdateStackInfoFromSource, which writes zero and empty sets when no stack is
        /// selected or the stack has no layer info.
        /// </summary>
        private int layerCount;
        private HashSet<int> disabledLayerIndices;
        private HashSet<int> conductiveLayerIndices;
        /// <summary>
        /// Copied from the stack's MasterStackMidIndexDbl; 0 when there is no selected stack.
        /// </summary>
        private double symmetryIndex;

        private ViaSpanViewModel selectedViaSpan;
        /// <summary>
        /// Mirrors SelectedViaSpan as an id, so a selection can arrive by message before or without
        /// a matching row in ViaSpans.
        /// </summary>
        private ViaSpanId? selectedViaSpanId;
        public ObservableCollection<ViaSpanViewModel> ViaSpans { get; } = new ObservableCollection<ViaSpanViewModel>();
        public ObservableCollectionEx<ViaSpanColumnViewModelBase> ViaSpanColumns { get; } = new ObservableCollectionEx<ViaSpanColumnViewModelBase>();

        public ViaSpansMainViewModel(DocumentViewModelBase documentViewModel) : base(documentViewModel)
        {
            InitializeCommands();
        }

        public override string ViewId => CViewId;
        public override string ViewDisplayName => CViewDisplayName;
        public string GridSettingsKey => CGridSettingsKey;

        protected override Type RequiredSettingsType => typeof(ViaSpansMainViewSettings);
        protected override object CreateDefaultSettings() => new ViaSpansMainViewSettings();

        public Guid? SelectedStackId => DocumentViewModel.SelectedStackId;

        /// <summary>
        /// Null when the document has no DocumentServices. The CanExecute methods allow for that,
        /// but the Execute methods call it directly.
        /// </summary>
        public Melnotro.LayerStackManager.Services.IViaSpanEditor ViaSpanEditor => Document.DocumentServices?.ViaSpanEditor;

        public int LayerCount
        {
            get { return layerCount; }
            set { SetAndNotify(ref layerCount, value); }
        }

        public HashSet<int> DisabledLayerIndices
        {
            get { return disabledLayerIndices; }
            set { SetAndNotify(ref disabledLayerIndices, value); }
        }

        public HashSet<int> ConductiveLayerIndices
        {
            get { return conductiveLayerIndices; }
            set { SetAndNotify(ref conductiveLayerIndices, value); }
        }

        public double SymmetryIndex
        {
            get { return symmetryIndex; }
            set { SetAndNotify(ref symmetryIndex, value); }
        }
        /// <summary>
        /// Assigning a row sets SelectedViaSpanId to that row's id, or to null for no row, through
        /// OnSelectedViaSpanChanged.
        /// </summary>
        public ViaSpanViewModel SelectedViaSpan
        {
            get { return selectedViaSpan; }
            set { SetAndNotify(ref selectedViaSpan, value, OnSelectedViaSpanChanged); }
        }

        /// <summary>
        /// Assigning an id passes it on to DocumentViewModel, resolves the matching row into
        /// SelectedViaSpan and notifies integration services.
        /// </summary>
        public ViaSpanId? SelectedViaSpanId
        {
            get { return selectedViaSpanId; }
            set { SetAndNotify(ref selectedViaSpanId, value, OnSelectedViaSpanIdChanged); }
        }

        private void OnSelectedViaSpanChanged()
        {
            SelectedViaSpanId = SelectedViaSpan?.ViaSpanId;
        }

        private void OnSelectedViaSpanIdChanged()
        {
            DocumentViewModel.SelectedViaSpanId = SelectedViaSpanId;
            // Finds the row by id in the current ViaSpans; if no row has that id, or the id is
            // null, SelectedViaSpan becomes null.
            SelectedViaSpan = SelectedViaSpanId.HasValue ? ViaSpans.Where(vs => vs.ViaSpanId == SelectedViaSpanId.Value).FirstOrDefault() : null;

            NotifyIntegrationServices();
        }

        /// <summary>
        /// Holds the last instance resolved from the document container; it stays null until the
        /// container has a registration.
        /// </summary>
        private IIntegrationService integrationService = null;
        /// <summary>
        /// Each read asks the document container again and replaces the cached instance when
        /// IIntegrationService is registered; otherwise the earlier instance, possibly null, is
        /// returned.
        /// </summary>
        public IIntegrationService IntegrationService
        {
            get
            {
                var container = Document.GetDocumentContainer();
                if (container.IsRegistered<IIntegrationService>())
                {
                    integrationService = container.Resolve<IIntegrationService>();
                }
                return integrationService;
            }
        }

        /// <summary>
        /// One handler shared by four message types. Messages that are not DocumentMessageBase
        /// always trigger a notify, while document messages do so only when their DocumentId
        /// matches this document.
        /// </summary>
        private void OnNotifyIntegrationServicesRequired<T>(T obj)
        {
            var msg = obj as DocumentMessageBase;
            if (msg == null || msg.DocumentId == (Document as IStackupDocumentData).DocumentId)
            {
                NotifyIntegrationServices();
            }
        }

        /// <summary>
        /// Does nothing for read-only documents. When viewId is given, a view notification is sent
        /// first, then an Update carrying a fresh via-shapes adapter for the selected stack. A
        /// missing integration service turns every call into a no-op.
        /// </summary>
        public void NotifyIntegrationServices(string viewId = null)
        {
            if (Document.IsReadOnly) return;

            if (viewId != null)
                IntegrationService?.Notify(this, Document.DocumentId, viewId);
            var adapter = IntegrationService?.ConstructEntityAdapter(ObjectType.ViaShapes, Document, DocumentViewModel.SelectedStack, this);
            IntegrationService?.Notify(this, Document.DocumentId, NotificationType.Update, adapter);
        }
        /// <summary>
        /// Registers eight handlers; UnsubscribeMessenger removes the same eight, and any handler
        /// added here needs a matching removal there.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Register<SelectedViaSpanChangedMessage>(this, OnSelectedViaSpanChangedMessage);
            Messenger.Register<Infrastructure.Features.FeatureSetChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<LayerStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<StackupChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<LayerChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Unregister<SelectedViaSpanChangedMessage>(this, OnSelectedViaSpanChangedMessage);
            Messenger.Unregister<Infrastructure.Features.FeatureSetChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<LayerStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<StackupChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<LayerChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
        }

        /// <summary>
        /// Reacts only when this view becomes the selected part of this document, and then rebuilds
        /// everything before notifying.
        /// </summary>
        private void OnSelectedPartChangedMessage(SelectedDocumentPartChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId ||
                message.SelectedDocumentPartViewId != ViewId) return;

            UpdateFromSource();

            NotifyIntegrationServices();
        }


        /// <summary>
        /// Stack or layer changes refresh only the layer facts, and via-span changes only rebuild
        /// the grid. A message carrying both kinds runs both, layer facts first.
        /// </summary>
        private void OnStackupDocumentAggregatedMessage([NotNull] StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != Document.DocumentId) return;

            if (message.HasStackMessages || message.HasLayerMessages)
            {
                UpdateStackInfoFromSource();
            }

            if (message.HasViaSpanMessages)
            {
                UpdateViaSpansFromSource();
            }
        }

        /// <summary>
        /// Ignored while another part of the document is shown; the rebuild then happens when
        /// OnSelectedPartChangedMessage sees this view selected.
        /// </summary>
        private void OnSelectedStackChangedMessage(SelectedStackChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId || DocumentViewModel.SelectedDocumentPartViewId != ViewId)
            {
                return;
            }

            UpdateFromSource();

            NotifyIntegrationServices();
        }

        /// <summary>
        /// No notify here: the SelectedViaSpanId setter callback forwards the id and notifies
        /// integration services itself.
        /// </summary>
        private void OnSelectedViaSpanChangedMessage(SelectedViaSpanChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId) return;
            SelectedViaSpanId = message.SelectedViaSpanId;
        }

        /// <summary>
        /// Layer facts are refreshed before via spans, so the rebuilt columns and rows see the
        /// current layer count and index sets.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            UpdateStackInfoFromSource();
            UpdateViaSpansFromSource();
        }

        /// <summary>
        /// For example, a four-layer stack whose layer 1 is disabled gives LayerCount 4 and
        /// DisabledLayerIndices {1}. ConductiveLayerIndices holds only the enabled layers for which
        /// IsElectric() is true.
        /// </summary>
        private void UpdateStackInfoFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                var selectedLayerStackInfo = SelectedStackId.HasValue ? Document.Stackup.GetLayerStackInfo(SelectedStackId.Value) : null;
                if (selectedLayerStackInfo != null)
                {
                    var layers = (IReadOnlyList<ILayer>)selectedLayerStackInfo.AllLayers;

                    // Pairs each layer with its position in AllLayers; that position is the index
                    // stored in the disabled and conductive sets.
                    var indexedLayers = layers.Select((l, i) => new { Index = i, Layer = l });


                    LayerCount = layers.Count();
                    DisabledLayerIndices = new HashSet<int>(indexedLayers.Where(x => !x.Layer.IsEnabled).Select(x => x.Index));
                    ConductiveLayerIndices = new HashSet<int>(indexedLayers.Where(x => x.Layer.IsEnabled == true && x.Layer.IsElectric()).Select(x => x.Index));
                    SymmetryIndex = selectedLayerStackInfo.MasterStackMidIndexDbl;
                }
                else
                {
                    LayerCount = 0;
                    DisabledLayerIndices = new HashSet<int>();
                    ConductiveLayerIndices = new HashSet<int>();
                    SymmetryIndex = 0;
                }
            }
        }

        /// <summary>
        /// Builds the column list and row list from the selected stack's via spans; an unknown or
        /// missing stack id is handled as an empty span list.
        /// </summary>
        private void UpdateViaSpansFromSource()
        {
            var selectedStack = SelectedStackId.HasValue ? Document.Stackup.Stacks.Dictionary.GetOrDefault(SelectedStackId.Value) : null;
            IReadOnlyList<IViaSpan> sourceViaSpans = (IReadOnlyList<IViaSpan>)selectedStack?.ViaSpans ?? new List<IViaSpan>();

            var sourceColumns = new List<Tuple<ViaSpanColumnType, IViaSpan>>();

            // With N spans the grid gets N + 2 columns: a conductive-layer-number column, one
            // column per span in stack order, then a right padding column. Three spans give five
            // columns, and zero spans give none, not two fixed ones.
            if (sourceViaSpans.Count > 0)
            {
                sourceColumns.Add(new Tuple<ViaSpanColumnType, IViaSpan>(ViaSpanColumnType.ConductiveLayerNumber, null));
            }

            sourceColumns.AddRange(sourceViaSpans.Select(x => new Tuple<ViaSpanColumnType, IViaSpan>(ViaSpanColumnType.ViaSpan, x)));

            if (sourceViaSpans.Count > 0)
            {
                sourceColumns.Add(new Tuple<ViaSpanColumnType, IViaSpan>(ViaSpanColumnType.PaddingRight, null));
            }

            using (NewUpdateFromSourceScope())
            {
                using (ViaSpanColumns.DeclareSuppressChangeEventsBlock())
                {
                    // The existing columns are cleared and disposed before synchronizing, so the
                    // column view models are built anew from sourceColumns.
                    ViaSpanColumns.ClearAndDispose();
                    ViaSpanColumns.SynchronizeVMWith(sourceColumns,
                        (src, dst) =>
                        {
                            // Fixed columns match by column type alone; span columns must also
                            // have the same ViaSpanId.
                            return (src.Item1 == dst.ColumnType) && (!(dst is ViaSpanColumnViewModel vscdst) || src.Item2?.ViaSpanId == vscdst.ViaSpanId);
                        }, src =>
                        {
                            // Entries carrying a span become span columns; entries with a null
                            // span become fixed columns of the given type.
                            if (src.Item2 != null)
                            {
                                return new ViaSpanColumnViewModel(this, src.Item2);
                            }
                            else
                            {
                                return new ViaSpanFixedColumnViewModel(this, src.Item1);
                            }
                        });
                }


                // Rows are matched to source spans by ViaSpanId, so existing row view models are
                // kept and only new spans get new rows. The selection is then reassigned from the
                // helper's result.
                SelectedViaSpan = ViaSpans.UpdateListAndRestoreSelection(SelectedViaSpan, () =>
                 {
                     ViaSpans.SynchronizeVMWith(sourceViaSpans, (src, dst) => src.ViaSpanId == dst.ViaSpanId, src => new ViaSpanViewModel(this, src));
                 });
            }
        }

        /// <summary>
        /// Adds a single summary error, however many errors there are, when any document validation
        /// error targets an IViaSpan. The check covers every stack, not only the selected one.
        /// </summary>
        protected override IValidationResult GetOverallValidationResult()
        {
            var viaSpanErrorAnnotations = Document.ValidationResult.Errors.Where(x => x.Target is IViaSpan);
            var result = base.GetOverallValidationResult();
            if (viaSpanErrorAnnotations.Any())
            {
                result.Annotations.Add(new ValidationAnnotation(null, null, "Via error(s) found", ValidationSeverity.Error));
            }
            return result;
        }

        private void InitializeCommands()
        {
            AddViaSpanCommand = new SimpleCommand(AddViaSpanExecuted, AddViaSpanCanExecute);
            DeleteViaSpanCommand = new SimpleCommand(DeleteViaSpanExecuted, DeleteViaSpanCanExecute);
        }

        public ICommand AddViaSpanCommand { get; private set; }
        /// <summary>
        /// SelectedStackId.Value is read without a check; AddViaSpanCanExecute returns true only
        /// when the stack id has a value.
        /// </summary>
        private void AddViaSpanExecuted()
        {
            IViaSpan newViaSpan = null;

            UpdateSource("Add via type", () =>
            {
                // Inserts a default span, passing the selected span id when there is one, or null.
                newViaSpan = ViaSpanEditor.InsertDefaultViaSpan(null, SelectedStackId.Value, SelectedViaSpanId?.Id, false);
            });

            // The new span is selected after UpdateSource returns, which passes its id to the
            // document view model and to integration services.
            if (newViaSpan != null)
            {
                SelectedViaSpanId = newViaSpan.ViaSpanId;
            }
        }

        private bool AddViaSpanCanExecute()
        {
            bool canExecute = false;
            // Enabled only when a stack is selected and the editor exists and returns true. Any
            // exception in the query is caught by the barrier and leaves the command disabled.
            UIService.ExceptionBarrier(() => canExecute = SelectedStackId.HasValue && ViaSpanEditor?.CanInsertDefaultViaSpan(null, SelectedStackId.Value, SelectedViaSpanId?.Id, false) == true, nameof(AddViaSpanCanExecute), this,
                ex => canExecute = false);
            return canExecute;
        }

        public ICommand DeleteViaSpanCommand { get; private set; }
        private void DeleteViaSpanExecuted()
        {
            UpdateSource("Delete via type", () =>
            {
                // Assumes a selected id, which DeleteViaSpanCanExecute requires before enabling
                // the command.
                ViaSpanEditor.DeleteViaSpan(SelectedViaSpanId.Value);
            });
        }

        private bool DeleteViaSpanCanExecute()
        {
            bool canExecute = false; 
            // Disabled with no selected id or no editor; an exception from CanDeleteViaSpan also
            // disables it.
            UIService.ExceptionBarrier(() => canExecute = SelectedViaSpanId.HasValue ? ViaSpanEditor?.CanDeleteViaSpan(SelectedViaSpanId.Value) == true : false, nameof(DeleteViaSpanCanExecute), this,
                ex => canExecute = false );
            return canExecute;
        }
    }

    /// <summary>
    /// Pairs a ViaSpanType value with the text GetEnumDescription gives for it; DisplayName is
    /// worked out again on each read.
    /// </summary>
    public class ViaSpanTypeItem
    {
        public ViaSpanTypeItem(ViaSpanType value)
        {
            Value = value;
        }

        public ViaSpanType Value { get; }
        public string DisplayName => Value.GetEnumDescription();
    }
}
