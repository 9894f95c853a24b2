/*
 * Keeps one branch of a stackup document in step with the document and lays out the rows that a
 * board view draws for its sections. When a messenger message for the same document arrives, the
 * branch's sections are rebuilt, and the layer stacks they use are collected.
 * FillSectionsLayerStructure then builds each section's Layers row list, aligned against its
 * parent section. Alignment adjusts SizeRation values, inserts air-gap rows, and flags material
 * mismatches on the paired layers. Sections are laid out in BranchSections order, and a section's
 * alignment reads its parent's Layers and can insert rows into sections laid out before it. Edits
 * to Name or Description go back to the document through the board editor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.Infrastructure.Wpf.ViewModels;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Messages;
// using Melnotro.LayerStackManager.UI.Infrastructure; (no such namespace; declaring it would hide Melnotro.Infrastructure elsewhere)
using Melnotro.LayerStackManager.UI.Properties;
using Melnotro.LayerStackManager.UI.ViewModels.Support.Factories;
using Melnotro.LayerStackManager.UI.ViewModels.Support.Parameters;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.LayerKinds;

namespace Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels
{
    public class BoardBranchViewModel : DocumentViewChildViewModelBase, IBranchData
    {
        /// <summary>
        /// Prefix of every ViewId built by GetViewId.
        /// </summary>
        public const string CViewId = "BoardBranch";
        /// <summary>
        /// Fallback row count, used when no section reports any rows and when LayerRowsCount has no
        /// first section to copy from.
        /// </summary>
        private const int DefaultBranchRowCount = 10;
        

        private string name;
        private string description;
        private int layerRowsCount;

        /// <summary>
        /// Raised at the end of a rebuild, only after sections were found and their layout and row
        /// indexes were filled.
        /// </summary>
        public event EventHandler BranchSectionChanged; 

        #region Constructors

        /// <summary>
        /// Only stores the branch; the properties and sections are filled later, when
        /// UpdateFromSourceCore runs.
        /// </summary>
        public BoardBranchViewModel(DocumentViewModelBase parentViewModel, IBranch branch)
            : base(parentViewModel)
        {
            SourceBranch = branch;
        }

        /// <summary>
        /// Same as the other constructor, for a parent that is itself a child view model.
        /// </summary>
        public BoardBranchViewModel(DocumentViewChildViewModelBase parentViewModel, IBranch branch)
            : base(parentViewModel)
        {
            SourceBranch = branch;
        }

        /// <summary>
        /// A null id gives "BoardBranch.(Null)"; otherwise the Guid is appended after a dot in its
        /// default hyphenated form.
        /// </summary>
        public static string GetViewId(Guid? branchId)
        {
            if (!branchId.HasValue)
                return "BoardBranch.(Null)";

            return $"{CViewId}.{branchId}";
        }


        #endregion

        #region Properties

        /// <summary>
        /// Uses an "as" cast, so a null SourceBranch, or one that is not IBranchData, yields the
        /// null-id view id instead of throwing.
        /// </summary>
        public override string ViewId => GetViewId((SourceBranch as IBranchData)?.Id);

        /// <summary>
        /// Cleared and refilled on every rebuild, so references to the old section view models do
        /// not survive a refresh.
        /// </summary>
        public ObservableCollection<BranchSectionViewModel> BranchSections { get; } = new ObservableCollection<BranchSectionViewModel>();

        /// <summary>
        /// Distinct LayerStackId values referenced by any stack of any section, recomputed on every
        /// rebuild.
        /// </summary>
        public HashSet<Guid> UsedLayerStacks { get; } = new HashSet<Guid>();

        public IBranch SourceBranch { get; private set; }

        /// <summary>
        /// Direct cast: throws if SourceBranch does not implement IBranchData, and throws on access
        /// when SourceBranch is null.
        /// </summary>
        public Guid Id => ((IBranchData)SourceBranch).Id;

        public Guid? ParentBranchId => ((IBranchData)SourceBranch)?.ParentBranchId;

        /// <summary>
        /// True when the source branch has no parent branch, which also holds when SourceBranch is
        /// null.
        /// </summary>
        public bool IsDefault => !ParentBranchId.HasValue;

        public string Name
        {
            get { return name; }
            // A change runs UpdateSourceBranch, which writes the branch back to the document.
            set { SetAndNotify(ref name, value, nameof(Name), UpdateSourceBranch); }
        }

        public string Description
        {
            get { return description; }
            set { SetAndNotify(ref description, value, nameof(Description), UpdateSourceBranch); }
        }

        /// <summary>
        /// Callers that go through IBranchData always get null here; the section view models are
        /// exposed only through the public BranchSections collection.
        /// </summary>
        IReadOnlyHashedList<Guid, IBranchSectionData> IBranchData.BranchSections => null;

        public int LayerRowsCount
        {
            get { return layerRowsCount; }
            // Passes no write-back callback, because this value is derived from the sections
            // during a rebuild and never sent to the document.
            set { SetAndNotify(ref layerRowsCount, value, nameof(LayerRowsCount), null); }
        }

        #endregion

        #region Events handling


        /// <summary>
        /// Guards rebuilds after the branch has been removed from the document's stackup, so
        /// GetByKey below is only reached for a present key.
        /// </summary>
        private bool IsValidSourceObject()
        {
            return Document.Stackup.Branches.ContainsKey(SourceBranch.Id);
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Messenger

        /// <summary>
        /// Both handlers filter by DocumentId, because registration is per message type and not per
        /// document.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<UnitSystemChangedInternalMessage>(this, OnUnitSystemChanged);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<UnitSystemChangedInternalMessage>(this, OnUnitSystemChanged);
        }
        private void OnUnitSystemChanged(UnitSystemChangedInternalMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            // A unit-system change triggers the full UpdateFromSource path, the base refresh
            // included, not just the branch layout.
            UpdateFromSource();
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
                return;

            // Only aggregates that carry branch, section, stack or layer changes trigger a
            // rebuild; other document changes are ignored.
            if (message.HasBranchSectionMessages || message.HasBranchSectionStackMessages ||
                message.HasLayerMessages || message.HasStackMessages || message.HasBranchMessages)
            {
                UpdateBranchPropertiesFromSource();
            }
        }

        protected virtual void OnBranchSectionChanged()
        {
            BranchSectionChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
        
        private void UpdateSourceBranch()
        {
            // The action label includes the current Name, and the whole view model is handed to
            // the editor as the branch data.
            UpdateSource(string.Format(Resources.UIAction_ChangeBranchProperties, Name),
                () => Document.DocumentEditor.BoardEditor.UpdateBranch(this));
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            // The base refresh still runs for a view model without a branch; only the branch
            // layout is skipped.
            if (SourceBranch == null)
                return;

            UpdateBranchPropertiesFromSource();
        }

        private void UpdateBranchPropertiesFromSource()
        {
            if (!IsValidSourceObject())
                return;

            // Reads the sections from the document's current copy of the branch, not from
            // SourceBranch; a null section list becomes empty.
            var branchSections = (IReadOnlyList<IBranchSection>)Document.Stackup.Branches.GetByKey(SourceBranch.Id).BranchSections ?? new List<IBranchSection>();

            // Clearing first means synchronization starts from an empty collection, so every
            // section view model is created anew on each rebuild.
            BranchSections.Clear();
            UsedLayerStacks.Clear();

            // Name and Description are assigned inside this scope, which wraps the assignments
            // whose setters would otherwise run UpdateSourceBranch.
            using (NewUpdateFromSourceScope())
            {
                Name = SourceBranch.Name;
                Description = SourceBranch.Description;

                BranchSections.SynchronizeVMWith(branchSections,
                                    (src, dst) => src.BranchSectionId == dst.BranchSectionId,
                                    src => new BranchSectionViewModel(this, src));
            }
            // With no sections the layout, LayerRowsCount and the event are all skipped, and
            // LayerRowsCount keeps its previous value.
            if (BranchSections.Count == 0)
                return;

            // Walks every stack of every section; stacks without a LayerStackId are not counted.
            foreach (var section in BranchSections.SelectMany(x => x.Stacks))
                if (section.LayerStackId.HasValue)
                {
                    if(!UsedLayerStacks.Contains(section.LayerStackId.Value))
                        UsedLayerStacks.Add(section.LayerStackId.Value);
                }
            FillSectionsLayerStructure();

            // The branch row count comes from the first section; the fallback applies only if that
            // entry is null.
            LayerRowsCount = BranchSections.FirstOrDefault()?.LayerRowsCount ?? DefaultBranchRowCount;

            OnBranchSectionChanged();
        }


        #region Layers fill logic

        /// <summary>
        /// Builds every section's Layers in two passes: first aligning each non-blank section
        /// against its parent, then padding all sections to the same row count and indexing them.
        /// </summary>
        private void FillSectionsLayerStructure()
        {
            // Non-blank sections already laid out, in BranchSections order; later alignment can
            // insert gap rows or grow ratios in these.
            var processedSections = new List<BranchSectionViewModel>();

            // Collects outer source layers that ValidateOutlineLayers sets aside as individual
            // outlines, across all sections of this rebuild.
            var individualOutlineLayers = new List<LayerSectionViewModel>();
            foreach (var section in BranchSections)
            {
                // Blank sections are cleared too and get only the padding rows from the second
                // pass.
                section.Layers.Clear();

                if (!section.IsBlank)
                {
                    MatchLayersWithParentSection(section, processedSections, individualOutlineLayers);
                    FillSectionLayerStructure(section, processedSections);

                    processedSections.Add(section);
                }
            }

            // Max cannot throw here because the caller returns on an empty collection. If every
            // section reports 0 rows, the padding target becomes the default of 10.
            var max = BranchSections.Max(x => x.LayerRowsCount);
            if (max == 0)
                max = DefaultBranchRowCount;

            foreach (var section in BranchSections)
            {
                // Example: with row counts 8 and 12, max is 12, so the 8-row section gets 4
                // air-gap rows appended at its end.
                if (section.LayerRowsCount < max)
                {
                    var dif = max - section.LayerRowsCount;
                    var gaps = GetAirGapModels(dif);
                    section.Layers.AddRange(gaps);
                }

                // Runs after padding so the indexes also cover the appended gap rows.
                section.FillLayerIndexes();
            }
        }

        /// <summary>
        /// Concatenates the section's stacks into its Layers, placing each stack so that its attach
        /// layer lines up with the parent section layer named by the stack's ParentLayerId. The
        /// gaps between attached stacks are sized from the parent's ratios.
        /// </summary>
        private void MatchLayersWithParentSection(BranchSectionViewModel section, List<BranchSectionViewModel> processedSections, List<LayerSectionViewModel> individualOutlineLayers)
        {
            // The parent is looked up only among this branch's sections, by Id against
            // ParentSectionId.
            var parentBranchSection = BranchSections.FirstOrDefault(x => x.Id == section.ParentSectionId);

            // A root section, or one whose parent is not in this branch, simply stacks its stacks'
            // layers in Stacks order.
            if (parentBranchSection == null)
            {
                foreach (var stack in section.Stacks)
                    section.Layers.AddRange(stack.Layers);

                return;
            }

            // Maps each parent layer to the child stack attached to it. ToDictionary throws if two
            // stacks share a ParentLayerId.
            var stacksLayerDictionary = section.Stacks.Where(s => s.ParentLayerId.HasValue)
                .ToDictionary(s => s.ParentLayerId.Value, stack => stack);
            // Ratio units between the bottom of the last placed stack and the next attach point.
            // It is negative when the last stack reaches past the parent's attach layer.
            int difference = 0;
            // Stays false until the first stack is placed, so parent layers above the first attach
            // point are not counted here. FillSectionLayerStructure handles that leading offset.
            bool fixBranchSection = false;
            var insertedStacks = new HashSet<Guid>();
            // Parent layers are walked top to bottom, so stacks are placed in the order of their
            // attach points, not the order of Stacks.
            foreach (var sLayer in parentBranchSection.Layers)
            {
                if (sLayer.IsAirGap)
                {
                    if (fixBranchSection)
                        difference += sLayer.SizeRation;

                    continue;
                }
                if (!sLayer.LayerId.HasValue)
                    continue;

                LayerId sLayerId = sLayer.LayerId.Value;
                if (!stacksLayerDictionary.ContainsKey(sLayerId))
                {
                    if (fixBranchSection)
                        difference += sLayer.SizeRation;

                    continue;
                }
                BranchSectionStackViewModel stack = stacksLayerDictionary[sLayerId];
                stacksLayerDictionary.Remove(sLayerId);
                insertedStacks.Add(stack.Id);
                // The layers above the attach point on both sides, reversed so matching walks
                // outward from the attach layer upward.
                var parentTopGupLayers = parentBranchSection.Layers.TakeWhile(x => x.LayerId != sLayerId).Reverse().ToList();
                var sourceTopGupLayers = stack.Layers.TakeWhile(x => x.LayerId != stack.LayerId).Reverse().ToList();

                // Keeps only parent layers from the same parent stack as the attach layer, so the
                // child is compared with that stack alone.
                RemoveUnmatchedLayers(parentTopGupLayers, stack);
                MatchLayers(parentTopGupLayers, sourceTopGupLayers, stack, parentBranchSection, processedSections, individualOutlineLayers);

                // From the attach layer downward, inclusive, so both lists start with the two
                // attach layers themselves.
                var parentBotGupLayers = parentBranchSection.Layers.SkipWhile(x => x.LayerId != sLayerId).ToList();
                var sourceBotGupLayers = stack.Layers.SkipWhile(x => x.LayerId != stack.LayerId).ToList();

                RemoveUnmatchedLayers(parentBotGupLayers, stack);
                MatchLayers(parentBotGupLayers, sourceBotGupLayers, stack, parentBranchSection, processedSections, individualOutlineLayers);

                if (fixBranchSection)
                {

                    // Example: the last stack reaches 2 units below its parent attach layer
                    // (difference -2), and a skipped parent layer of ratio 1 makes it -1. The last
                    // non-zero row of the section, say ratio 2, is then cut to 1 and marked
                    // overlapped.
                    if (difference < 0)
                    {
                        var overlap = -difference;
                        while (overlap > 0)
                        {
                            // Cuts rows from the end of what is already placed, zeroing a whole
                            // row and moving on to the one above when the overlap is larger than
                            // it.
                            var gapLayer = section.Layers.Last(x => x.SizeRation != 0);
                            var rDif = gapLayer.SizeRation - overlap;

                            gapLayer.IsOverlapped = true;
                            if (rDif > 0)
                            {
                                gapLayer.SizeRation = rDif;
                                break;
                            }

                            gapLayer.SizeRation = 0;
                            overlap = -rDif;
                        }
                    }
                    else
                    {
                        // Not reversed here, so shrinking below starts with the topmost layer
                        // above the new stack's attach layer.
                        var upGupLayers = stack.Layers.TakeWhile(x => x.LayerId != stack.LayerId).ToList();
                        int currentGupLayerSum = upGupLayers.Sum(x => x.SizeRation);

                        // Example: difference 3 with one upper layer of ratio 1 gives dif 2, so
                        // two gap rows go in before the stack. With an upper sum of 5, dif is -2
                        // and the upper layers are cut by 2 units instead.
                        var dif = currentGupLayerSum > 0 ? difference - currentGupLayerSum : difference;

                        if (dif < 0)
                        {
                            var gapLayer = section.Layers.Last(x => x.SizeRation != 0);
                            gapLayer.IsOverlapped = true;

                            var additional = -dif;
                            while (additional > 0)
                            {
                                var layerSection = upGupLayers.FirstOrDefault(x => x.SizeRation > 0);

                                if (layerSection == null)
                                    break;

                                layerSection.IsOverlapped = true;
                                var rDif = layerSection.SizeRation - additional;
                                if (rDif <= 0)
                                {
                                    layerSection.SizeRation = 0;
                                    layerSection.IsOverlapped = true;
                                    additional = -rDif;
                                }
                                else
                                {
                                    layerSection.SizeRation = rDif;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // When the upper sum is 0, the whole difference becomes gap rows; a
                            // zero dif adds none.
                            var gaps = GetAirGapModels(dif > 0 ? dif : 0);
                            foreach (var gap in gaps)
                                section.Layers.Add(gap);
                        }
                    }
                }

                section.Layers.AddRange(stack.Layers);
                // The new difference is the parent attach layer's ratio minus the ratio of the
                // stack from its attach layer down; skipped parent layers then add to it.
                difference = sLayer.SizeRation - stack.Layers.SkipWhile(x => x.LayerId != stack.LayerId).Sum(l => l.SizeRation);

                fixBranchSection = true;
            }

            // Stacks that were never placed, such as those without a ParentLayerId or whose parent
            // layer is not in the parent section, are appended at the end in Stacks order.
            foreach (var stack in section.Stacks.Where(s => !insertedStacks.Contains(s.Id)))
                section.Layers.AddRange(stack.Layers);
        }


        /// <summary>
        /// Filters the list in place in two passes, because removing while the foreach enumerates
        /// it would throw. Parent layers without a LayerId are kept, and nothing is removed when
        /// the stack has no ParentLayerId.
        /// </summary>
        private void RemoveUnmatchedLayers(List<LayerSectionViewModel> parentLayers,  BranchSectionStackViewModel stack)
        {
            List<LayerSectionViewModel> unmatchedLayers = new List<LayerSectionViewModel>();
            foreach (var parentLayer in parentLayers)
            {
                if (parentLayer.LayerId.HasValue)
                {
                    if (stack.ParentLayerId.HasValue)
                    {
                        if (parentLayer.LayerId.Value.StackId != stack.ParentLayerId.Value.StackId)
                        {
                            unmatchedLayers.Add(parentLayer);
                        }
                    }
                }
            }
            foreach (var unmatchedLayer in unmatchedLayers)
            {
                parentLayers.Remove(unmatchedLayer);
            }
        }

        /// <summary>
        /// Pairs the shared layers of a child stack with the parent's shared layers one electric
        /// layer at a time. The dielectric runs between electric layers are stretched or shrunk so
        /// that the paired electric layers share a ratio. Whatever is left over is then checked as
        /// outer layers.
        /// </summary>
        private void MatchLayers(IList<LayerSectionViewModel> parentLayers, IList<LayerSectionViewModel> sourceLayers, BranchSectionStackViewModel sourceSection, BranchSectionViewModel parentSection, List<BranchSectionViewModel> processedSections, List<LayerSectionViewModel> individualOutlineLayers)
        {
            List<LayerSectionViewModel> sourceSharedLayers = new List<LayerSectionViewModel>();
            List<LayerSectionViewModel> sourceNoneSharedLayers = new List<LayerSectionViewModel>();
            FillSharedAndNoneSharedLayers(sourceLayers, sourceSharedLayers, sourceNoneSharedLayers);

            List<LayerSectionViewModel> parentSharedLayers = new List<LayerSectionViewModel>();
            List<LayerSectionViewModel> parentNoneSharedLayers = new List<LayerSectionViewModel>();
            FillSharedAndNoneSharedLayers(parentLayers, parentSharedLayers, parentNoneSharedLayers);

            // Each pass consumes one electric layer from each side, so the loop ends when either
            // side has no electric shared layer left.
            while (sourceSharedLayers.Any(x => x.IsElectric) && parentSharedLayers.Any(x => x.IsElectric))
            {
                List<LayerSectionViewModel> parentLayersToSwap = parentSharedLayers.TakeWhile(x => !x.IsElectric).ToList();
                List<LayerSectionViewModel> sourceLayersToSwap = sourceSharedLayers.TakeWhile(x => !x.IsElectric).ToList();

                var parentRation = parentLayersToSwap.Sum(x => x.SizeRation);
                var sourceRation = sourceLayersToSwap.Sum(x => x.SizeRation);

                // Both runs weigh nothing, so the next two electric layers are paired directly.
                if (parentRation == 0 && sourceRation == 0)
                {
                    ProcessElectricalLayers(parentSharedLayers, sourceSharedLayers, parentLayersToSwap, sourceLayersToSwap, parentSection, processedSections);
                    continue;
                }

                // A zero parent run is treated as the first parent layer plus the run after it.
                // Returning here, with no second electric layer, skips both FillUnmatchedLayers
                // and ValidateOutlineLayers.
                if (parentRation == 0)
                {
                    var parentLayer = parentSharedLayers[0];

                    if (!parentSharedLayers.Any(x => x.IsElectric && x != parentLayer))
                        return;

                    parentLayersToSwap = parentSharedLayers.Skip(1).TakeWhile(x => !x.IsElectric).ToList();
                    parentLayersToSwap.Insert(0, parentLayer);

                    parentRation = parentLayersToSwap.Sum(x => x.SizeRation);
                }

                if (sourceRation == 0)
                {
                    var sourceLayer = sourceSharedLayers[0];

                    // With no second source electric layer, the first source layer takes the
                    // parent run's ratio plus the next parent electric ratio, is flagged with the
                    // invalid-sequence reason, and matching stops.
                    if (!sourceSharedLayers.Any(x => x.IsElectric && x != sourceLayer))
                    {
                        sourceLayer.SizeRation = parentRation;
                        sourceLayer.SizeRation += parentSharedLayers.FirstOrDefault(x => x.IsElectric)?.SizeRation ?? 0;
                        sourceLayer.IsMaterialsMismatched = true;

                        sourceLayer.MaterialMismatchReason = Resources.UIBoard_Validations_InvalidLayerSequance;
                        return;
                    }

                    sourceLayersToSwap = sourceSharedLayers.Skip(1).TakeWhile(x => !x.IsElectric).ToList();
                    sourceLayersToSwap.Insert(0, sourceLayer);

                    sourceRation = sourceLayersToSwap.Sum(x => x.SizeRation);
                }

                // Equal ratios need no fitting, and then no dielectric comparison is made either.
                if (parentRation > sourceRation)
                {
                    TryFitByParentLayers(parentRation, sourceRation, sourceLayersToSwap);
                    if (!parentLayersToSwap.Any(x => x.IsMaterialsMismatched))
                        ValidateDielectricMaterials(sourceLayersToSwap, parentLayersToSwap);
                }
                else if (sourceRation > parentRation)
                {
                    TryFitByChildLayers(sourceRation, parentRation, parentLayersToSwap, sourceLayersToSwap, parentSection, processedSections);
                    if (!parentLayersToSwap.Any(x => x.IsMaterialsMismatched))
                        ValidateDielectricMaterials(sourceLayersToSwap, parentLayersToSwap);
                }
                ProcessElectricalLayers(parentSharedLayers, sourceSharedLayers, parentLayersToSwap, sourceLayersToSwap, parentSection, processedSections);
            }

            // Leftover shared layers are put ahead of the non-shared ones, so the outline check
            // sees them in their original top-first order.
            FillUnmatchedLayers(parentSharedLayers, parentNoneSharedLayers, sourceSharedLayers, sourceNoneSharedLayers);
            ValidateOutlineLayers(sourceNoneSharedLayers, parentNoneSharedLayers, sourceSection, individualOutlineLayers);
        }

        /// <summary>
        /// Reversing and then inserting each at index 0 puts the shared layers in front in their
        /// original order. Both shared lists are left reversed.
        /// </summary>
        private void FillUnmatchedLayers(List<LayerSectionViewModel> sharedParentLayers, List<LayerSectionViewModel> noneSharedParentLayers, List<LayerSectionViewModel> sharedLayers, List<LayerSectionViewModel> noneSharedLayers)
        {
            sharedParentLayers.Reverse();
            foreach (var pLayer in sharedParentLayers)
                noneSharedParentLayers.Insert(0, pLayer);

            sharedLayers.Reverse();
            foreach (var sLayer in sharedLayers)
                noneSharedLayers.Insert(0, sLayer);
        }

        private void FillSharedAndNoneSharedLayers(IList<LayerSectionViewModel> source, IList<LayerSectionViewModel> sharedLayers, IList<LayerSectionViewModel> noneSharedLayers)
        {
            foreach (var layer in source)
            {
                if (layer.IsShared)
                    sharedLayers.Add(layer);
                else
                    noneSharedLayers.Add(layer);
            }
        }

        /// <summary>
        /// Walks the remaining source and parent layers in pairs. Source layers outside the span
        /// between the stack's top and bottom electric layers are marked as outer layers. Each pair
        /// is compared, thickness-matched when one side is thicker.
        /// </summary>
        private void ValidateOutlineLayers(IList<LayerSectionViewModel> sourceLayers, IList<LayerSectionViewModel> parentLayers, BranchSectionStackViewModel sourceSectionStack, List<LayerSectionViewModel> individualOutlineLayers)
        {
            List<LayerSectionViewModel> parentLayersToValidate = parentLayers.ToList();
            List<LayerSectionViewModel> sourceLayerToValidate = sourceLayers.ToList();
            
            if (!sourceSectionStack.LayerStackId.HasValue)
                return;

            var layerStackInfo = Document.Stackup.Stacks.GetByKey(sourceSectionStack.LayerStackId.Value)?.LayerStackInfo;
            if (layerStackInfo == null)
                return;

            // Master layer indexes of the stack's outermost electric layers. A null index makes
            // the lifted comparisons below false, so that layer is never treated as outer.
            int? TopBound = layerStackInfo.GetMasterLayerIndex(layerStackInfo.TopElectricLayer);
            int? BottomBound = layerStackInfo.GetMasterLayerIndex(layerStackInfo.BotElectricLayer);
            while (parentLayersToValidate.Count > 0 && sourceLayerToValidate.Count > 0)
            {
                LayerSectionViewModel sourceLayer = sourceLayerToValidate[0];
                LayerSectionViewModel parentLayer = parentLayersToValidate[0];

                // A pair with a gap or a layer without source data is dropped together, without
                // comparison.
                if (sourceLayer.IsAirGap || parentLayer.IsAirGap || sourceLayer.SourceLayer == null || parentLayer.SourceLayer == null)
                {
                    sourceLayerToValidate.Remove(sourceLayer);
                    parentLayersToValidate.Remove(parentLayer);
                    continue;
                }
                int? layerIndex = layerStackInfo.GetMasterLayerIndex(sourceLayer.SourceLayer);
                if ((layerIndex < TopBound) || (layerIndex > BottomBound))
                {
                    sourceLayer.IsOuterLayer = true;
                    // For an unspecified-material stack with a LayerId that exists in the
                    // document, every remaining source layer becomes an individual outline and
                    // validation ends.
                    if (sourceSectionStack.MaterialUsage == MaterialUsage.Unspecified && sourceSectionStack.LayerId != null)
                    {
                        if (Document.Stackup.Stacks.ContainsKey(sourceSectionStack.LayerStackId.Value))
                        {
                            foreach (var individualLayer in sourceLayerToValidate)
                            {
                                individualLayer.IsOuterLayer = true;

                                individualOutlineLayers.Add(individualLayer);
                            }

                            return;
                        }
                    }

                    CompareOuterDielectrics(parentLayersToValidate, sourceLayerToValidate);

                    foreach (var outerLayer in sourceLayerToValidate)
                        outerLayer.IsOuterLayer = true;

                    sourceLayer.IsNotCriticalMaterialsMismatch = true;
                }


                // Equal thicknesses compare one to one. Otherwise layers are gathered from the
                // thinner side until their thickness reaches the single layer on the other side.
                if (parentLayer.SourceLayer.Thickness == sourceLayer.SourceLayer.Thickness)
                {
                    CompareLayers(sourceLayer, parentLayer);
                }
                else if (parentLayer.SourceLayer.Thickness > sourceLayer.SourceLayer.Thickness)
                {
                    var gupLayers = CollectThickness(sourceLayerToValidate, parentLayer, ref sourceLayer);
                    foreach (var gupLayer in gupLayers)
                    {
                        CompareLayers(gupLayer, parentLayer);

                        layerIndex = layerStackInfo.GetMasterLayerIndex(gupLayer.SourceLayer);
                        if ((layerIndex < TopBound) || (layerIndex > BottomBound))
                        {
                            gupLayer.IsOuterLayer = true;
                            if (sourceSectionStack.MaterialUsage == MaterialUsage.Unspecified && sourceSectionStack.LayerId != null)
                            {
                                if (Document.Stackup.Stacks.ContainsKey(sourceSectionStack.LayerStackId.Value))
                                {
                                    // Individual outline layers are compared but then cleared of
                                    // any mismatch flag.
                                    gupLayer.IsMaterialsMismatched = false;
                                    individualOutlineLayers.Add(gupLayer);
                                    continue;
                                }
                            }

                            gupLayer.IsNotCriticalMaterialsMismatch = true;
                        }
                    }
                        
                }
                else
                {
                    var gupLayers = CollectThickness(parentLayersToValidate, sourceLayer, ref parentLayer);

                    foreach (var gupLayer in gupLayers)
                    {
                        // On this side, parent layers already marked outer are not compared.
                        if (!gupLayer.IsOuterLayer)
                            CompareLayers(sourceLayer, gupLayer);
                    }
                }
                
                // After CollectThickness these variables refer to the last gathered layers, which
                // it has already removed, so these removals may find nothing.
                sourceLayerToValidate.Remove(sourceLayer);
                parentLayersToValidate.Remove(parentLayer);
            }
        }

        /// <summary>
        /// Removes layer and then further items from sourceCollection until their summed thickness
        /// reaches that of layerToCompare. Example: target 4 and layers of 1, 2, 1, 3 returns the
        /// first three (1+2+1). Air gaps are dropped without being counted, and a null Thickness
        /// makes the sum null, which ends the loop.
        /// </summary>
        private List<LayerSectionViewModel> CollectThickness(List<LayerSectionViewModel> sourceCollection, LayerSectionViewModel layerToCompare, ref LayerSectionViewModel layer)
        {
            sourceCollection.Remove(layer);
            var thikness = layer.SourceLayer.Thickness;
            var gupLayers = new List<LayerSectionViewModel>() { layer };
            while (layerToCompare.SourceLayer.Thickness > thikness && sourceCollection.Count > 0)
            {
                // The ref parameter is updated to the last taken layer, so the caller's variable
                // ends up on it.
                layer = sourceCollection[0];
                if (layer.IsAirGap)
                {
                    sourceCollection.Remove(layer);
                    continue;
                }

                if(layer.SourceLayer != null)
                    thikness += layer.SourceLayer.Thickness;

                sourceCollection.Remove(layer);
                gupLayers.Add(layer);
            }

            return gupLayers;
        }

        /// <summary>
        /// Only the current layer is flagged. A pairing of an electric and a dielectric layer is
        /// always an invalid sequence.
        /// </summary>
        private void CompareLayers(LayerSectionViewModel currentLayer, LayerSectionViewModel parentLayer)
        {
            if (currentLayer.IsElectric && parentLayer.IsElectric)
                CompareElectricalLayers(currentLayer, parentLayer, markParent: false);
            else if (!currentLayer.IsElectric && !parentLayer.IsElectric)
                CompareDielectricLayers(currentLayer, parentLayer);
            else
            {
                currentLayer.IsMaterialsMismatched = true;

                currentLayer.MaterialMismatchReason = Resources.UIBoard_Validations_InvalidLayerSequance;
            }
        }
        /// <summary>
        /// Flags the whole remaining source run when it is thicker than the parent's dielectrics
        /// before its first electric layer. Without a parent electric layer there is nothing to
        /// compare.
        /// </summary>
        private void CompareOuterDielectrics(List<LayerSectionViewModel> parentLayersToValidate, List<LayerSectionViewModel> sourceLayerToValidate)
        {
            
            if (!parentLayersToValidate.Any(x => x.IsElectric))
                return;

            double parentOuterLayersThickness = parentLayersToValidate.TakeWhile(x => !x.IsElectric).Where(x => x.SourceLayer != null).Sum(x => x.SourceLayer.Thickness.Value);
            double sourceOuterLayersThickness = sourceLayerToValidate.Where(x => x.SourceLayer != null).Sum(x => x.SourceLayer.Thickness.Value);
            if (sourceOuterLayersThickness > parentOuterLayersThickness)
            {
                foreach (var layer in sourceLayerToValidate)
                {
                    layer.IsMaterialsMismatched = true;
                    layer.IsNotCriticalMaterialsMismatch = true;
                    layer.MaterialMismatchReason = Resources.UIBoard_Validations_InvalidOuterThicknes;
                }
            }
        }

        

        /// <summary>
        /// The fitted runs should be pure dielectric. Any electric layer on either side marks every
        /// source layer in the run as an invalid sequence instead of comparing materials.
        /// </summary>
        private void ValidateDielectricMaterials(IList<LayerSectionViewModel> sourceLayers, IList<LayerSectionViewModel> parentLayers)
        {
            var parentLayersToValidate = parentLayers.ToList();
            var sourceLayerToValidate = sourceLayers.ToList();

            if (sourceLayerToValidate.Any(x => x.IsElectric) || parentLayersToValidate.Any(x => x.IsElectric))
            {
                foreach (var layer in sourceLayerToValidate)
                {
                    layer.IsMaterialsMismatched = true;

                    layer.MaterialMismatchReason = Resources.UIBoard_Validations_InvalidLayerSequance;
                }
                return;
            }

            CompareDielectrics(parentLayersToValidate, sourceLayerToValidate);
        }

        /// <summary>
        /// Compares by position and stops at the shorter list. Parent gaps and outer layers are
        /// skipped, but their paired source layer is still consumed.
        /// </summary>
        private void CompareDielectrics(List<LayerSectionViewModel> parentLayersToValidate, List<LayerSectionViewModel> sourceLayerToValidate)
        {
            while (parentLayersToValidate.Count > 0 && sourceLayerToValidate.Count > 0)
            {
                var parentLayer = parentLayersToValidate[0];
                var sourceLayer = sourceLayerToValidate[0];
                if (!parentLayer.IsAirGap && !parentLayer.IsOuterLayer)
                {
                    CompareDielectricLayers(sourceLayer, parentLayer);
                }

                parentLayersToValidate.Remove(parentLayer);
                sourceLayerToValidate.Remove(sourceLayer);
            }
        }

        /// <summary>
        /// Spreads the missing ratio over the source run. Example: parent 5, source layers 1 and 1:
        /// difference 3, integer share 1 each gives 2 and 2, and the remaining unit goes to the
        /// first smallest layer, giving 3 and 2.
        /// </summary>
        private void TryFitByParentLayers(int parentRation, int sourceRation, List<LayerSectionViewModel> sourceDielectricGap)
        {
            int difference = parentRation - sourceRation;
            var fitRation = Convert.ToInt32(difference / sourceDielectricGap.Count);
            foreach (var gapLayer in sourceDielectricGap)
            {
                if (difference <= 0)
                    break;

                gapLayer.SizeRation += fitRation;
                difference -= fitRation;
            }

            while (difference > 0)
            {
                var maxRation = sourceDielectricGap.Min(x => x.SizeRation);
                sourceDielectricGap.First(x => x.SizeRation == maxRation).SizeRation += 1;
                difference--;
            }
        }

        /// <summary>
        /// Shrinks the source run toward the parent's ratio and grows the parent run by any
        /// remainder. The share divides by the parent run's count but is taken from the source
        /// layers, and only where a layer stays above 0.
        /// </summary>
        private void TryFitByChildLayers(int sourceRation, int parentRation, List<LayerSectionViewModel> parentDielectricGap, List<LayerSectionViewModel> sourceDielectricGap, BranchSectionViewModel parentSection, List<BranchSectionViewModel> processedSections)
        {
            int difference = sourceRation - parentRation;
            var fitRation = Convert.ToInt32(difference / parentDielectricGap.Count);
            foreach (var gapLayer in sourceDielectricGap)
            {
                if (difference <= 0)
                    break;

                if (gapLayer.SizeRation - fitRation > 0)
                {
                    gapLayer.SizeRation -= fitRation;
                    difference -= fitRation;
                }
            }

            // Example: source layers 2 and 2 against parent 1 gives difference 3. Neither layer
            // can lose 3, so each is cut to 1 one unit at a time, and the loop stops at 1 with 1
            // unit left.
            while (difference > 0)
            {
                var maxRation = sourceDielectricGap.Max(x => x.SizeRation);
                if (maxRation == 1)
                    break;

                sourceDielectricGap.First(x => x.SizeRation == maxRation).SizeRation -= 1;
                difference--;
            }

            if (parentDielectricGap.All(x => x.IsElectric))
                return;

            // Each leftover unit grows the smallest parent dielectric. Sections laid out earlier
            // get a matching unit at that layer's offset, so they stay aligned.
            while (difference > 0)
            {
                var minRation = parentDielectricGap.Where(x => !x.IsElectric).Min(x => x.SizeRation);
                var minRationLayer = parentDielectricGap.Where(x => !x.IsElectric).First(x => x.SizeRation == minRation);
                minRationLayer.SizeRation += 1;
                difference--;

                var rationsSum = parentSection.Layers.TakeWhile(x => x != minRationLayer).Sum(x => x.SizeRation);
                ExpandProcessedSections(rationsSum, 1, parentSection, processedSections);
            }
        }
        
        /// <summary>
        /// Drops the two dielectric runs from the shared lists, so the first remaining entries are
        /// the next electric layers. These are paired and their ratios equalized, and both are
        /// flagged on mismatch.
        /// </summary>
        private void ProcessElectricalLayers(IList<LayerSectionViewModel> parentLayers, IList<LayerSectionViewModel> sourceLayers, List<LayerSectionViewModel> parentDielectrics, List<LayerSectionViewModel> sourceDielectrics, BranchSectionViewModel parentSection, List<BranchSectionViewModel> processedSections)
        {
            foreach (var dielectric in parentDielectrics)
                parentLayers.Remove(dielectric);

            foreach (var dielectric in sourceDielectrics)
                sourceLayers.Remove(dielectric);

            LayerSectionViewModel parentLayer = parentLayers[0];
            LayerSectionViewModel sourceLayer = sourceLayers[0];

            SwapLayerRatio(sourceLayer, parentLayer, parentSection, processedSections);
            CompareElectricalLayers(sourceLayer, parentLayer, markParent: true);

            sourceLayers.Remove(sourceLayer);
            parentLayers.Remove(parentLayer);
        }

        /// <summary>
        /// Every call in this class leaves isCritical false, so a mismatch found here is always
        /// marked non-critical.
        /// </summary>
        private void CompareElectricalLayers(LayerSectionViewModel layer, LayerSectionViewModel parentLayer, bool markParent = true, bool isCritical = false)
        {
            var structureLayer = layer.SourceLayer;
            var structureParentLayer = parentLayer.SourceLayer;

            if (!LayerHelper.IsElectricalLayersEquals(structureLayer, structureParentLayer, true, out string materialMismatchReason))
            {
                layer.IsMaterialsMismatched = true;
                layer.MaterialMismatchReason = materialMismatchReason;
                layer.IsNotCriticalMaterialsMismatch = !isCritical;
                if (markParent)
                {
                    parentLayer.IsMaterialsMismatched = true;
                    parentLayer.IsNotCriticalMaterialsMismatch = !isCritical;
                    parentLayer.MaterialMismatchReason = materialMismatchReason;
                }
            }
        }
        
        /// <summary>
        /// Marks only the child layer and leaves the non-critical flag as it was.
        /// </summary>
        private void CompareDielectricLayers(LayerSectionViewModel layer, LayerSectionViewModel parentLayer)
        {
            var structureLayer = layer.SourceLayer;
            var structureParentLayer = parentLayer.SourceLayer;

            if (!LayerHelper.IsDielectricLayersEquals(structureLayer, structureParentLayer, true, out string materialMismatchReason))
            {
                layer.IsMaterialsMismatched = true;
                layer.MaterialMismatchReason = materialMismatchReason;
            }
        }

        /// <summary>
        /// Ratios only grow on the parent side. A larger child grows the parent layer and shifts
        /// sections laid out earlier; otherwise the child takes the parent's ratio.
        /// </summary>
        private void SwapLayerRatio(LayerSectionViewModel sourceLayer, LayerSectionViewModel parentLayer, BranchSectionViewModel parentSection, List<BranchSectionViewModel> processedSections)
        {
            if (sourceLayer.SizeRation > parentLayer.SizeRation)
            {
                var rationsSum = parentSection.Layers.TakeWhile(x => x != parentLayer).Sum(x => x.SizeRation);
                var difference = sourceLayer.SizeRation - parentLayer.SizeRation;
                parentLayer.SizeRation = sourceLayer.SizeRation;

                ExpandProcessedSections(rationsSum, difference, parentSection, processedSections);
            }
            else
            {
                sourceLayer.SizeRation = parentLayer.SizeRation;
            }
        }

        /// <summary>
        /// In each earlier section, finds the layer spanning offset and widens it by difference, or
        /// inserts that many gap rows before it when it is a gap. Example: offset 3 over ratios 2,
        /// 2, 1 lands on the second layer. The parent section is skipped because it was already
        /// grown.
        /// </summary>
        private void ExpandProcessedSections(int offset, int difference, BranchSectionViewModel parentSection, List<BranchSectionViewModel> processedSections)
        {
            foreach (var section in processedSections.Where(x => x != parentSection))
            {
                var currentOffset = offset;
                foreach (var layer in section.Layers)
                {
                    currentOffset -= layer.SizeRation;
                    if (currentOffset < 0)
                    {
                        if (layer.IsAirGap)
                        {
                            var position = section.Layers.IndexOf(layer);
                            var gaps = GetAirGapModels(difference);
                            foreach (var gap in gaps)
                                section.Layers.Insert(position, gap);
                        }
                        else
                        {
                            layer.SizeRation += difference;
                        }
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Pads the top of the layout so the first attached stack's attach layer lines up with its
        /// parent layer. Either this section or every earlier section gets gap rows.
        /// </summary>
        private void FillSectionLayerStructure(BranchSectionViewModel section, List<BranchSectionViewModel> processedSections)
        {
            var parentBranchSection = BranchSections.FirstOrDefault(x => x.Id == section.ParentSectionId);

            if (section.IsBlank || parentBranchSection == null)
                return;

            var stacksLayerDictionary = section.Stacks.Where(s => s.ParentLayerId.HasValue)
                .ToDictionary(s => s.ParentLayerId.Value, stack => stack);
            var difference = 0;
            // Everything above the first attached parent layer counts as leading offset. The
            // method returns at the first attach point found.
            foreach (var sLayer in parentBranchSection.Layers)
            {
                if (sLayer.IsAirGap || !sLayer.LayerId.HasValue)
                {
                    difference += sLayer.SizeRation;
                    continue;
                }
                LayerId sLayerId = sLayer.LayerId.Value;

                if (!stacksLayerDictionary.ContainsKey(sLayerId))
                {
                    difference += sLayer.SizeRation;
                    continue;
                }
                BranchSectionStackViewModel stack = stacksLayerDictionary[sLayerId];

                // Example: two parent gap rows of ratio 1 above the attach layer and one stack
                // layer of ratio 1 above it give dif 1, so one gap row goes on top of this
                // section. Four stack layers give -2, so two rows go on top of each earlier
                // section.
                var dif = difference - stack.Layers.TakeWhile(x => x.LayerId != stack.LayerId).Sum(x => x.SizeRation);
                if (dif < 0)
                {
                    foreach (var processedSection in processedSections)
                    {
                        var gaps = GetAirGapModels(Math.Abs(dif));
                        foreach (var gap in gaps)
                            processedSection.Layers.Insert(0, gap);
                    }
                }
                else
                {
                    var gaps = GetAirGapModels(dif);
                    foreach (var gap in gaps)
                        section.Layers.Insert(0, gap);
                }

                return;
            }
        }

        #endregion

        /// <summary>
        /// Creates count new rows with only this view model as parent; the layout uses them as air
        /// gaps. A count of 0 or less yields an empty list.
        /// </summary>
        private List<LayerSectionViewModel> GetAirGapModels(int count)
        {
            var result = new List<LayerSectionViewModel>();
            for (int i = 0; i < count; i++)
                result.Add(new LayerSectionViewModel(this));

            return result;
        }

        /// <summary>
        /// Raises change notifications for Name and Description without changing their values or
        /// writing to the document.
        /// </summary>
        public void UpdateProperties()
        {
            NotifyPropertyChanged(() => Name);
            NotifyPropertyChanged(() => Description);
        }
    }
}
