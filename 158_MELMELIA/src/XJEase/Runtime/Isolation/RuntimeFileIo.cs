using System;
using System.IO;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime.Isolation;

/// <summary>
/// Runtime object that acts as the implementation of a test program's File module.
/// </summary>
internal class RuntimeFileIo : IRuntimeFileIo, IDisposable
{
    readonly IRuntimeIo m_io;

    /// <summary>
    /// Registration of the current cancellation token; null when none is held.
    /// </summary>
    System.Threading.CancellationTokenRegistration? m_scopeCancellation;

    /// <summary>
    /// Contains the state for XJEase file commands.
    /// </summary>
    /// <remarks>
    /// It may not be created at object creation time, since the `File`
    /// commands are rarely used. It is created on demand the first time
    /// it is needed.
    /// </remarks>
    public FileScope FileScope { get; private set; }

    public bool IsDisposed { get; private set; }

    public RuntimeFileIo(IRuntimeIo io)
    {
        m_io = io;
    }

    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Repeated Dispose calls do nothing.
        if (IsDisposed)
        {
            return;
        }

        if (disposing)
        {
            // The token registration is only released on explicit disposal.
            UnregisterForCancellation();
        }

        if (FileScope != null)
        {
            try
            {
                // IOException from closing the scope is swallowed and the scope is still dropped.
                FileScope.Dispose();
            }
            catch (IOException)
            {
                // We don't broadcast an error. We don't really want test writers
                // to care about which temporary resources they have open.
            }

            FileScope = null;
        }

        IsDisposed = true;
    }


    /// <summary>
    /// Creates the scope once and ties it to cancellation; later calls do nothing.
    /// </summary>
    public void EnsureFileScope()
    {
        if (FileScope == null)
        {
            FileScope = new FileScope();
            RegisterForCancellation(m_io.Cancellation);

            // Each new token replaces the old registration, so only the latest token can abort
            // file operations.
            m_io.NewCancellationToken += (_, e) =>
            {
                if (IsDisposed)
                {
                    return;
                }

                UnregisterForCancellation();
                RegisterForCancellation(e.Value);
            };
        }
    }


    /// <summary>
    /// A token already cancelled runs the callback at once, aborting the scope before ClearAbort
    /// resets it.
    /// </summary>
    private void RegisterForCancellation(System.Threading.CancellationToken token)
    {
        m_scopeCancellation =
            token.Register(() =>
            {
                FileScope.AbortAll();
            });

        FileScope.ClearAbort();
    }


    private void UnregisterForCancellation()
    {
        if (m_scopeCancellation.HasValue)
        {
            m_scopeCancellation.Value.Dispose();
            m_scopeCancellation = null;
        }
    }
}
