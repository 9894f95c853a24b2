namespace Melnotro.Vcs.Git.Services
{
    /// <summary>
    /// Authentication settings stored per remote address (serialized to bytes).
    /// </summary>
    public interface ICredentialsService : ICredentialsServiceBase<byte[]>
    {
    }
}
