using System;
using System.Collections.Generic;

namespace Melnotro.BOM
{
    /// <summary>
    /// While a context is open on a thread, <see cref="StringExtensions.Intern"/> shares equal strings through
    /// the context's own pool instead of the process-wide intern pool; the pool is dropped when the outermost
    /// context is disposed.
    /// </summary>
    public sealed class StringPoolContext : IDisposable
    {
        [ThreadStatic]
        private static Dictionary<string, string> currentPool;

        private readonly bool ownsPool;
        private bool disposed;

        public StringPoolContext()
        {
            if (currentPool == null)
            {
                currentPool = new Dictionary<string, string>(StringComparer.Ordinal);
                ownsPool = true;
            }
        }

        internal static string Intern(string value)
        {
            var pool = currentPool;
            if (pool == null)
                return string.Intern(value);
            if (pool.TryGetValue(value, out var pooled))
                return pooled;
            pool.Add(value, value);
            return value;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (ownsPool)
                currentPool = null;
        }
    }
}
