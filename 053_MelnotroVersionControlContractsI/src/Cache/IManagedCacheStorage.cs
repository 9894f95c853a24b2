using System;
using System.Collections.Generic;

namespace Melnotro.VersionControl.Contracts.Interfaces.Cache
{
    /// <summary>
    /// Basic cache storage interface.
    /// This interface provides Add/Update, Remove, Get and GetAll methods for a storage
    /// </summary>
    public interface IManagedCacheStorage<T>
    {
        /// <summary>
        /// Adds or updates the specified item to the storage, with REPLACE and IGNORE conflict resolution policies.
        /// </summary>
        /// <param name="obj">The instance to add or update in the storage.</param>
        /// <returns>True if the instance was added or updated, false otherwise.</returns>
        bool AddOrUpdate(T obj);

        /// <summary>
        /// Gets the specified item from the storage.
        /// </summary>
        /// <param name="key">The unique key of the instance in the storage.</param>
        /// <returns>The instance if it could be found, null otherwise.</returns>
        T Get(string key);

        /// <summary>
        /// Gets all the items of the storage matching the specified query.
        /// </summary>
        /// <param name="keySearchCriteria">Expression that tests the key.</param>
        /// <returns>All the items of the storage matching the specified query.</returns>
        IReadOnlyCollection<T> GetAll(Func<string, bool> keySearchCriteria);


        /// <summary>
        /// Removes the specified item from the storage.
        /// </summary>
        /// <param name="key">The unique key of the instance to remove from the storage.</param>
        bool Remove(string key);


        /// <summary>
        /// Removes all the items of the storage matching the specified query.
        /// </summary>
        /// <param name="keyRemoveCriteria">Expression that tests the key.</param>
        /// <returns>List of all keys that were removed from the the storage</returns>
        IReadOnlyCollection<string> RemoveAll(Func<string, bool> keyRemoveCriteria);
    }
}
