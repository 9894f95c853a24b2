using System.Collections.Generic;
using Melnotro.VersionControl.Contracts.Models.History;

namespace Melnotro.VersionControl.Contracts.Interfaces.History
{
    /// <summary>
    /// Reads and writes registry values under RootSubKey.
    /// </summary>
    public interface IRegistryService
    {
        string RootSubKey { get; set; }
        /// <summary>
        /// Key uses the hkey\\key1\\key2 form shown for RemoveValue.
        /// </summary>
        IEnumerable<RegistryValue> GetRegistryValues(string key);

        /// <summary>
        /// Removes the value.
        /// </summary>
        /// <param name="key">In the form of hkey\\key1\\key2\\key3</param>
        /// <param name="valueName">Name of the value.</param>
        void RemoveValue(string key, string valueName);
        /// <summary>
        /// Writes or overwrites valueName under key.
        /// </summary>
        void AddValue(string key, string valueName, object value);
    }
}
