using System;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Allows access to the constituent parts of a board.
    /// </summary>
    public interface IBoardEditor
    {
        /// <summary>
        /// Updates the specified branch.
        /// </summary>
        void UpdateBranch(IBranchData branchData);
        
        /// <summary>
        /// Inserts a new branch with determined id before the given reference section id.
        /// </summary>
        /// <param name="refSectionId">Insert before the given section. If null, insert at the end.</param>
        /// <param name="refStartSectionId">Insert adter the given parent section.</param>
        IBranch InsertBranch(Guid? refSectionId, Guid? refStartSectionId);

        /// <summary>
        /// If possible, deletes the specified branch section.
        /// </summary>
        /// <param name="branchSectionId">If <c id="BranchSectionId"/> has no parent, nothing is happening.</param>
        void DeleteBranchSection(BranchSectionId branchSectionId);

        /// <summary>
        /// Determines whether the specified branch section may be deleted.
        /// </summary>
        /// <param name="branchSectionId">The branch section id.</param>
        /// <returns><c>True</c> if the specified branch section may be deleted, otherwise <c>false</c>.</returns>
        /// Sections may only be deleted when they have a parent (children can only be added when a parent exists)
        bool CanDeleteBranchSection(BranchSectionId branchSectionId);

        /// <summary>
        /// If possible, inserts a new section with a new substack using the given template with the determined stack id as a child of the specified parent section.
        /// </summary>
        /// <param name="selectedBranchId">The selected branch id.</param>
        /// <param name="sectionId">Id of the section that was selected when insert command was clicked.</param>
        /// <param name="templateId">The id of the layer stack template to use. If <c>null</c>, the default stack is used.</param>
        IBranchSection InsertLayerStack(Guid selectedBranchId, Guid? sectionId, Guid? templateId, LayerStackInsertDirection insertSettingsDirection);

        /// <summary>
        /// If possible, inserts a new section with a new substack having determined amount of shared layers as a child of the specified parent section.
        /// </summary>
        /// <param name="selectedBranchId">The selected branch id.</param>
        /// <param name="sectionId">Id of the section that was selected when insert command was clicked.</param>
        /// <param name="sharedLayersCount">Amount of Shared layers.</param>
        IBranchSection InsertLayerStack(Guid selectedBranchId, Guid? sectionId, int sharedLayersCount, bool insertCoverlay, bool insertAdhesive, LayerStackInsertDirection insertSettingsDirection);

        /// <summary>
        /// Updates the specified branch section stack.
        /// </summary>
        /// <param name="branchSectionId">The branch section id.</param>
        /// <param name="section">The section.</param>
        void UpdateBranchSectionStack(BranchSectionId branchSectionId, IBranchSectionStackData section);

        /// <summary>
        /// Updates the specified branch section stack's sub-stack.
        /// </summary>
        /// <param name="branchSectionId">The branch section id.</param>
        /// <param name="templateId">The template id.</param>
        /// <param name="stack">The stack.</param>
        Guid? UpdateBranchSectionStackSubStack(BranchSectionId branchSectionId, Guid? templateId, IBranchSectionStackData stack);

        /// <summary>
        /// If possible, deletes the specified branch stack section.
        /// </summary>
        void DeleteBranchStackSection(BranchSectionId branchSectionId, BranchSectionStackId branchSectionStackId);

        /// <summary>
        /// Determines whether the specified section stack may be deleted.
        /// </summary>
        /// <param name="branchSectionId">The branch section id.</param>
        /// <returns><c>true</c> if this stack may be deleted, otherwise <c>false</c>.</returns>
        bool CanDeleteBranchStackSection(BranchSectionId branchSectionId, BranchSectionStackId branchSectionStackId);

        /// <summary>
        /// Updates the name of the source stack.
        /// </summary>
        void UpdateSourceStackName(Guid stackId, string name);

        /// <summary>
        /// Updates the name of the branch section.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        void UpdateBranchSectionName(BranchSectionId id, string name);

        /// <summary>
        /// Deletes the branch.
        /// </summary>
        /// <param name="branchSectionId">The branch section identifier.</param>
        /// <param name="stackId">The stack identifier.</param>
        void  DeleteBranch(BranchSectionId branchSectionId, BranchSectionStackId? stackId = null);

        /// <summary>
        /// Determines whether branch section is a part of a circular relation.
        /// </summary>
        /// <param name="branchSectionId">The branch section.</param>
        /// <returns>True if the Branch Section is part of a circular relationship, false if not.</returns>
        bool IsBranchConnection(BranchSectionId branchSectionId, out string affectedObjectList);

        /// <summary>
        /// Changes the shared-layer count of the given stack in a branch section. delta is a
        /// relative signed change, not the new count, so passing an absolute count would add rather
        /// than set.
        /// </summary>
        void UpdateBranchSectionStackSharedLayers(BranchSectionId branchSectionId, BranchSectionStackId branchSectionStackId, int delta);
    }
}
