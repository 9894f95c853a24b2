using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace Melnotro.Sdk.DxpAppServer.CachingClients
{
    /// <summary>Answers kept in memory with the time they were read.</summary>
    internal class MemCache
    {
        private readonly ConcurrentDictionary<string, Tuple<DateTime, object>> entries = new ConcurrentDictionary<string, Tuple<DateTime, object>>();

        public bool TryGet(string key, TimeSpan timeout, out object value)
        {
            value = null;
            if (entries.TryGetValue(key, out var entry) && DateTime.UtcNow - entry.Item1 < timeout)
            {
                value = entry.Item2;
                return true;
            }

            return false;
        }

        public void Set(string key, object value) => entries[key] = Tuple.Create(DateTime.UtcNow, value);

        public void Clear() => entries.Clear();
    }
}

namespace Melnotro.Sdk.DxpAppServer.Cryptography
{
    public static class NativeMd5
    {
        public static byte[] GetHash(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }
    }
}
