/*
 * Key-based cache that stores and reads back values of any type.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.Services
{
    public interface ICacheService
    {
        T Get<T>(string key);
        void Put<T>(string key, T entity);
    }
}
