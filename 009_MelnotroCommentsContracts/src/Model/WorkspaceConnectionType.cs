namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// The kind of workspace a connection points to.
    /// </summary>
    public enum WorkspaceConnectionType
    {
        Cloud, 
        Afs,
        Custom
    }
}
