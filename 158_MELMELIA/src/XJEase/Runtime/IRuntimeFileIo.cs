/*
 * Exposes the runtime's file scope and whether the runtime is disposed.
 */
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime
{
    internal interface IRuntimeFileIo
    {
        FileScope FileScope { get; }
        bool IsDisposed { get; }

        void EnsureFileScope();
    }
}
