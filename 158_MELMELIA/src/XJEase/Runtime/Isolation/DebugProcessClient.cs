/*
 * Runs the compiled assembly in a separate debuggee process started by a DebugEngine, and reaches
 * that process's RuntimeServer through .NET Remoting over named IPC channels. Initialise starts
 * the process first, then registers a local channel and gets a proxy at the pipe name given to the
 * process on its command line. Engine events feed shared state: ProcessExited sets
 * m_processExited, after which starting a session or running code throws. Aborting records a file
 * location that EndRunFunction turns into a CodeAbortException. Before each setup or run the
 * debugging handler is told that code is running, and afterwards that it has stopped.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Security.Principal;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses.Dmi;
using MELMELIA.Runtime.Output;
using MELMELIA.Win32;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Debugger;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Runtime.Isolation
{
	internal class DebugProcessClient : RuntimeClient
	{
		public event EventHandler FatalError;

		private static int m_pipeNameCounter;

		private readonly XJERuntime m_runtime;
		private readonly CompiledAssembly m_assembly;
		private readonly SymbolTable m_symbols;
		private readonly DebuggingConfig m_debuggingConfig;

		private string m_serverChannelName;
		private IDebugEngine m_debugEngine;
		private IChannel m_channel;
		private bool m_isDisposed;
		private bool m_processExited;
		private FileLocation? m_abortLocation;

		internal override IDebugEngine DebugEngine => m_debugEngine;

		/// <summary>
		/// Create a new client instance
		/// </summary>
		public DebugProcessClient(XJERuntime runtime, CompiledAssembly assembly, RuntimeStartup startup, IOutputHandler outputHandler,
			IXJEaseUserInteraction userInteraction, SymbolTable symbols, DebuggingConfig config)
			: base(startup, outputHandler, userInteraction)
		{
			// Simulation mode is rejected before any field is set, so a simulation configuration
			// never starts a process.
			if (startup.FileDebugConfig.Mode == FileDebug.FDMode.Simulation)
				throw new NotSupportedException("Simulation not supported when running XJEase out of process");

			m_runtime = runtime;
			m_assembly = assembly;
			m_symbols = symbols;
			m_debuggingConfig = config;
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					ManagedExceptionHandler.Crashing -= ManagedExceptionHandler_Crashing;

					if (m_debugEngine != null)
					{
						m_debugEngine.ProcessExited -= DebugEngine_ProcessExited;
						m_debugEngine.Output -= DebugEngine_Output;

						(m_debugEngine as IDisposable)?.Dispose();
						m_debugEngine = null;
					}

					base.Dispose(disposing);
				}
			}
			finally
			{
				// This runs whether or not disposing is true, and even if the engine or base
				// disposal throws, so a registered channel is released. m_isDisposed then makes
				// Stop and ClearStop leave the engine alone.
				if (m_channel != null)
				{
					ChannelServices.UnregisterChannel(m_channel);
					m_channel = null;
				}

				m_isDisposed = true;
			}
		}

		/// <inheritdoc />
		public override void Initialise()
		{
			// StartProcess must run first because it sets m_serverChannelName and m_debugEngine,
			// and both are read below.
			StartProcess();

			// Create a channel to invoke the server in the debugee process
			string pipeName = MakeChannelName();
			// Each MakeChannelName call takes a new counter value, so this channel never shares
			// the server's name. For example, with process id 500 and the counter at zero, the
			// server gets XJEase.500.0 and this channel gets XJEase.500.1.
			m_channel = CreateIpcChannel(pipeName);

			// Get a proxy to the server object in the process
			string url = $"ipc://{m_serverChannelName}/Server";
			// Activator.GetObject only builds a proxy; the debuggee is first contacted when a
			// member of the proxy is called.
			m_server = (RuntimeServer) Activator.GetObject(typeof(RuntimeServer), url);
			CompleteInitialisation(m_debugEngine.ProcessHandle);
		}

		/// <inheritdoc />
		protected override void OnSessionStarted()
		{
			base.OnSessionStarted();
			m_debugEngine.NewSession();
		}

		/// <inheritdoc />
		protected override void OnSessionEnd()
		{
			base.OnSessionEnd();
			m_debugEngine.EndSession();
		}

		/// <inheritdoc />
		public override void SetupSubchain(string subchainName, bool runResetSequence, bool breakImmediately = false)
		{
			try
			{
				// A break requested on the engine is added to the caller's request. The finally
				// reports not-running whether setup succeeds or throws.
				breakImmediately |= PrepareXjeaseExecution();
				base.SetupSubchain(subchainName, runResetSequence, breakImmediately);
			}
			finally
			{
				m_debuggingConfig.Handler.RunningStatusChanged(false);
			}
		}

		/// <inheritdoc />
		public override void BeginRunFunction(TestFunction test, string callStackDescription, IXJEaseValue[] inputs = null,
			IXJEaseValue[] outputs = null, bool breakImmediately = false)
		{
			// The field is cleared so that an abort recorded during an earlier run is not reported
			// for this one.
			m_abortLocation = null;
			breakImmediately |= PrepareXjeaseExecution();
			base.BeginRunFunction(test, callStackDescription, inputs, outputs, breakImmediately);
		}

		/// <inheritdoc />
		public override IXJEaseValue[] EndRunFunction()
		{
			if (m_processExited)
				throw new XJEaseRuntimeException("The process has exited");

			IXJEaseValue[] ret;

			try
			{
				ret = base.EndRunFunction();
			}
			catch (CodeAbortException) when (m_abortLocation.HasValue)
			{
				ret = null;
			}

			if (m_abortLocation.HasValue)
				throw new CodeAbortException(m_abortLocation.Value, "XJEase execution was interrupted.", null);

			return ret;
		}

		/// <inheritdoc />
		protected override void OnFunctionFinished(IoItem item)
		{
			base.OnFunctionFinished(item);
			m_debuggingConfig.Handler.RunningStatusChanged(false);
		}

		/// <inheritdoc />
		public override void StartSession(ITeleportData teleportData, bool resetHwConfig)
		{
			if (m_processExited)
				throw new XJEaseException("The debuggee process has exited");

			base.StartSession(teleportData, resetHwConfig);
		}

		public override void EndSession(bool closeHardware)
		{
			// With the process gone, the base call is skipped and only OnSessionEnd runs, which
			// still ends the engine's session.
			if (m_processExited)
			{
				OnSessionEnd();
				return;
			}

			base.EndSession(closeHardware);
		}

		/// <inheritdoc />
		public override void Stop()
		{
			// The engine is aborted before the base stop. After disposal m_debugEngine may be
			// null, so both calls are skipped.
			if (!m_isDisposed)
			{
				m_debugEngine.Abort();
				base.Stop();
			}
		}

		public override void ClearStop()
		{
			base.ClearStop();

			if (!m_isDisposed)
				m_debugEngine.ClearAbort();
		}

		internal static IpcChannel CreateIpcChannel(string pipeName)
		{
			// Full type filtering, set on the server sink and in the channel properties, lets
			// marshal-by-ref objects and delegates such as event stubs cross the channel; the
			// default Low level rejects them. authorizedGroup limits pipe access to the current
			// user's account.
			var clProvider = new BinaryClientFormatterSinkProvider();
			var svProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
			var props = new Hashtable
			{
				["name"] = pipeName,
				["portName"] = pipeName,
				["typeFilterLevel"] = TypeFilterLevel.Full,
				["authorizedGroup"] = GetCurrentUserAccountName()
			};

			var ret = new IpcChannel(props, clProvider, svProvider);
			// The channel is registered without remoting security enforcement. The caller keeps
			// the returned channel to unregister it later, as Dispose does.
			ChannelServices.RegisterChannel(ret, false);

			return ret;
		}

		private static string GetCurrentUserAccountName()
		{
			using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
				return identity.User.Translate(typeof(NTAccount)).Value;
		}

		private void StartProcess()
		{
			// The name must exist before the command line is built, because it is handed to the
			// debuggee as --pipe.
			m_serverChannelName = MakeChannelName();

			// Both events get random GUID names, start unsignalled, and stay set once signalled.
			// Only their names go on the command line; the handles go to the engine.
			string processExitEventName = Guid.NewGuid().ToString();
			var processExitEvent = new EventWaitHandle(false, EventResetMode.ManualReset, processExitEventName);

			string processStartEventName = Guid.NewGuid().ToString();
			var processStartEvent = new EventWaitHandle(false, EventResetMode.ManualReset, processStartEventName);

			string args =
				$@"""--assembly={m_assembly.AssemblyPath}"" --pipe={m_serverChannelName} --startupevent={processStartEventName} --exitevent={processExitEventName}";

			m_debugEngine = new DebugEngine(m_runtime, m_assembly.AssemblyPath, args, m_symbols, m_debuggingConfig, processStartEvent, processExitEvent);
			m_debugEngine.ProcessExited += DebugEngine_ProcessExited;
			m_debugEngine.Output += DebugEngine_Output;
			m_debugEngine.Aborting += DebugEngine_Aborting;

			m_debugEngine.Start();
			Debugger = new XJEaseDebugger(m_symbols, m_debugEngine);

			// The handler is subscribed only after the engine has started, because it reads the
			// debuggee's process handle.
			ManagedExceptionHandler.Crashing += ManagedExceptionHandler_Crashing;
		}

		private void DebugEngine_ProcessExited(object sender, ProcessExitedEventArgs e)
		{
			// The type and message are joined. An InvalidOperationException with message "x" is
			// reported as "Unhandled exception in debuggee process:
			// System.InvalidOperationException: x".
			if (e.ExceptionType != null)
			{
				string msg = e.ExceptionType.FullName;
				if (e.Message != null)
					msg = msg + ": " + e.Message;
				TextOutput(OutputTextType.DebugMessage, null, "Unhandled exception in debuggee process: " + msg + "\r\n");
			}

			// The flag is set before OnServerDeath and FatalError run, so anything they trigger
			// already sees the process as exited.
			m_processExited = true;
			OnServerDeath();
			FatalError?.Invoke(this, e);
		}

		private void DebugEngine_Output(object sender, OutputEventArgs e)
		{
			TextOutput(e.Type, OutputFormatSettings.Empty, e.Text);
		}

		private void DebugEngine_Aborting(object sender, ValueEventArgs<FileLocation> e)
		{
			// The location is only recorded here; EndRunFunction turns it into the
			// CodeAbortException for the current run.
			m_abortLocation = e.Value;
		}

		private void ManagedExceptionHandler_Crashing(object sender, EventArgs e)
		{
			// The debuggee's error and debug log files, named from its process id and the assembly
			// file name without extension, are added to this process's crash log files.
			uint processId = Kernel.GetProcessId(m_debugEngine.ProcessHandle);
			string assemblyName = Path.GetFileNameWithoutExtension(m_assembly.AssemblyPath);
			string errFile = StandardLogFile.GetFileName(processId, StandardLogFile.GetErrorLogBaseName(assemblyName), "log");
			string debugFile = StandardLogFile.GetFileName(processId, StandardLogFile.GetDebugLogBaseName(assemblyName), "log");
			ManagedExceptionHandler.AddCrashLogFile(errFile, false);
			ManagedExceptionHandler.AddCrashLogFile(debugFile, false);
		}

		/// <summary>
		/// Make an unique name for a channel.  The string will match the name passed in to the debuggee process for it to use
		/// </summary>
		private static string MakeChannelName() => $"XJEase.{Process.GetCurrentProcess().Id}.{m_pipeNameCounter++}";

		/// <summary>
		/// Throws once the process has exited. Otherwise it marks the handler as running and
		/// returns whether the engine wants execution to break at once.
		/// </summary>
		private bool PrepareXjeaseExecution()
		{
			if (m_processExited)
				throw new XJEaseException("The debuggee process has exited");

			m_debuggingConfig.Handler.RunningStatusChanged(true);
			return m_debugEngine.BreakImmediately;
		}
	}
}
