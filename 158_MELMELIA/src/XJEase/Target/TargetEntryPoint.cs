/*
 * Runs the target side of a debug session. It parses switches, exposes a RuntimeServer over an IPC
 * remoting channel, signals the launching process through a named startup event and then waits on
 * a named exit event. Both events must already exist, since they are opened rather than created.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.XJEase.Runtime.Isolation;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// Entry point into the target process for debug.
    /// </summary>
    public class TargetEntryPoint
    {
        private readonly TargetSwitches m_switches = new TargetSwitches();
        private readonly EventWaitHandle m_exit;

        public TargetEntryPoint(string[] args)
        {
            Melmelia.SystemInit();

            m_switches.Parse(args);
            // Opened in the constructor, so a missing exit event fails before any channel is
            // registered.
            m_exit = EventWaitHandle.OpenExisting(m_switches.ExitEventName);
        }

        public void Run()
        {
            Console.WriteLine("Process started (id={0})", Process.GetCurrentProcess().Id);

            if (m_switches.DebugToConsole)
            {
                RunActivityIndicator();
            }

            IpcChannel channel = DebugProcessClient.CreateIpcChannel(m_switches.PipeName);
            Console.WriteLine("Registered IPC channel ({0})", m_switches.PipeName);
            var serverLog = new ServerLog(m_switches.DebugToConsole);

            using (var service = new RuntimeServer(Assembly.GetEntryAssembly().Location, serverLog))
            {
                // The server is published under the name Server before startup is signalled, so a
                // client woken by the event can already reach it.
                RemotingServices.Marshal(service, "Server");
                Console.WriteLine("Created target instance");

                using (EventWaitHandle startup = EventWaitHandle.OpenExisting(m_switches.StartupEventName))
                {
                    startup.Set();
                    Console.WriteLine("Finished startup");
                }

                // Blocks until the exit event is set. Leaving the using block then disposes the
                // server before the channel is unregistered.
                m_exit.WaitOne();
            }

            Console.WriteLine("Exiting");

            ChannelServices.UnregisterChannel(channel);
            Melmelia.SystemExit(0);
        }

        private static void RunActivityIndicator()
        {
            void ActivityLoop()
            {
                // ReSharper disable once PossibleNullReferenceException
                string title = Console.Title;
                while (true)
                {
                    const string chars = "|/-\\";
                    foreach (char c in chars)
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(250));
                        Console.Title = $"{title} [{c}]";
                    }
                }
            }

            // A background thread, so the endless loop does not keep the process alive. The title
            // cycles through four characters every 250 ms, one full turn per second.
            var thread = new Thread(ActivityLoop) {IsBackground = true};
            thread.Start();
        }
    }
}
