/*
 * A do-nothing IDisposable for code that needs something to dispose.
 */
using System;

namespace MELMELIA.Common
{
    public sealed class NullDisposable : IDisposable
    {
        public void Dispose() { }
    }
}
