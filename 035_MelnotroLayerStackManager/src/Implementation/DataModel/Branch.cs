/*
 * Holds one branch's name, description, optional parent branch id and its sections, raising change
 * notifications through SetAndNotify whenever a property setter runs. Sections are owned in a list
 * keyed by each section's Id. Clone builds a deep copy with the same Id: it copies the scalar
 * fields and clones every section in turn.
 */
using System;

using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    class Branch : ObservableObject, IBranch, IBranchData
    {
        #region Propeties
        /// <summary>
        /// Keyed by each section's Id, so two sections sharing an Id cannot both be tracked under
        /// separate keys.
        /// </summary>
        public ObservableHashedList<Guid, BranchSection> BranchSections { get; } = new ObservableHashedList<Guid, BranchSection>(ds => ds.Id);        
        
        public Guid Id { get; }
        
        #region Name

        string name;

        public string Name
        {
            get { return this.name; }
            set { this.SetAndNotify(ref this.name, value, () => Name); }
        }

        #endregion

        #region Description

        string description;

        public string Description
        {
            get { return this.description; }
            set { this.SetAndNotify(ref this.description, value, () => Description); }
        }

        #endregion

        #region ParentBranchId

        Guid? parentBranchId;

        public Guid? ParentBranchId
        {
            get { return this.parentBranchId; }
            set { this.SetAndNotify(ref this.parentBranchId, value, () => ParentBranchId); }
        }

        #endregion      

        #region Generalization

        /// <summary>
        /// Both interface views wrap the same BranchSections list, typed as the interface each
        /// caller expects, and are rebuilt on every read.
        /// </summary>
        IReadOnlyHashedList<Guid, IBranchSection> IBranch.BranchSections => BranchSections.AsGeneralizedReadOnlyHashedList<Guid, BranchSection, IBranchSection>();
        IReadOnlyHashedList<Guid, IBranchSectionData> IBranchData.BranchSections => BranchSections.AsGeneralizedReadOnlyHashedList<Guid, BranchSection, IBranchSectionData>();

        #endregion
        #endregion

        public Branch(Guid id)
        {
            Id = id;
        }

        public Branch Clone()
        {
            // Backing fields are set directly, bypassing the setters, so building the copy makes
            // no SetAndNotify calls.
            var branch = new Branch(Id)
            {
                name = name,
                description = description,
                parentBranchId = parentBranchId,
            };

            // Each section is cloned rather than shared, so editing the copy's sections leaves
            // this branch's sections unchanged.
            foreach (var branchSection in BranchSections)
                branch.BranchSections.Add(branchSection.Clone());

            return branch;
        }
    }
}
