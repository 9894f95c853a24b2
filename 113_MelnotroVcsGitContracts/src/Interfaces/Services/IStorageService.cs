/*
 * Reads KeyValue entries by key and value name; Save returns a bool.
 */
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Services
{
    public interface IStorageService<T>
    {
        KeyValue<T> Get(string key, string valueName);
        bool Save(KeyValue<T> keyValue);
    }
}
