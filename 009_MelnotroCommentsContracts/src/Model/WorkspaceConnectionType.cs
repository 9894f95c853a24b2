namespace Melnotro.Comments.Contracts.Model
{
    /// <summary>
    /// The kind of workspace a connection points to.
    /// </summary>
    public enum WorkspaceConnectionType
    {
        Cloud, 
        Afs,
        Custom,
        // Names the comments module (011) and its UI (012) use for these kinds.
        NativeMetering = Cloud,
        AfsLocal = Afs,
        OnPrem = Afs,
        Local = Afs,
        Vault = Custom,
        Default = Custom
    }
}
