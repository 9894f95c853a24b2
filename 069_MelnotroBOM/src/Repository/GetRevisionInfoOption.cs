namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// What a vault revision query returns besides the basic revision data.
    /// </summary>
    public enum GetRevisionInfoOption
    {
        None = 0,
        IncludeRevisionHrid,
        IncludeRevisionParameters,
        LifeCycleState,
        Folder,
        ComponentType
    }
}
