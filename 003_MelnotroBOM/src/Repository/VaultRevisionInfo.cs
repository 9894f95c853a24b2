namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Represents exactly one vault's item revision information.
    /// </summary>
    public sealed class VaultRevisionInfo : IVaultRevisionInfo
    {
        public string VaultName { get; set; }
        public string ItemGuid { get; set; }
        public string ItemHrid { get; set; }
        public string RevisionId { get; set; }
        public string RevisionHrid { get; set; }
        public string RevisionDescription { get; set; }
        public string RevisionComment { get; set; }
        public bool IsRevisionUpToDate { get; set; }
        public string FolderGuid { get; set; }
        public string Folder { get; set; }
        public string ComponentType { get; set; }
        public string LifeCycleStateGuid { get; set; }
        public string LifeCycleStateHrid { get; set; }
        public string LifeCycleStateColor { get; set; }
        public bool IsInitialLifeCycleState { get; set; }
        public bool IsApplicableLifeCycleState { get; set; }
        /// <summary>
        /// New instances start active unless this is set otherwise.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public IParameterList ItemParameters { get; set; }

        /// <summary>
        /// Stores all revision specific parameters, i.e. <see cref="IVaultInfo.LifeCycleStateColor"/>
        /// <see cref="RevisionId"/>, and any custom parameters that are not virtual.
        /// </summary>
        public IParameterList RevisionParameters { get; set; }
    }
}
