/*
 * Drives the back-drill view of a stackup document. It mirrors the selected stack's layers and
 * drill spans into bindable properties, a list of column view models and a list of row view
 * models. Messenger handlers filter by document id and call UpdateStackInfoFromSource,
 * UpdateDrillSpansFromSource or the full UpdateFromSource when the view or stack selection
 * changes. Selection is kept as both a row and an id, synchronized with the document view model.
 * Selection and model changes are forwarded to an integration service, when one is registered,
 * through an entity adapter. Add and delete commands edit the document through its drill span
 * editor inside UpdateSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.Settings;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpansMainViewModel : DocumentViewChildViewModelBase, IIntegrationDataSource
    {
        /// <summary>
        /// Used as ViewId; the stack and part change handlers compare it with the document's
        /// selected part so that they refresh this view only while it is the one shown.
        /// </summary>
        public const string CViewId = "DrillSpans";
        public const string CViewDisplayName = "Back Drills";
        public const string CGridSettingsKey = "DrillSpansGrid";

        /// <summary>
        /// Layer count and the two index sets describe the selected stack's AllLayers by position
        /// and are rebuilt together in UpdateStackInfoFromSource.
        /// </summary>
        private int layerCount;
        private HashSet<int> disabledLayerIndices;
        private HashSet<int> conductiveLayerIndices;
        private double symmetryIndex;
        private DrillSpanViewModel selectedDrillSpan;
        /// <summary>
        /// Selection is held both as a row view model and as its id; the two change callbacks keep
        /// them matched.
        /// </summary>
        private DrillSpanId? selectedDrillSpanId;
        /// <summary>
        /// Cached by the IntegrationService getter and replaced on each get while the container has
        /// a registration.
        /// </summary>
        private IIntegrationService integrationService;

        /// <summary>
        /// One row view model per drill span of the selected stack.
        /// </summary>
        public ObservableCollection<DrillSpanViewModel> DrillSpans { get; } = new ObservableCollection<DrillSpanViewModel>();

        /// <summary>
        /// Grid columns: for N drill spans, one conductive layer number column, N drill span
        /// columns and one right padding column; empty when the stack has no drill spans.
        /// </summary>
        public ObservableCollection<DrillSpanColumnViewModelBase> DrillSpanColumns { get; } = new ObservableCollection<DrillSpanColumnViewModelBase>();

        public DrillSpansMainViewModel(DocumentViewModelBase documentViewModel)
            : base(documentViewModel)
        {
            InitializeCommands();
        }


        public override string ViewId
        {
            get { return CViewId; }
        }

        public override string ViewDisplayName
        {
            get { return CViewDisplayName; }
        }

        public string GridSettingsKey
        {
            get { return CGridSettingsKey; }
        }


        protected override Type RequiredSettingsType
        {
            get { return typeof(DrillSpansMainViewSettings); }
        }

        protected override object CreateDefaultSettings()
        {
            return new DrillSpansMainViewSettings();
        }


        public Guid? SelectedStackId
        {
            get { return DocumentViewModel.SelectedStackId; }
        }

        /// <summary>
        /// Null when the document has no DocumentServices; both CanExecute methods treat that as
        /// not executable.
        /// </summary>
        public IDrillSpanEditor DrillSpanEditor
        {
            get { return Document.DocumentServices?.DrillSpanEditor; }
        }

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

        public DrillSpanViewModel SelectedDrillSpan
        {
            get { return selectedDrillSpan; }
            set { SetAndNotify(ref selectedDrillSpan, value, OnSelectedDrillSpanChanged); }
        }

        public DrillSpanId? SelectedDrillSpanId
        {
            get { return selectedDrillSpanId; }
            set { SetAndNotify(ref selectedDrillSpanId, value, OnSelectedDrillSpanIdChanged); }
        }


        /// <summary>
        /// Derives the id from the row; the id's own callback then pushes it to the document view
        /// model and notifies the integration service.
        /// </summary>
        private void OnSelectedDrillSpanChanged()
        {
            SelectedDrillSpanId = SelectedDrillSpan?.DrillSpanId;
        }

        /// <summary>
        /// Publishes the id to the document view model first, then resolves the matching row in
        /// DrillSpans; an id with no matching row yields a null SelectedDrillSpan.
        /// </summary>
        private void OnSelectedDrillSpanIdChanged()
        {
            DocumentViewModel.SelectedDrillSpanId = SelectedDrillSpanId;

            if (SelectedDrillSpanId.HasValue)
            {
                SelectedDrillSpan = DrillSpans.Where(vs => vs.DrillSpanId == SelectedDrillSpanId.Value).FirstOrDefault();
            }
            else
            {
                SelectedDrillSpan = null;
            }

            NotifyIntegrationServices();
        }


        /// <summary>
        /// Four model change messages share one handler that only forwards an update to the
        /// integration service; the remaining handlers refresh view state.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Register<SelectedDrillSpanChangedMessage>(this, OnSelectedDrillSpanChangedMessage);

            Messenger.Register<FeatureSetChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<LayerStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<StackupChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<LayerChangedMessage>(this, OnNotifyIntegrationServicesRequired);

            Messenger.Register<SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
        }

        /// <summary>
        /// Unregisters exactly the handlers registered in SubscribeMessenger, pairing each message
        /// type with the same method.
        /// </summary>
        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
            Messenger.Unregister<SelectedDrillSpanChangedMessage>(this, OnSelectedDrillSpanChangedMessage);

            Messenger.Unregister<FeatureSetChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<LayerStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<StackupChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<LayerChangedMessage>(this, OnNotifyIntegrationServicesRequired);

            Messenger.Unregister<SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // The two checks are independent, so a message carrying both layer and drill span
            // changes refreshes both parts.
            if (message.HasStackMessages || message.HasLayerMessages)
            {
                UpdateStackInfoFromSource();
            }

            if (message.HasDrillSpanMessages)
            {
                UpdateDrillSpansFromSource();
            }
        }

        private void OnSelectedStackChangedMessage(SelectedStackChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // A stack change while another part of the document is shown is ignored;
            // OnSelectedPartChangedMessage refreshes this view when it becomes selected again.
            if (DocumentViewModel.SelectedDocumentPartViewId != ViewId)
            {
                return;
            }

            UpdateFromSource();

            NotifyIntegrationServices();
        }

        private void OnSelectedPartChangedMessage(SelectedDocumentPartChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            if (message.SelectedDocumentPartViewId != ViewId)
            {
                return;
            }

            UpdateFromSource();

            NotifyIntegrationServices();
        }

        private void OnSelectedDrillSpanChangedMessage(SelectedDrillSpanChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // Only the id is set here; its change callback looks up the row and forwards the
            // selection.
            SelectedDrillSpanId = message.SelectedDrillSpanId;
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            // Refreshes both halves that the aggregated message handler can refresh separately.
            UpdateStackInfoFromSource();
            UpdateDrillSpansFromSource();
        }


        /// <summary>
        /// Resolves the service from the document's container on each get while it is registered;
        /// otherwise the last resolved instance, or null, is returned.
        /// </summary>
        public IIntegrationService IntegrationService
        {
            get
            {
                var container = Document.GetDocumentContainer();
                if (container.IsRegistered(typeof(IIntegrationService)))
                {
                    integrationService = container.Resolve<IIntegrationService>();
                }

                return integrationService;
            }
        }

        /// <summary>
        /// Generic so that one method can handle several message types: messages deriving from
        /// DocumentMessageBase count only when they belong to this document, and any other message
        /// always triggers a notification.
        /// </summary>
        private void OnNotifyIntegrationServicesRequired<T>(T obj)
        {
            var documentMessage = obj as DocumentMessageBase;
            if (documentMessage != null)
            {
                if (documentMessage.DocumentId == Document.DocumentId)
                {
                    NotifyIntegrationServices();
                }
            }
            else
            {
                NotifyIntegrationServices();
            }
        }

        /// <summary>
        /// Does nothing for read-only documents. With a viewId, the service is first notified of
        /// that view; in every case it then receives an Update notification with a new DrillSpan
        /// adapter built for the selected stack. With no registered service, the null-conditional
        /// calls are skipped.
        /// </summary>
        public void NotifyIntegrationServices(string viewId = null)
        {
            if (Document.IsReadOnly)
            {
                return;
            }

            if (viewId != null)
            {
                IntegrationService?.Notify(this, Document.DocumentId, viewId);
            }

            var adapter = IntegrationService?.ConstructEntityAdapter(ObjectType.DrillSpan, Document, DocumentViewModel.SelectedStack, this);
            IntegrationService?.Notify(this, Document.DocumentId, NotificationType.Update, adapter);
        }


        private void UpdateStackInfoFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                // No selected stack, or a stack the stackup cannot resolve, falls through to the
                // empty defaults below.
                var layerStackInfo = SelectedStackId.HasValue
                    ? Document.Stackup.GetLayerStackInfo(SelectedStackId.Value)
                    : null;

                if (layerStackInfo != null)
                {
                    var layers = layerStackInfo.AllLayers;
                    // Indices are positions within AllLayers. Example: four layers with the one at
                    // index 1 disabled give LayerCount 4 and DisabledLayerIndices {1}; index 1 can
                    // never be conductive, because that set takes only enabled layers for which
                    // IsElectric() is true.
                    var indexedLayers = layers.Select((l, i) => new { Index = i, Layer = l });

                    LayerCount = layers.Count();
                    DisabledLayerIndices = new HashSet<int>(indexedLayers.Where(x => !x.Layer.IsEnabled)
                        .Select(x => x.Index));
                    ConductiveLayerIndices = new HashSet<int>(
                        indexedLayers.Where(x => x.Layer.IsEnabled && x.Layer.IsElectric())
                        .Select(x => x.Index));
                    SymmetryIndex = layerStackInfo.MasterStackMidIndexDbl;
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

        private void UpdateDrillSpansFromSource()
        {
            // Looks the stack up in the stacks dictionary; an unknown id gives null and therefore
            // an empty drill span list.
            var stackInfo = SelectedStackId.HasValue
                ? Document.Stackup.Stacks.Dictionary.GetOrDefault(SelectedStackId.Value)
                : null;
            var sourceDrillSpans = (IReadOnlyList<IDrillSpan>)stackInfo?.DrillSpans ?? new List<IDrillSpan>();
            // Column descriptors pair a column type with its drill span, and the fixed columns
            // carry null. Example: three spans give ConductiveLayerNumber, three DrillSpan entries
            // and PaddingRight, five descriptors in all.
            var codsList = new List<Tuple<DrillSpanColumnType, IDrillSpan>>();
            if (sourceDrillSpans.Count > 0)
            {
                codsList.Add(new Tuple<DrillSpanColumnType, IDrillSpan>(DrillSpanColumnType.ConductiveLayerNumber, null));
            }
            codsList.AddRange(sourceDrillSpans.Select(x => new Tuple<DrillSpanColumnType, IDrillSpan>(DrillSpanColumnType.DrillSpan, x)));
            if (sourceDrillSpans.Count > 0)
            {
                codsList.Add(new Tuple<DrillSpanColumnType, IDrillSpan>(DrillSpanColumnType.PaddingRight, null));
            }

            using (NewUpdateFromSourceScope())
            {
                // The column collection is emptied before synchronizing, so there are no existing
                // columns for the matcher below to reuse.
                DrillSpanColumns.ClearAndDispose();
                DrillSpanColumns.SynchronizeVMWith(codsList,
                    (src, dst) => {
                        // Matcher: column types must agree; drill span columns also need the same
                        // DrillSpanId, while fixed columns match on type alone.
                        if (src.Item1 != dst.ColumnType)
                        {
                            return false;
                        }

                        var drillSpanDst = dst as DrillSpanColumnViewModel;
                        if (drillSpanDst != null)
                        {
                            return src.Item2?.DrillSpanId == drillSpanDst.DrillSpanId;
                        }

                        return true;
                    },
                    src =>
                    {
                        // Descriptors with a span become DrillSpanColumnViewModel; those without
                        // one become DrillSpanFixedColumnViewModel of the given type.
                        if (src.Item2 != null)
                        {
                            return new DrillSpanColumnViewModel(this, src.Item2);
                        }
                        else
                        {
                            return new DrillSpanFixedColumnViewModel(this, src.Item1);
                        }
                    });

                // Rows are synchronized by DrillSpanId inside UpdateListAndRestoreSelection, and
                // its result is assigned through the SelectedDrillSpan setter, so the id follows
                // the restored selection.
                SelectedDrillSpan = DrillSpans.UpdateListAndRestoreSelection(SelectedDrillSpan, () => {
                    DrillSpans.SynchronizeVMWith(sourceDrillSpans,
                        (src, dst) => src.DrillSpanId == dst.DrillSpanId,
                        src => new DrillSpanViewModel(this, src)
                    );
                });
            }
        }
        /// <summary>
        /// Adds one summary error whenever any document error targets an IDrillSpan, however many
        /// there are; spans in every stack count, not only those in the selected one.
        /// </summary>
        protected override ValidationResult GetOverallValidationResult()
        {
            var drillSpanErrors = Document.ValidationResult.Errors.Where(x => x.Target is IDrillSpan);
            var result = base.GetOverallValidationResult();
            if (drillSpanErrors.Any())
            {
                result.Annotations.Add(new ValidationAnnotation(null, null, "Back drill error(s) found", ValidationSeverity.Error));
            }
            return result;
        }

        /// <summary>
        /// Commands are created before the read-only check, so they exist for every document; only
        /// editable documents set up an integration adapter.
        /// </summary>
        private void InitializeCommands()
        {
            AddDrillSpanCommand = new SimpleCommand(AddDrillSpanExecuted, AddDrillSpanCanExecute);
            DeleteDrillSpanCommand = new SimpleCommand(DeleteDrillSpanExecuted, DeleteDrillSpanCanExecute);

            if (Document.IsReadOnly)
            {
                return;
            }

            var adapter = IntegrationService?.ConstructEntityAdapter(ObjectType.DrillSpan, Document, DocumentViewModel.SelectedStack, this);
            IntegrationService?.InitializeAdapter(Document.DocumentId, adapter);
        }

        public ICommand AddDrillSpanCommand { get; private set; }

        private void AddDrillSpanExecuted()
        {
            // Set from inside the UpdateSource action, so the inserted span can be selected after
            // the edit when the action returned one.
            IDrillSpan newDrillSpan = null;

            UpdateSource("Add drill type",
                () =>
                {
                    // Inserts relative to the selected span's Id, or with null when none is
                    // selected; SelectedStackId.Value needs a selected stack, which
                    // AddDrillSpanCanExecute checks.
                    newDrillSpan = DrillSpanEditor.InsertDefaultDrillSpan(
                        null,
                        SelectedStackId.Value,
                        SelectedDrillSpanId?.Id,
                        false
                    );
                });

            if (newDrillSpan != null)
            {
                SelectedDrillSpanId = newDrillSpan.DrillSpanId;
            }
        }

        private bool AddDrillSpanCanExecute()
        {
            var canExecute = false;
            // An exception raised during the check leaves canExecute false through onErrorAction,
            // so the command stays disabled.
            UIService.ExceptionBarrier(() =>
            {
                canExecute = SelectedStackId != null &&
                             (DrillSpanEditor?.CanInsertDefaultDrillSpan(null, SelectedStackId.Value, SelectedDrillSpanId?.Id, false) == true);
            }, sender: this, onErrorAction: ex =>
            {
                canExecute = false;
            });

            return canExecute;
        }

        public ICommand DeleteDrillSpanCommand { get; private set; }

        private void DeleteDrillSpanExecuted()
        {
            UpdateSource("Delete drill type",
                () =>
                {
                    // Deletes the selected span; DeleteDrillSpanCanExecute requires a selected id
                    // and the editor's approval.
                    DrillSpanEditor.DeleteDrillSpan(SelectedDrillSpanId.Value);
                });
        }

        private bool DeleteDrillSpanCanExecute()
        {
            var canExecute = false;
            // Same guard pattern as AddDrillSpanCanExecute: no selection, a missing editor or an
            // exception all give false.
            UIService.ExceptionBarrier(() =>
            {
                canExecute = SelectedDrillSpanId != null &&
                             (DrillSpanEditor?.CanDeleteDrillSpan(SelectedDrillSpanId.Value) == true);
            }, sender: this, onErrorAction: ex =>
            {
                canExecute = false;
            });

            return canExecute;
        }
    }
}
