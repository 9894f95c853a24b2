using System;
using System.IO.Pipes;
using System.Runtime.Serialization;
using Microsoft.Win32.SafeHandles;

using MELMELIA.Common.Serialization;

namespace MELMELIA.XJEase.Runtime.Isolation {
	/// <summary>
	/// An object that can send protobuf messages over an anonymous pipe.
	/// 
	/// This class is generic over T, the type of object to send. The
	/// handle to the pipe is passed in through the constructor.
	/// </summary>
	internal class ProtobufPipeClient<T> : IDisposable
	{
		private readonly SafePipeHandle m_handle;
		private readonly AnonymousPipeClientStream m_pipe;
		private bool m_isDisposed;

		public bool Disposed { get { return m_isDisposed; } }

		/// <summary>
		/// The handle is owned from here on: disposing this client closes it.
		/// </summary>
		public ProtobufPipeClient(nint handle)
		{
			m_handle = new SafePipeHandle(handle, true);
			// The client only writes; the server end reads.
			m_pipe = new AnonymousPipeClientStream(PipeDirection.Out, m_handle);
		}

		/// <summary>
		/// Send an object to the pipe server.
		/// </summary>
		/// <param name="item">The item to send</param>
		/// <exception cref="ObjectDisposedException"></exception>
		/// <exception cref="System.IO.IOException"></exception>
		/// <exception cref="SerializationException"></exception>
		public void Write(T item)
		{
			// Each call writes one message onto the pipe for the server to read as one item.
			RuntimeSerializer.SerializeToStream(m_pipe, item);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					m_pipe.Dispose();
					// The stream is disposed before the handle it wraps.
					m_handle.Dispose();
				}
			}
			m_isDisposed = true;
		}
	}
}
