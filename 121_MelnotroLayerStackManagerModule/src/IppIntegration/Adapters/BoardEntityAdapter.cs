/*
 * Wraps the board view model's selected branch, section and stack so the sub-stack editor can read
 * and edit them through the board entity interface. The constructor captures the three selections
 * once, then builds the lists of sub-stacks, selectable layers and parent layers, plus a flattened
 * list of the branch's layers. Most setters write through to the captured stack, section or branch
 * and do nothing when it is absent. Match status is worked out again on each read from the
 * captured branch and the layer list built at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Integrations.Board;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.ViewModels;
using Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{   
    /// <inheritdoc cref="BaseLayerStackManagerEntityAdapter" />
    /// <summary>
    /// Adapter class that allows to use Board model object with the External Stack Sub Set editor.
    /// </summary>
    public class BoardEntityAdapter : BaseLayerStackManagerEntityAdapter, ILayerStackBoardEntity
    {
        /// <summary>
        /// Captured once in the constructor, so if the view model's selection changes later, this
        /// adapter keeps pointing at the old branch, section and stack.
        /// </summary>
        private readonly BoardBranchViewModel currentBranch;
        private readonly BranchSectionViewModel currentSection;
        private readonly BranchSectionStackViewModel currentStack;
        private readonly BoardMainViewModel sourceObject;

        /// <summary>
        /// Creates a new adapter instance.
        /// </summary>
        public BoardEntityAdapter() :
            base(ObjectType.BoardStackSection)
        {

        }

        /// <inheritdoc />
        /// <summary>
        /// Creates a new adapter instance.
        /// </summary>
        /// <param name="sourceObject">The instance of Layer Stack Document that will be accessible via this adapter.</param>
        public BoardEntityAdapter(BoardMainViewModel sourceObject)
            : base(ObjectType.BoardStackSection)
        {
            this.sourceObject = sourceObject;

            // Null-conditional reads let a null source give an adapter with no branch, section or
            // stack selected.
            currentBranch = this.sourceObject?.SelectedBranch;
            currentSection = this.sourceObject?.SelectedBranchSection;
            currentStack = this.sourceObject?.SelectedBranchSectionStack;

            // Must run after the three selections are assigned, because it reads them to decide
            // which lists to build.
            FillItemsCollections(this.sourceObject);
            // The recorder, UI service and messenger are passed as null, so those base properties
            // stay null for this adapter.
            Initialize(this.sourceObject?.Document, null, null, null);            
        }

        private void FillItemsCollections(BoardMainViewModel sourceDocument)
        {
            // With no source, all three item arrays and BranchLayers stay null. GetMatchStatus
            // still returns None, because the branch is null too.
            if (sourceDocument == null)
            {
                return;
            }

            AvailableSubStacks = (from x in sourceDocument.Stacks
                                  select new SubStackItem
                                  {
                                      DisplayName = x.DisplayName,
                                      Identity = x.Id
                                  }).ToArray();

            // Layer lists are only built when both a stack and a section are selected; otherwise
            // AvailableLayers and AvailableParentLayers stay null.
            if (currentStack != null && currentSection != null)
            {
                // Only electric, shared layers that have an id are offered, and each name gets an
                // "L" prefix, so a layer shown as "3" appears as "L3".
                AvailableLayers = (from x in currentStack.Layers
                    where x.IsElectric && x.IsShared && x.LayerId.HasValue
                    select new SubStackLayerItem
                    {
                        DisplayName = "L" + x.LayerDisplayName,
                        Identity = x.LayerId.Value
                    }).ToArray();

                // Kept as a mutable list of anonymous items so that entries claimed by sibling
                // stacks can be removed below.
                var parentLayers = (from x in currentSection.GetParentSectionLayers()
                                    where x.IsElectric && x.IsShared && x.LayerId.HasValue
                                    select new {DisplayName = "L" + x.LayerDisplayName, Identity = x.LayerId.Value}).ToList();

                // Removes parent layers already used as a parent by other stacks in this section.
                // For example, with parents L1, L2 and L3, and a sibling whose ParentLayerId is
                // L2's id, only L1 and L3 remain. A sibling with no parent id matches nothing.
                foreach (var stack in currentSection.Stacks.Where(x => x.Id != currentStack?.Id))
                {
                    var item = parentLayers.FirstOrDefault(x => x.Identity == stack.ParentLayerId);
                    if (item != null)
                    {
                        parentLayers.Remove(item);
                    }
                }

                AvailableParentLayers = (from x in parentLayers
                    select new SubStackLayerItem
                    {
                        DisplayName = x.DisplayName,
                        Identity = x.Identity
                    }).ToArray();
            }

            
            // Flattens the layers of every section in the branch. With no branch it falls back to
            // an empty list, so the match checks can run without a null test.
            BranchLayers = currentBranch?.BranchSections.SelectMany(x => x.Layers).ToList() ?? 
                           new List<LayerSectionViewModel>();
        }

        public string BranchName
        {
            get { return currentBranch?.Name ?? string.Empty; }
            set
            {
                if (currentBranch == null)
                {
                    return;
                }

                currentBranch.Name = value;
            }
        }

        /// <summary>
        /// Recomputed on each read, so it follows error and mismatch flags as they change on the
        /// live section and layer view models.
        /// </summary>
        public BoardStacksMatchStatus MatchStatus => GetMatchStatus();

        public bool HasParent => currentSection?.ParentSectionId != null;

		public bool IsRootForSection => currentSection?.IsRootForSection ?? false;

		public SubStackSource StackSource => currentStack?.Source ?? SubStackSource.UserDefined;

        private List<LayerSectionViewModel> BranchLayers { get; set; }

        /// <summary>
        /// The getter counts electric, shared layers in the current stack and gives 0 when no stack
        /// is selected.
        /// </summary>
        public int SharedLayers
        {
            get
            {
                return currentStack?.Layers.Count(x => x.IsElectric && x.IsShared) ?? 0;
            }
            set
            {
				// Clamps the request. A root stack (no parent branch and no parent section) keeps
				// at least 2 shared layers, a child keeps at least 1, and any stack keeps at most
				// 48. For example, asking for 0 on a root stack gives 2.
				int val = value;
				if ((val < 2) && !currentBranch.ParentBranchId.HasValue && !currentSection.ParentSectionId.HasValue)
					val = 2;
				else
				if ((val < 1) && (currentBranch.ParentBranchId.HasValue || currentSection.ParentSectionId.HasValue))
					val = 1;

				if (val > 48)
					val = 48;

				// The view model takes a change rather than a target, so the current count is
				// subtracted. A stack with 4 shared layers clamped to 2 passes -2.
				sourceObject.ChangeSharedLayersForCurrentStack(val - SharedLayers);
            }
        }

        public Guid? TemplateId 
        {
            get { return currentStack?.TemplateId; }
            set
            {
                // A null value is ignored, so the template can't be cleared through this adapter,
                // though the getter may still return null.
                if (currentStack == null || value == null)
                {
                    return;
                }

                currentStack.TemplateId = value;
            }
        }

        public string SectionName
        {
            get { return currentSection?.Name ?? string.Empty; }
            set
            {
                if (currentSection == null)
                {
                    return;
                }

                currentSection.Name = value;
            }
        }

        /// <summary>
        /// Like the other pass-through setters, this silently drops the value when no stack is
        /// selected, and the getter returns an empty string instead of null.
        /// </summary>
        public string StackName
        {
            get { return currentStack?.StackName ?? string.Empty; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.StackName = value;
            }
        }

        public string Description
        {
            get { return currentStack?.Description ?? string.Empty; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.Description = value;
            }
        }

        /// <summary>
        /// Unlike TemplateId, null is passed through here, so the parent layer can be cleared.
        /// </summary>
        public LayerId? ParentLayerId
        {
            get { return currentStack?.ParentLayerId; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.ParentLayerId = value;
            }
        }

        public LayerId? LayerId
        {
            get { return currentStack?.LayerId; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.LayerId = value;
            }
        }

        public MaterialUsage MaterialUsage
        {
            // With no stack selected, reads report ConstructionAndReference rather than null.
            get { return currentStack?.MaterialUsage ?? MaterialUsage.ConstructionAndReference; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.MaterialUsage = value;
            }
        }

        public bool IsLeftIntrusionsLinked
        {
            get { return currentStack?.IsLeftIntrusionsLinked ?? false; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.IsLeftIntrusionsLinked = value;
            }
        }

        public LengthValue IntrusionLeftTop
        {
            // With no stack selected, intrusion reads return default(LengthValue) and writes are
            // dropped; the other three intrusion values follow the same rule.
            get { return currentStack?.IntrusionLeftTop ?? default(LengthValue); }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.IntrusionLeftTop = value;
            }
        }

        public LengthValue IntrusionLeftBottom
        {
            get { return currentStack?.IntrusionLeftBottom ?? default(LengthValue); }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.IntrusionLeftBottom = value;
            }
        }

        public bool IsRightIntrusionsLinked
        {
            get { return currentStack?.IsRightIntrusionsLinked ?? false; }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.IsRightIntrusionsLinked = value;
            }
        }

        public LengthValue IntrusionRightTop
        {
            get { return currentStack?.IntrusionRightTop ?? default(LengthValue); }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.IntrusionRightTop = value;
            }
        }

        public LengthValue IntrusionRightBottom
        {
            get { return currentStack?.IntrusionRightBottom ?? default(LengthValue); }
            set
            {
                if (currentStack == null)
                {
                    return;
                }

                currentStack.IntrusionRightBottom = value;
            }
        }

        /// <summary>
        /// Set only by FillItemsCollections. These stay null when the adapter is built without a
        /// source, or without both a section and a stack.
        /// </summary>
        public SubStackLayerItem[] AvailableParentLayers { get; private set; }

        public SubStackLayerItem[] AvailableLayers { get; private set; }

        public SubStackItem[] AvailableSubStacks { get; private set; }

        public bool IsSectionSelected => currentSection != null;

        public bool IsStackSelected => currentStack != null;

        /// <summary>
        /// Checks run from most to least severe and stop at the first hit: stack errors or overlap
        /// give Mismatch, then critical material mismatches give BetterMatch, then non-critical
        /// ones give HarmlessMatch. A branch with both kinds of material mismatch reports
        /// BetterMatch.
        /// </summary>
        private BoardStacksMatchStatus GetMatchStatus()
        {
            if (currentBranch == null)
            {
                return BoardStacksMatchStatus.None;
            }

            if (currentBranch.BranchSections.Any(x => x.HasStackErrors || x.IsOverlapped))
            {
                return BoardStacksMatchStatus.Mismatch;
            }

            // Looks only at layers not flagged as non-critical, so critical mismatches are found
            // before the harmless case below.
            if (BranchLayers.Where(x => !x.IsNotCriticalMaterialsMismatch).Any(x => x.IsMaterialsMismatched))
            {
                return BoardStacksMatchStatus.BetterMatch;
            }

            if (BranchLayers.Where(x => x.IsNotCriticalMaterialsMismatch).Any(x => x.IsMaterialsMismatched))
            {
                return BoardStacksMatchStatus.HarmlessMatch;
            }

            return BoardStacksMatchStatus.None;
        }
    }
}
