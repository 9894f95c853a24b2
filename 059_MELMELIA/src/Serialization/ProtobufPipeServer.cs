/*
 * Reads a stream of length-prefixed protobuf items of T from an anonymous pipe. The pipe's write
 * end is duplicated into a target process and exposed as ClientHandle. A timer polls every 300 ms
 * and closes the pipe once the client is no longer connected, and the ObjectDisposedException this
 * causes during reading ends the enumeration quietly. ReadItems can be called only once per
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Threading;
using ProtoBuf;
using MELMELIA.Win32;

namespace MELMELIA.Serialization
{
    public class ProtobufPipeServer<T> : IDisposable
    {
        private readonly AnonymousPipeServerStream m_pipe;
        private readonly Timer m_disconnectTimer;
        private readonly nint m_clientHandle;
        private bool m_enumerating;
        private bool m_isDisposed;

        public nint ClientHandle => m_clientHandle;

        public ProtobufPipeServer() : this(Kernel.GetCurrentProcess())
        {
        }

        public ProtobufPipeServer(nint targetProcess)
        {
            m_pipe = new AnonymousPipeServerStream(PipeDirection.In);
            // The client end is duplicated into the target process, which is the current process
            // by default, so the handle value is valid there.
            m_clientHandle = m_pipe.ClientSafePipeHandle.DangerousGetHandle().DuplicateHandle(targetProcess);
            // This releases the server's own copy of the write end, leaving the duplicate as the
            // only client handle.
            m_pipe.DisposeLocalCopyOfClientHandle();
            m_disconnectTimer = new Timer(_ => PollClientDisconnect(m_pipe), null, DisconnectPollTime, DisconnectPollTime);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_disconnectTimer.Dispose();
                m_pipe.Dispose();
            }

            m_isDisposed = true;
        }

        private static readonly TimeSpan DisconnectPollTime = TimeSpan.FromMilliseconds(300);

        private static void PollClientDisconnect(AnonymousPipeServerStream pipe)
        {
            // Once the pipe is closed, a later read throws ObjectDisposedException, and
            // ReadItemsCore treats that as the end of the stream.
            if (!pipe.IsConnected)
            {
                pipe.Close();
            }
        }
        
        public IEnumerable<T> ReadItems()
        {
            if (m_enumerating)
            {
                throw new InvalidOperationException("Can only enumerate once");
            }
            // The flag is set before the iterator is created, so a second call fails at once even
            // if the first sequence was never enumerated.
            m_enumerating = true;

            return ReadItemsCore();
        }

        private IEnumerable<T> ReadItemsCore()
        {
            using (var enumerator = RuntimeSerializer.DeserializeItems<T>(m_pipe).GetEnumerator())
            {
                while (true)
                {
                    T value;

                    // The yield sits after the try because C# forbids yield return inside a try
                    // block that has a catch clause.
                    try
                    {
                        if (!enumerator.MoveNext())
                        {
                            break;
                        }

                        value = enumerator.Current;
                    }
                    catch (ObjectDisposedException)
                    {
                        // The pipe has been closed, so polling stops and the enumeration ends.
                        m_disconnectTimer.Dispose();
                        break;
                    }
                    
                    yield return value;
                }
            }
        }
    }
}
