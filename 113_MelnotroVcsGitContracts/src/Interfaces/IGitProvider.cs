namespace Melnotro.Vcs.Git.Contracts.Interfaces
{
    /// <summary>The Git provider as the provider factory hands it to the host.</summary>
    public interface IGitProvider : IVcsProvider
    {
    }
}
