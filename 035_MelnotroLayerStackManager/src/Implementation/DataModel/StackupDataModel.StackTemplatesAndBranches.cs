/*
 * Manages a stackup's layer stacks, stack templates and the tree of branches and sections that
 * links sections to stacks. Extending a stack copies a run of layers from a master stack in after
 * a shared layer. Any layer whose id clashes is re-keyed along with its transmission lines, and
 * each new layer gets default transmission lines for every impedance profile. Templates are whole
 * copies kept in StackTemplates under the id stored on the source stack. Deleting a branch first
 * removes the branches that share the section, then the section stack or the section. The file
 * also defines a nested scope for batched rebuilds and a collection of one layer's resolved
 * property values.
 */
using Melnotro.Data.Dimensional;
using Melnotro.LayerStackManager.Services;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Extensions;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Services;
using Melnotro.Infrastructure.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using static Melnotro.ExtensibleLibraries.Extensions;
using System.Text;
using Melnotro.ImpedanceCalculator;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public partial class StackupDataModel
    {
        /// <summary>
        /// Copies up to layersCount layers from masterStack, taken from those that follow
        /// masterLayer, into layerStack directly after lastSharedLayer, keeping their master order.
        /// Any shortfall is filled afterwards by InsertAdditionalSharedLayers.
        /// </summary>
        private void ExtendSequenceFromMasterStack(LayerStack masterStack, Layer masterLayer, LayerStack layerStack, Layer lastSharedLayer, int layersCount)
        {
            var connectionLayer = masterLayer;
            // The electric master layers after masterLayer, with masterLayer itself removed; these
            // set how far the copy may reach.
            var layerBackwardsSequence = masterStack.LayerStackInfo.ElectricMasterLayers
                .ToList().SkipWhile(x => x != connectionLayer)
                .ToList().Where(x => x != connectionLayer).ToList();
            var sharedIndex = layerStack.Layers.IndexOf(lastSharedLayer);
            var additionalSharedLayersToInsert = 0;
            // Example: three electric layers follow and layersCount is 5, so 2 extra shared layers
            // are queued and the copy stops at the third electric layer.
            if (layerBackwardsSequence.Count < layersCount)
            {
                additionalSharedLayersToInsert = layersCount - layerBackwardsSequence.Count;
                layersCount = layerBackwardsSequence.Count;
            }
            // Nothing to clone, so only the extra layers are added; this path returns before
            // UpdateLayerStackInfo.
            if (layerBackwardsSequence.Count == 0)
            {
                InsertAdditionalSharedLayers(layerStack, additionalSharedLayersToInsert, lastSharedLayer);
                return;
            }
            var isBackwardIteration = false;
            for (var i = 0; i < masterStack.Layers.Count; i++)
            {
                var layer = masterStack.Layers[i];
                if (layer == null)
                    continue;
                // Tested before the masterLayer check below, so masterLayer is never cloned;
                // cloning starts with the layer after it.
                if (isBackwardIteration)
                {
                    var newLayer = layer.Clone(layerStack);
                    newLayer.IsEnabled = true;
                    // The clone keeps the master id, so a layer already in this stack under that
                    // id is moved to a new Guid first; its index is unchanged, so sharedIndex
                    // stays valid.
                    if (layerStack.Layers.ContainsKey(newLayer.Id))
                        ReplaceLayerIdsInStack(StackupImpl, layerStack, layerStack.Layers.GetByKey(newLayer.Id), Guid.NewGuid());
                    // Pre-increment puts each clone right after the one before, keeping master
                    // order.
                    layerStack.Layers.Insert((sharedIndex = sharedIndex + 1), newLayer);
                    newLayer.AggregatedProperties?.Update();
                    foreach (var impedanceProfile in StackupImpl.ImpedanceProfiles)
                        InsertDefaultTransmissionLine(impedanceProfile, layerStack.Id, newLayer.Id);
                    // Every non-null master layer between the electric ones is cloned too, not
                    // only electric layers; the last clone becomes the anchor for the extra shared
                    // layers.
                    if (layer == layerBackwardsSequence[layersCount - 1])
                    {
                        lastSharedLayer = newLayer;
                        break;
                    }
                }
                if (layer == masterLayer)
                    isBackwardIteration = true;
            }
            if (additionalSharedLayersToInsert > 0)
                InsertAdditionalSharedLayers(layerStack, additionalSharedLayersToInsert, lastSharedLayer);
            UpdateLayerStackInfo(layerStack);
        }

        private void ReplaceLayerIdsInStack(Stackup stackup, LayerStack sourceStack, Layer sourceLayer, System.Guid destinationLayerId)
        {
            // Swaps the layer for a copy under destinationLayerId at the same index, then moves
            // its transmission lines in this stack to the new id.
            var index = sourceStack.Layers.IndexOf(sourceLayer);
            sourceStack.Layers.RemoveByKey(sourceLayer.Id);
            var destinationLayer = new Layer(stackup, destinationLayerId, sourceLayer.Source);
            sourceLayer.CopyTo(destinationLayer);
            sourceStack.Layers.Insert(index, destinationLayer);
            // Lines are collected before the collection is changed, so the enumeration above never
            // sees its own edits.
            var needToReInput = new Dictionary<TransmissionLineId, TransmissionLine>();
            foreach (var transmissionLine in stackup.TransmissionLines.Where(x => x.Id.StackId == sourceStack.Id))
            {
                if (transmissionLine.Id.LayerId == sourceLayer.Id)
                    needToReInput.Add(transmissionLine.Id, transmissionLine.Clone(new TransmissionLineId(transmissionLine.Id.ProfileId, destinationLayerId, sourceStack.Id)));
            }
            foreach (var item in needToReInput)
            {
                stackup.TransmissionLines.RemoveByKey(item.Key);
                stackup.TransmissionLines.Add(item.Value);
            }
        }

        private IList<LayerStack> GetAvailableLayerStacks(BranchSection section)
        {
            // Section stacks with no LayerStackId, or whose id has no stack in the stackup, are
            // skipped rather than reported.
            return section.Stacks.Where(x => x.LayerStackId.HasValue && StackupImpl.Stacks.ContainsKey(x.LayerStackId.Value)).Select(x => StackupImpl.Stacks.GetByKey(x.LayerStackId.Value)).ToList();
        }

        public void UpdateLayerStackName(Guid stackId, string name)
        {
            StackupImpl.Stacks.GetByKey(stackId).Name = name;
        }

        /// <summary>
        /// Returns null for implementations other than LayerStack; otherwise copies the stack under
        /// a new id and links the source to it through TemplateId.
        /// </summary>
        public ILayerStack CreateStackTemplate(ILayerStack sourceStack)
        {
            var source = sourceStack as LayerStack;
            if (source == null)
                return null;
            var newTemplateId = Guid.NewGuid();
            var newTemplateStack = new LayerStack(newTemplateId);
            source.CopyTo(StackupImpl, newTemplateStack);
            source.TemplateId = newTemplateId;
            StackupImpl.StackTemplates.Add(newTemplateStack);
            return newTemplateStack;
        }

        public void UpdateStackTemplate(ILayerStack sourceStack)
        {
            // Only stacks already linked to a template are refreshed.
            if (!sourceStack.TemplateId.HasValue)
                return;
            var source = sourceStack as LayerStack;
            if (source == null)
                return;
            var templateId = sourceStack.TemplateId.Value;
            // Removes the old template and adds a fresh copy under the same id, so the source's
            // TemplateId stays valid.
            StackupImpl.StackTemplates.RemoveByKey(templateId);
            var temlateStack = new LayerStack(templateId);
            source.CopyTo(StackupImpl, temlateStack);
            StackupImpl.StackTemplates.Add(temlateStack);
        }


        public void InsertBranch(IBranch branchData)
        {
            var branch = branchData as Branch;
            // Branches already present, or of another implementation, are ignored, so repeated
            // inserts are harmless.
            if (branch != null && !StackupImpl.Branches.Dictionary.ContainsKey(branch.Id))
                StackupImpl.Branches.Add(branch);
        }

        public ILayerStack InsertNewLayerStackToSection(BranchSectionId sectionId)
        {
            var stackId = Guid.NewGuid();
            // The stack is registered first, then a Local section stack whose description repeats
            // the stack name links it to the section.
            var newLayerStack = new LayerStack(stackId) { Name = GenerateLayerStackName(LayerStackNamePattern) };
            StackupImpl.Stacks.Add(newLayerStack);
            var section = StackupImpl.Branches.GetByKey(sectionId.BranchId).BranchSections.GetByKey(sectionId.Id);
            var newLayerStackSection = new BranchSectionStack(Guid.NewGuid()) { Description = newLayerStack.Name, Source = SubStackSource.Local, BranchSectionId = section.Id, LayerStackId = stackId };
            section.Stacks.Add(newLayerStackSection);
            return newLayerStack;
        }

        public void UpdateLayerStackInfo(ILayerStack layerStack)
        {
            if (layerStack is LayerStack impl)
                impl.LayerStackInfo = StackupInfoService.CreateLayerStackInfo(StackupImpl, impl.Id);
        }

        public void UpdateLayerStackPosition(BranchSectionId branchSectionId, ILayerStack layerStack)
        {
            var layerStackImpl = layerStack as LayerStack;
            var currentBranch = StackupImpl.Branches.Dictionary.GetOrDefault(branchSectionId.BranchId, null);
            var currentSection = currentBranch?.BranchSections.Dictionary.GetOrDefault(branchSectionId.Id, null);
            var currentSectionStack = currentSection?.Stacks.FirstOrDefault();
            // Any missing branch, section or section stack, or a non-LayerStack argument, makes
            // this a no-op.
            if (currentSectionStack == null || layerStackImpl == null)
                return;

            // The neighbour is the parent section, or for a root section its first child section.
            var previousSection = currentSection.ParentSectionId == null ? currentBranch.BranchSections.FirstOrDefault(x => x.ParentSectionId == currentSection.Id) : currentBranch.BranchSections.FirstOrDefault(x => x.Id == currentSection.ParentSectionId);
            var previousLayerStackId = previousSection?.Stacks.FirstOrDefault(x => x.LayerStackId != null)?.LayerStackId;
            if (previousLayerStackId != null)
            {
                var previousLayerStack = StackupImpl.Stacks.GetByKey(previousLayerStackId.Value);
                // Aligns the stack's layer order with the neighbour's stack; without a neighbour
                // stack nothing is changed.
                TryFindBestLayerSequence(null, layerStackImpl, previousLayerStack, currentSectionStack);
            }
        }

        public void InsertDefaultTransmissionLines(ILayerStack layerStack)
        {
            var stackImpl = layerStack as LayerStack;
            if (stackImpl == null)
                return;
            // Adds one default line for each pair of impedance profile and layer in the stack.
            foreach (var impedanceProfile in StackupImpl.ImpedanceProfiles)
            {
                foreach (var layer in stackImpl.Layers)
                {
                    InsertDefaultTransmissionLine(impedanceProfile, stackImpl.Id, layer.Id);
                }
            }
        }

        public void UpdateBranchSectionName(BranchSectionId sectionId, string name)
        {
            var branch = StackupImpl.Branches.Dictionary.GetOrDefault(sectionId.BranchId, null);
            var branchSection = branch?.BranchSections.Dictionary.GetOrDefault(sectionId.Id, null);
            // An unknown branch or section is ignored.
            if (branchSection != null)                
                branchSection.Name = name;
        }

        public void DeleteBranch(BranchSectionId branchSectionId, BranchSectionStackId? stackId)
        {
            // Unknown branches are ignored. Every branch that shares the section is removed first;
            // Distinct drops repeats from the affected list.
            if (StackupImpl.Branches.TryGetByKey(branchSectionId.BranchId, out var currentBranch))
            {
                var allRelatedBranches = GetAffectedBranchesImpl(branchSectionId, currentBranch).Distinct().ToList();
                foreach (var relatedBranch in allRelatedBranches)
                    StackupImpl.Branches.RemoveByKey(relatedBranch.Id);
                // The current branch may itself have been removed above, so the section is taken
                // out of it only if it still exists.
                if (stackId != null)
                    DeleteBranchSectionStack(branchSectionId, stackId.Value);
                else if(StackupImpl.Branches.ContainsKey(branchSectionId.BranchId))
                {
                    currentBranch.BranchSections.RemoveByKey(branchSectionId.Id);
                }
            }
        }

        public List<IBranch> GetAffectedBranches(BranchSectionId branchSectionId)
        {
            // An unknown branch yields an empty list rather than an error.
            if (!StackupImpl.Branches.TryGetByKey(branchSectionId.BranchId, out var currentBranch))
                return new List<IBranch>();
            return GetAffectedBranchesImpl(branchSectionId, currentBranch);
        }

        private List<IBranch> GetAffectedBranchesImpl(BranchSectionId branchSectionId, IBranch currentBranch)
        {
            var affectedBranches = new List<IBranch>();
            // The current branch counts when its parent also holds the section.
            if (currentBranch.ParentBranchId != null && StackupImpl.Branches.GetByKey(currentBranch.ParentBranchId.Value).BranchSections.ContainsKey(branchSectionId.Id))
                affectedBranches.Add(currentBranch);
            // Direct children that hold the section count, along with all of their descendants
            // whatever sections those hold.
            var relatedBranches = StackupImpl.Branches.Where(x => x.ParentBranchId == currentBranch.Id && x.BranchSections.ContainsKey(branchSectionId.Id)).ToList();
            foreach (var relatedBranch in relatedBranches)
            {
                affectedBranches.Add(relatedBranch);
                affectedBranches.AddRange(GetChildren(StackupImpl.Branches.ToList(), relatedBranch.Id));
            }
            return affectedBranches;
        }

        private List<Branch> GetChildren(IList<Branch> branches, Guid id)
        {
            // Walks ParentBranchId links down from id and returns the direct children together
            // with all deeper descendants.
            var children = branches.Where(x => x.ParentBranchId == id);
            return children.Union(children.SelectMany(y => GetChildren(branches, y.Id))).ToList();
        }

        private enum MakeStackupSymmetricOptions
        {
            MirrorTopHalfDown,
            MirrorBottomHalfUp,
            MirrorAllDown,
            MirrorAllUp
        }

        /// <summary>
        /// Nested scope that gathers stacks whose info and layers whose aggregated properties need
        /// rebuilding; being sets, each is recorded only once.
        /// </summary>
        public sealed class UpdateLayerScope : NestedScope
        {
            internal HashSet<LayerStack> StacksToRebuildInfo { get; } = new HashSet<LayerStack>();

            internal HashSet<Layer> LayersToRebuildProperties { get; } = new HashSet<Layer>();

            internal UpdateLayerScope()
            {
            }

            /// <summary>
            /// The cast assumes any outer scope is also an UpdateLayerScope.
            /// </summary>
            public new UpdateLayerScope OuterScope => (UpdateLayerScope)base.OuterScope;
        }
    }

    /// <summary>
    /// One layer's resolved property values, keyed by PropertyId, with DefaultProperties giving the
    /// same values keyed by property name.
    /// </summary>
    internal class AggregatedLayerPropertyCollection : ObservableDictionary<PropertyId, object>
    {

        public ObservableDictionary<string, object> DefaultProperties { get; } = new ObservableDictionary<string, object>();


        public AggregatedLayerPropertyCollection(Layer layer)
        {

            // Filled by Update before DictionaryChanged is subscribed, so building the collection
            // does not reach the handler.
            Layer = layer ?? throw new ArgumentNullException(nameof(layer));
            Update();
            DictionaryChanged += AggregatedLayerPropertyCollection_DictionaryChanged;
        }

        private void AggregatedLayerPropertyCollection_DictionaryChanged(object sender, DictionaryChangedEventArgs e)
        {
        }

        public Layer Layer { get; }


        public void Update()
        {

            // ToDictionary throws if the layer type lists the same property id twice.
            this.SynchronizeWith(OrderedProperties.ToDictionary(x => x.Key.Id, x => PropertyValueConverter.Convert(x.Value, x.Key, true)));


            // When several property ids share a name, only the first in type order appears in
            // DefaultProperties.
            var dict = this.GroupBy(x => x.Key.Name).Select(x => x.First()).ToDictionary(x => x.Key.Name, x => x.Value);
            DefaultProperties.SynchronizeWith(dict);
        }

        private IEnumerable<KeyValuePair<IPropertyMetadata, object>> OrderedProperties
        {
            get
            {
                // A layer with no type yields no properties, so both dictionaries are synchronized
                // to empty.
                var type = Layer.Type;
                if (type == null)
                {
                    yield break;
                }
                foreach (var property in type.DefaultProperties)
                {
                    // The layer's own value, looked up by property name, wins over the type
                    // default; if both are null the property is left out.
                    var valueList = Layer.Properties.GetOrDefault(property.Id.Name) ?? property.DefaultValue;
                    if (valueList != null)
                    {
                        yield return new KeyValuePair<IPropertyMetadata, object>(property, valueList);
                    }
                }
            }
        }
    }
}
