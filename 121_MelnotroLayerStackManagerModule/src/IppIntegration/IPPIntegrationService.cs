/*
 * Tracks, per stackup document, which entity adapter is held for each object type and which view
 * type is current, and turns selection and entity changes into messenger notifications. Callers
 * register adapters through InitializeAdapter or the adapter-taking Notify, and switch the current
 * view with the view-id Notify. They read back through GetSelectedEntities, which returns only the
 * adapter for the current type. ConstructEntityAdapter builds adapters by mapping stack info, the
 * stack and the source onto a new adapter, then initializing it with the document, undo recorder,
 * UI service and messenger. A document's state lasts until ClearAdapters removes it.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;
using Melnotro.LayerStackManager.Module.IppIntegration.Mapping;
using Melnotro.LayerStackManager.Module.IppIntegration.Messages;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.Module.IppIntegration
{
    /// <summary>
    /// Provides integration services for IPP
    /// </summary>
    public partial class IPPIntegrationService : IIntegrationService
    {
        /// <summary>
        /// Shared zero-length result returned when a document has no state or no current view type,
        /// so callers get the same instance rather than a new array each time.
        /// </summary>
        private static readonly ILayerStackEntity[] EmptyEntities = new ILayerStackEntity[0];

        private readonly IMessenger messenger;

        private readonly IMapperProvider mapperProvider; 

        /// <summary>
        /// Selection state keyed by document id; entries are created lazily by
        /// CreateStateIfReqiured and removed only by ClearAdapters.
        /// </summary>
        private readonly Dictionary<Guid, SelectionState> selectedEntitiesInDocument = new Dictionary<Guid, SelectionState>();
        
        /// <summary>
        /// Per-document selection: the current object type plus one adapter stored for each object
        /// type.
        /// </summary>
        private class SelectionState
        {
            public ObjectType CurrentObjectType { get; set; }
            public Dictionary<ObjectType, ILayerStackEntity> SelectedEntities { get; } = new Dictionary<ObjectType, ILayerStackEntity>();

            public SelectionState()
            {
                // CurrentObjectType starts as None, so GetSelectedEntities returns the empty array
                // until a view id selects a type.
                this.CurrentObjectType = ObjectType.None;
                // Seeds a default adapter for each of the four object types so later lookups by
                // type find a value before any adapter is registered; None gets no entry.
                this.SelectedEntities.Add(ObjectType.Stackup, new StackupEntityAdapter());
                this.SelectedEntities.Add(ObjectType.Impedance, new ImpedanceEntityAdapter());
                this.SelectedEntities.Add(ObjectType.ViaSpan, new ViaSpanEntityAdapter());
                this.SelectedEntities.Add(ObjectType.DrillSpan, new DrillSpanEntityAdapter());
            }

            public ILayerStackEntity[] GetCurrentEntities()
            {
                // Indexes by CurrentObjectType, which needs a seeded key; None has no entry, which
                // is why GetSelectedEntities checks for None before calling here.
                return new ILayerStackEntity[] { this.SelectedEntities[this.CurrentObjectType] };
            }
        }
        
        public IPPIntegrationService(IMessenger messenger)
        {
            this.messenger = messenger;
            mapperProvider = new IppIntegrationMappingProvider();
            // The subscription lasts for the service's lifetime; a dim-preference change is
            // forwarded as a selection change.
            messenger.Register<DimPreferencesChangedMessage>(this, OnDimPreferencesChangedMessage);
        }

        private void OnDimPreferencesChangedMessage(DimPreferencesChangedMessage message)
        {
            // Passing StackupSelected makes Notify send a SelectionChangedMessage carrying the
            // incoming message's sender.
            Notify(message.Sender, NotificationType.StackupSelected);
        }

        private void Notify(object sender, NotificationType notificationType)
        {
            // StackupSelected maps to SelectionChangedMessage (notification code 0); every other
            // notification type maps to EntityChangedMessage (code 1).
            NotificationMessageBase msg = (notificationType == NotificationType.StackupSelected)
                                         ? (NotificationMessageBase)new SelectionChangedMessage(sender)
                                         : new EntityChangedMessage(sender);
            messenger.Send(msg);
        }

        public void Notify(object sender, Guid documentId, string viewId)
        {
            // State is created first so the indexer below finds the document; an unrecognized view
            // id sets None, after which GetSelectedEntities returns the empty array for this
            // document.
            this.CreateStateIfReqiured(documentId);
            this.selectedEntitiesInDocument[documentId].CurrentObjectType = GetObjectTypeByViewId(viewId);
            NotificationMessageBase message = new SelectionChangedMessage(sender);
            // Sent as a selection change whichever view became current.
            this.messenger.Send(message);
        }

        private ObjectType GetObjectTypeByViewId(string viewId)
        {
            if (string.IsNullOrEmpty(viewId))
            {
                return ObjectType.None;
            }

            // Matching ignores case: "ViaSpans" lowers to "viaspans" and yields ViaSpan, while an
            // unknown id such as "layers" yields None.
            switch (viewId.ToLowerInvariant())
            {
                case "stackup":
                    return ObjectType.Stackup;
                case "viaspans":
                    return ObjectType.ViaSpan;
                case "impedance":
                    return ObjectType.Impedance;
                case "drillspans":
                    return ObjectType.DrillSpan;
                default:
                    return ObjectType.None;
            }
        }

        public void Notify(object sender, Guid documentId, NotificationType notificationType, ILayerStackEntity adapter)
        {
            this.CreateStateIfReqiured(documentId);
            // Replaces the adapter stored under the adapter's own entity type without changing the
            // current view type, then sends a selection or entity change depending on
            // notificationType.
            this.selectedEntitiesInDocument[documentId].SelectedEntities[adapter.GetEntityType()] = adapter;
            this.Notify(sender, notificationType);
        }

        public void InitializeAdapter(Guid documentId, ILayerStackEntity adapter)
        {
            this.CreateStateIfReqiured(documentId);
            // A null adapter still creates the document's default state but stores nothing.
            if (adapter != null)
            {
                this.selectedEntitiesInDocument[documentId].SelectedEntities[adapter.GetEntityType()] = adapter;
            }
        }

        public ILayerStackEntity[] GetSelectedEntities(Guid documentId)
        {
            if (this.selectedEntitiesInDocument.ContainsKey(documentId))
            {
                // The single-element result holds either a default adapter from SelectionState or
                // the latest one registered for the current type.
                return this.selectedEntitiesInDocument[documentId].CurrentObjectType != ObjectType.None
                    ? this.selectedEntitiesInDocument[documentId].GetCurrentEntities()
                    : EmptyEntities;
            }
            return EmptyEntities;
        }

        public ILayerStackEntity ConstructEntityAdapter(ObjectType objectType, IStackupDocument document, ILayerStack selectedStack, object source)
        {
            // Null when source is not a DocumentViewChildViewModelBase; the undo recorder and UI
            // service passed to Initialize are then null too.
            var documentViewContextViewModel = source as DocumentViewChildViewModelBase;

            var mapper = mapperProvider.GetMapper(null);
            // A null selectedStack gives a null layerStackInfo here instead of an exception.
            var layerStackInfo = selectedStack?.LayerStackInfo;
            switch (objectType)
            {
                case ObjectType.Stackup:
                    // Each case builds its adapter in the same order: a new adapter from the stack
                    // info, then the selected stack and then the source mapped onto that same
                    // result, and only then Initialize.
                    var stackupEntityAdapter = mapper.Map<StackupEntityAdapter>(layerStackInfo);
                    stackupEntityAdapter = mapper.Map(selectedStack, stackupEntityAdapter);
                    stackupEntityAdapter = mapper.Map(source, stackupEntityAdapter);
                    stackupEntityAdapter.Initialize(document,
                                                    selectedStack,
                                                    documentViewContextViewModel?.UndoRecorder,
                                                    documentViewContextViewModel?.UIService,
                                                    messenger);
                    return stackupEntityAdapter;
                case ObjectType.Impedance:
                    var impedanceEntityAdapter = mapper.Map<ImpedanceEntityAdapter>(layerStackInfo);
                    impedanceEntityAdapter = mapper.Map(selectedStack, impedanceEntityAdapter);
                    impedanceEntityAdapter = mapper.Map(source, impedanceEntityAdapter);
                    impedanceEntityAdapter.Initialize(document,
                                                      selectedStack,
                                                      documentViewContextViewModel?.UndoRecorder,
                                                      documentViewContextViewModel?.UIService,
                                                      messenger);
                    return impedanceEntityAdapter;
                case ObjectType.ViaSpan:
                    var viaSpanEntityAdapter = mapper.Map<ViaSpanEntityAdapter>(layerStackInfo);
                    viaSpanEntityAdapter = mapper.Map(selectedStack, viaSpanEntityAdapter);
                    viaSpanEntityAdapter = mapper.Map(source, viaSpanEntityAdapter);
                    viaSpanEntityAdapter.Initialize(document,
                                                    selectedStack,
                                                    documentViewContextViewModel?.UndoRecorder,
                                                    documentViewContextViewModel?.UIService,
                                                    messenger);
                    return viaSpanEntityAdapter;
                case ObjectType.DrillSpan:
                    var drillSpanEntityAdapter = mapper.Map<DrillSpanEntityAdapter>(layerStackInfo);
                    drillSpanEntityAdapter = mapper.Map(selectedStack, drillSpanEntityAdapter);
                    drillSpanEntityAdapter = mapper.Map(source, drillSpanEntityAdapter);
                    drillSpanEntityAdapter.Initialize(document,
                                                      selectedStack,
                                                      documentViewContextViewModel?.UndoRecorder,
                                                      documentViewContextViewModel?.UIService,
                                                      messenger);
                    return drillSpanEntityAdapter;
            }
            // Object types without a case, such as None, produce null.
            return null;
        }

        public void ClearAdapters(Guid documentId)
        {
            // After removal, the next Notify or InitializeAdapter for this id starts again from
            // default adapters and None.
            if (this.selectedEntitiesInDocument.ContainsKey(documentId))
            {
                this.selectedEntitiesInDocument.Remove(documentId);
            }
        }

        /// <summary>
        /// Called by each method that writes into selectedEntitiesInDocument, so their indexer
        /// lookups find the document.
        /// </summary>
        private void CreateStateIfReqiured(Guid documentId)
        {
            if (!this.selectedEntitiesInDocument.ContainsKey(documentId))
            {
                var state = new SelectionState();
                this.selectedEntitiesInDocument.Add(documentId, state);
            }
        }
    }
}
