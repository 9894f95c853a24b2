/*
 * Holds one layer stack: its settings plus three lists of layers, via spans and drill spans, each
 * keyed by the element's Id. Clone produces a copy with the same ids throughout, so span
 * references to layers stay valid as they are. CopyTo instead gives every copied layer a fresh
 * Guid and rewrites the start and stop references of via and drill spans through an old-to-new id
 * map, which is why the layers are copied before the spans. The interface properties present the
 * same lists typed to the public element interfaces.
 */
using System;
using System.Collections.Generic;

using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;


namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    internal class LayerStack : ObservableObject, ILayerStack
    {
        public LayerStack(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        public Guid? TemplateId
        {
            get { return templateId; }
            set { SetAndNotify(ref templateId, value); }
        }

        public string Name
        {
            get { return name; }
            set { SetAndNotify(ref name, value); }
        }

        public LayerStackType Type
        {
            get { return type; }
            set { SetAndNotify(ref type, value); }
        }

        public bool IsSymmetric
        {
            get { return isSymmetric; }
            set { SetAndNotify(ref isSymmetric, value); }
        }

        public bool LibraryCompliance
        {
            get { return libraryCompliance; }
            set { SetAndNotify(ref libraryCompliance, value); }
        }

        public bool IsFlex
        {
            get { return isFlex; }
            set { SetAndNotify(ref isFlex, value); }
        }

        public bool IsManaged
        {
            get { return isManaged; }
            set { SetAndNotify(ref isManaged, value); }
        }

        public ILayerStackInfo LayerStackInfo
        {
            get { return layerStackInfo; }
            set { SetAndNotify(ref layerStackInfo, value); }
        }

 
        /// <summary>
        /// CopyTo relies on these keys: layer ids change on copy, span ids do not.
        /// </summary>
        public ObservableHashedList<Guid, Layer> Layers { get; } = new ObservableHashedList<Guid, Layer>(l => l.Id);

        public ObservableHashedList<Guid, ViaSpan> ViaSpans { get; } = new ObservableHashedList<Guid, ViaSpan>(vs => vs.Id);

        public ObservableHashedList<Guid, DrillSpan> DrillSpans { get; } = new ObservableHashedList<Guid, DrillSpan>(ds => ds.Id);

        /// <summary>
        /// Every layer is cloned against the given stackup but keeps its own stackId, and the new
        /// stack keeps this Id; spans are cloned with their ids and layer references unchanged.
        /// </summary>
        public LayerStack Clone(Stackup stackup)
        {
            var layerStack = new LayerStack(Id)
            {
                isSymmetric = isSymmetric,
                templateId = templateId,
                isFlex = isFlex,
                isManaged = isManaged,
                libraryCompliance = libraryCompliance,
                name = name,
                type = type
            };

            foreach (var layer in Layers)
            {
                layerStack.Layers.Add(layer.Clone(stackup));
            }

            foreach (var viaSpan in ViaSpans)
            {
                layerStack.ViaSpans.Add(viaSpan.Clone());
            }

            foreach (var drillSpan in DrillSpans)
            {
                layerStack.DrillSpans.Add(drillSpan.Clone());
            }

            return layerStack;
        }

        /// <summary>
        /// Writes the settings into an existing stack and appends copied content to its lists; the
        /// target keeps its own Id, which every copied layer and span receives as StackId.
        /// </summary>
        public void CopyTo(Stackup stackup, LayerStack layerStack)
        {
            layerStack.isSymmetric = isSymmetric;
            layerStack.templateId = templateId;
            layerStack.libraryCompliance = libraryCompliance;
            layerStack.isFlex = isFlex;
            layerStack.isManaged = isManaged;
            layerStack.name = name;
            layerStack.type = type;
            // Maps each source layer id to the new id of its copy, so the spans can be pointed at
            // the copied layers.
            var layerMap = new Dictionary<Guid, Guid>();

            foreach (var layer in Layers)
            {
                // Example: a source layer with id A becomes a new layer with a fresh id N and
                // Source "StackupDocument", bound to the given stackup; layer.CopyTo carries over
                // the old stack id, so StackId is reset to the target stack afterwards, and A is
                // mapped to N.
                var newLayer = new Layer(stackup, Guid.NewGuid(), "StackupDocument");
                layer.CopyTo(newLayer);
                newLayer.StackId = layerStack.Id;
                layerStack.Layers.Add(newLayer);
                // Dictionary.Add throws if two source layers share an Id.
                layerMap.Add(layer.Id, newLayer.Id);
            }

            foreach (var viaSpan in ViaSpans)
            {
                // Span ids are kept, unlike layer ids.
                var newViaSpan = new ViaSpan(viaSpan.Id);
                viaSpan.CopyTo(newViaSpan);
                newViaSpan.StackId = layerStack.Id;
                layerStack.ViaSpans.Add(newViaSpan);
                // A start or stop id found in the map is rewritten, e.g. a span from A to B where
                // only A belongs to this stack becomes a span from N to B; an id outside the map
                // and a null id stay as copied.
                if (viaSpan.StartLayerId.HasValue)
                {
                    if (layerMap.ContainsKey(viaSpan.StartLayerId.Value))
                    {
                        newViaSpan.StartLayerId = layerMap[viaSpan.StartLayerId.Value];
                    }
                }
                if (viaSpan.StopLayerId.HasValue)
                {
                    if (layerMap.ContainsKey(viaSpan.StopLayerId.Value))
                    {
                        newViaSpan.StopLayerId = layerMap[viaSpan.StopLayerId.Value];
                    }
                }
            }

            // Drill spans follow the same steps as via spans, with the same remapping of start and
            // stop layers.
            foreach (var drillSpan in DrillSpans)
            {
                var newDrillSpan = new DrillSpan(drillSpan.Id);
                drillSpan.CopyTo(newDrillSpan);
                newDrillSpan.StackId = layerStack.Id;
                layerStack.DrillSpans.Add(newDrillSpan);
                if (drillSpan.StartLayerId.HasValue)
                {
                    if (layerMap.ContainsKey(drillSpan.StartLayerId.Value))
                    {
                        newDrillSpan.StartLayerId = layerMap[drillSpan.StartLayerId.Value];
                    }
                }
                if (drillSpan.StopLayerId.HasValue)
                {
                    if (layerMap.ContainsKey(drillSpan.StopLayerId.Value))
                    {
                        newDrillSpan.StopLayerId = layerMap[drillSpan.StopLayerId.Value];
                    }
                }
            }
        }

        /// <summary>
        /// Each access calls AsGeneralizedReadOnlyHashedList on the typed list to present it under
        /// the interface element type.
        /// </summary>
        IReadOnlyHashedList<Guid, ILayer> ILayerStack.Layers => Layers.AsGeneralizedReadOnlyHashedList<Guid, Layer, ILayer>();

        IReadOnlyHashedList<Guid, IViaSpan> ILayerStack.ViaSpans => ViaSpans.AsGeneralizedReadOnlyHashedList<Guid, ViaSpan, IViaSpan>();

        IReadOnlyHashedList<Guid, IDrillSpan> ILayerStack.DrillSpans => DrillSpans.AsGeneralizedReadOnlyHashedList<Guid, DrillSpan, IDrillSpan>();

        IReadOnlyHashedList<Guid, ILayerData> ILayerStackData.Layers => Layers.AsGeneralizedReadOnlyHashedList<Guid, Layer, ILayerData>();

        IReadOnlyHashedList<Guid, IViaSpanData> ILayerStackData.ViaSpans => ViaSpans.AsGeneralizedReadOnlyHashedList<Guid, ViaSpan, IViaSpanData>();

        IReadOnlyHashedList<Guid, IDrillSpanData> ILayerStackData.DrillSpans => DrillSpans.AsGeneralizedReadOnlyHashedList<Guid, DrillSpan, IDrillSpanData>();

        private Guid? templateId;

        private string name;

        private LayerStackType type;

        private bool isSymmetric;

        private bool libraryCompliance;

        private bool isFlex;

        private bool isManaged;

        private ILayerStackInfo layerStackInfo;
    }

}
