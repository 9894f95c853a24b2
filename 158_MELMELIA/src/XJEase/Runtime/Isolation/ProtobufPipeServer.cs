using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Runtime.Serialization;
using System.Threading;

using MELMELIA.Common.Serialization;
using MELMELIA.Win32;

namespace MELMELIA.XJEase.Runtime.Isolation {
	/// <summary>
	/// An object that can receive protobuf messages over an anonymous pipe.
	///
	/// This class is generic over T, the type of object to receive. The
	/// handle to the pipe will be sent to the client through ClientHandle.
	/// </summary>
	internal class ProtobufPipeServer<T> : IDisposable
	{
		private static readonly TimeSpan DisconnectPollTime = TimeSpan.FromMilliseconds(300.0);

		private readonly AnonymousPipeServerStream m_pipe;
		private readonly Timer m_disconnectTimer;
		private readonly nint m_clientHandle;
		private bool m_enumerating;

		private bool m_isDisposed;

		public nint ClientHandle { get { return m_clientHandle; } }

		public ProtobufPipeServer() : this(Kernel.GetCurrentProcess()) { }
		/// <summary>
		/// The client end of the pipe is duplicated into the target process so a child process can
		/// open it from ClientHandle.
		/// </summary>
		public ProtobufPipeServer(nint targetProcess)
		{
			m_pipe = new AnonymousPipeServerStream(PipeDirection.In);
			m_clientHandle = Handles.DuplicateHandle(m_pipe.ClientSafePipeHandle.DangerousGetHandle(), targetProcess);
			// The local copy of the client handle is released so the pipe breaks once the real
			// client closes its end; otherwise reads would never see a disconnect.
			m_pipe.DisposeLocalCopyOfClientHandle();
			// Polls every 300 ms and closes the pipe once the client has gone, which ends a
			// blocked read.
			m_disconnectTimer = new Timer(_ => PollClientDisconnect(m_pipe), null, DisconnectPollTime, DisconnectPollTime);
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
					m_disconnectTimer.Dispose();
					m_pipe.Dispose();
				}
			}
			m_isDisposed = true;
		}

		private static void PollClientDisconnect(AnonymousPipeServerStream pipe)
		{
			// We sometimes don't spot the broken pipe error, so, we'll do some
			// manual polling as well.
			if (!pipe.IsConnected) pipe.Close();
		}

		/// <summary>
		/// Enumerate the items sent through the pipe.
		///
		/// This method can only be called once on each object.
		/// </summary>
		/// <returns>The items sent through the pipe</returns>
		/// <exception cref="SerializationException"></exception>
		/// <exception cref="InvalidOperationException">If this method has already been called once</exception>
		public IEnumerable<T> ReadItems()
		{
			// The pipe can be read through only once, so a second enumeration is refused at once
			// instead of on the first MoveNext.
			if (m_enumerating)
				throw new InvalidOperationException("Can only enumerate once");
			m_enumerating = true;

			// The check runs eagerly here, while ReadItemsCore reads lazily.
			return ReadItemsCore();
		}

		private IEnumerable<T> ReadItemsCore()
		{
			var items = RuntimeSerializer.DeserializeItems<T>(m_pipe).GetEnumerator();
			try
			{
				while (true)
				{
					T item;

					try
					{
						if (!items.MoveNext()) break;
						item = items.Current;
					}
					catch (ObjectDisposedException) // Sometimes the pipe will be disposed after our read attempt has started
					{
						// When the pipe was closed under a pending read, polling stops, and the
						// enumeration ends.
						m_disconnectTimer.Dispose();
						break;
					}

					yield return item;
				}
			}
			finally
			{
				items.Dispose();
			}
		}
	}
}
