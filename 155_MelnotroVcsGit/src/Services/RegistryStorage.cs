/*
 * Stores typed values in the current user's registry under root\GitProvider\key, where the root is
 * passed in or taken from the client API. The generic class does all the work; the two subclasses
 * fix the value type to byte arrays or strings. Get returns null when the subkey or the value is
 * absent. Save creates the subkey on demand and reports any failure as false.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using DXP;
using Microsoft.Win32;

namespace Melnotro.Vcs.Git.Services
{
    [SuppressMessage("Sonar", "CS1591:Missing XML comment for publicly visible type or member \"RegistryStringStorageService\"", Justification = "Waiting for full access to the data with no sufficient code coverage")]
    public class RegistryByteArrayStorageService : RegistryStorageService<byte[]>
    {
        public RegistryByteArrayStorageService(string root = null)
            : base(root)
        {
        }
    }
    
    [SuppressMessage("Sonar", "CS1591:Missing XML comment for publicly visible type or member \"RegistryStringStorageService\"", Justification = "Waiting for full access to the data with no sufficient code coverage")]
    public class RegistryStringStorageService : RegistryStorageService<string>
    {
        public RegistryStringStorageService(string root = null)
            : base(root)
        {
        }
    }

    [SuppressMessage("Sonar", "CS1591:Missing XML comment for publicly visible type or member \"RegistryStorageService\"", Justification = "Waiting for full access to the data with no sufficient code coverage")]
    public class RegistryStorageService<T> : IStorageService<T>
    {
        private readonly string gitRoot;

        public RegistryStorageService(string root = null)
        {
            // If no root is passed and no client is available, rootPath is null and Path.Combine
            // throws, so construction fails.
            var rootPath = !string.IsNullOrEmpty(root) ? root : GlobalVars.Client?.GetClientAPI()?.SpecialKey_SoftwareMelnotroAppDXP();

            gitRoot = Path.Combine(rootPath, @"GitProvider");
        }

        public KeyValue<T> Get(string key, string valueName)
        {
            var subKey = GetSubKey(key);
            if (subKey == null) return null;

            var value = subKey.GetValue(valueName);

            // A missing value comes back null, which equals default(T) for both reference types
            // used here, so Get returns null. A value of another registry type makes the cast
            // below throw.
            if (object.Equals(value, default(T))) return null;

            return new KeyValue<T>
            {
                Key = key,
                Value = (T)value
            };
        }

        [SuppressMessage("ReSharper", "CatchAllClause")]
        [SuppressMessage("Sonar", "S2221", Justification = "this method should never throw exception")]
        public bool Save(KeyValue<T> keyValue)
        {
            try
            {
                // Reuses the existing subkey, opened writable, or creates the whole path when it
                // is absent.
                var subKey = GetSubKey(keyValue.Key) ?? CreateSubKey(keyValue.Key);

                // A null value or a key that cannot be written to throws here and ends up as
                // false.
                subKey.SetValue(keyValue.ValueName, keyValue.Value);

                return true;
            }
            catch (Exception)
            {
                //some read only operations will fail - just ignore this                
                return false;
            }
        }

        /// <summary>
        /// HKEY_CURRENT_USER, so every value is kept per Windows user.
        /// </summary>
        private RegistryKey BaseKey => Registry.CurrentUser;

        /// <summary>
        /// Gets subkey by its name. Returns null if the subkey does not exist.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>SubKey.</returns>
        private RegistryKey GetSubKey(string key) => BaseKey.OpenSubKey(Path.Combine(gitRoot, key), true);

        /// <summary>
        /// Creates subkey by its name.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>SubKey</returns>
        private RegistryKey CreateSubKey(string key) => BaseKey.CreateSubKey(Path.Combine(gitRoot, key));
    }
}
