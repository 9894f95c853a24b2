namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Represents revision information about the item and its revision.
    /// </summary>
    public interface IVaultRevisionInfo
    {
        /// <summary>
        /// Gets the vault name.
        /// </summary>
        string VaultName { get; }

        /// <summary>
        /// Gets the item GUID.
        /// </summary>
        string ItemGuid { get; }

        /// <summary>
        /// Gets the item HRID.
        /// </summary>
        string ItemHrid { get; }

        /// <summary>
        /// Gets the revision GUID.
        /// </summary>
        string RevisionId { get; }

        /// <summary>
        /// Gets the revision HRID.
        /// </summary>
        string RevisionHrid { get; }

        /// <summary>
        /// Gets the revision description.
        /// </summary>
        string RevisionDescription { get; }

        /// <summary>
        /// Gets the revision comment.
        /// </summary>
        string RevisionComment { get; }

        /// <summary>
        /// Indicates whether the revision is up to date.
        /// Vault can have some older known revision of a specific item if the timestamp of the given revision is older than that.
        /// </summary>
        bool IsRevisionUpToDate { get; }

        /// <summary>
        /// Gets the folder GUID where item resides in the vault.
        /// </summary>
        string FolderGuid { get; }

        /// <summary>
        /// Gets the folder path of where item resides in the vault.
        /// </summary>
        string Folder { get; }

        /// <summary>
        /// Gets the component type.
        /// </summary>
        string ComponentType { get; }

        /// <summary>
        /// Gets the vault lifecycle state GUID.
        /// </summary>
        string LifeCycleStateGuid { get; }

        /// <summary>
        /// Gets the vault lifecycle state HRID.
        /// </summary>
        string LifeCycleStateHrid { get; }

        /// <summary>
        /// Colour associated with the lifecycle state, paired with its GUID and HRID above.
        /// </summary>
        string LifeCycleStateColor { get; }

        /// <summary>
        /// Indicates whether the lifecycle state is the initial lifeCycle state of the lifeCycle definition.
        /// it is and always is true for Released/Default/Obsolete states.
        /// </summary>
        bool IsInitialLifeCycleState { get; }

        /// <summary>
        /// Indicates whether the state of the item's lifeCycle state is an applicable lifeCycle state to use in designs.
        /// <seealso cref="VaultLifecycleState.Realize"/>
        /// </summary>
        bool IsApplicableLifeCycleState { get; }

        /// <summary>
        ///  Gets the item's parameters.
        /// </summary>
        IParameterList ItemParameters { get; }

        /// <summary>
        /// Gets the item revision's parameters.
        /// </summary>
        IParameterList RevisionParameters { get; }

        /// <summary>
        /// Provides information about current activeness of the revision being used by design.
        /// Passing of true changes state of this instance as well as designtop sync state in Vault Server.
        /// </summary>
        bool IsActive { get; set; }
    }
}
