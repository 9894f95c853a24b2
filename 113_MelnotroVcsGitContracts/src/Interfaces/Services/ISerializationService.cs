/*
 * Converts classes with parameterless constructors to a TResult form and back.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.Services
{
    public interface ISerializationService<TResult>
    {
        TResult Serialize<T>(T target) where T : class, new();
        T Deserialize<T>(TResult target) where T : class, new();
    }
}
