/*
 * Reads, adds and removes named values under HKEY_CURRENT_USER at RootSubKey combined with the
 * given key, so RootSubKey must be set before any call. If the subkey is missing, reads return
 * nothing and removals do nothing, while an add creates the subkey first.
 */
using Melnotro.VersionControl.Contracts.Interfaces.History;
using Melnotro.VersionControl.Contracts.Models.History;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.VersionControl.DomainServices.History
{
    public class RegistryService : IRegistryService
    {
        public string RootSubKey { get; set; }

        private RegistryKey BaseKey
        {
            get { return  Registry.CurrentUser; }
        }

        public IEnumerable<RegistryValue> GetRegistryValues(string key)
        {
            var subKey = GetSubKey(key);
            if (subKey == null) return Enumerable.Empty<RegistryValue>();

            var subKeys = subKey.GetValueNames();
            // The query is lazy: each value's data is read from the open key only when the
            // sequence is enumerated.
            return Enumerable.Range(0, subKeys.Length)
                .Cast<int>()
                .Select(i => new { i, keyName = subKeys[i] })
                .Select(c => new RegistryValue(c.keyName, subKey.GetValue(c.keyName)));
        }

        public void RemoveValue(string key, string valueName)
        {
            var subKey = GetSubKey(key);
            if (subKey != null)
                subKey.DeleteValue(valueName);
        }

        public void AddValue(string key, string valueName, object value)
        {
            var subKey = GetSubKey(key) ?? CreateSubKey(key);
            subKey.SetValue(valueName, value);
        }

        private RegistryKey GetSubKey(string key)
        {
            // Opens the key writable so callers can set or delete values, and returns null when
            // the key does not exist.
            return this.BaseKey.OpenSubKey(Path.Combine(this.RootSubKey, key), true);
        }

        private RegistryKey CreateSubKey(string key)
        {
            return this.BaseKey.CreateSubKey(Path.Combine(this.RootSubKey, key));
        }
    }
}
