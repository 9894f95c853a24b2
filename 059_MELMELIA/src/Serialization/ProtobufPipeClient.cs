/*
 * Writes length-prefixed protobuf items of T into the write end of an anonymous pipe. The pipe
 * comes from a raw handle passed in by the caller, such as the ClientHandle exposed by
 * ProtobufPipeServer.
 */
using System;
using System.IO.Pipes;
using MELMELIA.Win32;

namespace MELMELIA.Serialization
{
    public class ProtobufPipeClient<T> : IDisposable
    {
        private readonly Microsoft.Win32.SafeHandles.SafePipeHandle m_handle;
        private readonly AnonymousPipeClientStream m_pipe;
        private bool m_isDisposed;
        public bool Disposed => m_isDisposed;

        public ProtobufPipeClient(nint handle)
        {
            // With ownsHandle set to true, the SafePipeHandle owns the raw handle and closes it
            // when disposed.
            m_handle = new Microsoft.Win32.SafeHandles.SafePipeHandle(handle, true);
            m_pipe = new AnonymousPipeClientStream(PipeDirection.Out, m_handle);
        }
        
        public void Write(T item)
        {
            RuntimeSerializer.SerializeToStream(m_pipe, item);
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
        
        protected virtual void Dispose(bool disposing)
        {
            // The stream is disposed before the handle it wraps, and every call after the first
            // does nothing.
            if (!m_isDisposed && disposing)
            {
                m_pipe.Dispose();
                m_handle.Dispose();
            }
            m_isDisposed = true;
        }
    }
}
