/*
 * Holds a stack-up model: keyed observable collections of layer stacks, impedance profiles,
 * branches, transmission lines and stack templates, plus a stackup type and roughness settings
 * that notify on change. Lookups resolve an id by first finding the owning stack in Stacks and
 * then the item inside it, and give null or an empty sequence when either step misses. Layer
 * neighbours come from the stack's layer order. Transmission-line lookups pair trace layers with
 * adjacent plating layers, so either side of the pair can be reached from the other. Explicit
 * IStackup and IStackupData members expose the same collections as read-only interface-typed
 * views, and Clone rebuilds the whole model for a document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    /// <summary>
    /// Serves both as the mutable model and, through explicit interface members, as its read-only
    /// IStackup and IStackupData views.
    /// </summary>
    internal class Stackup : ObservableObject, IStackup, IStackupData
    {
        private StackupType type;
        private RoughnessModelType roughnessModelType;
        /// <summary>
        /// Roughness settings start from StackupDefaultSettings until a setter replaces them.
        /// </summary>
        private LengthValue roughnessFactorModelSr = StackupDefaultSettings.MinimumRoughnessFactorModelSR;
        private RelativePercentValue roughnessFactorModelRf = StackupDefaultSettings.RoughnessFactorModelRF;

        /// <summary>
        /// Each list is indexed by the Id selector given here, which is what the Dictionary lookups
        /// below rely on.
        /// </summary>
        public ObservableHashedList<Guid, LayerStack> Stacks { get; } = new ObservableHashedList<Guid, LayerStack>(ls => ls.Id);
        public ObservableHashedList<Guid, ImpedanceProfile> ImpedanceProfiles { get; } = new ObservableHashedList<Guid, ImpedanceProfile>(ip => ip.Id);
        public ObservableHashedList<Guid, Branch> Branches { get; } = new ObservableHashedList<Guid, Branch>(br => br.Id);
        /// <summary>
        /// Keyed by the composite TransmissionLineId, so a layer has one line per impedance profile
        /// and stack.
        /// </summary>
        public ObservableHashedCollection<TransmissionLineId, TransmissionLine> TransmissionLines { get; } = new ObservableHashedCollection<TransmissionLineId, TransmissionLine>(tl => tl.Id);
        public ObservableHashedList<Guid, LayerStack> StackTemplates { get; } = new ObservableHashedList<Guid, LayerStack>(ls => ls.Id);
        
        /// <summary>
        /// Null when no stack has this id.
        /// </summary>
        public ILayerStackInfo GetLayerStackInfo(Guid stackId) =>
            Stacks.Dictionary.GetOrDefault(stackId)?.LayerStackInfo;

        public Layer GetLayer(LayerId layerId) => Stacks.Dictionary.GetOrDefault(layerId.StackId)?.Layers.Dictionary.GetOrDefault(layerId.Id);

        public IEnumerable<Layer> GetLayersOfStack(Guid stackId, bool skipDisabled = false, Func<Layer, bool> filter = null)
        {
            var stack        = Stacks.Dictionary.GetOrDefault(stackId);
            // An unknown stack gives an empty sequence, not null, so callers can enumerate
            // directly.
            if (stack == null) return new Layer[0];
            // With skipDisabled false every layer passes; with true only enabled ones do. The
            // query is deferred, so it reads the stack's layers when enumerated, not when called.
            var layersOfStack = stack.Layers.Where(l => l.IsEnabled || !skipDisabled);
            if (filter != null) layersOfStack = layersOfStack.Where(filter);
            return layersOfStack;
        }

        public IEnumerable<Layer> GetLayersAbove(LayerId layerId, bool skipDisabled = false, Func<Layer, bool> filter = null)
        {
            // Walks the stack from the far end back to the given layer, then drops it, so results
            // run nearest-first. For layers [L1,L2,L3,L4] and L3: reversed [L4,L3,L2,L1], skip to
            // [L3,L2,L1], drop one gives [L2,L1]. If the layer is absent, or disabled while
            // skipDisabled is true, the result is empty.
            var layersAbove = GetLayersOfStack(layerId.StackId, skipDisabled)
                             .Reverse()
                             .SkipWhile(l => l.Id != layerId.Id)
                             .Skip(1);
            // The filter is applied only after locating the start layer, so a layer the filter
            // rejects can still serve as the starting point.
            if (filter != null) layersAbove = layersAbove.Where(filter);
            return layersAbove;
        }

        public Layer GetLayerAbove(LayerId layerId, bool skipDisabled = false, Func<Layer, bool> filter = null)
        {
            // Nearest layer above that passes the filters, or null.
            return GetLayersAbove(layerId, skipDisabled, filter).FirstOrDefault();
        }

        public IEnumerable<Layer> GetLayersBelow(LayerId layerId, bool skipDisabled = false, Func<Layer, bool> filter = null)
        {
            // Same walk as GetLayersAbove without the reverse, so results start at the next layer
            // in stack order.
            var layersBelow = GetLayersOfStack(layerId.StackId, skipDisabled)
                             .SkipWhile(l => l.Id != layerId.Id)
                             .Skip(1);
            if (filter != null) layersBelow = layersBelow.Where(filter);
            return layersBelow;
        }

        public Layer GetLayerBelow(LayerId layerId, bool skipDisabled = false, Func<Layer, bool> filter = null)
        {
            return GetLayersBelow(layerId, skipDisabled, filter).FirstOrDefault();
        }

        public IViaSpan GetViaSpan(ViaSpanId viaSpanId)
        {
            // Two-step lookup: a missing stack or a missing span both give null.
            var stack = Stacks.Dictionary.GetOrDefault(viaSpanId.StackId);
            if (stack == null) return null;
            var viaSpan = stack.ViaSpans.Dictionary.GetOrDefault(viaSpanId.Id);
            return viaSpan;
        }

        public IDrillSpan GetDrillSpan(DrillSpanId drillSpanId)
        {
            var stack = Stacks.Dictionary.GetOrDefault(drillSpanId.StackId);
            if (stack == null) return null;
            var drillSpan = stack.DrillSpans.Dictionary.GetOrDefault(drillSpanId.Id);
            return drillSpan;
        }

        public ITransmissionLine GetActualTransmissionLine(TransmissionLineId transmissionLineId)
        {
            // Trace and plane layers own their transmission line. A plating layer has none of its
            // own here; it resolves to the line of an adjacent trace layer, checking the layer
            // above first and then below, under the same profile and stack. Any other layer kind
            // gives null.
            var layer = GetLayer(new LayerId(transmissionLineId.LayerId, transmissionLineId.StackId));
            if (layer == null) return null;
            if (layer.IsImpedanceTrace() || layer.IsImpedancePlane())
            {
                return TransmissionLines.Dictionary.GetOrDefault(transmissionLineId);
            }

            if (layer.IsImpedancePlating())
            {
                var layerAboveAnalyzed = layer.GetLayerAbove();
                if (layerAboveAnalyzed != null && layerAboveAnalyzed.IsImpedanceTrace())
                {
                    return TransmissionLines.Dictionary.GetOrDefault(new TransmissionLineId(transmissionLineId.ProfileId, layerAboveAnalyzed.Id, transmissionLineId.StackId));
                }

                var layerBelowAnalyzed = layer.GetLayerBelow();
                if (layerBelowAnalyzed != null && layerBelowAnalyzed.IsImpedanceTrace())
                {
                    return TransmissionLines.Dictionary.GetOrDefault(new TransmissionLineId(transmissionLineId.ProfileId, layerBelowAnalyzed.Id, transmissionLineId.StackId));
                }
            }
            return null;
        }

        /// <summary>
        /// Inverse of GetActualTransmissionLine: a plating id returns its own entry, while a trace
        /// id returns the entry of an adjacent plating layer, above checked before below.
        /// </summary>
        public ITransmissionLine GetRelatedTransmissionLinePlating(TransmissionLineId transmissionLineId)
        {
            var layer = GetLayer(new LayerId(transmissionLineId.LayerId, transmissionLineId.StackId));
            if (layer == null) { return null; }
            if (layer.IsImpedancePlating())
            {
                return TransmissionLines.Dictionary.GetOrDefault(transmissionLineId);
            }
            if (layer.IsImpedanceTrace())
            {
                var layerAboveAnalyzed = layer.GetLayerAbove();
                if (layerAboveAnalyzed != null && layerAboveAnalyzed.IsImpedancePlating())
                {
                    return TransmissionLines.Dictionary.GetOrDefault(new TransmissionLineId(transmissionLineId.ProfileId, layerAboveAnalyzed.Id, transmissionLineId.StackId));
                }

                var layerBelowAnalyzed = layer.GetLayerBelow();
                if (layerBelowAnalyzed != null && layerBelowAnalyzed.IsImpedancePlating())
                {
                    return TransmissionLines.Dictionary.GetOrDefault(new TransmissionLineId(transmissionLineId.ProfileId, layerBelowAnalyzed.Id, transmissionLineId.StackId));
                }
            }
            return null;
        }

        public IEnumerable<ITransmissionLine> GetEnabledTransmissionLines()
        {
            // Keeps only enabled lines whose layer is also enabled and is not a plating layer.
            return TransmissionLines
                   .Where(x => x.IsEnabled)
                   .Select(x => new {x, layer = GetLayer(x.Id.FullLayerId)})
                   .Where(a => a.layer.IsEnabled && !a.layer.IsImpedancePlating())
                   .Select(a => a.x);
        }

        public TLConfig GetTransmissionLineConfiguration(TransmissionLineId transmissionLineId)
        {
            // Goes through GetActualTransmissionLine, so a plating layer's id yields the
            // configuration of its adjacent trace, or null when none is found.
            var tl = GetActualTransmissionLine(transmissionLineId);
            return tl?.TLConfig;
        }

        public ITransmissionLine GetSymmetricTransmissionLine(TransmissionLineId transmissionLineId)
        {
            // Only a stack marked symmetric has a mirror. The mirrored layer keeps the same
            // profile and stack, and is resolved through GetActualTransmissionLine so that a
            // mirrored plating layer maps to its trace.
            var ls = GetLayerStackInfo(transmissionLineId.StackId);
            if (ls == null || !ls.IsSymmetric) return null;
            var ld = ls.GetSymmetricLayer(transmissionLineId.LayerId);
            if (ld == null) return null;
            var tlid = new TransmissionLineId(transmissionLineId.ProfileId, ld.Id, transmissionLineId.StackId);
            var sTl  = GetActualTransmissionLine(tlid);
            return sTl;
        }

        #region RM implemntation
        /// <summary>
        /// The interface members forward to the public ones.
        /// </summary>
        ILayerStackInfo IStackup.GetLayerStackInfo(Guid stackId) => GetLayerStackInfo(stackId);
        ILayer IStackup.GetLayer(LayerId layerId) => GetLayer(layerId);
        /// <summary>
        /// The default stack is chosen by DataModelHelper from Stacks.
        /// </summary>
        ILayerStack IStackup.DefaultStack => DataModelHelper.GetDefaultStack(Stacks);
        /// <summary>
        /// A Func&lt;ILayer,bool&gt; filter is accepted where Func&lt;Layer,bool&gt; is expected
        /// through delegate contravariance, and IEnumerable&lt;Layer&gt; returns as
        /// IEnumerable&lt;ILayer&gt; through covariance.
        /// </summary>
        IEnumerable<ILayer> IStackup.GetLayersOfStack(Guid stackId, bool skipDisabled, Func<ILayer, bool> filter) => GetLayersOfStack(stackId, skipDisabled, filter);
        IEnumerable<ILayer> IStackup.GetLayersAbove(LayerId layerId, bool skipDisabled, Func<ILayer, bool> filter) => GetLayersAbove(layerId, skipDisabled, filter);
        ILayer IStackup.GetLayerAbove(LayerId layerId, bool skipDisabled, Func<ILayer, bool> filter) => GetLayerAbove(layerId, skipDisabled, filter);
        IEnumerable<ILayer> IStackup.GetLayersBelow(LayerId layerId, bool skipDisabled, Func<ILayer, bool> filter) => GetLayersBelow(layerId, skipDisabled, filter);
        ILayer IStackup.GetLayerBelow(LayerId layerId, bool skipDisabled, Func<ILayer, bool> filter) => GetLayerBelow(layerId, skipDisabled, filter);

        public StackupType Type 
        {
            // SetAndNotify from the ObservableObject base stores the value and raises the change
            // notification.
            get => type; set => SetAndNotify(ref type, value);
        }
        /// <summary>The stack-up's symmetry and library compliance are those of its main stack.</summary>
        public bool IsSymmetric => DataModelHelper.GetDefaultStack(Stacks)?.IsSymmetric ?? false;
        public bool LibraryCompliance => DataModelHelper.GetDefaultStack(Stacks)?.LibraryCompliance ?? false;
        public RoughnessModelType RoughnessModelType
        {
            get => roughnessModelType; set => SetAndNotify(ref roughnessModelType, value);
        }
        public LengthValue RoughnessFactorModelSR
        {
            get => roughnessFactorModelSr; set => SetAndNotify(ref roughnessFactorModelSr, value);
        }
        public RelativePercentValue RoughnessFactorModelRF
        {
            get => roughnessFactorModelRf; set => SetAndNotify(ref roughnessFactorModelRf, value);
        }
        public IReadOnlyHashedCollection<Guid, ILayerStackInfo> GetLayerStackInfos()
        {
            // Built anew on each call, keyed by each info's stack id, so it reflects the Stacks
            // membership at call time.
            var layerStackInfos = new HashedList<Guid, ILayerStackInfo>(k => k.Stack.Id);
            foreach (var stack in Stacks)
            {
                layerStackInfos.Add(stack.LayerStackInfo);
            }
            return layerStackInfos;
        }
        /// <summary>
        /// Order matters here: profiles are cloned before transmission lines so each line can be
        /// attached to the cloned profile, and stack info is created only after all stacks and
        /// templates exist in the clone.
        /// </summary>
        public Stackup Clone(IStackupDocumentInternal document)
        {
            var clone = new Stackup();
            // Fields are set directly, so the new instance raises no change notifications while it
            // is being filled.
            clone.type = type;
            clone.roughnessModelType = roughnessModelType;
            clone.roughnessFactorModelSr = roughnessFactorModelSr;
            clone.roughnessFactorModelRf = roughnessFactorModelRf;
            foreach (var stack in Stacks)
                clone.Stacks.Add(stack.Clone(clone));
            foreach (var ip in ImpedanceProfiles)
                clone.ImpedanceProfiles.Add(ip.Clone());
            foreach (var trace in TransmissionLines)
                clone.TransmissionLines.Add(trace.Clone(clone.ImpedanceProfiles.GetByKey(trace.Id.ProfileId)));
            foreach (var template in StackTemplates)
            {
                clone.StackTemplates.Add(template.Clone(clone));
            }
            foreach (var stack in clone.Stacks)
            {
                // The document's service builds fresh stack info against the clone, so lookups
                // through it resolve to cloned stacks.
                stack.LayerStackInfo = document.StackupInfoService.CreateLayerStackInfo(clone, stack.Id);
            }
            foreach (var branch in Branches)
            {
                clone.Branches.Add(branch.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Read-only views typed to the public interfaces over the same underlying lists.
        /// </summary>
        IReadOnlyHashedList<Guid, ILayerStack> IStackup.Stacks => Stacks.AsGeneralizedReadOnlyHashedList<Guid, LayerStack, ILayerStack>();
        IReadOnlyHashedList<Guid, IImpedanceProfile> IStackup.ImpedanceProfiles => ImpedanceProfiles.AsGeneralizedReadOnlyHashedList<Guid, ImpedanceProfile, IImpedanceProfile>();
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine> IStackup.TransmissionLines => TransmissionLines.AsGeneralizedReadOnlyHashedCollection<TransmissionLineId, TransmissionLine, ITransmissionLine>();
        #endregion

        #region IStackupData implementation
        /// <summary>
        /// IStackupData views wrap the same collections as the IStackup ones, typed to the data
        /// interfaces.
        /// </summary>
        IReadOnlyHashedList<Guid, ILayerStackData> IStackupData.Stacks => Stacks.AsGeneralizedReadOnlyHashedList<Guid, LayerStack, ILayerStackData>();
        IReadOnlyHashedList<Guid, IImpedanceProfileData> IStackupData.ImpedanceProfiles => ImpedanceProfiles.AsGeneralizedReadOnlyHashedList<Guid, ImpedanceProfile, IImpedanceProfileData>();
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLineData> IStackupData.TransmissionLines => TransmissionLines.AsGeneralizedReadOnlyHashedCollection<TransmissionLineId, TransmissionLine, ITransmissionLineData>();
        IReadOnlyHashedList<Guid, IBranch> IStackup.Branches => Branches.AsGeneralizedReadOnlyHashedList<Guid, Branch, IBranch>();
        IReadOnlyHashedList<Guid, IBranchData> IStackupData.Branches => Branches.AsGeneralizedReadOnlyHashedList<Guid, Branch, IBranchData>();
        IReadOnlyHashedList<Guid, ILayerStack> IStackup.StackTemplates => StackTemplates.AsGeneralizedReadOnlyHashedList<Guid, LayerStack, ILayerStack>();
        IReadOnlyHashedList<Guid, ILayerStackData> IStackupData.StackTemplates => StackTemplates.AsGeneralizedReadOnlyHashedList<Guid, LayerStack, ILayerStackData>();
        #endregion
    }
}
