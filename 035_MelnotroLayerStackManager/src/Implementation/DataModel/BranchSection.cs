/*
 * Represents one section of a branch: its own Id, the Id of the branch it belongs to, an optional
 * parent section id, a name and a keyed list of stacks. Setters route through SetAndNotify so
 * observers see each change. BranchSectionId combines Id and BranchId into one value on demand.
 * Clone produces a deep copy with the same Id, cloning each stack through the stack's own Clone.
 */
using System;

using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    class BranchSection : ObservableObject, IBranchSection, IBranchSectionData
    {
        /// <summary>
        /// Stacks are keyed by their own Id.
        /// </summary>
        public ObservableHashedList<Guid, BranchSectionStack> Stacks { get; } = new ObservableHashedList<Guid, BranchSectionStack>(l => l.Id);        

        #region Properties
        #region Id

        public Guid Id { get; }

        /// <summary>
        /// Built anew on each read from the current Id and BranchId, so after BranchId is set,
        /// reads return an id with the new branch.
        /// </summary>
        public BranchSectionId BranchSectionId => new BranchSectionId(Id, BranchId);

        #endregion

        #region BranchId

        Guid branchId;

        public Guid BranchId
        {
            get { return this.branchId; }
            set { this.SetAndNotify(ref this.branchId, value, () => BranchId);  }
        }

        #endregion

        #region ParentSectionId
        
        Guid? parentSectionId;

        public Guid? ParentSectionId
        {
            get { return this.parentSectionId; }
            set { this.SetAndNotify(ref this.parentSectionId, value, () => ParentSectionId); }
        }

        #endregion        

        #region Name
        string name;

        public string Name
        {
            get { return this.name; }
            set { this.SetAndNotify(ref this.name, value, () => Name); }
        }
        #endregion      

        #region Generalization

        /// <summary>
        /// Both interface views expose the same Stacks list as read-only, typed to the interface,
        /// and are rebuilt on each access.
        /// </summary>
        IReadOnlyHashedList<Guid, IBranchSectionStack> IBranchSection.Stacks => Stacks.AsGeneralizedReadOnlyHashedList<Guid, BranchSectionStack, IBranchSectionStack>();
        
        IReadOnlyHashedList<Guid, IBranchSectionStackData> IBranchSectionData.Stacks => Stacks.AsGeneralizedReadOnlyHashedList<Guid, BranchSectionStack, IBranchSectionStackData>();

        #endregion
        #endregion

        public BranchSection(Guid id)
        {
            Id = id;
        }

        public BranchSection Clone()
        {            
            // Fields are written directly, skipping the setters and therefore SetAndNotify, while
            // the copy is built.
            var branchSection = new BranchSection(Id)
            {
                branchId = branchId,                
                name = name, 
                parentSectionId = parentSectionId
            };

            // Stacks are cloned one by one, so the copy owns its own stack objects.
            foreach (var stack in Stacks)            
                branchSection.Stacks.Add(stack.Clone());                        

            return branchSection;
        }
    }
}
