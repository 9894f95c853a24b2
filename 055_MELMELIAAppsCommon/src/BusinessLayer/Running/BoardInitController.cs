/*
 * Runs a project's board initialisation group through a testing controller and hands the hardware
 * back when the run ends. RunBoardInitFunctions builds a one-group test queue and creates an
 * XJEase runtime wired to the registered output handlers. It then starts a session, seeds global
 * variables and starts the controller. The controller's Completed, TestingFinished and
 * TestingStopped events, and its Cleared callback, come back through OnCompleted or OnStopped,
 * which report to the handlers and raise Completed or Aborted. The hardware handle taken back on
 * success or on a failed session start is kept for ReturnHandle, and a project state change stops
 * any run that is in session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Variants;
using MELMELIA.Collections;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	[Lifetime(Lifetime.InstancePerMatchingScope, LifetimeScope.Testing)]
	public class BoardInitController : IBoardInitController
	{
		private readonly IVariantAwareProjectStateService m_state;
		private readonly ModifyRunnerGroupForVariants m_modifyGroup;
		private readonly OutputFormatSettings m_settings;
		private readonly ITestingController m_testingController;

		private readonly List<IOutputHandler> m_handlers = new List<IOutputHandler>();
		private ITeleportData m_returnedHandle;
		private bool m_isDisposed;

		public event EventHandler Completed;
		public event EventHandler Aborted;
		public event EventHandler<RuntimeCreatedEventArgs> RuntimeCreated;

		public XJERuntime CurrentRuntime { get; private set; }
		public XJEaseUserInteraction CurrentUserInteraction { get; }

		/// <summary>
		/// Recomputed on every read: the preamble's board initialisation group is modified for the
		/// current variant and resolved each time, so the answer follows the current project and
		/// variant.
		/// </summary>
		public bool Active => GetBoardInitialisation() != RunnerTestGroup.Null;

		public BoardInitController(IVariantAwareProjectStateService state,
		                           OutputFormatSettings settings,
		                           RuntimeScopeManager runtimeScope,
		                           XJEaseUserInteraction ui,
		                           ModifyRunnerGroupForVariants modify)
		{
			m_state = state;
			m_modifyGroup = modify;
			m_state.ProjectStateChanged += m_state_ProjectStateChanged;

			m_settings = settings;

			CurrentUserInteraction = ui;

			// The listener must be registered before Open so that the testing controller produced
			// when the scope opens is captured; the code below dereferences it straight away.
			ITestingController testingController = null;
			runtimeScope.AddOpenListener<ITestingController>(c => testingController = c);
			runtimeScope.Open();
			m_testingController = testingController!;

			// Completed and TestingFinished both lead to OnCompleted, so either signal ends the
			// run.
			m_testingController.Completed += OnCompleted;
			m_testingController.TestingFinished += OnCompleted;
			m_testingController.TestingStopped += OnStopped;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// m_isDisposed makes any Dispose call after the first do nothing.
			if (disposing && !m_isDisposed)
			{
				m_state.ProjectStateChanged -= m_state_ProjectStateChanged;
				m_testingController.Completed -= OnCompleted;
				m_testingController.TestingFinished -= OnCompleted;
				m_testingController.TestingStopped -= OnStopped;

				// The testing controller, the runtime and any taken-back hardware handle are
				// released together here.
				m_testingController.Dispose();
				CurrentRuntime?.Dispose();
				m_returnedHandle?.Dispose();

				m_isDisposed = true;
			}
		}

		public void AddOutputHandler(IOutputHandler handler)
		{
			m_handlers.Add(handler);
		}

		public void ClearOutputHandlers()
		{
			m_handlers.Clear();
		}

		public void RemoveOutputHandler(IOutputHandler handler)
		{
			m_handlers.Remove(handler);
		}

		public void RunBoardInitFunctions(IXJLink link, ITeleportData hwifData)
		{
			// With no board initialisation group there is nothing to run, so Completed is raised
			// at once and no runtime is created.
			if (!Active)
			{
				Completed?.Invoke(this, EventArgs.Empty);
				return;
			}

			// A runtime left from a previous run is disposed before a new one replaces it.
			CurrentRuntime?.Dispose();
			
			m_testingController.Initialise(CreateTestQueue());

			var circuitConfiguration = new CircuitConfiguration(false, null, null, true);

			// The runtime gets one combined output handler built from the handlers registered at
			// this point.
			CurrentRuntime = m_state.GetEngine()
			                        .GetRuntime(link, OutputHandler.Combine(m_handlers), CurrentUserInteraction, circuitConfiguration);

			RuntimeCreated?.Invoke(this, new RuntimeCreatedEventArgs(CurrentRuntime, CurrentUserInteraction));

			// If the session cannot start, the hardware is taken back into m_returnedHandle so
			// ReturnHandle can still return it, the runtime is discarded and the exception
			// propagates to the caller.
			try
			{
				CurrentRuntime.StartSession(hwifData, true);
			}
			catch
			{
				m_returnedHandle = CurrentRuntime.Hardware.TakeBack(true, 0);
				CurrentRuntime.Dispose();
				CurrentRuntime = null;
				throw;
			}

			m_testingController.CurrentRuntime = CurrentRuntime;
			if(CommonRunEngineSettings.TckFrequency.HasValue) CurrentRuntime.PresetFrequency(CommonRunEngineSettings.TckFrequency.Value);

			Project preamble = this.m_state.GetEngine().Preamble;
			foreach (var entry in CommonRunEngineSettings.GlobalVariables)
			{
				// An entry applies when it names no device or names one of the preamble's test
				// devices, compared by deep equality rather than by reference.
				if (entry.Device == null || preamble.TestDevices.Contains(entry.Device, DeepEqualityComparer<TestDevice>.Default))
				{
					// Only the branch matching the value's kind runs, and it sets the global only
					// when the symbol's declared type matches, so an integer value for a string
					// symbol is skipped without error.
					entry.Value.Switch(i =>
					{
						if (entry.Symbol.Type == ExpressionType.Integer)
						{
							this.CurrentRuntime.SetGlobal(entry.Symbol.Name, i, entry.Device);
						}
					}, s =>
					{
						if (entry.Symbol.Type == ExpressionType.String)
						{
							this.CurrentRuntime.SetGlobal(entry.Symbol.Name, s, entry.Device);
						}
					});
				}
			}

			// Set before Start so that clearing the queue also reaches OnCompleted.
			m_testingController.Cleared = _ => OnCompleted(this, EventArgs.Empty);
			foreach (IOutputHandler handler in m_handlers)
			{
				handler.TextOutput(OutputTextType.Detail, m_settings, "Starting Board Initialisation Functions.\n\n");
			}

			m_testingController.Start();
		}

		/// <summary>
		/// Returns the handle last taken back after a successful run or a failed session start, or
		/// null if neither has happened.
		/// </summary>
		public ITeleportData ReturnHandle()
		{
			return m_returnedHandle;
		}

		public void Stop()
		{
			m_testingController.Stop();
		}

		/// <summary>
		/// Errors from the user interaction are written to every handler instead of reaching the
		/// caller.
		/// </summary>
		public void ReceivedUserInput(char typedChar)
		{
			try
			{
				CurrentUserInteraction.TypeChar(typedChar);
			}
			catch (XJEaseRuntimeException ex)
			{
				foreach (IOutputHandler handler in m_handlers)
				{
					handler.WriteErrorLine("Cannot receive user input. " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Shared end point for completion, finishing and clearing: the run counts as successful
		/// only when every test passed, and only then is the hardware taken back; in both cases the
		/// session is ended after the event is raised.
		/// </summary>
		private void OnCompleted(object sender, EventArgs e)
		{
			if (m_testingController.AllTestsPassed)
			{
				foreach (IOutputHandler handler in m_handlers)
				{
					handler.TextOutput(OutputTextType.Detail, m_settings, "\nBoard Initialisation Functions completed successfully.\n");
				}

				m_returnedHandle = CurrentRuntime.Hardware.TakeBack(true, 0);
				Completed?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				foreach (IOutputHandler handler in m_handlers)
				{
					handler.WriteErrorLine("\nBoard Initialisation failed.\n");
				}

				Aborted?.Invoke(this, EventArgs.Empty);
			}

			CurrentRuntime.EndSession(true);
		}

		/// <summary>
		/// A user stop is reported as an abort; this handler does not end the session.
		/// </summary>
		private void OnStopped(object sender, TestingStoppedEventArgs e)
		{
			foreach (IOutputHandler handler in m_handlers)
			{
				handler.WriteErrorLine("\nExecution stopped by the user.\n");
			}

			Aborted?.Invoke(this, EventArgs.Empty);
		}

		private TestQueue CreateTestQueue()
		{
			return new TestQueue(Groups(), false);
		}

		/// <summary>
		/// A lazy iterator yielding zero or one group; it runs when the TestQueue enumerates it, so
		/// the group is looked up at that time, and the group and each function run once.
		/// </summary>
		private IEnumerable<RunGroup> Groups()
		{
			RunnerTestGroup boardInit = GetBoardInitialisation();
			if (boardInit == RunnerTestGroup.Null)
			{
				yield break;
			}

			var group = new RunGroup(boardInit)
			{
				Loops = 1
			};

			foreach (RunnerTestFunction function in boardInit.Functions)
			{
				var runFunction = new RunFunction(group, function)
				{
					Loops = 1
				};

				group.Add(runFunction);
			}

			yield return group;
		}

		/// <summary>
		/// Resolve is skipped for the Null group, which is returned as it is.
		/// </summary>
		private RunnerTestGroup GetBoardInitialisation()
		{
			RunnerTestGroup preambleBoardInit = m_state.GetPreamble().BoardInitialisationTest;
			RunnerTestGroup modified = m_modifyGroup.Modify(preambleBoardInit);
			if (modified != RunnerTestGroup.Null)
			{
				modified.Resolve(m_state.GetPreamble());
			}

			return modified;
		}

		/// <summary>
		/// Only a runtime that is in session has a run to stop; otherwise a project change is
		/// ignored.
		/// </summary>
		private void m_state_ProjectStateChanged(object sender, EventArgs e)
		{
			if (CurrentRuntime?.InSession == true)
			{
				m_testingController.Stop();
			}
		}
	}
}
