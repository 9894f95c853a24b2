namespace Melnotro.Vcs.Git.Contracts
{
    /// <summary>
    /// Values are stored by number in serialized AuthSettings, so reordering changes saved data.
    /// </summary>
    public enum AuthMethod
    {
        Basic,
        SSH,
        Vault,
        WipShare
    }
}
