/*
 * Hosts a runtime server in its own process over .NET Remoting IPC. It creates the IPC channel for
 * the given pipe name, publishes a RuntimeServer under the object name "Server", sets the named
 * startup event to tell the waiting client the server is ready, and then blocks on the exit event.
 * After that it disposes the server and unregisters the channel.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using IServerLog = MELMELIA.XJEase.Runtime.Isolation.IServerLog;

namespace MELMELIA.XJEase.Target
{
	public class HostEntryPoint
	{
		public HostEntryPoint(IServerLog log, string assemblyPath, string startupEventName, string exitEventName, string pipeName)
		{
			m_log = log;
			m_assemblyPath = assemblyPath;
			m_startupEventName = startupEventName;
			m_pipeName = pipeName;
			// Both events must already exist, because OpenExisting throws if no event has that
			// name.
			m_exit = EventWaitHandle.OpenExisting(exitEventName);
		}

		public void Run()
		{
			var chan = MELMELIA.XJEase.Runtime.Isolation.DebugProcessClient.CreateIpcChannel(m_pipeName);
			Console.Out.WriteLine("Registered IPC channel (" + m_pipeName + ")");

			TargetDebugInterface.Log = m_log;
			using (var server = new MELMELIA.XJEase.Runtime.Isolation.RuntimeServer(m_assemblyPath, m_log))
			{
				// The server must be marshalled before the startup event is set, so a client that
				// connects as soon as it is signalled finds the object.
				RemotingServices.Marshal(server, "Server");
				Console.Out.WriteLine("Created target instance");

				// Signal the client back that we're going to wait for the exit signal
				using (EventWaitHandle hSync = EventWaitHandle.OpenExisting(m_startupEventName))
				{
					hSync.Set();
					Console.Out.WriteLine("Finished startup");
				}

				// Wait for client signal that it's done
				m_exit.WaitOne();
			}

			ChannelServices.UnregisterChannel(chan);
		}

		private readonly IServerLog m_log;
		private readonly string m_assemblyPath, m_startupEventName, m_pipeName;
		private readonly EventWaitHandle m_exit;
	}
}
