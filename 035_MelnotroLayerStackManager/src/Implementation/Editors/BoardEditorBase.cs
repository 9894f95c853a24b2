/*
 * Exposes board branch and branch-section edits. Each public method opens an editor scope with
 * BeginEditorScope, passes its arguments to that scope's StackupDataModel and disposes the scope
 * when the using block ends. Methods that change the model call Complete only after the model call
 * returns, so an exception from the model skips Complete. CanDeleteBranchSection,
 * CanDeleteBranchStackSection and IsBranchConnection open a scope just to read the stackup and
 * never call Complete.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public abstract class BoardEditorBase : StackupEntityEditorBase, IBoardEditor, IBoardEditorInternal
    {
        public BoardEditorBase(IStackupDocumentInternal document) : base(document)
        {
        }

        public void UpdateBranch(IBranchData branch)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.UpdateBoardBranch(branch);

                editor.Complete();
            }
        }

        /// <summary>
        /// Returns the branch the data model creates; both reference ids may be null and are passed
        /// through unchecked.
        /// </summary>
        public IBranch InsertBranch(Guid? refSectionId, Guid? refStartSectionId)
        {
            using (var editor = BeginEditorScope())
            {
                var result = editor.StackupDataModel.InsertBranch(refSectionId, refStartSectionId);

                editor.Complete();

                return result;
            }
        }

        /// <summary>
        /// Shares its rule with CanDeleteBranchStackSection through CanDeleteBranchSectionImpl.
        /// </summary>
        public bool CanDeleteBranchSection(BranchSectionId branchSectionId)
        {
            using (var editor = BeginEditorScope())
            {
                return CanDeleteBranchSectionImpl(branchSectionId, editor);
            }
        }

        /// <summary>
        /// Looks up the owning branch with GetByKey on BranchId, then applies the deletion rule to
        /// the section. Other methods do not call it first: DeleteBranchSection goes straight to
        /// the data model.
        /// </summary>
        private static bool CanDeleteBranchSectionImpl(BranchSectionId branchSectionId, IEditorScope editorScope)
        {
            var parentBranch = editorScope.StackupDataModel.Stackup.Branches.GetByKey(branchSectionId.BranchId);

            // A branch with a ParentBranchId allows deletion outright. In a branch without one,
            // the section must exist and have a ParentSectionId. For example, a root-branch
            // section whose ParentSectionId is null gives false, and a section id missing from
            // that branch also gives false.
            var section = parentBranch.ParentBranchId == null
                ? parentBranch.BranchSections.TryGetByKey(branchSectionId.Id, out var existingBranchSection)
                    ? existingBranchSection.ParentSectionId != null
                    : false
                : true;

            if (!section)
            {
                return false;
            }

            return true;
        }

        public void DeleteBranchSection(BranchSectionId branchSectionId)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.DeleteBranchSection(branchSectionId);

                editor.Complete();
            }
        }

        /// <summary>
        /// This overload builds the new section from a template id.
        /// </summary>
        public IBranchSection InsertLayerStack(Guid selectedBranchId, Guid? sectionId, Guid? templateId,
            LayerStackInsertDirection direction)
        {
            using (var editor = BeginEditorScope())
            {
                var result = editor.StackupDataModel.InsertLayerStackToBranch(selectedBranchId, sectionId, templateId, direction);

                editor.Complete();

                return result;
            }
        }

        /// <summary>
        /// This overload builds the new section from a shared-layer count and coverlay/adhesive
        /// flags instead of a template.
        /// </summary>
        public IBranchSection InsertLayerStack(
            Guid selectedBranchId,
            Guid? sectionId,
            int sharedLayersCount,
            bool insertCoverlay,
            bool insertAdhesive,
            LayerStackInsertDirection insertSettingsDirection)
        {
            using (var editor = BeginEditorScope())
            {
                var result = editor.StackupDataModel.InsertLayerStackToBranch(
                        selectedBranchId,
                        sectionId,
                        sharedLayersCount,
                        insertCoverlay,
                        insertAdhesive,
                        insertSettingsDirection);

                editor.Complete();

                return result;
            }
        }

        public void UpdateBranchSectionStack(BranchSectionId branchSectionId, IBranchSectionStackData stack)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.UpdateBranchSectionStack(branchSectionId, stack);

                editor.Complete();
            }
        }

        /// <summary>
        /// The result is declared outside the scope so it can be returned after the scope has been
        /// completed and disposed. It is null unless the data model returns an id.
        /// </summary>
        public Guid? UpdateBranchSectionStackSubStack(
            BranchSectionId branchSectionId,
            Guid? templateId,
            IBranchSectionStackData stack)
        {
            Guid? result = null;

            using (var editor = BeginEditorScope())
            {
                result = editor.StackupDataModel.UpdateBranchSectionStackSubStack(
                    branchSectionId,
                    templateId,
                    stack);

                editor.Complete();
            }

            return result;
        }

        public void DeleteBranchStackSection(
            BranchSectionId branchSectionId,
            BranchSectionStackId branchSectionStackId)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.DeleteBranchSectionStack(branchSectionId, branchSectionStackId);

                editor.Complete();
            }
        }

        /// <summary>
        /// Checks only the branch section with the same rule as CanDeleteBranchSection;
        /// branchSectionStackId does not affect the answer.
        /// </summary>
        public bool CanDeleteBranchStackSection(
            BranchSectionId branchSectionId,
            BranchSectionStackId branchSectionStackId)
        {
            using (var editor = BeginEditorScope())
            {
                return CanDeleteBranchSectionImpl(branchSectionId, editor);
            }
        }

        public void UpdateSourceStackName(Guid stackId, string name)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.UpdateLayerStackName(stackId, name);

                editor.Complete();
            }
        }

        public void UpdateBranchSectionName(BranchSectionId id, string name)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.UpdateBranchSectionName(id, name);

                editor.Complete();
            }
        }

        /// <summary>
        /// When stackId is left out, null is passed to the data model.
        /// </summary>
        public void DeleteBranch(BranchSectionId branchSectionId, BranchSectionStackId? stackId = null)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.DeleteBranch(branchSectionId, stackId);

                editor.Complete();
            }
        }

        /// <summary>
        /// A section counts as a branch connection when any branch other than its own holds a
        /// section with the same Id. The out string stays empty unless a connection is found.
        /// </summary>
        public bool IsBranchConnection(BranchSectionId branchSectionId, out string affectedBranchListStr)
        {
            bool isBranchConnection = false;
            affectedBranchListStr = String.Empty;

            using (var editor = BeginEditorScope())
            {
                var stackup = editor.StackupDataModel;

                // Excluding the section's own branch keeps the section from matching itself; the
                // loop stops at the first other branch that matches.
                foreach (var branch in stackup.Stackup.Branches.Where(x => x.Id != branchSectionId.BranchId))
                {
                    if (branch.BranchSections.ContainsKey(branchSectionId.Id))
                    {
                        isBranchConnection = true;
                        break;
                    }
                }

                if (isBranchConnection)
                {
                    // Branch names are built only after a connection is confirmed. For affected
                    // branches named A and B, the out string becomes "A, B".
                    var affectedBranches = stackup.GetAffectedBranches(branchSectionId).Select(x => x.Name);
                    // Reuses the sequence if it is already an array; otherwise it is enumerated
                    // once into one.
                    var branches = affectedBranches as string[] ?? affectedBranches.ToArray();
                    affectedBranchListStr = String.Join(", ", branches.Select(x => x));
                }
            }

            return isBranchConnection;
        }

        /// <summary>
        /// The delta is passed to the data model unchanged, as a relative change to the
        /// shared-layer count.
        /// </summary>
        public void UpdateBranchSectionStackSharedLayers(BranchSectionId branchSectionId, BranchSectionStackId branchSectionStackId, int delta)
        {
            using (var editor = BeginEditorScope())
            {
                editor.StackupDataModel.UpdateBranchSectionStackSharedLayers(branchSectionId, branchSectionStackId, delta);

                editor.Complete();
            }
        }
    }
}
