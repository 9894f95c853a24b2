/*
 * Shows the layers of one stack in a stackup document as grid rows and lets the user insert, move
 * and delete layers through five routed commands. Rows come from GetSourceEntities, which can flip
 * the section between the outermost layout-main layers when ReverseMainLayers is set; they are
 * rebuilt when the stack, document or messenger notifications say the source changed. Each rebuild
 * is wrapped between a PreviewLayerStackChange and a LayerStackChanged routed event, with the
 * second raised in a finally block. Row states come from the LayerStateSource dictionary, whose
 * change notifications are attached and detached together with the other externals. Command
 * handlers adjust the reference layer and direction before calling the document's layer editor.
 * Each CanExecute runs the same adjustment as its Executed handler, so the enabled state matches
 * the edit that will run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Wpf;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Diagnostics;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf.Controls;
using Melnotro.Infrastructure.Wpf.Controls.Notifications;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Controls.Implementation;
// using Melnotro.LayerStackManager.UI.Resources.Icons; (no such namespace; declaring it would hide the Resources class elsewhere)
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList.UI;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// Derives from EntityGrid, which supplies the row list, the selected entity id, the
    /// source-update scopes and the attach, detach and messenger hooks that are overridden below.
    /// </summary>
    public class LayerGrid : EntityGrid
    {
        #region Dependency Properties

        /// <summary>
        /// Document, LayerStateSource and ReverseMainLayers all share the OnEnvironmentChanged
        /// callback, so a change to any of them reaches the same instance hook.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty =
           DependencyProperty.Register("Document", typeof(IStackupDocument), typeof(LayerGrid), new PropertyMetadata(null, OnEnvironmentChanged));

        public static readonly DependencyProperty LayerStateSourceProperty =
            DependencyProperty.Register("LayerStateSource", typeof(IReadOnlyDictionary<LayerId, LayerState>), typeof(LayerGrid), new PropertyMetadata(null, OnEnvironmentChanged));

        public static readonly DependencyProperty ReverseMainLayersProperty =
            DependencyProperty.Register("ReverseMainLayers", typeof(bool), typeof(LayerGrid), new PropertyMetadata(false, OnEnvironmentChanged));

        /// <summary>
        /// StackId has its own callback, which rebuilds the insert menu and the rows for the new
        /// stack between the two stack-change events.
        /// </summary>
        public static readonly DependencyProperty StackIdProperty =
           DependencyProperty.Register("StackId", typeof(Guid?), typeof(LayerGrid), new PropertyMetadata(null, OnStackIdChanged));

        /// <summary>
        /// Kept in step with the base SelectedEntityId in both directions; see
        /// OnSelectedLayerIdChanged and OnSelectedEntityIdChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedLayerIdProperty =
            DependencyProperty.Register("SelectedLayerId", typeof(LayerId?), typeof(LayerGrid), new PropertyMetadata(null, OnSelectedLayerIdChanged));

        /// <summary>
        /// The key is private, so only this class can set IsEnabledColumnVisible, through the
        /// private setter of its accessor.
        /// </summary>
        private static readonly DependencyPropertyKey isEnabledColumnVisiblePropertyKey
            = DependencyProperty.RegisterReadOnly("IsEnabledColumnVisible", typeof(bool), typeof(LayerGrid), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsEnabledColumnVisibleProperty = isEnabledColumnVisiblePropertyKey.DependencyProperty;

        /// <summary>
        /// LayerBrushResourceKeyProvider and IsReadOnly register no change callback, so setting
        /// them does not trigger a rebuild here.
        /// </summary>
        public static readonly DependencyProperty LayerBrushResourceKeyProviderProperty =
            DependencyProperty.Register("LayerBrushResourceKeyProvider", typeof(ILayerBrushResourceKeyProvider), typeof(LayerGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(LayerGrid), new PropertyMetadata(false));

        #endregion

        #region Constructors

        static LayerGrid()
        {
            // Points the default style key at LayerGrid, so the theme style keyed by this type is
            // used instead of the base grid's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayerGrid), new FrameworkPropertyMetadata(typeof(LayerGrid)));
        }

        /// <summary>
        /// Binds each routed command to this instance's handlers, so the commands are handled when
        /// they are routed through the grid.
        /// </summary>
        public LayerGrid()
        {
            // register insert above layer command
            this.CommandBindings.Add(new CommandBinding(
                LayerGrid.InsertLayerAboveCommand,
                InsertLayerAboveExecuted,
                InsertLayerAboveCanExecute));

            // register insert below layer command
            this.CommandBindings.Add(new CommandBinding(
                LayerGrid.InsertLayerBelowCommand,
                InsertLayerBelowExecuted,
                InsertLayerBelowCanExecute));

            // register move layer up command
            this.CommandBindings.Add(new CommandBinding(
                LayerGrid.MoveLayerUpCommand,
                MoveLayerUpExecuted,
                MoveLayerUpCanExecute));

            // register move layer down command
            this.CommandBindings.Add(new CommandBinding(
                LayerGrid.MoveLayerDownCommand,
                MoveLayerDownExecuted,
                MoveLayerDownCanExecute));

            // register delete layer command
            this.CommandBindings.Add(new CommandBinding(
                LayerGrid.DeleteLayerCommand,
                DeleteLayerExecuted,
                DeleteLayerCanExecute));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Rebuilt by UpdateInsertLayerItemsFromSource; a null entry is a separator placed between
        /// two layer type groups.
        /// </summary>
        public ObservableList<InsertLayerItem> InsertLayerItems { get; } = new ObservableList<InsertLayerItem>();

        #endregion

        #region RoutedEvents

        // Declare events
        public static readonly RoutedEvent PreviewLayerStackChangeEvent =
            EventManager.RegisterRoutedEvent("PreviewLayerStackChange", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LayerGrid));

        /// <summary>
        /// Both stack-change events bubble, so a parent element can observe the start and the end
        /// of a row rebuild.
        /// </summary>
        public static readonly RoutedEvent LayerStackChangedEvent =
            EventManager.RegisterRoutedEvent("LayerStackChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LayerGrid));

        // Declare commands
        public static readonly RoutedCommand InsertLayerAboveCommand = new RoutedCommand("InsertLayerAbove", typeof(LayerGrid));
        /// <summary>
        /// Each insert command takes the layer type id as a Guid command parameter; the move and
        /// delete commands act on SelectedLayerId.
        /// </summary>
        public static readonly RoutedCommand InsertLayerBelowCommand = new RoutedCommand("InsertLayerBelow", typeof(LayerGrid));
        public static readonly RoutedCommand MoveLayerUpCommand = new RoutedCommand("MoveLayerUp", typeof(LayerGrid));
        public static readonly RoutedCommand MoveLayerDownCommand = new RoutedCommand("MoveLayerDown", typeof(LayerGrid));
        public static readonly RoutedCommand DeleteLayerCommand = new RoutedCommand("DeleteLayer", typeof(LayerGrid));

        // Provide CLR accessors for adding and removing an event handler.
        public event RoutedEventHandler PreviewLayerStackChange
        {
            add { AddHandler(LayerGrid.PreviewLayerStackChangeEvent, value); }
            remove { RemoveHandler(LayerGrid.PreviewLayerStackChangeEvent, value); }
        }

        // Provide CLR accessors for adding and removing an event handler.
        public event RoutedEventHandler LayerStackChanged
        {
            add { AddHandler(LayerGrid.LayerStackChangedEvent, value); }
            remove { RemoveHandler(LayerGrid.LayerStackChangedEvent, value); }
        }

        #endregion

        #region Properties

        [DependencyInjection(true)]
        public IStackupDocument Document
        {
            get { return (IStackupDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public IReadOnlyDictionary<LayerId, LayerState> LayerStateSource
        {
            get { return (IReadOnlyDictionary<LayerId, LayerState>)GetValue(LayerStateSourceProperty); }
            set { SetValue(LayerStateSourceProperty, value); }
        }

        /// <summary>
        /// Top main layer should be on the bottom of the list and bot main layer should be on the top
        /// </summary>
        public bool ReverseMainLayers
        {
            get { return (bool)GetValue(ReverseMainLayersProperty); }
            set { SetValue(ReverseMainLayersProperty, value); }
        }

        public bool IsEnabledColumnVisible
        {
            get { return (bool)GetValue(IsEnabledColumnVisibleProperty); }
            private set { SetValue(isEnabledColumnVisiblePropertyKey, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public Guid? StackId
        {
            get { return (Guid?)GetValue(StackIdProperty); }
            set { SetValue(StackIdProperty, value); }
        }

        public LayerId? SelectedLayerId
        {
            get { return (LayerId?)GetValue(SelectedLayerIdProperty); }
            set { SetValue(SelectedLayerIdProperty, value); }
        }

        public ILayerBrushResourceKeyProvider LayerBrushResourceKeyProvider
        {
            get { return (ILayerBrushResourceKeyProvider)GetValue(LayerBrushResourceKeyProviderProperty); }
            set { SetValue(LayerBrushResourceKeyProviderProperty, value); }
        }

        #endregion

        #region Property changed hooks

        protected override bool CheckDependenciesSatisfiedCore()
        {
            // The grid counts as ready only when the base dependencies are satisfied and a
            // document has been set.
            return base.CheckDependenciesSatisfiedCore() && Document != null;
        }

        private static void OnEnvironmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LayerGrid)d).OnEnvironmentChanged();
        }

        private static void OnStackIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LayerGrid)d).OnStackIdChanged();
        }

        /// <summary>
        /// Rebuilds only the insert menu and the rows, not the full UpdateFromSource path.
        /// </summary>
        private void OnStackIdChanged()
        {
            var e = new RoutedEventArgs(PreviewLayerStackChangeEvent, this);
            RaiseEvent(e);

            // The try/finally makes sure LayerStackChanged follows PreviewLayerStackChange even
            // when a rebuild throws, so listeners that paired the two events are not left waiting.
            try
            {
                UpdateInsertLayerItemsFromSource();
                UpdateRowsFromSource();
            }
            finally
            {
                e = new RoutedEventArgs(LayerStackChangedEvent, this);
                RaiseEvent(e);
            }
        }

        private static void OnSelectedLayerIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LayerGrid)d).OnSelectedLayerIdChanged();
        }

        private void OnSelectedLayerIdChanged()
        {
            // Only the entity Guid is passed on; the stack part of the incoming value is dropped.
            SelectedEntityId = SelectedLayerId?.Id;
        }

        protected override void OnSelectedEntityIdChanged(Guid? oldValue, Guid? newValue)
        {
            base.OnSelectedEntityIdChanged(oldValue, newValue);

            // Rebuilds the layer id from the selected entity Guid and this grid's StackId, so the
            // stack part always comes from StackId; with no entity selected or no StackId the
            // result is null.
            SelectedLayerId = SelectedEntityId.HasValue && StackId.HasValue
                ? new LayerId(SelectedEntityId.Value, StackId.Value)
                : (LayerId?)null;
        }

        #endregion

        #region OnAttachExternals OnDetachExternals

        /// <summary>
        /// Holds the very dictionary that was subscribed, so OnDetachExternals unsubscribes from
        /// that instance even if LayerStateSource has been replaced in the meantime.
        /// </summary>
        private INotifyDictionaryChanged layerStateSourceNdc;

        protected override void OnAttachExternals()
        {
            base.OnAttachExternals();

            // Change notification is optional: a plain read-only dictionary is still read for
            // states, but later edits to it are not picked up automatically.
            layerStateSourceNdc = LayerStateSource as INotifyDictionaryChanged;
            if (layerStateSourceNdc != null)
            {
                layerStateSourceNdc.DictionaryChanged += OnLayerStateSourceChanged;
            }
        }

        protected override void OnDetachExternals()
        {
            base.OnDetachExternals();

            if (layerStateSourceNdc != null)
            {
                layerStateSourceNdc.DictionaryChanged -= OnLayerStateSourceChanged;
            }
            // Cleared so that a second detach does not try to unsubscribe again.
            layerStateSourceNdc = null;
        }

        #endregion

        #region Updating from source

        /// <summary>
        /// Any dictionary change refreshes the states of every row rather than just the changed
        /// key.
        /// </summary>
        private void OnLayerStateSourceChanged(object sender, DictionaryChangedEventArgs e)
        {
            UpdateLayerStatesFromSource();
        }

        /// <summary>
        /// Same event pairing as OnStackIdChanged, but runs the full base update before refreshing
        /// the insert menu.
        /// </summary>
        protected override void UpdateFromSourceCore()
        {
            var e = new RoutedEventArgs(PreviewLayerStackChangeEvent, this);
            RaiseEvent(e);

            try
            {
                base.UpdateFromSourceCore();
                UpdateInsertLayerItemsFromSource();
            }
            finally
            {
                e = new RoutedEventArgs(LayerStackChangedEvent, this);
                RaiseEvent(e);
            }
        }

        private void UpdateInsertLayerItemsFromSource()
        {
            // Runs inside an update-from-source scope supplied by the base class, like the row
            // state refresh below.
            using (NewUpdateFromSourceScope())
            {
                InsertLayerItems.Clear();

                // Separators go only between groups: groups [a, b] and [c] give a, b, null, c,
                // with no leading or trailing null.
                var isFirstGroup = true;
                foreach (var layerTypeGroup in Helper.GetAvailableLayerTypeGroups(Document, StackId))
                {
                    if (!isFirstGroup)
                    {
                        InsertLayerItems.Add(null);
                    }
                    isFirstGroup = false;

                    foreach (var layerType in layerTypeGroup)
                    {
                        InsertLayerItems.Add(new InsertLayerItem(this, layerType));
                    }
                }
            }
        }

        private void UpdateLayerStatesFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                // Every row here was made by CreateRow, so the cast to LayerGridRow holds.
                foreach (var row in Rows.Cast<LayerGridRow>())
                {
                    // A layer missing from the dictionary, or a null dictionary, gives
                    // LayerState.Normal.
                    row.LayerState = LayerStateSource?.GetOrDefault(row.SourceLayer.LayerId, LayerState.Normal) ?? LayerState.Normal;
                }
            }
        }

        protected override IEnumerable<IEntity> GetSourceEntities()
        {
            // With no StackId, or when the stack lookup yields null, the method returns no layers.
            var layerStackInfo = StackId.HasValue
                ? Document.Stackup.Stacks.Dictionary.GetOrDefault(StackId.Value)?.LayerStackInfo
                : null;

            if (layerStackInfo != null)
            {
                // The covariant cast lets the reordering and hidden-layer filter below work on
                // ILayer and still be returned as IEntity.
                var sourceLayer = (IEnumerable<ILayer>)layerStackInfo.AllLayers;
                if (ReverseMainLayers)
                {
                    // Top and bottom main layers are the first and last layout-main layers in
                    // stack order; with one main layer both are that layer.
                    var topMainLayer = sourceLayer.Where(l => l.IsLayoutMain()).FirstOrDefault();
                    var botMainLayer = sourceLayer.Where(l => l.IsLayoutMain()).LastOrDefault();
                    // Everything before the top main layer stays in place; with no main layer at
                    // all, topMainLayer is null and this takes every layer.
                    var topRestLayers = sourceLayer.TakeWhile(l => l != topMainLayer).ToList();
                    // Everything after the bottom main layer also stays in place; with no main
                    // layer this part is empty.
                    var botRestLayers = botMainLayer != null
                        ? sourceLayer.SkipWhile(l => l != botMainLayer).Skip(1).ToList()
                        : new List<ILayer>();

                    var firstBotOuterLayer = botRestLayers.FirstOrDefault();
                    // Takes the top main layer and everything after it up to the first layer after
                    // the bottom main layer; if there is none, it runs to the end.
                    var topDielectricsAndPELayers = sourceLayer.SkipWhile(l => l != topMainLayer).TakeWhile(l => l != firstBotOuterLayer);

                    // Example: A, M1, D1, M2, B with M1 and M2 layout-main gives top part A,
                    // middle M1, D1, M2, bottom part B, and the result A, M2, D1, M1, B. With no
                    // main layer the middle is empty and the order is unchanged.
                    sourceLayer = topRestLayers.Concat(topDielectricsAndPELayers.Reverse()).Concat(botRestLayers);
                }

                // Hidden layers are dropped after reordering, so they count as positions in the
                // reorder but never become rows.
                return sourceLayer.Where(l => !l.IsHidden());
            }
            else
            {
                return Enumerable.Empty<ILayer>();
            }
        }

        protected override bool RowEqualityComparer(IEntity entity, EntityGridRow row)
        {
            var layer = (ILayer)entity;
            var layerRow = (LayerGridRow)row;

            // A row matches an entity when their layer ids are equal, which is how the base class
            // pairs existing rows with source layers.
            return layer.LayerId == layerRow.SourceLayer.LayerId;
        }

        protected override EntityGridRow CreateRow(IEntity entity)
        {
            return new LayerGridRow(this, (ILayer)entity);
        }

        protected override void OnAfterRowsUpdatedFromSource()
        {
            base.OnAfterRowsUpdatedFromSource();
            // New or changed rows start without a state from the dictionary, so states are applied
            // once the rows have been updated.
            UpdateLayerStatesFromSource();
        }

        #endregion

        #region Messenger subscription

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            // Messages are registered with this grid as recipient; UnsubscribeMessenger removes
            // the same two handlers.
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<StackupTechnologyChangedMessage>(this, OnStackupTechnologyChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<StackupTechnologyChangedMessage>(this, OnStackupTechnologyChangedMessage);
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            // Messages for other documents are ignored.
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // The insert menu depends only on this stack, so it is rebuilt only when an aggregated
            // stack change names this StackId.
            if (message.GetMessages<LayerStackChangedMessage>().Any(m => m.StackId == StackId))
            {
                UpdateInsertLayerItemsFromSource();
            }

            // Any layer collection or stackup change in the document rebuilds the rows, whatever
            // stack it concerns.
            if (message.GetMessages<LayerCollectionChangedMessage>().Any() || message.GetMessages<StackupChangedMessage>().Any())
            {
                UpdateRowsFromSource();
            }
        }

        private void OnStackupTechnologyChangedMessage(StackupTechnologyChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // A technology change runs the full update, including rows and insert menu, with the
            // stack-change events around it.
            UpdateFromSource();
        }

        #endregion

        #region Validation callbacks

        protected override void OnTableViewValidateCell(object sender, GridCellValidationEventArgs e)
        {
            // Base cell validation runs only for dimensional values; edits of any other value type
            // skip it.
            if (e.Value is IDimValue)
            {
                base.OnTableViewValidateCell(sender, e);
            }
        }

        /// <summary>
        /// Empty override, so the base row validation does not run for this grid.
        /// </summary>
        protected override void OnTableViewValidateRow(object sender, GridRowValidationEventArgs e)
        {
        }

        #endregion

        #region Editor functions

        /// <summary>
        /// Adjusts refLayerId and insertBefore in place for the stackup type; if the reference
        /// layer or layer type cannot be resolved, both are left as they came in.
        /// </summary>
        private void CoerceInsertOperation(Guid? layerTypeId, ref Guid? refLayerId, ref bool insertBefore)
        {
            //normalize input
            var stackup = Document.Stackup;

            ILayer refLayer = null;
            ITypeMetadata layerType;

            if (StackId.HasValue)
            {
                var stack = stackup.Stacks.Dictionary.GetOrDefault(StackId.Value);
                
                // Without a StackId, refLayer stays null and the method returns early without
                // changes.
                refLayer = refLayerId.HasValue ?
                    stack.Layers.Dictionary.GetOrDefault(refLayerId.Value) :
                    null;
            }

            layerType = layerTypeId.HasValue ?
                    Document.LayerSchema.GetTypeMetadata(layerTypeId.Value) :
                    null;

            //resolve
            if (refLayer == null || layerType == null)
            {
                return;
            }

            // Standard stackups can only change the reference layer; PE stackups can also flip
            // insertBefore. Other stackup types keep the request as given.
            switch (stackup.Type)
            {
                case StackupType.Standard:
                    refLayerId = CoerceStandardStackInsertOperation(insertBefore, stackup, ref refLayer, layerType);
                    break;
                case StackupType.PE:
                    refLayerId = CoercePEStackInsertOperation(ref insertBefore, stackup, ref refLayer, layerType);
                    break;
            }
        }

        /// <summary>
        /// Works on the stack's layer order: the reference is redirected around the run of PE
        /// layers, and insertBefore is flipped when the reference is a layout-main layer.
        /// </summary>
        private Guid? CoercePEStackInsertOperation(ref bool insertBefore, IStackup stackup, ref ILayer refLayer, ITypeMetadata layerType)
        {
            var reverseLayersForInsertOnLayoutMainLayer = refLayer.IsLayoutMain();
            var newLayerIsLayoutMainLayer = layerType.IsLayoutMain();

            var stack = StackId.HasValue ? stackup.Stacks.Dictionary.GetOrDefault(StackId.Value) : null;

            // First and last PE layers in stack order; with a single PE layer both are that layer.
            var firstPELayer = stack?.Layers?.Where(l => l.IsPELayer())
                                             .FirstOrDefault();
                                                               
            var lastPELayer = stack?.Layers?.Where(l => l.IsPELayer())
                                            .LastOrDefault();

            // The layer directly before the first PE layer, since TakeWhile stops at that layer
            // and LastOrDefault keeps the last one taken.
            var firstNotPELayer = stack?.Layers?.TakeWhile(l => l != firstPELayer)
                                                .LastOrDefault();

            // The layer directly after the last PE layer, found by walking the stack from the end
            // back to that layer.
            var lastNotPELayer = stack?.Layers?.Reverse()
                                               .TakeWhile(l => l != lastPELayer)
                                               .LastOrDefault();

            // A layout-main reference swaps above and below for every layer type.
            if (reverseLayersForInsertOnLayoutMainLayer)
            {
                insertBefore = !insertBefore;
            }

            // A non-main layer inserted next to the first or last PE layer that is also
            // layout-main is moved to the opposite end of the PE run, and the direction is flipped
            // back. Example: insertBefore true on the first PE layer becomes false, then true
            // again with the last PE layer as reference.
            if (reverseLayersForInsertOnLayoutMainLayer && !newLayerIsLayoutMainLayer)
            {
                if (refLayer == firstPELayer)
                {
                    refLayer = lastPELayer;
                    insertBefore = !insertBefore;
                }
                else if (refLayer == lastPELayer)
                {
                    refLayer = firstPELayer;
                    insertBefore = !insertBefore;
                }
            }
            else if (!reverseLayersForInsertOnLayoutMainLayer && newLayerIsLayoutMainLayer)
            {
                // A layout-main layer inserted after the layer just before the PE run goes after
                // the last PE layer instead, keeping insertBefore false.
                if (refLayer == firstNotPELayer && !insertBefore)
                {
                    refLayer = lastPELayer;
                }
                else if (refLayer == lastNotPELayer && insertBefore)
                {
                    // Likewise, a layout-main layer inserted before the layer just after the PE
                    // run goes before the first PE layer.
                    refLayer = firstPELayer;
                }
            }

            var refLayerId = refLayer == null
                ? (Guid?)null
                : refLayer.Id;

            return refLayerId;
        }

        /// <summary>
        /// Only the reference layer can change here; insertBefore is taken by value and stays as
        /// the caller set it.
        /// </summary>
        private Guid? CoerceStandardStackInsertOperation(bool insertBefore, IStackup stackup, ref ILayer refLayer, ITypeMetadata layerType)
        {
            
            if (layerType.IsBikiniCoverlay())
            {
                if (StackId.HasValue)
                {
                    var stack = stackup.Stacks.Dictionary.GetOrDefault(StackId.Value);
                    // A bikini coverlay aimed at any main master layer goes outside that whole
                    // run: before the first one when inserting before, after the last one
                    // otherwise. Example: main master layers M1, M2, M3 with reference M2 and
                    // insert before gives reference M1.
                    if (stack.LayerStackInfo.MainMasterLayers.Contains(refLayer))
                    {
                        refLayer = insertBefore ? stack.LayerStackInfo.MainMasterLayers.First() : stack.LayerStackInfo.MainMasterLayers.Last();
                    }
                }
            }
            
            var refLayerId = refLayer == null
                ? (Guid?)null
                : refLayer.Id;

            return refLayerId;
        }

        /// <returns>True if the selected layer should be moved up in the stack</returns>
        private bool CoerceMoveOperation(bool insertBefore)
        {
            // Without reversed display, up and down mean what they say.
            if (!ReverseMainLayers)
            {
                return insertBefore;
            }

            var selectedLayer = SelectedLayerId.HasValue
                ? Document.Stackup.GetLayer(SelectedLayerId.Value)
                : null;

            // In reversed display only a selected layout-main layer has its direction flipped; for
            // example move up on such a layer returns false, so the handlers call the move-down
            // edit.
            if (selectedLayer != null && selectedLayer.IsLayoutMain())
            {
                return !insertBefore;
            }

            return insertBefore;
        }

        private void InsertLayerAboveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateSource("Insert layer above", () =>
            {
                // The parameter must be a Guid; the matching CanExecute returns false otherwise,
                // so the cast is expected to hold when the command runs.
                var layerTypeId = (Guid)e.Parameter;
                var refLayerId = SelectedLayerId?.Id;
                var insertBefore = true;

                // Same adjustment as in the CanExecute handler, so the insert runs with the values
                // that were checked.
                CoerceInsertOperation(layerTypeId, ref refLayerId, ref insertBefore);

                // The stack id comes from SelectedLayerId, which CanExecute requires to be set.
                Document.DocumentEditor?.LayerEditor?.InsertDefaultLayer(layerTypeId, SelectedLayerId.Value.StackId, refLayerId, insertBefore);
            }, null, false);
        }

        private void InsertLayerAboveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any exception while checking makes the command unavailable instead of escaping the
            // command system.
            UIService.ExceptionBarrier(
                () =>
                {
                    if (e.Parameter is Guid && SelectedLayerId != null)
                    {
                        var layerTypeId = (Guid)e.Parameter;
                        var refLayerId = SelectedLayerId?.Id;
                        var insertBefore = true;

                        CoerceInsertOperation(layerTypeId, ref refLayerId, ref insertBefore);

                        // Only an explicit true from the layer editor enables the command; a
                        // missing editor gives false.
                        e.CanExecute = Document.DocumentEditor?.LayerEditor?.CanInsertDefaultLayer(layerTypeId, SelectedLayerId.Value.StackId, refLayerId, insertBefore) == true;
                    }
                    else
                    {
                        e.CanExecute = false;
                    }
                }, "InsertLayerAboveCanExecute", this, ex => { e.CanExecute = false; });
            // Marked handled after the barrier in every case, so the query does not travel further
            // up the tree.
            e.Handled = true;
        }

        private void InsertLayerBelowExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateSource("Insert layer below", () =>
            {
                var layerTypeId = (Guid)e.Parameter;
                var refLayerId = SelectedLayerId?.Id;
                // Identical to the insert-above path except that the new layer goes after the
                // reference layer unless coercion flips it.
                var insertBefore = false;

                CoerceInsertOperation(layerTypeId, ref refLayerId, ref insertBefore);

                Document.DocumentEditor?.LayerEditor?.InsertDefaultLayer(layerTypeId, SelectedLayerId.Value.StackId, refLayerId, insertBefore);
            }, null, false);
        }

        private void InsertLayerBelowCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(
                () =>
                {
                    if (e.Parameter is Guid && SelectedLayerId != null)
                    {
                        var layerTypeId = (Guid)e.Parameter;
                        var refLayerId = SelectedLayerId?.Id;
                        var insertBefore = false;

                        CoerceInsertOperation(layerTypeId, ref refLayerId, ref insertBefore);

                        e.CanExecute = Document.DocumentEditor?.LayerEditor?.CanInsertDefaultLayer(layerTypeId, SelectedLayerId.Value.StackId, refLayerId, insertBefore) == true;
                    }
                    else
                    {
                        e.CanExecute = false;
                    }
                }, "InsertLayerBelowCanExecute", this, ex => { e.CanExecute = false; });
            e.Handled = true;
        }

        private void MoveLayerUpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateSource("Move layer up", () =>
            {
                // CoerceMoveOperation(true) is false only for a layout-main layer in reversed
                // display, which then moves down in the stack to look like moving up.
                if (CoerceMoveOperation(true))
                {
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerUp(SelectedLayerId.Value);
                }
                else
                {
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerDown(SelectedLayerId.Value);
                }
            }, null, false);
        }

        private void MoveLayerUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(
                () =>
                {
                    // Uses the same direction decision as the Executed handler, so the enabled
                    // state reflects the edit that will actually run.
                    if (CoerceMoveOperation(true))
                    {
                        e.CanExecute = SelectedLayerId.HasValue && Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerUp(SelectedLayerId.Value) == true;
                    }
                    else
                    {
                        e.CanExecute = SelectedLayerId.HasValue && Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerDown(SelectedLayerId.Value) == true;
                    }
                }, "MoveLayerUpCanExecute", this, ex => { e.CanExecute = false; });
            e.Handled = true;
        }

        private void MoveLayerDownExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateSource("Move layer down", () =>
            {
                // Mirror of move up: the default is a move down, switched to a move up for a
                // layout-main layer in reversed display.
                if (CoerceMoveOperation(false))
                {
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerUp(SelectedLayerId.Value);
                }
                else
                {
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerDown(SelectedLayerId.Value);
                }
            }, null, false);
        }

        private void MoveLayerDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(
                () =>
                {
                    if (CoerceMoveOperation(false))
                    {
                        e.CanExecute = SelectedLayerId.HasValue && Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerUp(SelectedLayerId.Value) == true;
                    }
                    else
                    {
                        e.CanExecute = SelectedLayerId.HasValue && Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerDown(SelectedLayerId.Value) == true;
                    }
                }, "MoveLayerDownCanExecute", this, ex => { e.CanExecute = false; });
            e.Handled = true;
        }

        private void DeleteLayerExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateSource("Delete layer", () =>
            {
                // Deletes the selected layer through the layer editor inside the named source
                // update.
                Document.DocumentEditor?.LayerEditor?.DeleteLayer(SelectedLayerId.Value, config =>
                {
                    // The delete is configured to force transmission line correction through the
                    // editor settings.
                    config.TransmissionLineEditorSettings.ForceCorrection = true;
                });
            }, null, false);
        }

        private void DeleteLayerCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(
                () =>
                {
                    // Enabled only with a selected layer and an explicit true from CanDeleteLayer.
                    e.CanExecute = SelectedLayerId.HasValue && Document.DocumentEditor?.LayerEditor?.CanDeleteLayer(SelectedLayerId.Value) == true;
                }, "DeleteLayerCanExecute", this, ex => { e.CanExecute = false; });
            e.Handled = true;
        }

        #endregion
    }
}
